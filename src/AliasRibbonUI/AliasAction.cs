/*
 * Defines the Apply and Close ribbon buttons of the canvas-resize editing UI and the commands
 * behind them. When each button initializes, it registers itself in EditCanvasUIControls and sets
 * its help topic, icons, localized label and large vertical layout. It then attaches its command
 * handler. The commands reach back through those registered references to clear the button's
 * checked state, so a button must be initialized before its command executes. Apply runs the
 * resize, the underlay update, or both, depending on AliasResizeUIProcessor's state. Close may
 * first prompt about pending changes and then sends an exit command string to AutoCAD.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Autodesk.Windows;
using System.Windows.Media.Imaging;
using AliasRibbonUI.EditCanvas;

namespace AliasRibbonUI
{
    /************************************************************
     *                      AliasCanvasAction
     ***********************************************************/
    public class AliasCanvasAction : Autodesk.AutoCAD.Ribbon.RibbonCommandButton
    {
        public AliasCanvasAction()
        {
            // Checkable, so a click toggles IsChecked, which OnCheckStateChanged watches in
            // automation mode.
            this.IsCheckable = true;
        }

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;

            // ApplyCommand.Execute reaches this button through this static reference to clear its
            // checked state.
            EditCanvasUIControls.m_aliasCanvasAction = this;
            BitmapImage bitImageSmall = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Apply_16.png", UriKind.Relative));
            BitmapImage bitImageLarge = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Apply_32.png", UriKind.Relative));
            this.Image = bitImageSmall;
            this.LargeImage = bitImageLarge;
            this.Orientation = System.Windows.Controls.Orientation.Vertical;
            this.Size = RibbonItemSize.Large;
            String strName = AliasLocalization.GetString("ActionCommandApply");
            this.Text = strName;
            this.ShowText = true;
            this.ShowImage = true;



            this.CommandHandler = new ApplyCommand();
        }

        // For the automation case.
        protected override void OnCheckStateChanged()
        {
            // The command runs here only when automation mode is on, it can execute and the button
            // has just been checked. The command then sets IsChecked back to false, which
            // re-enters this method with IsChecked false, so it does not run twice.
            if (RibbonUIHelper.mnAutomationMode > 0 &&
                this.CommandHandler != null && this.CommandHandler.CanExecute(null))
            {
                if (this.IsChecked)
                {
                    this.CommandHandler.Execute(null);
                }
            }

            base.OnCheckStateChanged();

        }
    }

    class ApplyCommand : ICommand
    {

        #region ICommand Members

        public event EventHandler CanExecuteChanged;
 

        public bool CanExecute(object parameter)
        {
            // Enabled when either the resize data is valid or an underlay update is enabled,
            // matching the two independent steps in Execute.
            return (AliasResizeUIProcessor.IsUIDataValid() || AliasResizeUIProcessor.IsUIUpdateEnalbed());
        }

        public void Execute(object parameter)
        {
            // Unchecks first so the button returns to its normal state whichever steps run below.
            EditCanvasUIControls.m_aliasCanvasAction.IsChecked = false;
            if (AliasResizeUIProcessor.IsUIDataValid())
            {
                
                AliasResizeUIProcessor.RunResizeCommand();
            }

            // Checked independently of the resize step, so one click can run both commands in
            // turn.
            if(AliasResizeUIProcessor.IsUIUpdateEnalbed())
            {
                AliasResizeUIProcessor.RunUpdateUnderlayCommand();
            }
        }

        #endregion

    }
    
    /************************************************************
     *                      AliasCanvasCancel
     ***********************************************************/

    /// <summary>
    /// This code is to create a cancel button ribbon.
    /// </summary>
    public class AliasCanvasCancel : Autodesk.AutoCAD.Ribbon.RibbonCommandButton
    {
        public AliasCanvasCancel()
        {
            this.IsCheckable = true;
        }

        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            this.HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            this.HelpTopic = RibbonUIHelper.strResizeToc;

            EditCanvasUIControls.m_aliasCanvasCancel = this;
            BitmapImage bitImageSmall = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/CmdCancel_16.png", UriKind.Relative));
            BitmapImage bitImageLarge = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/CmdCancel_32_A.png", UriKind.Relative));
            this.Image = bitImageSmall;
            this.LargeImage = bitImageLarge;
            this.Orientation = System.Windows.Controls.Orientation.Vertical;
            this.Size = RibbonItemSize.Large;
            String strName = AliasLocalization.GetString("ActionCommandClose");
            this.Text = strName;
            this.ShowText = true;
            this.ShowImage = true;

            this.CommandHandler = new CancelCommand();

        }
        // For the automation case.
        protected override void OnCheckStateChanged()
        {
            if (RibbonUIHelper.mnAutomationMode > 0 &&
                this.CommandHandler != null && this.CommandHandler.CanExecute(null))
            {
                if (this.IsChecked)
                {
                    this.CommandHandler.Execute(null);
                }
            }

            base.OnCheckStateChanged();

        }
    }

    class CancelCommand : ICommand
    {

        #region ICommand Members

        public event EventHandler CanExecuteChanged;


        public bool CanExecute(object parameter)
        {
            return (true);
        }

        public void Execute(object parameter)
        {
            // Relies on AliasCanvasCancel.OnInitialized having stored this button.
            EditCanvasUIControls.m_aliasCanvasCancel.IsChecked = false;

            // Valid UI data is treated as unsaved changes that call for a prompt.
            bool bIsDataChanged = AliasResizeUIProcessor.IsUIDataValid();
            if (bIsDataChanged)
            {
                String strTitle = AliasLocalization.GetString("CloseMessageTitle");
                String strMessage = AliasLocalization.GetString("CloseMessageBody");

                MessageBoxResult result = MessageBox.Show(strMessage, strTitle, MessageBoxButton.YesNoCancel);

                // Cancel abandons the close. Yes goes straight to the exit below. No first runs
                // the resize command and then exits.
                if (MessageBoxResult.Cancel == result)
                {
                    return;
                }
                if (MessageBoxResult.No == result)
                {
                    AliasResizeUIProcessor.RunResizeCommand();
                }
            }

            // Sends two characters of code 3 ahead of the command name AAExitResizCanvas as one
            // string to execute. With no valid data, this runs without any prompt.
            AliasResizeUIProcessor.SendStringToExecute(String.Format("{0}{1}{2}", Convert.ToChar(3),
                Convert.ToChar(3), "AAExitResizCanvas"));


        }

        #endregion
    }
}
