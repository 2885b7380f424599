/*
 * Ribbon item for the edit-canvas pixel size panel; on initialization it links to the resize help
 * topic.
 */
using System;
using System.Windows;
using Autodesk.Windows;


namespace AliasRibbonUI.EditCanvas
{
    class EditCanvasPixelSize : RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);


            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;

        }
    }
}
