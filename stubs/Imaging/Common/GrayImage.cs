// Stand-in helper shared by the image-processing and viewer stand-ins (ImageProc, AxXRViewerCtrlLib,
// AxFilmComposeCtrlLib): one grey-scale frame with its window level, orientation and inversion, and
// the plain rendering of it into a bitmap. Not part of any outside product.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Stubs.Imaging
{
    /// <summary>
    /// A grey-scale frame of 16-bit pixels. Orientation (Rotation in quarter turns clockwise, then
    /// the flips) and inversion are kept apart from the pixels and applied by Transformed/Render.
    /// </summary>
    internal class GrayImage
    {
        public ushort[] Pixels;
        public int Width;
        public int Height;
        public int Bits = 16;
        public int WindowWidth;
        public int WindowCenter;
        public int Rotation;
        public bool FlipH;
        public bool FlipV;
        public bool Invert;
        public string FileName = string.Empty;
        public string Label = string.Empty;
        /// <summary>Display scale relative to "fit in the cell"; ignored when TrueSize.</summary>
        public double Zoom = 1.0;
        /// <summary>One image pixel per screen pixel.</summary>
        public bool TrueSize;
        public Point Offset;
        private Bitmap m_Shown;

        public GrayImage(ushort[] pixels, int width, int height, int bits)
        {
            Pixels = pixels;
            Width = width;
            Height = height;
            Bits = bits <= 0 ? 16 : bits;
            AutoWindow();
        }

        /// <summary>
        /// Copies width*height 16-bit values from unmanaged memory (the detector's frame).
        /// </summary>
        public static GrayImage FromPointer(IntPtr data, int width, int height, int bits)
        {
            var px = new ushort[width * height];
            var tmp = new short[px.Length];
            Marshal.Copy(data, tmp, 0, tmp.Length);
            Buffer.BlockCopy(tmp, 0, px, 0, px.Length * 2);
            return new GrayImage(px, width, height, bits);
        }

        /// <summary>
        /// Reads a bitmap as grey (mean of R, G, B), 8 bits.
        /// </summary>
        public static GrayImage FromBitmap(Bitmap bmp)
        {
            return new GrayImage(GreyOf(bmp), bmp.Width, bmp.Height, 8);
        }

        /// <summary>
        /// The grey values 0..255 (mean of R, G, B) of a bitmap, row by row.
        /// </summary>
        public static ushort[] GreyOf(Bitmap bmp)
        {
            var px = new ushort[bmp.Width * bmp.Height];
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var row = new byte[data.Stride];
            for (int y = 0; y < bmp.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
                for (int x = 0; x < bmp.Width; x++)
                {
                    px[y * bmp.Width + x] = (ushort)((row[x * 3] + row[x * 3 + 1] + row[x * 3 + 2]) / 3);
                }
            }
            bmp.UnlockBits(data);
            return px;
        }

        public GrayImage Copy()
        {
            var g = (GrayImage)MemberwiseClone();
            g.Pixels = (ushort[])Pixels.Clone();
            g.m_Shown = null;
            return g;
        }

        /// <summary>
        /// Window from the 1st to the 99th percentile of the pixel values.
        /// </summary>
        public void AutoWindow()
        {
            int lo, hi;
            Percentiles(0.01, 0.99, out lo, out hi);
            WindowWidth = Math.Max(1, hi - lo);
            WindowCenter = lo + (hi - lo) / 2;
        }

        public void Percentiles(double pLow, double pHigh, out int lo, out int hi)
        {
            int[] hist = Histogram();
            long total = Pixels.Length;
            long acc = 0;
            lo = 0;
            hi = 0;
            bool loSet = false;
            for (int v = 0; v < hist.Length; v++)
            {
                acc += hist[v];
                if (!loSet && acc >= total * pLow)
                {
                    lo = v;
                    loSet = true;
                }
                if (acc >= total * pHigh)
                {
                    hi = v;
                    break;
                }
            }
        }

        public int[] Histogram()
        {
            var hist = new int[65536];
            foreach (ushort v in Pixels)
            {
                hist[v]++;
            }
            return hist;
        }

        public void RotateQuarter(int quartersClockwise)
        {
            Rotation = (((Rotation + quartersClockwise) % 4) + 4) % 4;
        }

        /// <summary>
        /// The pixels as shown: flips first, then the rotation.
        /// </summary>
        public ushort[] Transformed(out int width, out int height)
        {
            bool swap = Rotation % 2 == 1;
            width = swap ? Height : Width;
            height = swap ? Width : Height;
            var dst = new ushort[Pixels.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int sx, sy;
                    switch (Rotation)
                    {
                        case 1: sx = y; sy = Height - 1 - x; break;
                        case 2: sx = Width - 1 - x; sy = Height - 1 - y; break;
                        case 3: sx = Width - 1 - y; sy = x; break;
                        default: sx = x; sy = y; break;
                    }
                    if (FlipH) sx = Width - 1 - sx;
                    if (FlipV) sy = Height - 1 - sy;
                    dst[y * width + x] = Pixels[sy * Width + sx];
                }
            }
            return dst;
        }

        /// <summary>
        /// Grey level 0..255 of a value under the window (and inversion).
        /// </summary>
        public byte Level(int v)
        {
            double low = WindowCenter - WindowWidth / 2.0;
            double g = (v - low) * 255.0 / Math.Max(1, WindowWidth);
            int b = (int)Math.Max(0, Math.Min(255, g));
            return (byte)(Invert ? 255 - b : b);
        }

        /// <summary>
        /// The rendered frame, kept until Changed is called.
        /// </summary>
        public Bitmap Shown()
        {
            if (m_Shown == null)
            {
                m_Shown = Render();
            }
            return m_Shown;
        }

        /// <summary>
        /// Shows the whole image fitted to the window, unpanned.
        /// </summary>
        public void FitWindow()
        {
            TrueSize = false;
            Zoom = 1;
            Offset = Point.Empty;
        }

        /// <summary>
        /// Drops the kept rendering after the window, orientation or pixels changed.
        /// </summary>
        public void Changed()
        {
            if (m_Shown != null)
            {
                m_Shown.Dispose();
                m_Shown = null;
            }
        }

        /// <summary>
        /// The frame as shown, window level applied, at full size.
        /// </summary>
        public Bitmap Render()
        {
            int w, h;
            ushort[] px = Transformed(out w, out h);
            var lut = new byte[65536];
            for (int v = 0; v < lut.Length; v++)
            {
                lut[v] = Level(v);
            }
            var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            var row = new byte[data.Stride];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    byte g = lut[px[y * w + x]];
                    row[x * 3] = g;
                    row[x * 3 + 1] = g;
                    row[x * 3 + 2] = g;
                }
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, data.Stride);
            }
            bmp.UnlockBits(data);
            return bmp;
        }

        /// <summary>
        /// The screen rectangle of the frame as shown in bounds: centred, fitted and scaled by Zoom,
        /// or one pixel per pixel when TrueSize, moved by Offset.
        /// </summary>
        public Rectangle Placement(Rectangle bounds)
        {
            bool swap = Rotation % 2 == 1;
            int iw = swap ? Height : Width;
            int ih = swap ? Width : Height;
            if (iw <= 0 || ih <= 0)
            {
                return Rectangle.Empty;
            }
            double scale = TrueSize ? 1.0 : Math.Min((double)bounds.Width / iw, (double)bounds.Height / ih) * Zoom;
            int w = (int)(iw * scale);
            int h = (int)(ih * scale);
            return new Rectangle(bounds.X + (bounds.Width - w) / 2 + Offset.X, bounds.Y + (bounds.Height - h) / 2 + Offset.Y, w, h);
        }

        /// <summary>
        /// The screen point of a pixel of the stored frame shown in bounds (the inverse of ToImage).
        /// </summary>
        public Point ToScreen(Rectangle bounds, Point p)
        {
            Rectangle r = Placement(bounds);
            int sx = FlipH ? Width - 1 - p.X : p.X;
            int sy = FlipV ? Height - 1 - p.Y : p.Y;
            int x, y;
            switch (Rotation)
            {
                case 1: x = Height - 1 - sy; y = sx; break;
                case 2: x = Width - 1 - sx; y = Height - 1 - sy; break;
                case 3: x = sy; y = Width - 1 - sx; break;
                default: x = sx; y = sy; break;
            }
            bool swap = Rotation % 2 == 1;
            double w = swap ? Height : Width;
            double h = swap ? Width : Height;
            return new Point(r.X + (int)(x * r.Width / w), r.Y + (int)(y * r.Height / h));
        }

        /// <summary>
        /// The pixel of the stored (untransformed) frame under a screen point, or false when outside.
        /// </summary>
        public bool ToImage(Rectangle bounds, Point p, out Point pixel)
        {
            pixel = Point.Empty;
            Rectangle r = Placement(bounds);
            if (!r.Contains(p))
            {
                return false;
            }
            bool swap = Rotation % 2 == 1;
            int w = swap ? Height : Width;
            int h = swap ? Width : Height;
            int x = (int)((p.X - r.X) * (double)w / r.Width);
            int y = (int)((p.Y - r.Y) * (double)h / r.Height);
            int sx, sy;
            switch (Rotation)
            {
                case 1: sx = y; sy = Height - 1 - x; break;
                case 2: sx = Width - 1 - x; sy = Height - 1 - y; break;
                case 3: sx = Width - 1 - y; sy = x; break;
                default: sx = x; sy = y; break;
            }
            if (FlipH) sx = Width - 1 - sx;
            if (FlipV) sy = Height - 1 - sy;
            pixel = new Point(Math.Max(0, Math.Min(Width - 1, sx)), Math.Max(0, Math.Min(Height - 1, sy)));
            return true;
        }
    }
}
