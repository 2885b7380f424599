/*
 * Numeric text box paired with a VerticalSliderButton that it finds by name. Each text change
 * parses the text, clamps the number into the button's range, stores a new DataInfo copy as the
 * button's Content, resizes the slider rectangles, raises AliasTextChanged with the old and new
 * raw values and sets the text color when a highlight threshold is set. Key previews reject spaces
 * and any typed text that is not digits or a single decimal separator.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Input;
using VerticalSliderCtrl;

namespace VerticalSliderCtrls
{
    public class VerticalSliderTextBox : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// Raised on every text change while the paired button exists, even when the parsed value
        /// stays the same.
        /// </summary>
        public event AliasTextChangedEventHandler AliasTextChanged;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        /// <summary>
        /// Change VerticalSliderButton and update UI by TextBox changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Without the paired button there is no range to work with, so the change only updates
            // the text.
            VerticalSliderButton verticalSliderButton = (VerticalSliderButton)this.FindName("verticalSliderButton");
            if (null == verticalSliderButton)
            {
                return;
            }
            DataInfo dataInfo = (DataInfo)verticalSliderButton.Content;

            // Text that does not parse in the current culture, such as an empty box, counts as 0
            // and is then raised to MinValue.
            double dTextValue = 0;
            try
            {
                dTextValue = double.Parse(Text);
            }
            catch (Exception)
            {
            }

            double ratio = 100 / (dataInfo.MaxValue - dataInfo.MinValue);

            double dCurrentValue = 0;
            // Clamps into MinValue..MaxValue. For example, with range 0..100, typing "250" gives a
            // current value of 100, while TextBoxValue keeps 250.
            dCurrentValue = dTextValue > dataInfo.MinValue ? dTextValue : dataInfo.MinValue;
            dCurrentValue = dCurrentValue < dataInfo.MaxValue ? dCurrentValue : dataInfo.MaxValue;

            DataInfo newDataInfo = new DataInfo(dataInfo);
            newDataInfo.CurrentValue = dCurrentValue;
            // The raw typed number is kept unclamped, so the event and the highlight check see
            // what was typed.
            newDataInfo.TextBoxValue = dTextValue;
            verticalSliderButton.Content = newDataInfo;

            Rectangle slider = (Rectangle)verticalSliderButton.FindName("RectagleOver");
            if (null != slider)
            {
                // Fill height in track pixels, the same measure the button's drag code uses.
                slider.Height = (newDataInfo.MaxValue - newDataInfo.CurrentValue) * ratio;
            }

            Rectangle sliderbutton = (Rectangle)verticalSliderButton.Template.FindName("RectagleButtonOver", verticalSliderButton);
            if (null != sliderbutton)
            {
                sliderbutton.Height = verticalSliderButton.Height * (newDataInfo.MaxValue - newDataInfo.CurrentValue) / (newDataInfo.MaxValue - newDataInfo.MinValue);
            }

            if (null != AliasTextChanged)
            {
                // The old value comes from the Content that was in place before this change.
                AliasTextChangedEventArgs args = new AliasTextChangedEventArgs(dataInfo.TextBoxValue, newDataInfo.TextBoxValue);
                AliasTextChanged(this, args);
            }

            // A threshold of 0 turns highlighting off and leaves the color as it is. For example,
            // with threshold 4096, typing 5000 turns the text red and 4000 turns it black.
            if (0 != newDataInfo.TextBoxHightlightValue)
            {
                if (newDataInfo.TextBoxValue > newDataInfo.TextBoxHightlightValue)
                {
                    this.Foreground = Brushes.Red;
                }
                else
                {
                    this.Foreground = Brushes.Black;
                }
            }
        }

        /// <summary>
        /// Mask Key Events of Space
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space is handled here because a WPF TextBox does not deliver it through
            // PreviewTextInput.
            if (Key.Space == e.Key)
            {
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Mask Key Events of Number and Decimal Separator
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Setting Handled to true discards the typed text before it reaches the box.
            e.Handled = !AreAllValidNumericChars(e.Text);
            if (e.Text.Length == 0)
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// A lone decimal separator is accepted only when the text does not contain one yet; any
        /// other input must be all digits. For example, "." is accepted after "12" but rejected
        /// after "1.2", and "-" is always rejected.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            bool ret = true;

            if (str == NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
            {
                if (!Text.Contains(str))
                {
                    return ret;
                }
            }

            foreach (Char c in str)
            {
                ret &= System.Char.IsDigit(c);
            }
            return ret;
        }
    }
}
