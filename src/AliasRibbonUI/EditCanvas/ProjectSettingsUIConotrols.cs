/*
 * Aspect-ratio and pixel-size labels and the aspect-ratio combo box for the edit-canvas settings.
 * The labels take their localized text from their own Name. The combo box registers itself in
 * EditCanvasUIControls and turns the selection into the shared lock flag and ratio used by the
 * pixel-size sliders.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using AliasRibbonUI.CreateCanvas;


namespace AliasRibbonUI.EditCanvas
{
    public class TextBlockPixelSizeX : TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            String strName = AliasLocalization.GetString(this.Name);
            this.Text = strName;

        }
    }

    public class TextBlockPixelSizeY : TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            String strName = AliasLocalization.GetString(this.Name);
            this.Text = strName;
        }
    }

    public class TextBlockAspectRatio : TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            String strName = AliasLocalization.GetString(this.Name);
            this.Text = strName;
        }
    }
    public class AspectRationComboBox : ComboBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            EditCanvasUIControls.m_EditCanvasAspectRation = this;
            // Items are localized only when exactly two are present, each looked up by its Name.
            if (2 == this.Items.Count)
            {
                String strName;
                ComboBoxItem cboItem = (ComboBoxItem)this.Items[0];
                strName = AliasLocalization.GetString(cboItem.Name);
                cboItem.Content = strName;
                cboItem = (ComboBoxItem)this.Items[1];
                strName = AliasLocalization.GetString(cboItem.Name);

                cboItem.Content = strName;
            }

        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // Skips the first selection, when no item was selected before, so setup does not
            // change the lock state.
            if(0 != e.RemovedItems.Count)
            {
                ComboBoxItem itemNew =(ComboBoxItem) e.AddedItems[0];
                if ("Free" == itemNew.Name)
                {
                    EditCanvasUIControls.m_data.m_isLockAspectRatio = false;
                    
                }
                else
                {
                    EditCanvasUIControls.m_data.m_isLockAspectRatio = true;
                    // The ratio is paper height over width at the moment of locking; for example,
                    // 8.5 by 11 gives about 1.294. The sliders then derive the height as the width
                    // times this ratio.
                    EditCanvasUIControls.m_dAspectRation = (EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue / EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue);
                }

                // m_UIPerData may be null; when present, it receives the same flag.
                if (null != EditCanvasUIControls.m_UIPerData)
                {
                    EditCanvasUIControls.m_UIPerData.m_isLockAspectRatio = EditCanvasUIControls.m_data.m_isLockAspectRatio;
                }
                EditCanvasUIControls.UpdateEditor();
            }


        }
    }
}
