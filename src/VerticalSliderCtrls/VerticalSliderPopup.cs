/*
 * A Popup subclass used for the slider; it subscribes an empty handler to its own Opened event and
 * passes mouse-down and mouse-move straight to the base Popup, so it behaves like a plain Popup.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace VerticalSliderCtrls
{
    public class VerticalSliderPopup : Popup
    {
        public VerticalSliderPopup()
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.Opened += new EventHandler(OpenedEvent);
        }

        public void OpenedEvent(Object sender, EventArgs e)
        {
        }


        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
    }
}
