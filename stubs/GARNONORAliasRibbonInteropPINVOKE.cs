// Stand-in for the native interop module behind GARNONORAliasRibbonInterop, ResizeData and
// RibbonTabState: managed, with every entry point those wrappers call. Native objects are handles
// that it hands out; it answers from the host stand-in's state, and it records what the Send*
// calls and ResizeCanvas receive so that a run can see what reached the native side.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

/// <summary>The native resize settings: the fields that ResizeData reads and writes.</summary>
public class NativeResizeData
{
    public double m_paperSizeX, m_paperSizeY, m_paperDPI, m_pixelSizeX, m_pixelSizeY;
    public bool m_isLockAspectRatio, m_isLockCanvasSize, m_isVectorUnderlayOn, m_isVectorUnderlayMerge;
    public bool m_isVectorUnderlayHiddenLineOn, m_isPaintUnderlayOn, m_isPaintUnderlayMerge, m_isBackgroundlayerTransparence;
    public int m_reziseOption, m_resizeMode, m_unit;
    public IntPtr m_ObjectId;

    public NativeResizeData Clone() { return (NativeResizeData)MemberwiseClone(); }
}

public class NativeRibbonTabState
{
    public string strTabId;
    public bool bActived;
}

public class GARNONORAliasRibbonInteropPINVOKE
{
    private static long s_nextHandle = 0x7f000000;
    private static readonly Dictionary<IntPtr, object> s_natives = new Dictionary<IntPtr, object>();
    /// <summary>Canvas editor data per object, found by its ObjectId's OldIdPtr.</summary>
    private static readonly Dictionary<DBObject, NativeResizeData> s_canvasData = new Dictionary<DBObject, NativeResizeData>();

    /// <summary>What reached the native side.</summary>
    public static readonly List<NativeRibbonTabState> SentTabStates = new List<NativeRibbonTabState>();
    public static readonly List<IntPtr> SentSelectedObjectIds = new List<IntPtr>();
    public static int NetWorkAvailableCount;
    public static NativeResizeData LastResize;

    public class SWIGPendingException
    {
        [ThreadStatic] private static System.Exception s_pending;
        public static bool Pending { get { return null != s_pending; } }
        /// <summary>
        /// Set replaces any exception already pending, whereas the Set that SWIG generates throws
        /// while an earlier one is still pending.
        /// </summary>
        public static void Set(System.Exception e) { s_pending = e; }

        public static System.Exception Retrieve()
        {
            System.Exception e = s_pending;
            s_pending = null;
            return e;
        }
    }

    private static IntPtr Add(object native)
    {
        IntPtr handle = new IntPtr(s_nextHandle += 0x10);
        s_natives[handle] = native;
        return handle;
    }

    private static NativeResizeData Data(HandleRef p) { return (NativeResizeData)s_natives[p.Handle]; }
    private static NativeRibbonTabState Tab(HandleRef p) { return (NativeRibbonTabState)s_natives[p.Handle]; }

    private static Document ActiveDocument { get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument; } }

    public static int INTEROP_TOKEN_get() { return 1; }

    public static IntPtr new_ResizeData() { return Add(new NativeResizeData()); }
    public static void delete_ResizeData(HandleRef p) { s_natives.Remove(p.Handle); }
    public static IntPtr new_RibbonTabState() { return Add(new NativeRibbonTabState()); }
    public static void delete_RibbonTabState(HandleRef p) { s_natives.Remove(p.Handle); }

    public static void ResizeData_CopyFrom(HandleRef p, HandleRef other)
    {
        s_natives[p.Handle] = Data(other).Clone();
    }

    /// <summary>Applies the pixel size to the image that the data names.</summary>
    public static void ResizeCanvas(HandleRef p)
    {
        NativeResizeData data = Data(p);
        LastResize = data.Clone();
        RasterImage image = DisposableWrapper.FromHandle(data.m_ObjectId) as RasterImage;
        if (null == image)
        {
            SWIGPendingException.Set(new ArgumentException("The object to resize is not an image."));
            return;
        }
        image.ImageWidth = (int)Math.Round(data.m_pixelSizeX);
        image.ImageHeight = (int)Math.Round(data.m_pixelSizeY);
    }

    public static void SendRibbonTabState(HandleRef p)
    {
        NativeRibbonTabState state = Tab(p);
        SentTabStates.Add(new NativeRibbonTabState { strTabId = state.strTabId, bActived = state.bActived });
    }

    public static void SendSelectedObjectID(HandleRef id) { SentSelectedObjectIds.Add(id.Handle); }
    public static void SendNetWorkAvailable() { NetWorkAvailableCount++; }

    public static bool IsOnLockedOrForzenLayer(HandleRef objId)
    {
        Entity entity = DisposableWrapper.FromHandle(objId.Handle) as Entity;
        LayerTableRecord layer = null == entity ? null : DisposableWrapper.FromHandle(entity.LayerId.OldIdPtr) as LayerTableRecord;
        return null != layer && (layer.IsLocked || layer.IsFrozen);
    }

    public static bool IsPaperSpace()
    {
        Database db = ActiveDocument.Database;
        BlockTableRecord space = DisposableWrapper.FromHandle(db.CurrentSpaceId.OldIdPtr) as BlockTableRecord;
        return null != space && BlockTableRecord.ModelSpace != space.Name;
    }

    private static NativeResizeData CanvasData(IntPtr handle)
    {
        DBObject obj = DisposableWrapper.FromHandle(handle);
        NativeResizeData data;
        if (!s_canvasData.TryGetValue(obj, out data))
        {
            s_canvasData[obj] = data = new NativeResizeData { m_ObjectId = obj.ObjectId.OldIdPtr };
        }
        return data;
    }

    public static void SetCanvasEditorData(HandleRef objId, HandleRef data)
    {
        DBObject obj = DisposableWrapper.FromHandle(objId.Handle);
        s_canvasData[obj] = Data(data).Clone();
    }

    public static IntPtr GetCanvasEditorData__SWIG_0(HandleRef objId) { return Add(CanvasData(objId.Handle).Clone()); }
    public static IntPtr GetCanvasEditorData__SWIG_1(HandleRef obj) { return Add(CanvasData(obj.Handle).Clone()); }

    public static string RibbonTabState_strTabId_get(HandleRef p) { return Tab(p).strTabId; }
    public static void RibbonTabState_strTabId_set(HandleRef p, string v) { Tab(p).strTabId = v; }
    public static bool RibbonTabState_bActived_get(HandleRef p) { return Tab(p).bActived; }
    public static void RibbonTabState_bActived_set(HandleRef p, bool v) { Tab(p).bActived = v; }

    public static double ResizeData_m_paperSizeX_get(HandleRef p) { return Data(p).m_paperSizeX; }
    public static void ResizeData_m_paperSizeX_set(HandleRef p, double v) { Data(p).m_paperSizeX = v; }
    public static double ResizeData_m_paperSizeY_get(HandleRef p) { return Data(p).m_paperSizeY; }
    public static void ResizeData_m_paperSizeY_set(HandleRef p, double v) { Data(p).m_paperSizeY = v; }
    public static double ResizeData_m_paperDPI_get(HandleRef p) { return Data(p).m_paperDPI; }
    public static void ResizeData_m_paperDPI_set(HandleRef p, double v) { Data(p).m_paperDPI = v; }
    public static double ResizeData_m_pixelSizeX_get(HandleRef p) { return Data(p).m_pixelSizeX; }
    public static void ResizeData_m_pixelSizeX_set(HandleRef p, double v) { Data(p).m_pixelSizeX = v; }
    public static double ResizeData_m_pixelSizeY_get(HandleRef p) { return Data(p).m_pixelSizeY; }
    public static void ResizeData_m_pixelSizeY_set(HandleRef p, double v) { Data(p).m_pixelSizeY = v; }
    public static bool ResizeData_m_isLockAspectRatio_get(HandleRef p) { return Data(p).m_isLockAspectRatio; }
    public static void ResizeData_m_isLockAspectRatio_set(HandleRef p, bool v) { Data(p).m_isLockAspectRatio = v; }
    public static bool ResizeData_m_isLockCanvasSize_get(HandleRef p) { return Data(p).m_isLockCanvasSize; }
    public static void ResizeData_m_isLockCanvasSize_set(HandleRef p, bool v) { Data(p).m_isLockCanvasSize = v; }
    public static bool ResizeData_m_isVectorUnderlayOn_get(HandleRef p) { return Data(p).m_isVectorUnderlayOn; }
    public static void ResizeData_m_isVectorUnderlayOn_set(HandleRef p, bool v) { Data(p).m_isVectorUnderlayOn = v; }
    public static bool ResizeData_m_isVectorUnderlayMerge_get(HandleRef p) { return Data(p).m_isVectorUnderlayMerge; }
    public static void ResizeData_m_isVectorUnderlayMerge_set(HandleRef p, bool v) { Data(p).m_isVectorUnderlayMerge = v; }
    public static bool ResizeData_m_isVectorUnderlayHiddenLineOn_get(HandleRef p) { return Data(p).m_isVectorUnderlayHiddenLineOn; }
    public static void ResizeData_m_isVectorUnderlayHiddenLineOn_set(HandleRef p, bool v) { Data(p).m_isVectorUnderlayHiddenLineOn = v; }
    public static bool ResizeData_m_isPaintUnderlayOn_get(HandleRef p) { return Data(p).m_isPaintUnderlayOn; }
    public static void ResizeData_m_isPaintUnderlayOn_set(HandleRef p, bool v) { Data(p).m_isPaintUnderlayOn = v; }
    public static bool ResizeData_m_isPaintUnderlayMerge_get(HandleRef p) { return Data(p).m_isPaintUnderlayMerge; }
    public static void ResizeData_m_isPaintUnderlayMerge_set(HandleRef p, bool v) { Data(p).m_isPaintUnderlayMerge = v; }
    public static bool ResizeData_m_isBackgroundlayerTransparence_get(HandleRef p) { return Data(p).m_isBackgroundlayerTransparence; }
    public static void ResizeData_m_isBackgroundlayerTransparence_set(HandleRef p, bool v) { Data(p).m_isBackgroundlayerTransparence = v; }
    public static int ResizeData_m_reziseOption_get(HandleRef p) { return Data(p).m_reziseOption; }
    public static void ResizeData_m_reziseOption_set(HandleRef p, int v) { Data(p).m_reziseOption = v; }
    public static int ResizeData_m_resizeMode_get(HandleRef p) { return Data(p).m_resizeMode; }
    public static void ResizeData_m_resizeMode_set(HandleRef p, int v) { Data(p).m_resizeMode = v; }
    public static int ResizeData_m_unit_get(HandleRef p) { return Data(p).m_unit; }
    public static void ResizeData_m_unit_set(HandleRef p, int v) { Data(p).m_unit = v; }
    public static IntPtr ResizeData_m_ObjectId_get(HandleRef p) { return Data(p).m_ObjectId; }
    public static void ResizeData_m_ObjectId_set(HandleRef p, HandleRef v) { Data(p).m_ObjectId = v.Handle; }
}
