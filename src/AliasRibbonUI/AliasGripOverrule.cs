using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcWind = Autodesk.Windows;

namespace AliasRibbonUI
{
    /// <summary>
    /// Grip overrule applied to every entity type, because the constructor sets no filter.
    /// </summary>
    class AliasGripOverrule : Autodesk.AutoCAD.DatabaseServices.GripOverrule
    {
        public static AliasGripOverrule theOverrule = new AliasGripOverrule();
        public AliasGripOverrule() : base()
        {
            this.SetNoFilter();
        }

        public override void GetGripPoints(Entity entity,
          GripDataCollection grips, double curViewUnitSize,
          int gripSize, Autodesk.AutoCAD.Geometry.Vector3d curViewDir,
          GetGripPointsFlags bitFlags)
        {
            // Without a tracked image id there is nothing to customise, so grips stay at their
            // default behaviour.
            if (Autodesk.AutoCAD.DatabaseServices.ObjectId.Null == DataCenter.id)
                return; //If no vector underlay loaded, return.

            string cName = entity.ObjectId.ObjectClass.Name.ToString();
            if (cName == RibbonUIHelper.ALIAS_ILLUSTRATION_IMAGE_CLASS_NAME)
            { //vector underlay
                bool bVectorMerge = AliasUnderlayRibbonUI.RibbonUIHelper.GetUpdateVectotMerge();
                // The merge state is recorded on every grip query, even in image mode where no
                // grips are added.
                EditCanvasUIControls.m_OriginalVectorUnderyMerged = bVectorMerge;
                // In image mode the illustration image gets no grips at all.
                if (ResizeMode.Mode_Image == EditCanvasUIControls.m_ResizeMode)
                {
                    return; //if in image mode, return
                }
            }
            
            base.GetGripPoints(entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
        }

        public override void MoveGripPointsAt(Entity entity, GripDataCollection grips,
          Autodesk.AutoCAD.Geometry.Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            try
            {
                // Failures in the default grip move are swallowed so the custom resize below still
                // runs.
                base.MoveGripPointsAt(entity, grips, offset, bitFlags);
            }
            catch(Autodesk.AutoCAD.Runtime.Exception)//in the case that work order requirement is not match with the derefencce memory, just resize the image.
            {
            }

            int iIndex = AliasUnderlayRibbonUI.RibbonUIHelper.GetSelectedGripPointId();
            // Only indexes 1 to 8 are resize grips and 9 is the rotate grip; anything else is left
            // to the default behaviour.
            if(9 < iIndex || 1 > iIndex)
            {
                return; //over all the resize grip position, do nothing
            }

            if(9 == iIndex)
            { //when user drag the rotate grip, we rotate the image.
                doRotation(entity, offset);
                return;
            }

            // Shift to the 0-based order that doResize expects.
            doResize(entity, iIndex - 1, offset);
        }

        /// <summary>
        /// Rotates the image about its centre by the angle from the rotate grip's old position to
        /// the dragged position.
        /// </summary>
        private void doRotation(Entity entity, Autodesk.AutoCAD.Geometry.Vector3d offset)
        {
            RasterImage pImg = (RasterImage)entity;
            Autodesk.AutoCAD.Geometry.Vector3d xVec = pImg.Orientation.Xaxis;
            Autodesk.AutoCAD.Geometry.Vector3d yVec = pImg.Orientation.Yaxis;
            Autodesk.AutoCAD.Geometry.Point3d ptOrigin = pImg.Orientation.Origin; //Lower left corner of the image.

            // The rotate grip sits at the middle of the top edge.
            Point3d ptOldEnd = ptOrigin + yVec + xVec / 2.0;//The end point of rotate handler point when not rotate the image.
            Point3d ptOldCenter = ptOrigin + yVec / 2.0 + xVec / 2.0;//The center point of the image.
            Point3d ptNewEnd = ptOldEnd + offset;//new end point of rotate handler point when user drag the grip.

            Autodesk.AutoCAD.Geometry.Vector3d vOldDir = ptOldEnd - ptOldCenter;
            Autodesk.AutoCAD.Geometry.Vector3d vNewDir = ptNewEnd - ptOldCenter;
            Autodesk.AutoCAD.Geometry.Vector3d vZAxis = new Autodesk.AutoCAD.Geometry.Vector3d(0.0, 0.0, 1.0);
            // The angle is measured around world Z, so rotation is always in the XY plane.
            double radians = vOldDir.GetAngleTo(vNewDir, vZAxis);//the rotate angle in radians. start from old direction.

            // Origin and both axes rotate by the same angle about the centre, which keeps the
            // image size unchanged.
            Autodesk.AutoCAD.Geometry.Point3d ptNewOrigin = ptOrigin.RotateBy(radians, vZAxis, ptOldCenter);
            Autodesk.AutoCAD.Geometry.Vector3d xNewVec = xVec.RotateBy(radians, vZAxis);
            Autodesk.AutoCAD.Geometry.Vector3d yNewVec = yVec.RotateBy(radians, vZAxis);
            pImg.Orientation = new Autodesk.AutoCAD.Geometry.CoordinateSystem3d(ptNewOrigin, xNewVec, yNewVec);//Lower left corner of the image
        }

        /// <summary>
        /// Resize Paint or Image corresponding with the grip point postion. 
        /// </summary>
        /// <param name="entity">the RasterImage object who's grip point being selcted.</param>
        /// <param name="iIndex">0 1 2 3 4 5 6 7. order is Top_Left, Top_Right, Bottom_Right, Bottom_Left, Top, Right, Bottom, Left</param>
        /// <param name="offset">the draging offset to the original point.</param>
        private void doResize(Entity entity, int iIndex, Autodesk.AutoCAD.Geometry.Vector3d offset)
        {
            RasterImage pImg = (RasterImage)entity;
            Autodesk.AutoCAD.Geometry.Vector3d xVec = pImg.Orientation.Xaxis;//The original image x orientation vector, which is perpendicular to the y orientation.
            Autodesk.AutoCAD.Geometry.Vector3d yVec = pImg.Orientation.Yaxis;//The original image y orientation vector, which is perpendicular to the x orientation.
            Autodesk.AutoCAD.Geometry.Point3d ptOrigin = pImg.Orientation.Origin; //Lower left corner of the image.

            Autodesk.AutoCAD.Geometry.Vector3d xNewVec = new Autodesk.AutoCAD.Geometry.Vector3d(0.0, 0.0, 0.0);//The new xoriention vector
            Autodesk.AutoCAD.Geometry.Vector3d yNewVec = new Autodesk.AutoCAD.Geometry.Vector3d(0.0, 0.0, 0.0);//the new yorientation vector.

            // Both angles lie in 0 to pi, so their cosines give the signed projection of the drag
            // onto each axis.
            double radiansx = offset.GetAngleTo(xVec);//The angle between the original x-axis and drag vector.
            double radiansy = offset.GetAngleTo(yVec);//The angle between the original y-axis and drag vector.
            bool bLockAspectRatio = EditCanvasUIControls.m_data.m_isLockAspectRatio;//if Lock Ratio checked.

            /// As we resize the image, we can calculate the offset to the current origin.
            /// The lower left corner has no offset cause it doesn't moved.
            /// The same to the opposite corners we just need to calculate offset here.
            /// As for the sides, we also need to calculate the lenth change in one dimension.
            /// The other dimension depend on if lock aspect ratio is enabled.
            /// As for the corner points left_top and right_top, we need to add z value to the offset also.

            //get the offset to the x dimension.
            xNewVec = offset.Length * System.Math.Cos(radiansx) * xVec.GetNormal();

            //get the offset to the y dimension, if lock ratio is not enabled, directly compare the drag direction.
            if (!bLockAspectRatio)
            {
                yNewVec = offset.Length * System.Math.Cos(radiansy) * yVec.GetNormal();
            }
            else //if lock ratio, make the new vector as the same rate of length and width.
            {
                // With the ratio locked the y change follows the x change, scaled by height over
                // width; e.g. width 4, height 2 and an x change of 1 give a y change of 0.5.
                yNewVec = xNewVec.Length * yVec.Length * yVec.GetNormal() / xVec.Length;
                // The lock-ratio y change points down unless the drag runs against the y axis.
                if(System.Math.PI / 2.0 > radiansy)
                {
                    yNewVec = -yNewVec; //if draging to the left, new vector must be some as the opposite of y axis.
                }
            }
            
            //the default resize option.
            ResizeOption resizeOption = ResizeOption.Direction_Center;

            //the final width and length values.
            double dLen = 0.0;
            double dWid = 0.0;
            
            /// in the specific grip point case, 
            /// we need calculate the offset of both x and y direction, even the lock ratio is checked.
            /// that's why we should set above yNewVec as the same angle of xNewVec.
           /// Finlly set the new real length and width of image here.
            if (0 == iIndex)
            {//corner left-Top
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec - xNewVec;
                dLen = vec.Length;
                if (!bLockAspectRatio)
                {
                    Autodesk.AutoCAD.Geometry.Vector3d vec1 = yVec + yNewVec;
                    dWid = vec1.Length;
                }
                else
                {
                    dWid = dLen * yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Top_Left;
            }
            else if (1 == iIndex)
            {//corner Right-Top
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec + xNewVec;
                dLen = vec.Length;
                if (!bLockAspectRatio)
                {
                    Autodesk.AutoCAD.Geometry.Vector3d vec1 = yVec + yNewVec;
                    dWid = vec1.Length;
                }
                else
                {
                    dWid = dLen * yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Top_Right;
            }
            else if (2 == iIndex)
            {//corner Right-Bottom
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec + xNewVec;
                dLen = vec.Length;
                if (!bLockAspectRatio)
                {
                    Autodesk.AutoCAD.Geometry.Vector3d vec1 = yVec - yNewVec;
                    dWid = vec1.Length;
                }
                else
                {
                    dWid = dLen * yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Bottom_Right;
            }
            else if (3 == iIndex)
            {//corner Left-Bottom
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec - xNewVec;
                dLen = vec.Length;
                if (!bLockAspectRatio)
                {
                    Autodesk.AutoCAD.Geometry.Vector3d vec1 = yVec - yNewVec;
                    dWid = vec1.Length;
                }
                else
                {
                    dWid = dLen * yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Bottom_Left;
            }
            else if (4 == iIndex)
            { //Top side
                // Top and bottom sides recompute the y change from the drag itself, overriding the
                // lock-ratio value from above.
                yNewVec = offset.Length * System.Math.Cos(radiansy) * yVec.GetNormal();
                Autodesk.AutoCAD.Geometry.Vector3d vec = yVec + yNewVec;
                dWid = vec.Length;
                if (!bLockAspectRatio)
                {
                    dLen = xVec.Length;
                }
                else
                {
                    dLen = dWid * xVec.Length / yVec.Length;
                }
                resizeOption = ResizeOption.Direction_Top;
            }
            else if (5 == iIndex)
            {//Right side
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec + xNewVec;
                dLen= vec.Length;
                if (!bLockAspectRatio)
                {
                    dWid = yVec.Length;
                }
                else
                {
                    dWid = dLen * yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Right;
            }
            else if (6 == iIndex)
            {//Bottom side
                yNewVec = offset.Length * System.Math.Cos(radiansy) * yVec.GetNormal();
                Autodesk.AutoCAD.Geometry.Vector3d vec = yVec - yNewVec;
                dWid = vec.Length;
                if (!bLockAspectRatio)
                {
                    dLen = xVec.Length;
                }
                else
                {
                    dLen = dWid * xVec.Length / yVec.Length;
                }
                resizeOption = ResizeOption.Direction_Bottom;
            }
            else if (7 == iIndex)
            {//Left side
                Autodesk.AutoCAD.Geometry.Vector3d vec = xVec - xNewVec;
                dLen = vec.Length;
                if (!bLockAspectRatio)
                {
                    dWid = yVec.Length;
                }
                else
                {
                    dWid = dLen* yVec.Length / xVec.Length;
                }
                resizeOption = ResizeOption.Direction_Left;
            }

            //Make sure the length and width is bigger than 0.01 just keep the paint area exists. 
            if(dLen < 0.01 || dWid < 0.01)
            {
                // Both sizes are reset together from the original ratio, so even a collapse in
                // only one dimension also resets the other; e.g. width 4 and height 2 become 0.01
                // by 0.005.
                dLen = 0.01;
                dWid = dLen * yVec.Length / xVec.Length;
            }

            Autodesk.AutoCAD.Geometry.Vector3d xVecLength = xVec.GetNormal() * dLen;
            Autodesk.AutoCAD.Geometry.Vector3d yVecWidth = yVec.GetNormal() * dWid;

            //the offset changing to the ptOrigin caused by image resize. if image resize to the center, no need to calculate the offset.
            Autodesk.AutoCAD.Geometry.Vector3d vCenterDirection = new Autodesk.AutoCAD.Geometry.Vector3d(0.0, 0.0, 0.0);
            // Each option moves the origin so that the edge or corner opposite the dragged grip
            // stays fixed; Top_Right keeps the lower-left origin where it is.
            if(ResizeOption.Direction_Center == resizeOption)
            { //resize to all the directions, left, right, then same directional offset for both dimension.
                vCenterDirection -= (xVecLength - xVec) / 2.0;
                vCenterDirection -= (yVecWidth - yVec) / 2.0;
            }
            else if(ResizeOption.Direction_Top == resizeOption)
            { //only need to calculate the offset of the x dimension.
                vCenterDirection -= (xVecLength - xVec) / 2.0;
            }
            else if(ResizeOption.Direction_Top_Left == resizeOption)
            {
                vCenterDirection -= (xVecLength - xVec);
            }
            else if(ResizeOption.Direction_Top_Right == resizeOption)
            {
            }
            else if(ResizeOption.Direction_Bottom == resizeOption)
            { //it's a little bit complexer than the above, need to calculate the offset both of x and y dimensions.
                vCenterDirection -= (xVecLength - xVec) / 2.0;
                vCenterDirection -= (yVecWidth - yVec);
            }
            else if(ResizeOption.Direction_Bottom_Left == resizeOption)
            {
                vCenterDirection -= (xVecLength - xVec);
                vCenterDirection -= (yVecWidth - yVec);
            }
            else if(ResizeOption.Direction_Bottom_Right == resizeOption)
            {
                vCenterDirection -= (yVecWidth - yVec);
            }
            else if(ResizeOption.Direction_Left == resizeOption)
            {
                vCenterDirection -= (xVecLength - xVec);
                vCenterDirection -= (yVecWidth - yVec) / 2.0;
            }
            else if(ResizeOption.Direction_Right == resizeOption)
            {
                vCenterDirection -= (yVecWidth - yVec) / 2.0;
            }

            Autodesk.AutoCAD.Geometry.Point3d ptOriginNew = ptOrigin + vCenterDirection;
            
            // Converts drawing units to the paper units shown in the toolbar.
            double dDataFactor = 1.0 / AliasResizeUIProcessor.GetConvertToDataFactor(); //for convert to paper size. Acad unit is inches.
            double dPixelx = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue; //for Pixel size x.
            double dPixely = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue; //for Pixel size y.
            
            /// not in set scale mode and in scale mode scale the image base on the ratio. so not need to calculate the pixel size. else if in scale mode.
            if(ResizeMode.Mode_Scale != EditCanvasUIControls.m_ResizeMode)
            {
                // Pixels scale with the size change; e.g. 1000 pixels over a length of 4 stretched
                // to 5 gives 1250.
                dPixelx = DataCenter.m_pixelSizeX * dLen / xVec.Length;
                dPixely = DataCenter.m_pixelSizeY * dWid / yVec.Length;
                dPixelx = System.Math.Round(dPixelx, 0);
                dPixely = System.Math.Round(dPixely, 0);//make it round. we don't need the number after decimal points.
                // A drag that would reach the maximum pixel size is ignored entirely and the image
                // keeps its old orientation.
                if (dPixelx >= DataCenter.m_maxPixleX || dPixely >= DataCenter.m_maxPixleY)
                {
                    return; //make sure the pixel size is below the maximum pixel size.
                }
            }

            // Pixel counts never go below 1.
            dPixelx = 1.0 <= dPixelx ? dPixelx : 1.0;
            dPixely = 1.0 <= dPixely ? dPixely : 1.0;

            bool bSucceed = false;
            if(ResizeMode.Mode_Canvas == EditCanvasUIControls.m_ResizeMode)
            {
                pImg.Orientation = new CoordinateSystem3d(ptOriginNew, xVecLength, yVecWidth);
                // Only the image tracked in DataCenter gets the native resize command and toolbar
                // updates; other images are only reshaped.
                if(entity.ObjectId == DataCenter.id)
                {
                    bSucceed = AliasResizeUIProcessor.PostResizeCommand(dLen, dWid, dPixelx, dPixely, ResizeMode.Mode_Canvas, resizeOption);
                }
            } 
            else if(ResizeMode.Mode_Image == EditCanvasUIControls.m_ResizeMode)
            {
                pImg.Orientation = new CoordinateSystem3d(ptOriginNew, xVecLength, yVecWidth);
                if(entity.ObjectId == DataCenter.id)
                {
                    bSucceed = AliasResizeUIProcessor.PostResizeCommand(dLen, dWid, dPixelx, dPixely, ResizeMode.Mode_Image, resizeOption);
                }
            }
            else if(ResizeMode.Mode_Scale == EditCanvasUIControls.m_ResizeMode)
            {
                pImg.Orientation = new CoordinateSystem3d(ptOriginNew, xVecLength, yVecWidth);
                if(entity.ObjectId == DataCenter.id)
                {
                    // Scale mode sends no command; the pixel size stays as typed and only the DPI
                    // changes.
                    bSucceed = true;
                }
            }

            if (bSucceed)
            {
                // The toolbar fields and DataCenter are updated only after the resize succeeds, so
                // a failed command leaves them unchanged.
                EditCanvasUIControls.m_VSCTextBoxPaperSizeX.CurrentValue = dLen * dDataFactor;
                EditCanvasUIControls.m_VSCTextBoxPaperSizeY.CurrentValue = dWid * dDataFactor;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeX.CurrentValue = dPixelx;
                EditCanvasUIControls.m_VSCTextBoxPixelSizeY.CurrentValue = dPixely;

                DataCenter.m_paperSizeX = dLen; //for edit image mode
                DataCenter.m_paperSizeY = dWid; //fir edit image mode
                // Read back from the text box so DataCenter holds what the control accepted, not
                // the raw value.
                DataCenter.m_pixelSizeX = EditCanvasUIControls.m_VSCTextBoxPixelSizeX.TextBoxValue;
                DataCenter.m_pixelSizeY = EditCanvasUIControls.m_VSCTextBoxPixelSizeY.TextBoxValue;

                if (ResizeMode.Mode_Scale == EditCanvasUIControls.m_ResizeMode)
                {
                    // DataCenter DPI is per drawing unit, while the text box DPI is per paper
                    // unit.
                    DataCenter.m_paperDPI = dPixelx / dLen; //for edit image mode
                    EditCanvasUIControls.m_VSCTextBoxDPI.CurrentValue = dPixelx / (dLen * dDataFactor);
                }
                AliasResizeUIProcessor.IsUIDataValid();
            }
        }
    }
}
