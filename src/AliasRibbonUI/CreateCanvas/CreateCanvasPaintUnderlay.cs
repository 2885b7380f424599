/*
 * Ribbon controls for the create-canvas tab. One ribbon item sets its help source and topic. Two
 * paint-underlay combo boxes register themselves with CreateCanvasUIControls, ask it to update,
 * and localize their two entries by item name. The on/off box also writes the user's choice into
 * the shared data. Each time it is initialized, it enables or disables one panel on that tab,
 * depending on whether paper space is active.
 */
using System.Windows;
using System.Windows.Controls;
using AliasRibbonUI.EditCanvas;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Ribbon;
using AliasUnderlayRibbonUI;

namespace AliasRibbonUI.CreateCanvas
{
    class CreateCanvasPaintUnderlay : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, System.EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new System.Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strCreateCanvas;
        }
    }
    public class CreateCanvasPaintControlComboBox : System.Windows.Controls.ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Registration comes before UpdateData, so the shared controls already hold this box
            // when the data is refreshed.
            CreateCanvasUIControls.m_CreateCanvasPaintControl = this;
            CreateCanvasUIControls.UpdateData();

            // Localization runs only when there are exactly two items. Each item's Name is the
            // lookup key, and the returned text replaces the item's content.
            if (2 == this.Items.Count)
            {
                ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)this.Items[0];
                string strItemName = AliasLocalization.GetString(item.Name);
                item.Content = strItemName;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[1];
                strItemName = AliasLocalization.GetString(item.Name);
                item.Content = strItemName;
            }
            Autodesk.Windows.RibbonControl rbn = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl;
            Autodesk.Windows.RibbonTab tabBlank = rbn.FindTab("ALIAS_CONCEPT.RBNU_1399");
            if (tabBlank != null && tabBlank.Panels.Count != 0)
            {
                Autodesk.Windows.RibbonPanel panel = tabBlank.FindPanel("RBNU_1420");
                // The panel is enabled in paper space and disabled otherwise. Its state is set
                // only here, at the moment this combo box initializes.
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

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // A change is acted on only when an item was removed. This skips the first selection
            // made while the box loads with nothing selected before it.
            if (e.RemovedItems.Count > 0)
            {
                ComboBoxItem addItem = (ComboBoxItem)e.AddedItems[0];
                // The item named PAINTON turns the paint underlay on, and any other item turns it
                // off. The value goes into m_data, and also into m_UIPerData when that exists.
                if (addItem.Name == "PAINTON")
                {
                    CreateCanvasUIControls.m_data.m_isPaintUnderlayOn = true;
                }
                else
                {
                    CreateCanvasUIControls.m_data.m_isPaintUnderlayOn = false;
                }
                if (CreateCanvasUIControls.m_UIPerData != null)
                {
                    CreateCanvasUIControls.m_UIPerData.m_isPaintUnderlayOn = CreateCanvasUIControls.m_data.m_isPaintUnderlayOn;
                }
            }
        }
    }

    public class CreateCanvasPaintOptionComboBox : System.Windows.Controls.ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Follows the same order as the paint control box: register, refresh the shared data,
            // then localize the two entries.
            CreateCanvasUIControls.m_CreateCanvasPaintOption = this;
            CreateCanvasUIControls.UpdateData();

            if (2 == this.Items.Count)
            {
                ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)this.Items[0];
                string strItemName = AliasLocalization.GetString(item.Name);
                item.Content = strItemName;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[1];
                strItemName = AliasLocalization.GetString(item.Name);
                item.Content = strItemName;
            }
        }
    }
}
