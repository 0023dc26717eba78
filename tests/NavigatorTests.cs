using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using PenTouchCommon;
using Xunit;

namespace ValdeFen.Tests
{
    // The page navigator itself is a WPF control and does not load under Mono; these tests run the
    // parts of its jobs that do: the IWB file's container steps and its text.
    public class NavigatorTests
    {
        static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "iwb" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Opening an IWB file: the archive is copied into the data folder's tmp folder (made when
        // missing) and unzipped into its own folder, where the reader then finds content.xml.
        [Fact]
        public void IwbFileIsCopiedAndUnzipped()
        {
            string root = NewTempDir();
            try
            {
                string iwb = Path.Combine(root, "lesson.iwb");
                using (Package zip = Package.Open(iwb, FileMode.Create))
                using (StreamWriter w = new StreamWriter(zip.CreatePart(new Uri("/content.xml", UriKind.Relative), "text/xml").GetStream()))
                {
                    w.Write("<iwb><document><page id=\"p1\"/></document></iwb>");
                }
                string zipCopy = Path.Combine(root, "tmp", "1.zip");
                CNativeWIN32.FileCopy_makedir(iwb, zipCopy);
                string dir = Path.Combine(root, "tmp", "iwb" + CNativeWIN32.getYYYYMMDD_HHmmss());
                CNativeWIN32.UnZip(dir, zipCopy);

                Assert.Equal("<iwb><document><page id=\"p1\"/></document></iwb>", File.ReadAllText(Path.Combine(dir, "content.xml")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // A content.xml with characters XML forbids fails to load; the reader passes its text
        // through sanitizeText into content2.xml, which then loads with the same pages.
        [Fact]
        public void DamagedContentXmlLoadsAfterSanitizing()
        {
            string text = "<iwb><document><page id=\"p1\"><text id=\"t1\">Hello\u0001\u000B World</text></page></document></iwb>";
            Assert.Throws<XmlException>(() => XDocument.Parse(text));

            XDocument xdoc = XDocument.Parse(CNativeWIN32.sanitizeText(text));
            Assert.Equal("Hello World", xdoc.Descendants("text").Single().Value);
        }

        // IWB sizes come in pixels, points or lengths: points are 96/72 of a pixel, and a size
        // that cannot be read falls back to 12.
        [Fact]
        public void IwbFontSizesAreReadInPixels()
        {
            Assert.Equal(24.0, CNativeWIN32.getPixelDouble("24px"), 6);
            Assert.Equal(12.0, CNativeWIN32.getPixelDouble("9pt"), 6);
            Assert.Equal(96.0, CNativeWIN32.getPixelDouble("1in"), 6);
            Assert.Equal(12.0, CNativeWIN32.getPixelDouble("large"), 6);
            Assert.Equal(0.5, CNativeWIN32.parseDouble(" 0.5 ", 1.0), 6);
        }
    }
}
