/*
 * Ribbon combo box that chooses whether the vector underlay of a new canvas shows hidden lines. It
 * registers itself in CreateCanvasUIControls, labels its items and stores each user change in the
 * shared data.
 */
using System.Windows.Controls;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Specialized;

namespace AliasRibbonUI.CreateCanvas
{
    public class CreateCanvasVectorHiddenLineComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            // reinitialize the combo box
            base.OnInitialized(e);

            CreateCanvasUIControls.m_CreateCanvasVectorHiddenLine = this;

            CreateCanvasUIControls.UpdateData();

            if (2 == base.Items.Count)
            {
                // localizate
                string strTemp;

                // The first item gets localized text, which is then replaced by a visual style
                // name from the active drawing when one is open.
                ComboBoxItem item = (ComboBoxItem)base.Items[0];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;

                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

                // These null checks cover the case where no document or database is open.
                if (null != (DisposableWrapper)doc)
                {
                    Database db = doc.Database;

                    if (null != (DisposableWrapper)db)
                    {
                        StringCollection strCollection = db.GetVisualStyleList();

                        // With at least three visual styles, item 0 shows the first style name and
                        // item 1 the third. With fewer, item 1 keeps the text it was declared
                        // with.
                        if (strCollection.Count >= 3)
                        {
                            item.Content = strCollection[0];

                            item = (ComboBoxItem)base.Items[1];
                            item.Content = strCollection[2];
                        }
                    }
                }
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            if (0 != e.RemovedItems.Count)
            {
                ComboBoxItem oldItem = (ComboBoxItem)e.RemovedItems[0];
                ComboBoxItem newItem = (ComboBoxItem)e.AddedItems[0];

                // Only the item named HIDDENLINEON sets the flag, and the check on removed items
                // skips the initial selection.
                if ("HIDDENLINEON" == newItem.Name)
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayHiddenLineOn = true;
                }
                else
                {
                    CreateCanvasUIControls.m_data.m_isVectorUnderlayHiddenLineOn = false;
                }
            }
        }
    }
}
