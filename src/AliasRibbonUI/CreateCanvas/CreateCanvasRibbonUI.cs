/*
 * Defines the Apply and Close buttons of the create-canvas ribbon panel and the commands behind
 * them. When initialized, each button registers itself in the shared static
 * CreateCanvasUIControls, sets its icons, localized caption and help topic, attaches its command
 * object and calls UpdateData. ApplyCommand also reports the canvas size: its CanExecute
 * multiplies the X and Y pixel-size box values and writes the total into the image-size text box.
 * Executing either command unchecks its button, calls UpdateEditor and sends command strings to
 * the document: Apply sends ALIASCREATECANVAS and then AAExitResizCanvas, while Close first clears
 * the canvas-size lock and then sends only AAExitResizCanvas.
 */
using System;
using Microsoft.Win32;

using System.Data;
using System.Text;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;

using Autodesk.Windows;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using acAppRoot = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using VerticalSliderCtrl;

namespace AliasRibbonUI.CreateCanvas
{
    class CreateCanvasAction
    {

    }

    /// <summary>
    /// Large vertical ribbon button whose command handler is ApplyCommand.
    /// </summary>
    public class CreateCanvasAccept : RibbonCommandButton
    {
        public CreateCanvasAccept()
        {
            IsCheckable = false;
        }

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new System.Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strCreateCanvas;
            // ApplyCommand.Execute reaches this instance through this static field to reset
            // IsChecked, so the field must be set before that command can run.
            CreateCanvasUIControls.m_CreateCanvasAccept = this;

            // Bitmaps
            BitmapImage imageSm = new BitmapImage(new Uri(
                "/AliasRibbonUI;component/Images/Apply_16.png", UriKind.Relative));
            // Relative pack URIs, resolved inside the AliasRibbonUI assembly; the small image
            // serves small layouts and the large one this Large-size button.
            BitmapImage imageLg = new BitmapImage(new Uri(
                "/AliasRibbonUI;component/Images/Apply_32.png", UriKind.Relative));

            // Image and LargeImage properties (combo + regular button)
            this.Image = imageSm;
            this.LargeImage = imageLg;

            // Orientation and Size properties (regular button only)
            this.Orientation = System.Windows.Controls.Orientation.Vertical;
            this.Size = RibbonItemSize.Large;

            String strTextCaption = AliasLocalization.GetString("ActionCommandApply");

            this.Text = strTextCaption;
            this.ShowText = true;
            this.ShowImage = true;

            this.CommandHandler = new ApplyCommand();
            // UpdateData is called last, after the button is registered in CreateCanvasUIControls
            // and fully configured.
            CreateCanvasUIControls.UpdateData();
        }

        /// <summary>
        /// In automation mode (mnAutomationMode above zero), checking the button runs the command
        /// directly, but only if CanExecute allows it; for ApplyCommand that CanExecute call also
        /// refreshes the image-size text. Execute sets IsChecked back to false, which re-enters
        /// this method with IsChecked false, so the command does not run a second time.
        /// </summary>
        protected override void OnCheckStateChanged()
        {
            if (RibbonUIHelper.mnAutomationMode > 0)
            {
                if (null != CommandHandler && CommandHandler.CanExecute(null))
                {
                    if (true == IsChecked)
                    {
                        CommandHandler.Execute(null);
                    }
                }
            }
            base.OnCheckStateChanged();
        }
    }
    /// <summary>
    /// Command behind the Apply button; besides answering CanExecute, it keeps the image-size
    /// readout in step with the pixel-size inputs.
    /// </summary>
    class ApplyCommand : System.Windows.Input.ICommand
    {
        #region ICommand Members

        /// <summary>
        /// Handlers are stored in the private CanExecuteChanged delegate field.
        /// </summary>
        event EventHandler ICommand.CanExecuteChanged
        {
            add { this.CanExecuteChanged += value; }
            remove { this.CanExecuteChanged -= value; }
        }

        /// <summary>
        /// Always returns true; while all three controls exist it also writes the pixel count with
        /// one decimal. For example, 800 x 600 = 480,000, which is under one million, gives
        /// "480.0K", and 2000 x 1500 = 3,000,000 gives "3.0M".
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // Set
            if (null != CreateCanvasUIControls.m_textBoxImageSize && null != CreateCanvasUIControls.m_VSCTextBoxPixelSizeX && null != CreateCanvasUIControls.m_VSCTextBoxPixelSizeY)
            {
                double dPixelSizeX = CreateCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
                double dPixelSizeY = CreateCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
                double dPixelSize = dPixelSizeX * dPixelSizeY;
                if (1000000 > dPixelSize)
                {
                    CreateCanvasUIControls.m_textBoxImageSize.Text = (dPixelSize / 1000).ToString("F01") + "K";
                }
                else
                {
                    CreateCanvasUIControls.m_textBoxImageSize.Text = (dPixelSize / 1000000).ToString("F01") + "M";
                }
            }

            //reset command exit
            return true;
        }

        /// <summary>
        /// Unchecks the Apply button and calls UpdateEditor before sending anything; the create
        /// command string is sent before the exit string, and each is prefixed with two characters
        /// of code 3.
        /// </summary>
        public void Execute(object parameter)
        {
            CreateCanvasUIControls.m_CreateCanvasAccept.IsChecked = false;
            CreateCanvasUIControls.UpdateEditor();

            // Send the "ALIASCREATECANVAS" and "AAExitResizCanvas" commands to the document. 
            AliasResizeUIProcessor.SendStringToExecute(String.Format("{0}{1}{2}", Convert.ToChar(3), Convert.ToChar(3), "ALIASCREATECANVAS"));
            AliasResizeUIProcessor.SendStringToExecute(String.Format("{0}{1}{2}", Convert.ToChar(3), Convert.ToChar(3), "AAExitResizCanvas"));
        }
        #endregion
        /// <summary>
        /// Backing delegate for the explicitly implemented ICommand event.
        /// </summary>
        private EventHandler CanExecuteChanged;
    }
    /// <summary>
    /// Large vertical Close button whose command handler is CancelCommand; its caption comes from
    /// the "ActionCommandClose" resource.
    /// </summary>
    public class CreateCanvasCancel : RibbonCommandButton
    {
        public CreateCanvasCancel()
        {
            IsCheckable = false;
        }

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            this.HelpSource = new System.Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strCreateCanvas;
            // CancelCommand.Execute unchecks this instance through this static field.
            CreateCanvasUIControls.m_CreateCanvasCancel = this;

            // Bitmaps
            BitmapImage imageSm = new BitmapImage(new Uri(
                "/AliasRibbonUI;component/Images/CmdCancel_16.png", UriKind.Relative));
            BitmapImage imageLg = new BitmapImage(new Uri(
                "/AliasRibbonUI;component/Images/CmdCancel_32_A.png", UriKind.Relative));

            // Image and LargeImage properties (combo + regular button)
            this.Image = imageSm;
            this.LargeImage = imageLg;

            // Orientation and Size properties (regular button only)
            this.Orientation = System.Windows.Controls.Orientation.Vertical;
            this.Size = RibbonItemSize.Large;

            String strTextCaption = AliasLocalization.GetString("ActionCommandClose");
            this.Text = strTextCaption;
            this.ShowText = true;
            this.ShowImage = true;

            this.CommandHandler = new CancelCommand();
            // UpdateData is called after the button is registered and its handler attached, as in
            // the Apply button.
            CreateCanvasUIControls.UpdateData();
        }

        /// <summary>
        /// Same automation path as the Apply button; because CancelCommand.CanExecute is always
        /// true, checking this button in automation mode always runs the command once.
        /// </summary>
        protected override void OnCheckStateChanged()
        {
            if (RibbonUIHelper.mnAutomationMode > 0)
            {
                if (null != CommandHandler && CommandHandler.CanExecute(null))
                {
                    if (true == IsChecked)
                    {
                        CommandHandler.Execute(null);
                    }
                }
            }
            base.OnCheckStateChanged();
        }
    }

    /// <summary>
    /// Command behind the Close button; it leaves the resize mode without creating a canvas.
    /// </summary>
    class CancelCommand : System.Windows.Input.ICommand
    {
        #region ICommand Members

        event EventHandler ICommand.CanExecuteChanged
        {
            add { this.CanExecuteChanged += value; }
            remove { this.CanExecuteChanged -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The canvas-size lock flag is cleared before UpdateEditor runs, and only the exit string
        /// is sent.
        /// </summary>
        public void Execute(object parameter)
        {
            CreateCanvasUIControls.m_CreateCanvasCancel.IsChecked = false;
            CreateCanvasUIControls.m_data.m_isLockCanvasSize = false;
            CreateCanvasUIControls.UpdateEditor();

            // Sent the "AAExitResizCanvas" command to the document. 
            AliasResizeUIProcessor.SendStringToExecute(String.Format("{0}{1}{2}", Convert.ToChar(3), Convert.ToChar(3), "AAExitResizCanvas"));
        }
        #endregion
        private EventHandler CanExecuteChanged;
    }
}
