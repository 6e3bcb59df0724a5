/*
 * Declares the dispatch form of the OLE picture, exposing handle, palette, type, size and Render
 * through IDispatch.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace stdole
{
    /// <summary>
    /// Handle has DispId 0, the dispatch default value, which matches DefaultMember, so late-bound
    /// callers reading the object's value get the handle.
    /// </summary>
    [DefaultMember("Handle")]
    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [TypeIdentifier]
    public interface IPictureDisp
    {
        [DispId(0)]
        int Handle { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        int hPal { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        short Type { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        int Width { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        int Height { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// With PreserveSig on a void method, the HRESULT that Render returns is dropped rather
        /// than raised as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds);
    }
}
