/*
 * Ribbon combo box that chooses the unit (inch, mm or cm) in which the edit panel shows paper
 * sizes. On creation it registers itself in EditCanvasUIControls and localizes its three items. On
 * each change it converts the values in the two paper size boxes into the new unit, then resets
 * their limits and precision. GetConvertToDataFactor relies on the index order 0 inch, 1 mm, 2 cm,
 * and IsUIDataValid rounds to the precision set here.
 */
using System;
using System.Windows.Controls;
using Autodesk.AutoCAD.Runtime;

namespace AliasRibbonUI.EditCanvas
{
    public class EditCanvasUnitComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            // reinitialize the combo box
            base.OnInitialized(e);

            EditCanvasUIControls.m_EditCanvasUnitComboBox = this;
            if (3 == base.Items.Count)
            {
                string strTemp;

                ComboBoxItem item = (ComboBoxItem)base.Items[0];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;

                item = (ComboBoxItem)base.Items[1];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;

                item = (ComboBoxItem)base.Items[2];
                strTemp = AliasLocalization.GetString(item.Name);
                item.Content = strTemp;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // The conversion needs both paper size boxes. If either is missing, the unit changes
            // without touching values or limits.
            if (null != EditCanvasUIControls.m_VSCTextBoxPaperSizeX
            && null != EditCanvasUIControls.m_VSCTextBoxPaperSizeY)
            {
                // convert unit
                double dFactor = 1.0;
                // The factor is chosen from the old and new item names. For example, 8.5 inch to
                // mm gives 8.5 x 25.4 = 215.9, and 215.9 mm to cm gives 21.59. Any pair not
                // listed, and a selection with nothing removed, keeps the factor at 1.
                if (0 != e.RemovedItems.Count)
                {
                    ComboBoxItem oldItem = (ComboBoxItem)e.RemovedItems[0];
                    ComboBoxItem newItem = (ComboBoxItem)e.AddedItems[0];

                    if ("inch" == oldItem.Name && "mm" == newItem.Name)
                    {
                        dFactor = 25.4;
                    }
                    else if ("inch" == oldItem.Name && "cm" == newItem.Name)
                    {
                        dFactor = 2.54;
                    }
                    else if ("mm" == oldItem.Name && "cm" == newItem.Name)
                    {
                        dFactor = 0.1;
                    }
                    else if ("mm" == oldItem.Name && "inch" == newItem.Name)
                    {
                        dFactor = 0.03937007874015748;
                    }
                    else if ("cm" == oldItem.Name && "mm" == newItem.Name)
                    {
                        dFactor = 10.0;
                    }
                    else if ("cm" == oldItem.Name && "inch" == newItem.Name)
                    {
                        dFactor = 0.39370078740157477;
                    }
                }

                // The converted value is computed from the typed value and stored as the current
                // value, before the new unit's limits below are set.
                EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue
                    = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * dFactor;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue
                    = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * dFactor;

                // reinit the limit of paper size
                if (0 == SelectedIndex)
                {
                    // inch
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 39.0;
                    // Inches allow 0.01 to 39, which is about one metre, like the 1000 mm and 100
                    // cm limits of the other branches. Inch values are shown with three decimals.
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.01;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 3;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 39.0;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.01;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 3;
                }
                else if (1 == SelectedIndex)
                {
                    // mm
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 1000.0;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.1;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 1;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 1000.0;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.1;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 1;
                }
                else if (2 == SelectedIndex)
                {
                    // cm
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 100.0;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.01;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 2;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 100.0;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.01;
                    EditCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 2;
                }
            }
        }
    }
}
