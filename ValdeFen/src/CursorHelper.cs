using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ValdeFen
{
    /// <summary>
    /// The pointer cursor of the settings (cursor type, size and opacity): a red pointer dot drawn at
    /// the chosen size and opacity and made into a cursor. LatestCursor is null while the user cursor
    /// is off (CursorType1, CursorType3), so the normal cursor shows.
    /// </summary>
    public static class CursorHelper
    {
        /// <summary>The pointer's size, 0.1 to 1 of the largest (RegiHelperSrc.PointerCursorSize).</summary>
        public static double Scale = 0.3;
        /// <summary>The pointer's opacity, 0.1 to 1 (RegiHelperSrc.CursorOpacity).</summary>
        public static double Opacity = 1;

        private const int MAX_SIZE = 128;

        public static Cursor LatestCursor { get; private set; }

        /// <summary>Takes the size and opacity from the settings again.</summary>
        public static void doRefresh()
        {
            Scale = RegiHelperSrc.Instance.PointerCursorSize;
            Opacity = RegiHelperSrc.Instance.CursorOpacity;
        }

        /// <summary>Makes LatestCursor anew from the cursor type, Scale and Opacity.</summary>
        public static void InValidate()
        {
            if (!RegiHelperSrc.Instance.IsUserCursorUse)
            {
                LatestCursor = null;
                return;
            }

            int size = Math.Max(8, (int)Math.Round(MAX_SIZE * Math.Min(1, Math.Max(0.1, Scale))));
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                dc.PushOpacity(Math.Min(1, Math.Max(0.1, Opacity)));
                double r = size / 2.0;
                dc.DrawEllipse(new SolidColorBrush(Color.FromArgb(0xC0, 0xFF, 0x00, 0x00)),
                    new Pen(Brushes.DarkRed, Math.Max(1, size / 16.0)), new Point(r, r), r - size / 32.0 - 0.5, r - size / 32.0 - 0.5);
                dc.Pop();
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap(size, size, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            byte[] png;
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                png = ms.ToArray();
            }

            // A .cur file holding one PNG image, the hot spot in its centre.
            MemoryStream cur = new MemoryStream();
            BinaryWriter w = new BinaryWriter(cur);
            w.Write((short)0);
            w.Write((short)2);              // cursor
            w.Write((short)1);              // one image
            w.Write((byte)(size >= 256 ? 0 : size));
            w.Write((byte)(size >= 256 ? 0 : size));
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write((short)(size / 2));     // hot spot x
            w.Write((short)(size / 2));     // hot spot y
            w.Write(png.Length);
            w.Write(6 + 16);
            w.Write(png);
            w.Flush();
            cur.Position = 0;
            LatestCursor = new Cursor(cur);
        }
    }
}
