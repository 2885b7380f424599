using System;
using System.Linq;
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
    class EditCanvasMode
    {
    }
    /// <summary>
    /// Scale width and height render images to the size of canvas.
    /// </summary>
    public class EditCanvasScale : RibbonCommandButton
    {
        /// <summary>
        /// constructor of EditCanvasScale
        /// </summary>
        public EditCanvasScale()
        {
            // Left non-checkable so the button does not toggle itself on click; the check state is
            // driven only by the commands, keeping the three buttons mutually exclusive.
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
            
            //set the variable so that we can init the appearance later by radio-buttons in same group.
            EditCanvasUIControls.m_EditCanvasScale = this;

            BitmapImage smallImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Scale_16.png", UriKind.Relative));
            BitmapImage largeImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Scale_32.png", UriKind.Relative));

            Image = smallImage;
            LargeImage = largeImage;

            Orientation = Orientation.Vertical;
            Size = RibbonItemSize.Large;

            string text = AliasLocalization.GetString("EditCanvasScale");
            Text = text.Replace("\\n", "\n");

            ShowText = true;
            ShowImage = true;
            // The handler must be assigned before IsChecked is set below, since a check change
            // under automation runs this command.
            CommandHandler = new ScaleCommand();

            //make sure data inited
            EditCanvasUIControls.UpdateData();
            // Scale is the starting mode; the other two buttons start unchecked.
            EditCanvasUIControls.m_ResizeMode = ResizeMode.Mode_Scale;
            IsChecked = true;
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
    /// command for EditCanvasScale
    /// </summary>
    class ScaleCommand : ICommand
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
            // Unchecks the other two buttons so exactly one stays checked.
            EditCanvasUIControls.m_EditCanvasScale.IsChecked = true;
            EditCanvasUIControls.m_EditCanvasResample.IsChecked = false;
            EditCanvasUIControls.m_EditCanvasCrop.IsChecked = false;

            ResizeMode oldMode = EditCanvasUIControls.m_ResizeMode;
            EditCanvasUIControls.m_ResizeMode = ResizeMode.Mode_Scale;
            // The mode must be stored before InitMode and the regeneration, since both read it.
            EditCanvasUIControls.InitMode();

            AliasResizeUIProcessor.Callregen();

            //from image result to scale result, we need regen twice
            if(ResizeMode.Mode_Image == oldMode)
                AliasResizeUIProcessor.Callregen();
        }	    
	    #endregion
    }
}
