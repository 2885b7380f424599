/*
 * Exercises IsShowTheResizeTab and the two selection rules on a fresh drawing and edit tab for
 * each test. The tests check which panels show, whether panel RBNU_1443 is enabled, and what
 * becomes the target in DataCenter, the interop and the underlay module. All of this is static
 * state shared with the other tests, which is why parallel runs are off for the assembly and the
 * constructor clears the underlay module's held id.
 */
using System.Linq;
using AliasRibbonUI;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows.Data;
using Autodesk.Windows;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The edit-image tab rules, on the example's drawing and ribbon.</summary>
public class TabRuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test. The scale of 254 / 3000 mm per pixel puts 3000
    /// pixels across the 254 mm width.
    /// </summary>
    private readonly HostDrawing m_drawing = new HostDrawing(PlotPaperUnit.Millimeters, 254, 169.3, 254.0 / 3000);
    private readonly RibbonTab m_edit = HostDrawing.BuildRibbon();

    public TabRuleTests()
    {
        AliasUnderlayRibbonUI.RibbonUIHelper.ObjectIdWithoutRLG = 0;
    }

    private string[] Panels(bool visible) { return m_edit.Panels.Where(p => p.IsVisible == visible).Select(p => p.Id).ToArray(); }

    [Fact]
    public void OneUnlockedImageShowsTheFullPanelSetAndBecomesTheTarget()
    {
        Assert.True(RibbonUIHelper.IsShowTheResizeTab(new Selection(m_drawing.Image)));

        // One unlocked image hides only RBNU_0787, which is the one panel shown for several
        // images.
        Assert.Equal(new[] { "RBNU_0787" }, Panels(false));
        Assert.True(m_edit.FindPanel("RBNU_1443").IsEnabled);
        Assert.Equal(m_drawing.Image, DataCenter.id);
        // The target reaches the interop by its OldIdPtr, and the underlay module gets the same
        // value as a long.
        Assert.Equal(m_drawing.Image.OldIdPtr, GARNONORAliasRibbonInteropPINVOKE.SentSelectedObjectIds.Last());
        Assert.Equal(m_drawing.Image.OldIdPtr.ToInt64(), AliasUnderlayRibbonUI.RibbonUIHelper.SelectedObjectId);
    }

    [Fact]
    public void QuickActionsAreDisabledOutsidePaperSpace()
    {
        // Making model space current keeps the quick-action panel visible but disabled.
        m_drawing.Document.Database.CurrentSpaceId = m_drawing.ModelSpace;

        Assert.True(RibbonUIHelper.IsShowTheResizeTab(new Selection(m_drawing.Image)));
        Assert.True(m_edit.FindPanel("RBNU_1443").IsVisible);
        Assert.False(m_edit.FindPanel("RBNU_1443").IsEnabled);
    }

    [Fact]
    public void SeveralImagesShowOnlyTheResizeButton()
    {
        Assert.True(RibbonUIHelper.IsShowTheResizeTab(new Selection(m_drawing.Image, m_drawing.LockedImage)));

        Assert.Equal(new[] { "RBNU_0787" }, Panels(true));
        // Several images give no single target.
        Assert.Equal(ObjectId.Null, DataCenter.id);
    }

    [Theory]
    [InlineData("locked image")]
    [InlineData("other object")]
    [InlineData("desktop mode active")]
    [InlineData("concept panels disabled")]
    [InlineData("held by the underlay module")]
    public void EachOtherOutcomeHidesTheTabAndClearsTheTarget(string outcome)
    {
        // Targeting the image first shows that each failing selection clears a target already set.
        RibbonUIHelper.IsShowTheResizeTab(new Selection(m_drawing.Image));
        Assert.Equal(m_drawing.Image, DataCenter.id);
        ObjectId selected = m_drawing.Image;
        RibbonTab concept = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl.FindTab("ALIAS_CONCEPT.RBNU_0065");
        switch (outcome)
        {
            case "locked image": selected = m_drawing.LockedImage; break;
            case "other object": selected = m_drawing.Other; break;
            // Each case changes one condition: the selected object, the concept tab's MMU_0080
            // item, that tab's panel switch, or the underlay module holding this image.
            case "desktop mode active": ((RibbonCommandItem)concept.FindItem("MMU_0080")).IsActive = true; break;
            case "concept panels disabled": concept.IsPanelEnabled = false; break;
            default: AliasUnderlayRibbonUI.RibbonUIHelper.ObjectIdWithoutRLG = m_drawing.Image.OldIdPtr.ToInt64(); break;
        }

        Assert.False(RibbonUIHelper.IsShowTheResizeTab(new Selection(selected)));
        Assert.Equal(ObjectId.Null, DataCenter.id);
        Assert.Equal(0, AliasUnderlayRibbonUI.RibbonUIHelper.SelectedObjectId);
    }

    [Fact]
    public void RasterTabAndIllustrationImageRulesLookAtTheSelection()
    {
        Selection image = new Selection(m_drawing.Image), both = new Selection(m_drawing.Image, m_drawing.LockedImage);
        Selection other = new Selection(m_drawing.Other), empty = new Selection();

        // The raster tab rule holds only for the other object and for the empty selection, and the
        // illustration rule holds only for one image alone.
        Assert.Equal(new[] { false, false, true, true }, new[] { image, both, other, empty }.Select(RibbonUIHelper.IsShowRasterImageTab));
        Assert.Equal(new[] { true, false, false, false }, new[] { image, both, other, empty }.Select(RibbonUIHelper.ContainsOnlyAliasIllustrationImage));
    }
}
