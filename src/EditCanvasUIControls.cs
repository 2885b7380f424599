/*
 * Holds the edit-canvas ribbon controls in static fields and keeps them in step with the resize
 * data. Once all required controls are present, UpdateData refreshes DataCenter and copies its
 * sizes, unit and transparency into m_data. _upDateUI then writes m_data and the stored toggle
 * choices back into the controls, and InitMode enables the fields that the current resize mode
 * allows. Setting m_ResizeMode or m_OriginalVectorUnderyMerged adjusts the dependent controls at
 * once. MultiCanvasCheck hides most panels of the edit tab when no object is selected.
 */
using Autodesk.Windows;
using AliasRibbonUI;
using AliasRibbonUI.EditCanvas;
using AliasUnderlayRibbonUI;
using Autodesk.AutoCAD.DatabaseServices;


public class EditCanvasUIControls
{
    public static double m_dAspectRation = 1.0;
    private static bool m_ECVectorUnderyMerged = false;
    private static bool m_isUpdataUI = false;

    /// <summary>
    /// True only when every control _upDateUI touches has registered.
    /// </summary>
    private static bool _isUIFinishedInit()
    {
        // The check does not require m_EditCanvasVectorHiddenLine, m_aliasCanvasAction or
        // m_aliasCanvasCancel.
        if ((null == m_EditCanvasScale) ||
            (null == m_EditCanvasResample) ||
            (null == m_EditCanvasCrop) ||
            (null == m_VSCTextBoxPixelSizeX) ||
            (null == m_VSCTextBoxPixelSizeY) ||
            (null == m_PositioningWidgetCtrl) ||
            (null == m_VSCTextBoxPaperSizeX) ||
            (null == m_VSCTextBoxPaperSizeY) ||
            (null == m_VSCTextBoxDPI) ||
            (null == m_textBoxImageSize) ||
            (null == m_EditCanvasAspectRation) ||
            (null == m_EditCanvasUnitComboBox) ||
            (null == m_EditCanvasVectorControl) ||
            (null == m_EditCanvasVectorOption) ||
            (null == m_EditCanvasPaintControl) ||
            (null == m_EditCanvasPaintOption) ||
            (null == m_EditCanvasCheckBoxUpdateActiveLayer) ||
            (null == m_EditCanvasTransparenceCheckBox))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Copies m_data into every registered control. Callers must have checked _isUIFinishedInit
    /// first, because each control field here is used without a null test.
    /// </summary>
    private static void _upDateUI()
    {
        // Re-entry guard: setting SelectedIndex, IsChecked or values below raises control events,
        // and a nested call made during that time returns at once instead of starting a second
        // pass. The finally block clears the flag even when a control throws.
        if (m_isUpdataUI)
        {
            return;
        }
        m_isUpdataUI = true;
        try
        {
            // The per-UI data is created only on the first pass, seeded with the current merged
            // flag. After that, it keeps the user's toggle choices across updates.
            if (m_UIPerData == null)
            {
                m_UIPerData = new UIPerData();
                m_UIPerData.m_isVectorUnderlayMerge = m_OriginalVectorUnderyMerged;
            }

            // The six toggles are taken from m_UIPerData, so they replace whatever m_data held
            // before, including the merge flag that UpdateData copied just before this call.
            m_data.m_isLockAspectRatio = m_UIPerData.m_isLockAspectRatio;
            m_data.m_isPaintUnderlayMerge = m_UIPerData.m_isPaintUnderlayMerge;
            m_data.m_isPaintUnderlayOn = m_UIPerData.m_isPaintUnderlayOn;
            m_data.m_isVectorUnderlayMerge = m_UIPerData.m_isVectorUnderlayMerge;
            m_data.m_isVectorUnderlayOn = m_UIPerData.m_isVectorUnderlayOn;
            m_data.m_isVectorUnderlayHiddenLineOn = m_UIPerData.m_isVectorUnderlayHLOn;

            // DPI is pixels per inch of paper width, and it is skipped when the width is zero to
            // avoid dividing by it. Millimeters are converted with 25.4: 2000 px over 254 mm gives
            // 2000 / 254 * 25.4 = 200. Other units divide directly, so 1700 px over 8.5 in also
            // gives 200.
            if (0.0 != m_data.m_paperSizeX)
            {
                double dpi = 0.0;
                if (ResizeUnit.UnitMillimeters == m_data.m_unit)
                {
                    dpi = (m_data.m_pixelSizeX / m_data.m_paperSizeX) * 25.4;
                }
                else
                {
                    dpi = m_data.m_pixelSizeX / m_data.m_paperSizeX;
                }

                m_VSCTextBoxDPI.CurrentValue = dpi;
            }

            // The pixel count is shown with one decimal place. Below one million it is shown in
            // thousands, so 800 x 600 = 480000 shows 480.0K. From one million up it is shown in
            // millions, so 1920 x 1080 = 2073600 shows 2.1M.
            double dImageSize = m_data.m_pixelSizeX * m_data.m_pixelSizeY;
            if (1000000.0 > dImageSize)
            {
                m_textBoxImageSize.Text = (dImageSize/1000.0).ToString("F01") + "K";
            }
            else
            {
                m_textBoxImageSize.Text = (dImageSize/1000000.0).ToString("F01") + "M";
            }

            // In the aspect box, index 1 means locked and index 0 means unlocked.
            if (m_data.m_isLockAspectRatio)
            {
                m_EditCanvasAspectRation.SelectedIndex = 1;
                // The locked ratio is height over width, such as 11 / 8.5, which is about 1.294. A
                // zero paper width keeps the last ratio.
                if (0.0 != m_data.m_paperSizeX)
                {
                    m_dAspectRation = m_data.m_paperSizeY / m_data.m_paperSizeX;
                }
            }
            else
            {
                m_EditCanvasAspectRation.SelectedIndex = 0;
            }

            // In the unit box, index 1 is millimeters and index 0 covers every other unit,
            // including pixels.
            if (ResizeUnit.UnitMillimeters == m_data.m_unit)
            {
                m_EditCanvasUnitComboBox.SelectedIndex = 1;
            }
            else
            {
                m_EditCanvasUnitComboBox.SelectedIndex = 0;
            }

            // In the vector box, index 0 means on and index 1 means off. Turning it off disables
            // the vector option box and the active-layer check box, while the on branch leaves
            // their enabled state as it is.
            if (m_data.m_isVectorUnderlayOn)
            {
                m_EditCanvasVectorControl.SelectedIndex = 0;
            }
            else
            {
                m_EditCanvasVectorControl.SelectedIndex = 1;
                m_EditCanvasVectorOption.IsEnabled = false;
                m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
            }

            // Option index 1 means merged, and merged also disables the active-layer check box.
            if (m_data.m_isVectorUnderlayMerge)
            {
                m_EditCanvasVectorOption.SelectedIndex = 1;
                m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
            }
            else
            {
                m_EditCanvasVectorOption.SelectedIndex = 0;
            }

            // The paint boxes use the same mapping: control index 0 is on, and option index 1 is
            // merged.
            if (m_data.m_isPaintUnderlayOn)
            {
                m_EditCanvasPaintControl.SelectedIndex = 0;
            }
            else
            {
                m_EditCanvasPaintControl.SelectedIndex = 1;
            }

            if (m_data.m_isPaintUnderlayMerge)
            {
                m_EditCanvasPaintOption.SelectedIndex = 1;
            }
            else
            {
                m_EditCanvasPaintOption.SelectedIndex = 0;
            }

            m_EditCanvasTransparenceCheckBox.IsChecked = m_data.m_isBackgroundlayerTransparence;

            // The size boxes take m_data's values directly, and InitMode then decides which of
            // them the user may edit.
            m_VSCTextBoxPixelSizeX.CurrentValue = m_data.m_pixelSizeX;
            m_VSCTextBoxPixelSizeY.CurrentValue = m_data.m_pixelSizeY;

            m_VSCTextBoxPaperSizeX.CurrentValue = m_data.m_paperSizeX;
            m_VSCTextBoxPaperSizeY.CurrentValue = m_data.m_paperSizeY;

            InitMode();
        }
        finally
        {
            m_isUpdataUI = false;
        }
    }

    /// <summary>
    /// Merge state of the vector underlay. The setter also drives the active-layer check box once
    /// that box is assigned.
    /// </summary>
    public static bool m_OriginalVectorUnderyMerged
    {
        get
        {
            return m_ECVectorUnderyMerged;
        }
        set
        {
            m_ECVectorUnderyMerged = value;
            if (null != m_EditCanvasCheckBoxUpdateActiveLayer)
            {
                // Merged clears and disables the check box. Not merged enables it, unless the
                // vector option box is disabled, in which case it stays disabled. The box
                // therefore ends up enabled only when the underlay is unmerged and the option box
                // is enabled.
                if (m_ECVectorUnderyMerged)
                {
                    m_EditCanvasCheckBoxUpdateActiveLayer.IsChecked = false;
                    m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
                }
                else
                {
                    m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = true;
                }
                if (null != m_EditCanvasVectorOption && m_EditCanvasVectorOption.IsEnabled == false)
                {
                    m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Working copy of the resize values, which UpdateData fills and _upDateUI shows.
    /// </summary>
    public static ResizeData m_data = new ResizeData();

    public static ResizeMode m_ResizeMode
    {
        get
        {
            return m_ECResizeMode;
        }

        set
        {
            m_ECResizeMode = value;
            if (null != m_PositioningWidgetCtrl)
            {
                // Image mode pins the positioning widget to center and disables it. Other modes
                // only re-enable it and keep the chosen direction.
                if (ResizeMode.Mode_Image == m_ECResizeMode)
                {
                    m_PositioningWidgetCtrl.SetChecked(ResizeOption.Direction_Center);
                    m_PositioningWidgetCtrl.IsEnabled = false;
                }
                else
                {
                    m_PositioningWidgetCtrl.IsEnabled = true;
                }
            }
        }
    }

    private static ResizeMode m_ECResizeMode = ResizeMode.Mode_Scale;
    public static ObjectId m_SelectedObjectId = ObjectId.Null;
    public static UIPerData m_UIPerData = null;
    public static string m_StrRegKey = "ECUIData";

    /// <summary>
    /// Each control field is null until the control is assigned, and UpdateData does nothing while
    /// any required one is missing.
    /// </summary>
    public static EditCanvasScale m_EditCanvasScale = null;
    public static EditCanvasResample m_EditCanvasResample = null;
    public static EditCanvasCrop m_EditCanvasCrop = null;
    public static VSCPixelSizeX m_VSCTextBoxPixelSizeX = null;
    public static VSCPixelSizeY m_VSCTextBoxPixelSizeY = null;
    public static PositioningWidgetCtrl m_PositioningWidgetCtrl = null;
    public static VSCPaperSizeX m_VSCTextBoxPaperSizeX = null;
    public static VSCPaperSizeY m_VSCTextBoxPaperSizeY = null;
    public static VSCDPI m_VSCTextBoxDPI = null;
    public static EditCanvasTextBoxImageSize m_textBoxImageSize = null;
    public static AspectRationComboBox m_EditCanvasAspectRation = null;
    public static EditCanvasUnitComboBox m_EditCanvasUnitComboBox = null;
    public static EditCanvasVectorControlComboBox m_EditCanvasVectorControl = null;
    public static EditCanvasVectorOptionComboBox m_EditCanvasVectorOption = null;
    public static EditCanvasVectorHiddenLineComboBox m_EditCanvasVectorHiddenLine = null;
    public static EditCanvasCheckBoxUpdateActiveLayer m_EditCanvasCheckBoxUpdateActiveLayer = null;

    public static EditCanvasPaintControlComboBox m_EditCanvasPaintControl = null;
    public static EditCanvasPaintOptionComboBox m_EditCanvasPaintOption = null;
    public static EditCanvasTransparenceCheckBox m_EditCanvasTransparenceCheckBox = null;
    public static AliasCanvasAction m_aliasCanvasAction = null;
    public static AliasCanvasCancel m_aliasCanvasCancel = null;

    /// <summary>
    /// Returns false and changes nothing until all required controls exist. Otherwise it refreshes
    /// and shows the data, then returns true.
    /// </summary>
    public static bool UpdateData()
    {
        if (!_isUIFinishedInit())
        {
            return false;
        }

        // DataCenter is refreshed first because every value copied below is read from it.
        AliasRibbonUI.AliasResizeUIProcessor.UpdateDataCenter();

        // Inches, millimeters and pixels map to the matching resize unit. Any other paper unit
        // leaves m_data.m_unit as it was.
        if (DataCenter.m_paperUnit == PlotPaperUnit.Inches)
        {
            m_data.m_unit = ResizeUnit.UnitInchs;
        }
        else if (PlotPaperUnit.Millimeters == DataCenter.m_paperUnit)
        {
            m_data.m_unit = ResizeUnit.UnitMillimeters;
        }
        else if (PlotPaperUnit.Pixels == DataCenter.m_paperUnit)
        {
            m_data.m_unit = ResizeUnit.UnitPixel;
        }

        m_data.m_paperSizeX = DataCenter.m_paperSizeX;
        m_data.m_paperSizeY = DataCenter.m_paperSizeY;
        m_data.m_paperDPI = DataCenter.m_paperDPI;
        m_data.m_pixelSizeX = DataCenter.m_pixelSizeX;
        m_data.m_pixelSizeY = DataCenter.m_pixelSizeY;
        m_data.m_isVectorUnderlayMerge = m_OriginalVectorUnderyMerged;
        m_data.m_isBackgroundlayerTransparence = DataCenter.m_canvasTransparent;
        _upDateUI();
        return true;
    }

    public static void UpdateEditor()
    {
    }

    /// <summary>
    /// Enables the size fields according to the resize mode. It needs only the five controls it
    /// touches, and a missing one makes it return without changes.
    /// </summary>
    public static void InitMode()
    {
        if ((null == m_VSCTextBoxPixelSizeX) ||
            (null == m_VSCTextBoxPixelSizeY) ||
            (null == m_VSCTextBoxPaperSizeX) ||
            (null == m_VSCTextBoxPaperSizeY) ||
            (null == m_EditCanvasAspectRation))
        {
            return;
        }

        // Scale mode makes the paper size editable, fixes the pixel size and forces the aspect to
        // locked; image mode is the reverse. Canvas mode enables all five controls and keeps the
        // user's aspect choice, and any other mode changes nothing.
        if (ResizeMode.Mode_Scale == m_ResizeMode)
        {
            m_EditCanvasAspectRation.SelectedIndex = 1;
            m_EditCanvasAspectRation.IsEnabled = false;
            m_VSCTextBoxPixelSizeX.IsEnabled = false;
            m_VSCTextBoxPixelSizeY.IsEnabled = false;
            m_VSCTextBoxPaperSizeX.IsEnabled = true;
            m_VSCTextBoxPaperSizeY.IsEnabled = true;
        }
        else if (ResizeMode.Mode_Image == m_ResizeMode)
        {
            m_EditCanvasAspectRation.SelectedIndex = 1;
            m_EditCanvasAspectRation.IsEnabled = false;
            m_VSCTextBoxPixelSizeX.IsEnabled = true;
            m_VSCTextBoxPixelSizeY.IsEnabled = true;
            m_VSCTextBoxPaperSizeX.IsEnabled = false;
            m_VSCTextBoxPaperSizeY.IsEnabled = false;

        }
        else if (ResizeMode.Mode_Canvas == m_ResizeMode)
        {
            m_EditCanvasAspectRation.IsEnabled = true;
            m_VSCTextBoxPixelSizeX.IsEnabled = true;
            m_VSCTextBoxPixelSizeY.IsEnabled = true;
            m_VSCTextBoxPaperSizeX.IsEnabled = true;
            m_VSCTextBoxPaperSizeY.IsEnabled = true;
        }
    }
    public static void MultiCanvasCheck()
    {
        // Visibility changes only when no object is selected. The resize button panel is then
        // shown and the eight other listed panels of the edit tab are hidden. When an object is
        // selected, panel visibility is left as it is.
        if (ObjectId.Null == DataCenter.id)
        {
            RibbonControl rbn = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl;

            RibbonTab tab = rbn.FindTab("ALIAS_CONCEPT.RBNU_0786");
            if (tab != null && tab.Panels.Count != 0)
            {
                RibbonPanel PanelResizeButton = tab.FindPanel("RBNU_0787");
                RibbonPanel PanelRotateGroup = tab.FindPanel("RBNU_1431");
                RibbonPanel PanelMirrorGroup = tab.FindPanel("RBNU_1435");
                RibbonPanel PanelCoordinatesAlignGroup = tab.FindPanel("RBNU_1439");
                RibbonPanel PanelQuickActionsGroup = tab.FindPanel("RBNU_1443");
                RibbonPanel PanelBackgroundModeGroup = tab.FindPanel("RBNU_1454");
                RibbonPanel PanelOKandCancelButtonGroup = tab.FindPanel("RBNU_1458");
                RibbonPanel PanelHelpGroup = tab.FindPanel("RBNU_1462");
                RibbonPanel PanelResizeImageGroup = tab.FindPanel("RBNU_1022");
                PanelResizeButton.IsVisible = true;
                PanelRotateGroup.IsVisible = false;
                PanelMirrorGroup.IsVisible = false;
                PanelCoordinatesAlignGroup.IsVisible = false;
                PanelQuickActionsGroup.IsVisible = false;
                PanelBackgroundModeGroup.IsVisible = false;
                PanelOKandCancelButtonGroup.IsVisible = false;
                PanelHelpGroup.IsVisible = false;
                PanelResizeImageGroup.IsVisible = false;
            }
        }
    }
}
