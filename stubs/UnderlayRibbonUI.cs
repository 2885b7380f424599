// Stand-in for the sibling underlay ribbon module (AliasUnderlayRibbonUI): the five members that
// the plug-in calls, over that module's state. The viewport number comes from the host's CVPORT.
using System;

namespace AliasUnderlayRibbonUI
{
    public class RibbonUIHelper
    {
        /// <summary>The id of the object selected in the edit-image tab, as this module was told.</summary>
        public static long SelectedObjectId { get; private set; }
        /// <summary>An object id that this module holds; the resize tab is not shown for that object.</summary>
        public static long ObjectIdWithoutRLG { get; set; }
        public static bool UpdateVectorMerge { get; set; }
        public static int SelectedGripPointId { get; set; }

        public static void SetSelectedObjedtId(long id) { SelectedObjectId = id; }
        public static long GetObjedtIdWithoutRLG() { return ObjectIdWithoutRLG; }
        public static bool GetUpdateVectotMerge() { return UpdateVectorMerge; }
        public static int GetSelectedGripPointId() { return SelectedGripPointId; }

        public static int GetCurrentViewportNumer()
        {
            return Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CVPORT"));
        }
    }
}
