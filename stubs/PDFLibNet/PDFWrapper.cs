// Stand-in for PDFLibNet (an xpdf-based .NET wrapper that no package registry serves), class
// PDFLibNet.PDFWrapper, with only the members the program calls. It hands the work on to served
// packages: PDFsharp reads the document (page count, page sizes; Docnet.Core when PDFsharp cannot
// parse the file), and Docnet.Core (PDFium) renders pages to JPEG. Where PDFium's native library
// cannot be loaded (it ships for Windows x86/x64, Linux and macOS), ExportJpg reports the failure.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PDFLibNet
{
    public class PDFWrapper : IDisposable
    {
        static readonly object pdfiumLock = new object();

        string path;
        // Page sizes in points (1/72 inch), in page order.
        List<SizeF> pageSizes = new List<SizeF>();

        public PDFWrapper()
        {
            RenderDPI = 72;
            CurrentPage = 1;
        }

        /// <summary>Resolution of the page sizes and of rendering (72 = one pixel per point).</summary>
        public double RenderDPI { get; set; }

        /// <summary>One-based page whose size PageWidth and PageHeight give.</summary>
        public int CurrentPage { get; set; }

        public int PageCount { get { return pageSizes.Count; } }

        public int PageWidth { get { return (int)Math.Round(CurrentSize().Width * RenderDPI / 72.0); } }

        public int PageHeight { get { return (int)Math.Round(CurrentSize().Height * RenderDPI / 72.0); } }

        /// <summary>Exports run to their end before ExportJpg returns.</summary>
        public bool IsJpgBusy { get { return false; } }

        public bool LoadPDF(string fileName)
        {
            path = null;
            pageSizes = new List<SizeF>();
            CurrentPage = 1;
            if (!File.Exists(fileName))
                return false;
            try
            {
                using (PdfDocument doc = PdfReader.Open(fileName, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfPage page in doc.Pages)
                    {
                        // A page turned by 90 or 270 degrees shows its sides swapped.
                        bool turned = page.Rotate % 180 != 0;
                        float w = (float)page.Width.Point, h = (float)page.Height.Point;
                        pageSizes.Add(turned ? new SizeF(h, w) : new SizeF(w, h));
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    lock (pdfiumLock)
                    using (IDocReader doc = DocLib.Instance.GetDocReader(fileName, new PageDimensions(1.0)))
                    {
                        for (int i = 0; i < doc.GetPageCount(); i++)
                            using (IPageReader page = doc.GetPageReader(i))
                                pageSizes.Add(new SizeF(page.GetPageWidth(), page.GetPageHeight()));
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("PDFWrapper.LoadPDF: " + e.Message);
                    return false;
                }
            }
            path = fileName;
            return pageSizes.Count > 0;
        }

        /// <summary>
        /// Renders pages fromPage..toPage (one-based) at renderDPI to JPEG with the given quality
        /// (0-100): one page to fileName, several to fileName with the page number before the
        /// extension. Returns 0 when done, -1 when no document is loaded or a page is out of range,
        /// -2 when rendering (PDFium cannot be loaded) or writing failed.
        /// </summary>
        public int ExportJpg(string fileName, int fromPage, int toPage, double renderDPI, int quality)
        {
            if (path == null || fromPage < 1 || toPage > PageCount || toPage < fromPage)
                return -1;
            try
            {
                for (int page = fromPage; page <= toPage; page++)
                {
                    string output = fromPage == toPage ? fileName
                        : Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + page + Path.GetExtension(fileName));
                    using (Bitmap bmp = RenderPage(page, renderDPI))
                        SaveJpeg(bmp, output, quality);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PDFWrapper.ExportJpg: " + e.Message);
                return -2;
            }
        }

        Bitmap RenderPage(int page, double dpi)
        {
            double scale = dpi / 72.0;
            lock (pdfiumLock)
            using (IDocReader doc = DocLib.Instance.GetDocReader(path, new PageDimensions(scale)))
            using (IPageReader reader = doc.GetPageReader(page - 1))
            {
                int w = reader.GetPageWidth(), h = reader.GetPageHeight();
                byte[] bgra = reader.GetImage(new NaiveTransparencyRemover(255, 255, 255));
                Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < h; y++)
                    Marshal.Copy(bgra, y * w * 4, data.Scan0 + y * data.Stride, w * 4);
                bmp.UnlockBits(data);
                return bmp;
            }
        }

        static void SaveJpeg(Bitmap bmp, string fileName, int quality)
        {
            ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters ps = new EncoderParameters(1))
            {
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality)));
                bmp.Save(fileName, jpeg, ps);
            }
        }

        SizeF CurrentSize()
        {
            if (pageSizes.Count == 0) return SizeF.Empty;
            return pageSizes[Math.Max(0, Math.Min(pageSizes.Count - 1, CurrentPage - 1))];
        }

        public void Dispose()
        {
            path = null;
        }
    }
}
