// The example: does the CAD host's part with the host stand-in and no more. It builds a drawing
// and the ribbon, adds the plug-in's AliasRibbonUI item to the edit tab, then calls the tab rules
// as the host does on each selection change, and prints what the plug-in's code answered.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows.Data;
using Autodesk.Windows;

public static class Program
{
    public static void Main()
    {
        // The resolution 254/3000 mm per pixel makes the image's 3000 pixels exactly 254 mm and
        // its 2000 pixels about 169.3 mm. Those are the width and height given in drawing units on
        // a millimetre layout, so pixel size and drawing size agree.
        HostDrawing drawing = new HostDrawing(PlotPaperUnit.Millimeters, 254, 169.3, 254.0 / 3000);
        RibbonTab edit = HostDrawing.BuildRibbon();
        // This is the second tab that BuildRibbon added; it is looked up on the host's ribbon
        // because BuildRibbon returns only the edit tab.
        RibbonTab create = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl.FindTab("ALIAS_CONCEPT.RBNU_1399");

        edit.FindPanel("RBNU_1022").Items.Add(new AliasRibbonUI.AliasRibbonUI { Id = "AliasRibbonUI" });
        // This is read right after the item joins the last edit panel, so it shows whatever adding
        // the item changed on either tab.
        Console.WriteLine("AliasRibbonUI item initialised; hidden panels: edit tab [{0}], create tab [{1}]",
            string.Join(" ", edit.Panels.Where(p => !p.IsVisible).Select(p => p.Id)),
            string.Join(" ", create.Panels.Where(p => !p.IsVisible).Select(p => p.Id)));

        var cases = new[]
        {
            Tuple.Create("unlocked image", new[] { drawing.Image }),
            Tuple.Create("both images", new[] { drawing.Image, drawing.LockedImage }),
            Tuple.Create("locked image", new[] { drawing.LockedImage }),
            Tuple.Create("other object", new[] { drawing.Other }),
            Tuple.Create("empty selection", new ObjectId[0]),
        };
        // Panel states are read from the ribbon after each case's rule calls, so they show what
        // those calls, or earlier cases, left there.
        foreach (var selected in cases)
        {
            Selection selection = new Selection(selected.Item2);
            Console.WriteLine("{0}: IsShowTheResizeTab={1} IsShowRasterImageTab={2} ContainsOnlyAliasIllustrationImage={3}",
                selected.Item1, RibbonUIHelper.IsShowTheResizeTab(selection), RibbonUIHelper.IsShowRasterImageTab(selection),
                RibbonUIHelper.ContainsOnlyAliasIllustrationImage(selection));
            Console.WriteLine("  edit panels visible [{0}], enabled [{1}]",
                string.Join(" ", edit.Panels.Where(p => p.IsVisible).Select(p => p.Id)),
                string.Join(" ", edit.Panels.Where(p => p.IsEnabled).Select(p => p.Id)));
            // The list only grows, so this is the id sent last by any case so far; with none sent,
            // LastOrDefault gives zero, printed as none.
            IntPtr sent = GARNONORAliasRibbonInteropPINVOKE.SentSelectedObjectIds.LastOrDefault();
            Console.WriteLine("  selected object id: interop {0}, underlay {1}",
                Name(drawing, sent.ToInt64()), Name(drawing, AliasUnderlayRibbonUI.RibbonUIHelper.SelectedObjectId));
        }
    }

    /// <summary>
    /// This matches on OldIdPtr, the handle that Database.Add gave each image, so any other handle
    /// prints in hex.
    /// </summary>
    private static string Name(HostDrawing drawing, long id)
    {
        if (drawing.Image.OldIdPtr.ToInt64() == id) return "unlocked image";
        if (drawing.LockedImage.OldIdPtr.ToInt64() == id) return "locked image";
        return 0 == id ? "none" : id.ToString("x");
    }
}
