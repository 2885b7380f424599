/*
 * Opaque SWIG wrapper that holds a native pointer as a HandleRef; getCPtr yields a zero handle for
 * a null wrapper.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_LONG_PTR
{
    private HandleRef swigCPtr;

    internal SWIGTYPE_p_LONG_PTR(IntPtr cPtr, bool futureUse)
    {
        swigCPtr = new HandleRef(this, cPtr);
    }

    protected SWIGTYPE_p_LONG_PTR()
    {
        swigCPtr = new HandleRef(null, IntPtr.Zero);
    }

    internal static HandleRef getCPtr(SWIGTYPE_p_LONG_PTR obj)
    {
        if (obj != null)
        {
            return obj.swigCPtr;
        }
        return new HandleRef(null, IntPtr.Zero);
    }
}
