/*
 * Static ribbon helpers for the Alias tabs in AutoCAD. The selection checks decide whether the
 * image editing tab, and which of its panels, are shown. They also record the single eligible
 * image in AliasRibbonUI.DataCenter.id, which is ObjectId.Null otherwise. RegisterTabEnvent wires
 * tab activation, command-end, system-variable and network events and installs two grip overrules;
 * it can be called repeatedly, and Doc_CommandEnded calls it again after RIBBON.
 * GetHelpFileFullPath locates the help file from a version-specific registry key and the UI
 * language, with a Help folder next to the assembly as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Controls;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Windows.Data;




using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
#pragma warning disable 1591
using System.Net.NetworkInformation;


using System.IO;
using System.Diagnostics;


using System.Windows.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;

using AliasUnderlayRibbonUI;
using AliasRibbonUI;
using System.Net.Configuration;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;



public class RibbonUIHelper
{

    /// <summary>
    /// Serves both as the file name appended to every candidate folder and as the marker in
    /// GetHelpFileFullPath meaning no installed copy was found.
    /// </summary>
    public static string strHelpfileName = "alias_acad.chm";
    /// <summary>
    /// Appended to the version subkey in GetProductRootKey.
    /// </summary>
    public static string strAliasSubKey = "\\AS4A-B001:409";

    public static Dictionary<string, string> m_RibbonCmdTocDic = new Dictionary<string, string>();

    public static string strResizeToc = "WS1a9193826455f5ff3913a1a412260ca5929-4583";
    /// <summary>
    /// Help topic set on the create-canvas ribbon item.
    /// </summary>
    public static string strCreateCanvas = "WS1a9193826455f5ff-e569a012180ce5891-2496";


    /// <summary>
    /// Compared with the runtime class name of selected objects; the match is exact and
    /// case-sensitive.
    /// </summary>
    public static string ALIAS_ILLUSTRATION_IMAGE_CLASS_NAME = "AliasIllustrationImage";


    /// <summary>
    /// Is pass to the resize dialog ,the caller have do some purge and Update the DB before pass to this functions
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public static bool ContainsOnlyAliasIllustrationImage(Autodesk.AutoCAD.Windows.Data.Selection select)
    {


        bool bRes = false;



        try
        {
            // Only a selection of exactly one object can pass; empty and multiple selections
            // return false.
            if (1 == select.Count)
            {

                string strObjectClassName = select[0].ObjectId.ObjectClass.Name.ToString();
                if (ALIAS_ILLUSTRATION_IMAGE_CLASS_NAME == strObjectClassName)
                {
                    bRes = true;

                }

            }
        }
        catch (System.Exception e)
        {

            // Any failure while reading the object's class is reported as false.
            return false;

        }


        return bRes;
    }
    /// <summary>
    ///  enable ---> disable ---->enable the ribbon ResizeImageTab
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public static bool IsShowTheResizeTab(Autodesk.AutoCAD.Windows.Data.Selection select)
    {


        // Starts true, so an empty selection passes the class loop and reaches the panel step with
        // no stored id.
        bool bRes = true;

        try
        {
            // Outside the required ribbon state both the resize-data id and DataCenter.id are
            // cleared before returning, so nothing keeps acting on an earlier selection.
            if (!IsDesktopActived() || !IsConceptTabEnabled())
            {
                AliasRibbonUI.DataCenter.m_resizeData.m_ObjectId = null;//tell handle not to start ultil double select enable computed by isDesktopActived
                AliasRibbonUI.DataCenter.id = ObjectId.Null;
                return false;
            }
            // One object of any other class is enough to reject the whole selection.
            for (int i = 0; i < select.Count; ++i)
            {

                ObjectId objId = select[i].ObjectId;

                string strObjectClassName = objId.ObjectClass.Name.ToString();
                if (ALIAS_ILLUSTRATION_IMAGE_CLASS_NAME != strObjectClassName)
                {

                    bRes = false;
                    break;
                }
            }


            if (bRes && 1 == select.Count)
            {
                // A single image whose old id pointer equals the id reported by
                // GetObjedtIdWithoutRLG is rejected and not stored.
                Int64 objIdOld = AliasUnderlayRibbonUI.RibbonUIHelper.GetObjedtIdWithoutRLG();
                ObjectId objId = select[0].ObjectId;
                if (objId.OldIdPtr.ToInt64() == objIdOld)
                {
                    AliasRibbonUI.DataCenter.id = ObjectId.Null;
                    bRes = false;
                }
            }



            if (bRes && 1 == select.Count)
            {
                // The interop layer takes the object's old id pointer wrapped in its SWIG pointer
                // type.
                SWIGTYPE_p_LONG_PTR id = new SWIGTYPE_p_LONG_PTR(select[0].ObjectId.OldIdPtr, true);

                // An image on a locked or frozen layer is rejected; otherwise it becomes the
                // stored id.
                if (!GARNONORAliasRibbonInterop.IsOnLockedOrForzenLayer(id))
                {

                    AliasRibbonUI.DataCenter.id = select[0].ObjectId;
                }
                else
                {
                    AliasRibbonUI.DataCenter.id = ObjectId.Null;
                    bRes = false;
                }
            }
            else
            {

                // Every multi-object selection, and an empty one, stores ObjectId.Null.
                AliasRibbonUI.DataCenter.id = ObjectId.Null;
            }


            if (bRes)
            {


                RibbonControl ribcon = RibbonServices.RibbonPaletteSet.RibbonControl;
                RibbonTab DesktopTab = ribcon.FindTab("ALIAS_CONCEPT.RBNU_0786"); //edit raster image

                // Panels are toggled only when the tab exists and has panels; otherwise bRes is
                // returned unchanged.
                if (null != DesktopTab && 0 != DesktopTab.Panels.Count)
                {
                    RibbonPanel PanelResizeButton = DesktopTab.FindPanel("RBNU_0787");

                    RibbonPanel PanelRotateGroup = DesktopTab.FindPanel("RBNU_1431");
                    RibbonPanel PanelMirrorGroup = DesktopTab.FindPanel("RBNU_1435");
                    RibbonPanel PanelCoordinatesAlignGroup = DesktopTab.FindPanel("RBNU_1439");
                    RibbonPanel PanelQuickActionsGroup = DesktopTab.FindPanel("RBNU_1443");
                    RibbonPanel PanelBackgroundModeGroup = DesktopTab.FindPanel("RBNU_1454");
                    RibbonPanel PanelOKandCancelButtonGroup = DesktopTab.FindPanel("RBNU_1458");
                    RibbonPanel PanelHelpGroup = DesktopTab.FindPanel("RBNU_1462");
                    RibbonPanel PanelResizeImageGroup = DesktopTab.FindPanel("RBNU_1022"); // editImageTab resize all

                    // One image: the editing groups are shown and the separate resize button panel
                    // is hidden. Several images: only the resize button panel is shown.
                    if (1 == select.Count)
                    {
                        PanelResizeButton.IsVisible = false;

                        PanelRotateGroup.IsVisible = true;
                        PanelMirrorGroup.IsVisible = true;
                        PanelCoordinatesAlignGroup.IsVisible = true;
                        PanelQuickActionsGroup.IsVisible = true;
                        PanelBackgroundModeGroup.IsVisible = true;
                        PanelOKandCancelButtonGroup.IsVisible = true;
                        PanelHelpGroup.IsVisible = true;
                        PanelResizeImageGroup.IsVisible = true;


                        // Quick actions stay visible but are enabled only in paper space.
                        if (GARNONORAliasRibbonInterop.IsPaperSpace())
                        {
                            PanelQuickActionsGroup.IsEnabled = true;
                        }
                        else
                        {
                            PanelQuickActionsGroup.IsEnabled = false;
                        }

                    }
                    else
                    {
                        PanelResizeButton.IsVisible = true;

                        PanelRotateGroup.IsVisible = false;
                        PanelMirrorGroup.IsVisible = false;
                        PanelCoordinatesAlignGroup.IsVisible = false;
                        PanelQuickActionsGroup.IsVisible = false;
                        PanelBackgroundModeGroup.IsVisible = false;
                        PanelOKandCancelButtonGroup.IsVisible = false;
                        PanelHelpGroup.IsVisible = false;
                        PanelResizeImageGroup.IsVisible = false;

                    }
                }
            }

        }
        catch (System.Exception e)
        {

            // Any exception while checking or toggling panels clears the stored id and hides the
            // tab.
            AliasRibbonUI.DataCenter.id = ObjectId.Null;
            return false;
        }


        return bRes;

    }

    /// <summary>
    /// disable ---> enable 
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public static bool IsShowRasterImageTab(Autodesk.AutoCAD.Windows.Data.Selection select)
    {

        bool bRes = false;

        try
        {


            // Looks only at the first object: the result is true when it is not an Alias
            // illustration image, and also true when the lookup throws.
            string strObjectClassName = select[0].ObjectId.ObjectClass.Name.ToString();
            bRes = (strObjectClassName == ALIAS_ILLUSTRATION_IMAGE_CLASS_NAME);

        }
        catch (System.Exception e)
        {
            return true;

        }


        return (!bRes);

    }
    /// <summary>
    /// disable UI tab for Desktop mode on 
    /// </summary>
    /// <returns></returns>
    private static bool IsDesktopActived()
    {
        RibbonControl ribcon = RibbonServices.RibbonPaletteSet.RibbonControl;

        RibbonTab ManageTab = ribcon.FindTab("ALIAS_CONCEPT.RBNU_0065");

        if (null != ManageTab)
        {
            RibbonCommandItem DesktopCommand = ManageTab.FindItem("MMU_0080") as RibbonCommandItem;
            if (null != DesktopCommand)
            {
                // Returns true only when the tab and command both exist and the command is not
                // active. A missing tab or command yields false, which makes IsShowTheResizeTab
                // return false.
                if (!DesktopCommand.IsActive)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// concept tab enabled
    /// </summary>
    /// <returns></returns>
    private static bool IsConceptTabEnabled()
    {

        // Get the RibbonControl object for the application.
        RibbonControl ribcon = RibbonServices.RibbonPaletteSet.RibbonControl;
        // Find the concept tab.
        RibbonTab ManageTab = ribcon.FindTab("ALIAS_CONCEPT.RBNU_0065");
        bool bEnable = false;


        if (null != ManageTab)
        {
            RibbonCommandItem Command = ManageTab.FindItem("MMU_0041") as RibbonCommandItem;

            // All three must hold: the command is found, the command is enabled, and the tab's
            // panels are enabled, which AliasEnvironment sets from the loaded-module check.
            if ((null != Command) && Command.IsEnabled && (ManageTab.IsPanelEnabled))
            {
                bEnable = true;
            }

        }
        return bEnable;


    }



    #region register ribbon tab event

    /// <summary>
    /// Each delegate is created once in RegisterTabEnvent and reused for every attach and detach.
    /// </summary>
    static EventHandler ActivatedTabEvent = null;
    static EventHandler DeactivatedTabEvent = null;
    static CommandEventHandler ComandEndEvent = null;
    static SystemVariableChangedEventHandler SystemVariableChangedEvent = null;

    /// <summary>
    /// install events and overrules
    /// </summary>
    /// <returns></returns>
    public static bool RegisterTabEnvent()
    {
        RibbonControl ribcon = RibbonServices.RibbonPaletteSet.RibbonControl;

        //install ribbon tab event
        if (null == ActivatedTabEvent)
        {
            ActivatedTabEvent = new EventHandler(RibbonTabActivated);
        }
        if (null == DeactivatedTabEvent)
        {
            DeactivatedTabEvent = new EventHandler(RibbonTabDeactivated);
        }

        // Removing before adding keeps one subscription per tab however often this runs; tabs
        // added to the ribbon later get no handler until the next call.
        foreach (RibbonTab rt in ribcon.Tabs)
        {
            rt.Activated -= ActivatedTabEvent;
            rt.Activated += ActivatedTabEvent;

            rt.Deactivated -= DeactivatedTabEvent;
            rt.Deactivated += DeactivatedTabEvent;


        }



        //comand end event
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        if (null == ComandEndEvent)
        {
            ComandEndEvent = new CommandEventHandler(Doc_CommandEnded);
        }
        // Only the document active at call time is hooked; with no active document this step is
        // skipped.
        if (null != doc)
        {
            doc.CommandEnded -= ComandEndEvent;
            doc.CommandEnded += ComandEndEvent;
        }


        //system var event
        if (null == SystemVariableChangedEvent)
        {
            SystemVariableChangedEvent = new SystemVariableChangedEventHandler(Application_SystemVariableChanged);
        }
        // Same remove-then-add pattern, so repeated registration never stacks the handler.
        AcadApp.SystemVariableChanged -= SystemVariableChangedEvent;
        AcadApp.SystemVariableChanged += SystemVariableChangedEvent;


        #region overrule
        // The flag is set only after AddOverrule succeeds, so a failed attempt leaves it false and
        // the next call retries.
        if (!AliasRibbonUI.DataCenter.m_GribOverruleAdded)
        {
            if (null != RXObject.GetClass(typeof(RasterImage)))
            {
                try
                {
                    Overrule.AddOverrule(RXObject.GetClass(typeof(RasterImage)),
                      AliasRibbonUI.AliasGripOverrule.theOverrule, false);

                    //Set the overruled state
                    Overrule.Overruling = true;
                    AliasRibbonUI.DataCenter.m_GribOverruleAdded = true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception er)
                {
                }
                catch (System.Exception er)
                {
                }
            }
        }


        // Registered on Entity, so the create-canvas overrule is consulted for every entity type,
        // not only raster images; it has its own flag and retries independently.
        if (!CreateCanvasUIControls.m_GribOverruleAdded)
        {
            if (null != RXObject.GetClass(typeof(Entity)))
            {
                try
                {
                    Overrule.AddOverrule(RXObject.GetClass(typeof(Entity)),
                       AliasRibbonUI.CreateCanvas.CreateCanvasGripOverrule.theOverrule, false);

                    //Set the overruled state
                    Overrule.Overruling = true;
                    CreateCanvasUIControls.m_GribOverruleAdded = true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception er)
                {
                }
                catch (System.Exception er)
                {
                }
            }
        }
        #endregion



        // The network handler is attached once and is not detached here.
        if (null == AvailabilityChangedEventHandler)
        {
            AvailabilityChangedEventHandler = new NetworkAvailabilityChangedEventHandler(AvailabilityChangedCallback);

            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += AvailabilityChangedEventHandler;

        }

        // Always reports true; failures inside the overrule steps are swallowed.
        return true;


    }
    static NetworkAvailabilityChangedEventHandler AvailabilityChangedEventHandler = null;

    private static void AvailabilityChangedCallback(object sender, NetworkAvailabilityEventArgs e)
    {

        // Only a return of network availability is forwarded; losses are ignored.
        if (e.IsAvailable)
        {
          GARNONORAliasRibbonInterop.SendNetWorkAvailable();
        }
    }
    private static void RibbonTabActivated(object sender, EventArgs e)
    {
        try
        {

            RibbonTab Tab = (RibbonTab)sender;

            // Each activation sends the tab id with bActived true, and RibbonTabDeactivated sends
            // the same with false. A sender that is not a RibbonTab throws on the cast, and the
            // exception is swallowed.
            RibbonTabState tabState = new RibbonTabState();
            tabState.bActived = true;
            tabState.strTabId = Tab.Id;

            GARNONORAliasRibbonInterop.SendRibbonTabState(tabState);


        }
        catch (System.Exception E)
        {
        }


    }



    private static void RibbonTabDeactivated(object sender, EventArgs e)
    {
        try
        {

            RibbonTab Tab = (RibbonTab)sender;
            RibbonTabState tabState = new RibbonTabState();
            tabState.bActived = false;
            tabState.strTabId = Tab.Id;

            GARNONORAliasRibbonInterop.SendRibbonTabState(tabState);


        }
        catch (System.Exception E)
        {
        }


    }
    #endregion
    #region RibbonTabActiveAndDeactive
    private static void Doc_CommandEnded(object sender, CommandEventArgs e)
    {
        string sSystemVariableName = e.GlobalCommandName.ToString();
        // The comparison is exact, so only the global name RIBBON triggers re-enabling and
        // re-registration.
        if ("RIBBON" == sSystemVariableName)
        {
            AliasEnvironment();
            RegisterTabEnvent();
        }


    }




    private static void Application_SystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
    {

        string sSystemVariableName = e.Name;

        // A WSCURRENT change only re-evaluates the concept tab's panel state; events are not
        // re-registered.
        if ("WSCURRENT" == sSystemVariableName)
        {
            AliasEnvironment();
        }

    }

    public static string GetHelpFileFullPath()
    {
        string productRootKey = GetProductRootKey();
        string strResult = strHelpfileName;

        RegistryKey h_key = Microsoft.Win32.Registry.LocalMachine;
        h_key = h_key.OpenSubKey(productRootKey);
        if (null != h_key)
        {
            // AppLocation under the product key gives the install folder; a trailing backslash is
            // added when it is missing.
            string strAliasHelp = (string)h_key.GetValue("AppLocation");
            h_key.Close();
            if (strAliasHelp != null && strAliasHelp.EndsWith("\\") == false)
            {
                strAliasHelp += "\\";
            }


            IntPtr ptrLang = AliasRibbonUI.AutoCADUserData.acudGetProductUILanguage();
            String strLang = System.Runtime.InteropServices.Marshal.PtrToStringUni(ptrLang);
            // A missing or empty UI language defaults to en-US.
            if (null == strLang || (0 == strLang.Length))
            {
                strLang = "en-US";
            }
            strLang = strLang.ToLower();
            String strFolderPath = strAliasHelp + strLang;  // ==>    C:\Program Files\Autodesk\AutoCAD 2012\
            strFolderPath += "\\";
            String strPath = strFolderPath + strHelpfileName;
            if (!System.IO.File.Exists(strPath))
            {

                // The en-US folder is tried only for other languages. Example: de-de looks for
                // <AppLocation>\de-de\alias_acad.chm, then <AppLocation>\en-US\alias_acad.chm.
                if (0 != strLang.CompareTo("en-US".ToLower()))
                {
                    strFolderPath = strAliasHelp + "en-US";    //   ==> this for english 
                    strFolderPath += "\\";
                    strPath = strFolderPath + strHelpfileName;
                    if (System.IO.File.Exists(strPath))
                    {
                        strResult = strPath;
                    }
                }

            }
            else
            {
                strResult = strPath;
            }

        }


        // A result still equal to the bare file name means no installed copy was found. The path
        // then falls back to a Help subfolder next to this assembly, and that path is returned
        // whether or not the file is there.
        if (strHelpfileName == strResult)
        {
            Assembly aly = System.Reflection.Assembly.GetExecutingAssembly();
            string sPath = aly.Location;
            string st = sPath.Substring(0, sPath.LastIndexOf("\\"));
            string  HelpPath = st + "\\Help\\";
            strResult = HelpPath + strHelpfileName;
        }





        return strResult;
    }
    /// <summary>
    /// enable the concept tab panels only when the Alias application module is loaded
    /// </summary>
    private static void AliasEnvironment()
    {

        Process p = Process.GetCurrentProcess();
        Boolean FindAlias = false;

        foreach (ProcessModule Module in p.Modules)
        {
            // Module names are compared case-insensitively; the first match ends the scan.
            if ("AcadAliasApp.arx".ToLower() == Module.ModuleName.ToLower())
            {
                FindAlias = true;
                break;
            }
        }

        RibbonControl ribcon = RibbonServices.RibbonPaletteSet.RibbonControl;

        RibbonTab ConceptTab = ribcon.FindTab("ALIAS_CONCEPT.RBNU_0065");//concept tab
        if (null != ConceptTab)
        {
            // Concept tab panels are enabled exactly when the module is loaded and disabled
            // otherwise.
            ConceptTab.IsPanelEnabled = FindAlias;

        }

    }
    public static int CurrentViewportNumer()
    {
        return AliasUnderlayRibbonUI.RibbonUIHelper.GetCurrentViewportNumer();
    }
    #endregion


    public static string GetProductRootKey()
    {

        System.Version ver = AcadApp.Version;

        string subkey;

        int nMajor = ver.Major;
        int nMinor = ver.Minor;
        // Each known major/minor pair of the host version selects its own subkey; every other
        // pair, older or newer, uses the catch-all key.
        if ((nMajor == 18) && (nMinor == 0))
        {
            /// AutoCAD 2010
            subkey = "Software\\Autodesk\\SketchBookDesignerACAD\\VersionForAutoCAD2010";
        }
        else if ((nMajor == 18) && (nMinor == 1))
        {
            // AutoCAD 2011
            subkey = "Software\\Autodesk\\SketchBookDesignerACAD\\VersionForAutoCAD2011";
        }
        else if ((nMajor == 18) && (nMinor == 2))
        {
            // AutoCAD 2012
            subkey = "Software\\Autodesk\\SketchBookDesignerACAD\\VersionForAutoCAD2012";
        }
        else if ((nMajor == 19) && (nMinor == 0))
        {
            // AutoCAD 2013
            subkey = "Software\\Autodesk\\SketchBookDesignerACAD\\VersionForAutoCAD2013";
        }
        else
        {
            //for future AutoCAD version up
            subkey = "Software\\Autodesk\\SketchBookDesignerACAD\\VersionForAutoCAD2099";
        }

        RegistryKey h_key = Microsoft.Win32.Registry.LocalMachine;
        subkey = subkey + strAliasSubKey;
        // The key is opened only to test that it exists and is closed at once; the caller reopens
        // it by path.
        h_key = h_key.OpenSubKey(subkey);
        if (null == h_key)
        {

            // An empty string tells callers that no product key exists.
            return "";
        }
        h_key.Close();
        return subkey;

    }



    /// <summary>
    /// Holds -1 until UpdateQAFLAGS runs, and afterwards only 0 or 0x4000.
    /// </summary>
    public static int mnAutomationMode = -1;
    public static void UpdateQAFLAGS()
    {
        // The unboxing cast requires the variable to come back as a boxed short; any other boxed
        // type throws.
        mnAutomationMode = (short)AcadApp.GetSystemVariable("*QAFLAGS");
        // Keeps only bit 0x4000, e.g. 0x4001 becomes 0x4000 and 0x0001 becomes 0.
        mnAutomationMode = mnAutomationMode & 0x4000;



    }
}
#pragma warning restore 1591
