/*
 * Keeps the create-canvas paper width, paper height, pixel counts and DPI consistent as the user
 * edits them, and converts both paper sizes when the unit changes. Each control stores itself in a
 * static field of CreateCanvasUIControls during OnInitialized. The handlers reach their sibling
 * controls only through those fields. The paper-size handlers dereference the DPI, pixel-size and
 * unit fields without null checks, so those controls must be initialized first. A paper value in
 * the selected unit, divided by the unit factor, gives inches, and inches times DPI give pixels.
 * Each edit ends with CreateCanvasUIControls.UpdateEditor.
 */
using Autodesk.Windows;
using System;
using System.Windows.Controls;

namespace AliasRibbonUI.CreateCanvas
{
    /// <summary>
    /// 识别出文本块，更新横向竖向的文本块。
    /// </summary>
    public class VSCPaperSizeX : VerticalSliderCtrl.VerticalSliderCtrl
    {
        /// <summary>
        /// 识别出文本块，更新横向竖向的文本块。
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Publishes this instance so the unit combo box and the height control can reach the
            // width control; the height control's locked branch writes into it through this field.
            CreateCanvasUIControls.m_VSCTextBoxPaperSizeX = this;
            // These limits and precision equal what the unit combo box applies for its index 1,
            // and the combo box replaces them on every selection change.
            this.MaxValue = 1000;
            this.MinValue = 0.1;
            this.Precision = 1;
            LostFocus += LostFocusHandler;
        }
        /// <summary>
        /// When focus leaves, caps the paper size so the resulting pixel count on the longer side
        /// does not exceed DataCenter's maximum. The two conditions are exclusive (X &gt;= Y versus
        /// X &lt; Y), so at most one branch runs.
        /// </summary>
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double dpixelX = CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            double dpixelY = CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            // Unit factor per inch: 1 for index 0, 25.4 (millimetres) for index 1 and 2.54
            // (centimetres) for index 2. Any other index, such as -1 with nothing selected, keeps
            // 1.
            double dunit = 1.0;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)
            {
                dunit = 1.0;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 2.54;
            }
            // Width is the longer or equal side and is above the pixel maximum.
            if (DataCenter.m_maxPixleX < dpixelX && dpixelX >= dpixelY)
            {
                double oldValue = this.TextBoxValue;
                // This is the paper width that gives exactly the maximum pixel width at the
                // current DPI. For example, a maximum of 8000 at 200 DPI in millimetres gives 8000
                // / 200 * 25.4 = 1016.
                double newValue = DataCenter.m_maxPixleX / CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dunit;
                this.CurrentValue = newValue;
                VerticalSliderCtrl.AliasTextChangedEventArgs newe =
                       new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                // Routes the capped value through OnTextChanged so the pixel width or DPI and the
                // height are recomputed as they would be for a typed value.
                OnTextChanged(newe);
            }
            // Height is strictly the longer side and is above the pixel maximum, so the width is
            // derived from the capped height.
            if (DataCenter.m_maxPixleY < dpixelY && dpixelX < dpixelY)
            {
                double oldValue = this.TextBoxValue;
                // Caps the height first, then scales by the stored width/height ratio in m_data. A
                // maximum height of 6000 at 200 DPI in inches gives 30; with stored sizes 8 by 12,
                // the width becomes 30 * 8 / 12 = 20.
                double newValue = DataCenter.m_maxPixleY / CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dunit
                    * CreateCanvasUIControls.m_data.m_paperSizeX / CreateCanvasUIControls.m_data.m_paperSizeY;
                this.CurrentValue = newValue;
                VerticalSliderCtrl.AliasTextChangedEventArgs newe =
                       new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                OnTextChanged(newe);
            }
        }
        /// <summary>
        /// 响应横向尺寸的输入。
        /// </summary>
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            // A zero value is ignored; in the locked branch it would otherwise be the divisor.
            if (0 == e.m_dNewValue)
            {
                return;
            }
            double dunit = 1.0;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)
            {
                dunit = 1.0;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 2.54;
            }

            double dpi = CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            // With the aspect ratio locked, the pixel counts stay fixed and the DPI absorbs the
            // change. Otherwise the DPI stays fixed and the pixel width follows.
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                // For example, 2000 pixels across 254 mm gives 2000 / 254 * 25.4 = 200 DPI.
                dpi = CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue / e.m_dNewValue * dunit;
                CreateCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dpi;
                // The height is this control's displayed value times the shared m_dAspectRation,
                // so the paper proportions are kept.
                double dPapersizey = CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * CreateCanvasUIControls.m_dAspectRation;
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = dPapersizey;
            }
            else
            {
                // Converts to inches, then to pixels: 254 mm at 100 DPI is 10 inches, which gives
                // 1000 pixels.
                double dPaperSizeX = e.m_dNewValue / dunit;
                double dpixlsizex = dPaperSizeX * dpi;
                CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dpixlsizex;
            }
            // Pushes the recomputed values to the editor after either branch.
            CreateCanvasUIControls.UpdateEditor();
        }
    }

    /// <summary>
    /// create canvas的paper的Label。
    /// </summary>
    public class CreateCanvasLabelPaperSizeY : Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    /// <summary>
    /// create canvas的paper的text。
    /// </summary>
    public class CreateCanvasTextBlockPaperSizeY : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Refreshes the shared data, then takes the caption from the localized string keyed by
            // the element's Name.
            CreateCanvasUIControls.UpdateData();
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;
        }
    }

    /// <summary>
    /// 识别出文本块，更新横向竖向的文本块。
    /// </summary>
    public class VSCPaperSizeY : VerticalSliderCtrl.VerticalSliderCtrl
    {
        /// <summary>
        /// 识别出文本块，更新横向竖向的文本块。
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Publishes this instance for the width control's locked branch and for the unit combo
            // box.
            CreateCanvasUIControls.m_VSCTextBoxPaperSizeY = this;
            this.MaxValue = 1000;
            this.MinValue = 0.1;
            this.Precision = 1;
            LostFocus += LostFocusHandler;
        }
        /// <summary>
        /// Mirrors VSCPaperSizeX.LostFocusHandler with the axes swapped. On a tie (X equal to Y),
        /// each control caps its own axis, because this one tests X &lt;= Y and the width control
        /// tests X &gt;= Y.
        /// </summary>
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double dpixelX = CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            double dpixelY = CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            double dunit = 1.0;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)
            {
                dunit = 1.0;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 2.54;
            }
            // Height is the longer or equal side and is above the pixel maximum. The cap is
            // DataCenter.m_maxPixleY / DPI * unit factor.
            if (DataCenter.m_maxPixleY < dpixelY && dpixelX <= dpixelY)
            {
                double oldValue = this.TextBoxValue;
                double newValue = DataCenter.m_maxPixleY / CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dunit;
                this.CurrentValue = newValue;
                VerticalSliderCtrl.AliasTextChangedEventArgs newe =
                       new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                OnTextChanged(newe);
            }
            if (DataCenter.m_maxPixleX < dpixelX && dpixelX > dpixelY)
            {
                double oldValue = this.TextBoxValue;
                // Width is strictly longer and above its maximum. The capped width is turned into
                // a height with the stored height/width ratio; with sizes 8 by 12, a width of 30
                // becomes 30 * 12 / 8 = 45.
                double newValue = DataCenter.m_maxPixleX / CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dunit
                    * CreateCanvasUIControls.m_data.m_paperSizeY / CreateCanvasUIControls.m_data.m_paperSizeX;
                this.CurrentValue = newValue;
                VerticalSliderCtrl.AliasTextChangedEventArgs newe =
                       new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                OnTextChanged(newe);
            }
        }
        /// <summary>
        /// 响应纵向尺寸的输入。
        /// </summary>
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            // Zero is skipped because it would be the divisor in the locked branch.
            if (0 == e.m_dNewValue)
            {
                return;
            }
            double dunit = 1.0;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)
            {
                dunit = 1.0;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 2.54;
            }

            double dpi = CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                // For example, 3000 pixels over 12 inches with factor 1 gives 3000 / 12 = 250 DPI.
                dpi = CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue / e.m_dNewValue * dunit;
                CreateCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dpi;
                // Divides by m_dAspectRation, the inverse of the width control's multiplication,
                // so edits in either direction keep the same ratio.
                double dpapersizex = CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue / CreateCanvasUIControls.m_dAspectRation;
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = dpapersizex;
            }
            else
            {
                // Same conversion as for the width: paper value / unit factor * DPI. For example,
                // 297 mm at 300 DPI gives about 3508 pixels.
                double dPaperSizeY = e.m_dNewValue / dunit;
                double dpixlsizey = dPaperSizeY * dpi;
                CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dpixlsizey;
            }
            CreateCanvasUIControls.UpdateEditor();
        }
    }

    /// <summary>
    /// update the unit text of the create canvas, and update the QAFlags.
    /// 修改CreateCanvas中的Units的文本,增加更新QAFlags的功能。
    /// </summary>
    public class CreateCanvasTextBlockUnits : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Every later visibility change, whether showing or hiding, refreshes the QA flags and
            // the shared data.
            IsVisibleChanged += VisibleChanged;

            RibbonUIHelper.UpdateQAFLAGS();
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;
        }
        private void VisibleChanged(Object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            RibbonUIHelper.UpdateQAFLAGS();
            CreateCanvasUIControls.UpdateData();
        }
    }

    /// <summary>
    /// CreateCanvasUnit comboxbox.to control the units of paperX·paperY·futher update
    /// VerticalSliderCtrl.
    /// 修改CreateCanvasUnit的ComboBox。用于管控PaperX·PaperY的单位格式。
    /// 单位格式更新的时候，会触发VerticalSliderCtrl的相应的单位格式的更新。
    /// </summary>
    public class CreateCanvasUnitComboBox : System.Windows.Controls.ComboBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Publishes the combo box; the paper-size and DPI handlers read its SelectedIndex for
            // the unit factor without a null check.
            CreateCanvasUIControls.m_CreateCanvasUnitComboBox = this;
            // Items are localized only when exactly three are present, each caption looked up by
            // the item's Name.
            if (3 == this.Items.Count)
            {
                System.Windows.Controls.ComboBoxItem item = (System.Windows.Controls.ComboBoxItem)this.Items[0];
                string strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[1];
                strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;

                item = (System.Windows.Controls.ComboBoxItem)this.Items[2];
                strcontent = AliasLocalization.GetString(item.Name);
                item.Content = strcontent;
            }
        }
        /// <summary>
        /// Converts both paper values to the newly chosen unit, then applies that unit's limits.
        /// Nothing happens until both paper-size controls have registered.
        /// </summary>
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (null != CreateCanvasUIControls.m_VSCTextBoxPaperSizeX && null != CreateCanvasUIControls.m_VSCTextBoxPaperSizeY)
            {
                double dUnits = 1.0;
                // On a first selection nothing is removed, so the factor stays 1 and only the
                // limits change. The same holds for any pair of names not listed below.
                if (0 != e.RemovedItems.Count)
                {
                    System.Windows.Controls.ComboBoxItem itemOld = (System.Windows.Controls.ComboBoxItem)e.RemovedItems[0];
                    System.Windows.Controls.ComboBoxItem itemNew = (System.Windows.Controls.ComboBoxItem)e.AddedItems[0];
                    // The factor is new units per old unit: 10 inches to mm gives 10 * 25.4 = 254,
                    // and 254 mm to inches gives back 10.
                    if ("inch" == itemOld.Name && "mm" == itemNew.Name)
                    {
                        dUnits = 25.4;
                    }
                    else if ("inch" == itemOld.Name && "cm" == itemNew.Name)
                    {
                        dUnits = 2.54;
                    }
                    else if ("mm" == itemOld.Name && "cm" == itemNew.Name)
                    {
                        dUnits = 0.1;
                    }
                    else if ("mm" == itemOld.Name && "inch" == itemNew.Name)
                    {
                        dUnits = 0.039370078740157480315;
                    }
                    else if ("cm" == itemOld.Name && "mm" == itemNew.Name)
                    {
                        dUnits = 10.0;
                    }
                    else if ("cm" == itemOld.Name && "inch" == itemNew.Name)
                    {
                        dUnits = 0.39370078740157477165;
                    }

                }
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * dUnits;
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * dUnits;
                // Limits and precision depend only on the new index, not on the unit that was
                // left.
                if (0 == this.SelectedIndex)
                {
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 39.0;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.01;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 3;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 39.0;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.01;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 3;
                }
                else if (1 == this.SelectedIndex)
                {
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 1000;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.1;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 1;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 1000;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.1;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 1;
                }
                else if (2 == this.SelectedIndex)
                {
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MaxValue = 100;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.MinValue = 0.01;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision = 2;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MaxValue = 100;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.MinValue = 0.01;
                    CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision = 2;
                }
            }
        }
    }
}
