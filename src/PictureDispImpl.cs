using System;
using System.Drawing;
using stdole;

namespace EvlaLio
{
    /// <summary>
    /// Hands an image to the ribbon as an OLE picture. Width and Height are in HIMETRIC units
    /// (hundredths of a millimetre) at 96 pixels an inch, as OLE pictures report them.
    /// </summary>
    internal class PictureDispImpl : IPictureDisp
    {
        private const short PictypeBitmap = 1;
        private readonly Bitmap _bitmap;

        public PictureDispImpl(Image image)
        {
            _bitmap = new Bitmap(image);
        }

        /// <summary>
        /// A new GDI bitmap handle; GDI handles fit in 32 bits.
        /// </summary>
        public int Handle
        {
            get { return (int)_bitmap.GetHbitmap().ToInt64(); }
        }

        public int hPal
        {
            get { return 0; }
            set { }
        }

        public short Type
        {
            get { return PictypeBitmap; }
        }

        public int Width
        {
            get { return _bitmap.Width * 2540 / 96; }
        }

        public int Height
        {
            get { return _bitmap.Height * 2540 / 96; }
        }

        public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
        {
            using (var graphics = Graphics.FromHdc(new IntPtr(hdc)))
            {
                graphics.DrawImage(_bitmap, x, y, cx, cy);
            }
        }
    }
}
