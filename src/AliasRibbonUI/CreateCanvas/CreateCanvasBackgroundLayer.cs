/*
 * A ribbon item that, once initialized, takes its help file path and its create-canvas help topic
 * from RibbonUIHelper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;

namespace AliasRibbonUI.CreateCanvas
{
    class CreateCanvasBackgroundLayer : RibbonItem
    {
        protected override void  OnInitialized(object sender, EventArgs e)
        {
 	        base.OnInitialized(sender, e);
            // Runs after base initialization; new Uri throws if the returned path is not an
            // absolute URI.
            HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            HelpTopic = RibbonUIHelper.strCreateCanvas;
        }
    }
}
