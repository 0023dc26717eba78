using PenTouchCommon;
using PowerInkLib;
/*
 * Adds pages to the current document from this navigation control. Inserting a page copies the
 * current canvas into a new page holder placed after the current slide. Word and XPS imports first
 * ask for page settings, then open an XpsDocument and set the shared fields that xpsTimer_Tick
 * reads on a 100 ms DispatcherTimer: xpsDoc, docSeq, xpsPageCount, xpsPageIndex, baseName and
 * baseTime. Those fields are only overwritten after xpsTimerIsNullWaitWhile returns true, and
 * xpsTimer_is_null is cleared just before each timer starts. The Word import converts the file
 * through Office into an .xps file in the data folder's Office subfolder, then follows the same
 * path as the direct XPS import.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Printing;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Button = System.Windows.Controls.Button;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;

namespace ValdeFen
{
    /// <summary>
    /// Interaction logic for PageNavi2018.xaml
    /// </summary>
	public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        /// <summary>
        /// Custom accessors keep the handler list in the saveCanvasAfterProcessHandlers field and update it without a lock:
        /// each pass builds a new list from a snapshot and publishes it with
        /// Interlocked.CompareExchange, retrying when another thread changed saveCanvasAfterProcessHandlers in between.
        /// </summary>
        public event PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess
        {
            add
            {
                PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess2;
                PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess3 = this.saveCanvasAfterProcessHandlers;
                do
                {
                    SaveCanvasAfterProcess2 = SaveCanvasAfterProcess3;
                    // Delegate.Combine returns a new delegate and never changes the snapshot, so
                    // anyone reading saveCanvasAfterProcessHandlers sees either the old list or the new one.
                    PageNavi2018.EventSaveCanvasAfterProcess value2 = (PageNavi2018.EventSaveCanvasAfterProcess)Delegate.Combine(SaveCanvasAfterProcess2, value);
                    // CompareExchange returns the value saveCanvasAfterProcessHandlers held; if that differs from the
                    // snapshot, the loop repeats with that fresher value.
                    SaveCanvasAfterProcess3 = Interlocked.CompareExchange<PageNavi2018.EventSaveCanvasAfterProcess>(ref this.saveCanvasAfterProcessHandlers, value2, SaveCanvasAfterProcess2);
                }
                while ((object)SaveCanvasAfterProcess3 != SaveCanvasAfterProcess2);
            }
            remove
            {
                PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess2;
                PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess3 = this.saveCanvasAfterProcessHandlers;
                do
                {
                    SaveCanvasAfterProcess2 = SaveCanvasAfterProcess3;
                    // Delegate.Remove returns the list unchanged when the handler is absent, and
                    // null when it removes the last handler.
                    PageNavi2018.EventSaveCanvasAfterProcess value2 = (PageNavi2018.EventSaveCanvasAfterProcess)Delegate.Remove(SaveCanvasAfterProcess2, value);
                    SaveCanvasAfterProcess3 = Interlocked.CompareExchange<PageNavi2018.EventSaveCanvasAfterProcess>(ref this.saveCanvasAfterProcessHandlers, value2, SaveCanvasAfterProcess2);
                }
                while ((object)SaveCanvasAfterProcess3 != SaveCanvasAfterProcess2);
            }
        }
        /// <summary>
        /// Inserts a copy of the current page directly after it; when no document file is set yet,
        /// it falls back to the plain add-page handler and copies nothing.
        /// </summary>
        private void btnInsertPage_Click(object sender, RoutedEventArgs e)
        {
            // Stays -1 when there is no current slide, in which case the copy block is skipped.
            int nNewPageIndex = -1;
            this.btnNewPage.Opacity = 0;
            this.btnNewPage.Opacity = 1;

            if (!string.IsNullOrEmpty(PageDocuFile))
            {
                // miSave_Click is called with null sender and args, so it must not rely on either.
                miSave_Click(null, null);
            }
            else
            {
                btnAddPage_Click(sender, e);
                return;
            }

            PowerInkWindow pInkWindow = (PowerInkWindow)System.Windows.Application.Current.MainWindow;
            if (pInkWindow.CurSli != null)
            {
                pInkWindow.CurSli.IsSelected = false;
                // Position of the current slide among the WrapPanel children; the copy goes at
                // that index plus one, e.g. a slide at index 2 gives a holder at index 3.
                nNewPageIndex = ((WrapPanel)scrollview.Content).Children.IndexOf(pInkWindow.CurSli);

                // The copy is kept in m_selectedPageHolder and passed to pageChangedHandlers; IsSelected is false
                // while it is made and set back to true afterwards.
                m_selectedPageHolder = CopyCanvas(pInkWindow.canvas, pInkWindow.CurSli, nNewPageIndex + 1);
                pageChangedHandlers(m_selectedPageHolder);

                pInkWindow.CurSli.IsSelected = true;
                pInkWindow.PolygonBrushInit();
                // The live strokes are cleared only after the copy is taken, then the handlers
                // stored in saveCanvasAfterProcessHandlers get the current slide and canvas.
                smartClear(pInkWindow.canvas.Strokes);
                saveCanvasAfterProcessHandlers(pInkWindow.CurSli, pInkWindow.canvas);

                // ContainsKey is checked first because the indexer setter would otherwise add a
                // new entry; only an existing cached value is replaced with an empty string.
                if (pInkWindow.CurSli.IconPath != null && dictIconFileThumbList.ContainsKey(pInkWindow.CurSli.IconPath))
                {
                    dictIconFileThumbList[pInkWindow.CurSli.IconPath] = "";
                }
            }

            // Records the call time before zoomViewInit(false), then raises PageCount for
            // bindings.
            PowerInkWindow.Instance.ZoomViewCallTime = CNativeWIN32.TickMillis();
            PowerInkWindow.Instance.zoomViewInit(false);
            this.NotifyPropertyChanged("PageCount");
        }
        /// <summary>
        /// Wrapper over m_IsCombineDocument; both imports set it to false when useFirstDoc skips
        /// the settings dialog.
        /// </summary>
        public bool IsCombineDocument
        {
            get { return this.m_IsCombineDocument; }
            set { this.m_IsCombineDocument = value; }
        }

        /// <summary>
        /// Converts a Word document to XPS through a Word instance, closes Word, then starts the
        /// page import timer on the converted file.
        /// </summary>
        private void ImportWordPdfToXps(string docPath)
        {
            // When useFirstDoc is false, the user picks page settings in windowOpenDocSel; a false
            // or null result only repaints the canvas and returns without converting.
            if (PenTouchCommon.Cmd.useFirstDoc == false)
            {
                windowOpenDocSel WnOpenDocSel = new windowOpenDocSel(this, 2018);
                windowOpenDocSel.CurrentInstance = WnOpenDocSel;
                Nullable<bool> dres = WnOpenDocSel.ShowDialog();
                if (dres != true)
                {
                    WnOpenDocSel = null;

                    Action actInv = () =>
                    {
                        PowerInkWindow.Instance.canvas.InvalidateVisual();
                    };
                    // Dispatcher.Invoke runs the repaint synchronously on the main window's
                    // dispatcher thread.
                    PowerInkWindow.Instance.Dispatcher.Invoke(actInv, null);
                    return;
                }

                RegiHelperSrc.Instance.isScaleFixMode = false;
                PrintPageSetting(WnOpenDocSel);
                WnOpenDocSel = null;
            }
            else
                this.IsCombineDocument = false;

            Process gifTask = null;
            // playAniGif starts a separate process for the busy animation; the finally block kills
            // it on every exit path.
            gifTask = PowerInkWindow.playAniGif(gifTask);
            try
            {
                string officeSubFolder = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder + Utils.SEPA + "Office";
                if (!Directory.Exists(officeSubFolder))
                {
                    Directory.CreateDirectory(officeSubFolder);
                }

                // The base name is the text between the last separator and the last dot, with any
                // remaining dots removed, e.g. a path ending in my.report.docx gives my.report and
                // then myreport.
                int beginPos = docPath.LastIndexOf('.');
                int seperatePos = docPath.LastIndexOf(Utils.SEPA);
                DateTime time = DateTime.Now;
                baseTime = string.Format("{0}", time.Ticks);
                baseName = docPath.Substring(seperatePos + 1, beginPos - (seperatePos + 1)).Replace(".", "");
                // The output is named doc_<Ticks>.xps, so conversions made at different ticks get
                // different files.
                string strPath = string.Format(@"{0}" + Utils.SEPA + @"{1}_{2}.xps", officeSubFolder, "doc", baseTime);

                WordToXps(docPath, strPath);

                // Proceeds only once xpsTimerIsNullWaitWhile returns true, so the shared fields of
                // an import still in progress are not replaced.
                if (xpsTimerIsNullWaitWhile() == true)
                {
                    xpsFilePath = strPath;
                    // Opened read-only; the XpsDocument stays in xpsDoc for the tick handler and
                    // is not closed here.
                    xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(xpsFilePath, System.IO.FileAccess.Read); docSeq = null;
                    bool isle6forimg = false;
                    // If reading the fixed document sequence fails for any reason, isle6forimg
                    // stays false and the file is imported as one page.
                    try
                    {
                        docSeq = xpsDoc.GetFixedDocumentSequence();
                        isle6forimg = true;
                    }
                    catch (UriFormatException) { }
                    catch (System.Windows.Markup.XamlParseException) { }
                    catch (System.Exception) { }

                    //xps para timer job;
                    beginPos = strPath.LastIndexOf('.');
                    seperatePos = strPath.LastIndexOf(Utils.SEPA);
                    time = DateTime.Now;
                    baseTime = string.Format("{0}", time.Ticks);
                    // baseName is now taken from the converted file, e.g. doc_<Ticks>, and
                    // baseTime gets a new tick count.
                    baseName = strPath.Substring(seperatePos + 1, beginPos - (seperatePos + 1));

                    // In both branches the start index is PartFrom - 2; with a range, PartFrom 3
                    // and PartTo 5 give index 1 and count 5, while the full document sets PartFrom
                    // to 1, giving index -1 and the paginator's page count.
                    if (IsPdfPart == true)
                    {
                        xpsPageCount = PartTo;
                        xpsPageIndex = PartFrom - 2;
                    }
                    else
                    {
                        PartFrom = 1;
                        if (isle6forimg)
                            xpsPageCount = docSeq.DocumentPaginator.PageCount;
                        else
                            xpsPageCount = 1;
                        xpsPageIndex = -1;
                    }

                    // The timer is not stored in a field; xpsTimer_Tick receives it as sender.
                    // PivotSli records the slide that was current when the import started.
                    DispatcherTimer task = new DispatcherTimer();
                    task.Interval = TimeSpan.FromMilliseconds(100);
                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                    xpsTimer_is_null = false;
                    task.Tick += new EventHandler(xpsTimer_Tick);
                    task.Start();
                }
            }
            catch (System.Runtime.InteropServices.COMException excm)
            {
                // COM failures stop the animation early and pass the message to
                // office2XpsErrorProcess; any other exception is dropped without a message.
                if (gifTask != null) gifTask = PowerInkWindow.gifPlay_Program_Kill(gifTask);
                office2XpsErrorProcess(excm.Message);
            }
            catch (System.Exception) { }
            finally
            {
                if (gifTask != null) gifTask = PowerInkWindow.gifPlay_Program_Kill(gifTask);
            }
        }

        /// <summary>
        /// Converts a Word document to XPS at strPath through a Word instance and closes Word.
        /// </summary>
        private void WordToXps(string docPath, string strPath)
        {
            Word._Application oWord = null;
            oWord = new Word.ApplicationClass();		// 워드를 볼볼 수 있게 엑셀이 아닌 워드를 바탕으로 한다
            // Type.Missing passed by ref lets Word use its defaults for the optional COM
            // parameters.
            object missingValue = Type.Missing;
            object fileName = docPath;
            object readOnly = false;

            try
            {
                // Any failure to minimize is ignored so conversion continues.
                oWord.WindowState = Word.WdWindowState.wdWindowStateMinimize;
            }
            catch (System.Exception) { }

            // The source is opened with readOnly false, but it is later closed with
            // SaveChanges false.
            Word.Document oWordDoc = oWord.Documents.Open(ref fileName, ref missingValue, ref readOnly,
                ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);

            if (oWordDoc != null)
            {
                // Exports the whole document to strPath as XPS; a COMException raised here is
                // reported through office2XpsErrorProcess.
                oWordDoc.ExportAsFixedFormat(
                    strPath, // Exported File Name
                    Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatXPS,
                    false, // Open After Export? : no!
                    Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint, // for print. Options : ForOnScreen or ForPrint
                    Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, // Export Range. Options : AllDocument CurrentPage CurrentView FromTo Selection SendToBack 
                    0, 0, // 0, 0 : start from at first to end. 
                    Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent,
                    true, // IncludeDocProps
                    true, // KeepIRM
                    Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks,
                    true, // DocStructureTags
                    true, // BitmapMissingFonts
                    false, // UseISO19005_1 
                    ref missingValue); // FixedFormatExtClassPtr 
                object SaveChanges = false;
                oWordDoc.Close(ref SaveChanges, ref missingValue, ref missingValue);
            }

            object format = false;
            // Quit runs even when Open returned null, with saving turned off.
            oWord.Quit(ref format, ref missingValue, ref missingValue);
        }

        /// <summary>
        /// Hides this control while the Windows Forms file dialog is open and shows it again
        /// afterwards, including after an error, because the catch does not rethrow.
        /// </summary>
        private void btnAddWord_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;

            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.DefaultExt = "*.doc";
            ofd.Filter = "MS DOC File|*.doc;*.docx|All Files (*.*)|*.*";

            try
            {
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ImportWordPdfToXps(ofd.FileName);
                }
            }
            catch (System.Exception xcp)
            {
                Utils.MessageBoxShow("File Open Error : " + xcp.Message);
            }
            this.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Same flow as the Word import without conversion: the chosen .xps file is opened where it
        /// is, and the page import timer is started on it.
        /// </summary>
        public void ImportXps(string docPath)
        {
            if (PenTouchCommon.Cmd.useFirstDoc == false)
            {
                windowOpenDocSel WnOpenDocSel = new windowOpenDocSel(this, 2018);
                windowOpenDocSel.CurrentInstance = WnOpenDocSel;
                Nullable<bool> dres = WnOpenDocSel.ShowDialog();
                if (dres != true)
                {
                    WnOpenDocSel = null;

                    Action actInv = () =>
                    {
                        PowerInkWindow.Instance.canvas.InvalidateVisual();
                    };
                    PowerInkWindow.Instance.Dispatcher.Invoke(actInv, null);
                    
                    return;
                }

                RegiHelperSrc.Instance.isScaleFixMode = false;
                PrintPageSetting(WnOpenDocSel);
                WnOpenDocSel = null;
            }
            else
                this.IsCombineDocument = false;

            Process gifTask = null;
            try
            {
                if (xpsTimerIsNullWaitWhile() == true)
                {
                    xpsFilePath = docPath;
                    xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(docPath, System.IO.FileAccess.Read); docSeq = null;
                    bool isle6forimg = false;
                    try
                    {
                        docSeq = xpsDoc.GetFixedDocumentSequence();
                        isle6forimg = true;
                    }
                    catch (System.Exception) { }

                    //xps para timer job;
                    int beginPos = docPath.LastIndexOf('.');
                    int seperatePos = docPath.LastIndexOf(Utils.SEPA);
                    DateTime time = DateTime.Now;
                    baseTime = string.Format("{0}", time.Ticks);
                    baseName = docPath.Substring(seperatePos + 1, beginPos - (seperatePos + 1));

                    // Dots are removed from the source file's own name, e.g. lesson.v2.xps gives
                    // lessonv2.
                    baseName = baseName.Replace(".", "");

                    if (IsPdfPart == true)
                    {
                        xpsPageCount = PartTo;
                        xpsPageIndex = PartFrom - 2;
                    }
                    else
                    {
                        PartFrom = 1;

                        if (isle6forimg)
                            xpsPageCount = docSeq.DocumentPaginator.PageCount;
                        else
                            xpsPageCount = 1;
                        xpsPageIndex = -1;
                    }

                    DispatcherTimer task = new DispatcherTimer();
                    task.Interval = TimeSpan.FromMilliseconds(100);
                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                    xpsTimer_is_null = false;
                    task.Tick += new EventHandler(xpsTimer_Tick);
                    task.Start();
                    // This return still runs the finally block, so progressedHandlers is called with 100 right
                    // after the timer starts, not when the pages are done.
                    return;
                }
            }
            catch (System.Exception exp) { Utils.MessageBoxShowError(exp); }
            finally
            {
                if (gifTask != null) gifTask = PowerInkWindow.gifPlay_Program_Kill(gifTask);

                // Runs whether the timer started, xpsTimerIsNullWaitWhile returned false, or an
                // error was shown; it is skipped only when the settings dialog is cancelled.
                if (progressedHandlers != null) progressedHandlers(this, 100);
            }
        }

        /// <summary>
        /// Lets the user pick an .xps file and passes it to ImportXps; errors from the dialog or
        /// the import appear in a message box, and the control is visible on return.
        /// </summary>
        private void btnAddXps_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.DefaultExt = "*.xps";
            ofd.Filter = "XPS File|*.xps";
            this.Visibility = Visibility.Visible;

            try
            {
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ImportXps(ofd.FileName);
                }
            }
            catch (System.Exception xcp)
            {
                Utils.MessageBoxShow("File Open Error : " + xcp.Message);
            }
            this.Visibility = Visibility.Visible;
        }
    }
}
