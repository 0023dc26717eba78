/*
 * Implements the navigator's public operations on the page list held in scrollview's WrapPanel,
 * whose PageHolder children are the pages in order. Pages keep their content as XAML strings. The
 * shown page is the exception: whoever reads it (GetPageCanvasInfo and the exports) serialises the
 * live canvas instead, and saves and most exports flush strokes first. Imports are routed by file
 * extension to per-format importers. Word, Excel and HWP files are first converted into files
 * under the board's Office work folder. Exports rebuild detached canvases from XAML, lay them out
 * at their own size and render them to bitmaps.
 */
using PenTouchCommon;
using PowerInkLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValdeFen
{
    /// <summary>
    /// The IPageNaviPopup members the other pieces lack: the events, page selection, the import
    /// dispatcher and Office conversions, the single-page and all-page exports, and the small
    /// accessors the interface exposes for callers holding only the interface.
    /// </summary>
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        #region events
        /// <summary>
        /// Each accessor attaches to the private backing delegate. Code that raises the event calls
        /// that delegate directly, as setPageNumber does.
        /// </summary>
        public event ImportPptToXpsEventHandler ImportPptToXpsEvent { add { importPptToXpsHandlers += value; } remove { importPptToXpsHandlers -= value; } }
        public event EventIsFirstPage IsFirstPage { add { isFirstPageHandlers += value; } remove { isFirstPageHandlers -= value; } }
        public event EventIsLastPage IsLastPage { add { isLastPageHandlers += value; } remove { isLastPageHandlers -= value; } }
        public event PageCountChangedHandler PageCountChanged { add { pageCountChangedHandlers += value; } remove { pageCountChangedHandlers -= value; } }
        public event EventPageCounterViewer PageCounterViewer { add { pageCounterViewerHandlers += value; } remove { pageCounterViewerHandlers -= value; } }
        public event EventProgress Progressed { add { progressedHandlers += value; } remove { progressedHandlers -= value; } }
        public event removed_tail_ptscreenHangler removed_tail_ptscreen { add { removedTailPtscreenHandlers += value; } remove { removedTailPtscreenHandlers -= value; } }

        /// <summary>
        /// These helpers let callers that hold only IPageNaviPopup subscribe.
        /// </summary>
        public void addPageImporting(PageImportHandler ev) { PageImporting += ev; }
        public void addPageChanged(PageChangedHandler ev) { PageChanged += ev; }
        public void addProgressed(EventProgress ev) { Progressed += ev; }
        /// <summary>
        /// The delegate is called with no null check, so at least one PageChanged handler must be
        /// registered before this is used.
        /// </summary>
        public void InvokePageChanged(PageHolder ph) { pageChangedHandlers(ph); }
        #endregion

        #region pages
        /// <summary>Writes the shown canvas back into the current page (XAML and thumbnail).</summary>
        public void SaveCurPage()
        {
            PowerInkWindow mw = PowerInkWindow.Instance;
            // Does nothing when no page is current.
            if (mw.CurSli == null) return;
            // Strokes are flushed before SaveCanvas reads the canvas, the same order the exports
            // use.
            mw.flushStrokesAll(null, null);
            SaveCanvas(mw.CurSli, mw.canvas);
        }

        /// <summary>Adds a blank page after the current one (the add-page button).</summary>
        private void btnAddPage_Click(object sender, RoutedEventArgs e)
        {
            SaveAndAddNewPage(PowerInkWindow.Instance.CurSli, PowerInkWindow.Instance.canvas);
        }

        /// <summary>
        /// Inserts a copy of dc as a new page at index (clamped into the list), after CurSli, and
        /// returns it unselected.
        /// </summary>
        public PageHolder CopyCanvas(PowerInkCanvas dc, PageHolder CurSli, int index)
        {
            WrapPanel wp = (WrapPanel)scrollview.Content;
            // Clamps index into the list. Example: with 5 pages, 9 becomes 5 (append) and -2
            // becomes 0 (front).
            if (index < 0) index = 0;
            if (index > wp.Children.Count) index = wp.Children.Count;

            PageHolder sli = new PageHolder();
            sli.CreateTime = DateTime.Now;
            sli.Margin = new Thickness(1);
            // The new page holds a XAML snapshot of dc, not the canvas itself.
            sli.XamlCanvas = XamlWriter.Save(dc);
            if (CurSli != null)
            {
                // Carries the IsUnit and IsBottom flags over from the page it follows.
                sli.IsUnit = CurSli.IsUnit;
                sli.IsBottom = CurSli.IsBottom;
            }
            sli.prevPageHolder = CurSli;
            // FindSlide(index) is read before the insert, so the new page links to the holder that
            // it pushes one place back.
            sli.nextPageHolder = FindSlide(index);
            wp.Children.Insert(index, sli);
            // Numbers count from 1, one more than the WrapPanel index.
            sli.PageNumber = index + 1;
            // The thumbnail is made only when ApplyTemplate reports that it built the visual tree.
            if (sli.ApplyTemplate())
            {
                sli.IconPath = MakePageIcon(dc, 400, 300);
            }
            // Without these handlers a click on the new thumbnail would not select the page.
            sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
            sli.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
            NotifyPropertyChanged("PageCount");
            return sli;
        }

        /// <summary>
        /// Thumbnail of an image file: renders the picture into a JPEG of at most w by h, like the
        /// canvas overload, replacing oldIconPath when that was a generated thumbnail.
        /// </summary>
        public string MakePageIcon(string FilePath, double w, double h, string oldIconPath)
        {
            // Only paths containing "thumb", which is how generated names are built below, are
            // deleted. Other image paths are left on disk. IOException from the delete is ignored.
            if (!String.IsNullOrEmpty(oldIconPath) && oldIconPath.IndexOf("thumb") > -1)
            {
                try
                {
                    dictIconFileThumbList.Remove(oldIconPath);
                    File.Delete(oldIconPath);
                }
                catch (IOException) { }
            }

            String tmpImagePath = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
            if (!Directory.Exists(tmpImagePath))
            {
                Directory.CreateDirectory(tmpImagePath);
            }
            // The name joins the board timestamp and the current tick count, so repeated
            // thumbnails in one board get different names.
            String iconFile = tmpImagePath + Utils.SEPA + "thumb" + nowDateTime + CNativeWIN32.TickMillis() + ".jpg";

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            // OnLoad decodes the whole picture at EndInit, so the source file is not kept open
            // afterwards.
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(FilePath, UriKind.RelativeOrAbsolute);
            bi.EndInit();
            // Fits the picture inside w by h without enlarging it. Example: 1600×900 into 400×300
            // gives min(0.25, 0.333) = 0.25, so the thumbnail is 400×225.
            double scale = Math.Min(w / bi.PixelWidth, h / bi.PixelHeight);
            if (scale > 1) scale = 1;
            BitmapSource thumb = new TransformedBitmap(bi, new ScaleTransform(scale, scale));

            JpegBitmapEncoder enc = new JpegBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(thumb));
            using (Stream stm = File.Create(iconFile))
            {
                enc.Save(stm);
            }
            // Registers the new thumbnail, so that a later replacement can remove its entry.
            dictIconFileThumbList[iconFile] = "0_1";
            return iconFile;
        }

        /// <summary>The page at pageIndex (from 0) as a canvas, read from its saved XAML.</summary>
        public PowerInkCanvas GetPageCanvasInfo(int pageIndex)
        {
            PageHolder sli = FindSlide(pageIndex);
            if (sli == null) return null;
            // The shown page is serialised from the live canvas rather than from its stored
            // XamlCanvas. Both branches return a new, detached canvas.
            if (sli == PowerInkWindow.Instance.CurSli)
            {
                return XamlReader.Parse(XamlWriter.Save(PowerInkWindow.Instance.canvas)) as PowerInkCanvas;
            }
            // A page with no saved XAML gives null.
            if (sli.XamlCanvas == null) return null;
            return XamlReader.Parse(sli.XamlCanvas) as PowerInkCanvas;
        }

        /// <summary>Shows page idx (from 0), as a click on its thumbnail does.</summary>
        public void GoPageIndex(int idx)
        {
            selectIndex(idx);
        }

        public void selectIndex(int idx)
        {
            PageHolder sli = FindSlide(idx);
            if (sli != null)
            {
                // Imitates a click, with null event arguments. When FindSlide gives null, nothing
                // happens.
                sli_MouseLeftButtonDown(sli, null);
            }
        }

        public void GotoPage(PageHolder pivotPage)
        {
            // Only a page that is still in the list (getIndex > -1) is shown.
            if (pivotPage != null && getIndex(pivotPage) > -1)
            {
                sli_MouseLeftButtonDown(pivotPage, null);
            }
        }

        /// <summary>Index (from 0) of the selected page; -1 when none.</summary>
        public int getPageIndex()
        {
            return getIndex(m_selectedPageHolder);
        }

        /// <summary>
        /// Sets currentPage to the page's number and tells the host whether it is the first or the
        /// last page.
        /// </summary>
        public void calcCurrentPage(PageHolder mCurSli)
        {
            int idx = getIndex(mCurSli);
            // A page not in the list (index -1) sets the page number to 0.
            setPageNumber(idx + 1);
        }

        public void setPageNumber(int pg_num, bool silently = false)
        {
            currentPage = pg_num;
            if (!silently)
            {
                // Example: with 5 pages, pg_num 5 reports last = true and first = false. With a
                // single page, pg_num 1 reports both as true. With silently set, no events are
                // raised.
                if (isLastPageHandlers != null) isLastPageHandlers(this, pg_num == PageCount);
                if (isFirstPageHandlers != null) isFirstPageHandlers(this, pg_num <= 1);
            }
        }

        /// <summary>Drops every page and its thumbnail cache; the board is then empty.</summary>
        public void removeAllPageList()
        {
            WrapPanel wp = scrollview.Content as WrapPanel;
            if (wp != null)
            {
                wp.Children.Clear();
            }
            // Only the map of thumbnails is cleared. The thumbnail files stay in the work folder.
            dictIconFileThumbList.Clear();
            m_selectedPageHolder = null;
            currentPage = 0;
            NotifyPropertyChanged("PageCount");
        }

        public void initPageTotalCount()
        {
            NotifyPropertyChanged("PageCount");
        }

        public void ReplaceImage(string sPath, int p)
        {
            ImportImageForReplace(sPath, p);
        }

        /// <summary>
        /// After an image import the page is laid out; this resets the zoom view on it once, then
        /// raises PageCount.
        /// </summary>
        private void ImportImageAfterProcess_Timer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            // Stopped at once, so the reset runs once for each time the timer is started.
            timer.Stop();
            ImportImageAfterProcess_Timer = null;
            // ZoomViewCallTime is stamped before zoomViewInit runs.
            PowerInkWindow.Instance.ZoomViewCallTime = CNativeWIN32.TickMillis();
            PowerInkWindow.Instance.zoomViewInit(false);
            NotifyPropertyChanged("PageCount");
        }

        /// <summary>New board: asks to save pages not yet in a file, then starts with one blank page.</summary>
        public void miNewDoc_Click(object sender, RoutedEventArgs e)
        {
            // Answering anything other than Yes discards the pages without saving.
            if (PageCount > 0 && Utils.MessageBoxShowYN((string)Localization.LocalizationManager.LocalizationProvider.GetValue("LastSaveQuestionBDF")) == MessageBoxResult.Yes)
            {
                SaveToFile();
            }
            removeAllPageList();
            PageDocuFile = "";
            // A fresh timestamp gives the new board its own work folder.
            nowDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            PageDocuFileSubFolder = nowDateTime;
            // CurSli is cleared because the page it pointed to was removed with the list.
            PowerInkWindow.Instance.CurSli = null;
            SaveAndAddNewPage(null, PowerInkWindow.Instance.canvas);
        }

        /// <summary>Opens a board file (.bdf) or an IWB file (.iwb, .zip) chosen by the user.</summary>
        public void miOpenDoc_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = PowerInkConfig.DataRootPath;
            dlg.Filter = "Board Data File (*.bdf)|*.bdf|IWB File (*.iwb;*.zip)|*.iwb;*.zip";
            if (dlg.ShowDialog(PowerInkWindow.Instance) == true)
            {
                // Keeps the previous file name before OpenDocuFile replaces the board.
                mCurFileDoc = PageDocuFile;
                OpenDocuFile(dlg.FileName);
            }
        }

        public void ArrangeIfFirst(bool isLeftArrange)
        {
            if (GetShowFirst())
            {
                // Aligns the panel to the chosen side only while the show-first flag is set.
                HorizontalAlignment = isLeftArrange ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }

        public bool GetShowFirst() { return m_ShowFirst; }
        public void SetShowFirst() { m_ShowFirst = true; }

        /// <summary>In the presentation (PT) mode pages follow the slides, so they are not added or deleted here.</summary>
        public void doMode(bool isPTMode)
        {
            btnNewPage.IsEnabled = !isPTMode;
            btnDeletePage.IsEnabled = !isPTMode;
        }
        #endregion

        #region import
        /// <summary>Imports one document, choosing the importer by its extension.</summary>
        public bool ImportDocFile(string docPaths)
        {
            return ImportDocFile(new string[] { docPaths }, true);
        }

        /// <summary>
        /// Imports each document by its extension. With bShowDialogDocSel false no page-range
        /// dialog is shown for PDF files: every page is taken.
        /// </summary>
        public bool ImportDocFile(string[] docPaths, bool bShowDialogDocSel = true)
        {
            bool bDone = false;
            foreach (string docPath in docPaths)
            {
                // Empty paths and missing files are skipped silently.
                if (string.IsNullOrEmpty(docPath) || !File.Exists(docPath)) continue;
                string ext = Path.GetExtension(docPath).ToLower();
                switch (ext)
                {
                    case ".pdf":
                        // Only switches the dialog off. The flag is not cleared here when the
                        // dialog is wanted.
                        if (!bShowDialogDocSel) bSkipPopupForPDF = true;
                        ImportPdf(docPath, false);
                        break;
                    case ".ppt":
                    case ".pptx":
                    case ".pps":
                    case ".ppsx":
                    case ".pptm":
                        ImportPptToXps(docPath);
                        break;
                    case ".doc":
                    case ".docx":
                    case ".rtf":
                        ImportWordPdfToXps(docPath);
                        break;
                    case ".xls":
                    case ".xlsx":
                        ImportExcelToXps(docPath);
                        break;
                    case ".hwp":
                        ImportHwpToXps(docPath);
                        break;
                    case ".xps":
                        ImportXps(docPath);
                        break;
                    case ".bmp":
                    case ".gif":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".tif":
                    case ".tiff":
                        ImportImage(docPath, 0);
                        break;
                    case ".bdf":
                    // .iwb and .zip files go to OpenDocuFile, the same path as board files.
                    case ".iwb":
                    case ".zip":
                        OpenDocuFile(docPath);
                        break;
                    default:
                        // Unknown extensions skip the bDone assignment.
                        continue;
                }
                // Set when at least one file matched a known type, whether or not its import
                // succeeded. Example: ["a.txt", "b.pdf"] returns true.
                bDone = true;
            }
            return bDone;
        }

        string officeFolder()
        {
            // The folder lies under the board's work folder, so each board keeps its converted
            // files apart.
            string path = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder + Utils.SEPA + "Office";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>Converts a Word document to XPS through Word (WordToXps) and returns the XPS path ("" on failure).</summary>
        public string DocToXps(string docPath)
        {
            // DateTime.Now.Ticks keeps output names of separate conversions apart.
            string strPath = officeFolder() + Utils.SEPA + "doc_" + DateTime.Now.Ticks + ".xps";
            try
            {
                WordToXps(docPath, strPath);
            }
            catch (Exception ex)
            {
                office2XpsErrorProcess(ex.Message);
                // An empty path tells callers that the conversion failed.
                strPath = "";
            }
            return strPath;
        }

        /// <summary>Converts an Excel workbook to XPS through Excel and returns the XPS path ("" on failure).</summary>
        public string XlsToXps(string docPath)
        {
            string strPath = officeFolder() + Utils.SEPA + "xls_" + DateTime.Now.Ticks + ".xps";
            // Excel is started outside the try block, so the finally block always has an
            // application to quit, even when opening or exporting fails.
            Excel.Application app = new Excel.Application();
            try
            {
                Excel.Workbook wb = app.Workbooks.Open(docPath);
                wb.ExportAsFixedFormat(Excel.XlFixedFormatType.xlTypeXPS, strPath);
                // Close(false) closes the workbook without saving changes.
                wb.Close(false);
            }
            catch (Exception ex)
            {
                office2XpsErrorProcess(ex.Message);
                strPath = "";
            }
            finally
            {
                app.Quit();
            }
            return strPath;
        }

        /// <summary>Writes the workbook as a PDF through Excel; false when Excel fails.</summary>
        public bool ExportWorkbookToPdf(string workbookPath, string outputPath)
        {
            Excel.Application app = new Excel.Application();
            try
            {
                Excel.Workbook wb = app.Workbooks.Open(workbookPath);
                wb.ExportAsFixedFormat(Excel.XlFixedFormatType.xlTypePDF, outputPath);
                wb.Close(false);
                // Reports success only if Excel actually left the file at outputPath.
                return File.Exists(outputPath);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                app.Quit();
            }
        }

        /// <summary>Excel: converted to XPS, then imported like an XPS file (with its page-range dialog).</summary>
        public void ImportExcelToXps(string docPath)
        {
            string xps = XlsToXps(docPath);
            // An empty or missing result, meaning the conversion failed, imports nothing.
            if (!string.IsNullOrEmpty(xps) && File.Exists(xps))
            {
                ImportXps(xps);
            }
        }

        /// <summary>The PDF's pages rendered to JPEG files, without making pages of them.</summary>
        public string[] PdfToXps(string fileName)
        {
            // Suppresses the page-range dialog, so every page is rendered.
            bSkipPopupForPDF = true;
            return ImportPdf(fileName, true);
        }

        /// <summary>The HWP document's pages printed to JPEG files by the HWP control (HwpToImages), in page order.</summary>
        public string[] HwpToXps(string docPath)
        {
            string dir = officeFolder() + Utils.SEPA + "hwp_" + DateTime.Now.Ticks;
            Directory.CreateDirectory(dir);
            HwpToImages(docPath, dir);
            // Files are ordered by creation time, with name as the tie-breaker, to keep the page
            // order.
            return new DirectoryInfo(dir).GetFiles("*.jpg").OrderBy(f => f.CreationTime).ThenBy(f => f.Name)
                .Select(f => f.FullName).ToArray();
        }
        #endregion

        #region export
        /// <summary>The page's canvas, laid out at its size; the shown page comes from the live canvas.</summary>
        PowerInkCanvas pageCanvasForExport(PageHolder holder)
        {
            // The live canvas is used for the current page, and also for a selected page that has
            // no saved XAML yet.
            string xaml = holder == PowerInkWindow.Instance.CurSli || (holder.XamlCanvas == null && holder.IsSelected)
                ? XamlWriter.Save(PowerInkWindow.Instance.canvas) : holder.XamlCanvas;
            // Callers skip a page that gives null.
            if (xaml == null) return null;
            PowerInkCanvas c = XamlReader.Parse(xaml) as PowerInkCanvas;
            c.ReInitCustomStrokes(false);
            c.Visibility = Visibility.Visible;
            // The parsed canvas is not in any window, so it is measured and arranged at its own
            // Width and Height before it can be rendered.
            Size constraint = new Size(c.Width, c.Height);
            c.Measure(constraint);
            c.Arrange(new Rect(constraint));
            c.UpdateLayout();
            return c;
        }

        static RenderTargetBitmap renderCanvas(PowerInkCanvas c, double zscale)
        {
            // Pixel size and DPI both scale by zscale, so the canvas keeps its layout at a higher
            // resolution. Example: a 1920×1080 canvas at zscale 2 gives 3840×2160 pixels at 192
            // DPI.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)Math.Ceiling(c.Width * zscale), (int)Math.Ceiling(c.Height * zscale),
                96 * zscale, 96 * zscale, PixelFormats.Pbgra32);
            bmp.Render(c);
            return bmp;
        }

        static void saveBitmap(BitmapSource bmp, BitmapEncoder encoder, string filename)
        {
            // JPEG, BMP and GIF have no alpha: the page is put on white first.
            if (!(encoder is PngBitmapEncoder))
            {
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, bmp.Width, bmp.Height));
                    dc.DrawImage(bmp, new Rect(0, 0, bmp.Width, bmp.Height));
                }
                // The flattened bitmap keeps the source's pixel size and DPI.
                RenderTargetBitmap flat = new RenderTargetBitmap(bmp.PixelWidth, bmp.PixelHeight, bmp.DpiX, bmp.DpiY, PixelFormats.Pbgra32);
                flat.Render(dv);
                bmp = flat;
            }
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            string dir = Path.GetDirectoryName(filename);
            // Creates a missing target folder before the file is written.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (Stream stream = File.Create(filename))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>Asks where to save the current page as filter's kind; null when cancelled.</summary>
        string askExportFile(string ext, string filter)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "*." + ext;
            dlg.InitialDirectory = PowerInkConfig.DataRootPath;
            dlg.Filter = filter;
            // The default name is the upper-cased extension plus a timestamp, such as "PNG"
            // followed by 14 digits.
            dlg.FileName = ext.ToUpper() + DateTime.Now.ToString("yyyyMMddHHmmss");
            dlg.AddExtension = true;
            // Returns null when the dialog is cancelled.
            return dlg.ShowDialog(PowerInkWindow.Instance) == true ? dlg.FileName : null;
        }

        void exportCurrentPage(string filename, BitmapEncoder encoder, double zscale)
        {
            // Strokes are flushed first, and a XAML copy is rendered, so the layout in
            // exportCanvas never touches the shown canvas.
            PowerInkWindow.Instance.flushStrokesAll(null, null);
            PowerInkCanvas c = XamlReader.Parse(XamlWriter.Save(PowerInkWindow.Instance.canvas)) as PowerInkCanvas;
            exportCanvas(c, filename, encoder, zscale);
        }

        static void exportCanvas(PowerInkCanvas c, string filename, BitmapEncoder encoder, double zscale)
        {
            // The copy is made visible before rendering, since a hidden element draws nothing.
            c.Visibility = Visibility.Visible;
            Size constraint = new Size(c.Width, c.Height);
            c.Measure(constraint);
            c.Arrange(new Rect(constraint));
            c.UpdateLayout();
            saveBitmap(renderCanvas(c, zscale), encoder, filename);
        }

        public void ExportToBmp()
        {
            string f = askExportFile("bmp", "Bitmap (*.bmp)|*.bmp");
            if (f != null) ExportToBmp(f);
        }

        public string ExportToBmp(string filename)
        {
            exportCurrentPage(filename, new BmpBitmapEncoder(), 1.0);
            return filename;
        }

        public void ExportToGif()
        {
            string f = askExportFile("gif", "GIF (*.gif)|*.gif");
            if (f != null) exportCurrentPage(f, new GifBitmapEncoder(), 1.0);
        }

        public void ExportToJpeg()
        {
            ExportToJpeg(PowerInkWindow.Instance.canvas);
        }

        public void ExportToJpeg(PowerInkCanvas tgt)
        {
            string f = askExportFile("jpg", "JPEG (*.jpg)|*.jpg");
            if (f == null) return;
            // The shown canvas goes through exportCurrentPage, which flushes strokes and copies.
            // Any other canvas is laid out and rendered directly.
            if (tgt == PowerInkWindow.Instance.canvas)
            {
                exportCurrentPage(f, new JpegBitmapEncoder(), 1.0);
            }
            else
            {
                exportCanvas(tgt, f, new JpegBitmapEncoder(), 1.0);
            }
        }

        public void ExportToPng()
        {
            string f = askExportFile("png", "PNG (*.png)|*.png");
            if (f != null) ExportToPng(f);
        }

        public string ExportToPng(string filename, double zscale = 1.0)
        {
            // zscale multiplies the resolution, as in renderCanvas.
            exportCurrentPage(filename, new PngBitmapEncoder(), zscale);
            return filename;
        }

        /// <summary>
        /// Every page as a PNG named by its number from 1, zero-padded to the digits of the page
        /// count (01.png … 12.png), in path (DataRoot\tmp when empty). The PDF exports read these.
        /// </summary>
        public void ExportToJpegAll(string path = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                path = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp";
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            WrapPanel content = scrollview.Content as WrapPanel;
            // Strokes are flushed once, before the loop, so the current page's export includes
            // them.
            PowerInkWindow.Instance.flushStrokesAll(null, null);
            // Padding uses as many zeros as the page count has digits. Example: 12 pages give "00"
            // and the names 01 to 12, while 9 pages give 1 to 9.
            string pad = new string('0', content.Children.Count.ToString().Length);
            foreach (PageHolder holder in content.Children)
            {
                PowerInkCanvas c = pageCanvasForExport(holder);
                if (c == null) continue;
                // The number comes from the page's position in the list, so a skipped page still
                // uses up its number.
                string filename = string.Format("{0}" + Utils.SEPA + "{1:" + pad + "}.png", path, content.Children.IndexOf(holder) + 1);
                saveBitmap(renderCanvas(c, 1.0), new PngBitmapEncoder(), filename);
            }
        }

        /// <summary>The current page as a JPEG in DataRoot\tmp, for attaching to a mail; returns its path.</summary>
        public string ExportToJpegForMail()
        {
            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.FREE_CAPTURE_MODE)
            {
                // In free-capture mode a desktop snapshot is taken first.
                PowerInkWindow.Instance.cmdbSnapshotDesktop_Executed("FC", null);
            }
            // Invariant culture keeps the timestamp in ASCII digits whatever the language.
            string filename = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA
                + "JPG" + DateTime.Now.ToString("yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo) + ".jpg";
            try
            {
                exportCurrentPage(filename, new JpegBitmapEncoder(), 1.0);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user, and an empty path is returned instead of a file.
                Utils.MessageBoxShowError(ex);
                return "";
            }
            return filename;
        }

        /// <summary>All pages in one XPS document, one fixed page each, at the file the user picks.</summary>
        public void ExportToXps()
        {
            string f = askExportFile("xps", "XPS (*.xps)|*.xps");
            if (f == null) return;
            WrapPanel content = scrollview.Content as WrapPanel;
            PowerInkWindow.Instance.flushStrokesAll(null, null);
            FixedDocument doc = new FixedDocument();
            foreach (PageHolder holder in content.Children)
            {
                PowerInkCanvas c = pageCanvasForExport(holder);
                if (c == null) continue;
                // Each page becomes a bitmap placed in a FixedPage of the canvas's size, so the
                // XPS pages are pictures, not vector drawings.
                FixedPage page = new FixedPage();
                page.Width = c.Width;
                page.Height = c.Height;
                Image img = new Image();
                img.Source = renderCanvas(c, 1.0);
                img.Width = c.Width;
                img.Height = c.Height;
                page.Children.Add(img);
                PageContent pc = new PageContent();
                ((IAddChild)pc).AddChild(page);
                doc.Pages.Add(pc);
            }
            // An existing file is removed first, so that the document is written to a fresh
            // package.
            if (File.Exists(f)) File.Delete(f);
            // Disposing the XpsDocument closes the package and finishes the file.
            using (XpsDocument xps = new XpsDocument(f, FileAccess.ReadWrite))
            {
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xps);
                writer.Write(doc);
            }
        }

        #endregion

        #region plain accessors of the interface
        public void DoNotUseTooltip() { ToolTipService.SetIsEnabled(this, false); }
        public string getPageDocuFileSubFolder() { return PageDocuFileSubFolder; }
        public void setVisibility(Visibility vi) { Visibility = vi; }
        public Visibility getVisibility() { return Visibility; }
        public void setOpacity(double d) { Opacity = d; }
        public double getOpacity() { return Opacity; }
        public bool getIsVisible() { return IsVisible; }
        public Size getDesiredSize() { return DesiredSize; }
        public void doUpdateLayout() { UpdateLayout(); }
        public DependencyObject getParent() { return Parent; }
        public UIElement getUIElement() { return this; }
        public double getHeight() { return ActualHeight; }
        public object getScrollviewContent() { return scrollview.Content; }
        public void setBeginAnimation(DependencyProperty dp, DoubleAnimation da, HandoffBehavior hb) { BeginAnimation(dp, da, hb); }
        public void setBeginAnimation(DependencyProperty dp, AnimationTimeline animation) { BeginAnimation(dp, animation); }
        public void setIsSkipBackgroundColorBeforeColor(bool b) { isSkipBackgroundColorBeforeColor = b; }
        public double getPdfZoomScale() { return pdfZoomScale; }
        public void setPdfZoomScale(double d) { pdfZoomScale = d; }
        public bool getOnImportIWB() { return m_OnImportIWB; }
        public ToggleButton getBtnUseVisualBrush() { return btnUseVisualBrush; }
        public void addKeyDown(KeyEventHandler p) { KeyDown += p; }
        /// <summary>
        /// Both axes get the same factor, so the panel keeps its proportions.
        /// </summary>
        public void setScaleXY(double scaleFactor) { PageNaviWindow_Scale.ScaleX = scaleFactor; PageNaviWindow_Scale.ScaleY = scaleFactor; }
        public void addMouseWheel(MouseWheelEventHandler h) { MouseWheel += h; }
        public void addIsVisibleChanged(DependencyPropertyChangedEventHandler ev) { IsVisibleChanged += ev; }
        public void addGotFocus(RoutedEventHandler ev) { GotFocus += ev; }
        public void addScrollviewScrollChanged(ScrollChangedEventHandler ev) { scrollview.ScrollChanged += ev; }
        public bool getIsImportBottom() { return IsImportBottom; }
        public void setIsImportBottom(bool b) { IsImportBottom = b; }
        #endregion
    }
}
