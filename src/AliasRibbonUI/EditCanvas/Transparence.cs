/*
 * Sets help for the background-layer ribbon item. It also stores the transparency check box in
 * EditCanvasUIControls and gives it a localized caption keyed by its Name. Registration comes
 * before UpdateData, so the refresh runs with the check box already stored in the shared field.
 */
using Autodesk.Windows;
using System;
using System.Windows.Controls;

namespace AliasRibbonUI.EditCanvas
{
    internal class EditCanvasBackgroundlayer : Autodesk.Windows.RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;
        }
    }
}

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// Transparence CheckBox in the Editor background.
    /// 编辑器背景的透明控件
    /// </summary>
    public class EditCanvasTransparenceCheckBox : System.Windows.Controls.CheckBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasTransparenceCheckBox = this;
            string strTextBlockContent = AliasLocalization.GetString(this.Name);
            this.Content = strTextBlockContent;
            EditCanvasUIControls.UpdateData();
        }
    }
}
