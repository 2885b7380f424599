/*
 * Ribbon controls for editing an existing canvas: each one stores itself in a static field of
 * EditCanvasUIControls when initialized, localizes its text by element name and asks for a
 * refresh. The underlay combo boxes turn a changed selection into flags on the shared m_data, and
 * the on/off and merge boxes also into m_UIPerData, while enabling or disabling the controls that
 * depend on them. The two paper-size sliders keep pixel size, DPI and paper size consistent: a new
 * paper size changes the DPI when the aspect ratio is locked and the pixel size otherwise. Losing
 * focus shrinks the paper size when the pixel count exceeds the DataCenter limit, and every change
 * ends in EditCanvasUIControls.UpdateEditor.
 */
using System.Windows.Controls;
using Autodesk.Windows;
using AliasRibbonUI.EditCanvas;

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// Only points its help at the resize topic.
    /// </summary>
    class EditCanvasVectorUnderlay : RibbonItem
    {
        protected override void OnInitialized(object sender, System.EventArgs e)
        {
            base.OnInitialized(sender, e);
            HelpSource = new System.Uri(RibbonUIHelper.GetHelpFileFullPath());
            HelpTopic = RibbonUIHelper.strResizeToc;
        }
    }

    public class EditCanvasVectorControlComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Registering before UpdateData lets the refresh reach this box.
            EditCanvasUIControls.m_EditCanvasVectorControl = this;
            EditCanvasUIControls.UpdateData();
            // Localized only when exactly two items exist; each item's Name is the key and its
            // Content becomes the translated text.
            if (2 == Items.Count)
            {
                ComboBoxItem item = (ComboBoxItem)Items[0];
                string str = AliasLocalization.GetString(item.Name);
                item.Content = str;
                item = (ComboBoxItem)Items[1];
                str = AliasLocalization.GetString(item.Name);
                item.Content = str;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // RemovedItems is empty when nothing was selected before, as for the first selection,
            // so only a change from an earlier item touches the data.
            if (0 != e.RemovedItems.Count)
            {
                // "UpdateVectorON" turns the underlay on; any other item turns it off.
                ComboBoxItem itemAd = (ComboBoxItem)e.AddedItems[0];
                if ("UpdateVectorON" == itemAd.Name) EditCanvasUIControls.m_data.m_isVectorUnderlayOn = true;
                else EditCanvasUIControls.m_data.m_isVectorUnderlayOn = false;
                // The active-layer box is enabled only when the underlay is on and not merged, so
                // with merge chosen it stays disabled even after turning the underlay on.
                if (null != EditCanvasUIControls.m_EditCanvasVectorOption)
                    EditCanvasUIControls.m_EditCanvasVectorOption.IsEnabled = 
                        EditCanvasUIControls.m_data.m_isVectorUnderlayOn;
                if (null != EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer)
                    EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = 
                        (EditCanvasUIControls.m_data.m_isVectorUnderlayOn && !EditCanvasUIControls.m_data.m_isVectorUnderlayMerge);
                if (null != EditCanvasUIControls.m_EditCanvasVectorHiddenLine)
                    EditCanvasUIControls.m_EditCanvasVectorHiddenLine.IsEnabled =
                        EditCanvasUIControls.m_data.m_isVectorUnderlayOn;

                if (null != EditCanvasUIControls.m_UIPerData)
                    EditCanvasUIControls.m_UIPerData.m_isVectorUnderlayOn = EditCanvasUIControls.m_data.m_isVectorUnderlayOn;
            }
        }
    }

    public class EditCanvasVectorOptionComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasVectorOption = this;
            EditCanvasUIControls.UpdateData();
            if (2 == Items.Count)
            {
                ComboBoxItem item = (ComboBoxItem)Items[0];
                string str = AliasLocalization.GetString(item.Name);
                item.Content = str;
                item = (ComboBoxItem)Items[1];
                str = AliasLocalization.GetString(item.Name);
                item.Content = str;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (0 != e.RemovedItems.Count)
            {
                // All of this handling, including the merge flag in m_data, runs only once the
                // active-layer check box has registered.
                if (null != EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer)
                {
                    ComboBoxItem itemAd = (ComboBoxItem)e.AddedItems[0];
                    // Active-layer updating is not offered when merge is chosen or
                    // m_OriginalVectorUnderyMerged is set, and the box is also unchecked so it
                    // cannot stay ticked while disabled.
                    if ("UpdateVectorMerge" == itemAd.Name ||
                        EditCanvasUIControls.m_OriginalVectorUnderyMerged)
                    {
                        EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsChecked = false;
                        EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
                    }
                    else
                    {
                        EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = true;
                    }
                    // The on/off handler disables the option box while the underlay is off; in
                    // that state the check box is disabled whatever was chosen above.
                    if (null != EditCanvasUIControls.m_EditCanvasVectorOption && 
                        !EditCanvasUIControls.m_EditCanvasVectorOption.IsEnabled)
                    {
                        EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
                    }
                    if ("UpdateVectorMerge" == itemAd.Name) EditCanvasUIControls.m_data.m_isVectorUnderlayMerge = true;
                    else EditCanvasUIControls.m_data.m_isVectorUnderlayMerge = false;
                    if (null != EditCanvasUIControls.m_UIPerData)
                        EditCanvasUIControls.m_UIPerData.m_isVectorUnderlayMerge = 
                            EditCanvasUIControls.m_data.m_isVectorUnderlayMerge;
                }
            }
        }
    }

    public class EditCanvasCheckBoxUpdateActiveLayer : CheckBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer = this;
            string str = AliasLocalization.GetString(this.Name);
            Content = str;
            EditCanvasUIControls.UpdateData();
        }
    }

    public class EditCanvasVectorHiddenLineComboBox : ComboBox
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasVectorHiddenLine = this;
            EditCanvasUIControls.UpdateData();
            if (2 == Items.Count)
            {
                ComboBoxItem item = (ComboBoxItem)Items[0];
                // Item 0 is localized first; when the active drawing lists at least three visual
                // styles, items 0 and 1 show the first and third style names instead, otherwise
                // item 1 keeps its markup content.
                item.Content = AliasLocalization.GetString(item.Name);
                Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                if (null != doc)
                {
                    Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
                    if (null != db)
                    {
                        System.Collections.Specialized.StringCollection stringCollection = db.GetVisualStyleList();
                        if(stringCollection.Count >= 3)
                        {
                            item.Content = stringCollection[0];
                            item = (ComboBoxItem)Items[1];
                            item.Content = stringCollection[2];
                        }
                    }
                }
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Unlike the on/off and merge boxes, this one updates m_data only, not m_UIPerData.
            if (0 != e.RemovedItems.Count)
            {
                ComboBoxItem itemAd = (ComboBoxItem)e.AddedItems[0];
                if ("HIDDENLINEON" == itemAd.Name) EditCanvasUIControls.m_data.m_isVectorUnderlayHiddenLineOn = true;
                else EditCanvasUIControls.m_data.m_isVectorUnderlayHiddenLineOn = false;
            }
        }
    }

    /// <summary>
    /// Sets the resize help topic and then asks for a refresh.
    /// </summary>
    class EditCanvasPaperSize : RibbonItem
    {
        protected override void OnInitialized(object sender, System.EventArgs e)
        {
            base.OnInitialized(sender, e);
            HelpSource = new System.Uri(RibbonUIHelper.GetHelpFileFullPath());
            HelpTopic = RibbonUIHelper.strResizeToc;

            EditCanvasUIControls.UpdateData();
        }
    }

    public class EditCanvasLabelPaperSizeX : Label
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    public class EditCanvasTextBlockPaperSizeX : TextBlock
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.UpdateData();
            string str = AliasLocalization.GetString(this.Name);
            this.Text = str;
        }
    }

    public class VSCPaperSizeX : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_VSCTextBoxPaperSizeX = this;
            // Paper width stays between 0.1 and 1000 and is shown with one decimal.
            this.MaxValue = 1000.0;
            this.MinValue = 0.1;
            this.Precision = 1;
            this.LostFocus += new System.Windows.RoutedEventHandler(this.LostFocusHandler);
        }

        /// <summary>
        /// Shrinks the paper width when the pixel width exceeds DataCenter.m_maxPixleX and is the
        /// larger side: the limit over DPI gives inches, times dCof. With a limit of 8000, 300 DPI
        /// and unit index 1 this is 8000 / 300 * 25.4 ≈ 677.3.
        /// </summary>
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double dpixelX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            double dpixelY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            double dCof = 1.0;
            // dCof scales inches to the selected unit: 1 for index 0, 25.4 for index 1, 2.54 for
            // index 2; any other index keeps 1.
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) dCof = 1.0;
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 25.4;
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 2.54;
            if (DataCenter.m_maxPixleX < dpixelX)
            {
                // For equal pixel sizes this check and the mirrored one in VSCPaperSizeY both
                // pass, so each slider shrinks its own side.
                if (dpixelX >= dpixelY)
                {
                    double oldValue = this.TextBoxValue;
                    double newValue = DataCenter.m_maxPixleX / EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dCof;
                    this.CurrentValue = newValue;
                    VerticalSliderCtrl.AliasTextChangedEventArgs e2 = new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                    // Calling OnTextChanged directly runs the same DPI or pixel recalculation and
                    // editor update as a typed value.
                    this.OnTextChanged(e2);
                }
            }

            // When the height is the larger side and over its limit, the width is the limited
            // height times the width-to-height ratio in m_data, keeping the shape.
            if (DataCenter.m_maxPixleY < dpixelY)
            {
                if (dpixelX < dpixelY)
                {
                    double oldValue = this.TextBoxValue;
                    double newValue = DataCenter.m_maxPixleY / EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dCof *
                        EditCanvasUIControls.m_data.m_paperSizeX / EditCanvasUIControls.m_data.m_paperSizeY;
                    this.CurrentValue = newValue;
                    VerticalSliderCtrl.AliasTextChangedEventArgs e2 = new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                    this.OnTextChanged(e2);
                }
            }
        }
        
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            // A zero width is ignored, which also keeps the DPI division below away from zero.
            if (0.0 == e.m_dNewValue) return;

            double dCof = 1.0;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) dCof = 1.0;
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 25.4;
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 2.54;

            double dDPI = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;

            // Locked: the pixel width stays and DPI follows, so 3000 pixels over 254 with index 1
            // gives 3000 / 254 * 25.4 = 300; the paper height then follows as width times
            // m_dAspectRation.
            if (EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                dDPI = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue / e.m_dNewValue * dCof;
                EditCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dDPI;
                double dPSY = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue *
                    EditCanvasUIControls.m_dAspectRation;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = dPSY;
            }
            else
            {
                // Unlocked: DPI stays and the pixel width follows, so 254 with index 1 is 10
                // inches, times 300 DPI gives 3000 pixels.
                double dCofUnit = e.m_dNewValue / dCof;
                double dPsize = dCofUnit * dDPI;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dPsize;
            }
            EditCanvasUIControls.UpdateEditor();
        }
    }

    public class EditCanvasLabelPaperSizeY : Label
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    public class EditCanvasTextBlockPaperSizeY : TextBlock
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.UpdateData();
            string str = AliasLocalization.GetString(this.Name);
            this.Text = str;
        }
    }

    public class VSCPaperSizeY : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_VSCTextBoxPaperSizeY = this;
            this.MaxValue = 1000.0;
            this.MinValue = 0.1;
            this.Precision = 1;
            this.LostFocus += new System.Windows.RoutedEventHandler(this.LostFocusHandler);
        }

        /// <summary>
        /// Mirror of the width handler with the axes swapped: the height is limited against
        /// m_maxPixleY when it is the larger or equal side, and against m_maxPixleX through the
        /// height-to-width ratio when the width is strictly larger.
        /// </summary>
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double dpixelX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            double dpixelY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            double dCof = 1.0;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) dCof = 1.0;
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 25.4;
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 2.54;
            if (DataCenter.m_maxPixleY < dpixelY)
            {
                if (dpixelX <= dpixelY)
                {
                    double oldValue = this.TextBoxValue;
                    double newValue = DataCenter.m_maxPixleY / EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dCof;
                    this.CurrentValue = newValue;
                    VerticalSliderCtrl.AliasTextChangedEventArgs e2 = new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                    this.OnTextChanged(e2);
                }
            }

            if (DataCenter.m_maxPixleX < dpixelX)
            {
                if (dpixelX > dpixelY)
                {
                    double oldValue = this.TextBoxValue;
                    double newValue = DataCenter.m_maxPixleX / EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue * dCof *
                        EditCanvasUIControls.m_data.m_paperSizeY / EditCanvasUIControls.m_data.m_paperSizeX;
                    this.CurrentValue = newValue;
                    VerticalSliderCtrl.AliasTextChangedEventArgs e2 = new VerticalSliderCtrl.AliasTextChangedEventArgs(oldValue, newValue);
                    this.OnTextChanged(e2);
                }
            }
        }
        
        /// <summary>
        /// Locked: DPI comes from the pixel height and the paper width is height divided by
        /// m_dAspectRation, so 200 at a ratio of 0.5 gives 400. Unlocked: pixel height is the new
        /// height over dCof times DPI.
        /// </summary>
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            if (0.0 == e.m_dNewValue) return;
            double dCof = 1.0;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) dCof = 1.0;
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 25.4;
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex) dCof = 2.54;

            double dDPI = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            if (EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                dDPI = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue / e.m_dNewValue * dCof;
                EditCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dDPI;
                double dPSX = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue /
                    EditCanvasUIControls.m_dAspectRation;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = dPSX;
            }
            else
            {
                double dCofUnit = e.m_dNewValue / dCof;
                double dPsize = dCofUnit * dDPI;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dPsize;
            }
            EditCanvasUIControls.UpdateEditor();
        }
    }

    public class EditCanvasTextBlockUnits : TextBlock
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Recording the merge state on each visibility change, shown or hidden, keeps
            // m_OriginalVectorUnderyMerged current for the option box.
            IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(VisibleChanged);
            RibbonUIHelper.UpdateQAFLAGS();
            string str = AliasLocalization.GetString(this.Name);
            this.Text = str;
        }

        /// <summary>
        /// Records whether the vector underlay is merged, resets the remembered vector and paint
        /// choices to off with that merge state, and then refreshes the controls.
        /// </summary>
        private void VisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            bool bVectorMerge = AliasUnderlayRibbonUI.RibbonUIHelper.GetUpdateVectotMerge();
            EditCanvasUIControls.m_OriginalVectorUnderyMerged = bVectorMerge;

            RibbonUIHelper.UpdateQAFLAGS();
            if (null != EditCanvasUIControls.m_UIPerData)
            {
                EditCanvasUIControls.m_UIPerData.m_isVectorUnderlayOn = false;
                EditCanvasUIControls.m_UIPerData.m_isPaintUnderlayOn = false;
                EditCanvasUIControls.m_UIPerData.m_isVectorUnderlayMerge = bVectorMerge;
            }
            EditCanvasUIControls.UpdateData();
        }
    }
}
