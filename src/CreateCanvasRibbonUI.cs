/*
 * Decides whether the create-canvas ribbon tab shows for the current selection and keeps
 * CreateCanvasUIControls.m_SelectedObjectId in step with that decision. A match also enables the
 * tab's panel only in paper space and triggers a regen. Any exception while inspecting the
 * selection hides the tab and clears the id.
 */
using System;
using Autodesk.AutoCAD.Windows.Data;
using Autodesk.Windows;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using AliasRibbonUI;
using AliasRibbonUI.CreateCanvas;

public class CreateCanvasRibbonUI
{
    /// <summary>
    /// Shows the tab only for a single selected object of class GARNONORAliasIllustrationEditor, and
    /// records its id for later edits.
    /// </summary>
    public static bool IsShowCreateCanvasTab(Selection select)
    {
        bool bIsShow = false;
        try
        {
            if (1 == select.Count)
            {
                // Reading the object class can throw; the catch below then clears the id and
                // returns false.
                string strObjectClassName = select[0].ObjectId.ObjectClass.Name.ToString();
                if ("GARNONORAliasIllustrationEditor" == strObjectClassName)
                {
                    // select ,highlight create canvas tab.
                    bIsShow = true;
                    CreateCanvasUIControls.m_SelectedObjectId = select[0].ObjectId;

                    RibbonControl ribbonControl = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl;
                    RibbonTab tab = ribbonControl.FindTab("ALIAS_CONCEPT.RBNU_1399");
                    if (tab != null && tab.Panels.Count>0 )
                    {
                        RibbonPanel panel = tab.FindPanel("RBNU_1420");
                        // Same paper-space rule as the edit-canvas paint panel.
                        if (GARNONORAliasRibbonInterop.IsPaperSpace())
                        {
                            panel.IsEnabled = true;
                        }
                        else
                        {
                            panel.IsEnabled = false;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            CreateCanvasUIControls.m_SelectedObjectId = ObjectId.Null;
            return false;
        }

        // Any selection that does not match, whether empty or holding several objects, clears the
        // stored id.
        if (!bIsShow)
        {
            CreateCanvasUIControls.m_SelectedObjectId = ObjectId.Null;
        }
        else
        {
            // Regenerates only when the tab is shown.
            CreateCanvasUIControls.Callregen();
        }

        return bIsShow;
    }
}
