namespace MyCtrlLib
{
    using System;
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows;
    using System.Drawing;
    using System.Drawing.Imaging;

    public static class BitmapConverter
    {
        // Convert to WinForms Bitmap
        public static Bitmap ToWinFormsBitmap(this BitmapSource bitmapsource)
        {
            // Goes through an in-memory BMP so that GDI+ can decode what the WPF encoder wrote.
            using (var ms = new MemoryStream())
            {
                BitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapsource));
                encoder.Save(ms);

                // A Bitmap built from a stream needs that stream open for as long as it lives.
                // Copying it detaches the result, so the stream can be disposed on return.
                using (var tempBitmap = new Bitmap(ms))
                {
                    return new Bitmap(tempBitmap);
                }
            }
        }
        public static BitmapSource ToWpfBitmap(this Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);

                // Save leaves the position at the end, and the decoder reads from the current
                // position.
                stream.Position = 0;
                BitmapImage result = new BitmapImage();
                result.BeginInit();
                // According to MSDN, "The default OnDemand cache option retains access to the stream until the image is needed."
                // Force the bitmap to load right now so we can dispose the stream.
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = stream;
                result.EndInit();
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                result.Freeze();
                return result;
            }
        }
        /// <summary>
        /// The chosen format decides the round trip, so a lossy format such as JPEG changes the
        /// pixels.
        /// </summary>
        public static BitmapImage ToBitmapImage(this Image image, ImageFormat format)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                stream.Seek(0, SeekOrigin.Begin);

                var dest = new BitmapImage();
                dest.BeginInit();
                // According to MSDN, "The default OnDemand cache option retains access to the stream until the image is needed."
                // Force the bitmap to load right now so we can dispose the stream.
                dest.CacheOption = BitmapCacheOption.OnLoad;
                dest.StreamSource = stream;
                dest.EndInit();
                dest.Freeze();

                return dest;
            }
        }
        /// <summary>
        /// Returns the path on success and null if encoding throws. Errors while opening the file
        /// are not caught and reach the caller.
        /// </summary>
        public static string ToJpegFile(this BitmapSource image, string filepath)
        {
            string result = null;

            using (System.IO.FileStream stream = new System.IO.FileStream(filepath, System.IO.FileMode.Create))
            {
                try 
                { 
                    new JpegBitmapEncoder 
                    { 
                        FlipHorizontal = false, 
                        FlipVertical = false, 
                        QualityLevel = 100, 
                        Frames = { BitmapFrame.Create(image) } 
                    }.Save(stream);
                    result = filepath;
                }
                catch (Exception ex) { }
            }
            return result;
        }
        public static string ToPngFile(this BitmapSource image, string filepath)
        {
            string result = null;

            using (System.IO.FileStream stream = new System.IO.FileStream(filepath, System.IO.FileMode.Create))
            {
                try 
                { 
                    new PngBitmapEncoder 
                    { 
                        Frames = { BitmapFrame.Create(image) } 
                    }.Save(stream);
                    result = filepath;
                }
                catch (Exception ex) { }
            }
            return result;
        }
        /// <summary>
        /// Pixels are copied raw without conversion, so the source must already be 32 bits per
        /// pixel with premultiplied alpha to match this layout.
        /// </summary>
        public static Bitmap GetBitmap(BitmapSource source)
        {
            Bitmap bmp = new Bitmap(
              source.PixelWidth,
              source.PixelHeight,
              System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            BitmapData data = bmp.LockBits(
              new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
              ImageLockMode.WriteOnly,
              System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // An empty rect copies the whole image. The buffer size is Height times Stride, so 50
            // rows of a 100-pixel-wide image take 50 × 400 = 20000 bytes.
            source.CopyPixels(
              Int32Rect.Empty,
              data.Scan0,
              data.Height * data.Stride,
              data.Stride);
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
