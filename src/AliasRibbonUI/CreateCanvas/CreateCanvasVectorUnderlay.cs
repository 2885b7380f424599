/*
 * Ribbon item for the create-canvas vector underlay that, once initialized, points its help at the
 * plugin's help file and the create-canvas topic.
 */
using System;
using Autodesk.Windows;

namespace AliasRibbonUI.CreateCanvas
{
    class CreateCanvasVectorUnderlay : RibbonItem
    {
        protected override void OnInitialized(Object sender, EventArgs e)
        {
            // reinitialize the control
            base.OnInitialized(sender, e);

            base.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            base.HelpTopic = RibbonUIHelper.strCreateCanvas;
        }
    }
}
