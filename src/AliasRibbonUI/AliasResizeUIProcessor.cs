/*
 * Connects the canvas-resize ribbon panel to the drawing. It reads the selected raster image into
 * the shared DataCenter fields and checks the panel's text boxes against those fields. It then
 * applies a resize, either directly or by queuing a command with its answers. UpdateDataCenter
 * fills the cached pixel size, paper size, unit, transparency and DPI; IsUIDataValid and
 * IsUIUpdateEnalbed compare the controls in EditCanvasUIControls with that cache, and
 * RunResizeCommand and RunUpdateUnderlayCommand act on the outcome. GetConvertToDataFactor turns a
 * value in the panel's unit into drawing paper units, so sizes moving between panel and database
 * pass through it.
 */
using System;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace AliasRibbonUI
{
    internal static class AliasResizeUIProcessor
    {
        /// <summary>
        /// Refreshes the DataCenter cache from the raster image whose id is DataCenter.id, and does
        /// nothing when that id is null. An exception while reading is swallowed and can leave the
        /// fields partly updated.
        /// </summary>
        public static void UpdateDataCenter()
        {
            if (ObjectId.Null != DataCenter.id)
            {
                Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

                Transaction transaction = tm.StartTransaction();

                try
                {
                    RasterImage image = (RasterImage)tm.GetObject(DataCenter.id, OpenMode.ForRead);

                    // Pixel counts come from the image itself. The paper size is the length of the
                    // orientation axes, which is the image's extent in drawing units.
                    DataCenter.m_pixelSizeX = image.ImageWidth;
                    DataCenter.m_pixelSizeY = image.ImageHeight;

                    CoordinateSystem3d coordinate = image.Orientation;
                    DataCenter.m_paperSizeX = coordinate.Xaxis.Length;
                    DataCenter.m_paperSizeY = coordinate.Yaxis.Length;

                    DataCenter.m_canvasTransparent = image.ImageTransparency;

                    // real size = paperSize / dataFactor , the dataFactor is different in two mode
                    double dataFactor = 1.0;

                    // paper unit
                    BlockTableRecord btr = tm.GetObject(db.CurrentSpaceId, OpenMode.ForRead) as BlockTableRecord;
                    // The paper unit is taken from the layout that owns the current space, so
                    // model space and each paper space layout can give different units.
                    Layout layout = tm.GetObject(btr.LayoutId, OpenMode.ForRead) as Layout;
                    DataCenter.m_paperUnit = layout.PlotPaperUnits;

                    if (PlotPaperUnit.Pixels == DataCenter.m_paperUnit)
                    {
                        RasterImageDef imageDef = tm.GetObject(image.ImageDefId, OpenMode.ForRead) as RasterImageDef;
                        Vector2d rv = imageDef.ResolutionMMPerPixel;
                        DataCenter.m_resolutionMMPerPixel = rv.X;

                        // In pixel units the axis lengths count pixels, and this factor turns them
                        // into inches. For example, at 0.254 mm per pixel dataFactor is 0.254 /
                        // 25.4 = 0.01, so an X axis of 1000 becomes 10 inches.
                        dataFactor *= DataCenter.m_resolutionMMPerPixel / 25.4;
                    }

                    // Continuing the example, 3000 pixels across 10 inches gives 300 DPI. For
                    // other units dataFactor stays 1, so the ratio is simply pixels per drawing
                    // unit.
                    DataCenter.m_paperDPI = DataCenter.m_pixelSizeX / (DataCenter.m_paperSizeX * dataFactor);
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    transaction.Abort(); // readonly , so do nothing(remind a dialog to commit) 
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true only when all five size boxes hold positive values and at least one of them
        /// differs from the cached DataCenter values. As a side effect it refreshes the image size
        /// label whenever the boxes exist, even when the input is rejected.
        /// </summary>
        public static bool IsUIDataValid()
        {
            bool bUpdate = true;

            if (null == EditCanvasUIControls.m_VSCTextBoxPixelSizeX || null == EditCanvasUIControls.m_VSCTextBoxPixelSizeY
            || null == EditCanvasUIControls.m_VSCTextBoxPaperSizeX || null == EditCanvasUIControls.m_VSCTextBoxPaperSizeY
            || null == EditCanvasUIControls.m_VSCTextBoxDPI || null == EditCanvasUIControls.m_textBoxImageSize) 
                return false;

            double dPixelSizeX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
            double dPixelSizeY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
            double dPaperSizeX = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue;
            double dPaperSizeY = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue;
            double dDPI = EditCanvasUIControls.m_VSCTextBoxDPI.TextBoxValue;

            if (dPixelSizeX <= 0.0 || dPixelSizeY <= 0.0 || dPaperSizeX <= 0.0 || dPaperSizeY <= 0.0 || dDPI <= 0.0)
            {
                bUpdate = false;
            }
            else
            {
                // Inverting the panel-to-data factor turns the cached paper sizes back into the
                // panel's current unit, so both sides are compared in the same unit.
                double factor = 1.0 / GetConvertToDataFactor();
                double x1 = factor * DataCenter.m_paperSizeX;

                // Both sides are rounded to the text box precision before comparing, so a cached
                // 215.9000001 and a typed 215.9 count as equal. The precision is set per unit by
                // the unit combo box.
                string strX1 = x1.ToString("F" + EditCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision);
                string strX2 = dPaperSizeX.ToString("F" + EditCanvasUIControls.m_VSCTextBoxPaperSizeX.Precision);

                double y1 = factor * DataCenter.m_paperSizeY;

                string strY1 = y1.ToString("F" + EditCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision);
                string strY2 = dPaperSizeY.ToString("F" + EditCanvasUIControls.m_VSCTextBoxPaperSizeY.Precision);

                if (dPixelSizeX == DataCenter.m_pixelSizeX && dPixelSizeY == DataCenter.m_pixelSizeY
                    && Math.Abs(double.Parse(strY2) - double.Parse(strY1)) < 0.005    // double from string , only F2 , F3 is acceptable
                    && Math.Abs(double.Parse(strX2) - double.Parse(strX1)) < 0.005)
                {
                    bUpdate = false;
                }
            }

            if (null != EditCanvasUIControls.m_textBoxImageSize)
            {
                // For example, 2000 x 1500 = 3,000,000 pixels shows "3.0M", while 800 x 600 =
                // 480,000 shows "480.0K".
                double val = dPixelSizeX * dPixelSizeY;
                if (1000000 > val)
                {
                    // 1k, 100k , more apple-like human-readable
                    EditCanvasUIControls.m_textBoxImageSize.Text = (val / 1000).ToString("F01") + "K";
                }
                else
                {
                    EditCanvasUIControls.m_textBoxImageSize.Text = (val / 1000000).ToString("F01") + "M";
                }
            }

            return bUpdate;
        }

        /// <summary>
        /// Returns false in two cases: the option combo box is missing, or neither the vector nor
        /// the paint control is on its first entry and the transparency box matches the cached
        /// transparency. Otherwise something is to be changed and it returns true.
        /// </summary>
        public static bool IsUIUpdateEnalbed()
        {
            if (null == EditCanvasUIControls.m_EditCanvasVectorOption)
            {
                return false;
            }

            if (0 != EditCanvasUIControls.m_EditCanvasVectorControl.SelectedIndex)
            {
                if (0 != EditCanvasUIControls.m_EditCanvasPaintControl.SelectedIndex)
                {
                    // IsChecked is a nullable bool, so an indeterminate box never equals the
                    // cached value and counts as a change.
                    if (DataCenter.m_canvasTransparent == EditCanvasUIControls.m_EditCanvasTransparenceCheckBox.IsChecked)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The trailing space ends each string as one input at the command line. This lets callers
        /// queue a command name and then its answers one call at a time, and they run in the order
        /// queued.
        /// </summary>
        public static void SendStringToExecute(string strToExecute)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            doc.SendStringToExecute(strToExecute + " ", true, false, false);
        }

        /// <summary>
        /// Fills a ResizeData record from the arguments and the cached image id and unit, then
        /// hands it to the native ResizeCanvas call. Returns false only if that call throws.
        /// </summary>
        public static bool PostResizeCommand(double dPaperSizeX, double dPaperSizeY, double dPixelSizeX, double dPixelSizeY, ResizeMode resizeMode, ResizeOption resizeOption)  
        {
            ResizeData resizeData = new ResizeData();

            // The wrapper carries the native object pointer taken from DataCenter.id, so the id
            // must be set before this is called.
            SWIGTYPE_p_LONG_PTR objectId = new SWIGTYPE_p_LONG_PTR(DataCenter.id.OldIdPtr, false);
            resizeData.m_ObjectId = objectId;

            resizeData.m_resizeMode = resizeMode;
            resizeData.m_reziseOption = resizeOption;

            resizeData.m_pixelSizeX = dPixelSizeX;
            resizeData.m_pixelSizeY = dPixelSizeY;
            resizeData.m_paperSizeX = dPaperSizeX;
            resizeData.m_paperSizeY = dPaperSizeY;

            // Paper units other than these three leave m_unit at whatever default ResizeData gives
            // it.
            if (PlotPaperUnit.Inches == DataCenter.m_paperUnit)
            {
                resizeData.m_unit = ResizeUnit.UnitInchs;
            }
            else if (PlotPaperUnit.Millimeters == DataCenter.m_paperUnit)
            {
                resizeData.m_unit = ResizeUnit.UnitMillimeters;
            }
            else if (PlotPaperUnit.Pixels == DataCenter.m_paperUnit)
            {
                resizeData.m_unit = ResizeUnit.UnitPixel;
            }

            try
            {
                GARNONORAliasRibbonInterop.ResizeCanvas(resizeData);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scale mode changes the image in place through RunScale. The other modes queue the
        /// ALIASRESIZECANVAS command followed by six answers, whose order must match that command's
        /// prompts: mode, option, pixel X, pixel Y, paper X, paper Y.
        /// </summary>
        public static void RunResizeCommand()
        {
            if (ResizeMode.Mode_Scale == EditCanvasUIControls.m_ResizeMode)
            {
                RunScale();
            }
            else
            {
                SendStringToExecute("ALIASRESIZECANVAS");
                // Modes other than Canvas and Image fall back to Canvas.
                ResizeMode resizeMode = ResizeMode.Mode_Canvas;
                if (ResizeMode.Mode_Canvas == EditCanvasUIControls.m_ResizeMode)
                {
                    resizeMode = ResizeMode.Mode_Canvas;
                }
                else if (ResizeMode.Mode_Image == EditCanvasUIControls.m_ResizeMode)
                {
                    resizeMode = ResizeMode.Mode_Image;
                }
                else if (ResizeMode.Mode_Scale == EditCanvasUIControls.m_ResizeMode) // never
                {
                    resizeMode = ResizeMode.Mode_Scale;
                }

                // Enum members are sent as their integer values, so renumbering ResizeMode or
                // ResizeOption changes what the command receives.
                SendStringToExecute(((int)resizeMode).ToString());

                SendStringToExecute(((int)EditCanvasUIControls.m_data.m_reziseOption).ToString());

                double dLocalPixelSizeX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
                SendStringToExecute(dLocalPixelSizeX.ToString(CultureInfo.InvariantCulture));

                double dLocalPixelSizeY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
                SendStringToExecute(dLocalPixelSizeY.ToString(CultureInfo.InvariantCulture));

                double unitFactor = GetConvertToDataFactor();

                // Paper sizes are converted to drawing units before they are sent. Numbers are sent
                // with a period as the decimal separator, whatever the user's culture.
                double dLocalPaperSizeX = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * unitFactor;
                SendStringToExecute(dLocalPaperSizeX.ToString(CultureInfo.InvariantCulture));

                double dLocalPaperSizeY = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * unitFactor;
                SendStringToExecute(dLocalPaperSizeY.ToString(CultureInfo.InvariantCulture));

                // anyway, we need to update ribbonui, since ribbon ui send command is async, and image modified is in document lock event
                DataCenter.m_pixelSizeX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
                DataCenter.m_pixelSizeY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;
                DataCenter.m_paperSizeX = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * unitFactor;
                DataCenter.m_paperSizeY = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * unitFactor;

                // For example, 3000 pixels over 10 inches of paper caches a DPI of 300.
                DataCenter.m_paperDPI = DataCenter.m_pixelSizeX / DataCenter.m_paperSizeX;
            }
        }

        /// <summary>
        /// Queues the underlay update commands chosen in the panel: at most one vector command,
        /// then the paint merge command if it is selected, and last exactly one transparency
        /// command.
        /// </summary>
        public static void RunUpdateUnderlayCommand()
        {
            // Index 0 of each combo box is treated as the on, preserve or hidden-line-on choice,
            // and any other index as the alternative.
            if (0 == EditCanvasUIControls.m_EditCanvasVectorControl.SelectedIndex)
            {
                if (0 == EditCanvasUIControls.m_EditCanvasVectorOption.SelectedIndex)
                {
                    // The active-layer variants are used only when that check box is both enabled
                    // and checked. A disabled box is ignored whatever its state.
                    if (!EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsEnabled
                    || EditCanvasUIControls.m_EditCanvasCheckBoxUpdateActiveLayer.IsChecked == false)
                    {
                        if (0 == EditCanvasUIControls.m_EditCanvasVectorHiddenLine.SelectedIndex)
                        {
                            SendStringToExecute("UpdateVectorPreserveHLOn");
                        }
                        else
                        {
                            SendStringToExecute("UpdateVectorPreserveHLOff");
                        }
                    }
                    else
                    {
                        if (0 == EditCanvasUIControls.m_EditCanvasVectorHiddenLine.SelectedIndex)
                        {
                            SendStringToExecute("UpdateVectorPreserveActiveHLOn");
                        }
                        else
                        {
                            SendStringToExecute("UpdateVectorPreserveActiveHLOff");
                        }
                    }
                }
                else
                {
                    if (0 == EditCanvasUIControls.m_EditCanvasVectorHiddenLine.SelectedIndex)
                    {
                        SendStringToExecute("UpdateVectorMergeHLOn");
                    }
                    else
                    {
                        SendStringToExecute("UpdateVectorMergeHLOff");
                    }
                }
            }

            if (0 == EditCanvasUIControls.m_EditCanvasPaintControl.SelectedIndex)
            {
                SendStringToExecute("UpdatePaintMerge");
            }

            // A null (indeterminate) check box state selects the opacity command.
            if (true == EditCanvasUIControls.m_EditCanvasTransparenceCheckBox.IsChecked)
            {
                SendStringToExecute("UpdateBackgroundlayerTransparence");
            }
            else
            {
                SendStringToExecute("UpdateBackgroundlayerOpacity");
            }
        }

        /// <summary>
        /// Returns the multiplier that turns a size in the panel's unit into the drawing's paper
        /// unit, in two steps. First, panel unit to inches: inch 1, mm 1/25.4, cm 1/2.54. Second,
        /// inches to paper unit: inches 1, millimetres 25.4, pixels 25.4 / mm per pixel.
        /// </summary>
        public static double GetConvertToDataFactor()
        {
            // paperSize ----> dataSize
            double factor = 0.0;

            // For example, a panel in cm with paper in millimetres gives 0.3937... x 25.4 = 10. A
            // panel in mm with pixel paper at 0.254 mm per pixel gives (1/25.4) x 25.4 / 0.254 ≈
            // 3.94 pixels per mm. A selected index outside 0 to 2 leaves the factor at 0.
            if (0 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)
            {
                // inch
                factor = 1.0;
            }
            else if(1 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)
            {
                // mm
                factor = 0.03937007874015748;
            }
            else if (2 == EditCanvasUIControls.m_EditCanvasUnitComboBox.SelectedIndex)
            {
                // cm
                factor = 0.39370078740157477;
            }

            if (PlotPaperUnit.Inches == DataCenter.m_paperUnit)
            {
                factor *= 1.0;
            }
            else if (PlotPaperUnit.Millimeters == DataCenter.m_paperUnit)
            {
                factor *= 25.4;
            }
            else if (PlotPaperUnit.Pixels == DataCenter.m_paperUnit)
            {
                factor *= 25.4;
                // Relies on m_resolutionMMPerPixel, which UpdateDataCenter sets only when the
                // paper unit is pixels.
                factor /= DataCenter.m_resolutionMMPerPixel;
            }

            return factor;
        }

        /// <summary>
        /// Regenerates the drawing so the changed image is redrawn, whereas UpdateScreen below only
        /// repaints.
        /// </summary>
        public static void Callregen()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            doc.Editor.Regen();
        }

        public static void UpdateScreen()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            doc.Editor.UpdateScreen();
        }

        /// <summary>
        /// Resizes the image by rewriting its orientation. The axis directions are kept, their
        /// lengths become the panel's paper sizes in drawing units, and the origin moves according
        /// to the resize option. Pixel counts are not touched.
        /// </summary>
        private static void RunScale()
        {
            Database database = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = database.TransactionManager;

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // The document is locked because the ribbon runs outside a command, and AutoCAD does
            // not allow writing to the database from there without a lock.
            using (doc.LockDocument())
            {
                Transaction transaction = tm.StartTransaction();

                try
                {
                    RasterImage image = (RasterImage)tm.GetObject(DataCenter.id, OpenMode.ForRead);

                    // with vectorUnderlayon, there is too much precision problem
                    // it will cause the underlay vanish when scaling

                    CoordinateSystem3d oldCoordinate = image.Orientation;
                    Vector3d oldXAxis = oldCoordinate.Xaxis;
                    Vector3d oldYAxis = oldCoordinate.Yaxis;

                    Point3d oldOrigin = image.Orientation.Origin;

                    double factor = GetConvertToDataFactor();

                    double paperWidth = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * factor;
                    double paperHeight = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * factor;

                    Vector3d newXAxis = oldXAxis.GetNormal() * paperWidth;
                    Vector3d newYAxis = oldYAxis.GetNormal() * paperHeight;

                    // v1 and v2 are half the change of each axis. For an X axis growing from 10 to
                    // 14 units, v1 is 2 units along X.
                    Vector3d v1 = (newXAxis - oldXAxis) / 2.0;
                    Vector3d v2 = (newYAxis - oldYAxis) / 2.0;

                    Vector3d offset = new Vector3d(0, 0, 0);
                    ResizeOption option = EditCanvasUIControls.m_data.m_reziseOption;
                    // With v1 = 2, Center moves the origin back 2 so the image grows 2 on each
                    // side. Options subtracting v1 twice move it back 4, so the far X edge stays
                    // fixed. Options subtracting nothing in X, such as Top_Right, which adds no
                    // offset at all, keep the origin's X edge fixed.
                    if (ResizeOption.Direction_Center == option)
                    {
                        offset -= v1;
                        offset -= v2;
                    }
                    else if (ResizeOption.Direction_Top == option)
                    {
                        offset -= v1;
                    }
                    else if (ResizeOption.Direction_Top_Left == option)
                    {
                        offset -= v1 * 2.0;
                    }
                    else if (ResizeOption.Direction_Top_Right == option)
                    {
                    }
                    else if (ResizeOption.Direction_Bottom == option)
                    {
                        offset -= v1;
                        offset -= v2 * 2.0;
                    }
                    else if (ResizeOption.Direction_Bottom_Left == option)
                    {
                        offset -= v1 * 2.0;
                        offset -= v2 * 2.0;
                    }
                    else if (ResizeOption.Direction_Bottom_Right == option)
                    {
                        offset -= v2 * 2.0;
                    }
                    else if (ResizeOption.Direction_Left == option)
                    {
                        offset -= v1 * 2.0;
                        offset -= v2;
                    }
                    else if (ResizeOption.Direction_Right == option)
                    {
                        offset -= v2;
                    }

                    Point3d newOrigin = oldOrigin + offset;

                    // this means we upgrade the database readonly to readwrite database , no commit other, mainly by raise object modified event
                    image.UpgradeOpen();
                    image.Orientation = new CoordinateSystem3d(newOrigin, newXAxis, newYAxis);

                    DataCenter.m_paperSizeX = EditCanvasUIControls.m_VSCTextBoxPaperSizeX.TextBoxValue * factor;
                    DataCenter.m_paperSizeY = EditCanvasUIControls.m_VSCTextBoxPaperSizeY.TextBoxValue * factor;

                    DataCenter.m_paperDPI = DataCenter.m_pixelSizeX / DataCenter.m_paperSizeX;

                    // The pixel boxes are reset to the cached counts because scaling changes only
                    // the paper size.
                    EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = DataCenter.m_pixelSizeX;
                    EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = DataCenter.m_pixelSizeY;                                       
                }
                catch (System.Exception)
                {
                    return;
                }
                finally
                {
                    transaction.Commit();
                    transaction.Dispose();
                }
                // Regeneration runs after the transaction has ended, and only when no exception
                // was caught, since the catch block returns first.
                Callregen();
            }
        }
    }
}
