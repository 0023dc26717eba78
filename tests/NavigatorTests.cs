using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using PenTouchCommon;
using Xunit;

namespace ValdeFen.Tests
{
    // The page navigator itself is a WPF control and does not load under Mono; these tests run the
    // parts of its jobs that do: the IWB file's container steps and the navigator's configuration.
    public class NavigatorTests
    {
        static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h5a" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Opening an IWB file: the archive is copied into the data folder's tmp folder, unzipped
        // into its own folder, and content.xml at its root is read; each child of <document> is a page.
        [Fact]
        public void IwbFileIsCopiedUnzippedAndItsPagesRead()
        {
            string root = NewTempDir();
            try
            {
                string iwb = Path.Combine(root, "lesson.iwb");
                using (Package zip = Package.Open(iwb, FileMode.Create))
                using (StreamWriter w = new StreamWriter(zip.CreatePart(new Uri("/content.xml", UriKind.Relative), "text/xml").GetStream()))
                {
                    w.Write("<iwb xmlns:svg=\"http://www.w3.org/2000/svg\"><document>"
                        + "<svg:page id=\"p1\"><svg:rect id=\"r1_BG_\" fill=\"#FFFFFF\"/></svg:page>"
                        + "<svg:page id=\"p2\"/></document></iwb>");
                }
                string zipCopy = Path.Combine(root, "tmp", CNativeWIN32.TickMillis() + ".zip");
                CNativeWIN32.FileCopy_makedir(iwb, zipCopy);
                string dir = Path.Combine(root, "tmp", "iwb" + CNativeWIN32.getYYYYMMDD_HHmmss());
                CNativeWIN32.UnZip(dir, zipCopy);

                XDocument xdoc;
                using (XmlReader xr = XmlReader.Create(Path.Combine(dir, "content.xml"),
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    xdoc = XDocument.Load(xr);
                }
                XElement document = xdoc.Root.Elements().Single(e => e.Name.LocalName == "document");
                Assert.Equal(2, document.Elements().Count());
                Assert.Equal("r1_BG_", (string)document.Elements().First().Elements().First().Attribute("id"));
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

        // The navigator's options are kept under the program's key: the stay-open choice survives
        // a new read, an unreadable value reads as the default, and an empty data folder falls
        // back to the ValdeFen folder in the user's documents.
        [Fact]
        public void NavigatorOptionsPersistAndFallBackToDefaults()
        {
            string saved = PowerInkConfig.RegKey;
            PowerInkConfig.RegKey = @"Software\ValdeFenTests\h5a" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.False(PowerInkConfig.PageExplorerStayOpen);
                PowerInkConfig.PageExplorerStayOpen = true;
                Assert.True(PowerInkConfig.PageExplorerStayOpen);

                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(PowerInkConfig.RegKey))
                {
                    k.SetValue("UseVisualBrushInPageExplorer", "maybe");
                    k.SetValue("DataRootPath", "");
                }
                Assert.False(PowerInkConfig.UseVisualBrushInPageExplorer);
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ValdeFen"),
                    PowerInkConfig.DataRootPath);

                PowerInkConfig.DataRootPath = "/data/boards";
                Assert.Equal("/data/boards", PowerInkConfig.DataRootPath);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(PowerInkConfig.RegKey, false);
                PowerInkConfig.RegKey = saved;
            }
        }
    }
}
