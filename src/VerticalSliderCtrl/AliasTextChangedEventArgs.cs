/*
 * Carries the old and new numeric text-box values that VerticalSliderTextBox passes to handlers of
 * its AliasTextChanged event, together with the delegate type those handlers use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VerticalSliderCtrls;

namespace VerticalSliderCtrl
{
    public class AliasTextChangedEventArgs : EventArgs
    {
        public AliasTextChangedEventArgs(double dOldValue, double dNewValue)
        {
            m_dOldValue = dOldValue;
            m_dNewValue = dNewValue;
        }
        /// <summary>
        /// Both values are the raw typed numbers (TextBoxValue), not the values clamped to the
        /// slider range.
        /// </summary>
        public double m_dOldValue;
        public double m_dNewValue;
    };

    public delegate void AliasTextChangedEventHandler(object sender, AliasTextChangedEventArgs e);
}
