// Stand-in for the CAD host's runtime and database API (Autodesk.AutoCAD.Runtime and
// Autodesk.AutoCAD.DatabaseServices): the members the plug-in calls, kept plainly in memory.
// Every object gets a native-like handle (UnmanagedObject); one added to a database also gets an
// ObjectId whose OldIdPtr is another handle. Both handles find the object again.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Runtime
{
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>Names the class that the host creates and starts when it loads the assembly.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    public class RXClass
    {
        public RXClass(string name) { Name = name; }
        public string Name { get; }
    }

    public class DisposableWrapper
    {
        private static long s_nextHandle = 0x10000;
        private static readonly Dictionary<IntPtr, DBObject> s_objects = new Dictionary<IntPtr, DBObject>();

        public DisposableWrapper() { UnmanagedObject = NewHandle(); }
        public IntPtr UnmanagedObject { get; }

        internal IntPtr NewHandle()
        {
            IntPtr handle = new IntPtr(s_nextHandle += 0x10);
            s_objects[handle] = this as DBObject;
            return handle;
        }

        /// <summary>The object that an ObjectId's OldIdPtr or an UnmanagedObject names, or null.</summary>
        public static DBObject FromHandle(IntPtr handle)
        {
            DBObject obj;
            s_objects.TryGetValue(handle, out obj);
            return obj;
        }
    }

    public class RXObject : DisposableWrapper
    {
        /// <summary>
        /// Returns a new class named after the .NET type, such as RasterImage, on each call;
        /// AutoCAD returns the one registered runtime class, named as AcDbRasterImage.
        /// </summary>
        public static RXClass GetClass(Type type) { return new RXClass(type.Name); }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    using Autodesk.AutoCAD.Runtime;

    public struct ObjectId : IEquatable<ObjectId>
    {
        public static readonly ObjectId Null = new ObjectId(IntPtr.Zero);
        public ObjectId(IntPtr oldIdPtr) { OldIdPtr = oldIdPtr; }
        public IntPtr OldIdPtr { get; }
        public RXClass ObjectClass { get { return GetObject().Class; } }

        internal DBObject GetObject()
        {
            DBObject obj = DisposableWrapper.FromHandle(OldIdPtr);
            if (null == obj)
            {
                throw new Runtime.Exception("eNullObjectId");
            }
            return obj;
        }

        public bool Equals(ObjectId other) { return OldIdPtr == other.OldIdPtr; }
        public override bool Equals(object obj) { return obj is ObjectId && Equals((ObjectId)obj); }
        public override int GetHashCode() { return OldIdPtr.GetHashCode(); }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.Equals(b); }
        public static bool operator !=(ObjectId a, ObjectId b) { return !a.Equals(b); }
    }

    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public class DBObject : RXObject
    {
        public DBObject(string className) { Class = new RXClass(className); }
        internal RXClass Class { get; }
        public ObjectId ObjectId { get; internal set; }
        /// <summary>
        /// Does nothing; AutoCAD switches the object from read to write and throws for an entity on
        /// a locked layer.
        /// </summary>
        public void UpgradeOpen() { }
    }

    public class Entity : DBObject
    {
        public Entity(string className) : base(className) { }
        public ObjectId LayerId { get; set; }
    }

    public class LayerTableRecord : DBObject
    {
        public LayerTableRecord() : base("AcDbLayerTableRecord") { }
        public bool IsLocked { get; set; }
        public bool IsFrozen { get; set; }
    }

    public class RasterImage : Entity
    {
        public RasterImage(string className) : base(className) { }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        public CoordinateSystem3d Orientation { get; set; }
        public bool ImageTransparency { get; set; }
        public ObjectId ImageDefId { get; set; }
    }

    public class RasterImageDef : DBObject
    {
        public RasterImageDef() : base("AcDbRasterImageDef") { }
        public Vector2d ResolutionMMPerPixel { get; set; }
    }

    public class BlockTableRecord : DBObject
    {
        public const string ModelSpace = "*Model_Space";
        public BlockTableRecord(string name) : base("AcDbBlockTableRecord") { Name = name; }
        public string Name { get; }
        public ObjectId LayoutId { get; set; }
    }

    public enum PlotPaperUnit { Inches, Millimeters, Pixels }

    public class Layout : DBObject
    {
        public Layout() : base("AcDbLayout") { }
        public PlotPaperUnit PlotPaperUnits { get; set; }
    }

    public class Database : DisposableWrapper
    {
        public Database() { TransactionManager = new TransactionManager(); }
        public TransactionManager TransactionManager { get; }
        public ObjectId CurrentSpaceId { get; set; }

        /// <summary>The drawing's visual styles: the host's standard ones.</summary>
        public StringCollection GetVisualStyleList()
        {
            StringCollection names = new StringCollection();
            names.AddRange(new[] { "2dWireframe", "Conceptual", "Hidden", "Realistic", "Shaded" });
            return names;
        }

        /// <summary>Makes the object database-resident and gives it its ObjectId.</summary>
        public ObjectId Add(DBObject obj)
        {
            obj.ObjectId = new ObjectId(obj.NewHandle());
            return obj.ObjectId;
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() { return new Transaction(); }
        /// <summary>
        /// Ignores the mode, so opening an entity on a locked layer for write succeeds here, where
        /// AutoCAD throws.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) { return id.GetObject(); }
    }

    public class Transaction : IDisposable
    {
        /// <summary>
        /// Commit, Abort and Dispose do nothing, so changes stay even after Abort; in AutoCAD,
        /// Abort and disposing an uncommitted transaction undo them.
        /// </summary>
        public void Commit() { }
        public void Abort() { }
        public void Dispose() { }
    }

    public class Overrule : RXObject
    {
        public static bool Overruling { get; set; }

        /// <summary>The host calls an added overrule on that class's grip drags; no drag runs here.</summary>
        public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtLast) { }

        public void SetNoFilter() { }
    }

    public class GripDataCollection : List<object> { }

    [Flags]
    public enum GetGripPointsFlags { GripPointsOnly = 1 }

    [Flags]
    public enum MoveGripPointsFlags { Polar = 1 }

    /// <summary>The host's own grip behaviour: these entities have no grips of their own.</summary>
    public class GripOverrule : Overrule
    {
        public virtual void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize,
            int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags) { }

        public virtual void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset,
            MoveGripPointsFlags bitFlags) { }
    }
}
