using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Autodesk.Windows;
using PositioningWidget;
using Autodesk.AutoCAD.Ribbon;

namespace AliasRibbonUI.EditCanvas
{   
    /// <summary>
    /// Resample 
    /// </summary>
    public class EditCanvasResample : RibbonCommandButton
    {
        /// <summary>
        /// constructor of EditCanvasResample
        /// </summary>
        public EditCanvasResample()
        {
            // Left non-checkable so clicks do not toggle it; ResampleCommand sets the check state
            // of all three buttons.
            IsCheckable = false;
        }

        /// <summary>
        /// Handle the Initialized event of Panel ResizeOptionButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            
            HelpSource = new Uri(RibbonUIHelper.GetHelpFileFullPath());
            HelpTopic = RibbonUIHelper.strResizeToc;

            //hold pointer to this button, so that can init it's appearance.
            EditCanvasUIControls.m_EditCanvasResample = this;

            BitmapImage smallImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Resample_16.png", UriKind.Relative));
            BitmapImage largeImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Resample_32.png", UriKind.Relative));

            Image = smallImage;
            LargeImage = largeImage;

            Orientation = Orientation.Vertical;
            Size = RibbonItemSize.Large;

            string text = AliasLocalization.GetString("EditCanvasResample");
            Text = text.Replace("\\n", "\n");

            ShowText = true;
            ShowImage = true;
            CommandHandler = new ResampleCommand();
           
            EditCanvasUIControls.UpdateData();
            // Starts unchecked because Scale is the starting mode.
            IsChecked = false;
        }      

        /// <summary>
        /// update button state
        /// </summary>
        protected override void OnCheckStateChanged()
        {
            //if it's a group of radio buttons, invoke command
            if ((RibbonUIHelper.mnAutomationMode > 0) && this.IsChecked)
            {
                if ((CommandHandler != null) && CommandHandler.CanExecute(null))
                {
                    if (EditCanvasUIControls.m_EditCanvasScale != null && EditCanvasUIControls.m_EditCanvasResample != null && EditCanvasUIControls.m_EditCanvasCrop != null)
                    {
                        CommandHandler.Execute(null);
                    }
                }
            }
            //else it's a toggle button changed by user, invoke its onclick
            else
            {
                base.OnCheckStateChanged();
            }
        }
    }
    /// <summary>
    /// command for EditCanvasResample
    /// </summary>
    class ResampleCommand : ICommand
    {
	    #region ICommand Members
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Run when button clicked
        /// </summary>
        /// <param name="parameter">Object</param>
        public void Execute(object parameter)
        {
            // Checks only this button so the group behaves like radio buttons.
            EditCanvasUIControls.m_EditCanvasScale.IsChecked = false;
            EditCanvasUIControls.m_EditCanvasResample.IsChecked = true;
            EditCanvasUIControls.m_EditCanvasCrop.IsChecked = false;

            // Resample is stored as Mode_Image; the Scale and Crop commands test for this value
            // when leaving this mode.
            EditCanvasUIControls.m_ResizeMode = ResizeMode.Mode_Image;
            EditCanvasUIControls.InitMode();

            // Regenerates once on every switch into this mode, whatever the previous mode was.
            AliasResizeUIProcessor.Callregen();
        }	    
	    #endregion
    }
}
