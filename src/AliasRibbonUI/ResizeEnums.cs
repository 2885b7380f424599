/// <summary>
/// Declares plain enumerations numbered from 0 upward: resize modes, nine anchor directions and
/// units at global scope, and, inside AliasRibbonUI, internal name sets for buttons, check boxes,
/// radio buttons and text boxes.
/// </summary>
public enum ResizeMode
{
    Mode_Canvas,
    Mode_Image,
    Mode_Scale,
}

public enum ResizeOption
{
    /// <summary>
    /// ResizeOption order differs from ButtonName order, so the two cannot be converted into each
    /// other by numeric value.
    /// </summary>
    Direction_Center,
    Direction_Top,
    Direction_Top_Left,
    Direction_Top_Right,
    Direction_Bottom,
    Direction_Bottom_Left,
    Direction_Bottom_Right,
    Direction_Left,
    Direction_Right,
}

public enum ResizeUnit
{
    UnitInchs,
    UnitMillimeters,
    UnitPixel,
}

namespace AliasRibbonUI
{
    internal enum ButtonName
    {
        Grow_TopLeftButton,
        Grow_TopButton,
        Grow_TopRightButton,
        Grow_LeftButton,
        Grow_CenterButton,
        Grow_RightButton,
        Grow_BottomLeftButton,
        Grow_BottomButton,
        Grow_BottomRightButton,
    }

    internal enum CheckBoxName
    {
        checkBoxLockAspectRatio,
        checkBoxLockCanvasSize,
    }

    internal enum RadioButtonName
    {
        radioButtonIllustrationView,
        radioButtonImage,
        radioButtonScale,
    }

    internal enum TextBoxName
    {
        textBoxPaperSizeX,
        textBoxPaperSizeY,
        textBoxPaperDPI,
        textBoxPixelSizeX,
        textBoxPixelSizeY,
    }
}
