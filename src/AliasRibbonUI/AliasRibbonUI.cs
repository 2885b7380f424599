/*
 * Keeps the editing-canvas state that the ribbon shares in static fields. When the ribbon item
 * loads, it hides one panel on two ribbon tabs and then refreshes that state. DataCenter holds the
 * paper size, pixel size, DPI, units and the selected object.
 * AliasResizeUIProcessor.UpdateDataCenter refills it, and a call to Callregen follows. Setting
 * DataCenter.id sends a new selection to the native side and to the ribbon helper, then asks for a
 * regen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AliasRibbonUI.EditCanvas;

using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AliasUnderlayRibbonUI;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Windows.Data;
namespace AliasRibbonUI
{
    /// <summary>
    /// This class represents a 
    /// Alias ribbon UI class that 
    /// support the Alias ribbon UI
    /// </summary>
    public class AliasRibbonUI : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            RibbonControl rc = RibbonServices.RibbonPaletteSet.RibbonControl;
            RibbonTab editImageTab = rc.FindTab("ALIAS_CONCEPT.RBNU_0786");
            // A tab that is absent or has no panels yet is skipped, and the panel lookup runs only
            // on a tab that has panels.
            if (editImageTab != null && editImageTab.Panels.Count != 0)
            { 
                RibbonPanel panel = editImageTab.FindPanel("RBNU_0787");
                panel.IsVisible = false;
            }

            RibbonTab createCanvasTab = rc.FindTab("ALIAS_CONCEPT.RBNU_1399");
            if (createCanvasTab != null && createCanvasTab.Panels.Count != 0)
            {
                RibbonPanel panel = createCanvasTab.FindPanel("RBNU_0787");
                panel.IsVisible = false;
            }
            // A failure while refreshing DataCenter is discarded, so the regen below still runs
            // with whatever values DataCenter already holds.
            try
            {
                AliasResizeUIProcessor.UpdateDataCenter();
            }
            catch (System.Exception)
            {

            }
            AliasResizeUIProcessor.Callregen();
        }

        protected override void OnUninitialized(object sender, EventArgs e)
        {
            base.OnUninitialized(sender, e);
        }
    }

    internal static class DataCenter
    {
        /// <summary>
        /// Sizes and DPI start at zero until UpdateDataCenter fills them. Readers of these values,
        /// such as the DPI and aspect code in EditCanvasUIControls, treat a zero paper width as
        /// having no value to divide by.
        /// </summary>
        public static double m_paperSizeX = 0.0;
        public static double m_paperSizeY = 0.0;
        public static double m_paperDPI = 0.0;
        public static double m_pixelSizeX = 0.0;
        public static double m_pixelSizeY = 0.0;
        public static ObjectId id
        {
            get
            {
                return m_SelectedObjectId;
            }
            set
            {
                try
                {
                    // Only a changed id is stored and sent on. Assigning the id that is already
                    // held does nothing, so repeated selection of the same object causes no extra
                    // sends or regen.
                    if (value != m_SelectedObjectId)
                    {
                        // The field is updated before the sends. If one of the sends throws, the
                        // new id stays stored, while the later sends and the regen are skipped and
                        // the exception is discarded.
                        m_SelectedObjectId = value;
                        SWIGTYPE_p_LONG_PTR objId = new SWIGTYPE_p_LONG_PTR(m_SelectedObjectId.OldIdPtr, false);
                        //send it to modeler lua interface.
                        GARNONORAliasRibbonInterop.SendSelectedObjectID(objId);
                        //send it to ribbonUI.dll
                        AliasUnderlayRibbonUI.RibbonUIHelper.SetSelectedObjedtId(m_SelectedObjectId.OldIdPtr.ToInt64());
                        AliasResizeUIProcessor.Callregen();
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }

        public static ResizeData m_resizeData = new ResizeData();

        public static bool m_bUIUpdateLock = false;
        public static ResizeUnit m_dispalyUnit = ResizeUnit.UnitInchs;
        public static PlotPaperUnit m_paperUnit = PlotPaperUnit.Inches;
        public static double m_resolutionMMPerPixel = 0.0;
        public static double m_maxPixles = 9000000.0;
        public static double m_maxPixleX = 6400.0;
        public static double m_maxPixleY = 6400.0;

        private static ObjectId m_SelectedObjectId = ObjectId.Null;
        public static bool m_GribOverruleAdded = false;
        public static bool m_canvasTransparent = true;
    }
}
