/*
 * Sets up the edit-canvas DPI and image-size controls and reconciles paper size, pixel counts and
 * DPI when the DPI changes. What stays fixed depends on EditCanvasUIControls.m_ResizeMode. In
 * scale mode the pixel counts stay and the paper sizes follow; otherwise the paper sizes stay and
 * the pixel counts follow. Each control stores itself in a static field of EditCanvasUIControls
 * during OnInitialized. The DPI handler reads the unit combo box and both size pairs through those
 * fields, then calls UpdateEditor.
 */
using Autodesk.Windows;
using System;
using System.Windows.Controls;

namespace AliasRibbonUI.EditCanvas
{
    internal class EditCanvasResolution : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;
            // Refreshes the shared edit-canvas data once the ribbon item is initialized.
            EditCanvasUIControls.UpdateData();
        }
    }
}

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// resize dpi label
    /// resize的DPI的Label
    /// </summary>
    public class EditCanvasLabelDPI : System.Windows.Controls.Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    /// <summary>
    /// resize dpi block
    /// resize的DPI的文本
    /// </summary>
    public class EditCanvasTextBlockDPI : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;
        }
    }

    /// <summary>
    /// resize dpi vscot
    /// resie的DPI的文本框
    /// </summary>
    public class VSCDPI : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            EditCanvasUIControls.m_VSCTextBoxDPI = this;

            // Whole-number DPI between 1 and 120, the same range as the create-canvas DPI control.
            this.MaxValue = 120;
            this.TextBoxHightlightValue = 6400;
            this.MinValue = 1;
            this.Precision = 0;
            LostFocus += LostFocusHandler;
        }
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {

        }
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            // Zero is skipped because the scale branch divides by the DPI.
            if (0 == e.m_dNewValue)
            {
                return;
            }
            // Unit factor per inch: 1, 25.4 or 2.54 for indices 0, 1 and 2; any other index keeps
            // 1.
            double dunit = 1.0;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0)
            {
                dunit = 1.0;
            }
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 25.4;
            }
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)
            {
                dunit = 2.54;
            }

            double dpi = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            // Scale mode keeps the pixel counts and moves the paper size as pixels / DPI * unit
            // factor, so the dpixlsize variables here hold paper values. For example, 3000 pixels
            // at 300 DPI in millimetres is 10 inches, or 254 mm.
            if (ResizeMode.Mode_Scale == EditCanvasUIControls.m_ResizeMode)
            {
                double dPaperSizeX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue / dpi;
                double dPaperSizeY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue / dpi;
                double dpixlsizex = dPaperSizeX * dunit;
                double dpixlsizey = dPaperSizeY * dunit;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = dpixlsizex;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = dpixlsizey;
            }
            else
            {
                // Otherwise the paper size is kept and pixels are paper / unit factor * DPI. For
                // example, 100 cm at 50 DPI is 39.37 inches, about 1969 pixels.
                double dPaperSizeX = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue / dunit;
                double dPaperSizeY = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue / dunit;
                double dpixlsizex = dPaperSizeX * dpi;
                double dpixlsizey = dPaperSizeY * dpi;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dpixlsizex;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dpixlsizey;
            }
            EditCanvasUIControls.UpdateEditor();
        }
    }
}

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// update the display of ImageSize Lable in the edit canvas.
    /// 修改编辑器中的ImageSize的显示Lable
    /// </summary>
    public class EditCanvasLabelImageSize : System.Windows.Controls.Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    /// <summary>
    /// update the display of ImageSize Block in the edit canvas.
    /// 修改编辑器中的ImageSize的显示Lable
    /// </summary>
    public class EditCanvasBlockImageSize : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;
        }
    }

    public class EditCanvasTextBoxImageSize : System.Windows.Controls.TextBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Stored for EditCanvasUIControls and refreshed, then disabled so it cannot be edited.
            EditCanvasUIControls.m_textBoxImageSize = this;
            EditCanvasUIControls.UpdateData();
            this.IsEnabled = false;
        }
    }
}
