/*
 * Declares the OLE picture COM interface so .NET code can read a picture's handle, palette, type
 * and size, draw it, select it into a device context and save it to a stream.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace stdole
{
    /// <summary>
    /// ComImport with this GUID binds the declaration to the existing COM interface, and
    /// TypeIdentifier lets the runtime treat it as the same type as any equivalent declaration with
    /// that GUID. InterfaceIsIUnknown means calls go through the vtable, so members must keep their
    /// declared order.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7BF80980-BF32-101A-8BBB-00AA00300CAB")]
    [TypeIdentifier]
    public interface IPicture
    {
        [DispId(1610678272)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610678273)]
        int hPal { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1610678274)]
        short Type { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610678275)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610678276)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Render has no DispId; as a vtable member it is reached by its position, between Height
        /// and CurDC.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Render([In] int hdc, [In] int x, [In] int y, [In] int cx, [In] int cy, [In] int xSrc, [In] int ySrc, [In] int cxSrc, [In] int cySrc, [In] IntPtr prcWBounds);

        [DispId(1610678279)]
        int CurDC { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectPicture([In] int hdcIn, out int phdcOut, out int phbmpOut);

        [DispId(1610678281)]
        bool KeepOriginalFormat { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void PictureChanged();

        /// <summary>
        /// Takes a raw stream pointer and reports the number of bytes written through pcbSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAsFile([In] IntPtr pstm, [In] bool fSaveMemCopy, out int pcbSize);

        [DispId(1610678285)]
        int Attributes { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetHdc([In] int hdc);
    }
}
