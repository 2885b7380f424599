/*
 * Keeps static references to the create-canvas ribbon controls and moves canvas resize settings
 * between them, a shared ResizeData and the native canvas editor reached through the interop
 * class. Each control is expected to store itself in one of the static fields, and until all
 * sixteen are set the public update methods do nothing. UpdateData and GripUpdateData pull native
 * data and push it into the controls through _upDateUI. UpdateEditor reads the controls back into
 * m_data, writes it to the selected canvas and regenerates the drawing. A reentrancy flag keeps
 * values written by _upDateUI from being read straight back.
 */
using System;
using System.Windows.Controls;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using AliasRibbonUI.CreateCanvas;

namespace AliasRibbonUI
{
    public class CreateCanvasUIControls
    {
        /// <summary>
        /// Starts at 1.0 and is recomputed by _upDateUI only while the ratio is locked and the
        /// paper width is nonzero.
        /// </summary>
        public static double m_dAspectRation = 1.0;
        /// <summary>
        /// Working copy of the canvas settings: replaced whole by native data in UpdateData and
        /// GripUpdateData, and filled field by field from the controls in UpdateEditor.
        /// </summary>
        public static ResizeData m_data = new ResizeData();
        /// <summary>
        /// While this is ObjectId.Null, UpdateData and UpdateEditor neither read from nor write to
        /// the native canvas; only the controls and m_data change.
        /// </summary>
        public static ObjectId m_SelectedObjectId = ObjectId.Null;
        /// <summary>
        /// Remembered UI choices whose flags override the native ones on every refresh; created
        /// with defaults on first use in _upDateUI.
        /// </summary>
        public static UIPerData m_UIPerData = null;
        public static string m_StrRegKey = "CCUIData";

        /// General
        public static VSCPixelSizeX m_VSCTextBoxPixelSizeX = null;
        public static VSCPixelSizeY m_VSCTextBoxPixelSizeY = null;
        public static VSCPaperSizeX m_VSCTextBoxPaperSizeX = null;
        public static VSCPaperSizeY m_VSCTextBoxPaperSizeY = null;
        public static VSCDPI m_VSCTextBoxDPI = null;
        public static CreateCanvasTextBoxImageSize m_textBoxImageSize = null;
        public static AspectRationComboBox m_CreateCanvasAspectRation = null;
        public static CreateCanvasUnitComboBox m_CreateCanvasUnitComboBox = null;

        public static CreateCanvasVectorControlComboBox m_CreateCanvasVectorControl = null;
        public static CreateCanvasVectorOptionComboBox m_CreateCanvasVectorOption = null;
        public static CreateCanvasVectorHiddenLineComboBox m_CreateCanvasVectorHiddenLine = null;

        public static CreateCanvasPaintControlComboBox m_CreateCanvasPaintControl = null;
        public static CreateCanvasPaintOptionComboBox m_CreateCanvasPaintOption = null;

        public static CreateCanvasTransparenceCheckBox m_CreateCanvasTransparenceCheckBox = null;

        public static CreateCanvasAccept m_CreateCanvasAccept = null;
        public static CreateCanvasCancel m_CreateCanvasCancel = null;

        public static bool m_GribOverruleAdded = false; 

        /// <summary>
        /// Set only while _upDateUI writes to the controls, so UpdateEditor and a nested _upDateUI
        /// return at once; the finally block clears it even if a write throws.
        /// </summary>
        private static bool m_isUpdataUI = false;
        /// <summary>
        /// A single unassigned control makes the public update methods return early.
        /// </summary>
        private static bool _isUIFinishedInit()
        {
            if (null == m_VSCTextBoxPixelSizeX) return false;
            if (null == m_VSCTextBoxPixelSizeY) return false;
            if (null == m_VSCTextBoxPaperSizeX) return false;
            if (null == m_VSCTextBoxPaperSizeY) return false;
            if (null == m_VSCTextBoxDPI) return false;
            if (null == m_textBoxImageSize) return false;
            if (null == m_CreateCanvasAspectRation) return false;
            if (null == m_CreateCanvasUnitComboBox) return false;
            if (null == m_CreateCanvasVectorControl) return false;
            if (null == m_CreateCanvasVectorOption) return false;
            if (null == m_CreateCanvasPaintControl) return false;
            if (null == m_CreateCanvasPaintOption) return false;
            if (null == m_CreateCanvasVectorHiddenLine) return false;
            if (null == m_CreateCanvasTransparenceCheckBox) return false;
            if (null == m_CreateCanvasAccept) return false;
            if (null == m_CreateCanvasCancel) return false;
            return true;
        }

        /// <summary>
        /// Uses the control fields without null checks, so callers first make sure
        /// _isUIFinishedInit returns true.
        /// </summary>
        private static void _upDateUI()
        {
            if (m_isUpdataUI) return;
            m_isUpdataUI = true;
            try
            {
                // The six underlay and aspect-ratio flags are taken from m_UIPerData, not from the
                // native data, so the last choices made in the UI win over what the canvas stored.
                if (null == m_UIPerData) m_UIPerData = new UIPerData();
                m_data.m_isLockAspectRatio = m_UIPerData.m_isLockAspectRatio;
                m_data.m_isPaintUnderlayMerge = m_UIPerData.m_isPaintUnderlayMerge;
                m_data.m_isPaintUnderlayOn = m_UIPerData.m_isPaintUnderlayOn;
                m_data.m_isVectorUnderlayMerge = m_UIPerData.m_isVectorUnderlayMerge;
                m_data.m_isVectorUnderlayOn = m_UIPerData.m_isVectorUnderlayOn;
                m_data.m_isVectorUnderlayHiddenLineOn = m_UIPerData.m_isVectorUnderlayHLOn;
                // A zero paper width would divide by zero, so the DPI box then keeps its previous
                // value.
                if(0.0 != m_data.m_paperSizeX)
                {
                    double dpi = 0.0;
                    // DPI is pixels per inch, so a millimetre width is first turned into inches:
                    // 2000 pixels over 200 mm gives 2000 / 200 * 25.4 = 254, while 2000 pixels
                    // over 10 inches gives 200.
                    if (ResizeUnit.UnitMillimeters == m_data.m_unit) dpi = m_data.m_pixelSizeX / m_data.m_paperSizeX * 25.4;
                    else dpi = m_data.m_pixelSizeX / m_data.m_paperSizeX;
                    m_VSCTextBoxDPI.CurrentValue = dpi;
                }
                double dPixleSize = m_data.m_pixelSizeX * m_data.m_pixelSizeY;
                // Thousands below one million pixels, millions from there on: 800 x 600 = 480000
                // shows "480.0K", 1920 x 1080 = 2073600 shows "2.1M".
                if(1000000.0 > dPixleSize)
                {
                    m_textBoxImageSize.Text = (dPixleSize / 1000.0).ToString("F01") + "K";
                }
                else
                {
                    m_textBoxImageSize.Text = (dPixleSize / 1000000.0).ToString("F01") + "M";
                }

                // Index 1 of the aspect-ratio box means locked, index 0 unlocked.
                if (m_data.m_isLockAspectRatio)
                {
                    m_CreateCanvasAspectRation.SelectedIndex = 1;
                    // The ratio is kept as height over width, so the paper size Y handler can multiply
                    // by it and the X handler can divide by it. A zero paper width keeps the last ratio.
                    if (0.0 != m_data.m_paperSizeX) m_dAspectRation = m_data.m_paperSizeY / m_data.m_paperSizeX;
                }
                else m_CreateCanvasAspectRation.SelectedIndex = 0;
                if (ResizeUnit.UnitMillimeters == m_data.m_unit) m_CreateCanvasUnitComboBox.SelectedIndex = 1;
                else m_CreateCanvasUnitComboBox.SelectedIndex = 0;

                // In the on/off boxes index 0 means on, while in the merge boxes index 1 means
                // merge.
                if (m_data.m_isVectorUnderlayOn) m_CreateCanvasVectorControl.SelectedIndex = 0;
                else m_CreateCanvasVectorControl.SelectedIndex = 1;
                if (m_data.m_isVectorUnderlayMerge) m_CreateCanvasVectorOption.SelectedIndex = 1;
                else m_CreateCanvasVectorOption.SelectedIndex = 0;
                if (m_data.m_isPaintUnderlayOn) m_CreateCanvasPaintControl.SelectedIndex = 0;
                else m_CreateCanvasPaintControl.SelectedIndex = 1;
                if (m_data.m_isPaintUnderlayMerge) m_CreateCanvasPaintOption.SelectedIndex = 1;
                else m_CreateCanvasPaintOption.SelectedIndex = 0;
                // Index 0 is hidden lines on.
                if (m_data.m_isVectorUnderlayHiddenLineOn) m_CreateCanvasVectorHiddenLine.SelectedIndex = 0;
                else m_CreateCanvasVectorHiddenLine.SelectedIndex = 1;
                m_CreateCanvasTransparenceCheckBox.IsChecked = m_data.m_isBackgroundlayerTransparence;

                // The size boxes are written while the reentrancy flag is still set, so a handler
                // that calls UpdateEditor from here returns without reading them back.
                m_VSCTextBoxPixelSizeX.CurrentValue = m_data.m_pixelSizeX;
                m_VSCTextBoxPixelSizeY.CurrentValue = m_data.m_pixelSizeY;
                m_VSCTextBoxPaperSizeX.CurrentValue = m_data.m_paperSizeX;
                m_VSCTextBoxPaperSizeY.CurrentValue = m_data.m_paperSizeY;
            }
            finally
            {
                m_isUpdataUI = false;
            }
        }

        /// <summary>
        /// Returns false until all controls exist. With a selected canvas it reloads m_data from
        /// the native editor, refreshes the controls, which overlays the remembered flags, then
        /// reads the native data again and writes m_data back only if one of the compared flags
        /// differs.
        /// </summary>
        public static bool UpdateData()
        {
            if (!_isUIFinishedInit()) return false;
            if (ObjectId.Null != m_SelectedObjectId)
            {
                SWIGTYPE_p_LONG_PTR obj = new SWIGTYPE_p_LONG_PTR(m_SelectedObjectId.OldIdPtr, false);
                m_data = GARNONORAliasRibbonInterop.GetCanvasEditorData(obj);
            }
            _upDateUI(); 
            // This second read is the untouched native state that the flags just changed by
            // _upDateUI are compared against.
            if (ObjectId.Null != m_SelectedObjectId)
            {
                SWIGTYPE_p_LONG_PTR obj = new SWIGTYPE_p_LONG_PTR(m_SelectedObjectId.OldIdPtr, false);
                ResizeData oldData = GARNONORAliasRibbonInterop.GetCanvasEditorData(obj);
                if(oldData.m_isLockAspectRatio != m_data.m_isLockAspectRatio ||
                    oldData.m_isLockCanvasSize != m_data.m_isLockCanvasSize ||
                    oldData.m_isPaintUnderlayMerge != m_data.m_isPaintUnderlayMerge ||
                    oldData.m_isBackgroundlayerTransparence != m_data.m_isBackgroundlayerTransparence ||
                    oldData.m_isPaintUnderlayOn != m_data.m_isPaintUnderlayOn ||
                    oldData.m_isVectorUnderlayHiddenLineOn != m_data.m_isVectorUnderlayHiddenLineOn ||
                    oldData.m_isVectorUnderlayMerge != m_data.m_isVectorUnderlayMerge ||
                    oldData.m_isVectorUnderlayOn != m_data.m_isVectorUnderlayOn)
                {
                    GARNONORAliasRibbonInterop.SetCanvasEditorData(obj, m_data);
                }
            }
            return true;
        }

        /// <summary>
        /// Same refresh as UpdateData, but the canvas comes from the pointer passed in rather than
        /// m_SelectedObjectId, and nothing is written back.
        /// </summary>
        public static bool GripUpdateData(System.IntPtr ptr)
        {
            if (!_isUIFinishedInit()) return false;

            SWIGTYPE_p_int obj = new SWIGTYPE_p_int(ptr, false);
            m_data = GARNONORAliasRibbonInterop.GetCanvasEditorData(obj);
            _upDateUI();

            return true;
        }

        /// <summary>
        /// Reverse of _upDateUI; each combo box is expected to have a ComboBoxItem selected, since
        /// its Name decides the value.
        /// </summary>
        public static void UpdateEditor()
        {
            if (!_isUIFinishedInit()) return;
            if (m_isUpdataUI) return;

            m_data.m_paperDPI = m_VSCTextBoxDPI.TextBoxValue;
            m_data.m_pixelSizeX = m_VSCTextBoxPixelSizeX.TextBoxValue;
            m_data.m_pixelSizeY = m_VSCTextBoxPixelSizeY.TextBoxValue;
            // dCof turns sizes typed in the selected unit into the unit m_data already uses: 10
            // with "inch" while m_data is in millimetres stores 254, and 10 with "cm" stores 100
            // mm or about 3.94 inches. Any other pairing keeps 1.
            double dCof = 1.0;
            ComboBoxItem item = (ComboBoxItem)m_CreateCanvasUnitComboBox.SelectedItem;
            string str = item.Name;
            if ("inch" == str && ResizeUnit.UnitMillimeters == m_data.m_unit) dCof = 25.4;
            else if ("mm" == str && ResizeUnit.UnitInchs == m_data.m_unit) dCof = 0.03937007874015748;
            else if ("cm" == str && ResizeUnit.UnitMillimeters == m_data.m_unit) dCof = 10.0;
            else if ("cm" == str && ResizeUnit.UnitInchs == m_data.m_unit) dCof = 0.39370078740157477;
            m_data.m_paperSizeX = m_VSCTextBoxPaperSizeX.TextBoxValue * dCof;
            m_data.m_paperSizeY = m_VSCTextBoxPaperSizeY.TextBoxValue * dCof;

            // Each flag is true only when the selected item's Name matches exactly; any other name
            // clears it.
            item = (ComboBoxItem)m_CreateCanvasVectorControl.SelectedItem;
            str = item.Name;
            if ("VECTORON" == str) m_data.m_isVectorUnderlayOn = true;
            else m_data.m_isVectorUnderlayOn = false;
            item = (ComboBoxItem)m_CreateCanvasVectorOption.SelectedItem;
            str = item.Name;
            if ("VECTORMERGE" == str) m_data.m_isVectorUnderlayMerge = true;
            else m_data.m_isVectorUnderlayMerge = false;
            item = (ComboBoxItem)m_CreateCanvasPaintControl.SelectedItem;
            str = item.Name;
            if ("PAINTON" == str) m_data.m_isPaintUnderlayOn = true;
            else m_data.m_isPaintUnderlayOn = false;
            item = (ComboBoxItem)m_CreateCanvasPaintOption.SelectedItem;
            str = item.Name;
            if ("PAINTMERGE" == str) m_data.m_isPaintUnderlayMerge = true;
            else m_data.m_isPaintUnderlayMerge = false;

            item = (ComboBoxItem)m_CreateCanvasVectorHiddenLine.SelectedItem;
            str = item.Name;
            if ("HIDDENLINEON" == str) m_data.m_isVectorUnderlayHiddenLineOn = true;
            else m_data.m_isVectorUnderlayHiddenLineOn = false;

            m_data.m_isBackgroundlayerTransparence = (bool)m_CreateCanvasTransparenceCheckBox.IsChecked;

            if (ObjectId.Null != m_SelectedObjectId)
            {
                SWIGTYPE_p_LONG_PTR obj = new SWIGTYPE_p_LONG_PTR(m_SelectedObjectId.OldIdPtr, false);
                GARNONORAliasRibbonInterop.SetCanvasEditorData(obj, m_data);
            }
            // Regeneration happens even without a selected canvas.
            CreateCanvasUIControls.Callregen();
        }

        public static void Callregen()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            doc.Editor.Regen();
        }

        /// <summary>
        /// Refreshes the active document's display without the regeneration done by Callregen.
        /// </summary>
        public static void UpdateScreen()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            doc.Editor.UpdateScreen();
        }

    }
}
