/// <summary>
/// Static entry points to the native side. Each method turns its arguments into native handles and
/// calls the matching P/Invoke function. ResizeCanvas, SendRibbonTabState and SetCanvasEditorData
/// check the pending-exception flag after the call and rethrow it as a managed exception. The other
/// calls return without that check.
/// </summary>
public class GARNONORAliasRibbonInterop {
  /// <summary>
  /// Read once from the native side when the class is first used.
  /// </summary>
  public static readonly int INTEROP_TOKEN = GARNONORAliasRibbonInteropPINVOKE.INTEROP_TOKEN_get();
  public static void ResizeCanvas(ResizeData data) {
    GARNONORAliasRibbonInteropPINVOKE.ResizeCanvas(ResizeData.getCPtr(data));
    if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void SendRibbonTabState(RibbonTabState state) {
    GARNONORAliasRibbonInteropPINVOKE.SendRibbonTabState(RibbonTabState.getCPtr(state));
    if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void SendSelectedObjectID(SWIGTYPE_p_LONG_PTR id) {
    // Called from the DataCenter.id setter after the selection changes.
    GARNONORAliasRibbonInteropPINVOKE.SendSelectedObjectID(SWIGTYPE_p_LONG_PTR.getCPtr(id));
  }

  public static bool IsOnLockedOrForzenLayer(SWIGTYPE_p_LONG_PTR objId) {
    bool ret = GARNONORAliasRibbonInteropPINVOKE.IsOnLockedOrForzenLayer(SWIGTYPE_p_LONG_PTR.getCPtr(objId));
    return ret;
  }

  public static void SendNetWorkAvailable() {
    GARNONORAliasRibbonInteropPINVOKE.SendNetWorkAvailable();
  }

  public static void SetCanvasEditorData(SWIGTYPE_p_LONG_PTR objId, ResizeData data) {
    GARNONORAliasRibbonInteropPINVOKE.SetCanvasEditorData(SWIGTYPE_p_LONG_PTR.getCPtr(objId), ResizeData.getCPtr(data));
    if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
  }

  public static ResizeData GetCanvasEditorData(SWIGTYPE_p_LONG_PTR objId) {
    // The returned ResizeData is created with ownership set, so its wrapper is responsible for the
    // native object it points to.
    ResizeData ret = new ResizeData(GARNONORAliasRibbonInteropPINVOKE.GetCanvasEditorData__SWIG_0(SWIGTYPE_p_LONG_PTR.getCPtr(objId)), true);
    return ret;
  }

  public static ResizeData GetCanvasEditorData(SWIGTYPE_p_int obj) {
    ResizeData ret = new ResizeData(GARNONORAliasRibbonInteropPINVOKE.GetCanvasEditorData__SWIG_1(SWIGTYPE_p_int.getCPtr(obj)), true);
    return ret;
  }

  public static bool IsPaperSpace() {
    bool ret = GARNONORAliasRibbonInteropPINVOKE.IsPaperSpace();
    return ret;
  }
}
