/*
 * Ribbon combo box that chooses whether a new canvas's vector underlay is preserved or merged. On
 * creation it registers itself in CreateCanvasUIControls and localizes its two items. On each user
 * change it stores the merge flag in the shared data and copies it into m_UIPerData.
 */
using System.Windows.Controls;

namespace AliasRibbonUI.CreateCanvas
{
    public class CreateCanvasVectorOptionComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            // reinitialize the combo box
            base.OnInitialized(e);

            CreateCanvasUIControls.m_CreateCanvasVectorOption = this;

            CreateCanvasUIControls.UpdateData();

            // Each item's Name is the localization key. With any other item count, the declared
            // text stays.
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

            if (0 != e.RemovedItems.Count)
            {
                ComboBoxItem oldItem = (ComboBoxItem)e.RemovedItems[0];
                ComboBoxItem newItem = (ComboBoxItem)e.AddedItems[0];

                // Only the item named VECTORPRESERVE clears the merge flag, and every other item
                // sets it. Selections with nothing removed are skipped.
                if ("VECTORPRESERVE" == newItem.Name)
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayMerge = false;
                }
                else
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayMerge = true;
                }

                if (null != CreateCanvasUIControls.m_UIPerData)
                {
                    CreateCanvasUIControls.m_UIPerData.m_isVectorUnderlayMerge = CreateCanvasUIControls.m_data.m_isVectorUnderlayMerge;
                }
            }
        }
    }
}
