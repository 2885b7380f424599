/*
 * Managed wrapper over a native resize-settings object reached through P/Invoke. Every property
 * get and set forwards to a native accessor with the held handle, so the values live on the native
 * side rather than in this object. A wrapper either owns the native memory (public constructor) or
 * borrows it (internal constructor with cMemoryOwn false), and only owned memory is deleted.
 * Dispose, whether called directly or by the finalizer, deletes at most once, clears the handle
 * and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

public class ResizeData : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable during each native call, so the finalizer cannot delete
  /// the native object while a call is using it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must free the native object; it is cleared before the delete so
  /// that a second Dispose skips the delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal ResizeData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero pointer, which lets CopyFrom pass a null argument on to native
  /// code.
  /// </summary>
  internal static HandleRef getCPtr(ResizeData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~ResizeData() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serializes Dispose calls on one instance, so the ownership check and the delete
    // happen together and only once.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        GARNONORAliasRibbonInteropPINVOKE.delete_ResizeData(swigCPtr);
      }
      // The handle is reset even when the pointer was borrowed, so the wrapper no longer refers to
      // native memory after Dispose.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates a fresh native object and takes ownership, so Dispose or the finalizer will delete it.
  /// </summary>
  public ResizeData() : this(GARNONORAliasRibbonInteropPINVOKE.new_ResizeData(), true) {
  }

  public double m_paperSizeX {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperSizeX_set(swigCPtr, value);
    } 
    get {
      double ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperSizeX_get(swigCPtr);
      return ret;
    } 
  }

  public double m_paperSizeY {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperSizeY_set(swigCPtr, value);
    } 
    get {
      double ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperSizeY_get(swigCPtr);
      return ret;
    } 
  }

  public double m_paperDPI {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperDPI_set(swigCPtr, value);
    } 
    get {
      double ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_paperDPI_get(swigCPtr);
      return ret;
    } 
  }

  public double m_pixelSizeX {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_pixelSizeX_set(swigCPtr, value);
    } 
    get {
      double ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_pixelSizeX_get(swigCPtr);
      return ret;
    } 
  }

  public double m_pixelSizeY {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_pixelSizeY_set(swigCPtr, value);
    } 
    get {
      double ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_pixelSizeY_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isLockAspectRatio {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isLockAspectRatio_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isLockAspectRatio_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isLockCanvasSize {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isLockCanvasSize_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isLockCanvasSize_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isVectorUnderlayOn {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayOn_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayOn_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isVectorUnderlayMerge {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayMerge_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayMerge_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isVectorUnderlayHiddenLineOn {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayHiddenLineOn_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isVectorUnderlayHiddenLineOn_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isPaintUnderlayOn {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isPaintUnderlayOn_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isPaintUnderlayOn_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isPaintUnderlayMerge {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isPaintUnderlayMerge_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isPaintUnderlayMerge_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_isBackgroundlayerTransparence {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isBackgroundlayerTransparence_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_isBackgroundlayerTransparence_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Enum properties cross the boundary as int and are cast back on read; the cast accepts any
  /// integer, including one that matches no named member.
  /// </summary>
  public ResizeOption m_reziseOption {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_reziseOption_set(swigCPtr, (int)value);
    } 
    get {
      ResizeOption ret = (ResizeOption)GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_reziseOption_get(swigCPtr);
      return ret;
    } 
  }

  public ResizeMode m_resizeMode {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_resizeMode_set(swigCPtr, (int)value);
    } 
    get {
      ResizeMode ret = (ResizeMode)GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_resizeMode_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A zero native pointer reads as null; any other pointer gets a new wrapper object on every
  /// read.
  /// </summary>
  public SWIGTYPE_p_LONG_PTR m_ObjectId {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_ObjectId_set(swigCPtr, SWIGTYPE_p_LONG_PTR.getCPtr(value));
    } 
    get {
      IntPtr cPtr = GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_ObjectId_get(swigCPtr);
      SWIGTYPE_p_LONG_PTR ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_LONG_PTR(cPtr, false);
      return ret;
    } 
  }

  public ResizeUnit m_unit {
    set {
      GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_unit_set(swigCPtr, (int)value);
    } 
    get {
      ResizeUnit ret = (ResizeUnit)GARNONORAliasRibbonInteropPINVOKE.ResizeData_m_unit_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// After the native copy, any exception queued by the native side is rethrown here as a managed
  /// exception.
  /// </summary>
  public void CopyFrom(ResizeData other) {
    GARNONORAliasRibbonInteropPINVOKE.ResizeData_CopyFrom(swigCPtr, ResizeData.getCPtr(other));
    if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
  }

}
