/*
 * Checkbox that registers itself with CreateCanvasUIControls and takes its label from the
 * localized string keyed by its own Name. It then asks the UI to refresh its data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;

namespace AliasRibbonUI.CreateCanvas
{
    public class CreateCanvasTransparenceCheckBox : CheckBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            CreateCanvasUIControls.m_CreateCanvasTransparenceCheckBox = this;
            String strName = AliasLocalization.GetString(this.Name);
            this.Content = strName;

            CreateCanvasUIControls.UpdateData();

        }

    }
}
