/*
 * Grip overrule that hides the grips of GARNONORAliasIllustrationEditor entities while no object
 * is selected in the create-canvas UI. It also reports grip moves on those entities back to
 * CreateCanvasUIControls.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;




namespace AliasRibbonUI.CreateCanvas
{
    class CreateCanvasGripOverrule : GripOverrule
    {
        public static CreateCanvasGripOverrule theOverrule = new CreateCanvasGripOverrule();

        public CreateCanvasGripOverrule():base()
        {
            // No IsApplicable filter, so the overrule applies to every object of the classes it is
            // registered for; the class-name checks below do the narrowing.
            this.SetNoFilter();
            
        }

        public override void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
           string strClassName = entity.ObjectId.ObjectClass.Name.ToString();
            if(ObjectId.Null == CreateCanvasUIControls.m_SelectedObjectId 
                && strClassName == "GARNONORAliasIllustrationEditor")
            {
                return;
            }

            base.GetGripPoints(entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
        }

        public override void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            // AutoCAD runtime exceptions from the default move are swallowed so the UI update
            // below still runs.
            try
            {
                base.MoveGripPointsAt(entity, grips, offset, bitFlags);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {

            }

            string strClassName = entity.ObjectId.ObjectClass.Name.ToString();
            if (strClassName == "GARNONORAliasIllustrationEditor")
            {
                // Passes the native object pointer so the canvas UI can refresh from the moved
                // grips.
                CreateCanvasUIControls.GripUpdateData(entity.UnmanagedObject);
            }

        }

    }
}
