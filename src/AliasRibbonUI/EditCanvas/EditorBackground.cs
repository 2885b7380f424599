/*
 * Sets up the edit-canvas controls that turn underlay painting on and off. The paint-control combo
 * box stores itself in EditCanvasUIControls, refreshes the shared data and localizes its two
 * items. It then enables the paint panel only in paper space and runs the multi-canvas check. Its
 * selection handler stores the on/off state in the shared data and, when present, in the per-UI
 * data. The option combo box registers and localizes the same way, and the ribbon item only sets
 * help.
 */
using Autodesk.Windows;
using System;
using System.Windows.Controls;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using AliasRibbonUI;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace AliasRibbonUI.EditCanvas
{
    internal class EditCanvasPaintUnderlay : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {

            base.OnInitialized(sender, e);
            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;
        }
    }
}

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// EditCanvasPaintControlComboBox comboxbox.to paint the underlay of illustration.
    /// 绘制编辑器图像底衬的ComboBox
    /// </summary>
    public class EditCanvasPaintControlComboBox : System.Windows.Controls.ComboBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            EditCanvasUIControls.m_EditCanvasPaintControl = this;
            // UpdateData runs before the captions are localized and before the panel state is set.
            EditCanvasUIControls.UpdateData();
            // Captions are localized only when exactly two items exist.
            if (2 == this.Items.Count)
            {
                System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)this.Items[0];
                string strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[1];
                strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;
            }

            //Enable the paint control panel only in paper space.
            RibbonControl ribbonControl = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl;
            // The tab and panel are looked up by their ribbon ids; a missing tab, or one without
            // panels, leaves the panel state untouched.
            RibbonTab tab = ribbonControl.FindTab("ALIAS_CONCEPT.RBNU_0786"); 


            if (tab != null && tab.Panels.Count>0 )
            {
                RibbonPanel panel = tab.FindPanel("RBNU_1443");
                if (GARNONORAliasRibbonInterop.IsPaperSpace())
                {
                    panel.IsEnabled = true;
                }
                else
                {
                    panel.IsEnabled = false;
                }
            }
            EditCanvasUIControls.MultiCanvasCheck();
        }
        /// <summary>
        /// Acts only when a previous selection is removed, so a first selection without a
        /// predecessor does not change the flag.
        /// </summary>
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (0 != e.RemovedItems.Count)
            {
                
                System.Windows.Controls.ComboBoxItem itemNew = (System.Windows.Controls.ComboBoxItem)e.AddedItems[0];
                // Only the item named "UpdatePaintON" turns painting on; any other item turns it
                // off.
                if ("UpdatePaintON" == itemNew.Name)
                {
                    EditCanvasUIControls.m_data.m_isPaintUnderlayOn = true;
                }
                else
                {
                    EditCanvasUIControls.m_data.m_isPaintUnderlayOn = false;
                }
                // Keeps the per-UI copy in step whenever it exists.
                if (null != EditCanvasUIControls.m_UIPerData)
                {
                    EditCanvasUIControls.m_UIPerData.m_isPaintUnderlayOn = EditCanvasUIControls.m_data.m_isPaintUnderlayOn;
                }
            }

        }
    }

    /// <summary>
    /// EditCanvasPaintOptionComboBox comboxbox.to paint the underlay of illustration.
    /// 绘制编辑器图像底衬的选项ComboBox
    /// </summary>
    public class EditCanvasPaintOptionComboBox : System.Windows.Controls.ComboBox
    {

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasPaintOption = this;
            EditCanvasUIControls.UpdateData();

            if (2 == this.Items.Count)
            {
                System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)this.Items[0];
                string strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[1];
                strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;
            }
        }
    }
}
