/// <summary>
/// Managed wrapper around a native ribbon tab state that holds a tab id and an active flag, and is
/// passed to SendRibbonTabState. Both properties read and write the native object directly.
/// </summary>
public class RibbonTabState : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object, which the public constructor sets.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal RibbonTabState(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }
  
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(RibbonTabState obj) {
    // A null wrapper maps to a zero handle.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
  
  ~RibbonTabState() {
    Dispose();
  }
  
  public virtual void Dispose() {
    lock(this) {
      // The native object is deleted at most once, because the owner flag is cleared first and the
      // lock keeps two Dispose calls from both deleting it.
      if(swigCPtr.Handle != global::System.IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        GARNONORAliasRibbonInteropPINVOKE.delete_RibbonTabState(swigCPtr);
      }
      // The handle is zeroed even for non-owners, so later property calls pass a zero handle.
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      global::System.GC.SuppressFinalize(this);
    }
  }
  
  public RibbonTabState() : this(GARNONORAliasRibbonInteropPINVOKE.new_RibbonTabState(), true) {
  }
  
  public string strTabId {
    set {
      GARNONORAliasRibbonInteropPINVOKE.RibbonTabState_strTabId_set(swigCPtr, value);
      if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = GARNONORAliasRibbonInteropPINVOKE.RibbonTabState_strTabId_get(swigCPtr);
      if (GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Pending) throw GARNONORAliasRibbonInteropPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool bActived {
    set {
      GARNONORAliasRibbonInteropPINVOKE.RibbonTabState_bActived_set(swigCPtr, value);
    } 
    get {
      bool ret = GARNONORAliasRibbonInteropPINVOKE.RibbonTabState_bActived_get(swigCPtr);
      return ret;
    } 
  }

}
