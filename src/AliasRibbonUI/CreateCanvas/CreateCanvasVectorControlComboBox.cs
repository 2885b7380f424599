/*
 * Ribbon combo box that switches the vector underlay on or off for a new canvas. On creation it
 * registers itself in CreateCanvasUIControls, asks that class to refresh its data and localizes
 * its two items. On each user change it writes the choice to the shared data and enables or
 * disables the option and hidden-line combo boxes to match. It also copies the value into
 * m_UIPerData.
 */
using System.Windows.Controls;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;

namespace AliasRibbonUI.CreateCanvas
{
    public class CreateCanvasVectorControlComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            // reinitialize the combo box
            base.OnInitialized(e);

            CreateCanvasUIControls.m_CreateCanvasVectorControl = this;

            CreateCanvasUIControls.UpdateData();

            // Localization runs only when there are exactly two items. Each item's Name is the
            // lookup key, and the returned text replaces its content.
            if (2 == base.Items.Count)
            {
                // localizate
                string strTemp;

                ComboBoxItem item = (ComboBoxItem)base.Items[0];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;

                item = (ComboBoxItem)base.Items[1];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // A selection with nothing removed, such as the first selection when the box loads, is
            // ignored, so only real changes update the shared state.
            if (0 != e.RemovedItems.Count)
            {
                ComboBoxItem oldItem = (ComboBoxItem)e.RemovedItems[0];
                ComboBoxItem newItem = (ComboBoxItem)e.AddedItems[0];

                // Only the item named VECTORON turns the underlay on; every other item turns it
                // off.
                if ("VECTORON" == newItem.Name)
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayOn = true;
                }
                else
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayOn = false;
                }

                if (null != CreateCanvasUIControls.m_CreateCanvasVectorOption)
                {
                    CreateCanvasUIControls.m_CreateCanvasVectorOption.IsEnabled = CreateCanvasUIControls.m_data.m_isVectorUnderlayOn;
                }

                if (null != CreateCanvasUIControls.m_CreateCanvasVectorHiddenLine)
                {
                    CreateCanvasUIControls.m_CreateCanvasVectorHiddenLine.IsEnabled = CreateCanvasUIControls.m_data.m_isVectorUnderlayOn;
                }

                if (null != CreateCanvasUIControls.m_UIPerData)
                {
                    CreateCanvasUIControls.m_UIPerData.m_isVectorUnderlayOn = CreateCanvasUIControls.m_data.m_isVectorUnderlayOn;
                }
            }
        }
    }
}
