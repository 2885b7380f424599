/*
 * Declares the class EditCanvasRibbonUI, which has no members and so holds no state and offers no
 * behavior beyond its default constructor.
 */
using Microsoft.Win32;


using System.Windows.Controls;
using System.Windows;

using Autodesk.Windows;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using acAppRoot = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

class EditCanvasRibbonUI
{
}
