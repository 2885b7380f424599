/*
 * Sets up the create-canvas DPI and image-size controls and recomputes both pixel counts whenever
 * the DPI changes. The ribbon item sets the help source and topic and refreshes the shared data.
 * The DPI slider stores itself in CreateCanvasUIControls so the paper-size handlers can read its
 * value. The image-size text box stores itself there as a read-only display. Text blocks take
 * their captions from localized strings keyed by their element Name.
 */
using Autodesk.Windows;
using System;
using System.Windows.Controls;

namespace AliasRibbonUI.CreateCanvas
{
    internal class CreateCanvasResolution : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            // Help points to the topic RibbonUIHelper.strCreateCanvas inside the file at the path
            // from GetHelpFileFullPath.
            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strCreateCanvas;
            CreateCanvasUIControls.UpdateData();
        }
    }
}

namespace AliasRibbonUI.CreateCanvas
{
    /// <summary>
    /// dpi label
    /// </summary>
    public class CreateCanvasLabelDPI : System.Windows.Controls.Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    /// <summary>
    /// dpi text
    /// </summary>
    public class CreateCanvasTextBlockDPI : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;
        }
    }

    /// <summary>
    /// dpi vertical slider
    /// </summary>
    public class VSCDPI : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            CreateCanvasUIControls.m_VSCTextBoxDPI = this;

            // DPI is a whole number (precision 0) between 1 and 120; the paper-size handlers
            // divide by this value.
            this.MaxValue = 120;
            this.TextBoxHightlightValue = 6400;
            this.MinValue = 1;
            this.Precision = 0;
            LostFocus += LostFocusHandler;
        }
        protected void LostFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Paper sizes stay fixed and both pixel counts follow the DPI, each computed as paper
        /// value / unit factor * DPI.
        /// </summary>
        protected override void OnTextChanged(VerticalSliderCtrl.AliasTextChangedEventArgs e)
        {
            // Zero is ignored, which leaves the pixel counts unchanged.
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

            // DPI is read back from the shared field rather than from the event arguments.
            double dpi = CreateCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            double dPaperSizeX = CreateCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue / dunit;
            double dPaperSizeY = CreateCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue / dunit;
            // For example, 210 by 297 mm at 300 DPI is 8.27 by 11.69 inches, about 2480 by 3508
            // pixels.
            double dpixlsizex = dPaperSizeX * dpi;
            double dpixlsizey = dPaperSizeY * dpi;
            CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dpixlsizex;
            CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dpixlsizey;
            CreateCanvasUIControls.UpdateEditor();
        }
    }
}

namespace AliasRibbonUI.CreateCanvas
{
    /// <summary>
    /// up down the display of ImageSize Lable
    /// 上下修改ImageSize的显示Lable
    /// </summary>
    public class CreateCanvasLabelImageSize : System.Windows.Controls.Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
    }

    /// <summary>
    /// up down the display of ImageSize text
    /// 上下修改ImageSize的显示文本
    /// </summary>
    public class CreateCanvasBlockImageSize : System.Windows.Controls.TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Text = strTextBlockContent;

        }
    }

    /// <summary>
    /// up down the display of ImageSize num.
    ///  上下修改ImageSize的显示数值。
    /// </summary>
    public class CreateCanvasTextBoxImageSize : System.Windows.Controls.TextBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            CreateCanvasUIControls.m_textBoxImageSize = this;
            CreateCanvasUIControls.UpdateData();
            // Disabled after registration, so the user cannot type into it.
            this.IsEnabled = false;
        }
    }
}
