// The host's part, done with the host stand-in: a drawing as the host holds one and the ribbon that
// the plug-in looks up by id.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;

public class HostDrawing
{
    public static readonly string[] EditPanels =
        { "RBNU_0787", "RBNU_1431", "RBNU_1435", "RBNU_1439", "RBNU_1443", "RBNU_1454", "RBNU_1458", "RBNU_1462", "RBNU_1022" };

    public readonly Autodesk.AutoCAD.ApplicationServices.Document Document = new Autodesk.AutoCAD.ApplicationServices.Document();
    public readonly ObjectId ModelSpace, PaperSpace, Image, LockedImage, Other;

    /// <summary>
    /// A paper-space layout in the given unit, an illustration image of 3000 x 2000 pixels over
    /// width x height drawing units on an unlocked layer, a second one on a locked layer, and an
    /// object of another class. The host becomes the active document.
    /// </summary>
    public HostDrawing(PlotPaperUnit unit, double width, double height, double mmPerPixel)
    {
        Database db = Document.Database;
        ModelSpace = db.Add(new BlockTableRecord(BlockTableRecord.ModelSpace) { LayoutId = db.Add(new Layout()) });
        PaperSpace = db.Add(new BlockTableRecord("*Paper_Space") { LayoutId = db.Add(new Layout { PlotPaperUnits = unit }) });
        db.CurrentSpaceId = PaperSpace;
        ObjectId imageDef = db.Add(new RasterImageDef { ResolutionMMPerPixel = new Vector2d(mmPerPixel, mmPerPixel) });
        Image = AddImage(db.Add(new LayerTableRecord()), imageDef, width, height);
        LockedImage = AddImage(db.Add(new LayerTableRecord { IsLocked = true }), imageDef, width, height);
        Other = db.Add(new Entity("AcDbLine"));
        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument = Document;
    }

    private ObjectId AddImage(ObjectId layer, ObjectId imageDef, double width, double height)
    {
        return Document.Database.Add(new RasterImage("AliasIllustrationImage")
        {
            ImageWidth = 3000,
            ImageHeight = 2000,
            ImageTransparency = true,
            LayerId = layer,
            ImageDefId = imageDef,
            Orientation = new CoordinateSystem3d(new Point3d(10, 20, 0), new Vector3d(width, 0, 0), new Vector3d(0, height, 0)),
        });
    }

    /// <summary>
    /// The concept tab with its desktop command (inactive) and its enabled command, the edit tab
    /// with its nine panels and the create tab with its two; returns the edit tab.
    /// </summary>
    public static RibbonTab BuildRibbon()
    {
        RibbonControl ribbon = RibbonServices.RibbonPaletteSet.RibbonControl;
        ribbon.Tabs.Clear();
        RibbonTab concept = AddTab(ribbon, "ALIAS_CONCEPT.RBNU_0065", "RBNU_0066");
        concept.Panels[0].Items.Add(new RibbonCommandItem { Id = "MMU_0080", IsActive = false });
        concept.Panels[0].Items.Add(new RibbonCommandItem { Id = "MMU_0041", IsEnabled = true });
        AddTab(ribbon, "ALIAS_CONCEPT.RBNU_1399", "RBNU_1420", "RBNU_0787");
        return AddTab(ribbon, "ALIAS_CONCEPT.RBNU_0786", EditPanels);
    }

    private static RibbonTab AddTab(RibbonControl ribbon, string id, params string[] panels)
    {
        RibbonTab tab = new RibbonTab { Id = id };
        foreach (string panel in panels)
        {
            tab.Panels.Add(new RibbonPanel { Id = panel });
        }
        ribbon.Tabs.Add(tab);
        return tab;
    }
}
