/*
 * Drives a button that shows a numeric value and, while the left mouse button is held, opens a
 * popup slider whose 100-pixel track maps onto the DataInfo range stored as the button's Content.
 * Mouse-down opens and positions the popup, records the drag origin and labels the ruler. Each
 * mouse move then turns the vertical distance from that origin into a new value, replaces Content
 * with an updated copy, resizes the fill rectangles, rewrites the text box and moves the indicator
 * lines, and mouse-up closes the popup. Most named elements are looked up without null checks, so
 * they must exist under those names in the button's name scope or template.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Input;

namespace VerticalSliderCtrls
{
    public class VerticalSliderButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Y of the track's top, where the value equals Max, relative to this button; it is set at
        /// mouse-down and read by every later move.
        /// </summary>
        private Point m_Point;
        /// <summary>
        /// True only between a left press on this button and its release, so moves that did not
        /// start here are ignored.
        /// </summary>
        private Boolean m_bLButtonDown = false;

        /// <summary>
        /// Set ContextValue in TextBox.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            VerticalSliderTextBox textBox = (VerticalSliderTextBox)FindName("verticalSliderTextBox");
            if (null != textBox)
            {
                DataInfo dataInfo = (DataInfo)Content;
                // Shows the stored value with Precision decimals; for example, precision 1 formats
                // 30 as "30.0".
                textBox.Text = dataInfo.CurrentValue.ToString("F0" + dataInfo.Precision.ToString());
            }
        }

        /// <summary>
        /// open popup ctrl
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            m_bLButtonDown = true;

            DataInfo dataInfo = (DataInfo)this.Content;
            Popup popup = (Popup)FindName("popupVerticalSlider");
            VerticalSliderTextBox verticalSliderTextBox = (VerticalSliderTextBox)FindName("verticalSliderTextBox");
            VerticalSliderButton verticalSliderButton = (VerticalSliderButton)FindName("verticalSliderButton");

            // Maps the value range onto a 100-pixel track, as OnMouseMove does; for Min 0 and
            // Max 100 the ratio is 1 pixel per unit.
            double ratio = 100 / (dataInfo.MaxValue - dataInfo.MinValue);
            m_Point = e.MouseDevice.GetPosition(this);

            // Places the popup just to the right of the text box: its left margin, width and right
            // margin plus this button's left margin.
            popup.HorizontalOffset = verticalSliderTextBox.Margin.Left + verticalSliderTextBox.Width + verticalSliderTextBox.Margin.Right + verticalSliderButton.Margin.Left;
            // Shifts the popup so that the track point of the current value sits under the cursor.
            // For example, with Max 100, Current 30, ratio 1, a cursor at y 10 and a text box 20
            // high with margins of 2, the offset is -24 - 70 + 10 = -84.
            popup.VerticalOffset = -(verticalSliderTextBox.Margin.Top + verticalSliderTextBox.Height + verticalSliderTextBox.Margin.Bottom) - ((dataInfo.MaxValue - dataInfo.CurrentValue) * ratio) + m_Point.Y;
            popup.IsEnabled = true;
            popup.IsOpen = true;

            // Moves the origin up to where Max would be. For example, Current 30 with the cursor
            // at y 10 gives -60, so a later move to y 0 yields a length of 60 and a value of 100 -
            // 60 = 40.
            m_Point.Y = m_Point.Y - ((dataInfo.MaxValue - dataInfo.CurrentValue) * ratio);
            setScale();

            setIndicator();
        }

        /// <summary>
        /// Show ContextValue.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if ((e.LeftButton == MouseButtonState.Pressed) && m_bLButtonDown)
            {
                Point point = e.MouseDevice.GetPosition(this);
                // Pixel distance below the track's top; larger distances mean smaller values.
                double dLength = point.Y - m_Point.Y;

                DataInfo dataInfo = (DataInfo)this.Content;

                double ratio = 100 / (dataInfo.MaxValue - dataInfo.MinValue);
                // Clamping to 0..100 keeps the value within Min..Max. For example, a length of 150
                // becomes 100, which gives the value Min.
                dLength = dLength > 0 ? dLength : 0;
                dLength = dLength < 100 ? dLength : 100;

                // Content is replaced with an edited copy rather than changed in place.
                DataInfo newDataInfo = new DataInfo(dataInfo);
                newDataInfo.CurrentValue = (newDataInfo.MaxValue - dLength / ratio);
                this.Content = newDataInfo;

                Rectangle slider = (Rectangle)this.FindName("RectagleOver");
                // The popup fill has the same height in track pixels as the distance below Max.
                slider.Height = dLength;

                Rectangle sliderbutton = (Rectangle)this.Template.FindName("RectagleButtonOver", this);
                // Scales the fill inside the button to the button's height. For example, Height
                // 40, range 0..100 and value 75 give 40 * 25 / 100 = 10.
                sliderbutton.Height = this.Height * (newDataInfo.MaxValue - newDataInfo.CurrentValue) / (newDataInfo.MaxValue - newDataInfo.MinValue);

                VerticalSliderTextBox textBox = (VerticalSliderTextBox)this.FindName("verticalSliderTextBox");
                // Setting Text runs VerticalSliderTextBox.OnTextChanged, which parses the
                // formatted text and assigns Content again, so the stored value becomes the
                // rounded displayed number, TextBoxValue follows the drag and AliasTextChanged is
                // raised.
                textBox.Text = newDataInfo.CurrentValue.ToString("F0" + dataInfo.Precision.ToString());

                setIndicator();
                changeScale(e);
            }
        }

        /// <summary>
        /// Update Show when control loaded
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template parts can be found only once the template is applied, so the display is
            // first synchronized here.
            UpdataUIFromData();
        }

        /// <summary>
        /// Refreshes the text and the in-button fill from Content. The text is floored at MinValue
        /// but not capped at MaxValue; TextBoxValue is raised to MinValue in place on the current
        /// Content object; and the fill height is kept within 0..Height.
        /// </summary>
        public void UpdataUIFromData()
        {
            DataInfo dataInfo = (DataInfo)this.Content;

            VerticalSliderTextBox textBox = (VerticalSliderTextBox)FindName("verticalSliderTextBox");
            if (null != textBox)
            {
                double dCurrentValue = dataInfo.CurrentValue;
                dCurrentValue = dCurrentValue > dataInfo.MinValue ? dCurrentValue : dataInfo.MinValue;
                textBox.Text = dCurrentValue.ToString("F0" + dataInfo.Precision.ToString());
                dataInfo.TextBoxValue = dataInfo.TextBoxValue > dataInfo.MinValue ? dataInfo.TextBoxValue : dataInfo.MinValue;
            }

            Rectangle slider = (Rectangle)this.Template.FindName("RectagleButtonOver", this);
            if (null != slider)
            {
                double dHeight = this.Height * (dataInfo.MaxValue - dataInfo.CurrentValue) / (dataInfo.MaxValue - dataInfo.MinValue);
                dHeight = dHeight > 0 ? dHeight : 0;
                dHeight = dHeight < this.Height ? dHeight : this.Height;

                slider.Height = dHeight;
            }
        }

        /// <summary>
        /// By mouse move, change Canvas Visibility
        /// </summary>
        /// <param name="e"></param>
        private void changeScale(MouseEventArgs e)
        {
            // Shows the large scale only while the cursor, measured relative to CanvasBigScale,
            // lies strictly inside the bounds of the ruler rectangle.
            Canvas bigScale = (Canvas)this.FindName("CanvasBigScale");
            Rectangle ruler = (Rectangle)this.FindName("RectagleScaleWithValue");

            Point pointScale = e.MouseDevice.GetPosition(bigScale);
            if (pointScale.X < ruler.Width && pointScale.X > 0 && pointScale.Y < ruler.Height && pointScale.Y > 0)
            {
                bigScale.Visibility = Visibility.Visible;
            }
            else
            {
                bigScale.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Change points of indicator
        /// </summary>
        private void setIndicator()
        {
            // Moves both horizontal indicator lines to the bottom edge of the RectagleOver fill,
            // which is the current value's position on the track.
            Rectangle slider = (Rectangle)this.FindName("RectagleOver");
            if (null == slider)
            {
                return;
            }

            Line line = null;
            line = (Line)this.FindName("ScaleLineLeft");
            if (null != line)
            {
                line.Y1 = slider.Height;
                line.Y2 = slider.Height;
            }

            line = (Line)this.FindName("ScaleLineRight");
            if (null != line)
            {
                line.Y1 = slider.Height;
                line.Y2 = slider.Height;
            }
        }

        /// <summary>
        /// Set ruler
        /// </summary>
        private void setScale()
        {
            // Labels the ruler at the quarter points of the range with no decimals; for example,
            // range 0..100 gives 25, 50 and 75.
            DataInfo dataInfo = (DataInfo)this.Content;
            double middleValue = (dataInfo.MaxValue + dataInfo.MinValue) / 2;
            double belowValue = (middleValue + dataInfo.MinValue) / 2;
            double aboveValue = (middleValue + dataInfo.MaxValue) / 2;

            TextBlock textBlock = null;

            textBlock = (TextBlock)this.FindName("RectagleScaleValueBelow");
            textBlock.Text = belowValue.ToString("F00");

            textBlock = (TextBlock)this.FindName("RectagleScaleValueMiddle");
            textBlock.Text = middleValue.ToString("F00");

            textBlock = (TextBlock)this.FindName("RectagleScaleValueAbove");
            textBlock.Text = aboveValue.ToString("F00");
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Closing the popup and clearing the flag ends the drag, so later moves no longer
            // change the value.
            base.OnMouseLeftButtonUp(e);
            Popup popup = (Popup)this.FindName("popupVerticalSlider");
            popup.IsOpen = false;
            m_bLButtonDown = false;
        }
    }
}
