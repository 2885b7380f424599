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
    /// <summary>
    /// Crop/Expansion edit tool
    /// </summary>
    public class EditCanvasCrop : RibbonCommandButton
    {
        /// <summary>
        /// constructor of EditCanvasCrop
        /// </summary>
        public EditCanvasCrop()
        {
            // Left non-checkable so clicks do not toggle it; CropCommand sets the check state of
            // all three buttons.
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
            EditCanvasUIControls.m_EditCanvasCrop = this;

            BitmapImage smallImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Crop_16.png", UriKind.Relative));
            BitmapImage largeImage = new BitmapImage(new Uri("/AliasRibbonUI;component/Images/Crop_32.png", UriKind.Relative));

            Image = smallImage;
            LargeImage = largeImage;

            Orientation = Orientation.Vertical;
            Size = RibbonItemSize.Large;

            // The label key is EditCanvasExpand, not EditCanvasCrop, because this one button does
            // both crop and expand.
            string text = AliasLocalization.GetString("EditCanvasExpand");
            Text = text.Replace("\\n", "\n");

            //This can make the button allow the the showing of text label/tooltip
            ShowText = true;
            ShowImage = true;
            CommandHandler = new CropCommand();

            EditCanvasUIControls.UpdateData();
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
    /// command for EditCanvasCrop
    /// </summary>
    class CropCommand : ICommand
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
            EditCanvasUIControls.m_EditCanvasScale.IsChecked = false;
            EditCanvasUIControls.m_EditCanvasResample.IsChecked = false;
            EditCanvasUIControls.m_EditCanvasCrop.IsChecked = true;

            // The previous mode is saved before being overwritten, since the regeneration below
            // depends on it.
            ResizeMode oldMode = EditCanvasUIControls.m_ResizeMode;
            EditCanvasUIControls.m_ResizeMode = ResizeMode.Mode_Canvas;
            EditCanvasUIControls.InitMode();

            //switch from image mode to other mode, need callregen to recover editcanvas
            if(ResizeMode.Mode_Image == oldMode)
                AliasResizeUIProcessor.Callregen();
        }	    
	    #endregion
    }
}
