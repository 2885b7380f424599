/*
 * These controls keep pixel size, paper size and DPI consistent on the create-canvas panel. During
 * OnInitialized, each slider and the aspect-ratio combo box stores itself in a static field of
 * CreateCanvasUIControls. The handlers reach the other controls only through those fields, so
 * every control they touch must be initialized before a user edit arrives. When the aspect ratio
 * is locked, editing one pixel size recomputes DPI and the other pixel size; when it is free, the
 * edit recomputes the matching paper size from the current DPI; either way UpdateEditor runs last.
 * The combo box sets the lock flag and captures the ratio as paper height over paper width, and
 * the text blocks only localize themselves by their Name.
 */
using System;
using System.Text;

using Autodesk.Windows;


using System.Windows;
using System.Windows.Controls;


using AliasRibbonUI;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;


using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Windows.Data;

using System.Windows.Markup;

using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using Microsoft.Win32;
using Autodesk.AutoCAD.Ribbon;
using AliasUnderlayRibbonUI;
using System.Net.NetworkInformation;
using VerticalSliderCtrl;


namespace AliasRibbonUI.CreateCanvas
{
    /// <summary>
    /// Ribbon item that attaches context help: on initialization it takes the help file path from
    /// RibbonUIHelper.GetHelpFileFullPath and the create-canvas topic, then asks
    /// CreateCanvasUIControls to refresh its data.
    /// </summary>
    public class CreateCanvasPixelSize : Autodesk.Windows.RibbonItem
    {

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());

            this.HelpTopic = RibbonUIHelper.strCreateCanvas;

            CreateCanvasUIControls.UpdateData();

        }

    }

    /// <summary>
    /// Pixel width slider. It works in whole pixels from 1 to 2000, highlights the largest width
    /// DataCenter allows, and on focus loss pulls an oversize entry back under that limit.
    /// </summary>
    public class VSCPixelSizeX : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);
            // Publishing this instance is what lets VSCPixelSizeY and the combo box handlers read
            // and set the width.
            CreateCanvasUIControls.m_VSCTextBoxPixelSizeX = this;

            this.MaxValue = 2000f;
            this.TextBoxHightlightValue = DataCenter.m_maxPixleX;
            this.MinValue = 1f;
            this.Precision = 0;


            // Clamping is tied to focus loss, not to each value change.
            this.LostFocus += new System.Windows.RoutedEventHandler(LostFocusHandler);
        }

        /// <summary>
        /// Forces the width back within DataCenter.m_maxPixleX; with a locked ratio it also reacts
        /// when the height field exceeds m_maxPixleY.
        /// </summary>
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double oldValue = this.TextBoxValue;
            // Stays 0 when the ratio is free, so the height half of the test below cannot trigger
            // and only the width limit is checked.
            double newValue = 0f;
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                newValue = CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            }
            if ((DataCenter.m_maxPixleX < oldValue) || (DataCenter.m_maxPixleY < newValue))
            {
                double toValue = DataCenter.m_maxPixleX;
                // With a locked ratio the height becomes width × ratio, so if the maximum width
                // would push the height past its own maximum, the width is cut to maxY / ratio
                // instead. Example: maxX 2000, maxY 1500, ratio 1: 2000 × 1 > 1500, so the width
                // becomes 1500 and the height follows at 1500.
                if ((CreateCanvasUIControls.m_data.m_isLockAspectRatio) && (DataCenter.m_maxPixleY < (DataCenter.m_maxPixleX * CreateCanvasUIControls.m_dAspectRation)))
                {
                    toValue = DataCenter.m_maxPixleY / CreateCanvasUIControls.m_dAspectRation;
                }
                this.CurrentValue = toValue;
                AliasTextChangedEventArgs eve = new AliasTextChangedEventArgs(oldValue, toValue);
                // Calling OnTextChanged directly sends the clamped width through the same DPI and
                // linked-field update that a user edit gets.
                this.OnTextChanged(eve);
            }
        }

        protected override void OnTextChanged(AliasTextChangedEventArgs e)
        {
            // A zero width is ignored, leaving every linked field unchanged.
            if (0f == e.m_dNewValue)
            {
                return;
            }
            // Factor between per-inch DPI and the selected paper unit: index 0 gives 1, index 1
            // gives 25.4, index 2 gives 2.54, and any other index keeps 1.
            double doubleUintForDPI = 1;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)//inchs
            {
                doubleUintForDPI = 1;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)//mm
            {
                doubleUintForDPI = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)//cm
            {
                doubleUintForDPI = 2.54;

            }
            double DPIvalue = CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                // Locked: the paper width is held and DPI is derived from it. Example: 1000 px
                // over a 254 mm paper width with factor 25.4 gives 1000 / 254 × 25.4 = 100 DPI.
                DPIvalue = e.m_dNewValue / CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue * doubleUintForDPI;
                CreateCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = DPIvalue;
                // The ratio is paper height over paper width, so the height follows as width ×
                // ratio, e.g. 1000 × 1.5 = 1500 px.
                double pixelsizeYValue = e.m_dNewValue * CreateCanvasUIControls.m_dAspectRation;
                CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = pixelsizeYValue;
            }
            else
            {
                // Free: DPI is held and the paper width is derived. Example: 1000 px at 100 DPI is
                // 10 inches, shown as 254 with the mm factor.
                double doubleUintForPixelPaper = e.m_dNewValue / DPIvalue;
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = doubleUintForPixelPaper * doubleUintForDPI;
            }
            // Runs after every linked field is set, so the editor receives the final combination.
            CreateCanvasUIControls.UpdateEditor();
        }
    }

    /// <summary>
    /// Pixel height slider, the mirror of VSCPixelSizeX: the same 1–2000 whole-pixel range, a limit
    /// from m_maxPixleY, and the same lock logic with the ratio applied the other way (width =
    /// height / ratio).
    /// </summary>
    public class VSCPixelSizeY : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);
            // Published for VSCPixelSizeX, which writes the derived height here when the ratio is
            // locked.
            CreateCanvasUIControls.m_VSCTextBoxPixelSizeY = this;
            this.MaxValue = 2000;
            this.TextBoxHightlightValue = DataCenter.m_maxPixleY;
            this.MinValue = 1;
            this.Precision = 0;

            this.LostFocus += new System.Windows.RoutedEventHandler(LostFocusHandler);
        }

        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            double oldValue = this.TextBoxValue;
            // Filled from the width field only when locked; otherwise it stays 0, so the width
            // limit is not tested.
            double newValue = 0f;
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                newValue = CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            }
            if ((DataCenter.m_maxPixleY < oldValue) || (DataCenter.m_maxPixleX < newValue))
            {
                double toValue = DataCenter.m_maxPixleY;
                // The width becomes height / ratio, so if the maximum height would push the width
                // past maxX, the height is cut to maxX × ratio. Example: maxX 1000, maxY 2000,
                // ratio 1: 2000 / 1 > 1000, so the height becomes 1000.
                if ((CreateCanvasUIControls.m_data.m_isLockAspectRatio) && (DataCenter.m_maxPixleX < (DataCenter.m_maxPixleY / CreateCanvasUIControls.m_dAspectRation)))
                {
                    toValue = DataCenter.m_maxPixleX * CreateCanvasUIControls.m_dAspectRation;
                }
                this.CurrentValue = toValue;
                AliasTextChangedEventArgs eve = new AliasTextChangedEventArgs(oldValue, toValue);
                this.OnTextChanged(eve);
            }
        }

        protected override void OnTextChanged(AliasTextChangedEventArgs e)
        {
            if (0f == e.m_dNewValue)
            {
                return;
            }
            double doubleUintForDPI = 1;
            if (CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex == 0)//inchs
            {
                doubleUintForDPI = 1;
            }
            else if (1 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)//mm
            {
                doubleUintForDPI = 25.4;
            }
            else if (2 == CreateCanvasUIControls.m_CreateCanvasUnitComboBox.SelectedIndex)//cm
            {
                doubleUintForDPI = 2.54;

            }

            double DPIvalue = CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            if (CreateCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                // Locked: DPI comes from the paper height, e.g. 1500 px over 15 inches with factor
                // 1 gives 100 DPI.
                DPIvalue = e.m_dNewValue / CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue * doubleUintForDPI;

                CreateCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = DPIvalue;

                // Dividing by the height-over-width ratio recovers the width, e.g. 1500 / 1.5 =
                // 1000 px.
                double pixelsizeXValue = e.m_dNewValue / CreateCanvasUIControls.m_dAspectRation;
                CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = pixelsizeXValue;
            }
            else
            {
                // Free: paper height = pixels / DPI, converted from inches by the unit factor.
                double doubleUintForPixelPaper = e.m_dNewValue / DPIvalue;
                CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = doubleUintForPixelPaper * doubleUintForDPI;
            }

            CreateCanvasUIControls.UpdateEditor();
        }
    }




    #region textBlock-------------------------------------------------------------
    /// <summary>
    /// this for localize
    /// </summary>

    public class TextBlockPixelSizeX : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);

            // The element's Name is the localization key, so each instance needs a Name with a
            // matching entry.
            string txt = AliasLocalization.GetString(this.Name);

            this.Text = txt;



        }
    }
    /// <summary>
    /// this for localize
    /// </summary>
    public class TextBlockPixelSizeY : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);

            // Same Name-keyed localization as TextBlockPixelSizeX.
            string txt = AliasLocalization.GetString(this.Name);

            this.Text = txt;



        }
    }
    /// <summary>
    /// this for localize
    /// </summary>
    public class TextBlockAspectRatio : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);

            // Same Name-keyed localization as the other text blocks.
            string txt = AliasLocalization.GetString(this.Name);

            this.Text = txt;



        }
    }

    #endregion




    #region comboBox-------------------------------------------------------------

    /// <summary>
    /// localize
    /// </summary>
    public class AspectRationComboBox : System.Windows.Controls.ComboBox
    {
        protected override void OnInitialized(EventArgs e)
        {

            base.OnInitialized(e);
            // Published so other create-canvas code can reach this combo box through
            // CreateCanvasUIControls.
            CreateCanvasUIControls.m_CreateCanvasAspectRation = this;
            // Localization runs only when exactly two items exist; each must be a ComboBoxItem, or
            // the cast throws, and its Name is the lookup key. Any other count leaves the items as
            // declared.
            if (2 == this.Items.Count)
            {
                ComboBoxItem item;
                string txt;
                item = (ComboBoxItem)(this.Items[0]);
                txt = AliasLocalization.GetString(item.Name);
                item.Content = txt;

                item = (ComboBoxItem)(this.Items[1]);
                txt = AliasLocalization.GetString(item.Name);
                item.Content = txt;
            }

        }
        /// <summary>
        /// Switches between a free and a locked aspect ratio and records the ratio at the moment of
        /// locking.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {

            base.OnSelectionChanged(e);

            // A change with no removed item, meaning there was no earlier selection, is ignored,
            // so the lock state and ratio already held are kept.
            if (0 == e.RemovedItems.Count)
            {

            }
            else
            {

                ComboBoxItem addItem = (ComboBoxItem)(e.AddedItems[0]);

                {
                    // Only the item named Free unlocks; any other item locks, whatever its name.
                    if ("Free" == addItem.Name)
                    {

                        CreateCanvasUIControls.m_data.m_isLockAspectRatio = false;

                    }
                    else
                    {
                        // The ratio is captured from the current paper text values as height /
                        // width, e.g. 11 / 8.5 ≈ 1.294; the pixel sliders use it to derive one
                        // dimension from the other.
                        CreateCanvasUIControls.m_data.m_isLockAspectRatio = true;
                        //update ratio  ==> enough to update once for add this function.
                        CreateCanvasUIControls.m_dAspectRation = CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue / CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue;
                    }

                    // The lock flag is mirrored into m_UIPerData only when that object exists.
                    if (CreateCanvasUIControls.m_UIPerData != null)
                    {
                        CreateCanvasUIControls.m_UIPerData.m_isLockAspectRatio = CreateCanvasUIControls.m_data.m_isLockAspectRatio;
                    }


                    // The editor is refreshed after both the flag and the ratio are set.
                    CreateCanvasUIControls.UpdateEditor();


                }
            }


        }



    }

    #endregion



}
