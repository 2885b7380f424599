/*
 * Pixel width and height sliders for the edit-canvas UI, kept in step with the DPI and paper size
 * controls held in EditCanvasUIControls. When a value is edited and the aspect ratio is locked,
 * OnTextChanged recomputes DPI from the paper size and sets the other axis. When the ratio is
 * free, it recomputes the paper size from the current DPI. Either way, it then refreshes the
 * editor. On losing focus, a value above the DataCenter pixel maximum is clamped, and scaled down
 * further if the locked other axis would exceed its own maximum. The ratio is height over width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Windows;
using VerticalSliderCtrl;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace AliasRibbonUI.EditCanvas
{
    public class VSCPixelSizeX : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_VSCTextBoxPixelSizeX = this;

            // Range 1 to 2000 with precision 0. The highlight value is stored before MinValue
            // because the slider pushes it to its display only inside a setter.
            this.MaxValue = 2000;
            this.TextBoxHightlightValue = DataCenter.m_maxPixleX;
            this.MinValue = 1;
            this.Precision = 0;

            this.LostFocus += new RoutedEventHandler(LostFocusHandler);
        }

        protected void LostFocusHandler(object sender, RoutedEventArgs e)
        {

            // The other axis is checked only when the ratio is locked; unlocked, it stays 0 and
            // cannot trigger the clamp.
            double dOldValue = TextBoxValue;
            double dOtherValue = 0;
            if (EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                dOtherValue = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            }

            if (DataCenter.m_maxPixleX < dOldValue || DataCenter.m_maxPixleY < dOtherValue)
            {
                double dNewValue = DataCenter.m_maxPixleX;

                // Example: a maximum of 1000 x 800 with ratio 1 gives width 1000 and height 1000,
                // which exceeds 800, so the width becomes 800 / 1 = 800.
                if ((EditCanvasUIControls.m_data.m_isLockAspectRatio
                    && DataCenter.m_maxPixleY < DataCenter.m_maxPixleX * EditCanvasUIControls.m_dAspectRation))
                {
                    dNewValue = DataCenter.m_maxPixleY / EditCanvasUIControls.m_dAspectRation;
                }
                // Setting CurrentValue runs under the slider's update lock and raises no change
                // event, so the handler is called directly.
                this.CurrentValue = dNewValue;
                AliasTextChangedEventArgs e1 = new AliasTextChangedEventArgs(dOldValue, dNewValue);
                this.OnTextChanged(e1);
            }


     
        }

        protected override void OnTextChanged(AliasTextChangedEventArgs e)
           
        {
            // A zero value is ignored, so it never sets DPI or paper size to zero.
            if (0 == e.m_dNewValue)
            {
                return;
            }

            // Factor for the paper unit: inches 1, mm 25.4, cm 2.54; any other index stays 1.
            double dDpiToDiffUnit = 1;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) //inch
            {
                dDpiToDiffUnit = 1;
            }
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)//mm
            {
                dDpiToDiffUnit = 25.4;
            }
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)//cm
            {
                dDpiToDiffUnit = 2.54;
            }

            double dDPI = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
            // Locked: the paper size is kept and DPI follows. For example, 600 px over 50 mm gives
            // 600 / 50 * 25.4 = 304.8 DPI. The height then becomes the width times the ratio.
            if (EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                 dDPI = e.m_dNewValue / EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue * dDpiToDiffUnit;
                EditCanvasUIControls.m_VSCTextBoxDPI.CurrentValue= dDPI;
                double dOther = (e.m_dNewValue) *  EditCanvasUIControls.m_dAspectRation ;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dOther;
            }
            else
            {
                // Free: DPI is kept and the paper size follows. For example, 600 px at 300 DPI is
                // 2 in, shown as 50.8 mm.
                double dPaperSizeInches = e.m_dNewValue / dDPI;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = dPaperSizeInches * dDpiToDiffUnit;

            }

            EditCanvasUIControls.UpdateEditor();
        }
 

  
    }

    public class VSCPixelSizeY : VerticalSliderCtrl.VerticalSliderCtrl
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_VSCTextBoxPixelSizeY = this;
            
            this.MaxValue = 2000;
            this.TextBoxHightlightValue = DataCenter.m_maxPixleY;
            this.MinValue =  1;
            this.Precision = 0;

            this.LostFocus += new RoutedEventHandler(LostFocusHandler);
        }

        protected void LostFocusHandler(object sender, RoutedEventArgs e)
        {
           double dOldValue = this.TextBoxValue;
            double dOtherValue =0;


            if(EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                dOtherValue = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            }

            // Mirrors the width check: the height is clamped to its maximum, then to the maximum
            // width times the ratio when the locked width would overflow.
            if(DataCenter.m_maxPixleY<dOldValue || DataCenter.m_maxPixleX <dOtherValue )
            {
                double dNewValue = DataCenter.m_maxPixleY;

                if ((EditCanvasUIControls.m_data.m_isLockAspectRatio
                    && DataCenter.m_maxPixleX < DataCenter.m_maxPixleY/ EditCanvasUIControls.m_dAspectRation))
                {
                    dNewValue = DataCenter.m_maxPixleX *  EditCanvasUIControls.m_dAspectRation ;
                }
                this.CurrentValue = dNewValue;
                AliasTextChangedEventArgs e1 = new AliasTextChangedEventArgs(dOldValue, dNewValue);
                this.OnTextChanged(e1);
            }
        }

        protected override void OnTextChanged(AliasTextChangedEventArgs e)

        {

            if (0 == e.m_dNewValue)
            {
                return;
            }


            // Same paper-unit factor as for the width.
            double dDpiToDiffUnit = 1;
            if (EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex == 0) //inch
            {
                dDpiToDiffUnit = 1;
            }
            else if (1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)//mm
            {
                dDpiToDiffUnit = 25.4;
            }
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)//cm
            {
                dDpiToDiffUnit = 2.54;
            }

            double dDPI = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;
  
            if (EditCanvasUIControls.m_data.m_isLockAspectRatio)
            {
                // Locked: DPI follows from the paper height, and the width becomes the height
                // divided by the ratio.
                dDPI = e.m_dNewValue / EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue* dDpiToDiffUnit ;

                EditCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dDPI;
                double dOther = (e.m_dNewValue) / EditCanvasUIControls.m_dAspectRation;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dOther;

            }
            else
            {
                double dPaperSizeInches = e.m_dNewValue / dDPI;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = dPaperSizeInches*dDpiToDiffUnit;
            }

            EditCanvasUIControls.UpdateEditor();
        }
    }
}
