/*
 * Drives the plug-in's image editing against a fake drawing. Each test builds a HostDrawing and
 * makes its image the target through the edit-image tab rule, then checks one of three things:
 * what the ribbon item reads into DataCenter, how AliasGripOverrule moves the image for the
 * selected grip, or what AliasResizeUIProcessor hands to the interop and the document. The target
 * and the grip id are static, so each test sets them before acting.
 */
using System;
using System.Linq;
using AliasRibbonUI;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows.Data;
using Autodesk.Windows;
using Xunit;

/// <summary>Reading the selected image, dragging its grips and resizing it through the interop.</summary>
public class ImageEditingTests
{
    /// <summary>
    /// Builds the drawing and the ribbon and clears the underlay module's held id so it cannot veto
    /// the tab. It then runs the tab rule on the image alone, which leaves DataCenter.id on the
    /// image.
    /// </summary>
    private static HostDrawing Select(PlotPaperUnit unit, double width, double height, double mmPerPixel)
    {
        HostDrawing drawing = new HostDrawing(unit, width, height, mmPerPixel);
        HostDrawing.BuildRibbon();
        AliasUnderlayRibbonUI.RibbonUIHelper.ObjectIdWithoutRLG = 0;
        RibbonUIHelper.IsShowTheResizeTab(new Selection(drawing.Image));
        return drawing;
    }

    private static RasterImage Image(HostDrawing drawing) { return (RasterImage)DisposableWrapper.FromHandle(drawing.Image.OldIdPtr); }

    /// <summary>
    /// The ribbon is rebuilt, and adding an AliasRibbonUI item to a panel runs its OnInitialized
    /// through RibbonItemCollection. That is where the item reads the target into DataCenter, and
    /// it must leave panel RBNU_0787 hidden.
    /// </summary>
    private static void InitializeRibbonItem()
    {
        RibbonTab edit = HostDrawing.BuildRibbon();
        edit.FindPanel("RBNU_1022").Items.Add(new AliasRibbonUI.AliasRibbonUI());
        Assert.False(edit.FindPanel("RBNU_0787").IsVisible);
    }

    [Theory]
    [InlineData(PlotPaperUnit.Inches, 10.0, 20.0 / 3, 0.0, 300.0)]
    [InlineData(PlotPaperUnit.Millimeters, 254.0, 169.3, 0.0, 3000 / 254.0)]
    [InlineData(PlotPaperUnit.Pixels, 3000.0, 2000.0, 254.0 / 3000, 300.0)]
    public void TheRibbonItemReadsTheSelectedImage(PlotPaperUnit unit, double width, double height, double mmPerPixel, double dpi)
    {
        // The image is 3000 by 2000 pixels in every row, and the expected DPI is pixels per paper
        // unit. For example 3000 / 10 in = 300, 3000 / 254 mm ≈ 11.81, and for pixels 25.4 / (254
        // / 3000) mm per pixel = 300.
        HostDrawing drawing = Select(unit, width, height, mmPerPixel);
        Image(drawing).ImageTransparency = false;

        InitializeRibbonItem();

        Assert.Equal(new[] { 3000.0, 2000.0, width, height }, new[] { DataCenter.m_pixelSizeX, DataCenter.m_pixelSizeY, DataCenter.m_paperSizeX, DataCenter.m_paperSizeY });
        Assert.Equal(unit, DataCenter.m_paperUnit);
        Assert.False(DataCenter.m_canvasTransparent);
        Assert.Equal(dpi, DataCenter.m_paperDPI, 6);
    }

    [Fact]
    public void WithNoImageSelectedTheRibbonItemReadsNothing()
    {
        HostDrawing drawing = Select(PlotPaperUnit.Millimeters, 254, 169.3, 0);
        // Running the rule again on an empty selection after the image was targeted means the -1
        // sentinel shows that initialization read no size.
        RibbonUIHelper.IsShowTheResizeTab(new Selection());
        DataCenter.m_pixelSizeX = -1;

        InitializeRibbonItem();

        Assert.Equal(-1, DataCenter.m_pixelSizeX);
    }

    [Fact]
    public void TheRotateGripTurnsTheImageAboutItsCentre()
    {
        RasterImage image = Image(Select(PlotPaperUnit.Millimeters, 254, 169.3, 0));
        AliasUnderlayRibbonUI.RibbonUIHelper.SelectedGripPointId = 9;

        // The grip at the middle of the top edge is dragged a quarter turn counterclockwise.
        AliasGripOverrule.theOverrule.MoveGripPointsAt(image, new GripDataCollection(), new Vector3d(-84.65, -84.65, 0), 0);

        // Relative to the centre, the grip sits at (0, 84.65) and the drag takes it to (-84.65,
        // 0), a quarter turn. The axes (254, 0) and (0, 169.3) become (0, 254) and (-169.3, 0).
        // The corner offset (-127, -84.65) becomes (84.65, -127), so the expected origin keeps the
        // centre at (137, 104.65).
        CoordinateSystem3d turned = image.Orientation;
        Assert.Equal(new[] { 0.0, 254.0, -169.3, 0.0, 221.65, -22.35 },
            new[] { turned.Xaxis.X, turned.Xaxis.Y, turned.Yaxis.X, turned.Yaxis.Y, turned.Origin.X, turned.Origin.Y }.Select(v => Math.Round(v, 6)));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(10)]
    public void AGripOutsideTheImageGripsLeavesItAsItWas(int grip)
    {
        RasterImage image = Image(Select(PlotPaperUnit.Millimeters, 254, 169.3, 0));
        CoordinateSystem3d before = image.Orientation;
        AliasUnderlayRibbonUI.RibbonUIHelper.SelectedGripPointId = grip;

        AliasGripOverrule.theOverrule.MoveGripPointsAt(image, new GripDataCollection(), new Vector3d(5, 5, 0), 0);

        Assert.Equal(before, image.Orientation);
    }

    [Theory]
    [InlineData(PlotPaperUnit.Inches, ResizeUnit.UnitInchs)]
    [InlineData(PlotPaperUnit.Millimeters, ResizeUnit.UnitMillimeters)]
    [InlineData(PlotPaperUnit.Pixels, ResizeUnit.UnitPixel)]
    public void TheResizeReachesTheInterop(PlotPaperUnit unit, ResizeUnit expected)
    {
        HostDrawing drawing = Select(unit, 254, 169.3, 0);
        // Set directly because Select never initializes the ribbon item, which is what reads the
        // unit; the processor maps it to the ResizeUnit that is sent.
        DataCenter.m_paperUnit = unit;

        Assert.True(AliasResizeUIProcessor.PostResizeCommand(300, 200, 1500, 1000, ResizeMode.Mode_Image, ResizeOption.Direction_Top_Left));

        NativeResizeData sent = GARNONORAliasRibbonInteropPINVOKE.LastResize;
        Assert.Equal(new[] { 300.0, 200.0, 1500.0, 1000.0 }, new[] { sent.m_paperSizeX, sent.m_paperSizeY, sent.m_pixelSizeX, sent.m_pixelSizeY });
        Assert.Equal(new[] { (int)ResizeMode.Mode_Image, (int)ResizeOption.Direction_Top_Left, (int)expected },
            new[] { sent.m_resizeMode, sent.m_reziseOption, sent.m_unit });
        Assert.Equal(new[] { 1500, 1000 }, new[] { Image(drawing).ImageWidth, Image(drawing).ImageHeight });
    }

    [Fact]
    public void AResizeOfAnObjectThatIsNoImageFails()
    {
        HostDrawing drawing = Select(PlotPaperUnit.Millimeters, 254, 169.3, 0);
        // The target is swapped for an object that is not a raster image, so the processor must
        // return false.
        DataCenter.id = drawing.Other;

        Assert.False(AliasResizeUIProcessor.PostResizeCommand(300, 200, 1500, 1000, ResizeMode.Mode_Canvas, ResizeOption.Direction_Center));
    }

    [Fact]
    public void ACommandIsSentWithItsTrailingSpace()
    {
        HostDrawing drawing = new HostDrawing(PlotPaperUnit.Millimeters, 254, 169.3, 0);

        // The processor appends a space, which the host's command line takes as Enter.
        AliasResizeUIProcessor.SendStringToExecute("AAExitResizCanvas");

        Assert.Equal(new[] { "AAExitResizCanvas " }, drawing.Document.SentStrings);
    }
}
