/*
 * A WPF label that, once initialized, replaces its content with the localized text stored under
 * one fixed key; nothing updates it afterwards.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace AliasRibbonUI
{
    public class AliasLabelMultiCanvas : Label
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            string LabelText = AliasLocalization.GetString("AliasRibbonUIDockPanelMultiCanvas");
            this.Content = LabelText;
        }
    }

}
