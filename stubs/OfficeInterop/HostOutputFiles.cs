// Shared by the stand-ins for the Microsoft Office automation (PowerPoint, Word, Excel) and the HWP
// control (stubs/OfficeInterop, stubs/HwpCtrl). Those host programs are not on this machine, and
// the stand-ins cannot read a .pptx/.docx/.xlsx/.hwp the way the hosts do. So each "export" writes
// a plain document of the kind asked for (XPS, PDF or JPEG images), one page per page that the
// file's own package names (slides of a .pptx, <Pages> of a .docx, sheets of a .xlsx, the pages
// of a PDF; 1 else), each page saying the document's name and its number, so that the program's
// next step (reading the XPS, PDF or images) runs on a real file.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace Stubs
{
    internal static class HostOutputFiles
    {
        /// <summary>Page count the document's own package names, or a PDF's pages; 1 when it names none.</summary>
        internal static int CountPages(string docPath)
        {
            try
            {
                // Word opens a PDF too (the navigator's PDF button hands it to Word).
                if (string.Equals(Path.GetExtension(docPath), ".pdf", StringComparison.OrdinalIgnoreCase))
                    using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(docPath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                        return Math.Max(1, pdf.PageCount);
                using (ZipArchive zip = ZipFile.OpenRead(docPath))
                {
                    int slides = zip.Entries.Count(e => Regex.IsMatch(e.FullName, @"^ppt/slides/slide\d+\.xml$"));
                    if (slides > 0) return slides;
                    int sheets = zip.Entries.Count(e => Regex.IsMatch(e.FullName, @"^xl/worksheets/sheet\d+\.xml$"));
                    if (sheets > 0) return sheets;
                    ZipArchiveEntry app = zip.GetEntry("docProps/app.xml");
                    if (app != null)
                    {
                        using (StreamReader r = new StreamReader(app.Open()))
                        {
                            Match m = Regex.Match(r.ReadToEnd(), @"<Pages>(\d+)</Pages>");
                            if (m.Success && int.Parse(m.Groups[1].Value) > 0) return int.Parse(m.Groups[1].Value);
                        }
                    }
                }
            }
            catch (Exception) { }   // not a zip package (.ppt, .doc, .hwp …): one page
            return 1;
        }

        static string PageText(string docPath, int page, int count)
        {
            return Path.GetFileName(docPath) + "\n" + page + " / " + count;
        }

        /// <summary>Writes an XPS document of the document's pages (width × height in 1/96 inch).</summary>
        internal static void WriteXps(string xpsPath, string docPath, double width, double height)
        {
            int count = CountPages(docPath);
            RunSta(() =>
            {
                if (File.Exists(xpsPath)) File.Delete(xpsPath);
                FixedDocument doc = new FixedDocument();
                for (int i = 1; i <= count; i++)
                {
                    System.Windows.Documents.FixedPage page = new System.Windows.Documents.FixedPage();
                    page.Width = width;
                    page.Height = height;
                    page.Background = System.Windows.Media.Brushes.White;
                    System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
                    text.Text = PageText(docPath, i, count);
                    text.FontSize = 32;
                    System.Windows.Documents.FixedPage.SetLeft(text, 48);
                    System.Windows.Documents.FixedPage.SetTop(text, 48);
                    page.Children.Add(text);
                    page.Measure(new System.Windows.Size(width, height));
                    page.Arrange(new System.Windows.Rect(0, 0, width, height));
                    PageContent content = new PageContent();
                    ((System.Windows.Markup.IAddChild)content).AddChild(page);
                    doc.Pages.Add(content);
                }
                using (XpsDocument xps = new XpsDocument(xpsPath, FileAccess.ReadWrite))
                {
                    XpsDocument.CreateXpsDocumentWriter(xps).Write(doc);
                }
            });
        }

        /// <summary>Writes a PDF of the document's pages (width × height in points) through PDFsharp.</summary>
        internal static void WritePdf(string pdfPath, string docPath, double width, double height)
        {
            int count = CountPages(docPath);
            string[] images = new string[count];
            try
            {
                PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument();
                pdf.Info.Title = Path.GetFileName(docPath);
                for (int i = 1; i <= count; i++)
                {
                    // The page's words are drawn into an image first: the PDFsharp package (core
                    // build) brings no fonts of its own.
                    images[i - 1] = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                    WritePageImage(images[i - 1], PageText(docPath, i, count), (int)width, (int)height, ImageFormat.Png);
                    PdfSharp.Pdf.PdfPage page = pdf.AddPage();
                    page.Width = PdfSharp.Drawing.XUnit.FromPoint(width);
                    page.Height = PdfSharp.Drawing.XUnit.FromPoint(height);
                    using (PdfSharp.Drawing.XGraphics g = PdfSharp.Drawing.XGraphics.FromPdfPage(page))
                    using (PdfSharp.Drawing.XImage img = PdfSharp.Drawing.XImage.FromFile(images[i - 1]))
                    {
                        g.DrawImage(img, 0, 0, width, height);
                    }
                }
                pdf.Save(pdfPath);
            }
            finally
            {
                foreach (string f in images)
                    if (f != null && File.Exists(f)) File.Delete(f);
            }
        }

        internal static void WritePageImage(string path, string text, int width, int height, ImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    if (text != null)
                    {
                        using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, height / 24f), GraphicsUnit.Pixel))
                            g.DrawString(text, font, Brushes.Black, width / 20f, height / 20f);
                    }
                }
                bmp.Save(path, format);
            }
        }

        static void RunSta(Action work)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                work();
                return;
            }
            Exception error = null;
            Thread t = new Thread(() => { try { work(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw error;
        }
    }
}
