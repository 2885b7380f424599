/*
 * Two ribbon-side classes for the resize panel: a ribbon item that points its help at the resize
 * topic once it is initialized, and a positioning widget that records itself in a shared static
 * slot and copies each chosen resize option into the shared resize data.
 */
using System;
using System.Windows.Controls;

using Autodesk.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PositioningWidget;

using System.Windows;

namespace AliasRibbonUI.EditCanvas
{
    /// <summary>
    /// Interaction logic for Resize button.
    /// </summary>
    class EditCanvasOrigin : RibbonItem
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;
        }
    }

    /// <summary>
    /// Implement PositioningWidget to resize paint and keep align with canvas.
    /// </summary>
    public class PositioningWidgetCtrl : PositioningWidgetControl
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Storing the instance in a static field lets other code reach this widget; if several
            // are initialized, the last one wins.
            EditCanvasUIControls.m_PositioningWidgetCtrl = this;
            this.PositionChanged += new PositioningWidgetControl.PositionChangedEventHandler(PositioningWidgetCtrl_PositionChanged);
        }

        private void PositioningWidgetCtrl_PositionChanged(object sender, PositioningWidget.PositionChangedEventArgs e)
        {
            // Only the new resize option is taken from the event, and it goes straight into the
            // shared resize data.
            EditCanvasUIControls.m_data.m_reziseOption = e.ResizeOptionChanged;
        }
    }
}
