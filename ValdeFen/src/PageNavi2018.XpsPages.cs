/*
 * Converts the pages of the loaded document sequence (docSeq) into JPEG files, one page per
 * DispatcherTimer tick, and adds each page to the navigator. The page goes in one of two ways: as
 * its own PageHolder in the WrapPanel inside scrollview, or stacked into the main window's single
 * canvas when IsCombineDocument is set. Each tick stops the timer first and restarts it only after
 * the page is done, so ticks never overlap. Shared fields carry the state between ticks:
 * xpsPageIndex, xpsPageCount, PartFrom/PartTo, PowerInkWindow.Instance.PivotSli and
 * m_selectedPageHolder. The same partial class also saves the page list as XAML, clamps the panel
 * while it is dragged, imports a PDF through a file dialog, and pauses hidetimer and the touch
 * driver while the pointer is over the popup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.IO;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;

using PenTouchCommon;
using MyCtrlLib;
using PowerInkLib;
using LGMultiTouchController;
using PDFLibNet;
using System.Windows.Media.Imaging;



using System.Runtime.InteropServices;


namespace ValdeFen
{
    /// <summary>
    /// PageNavi.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        /// <summary>
        /// Each call handles the page after xpsPageIndex, so the field must hold one less than the
        /// first page to convert when the timer starts. Returning without calling Start ends the
        /// run: that happens on the finish path, when docSeq is null, and after an exception.
        /// </summary>
        void xpsTimer_Tick(object sender, EventArgs e)
        {
            // The timer comes from sender rather than a field, so setting object_timer to null
            // later only clears this local reference.
            DispatcherTimer object_timer = (DispatcherTimer)sender;
            try
            {
                // Stopping here keeps a slow render, a message box or a nested dispatcher call
                // from letting the next tick start on top of this one.
                object_timer.Stop();

                try
                {
                    // Advances to the page this tick converts. For example, with PartFrom 3 the
                    // index is expected to start at 1, so the first tick converts index 2.
                    xpsPageIndex = xpsPageIndex + 1;
                    // Finish path: the index has gone past the last page, so the run is torn down
                    // and the timer is not restarted.
                    if (xpsPageIndex >= xpsPageCount)
                    {
                        object_timer.Stop();
                        object_timer = null;
                        xpsTimer_is_null = true;

                        scrollview.IsEnabled = true;
                        // pageImportingHandlers(false) undoes the pageImportingHandlers(true) made when the first page of the range was
                        // reached.
                        pageImportingHandlers(false);
                        if (m_gifPlay_Program != null)
                        {
                            m_gifPlay_Program = PowerInkWindow.gifPlay_Program_Kill(m_gifPlay_Program);
                        }
                        if (progressedHandlers != null)
                        {
                            // Reports 100 percent, since per-page reports stop short of it: the
                            // last page reports 100*(count-1)/count.
                            progressedHandlers(this, 100);
                        }

                        // The document is closed and released here, so every page must already
                        // be converted at this point. The field is cleared first, so the catch
                        // below never closes it a second time.
                        System.Windows.Xps.Packaging.XpsDocument doneDoc = xpsDoc;
                        xpsDoc = null;
                        doneDoc.Close();

                        GC.Collect();
                        // Only separate-page imports jump to a page. pageHolderStart holds the
                        // first PageHolder made by the ImportImageNoMove2/UnitDocBGProcessByPage
                        // branch, and it is cleared whenever a page takes the other route.
                        if (!IsCombineDocument)
                        {
                            if (pageHolderStart != null)
                            {
                                sli_MouseLeftButtonDown(pageHolderStart, null);
                            }
                        }
                        // Records the call time before zoomViewInit(false) runs on the dispatcher,
                        // so the zoom view is reset once all pages are in.
                        Action actionZoomViewInit = delegate()
                        {
                            PowerInkWindow.Instance.ZoomViewCallTime = CNativeWIN32.TickMillis();
                            PowerInkWindow.Instance.zoomViewInit(false);
                        };
                        Dispatcher.Invoke(actionZoomViewInit);
                        PowerInkWindow.Instance.DocTransCompleteFirst();

                        if (CNativeWIN32.isWindows8)
                        {
                            CPPTMake.POWERPNTkill(true);
                        }

                        // Setting the saved page to -1 comes before
                        // doCombineDocumetVisibleAutoInvoke is called, so that call runs with no
                        // saved page.
                        PowerInkWindow.Instance.doCombineDocumetVisibleAutoInvokeSavedPage = -1;
                        PowerInkWindow.Instance.doCombineDocumetVisibleAutoInvoke();
                        // Leaves without Start, so no further ticks run for this document.
                        return;
                    }

                    // First page of the requested range: the interval drops to 1 ms so the
                    // remaining pages follow at once, and the page list is disabled and the screen
                    // navigator hidden for the rest of the run.
                    if (xpsPageIndex == PartFrom - 1)
                    {
                        object_timer.Interval = TimeSpan.FromMilliseconds(1.0);
                        scrollview.IsEnabled = false;
                        pageImportingHandlers(true);

                        ExpandToRight();
                        Action action = delegate()
                        {
                            PowerInkWindow.Instance.ScreenNaviPopup.Visibility = Visibility.Hidden;
                        };
                        Dispatcher.Invoke(action);
                    }


                    // Create the route to a folder where the Xps images will be created.
                    string path = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder + Utils.SEPA + "Xps";
                    // Verify that the folder exists and, if not, create it.
                    if (!Directory.Exists(path))
                    {
                        // Output goes under DataRootPath, then PageDocuFileSubFolder, then Xps.
                        // The folder is created on first use.
                        Directory.CreateDirectory(path);
                    }
                    int intPageNo = xpsPageIndex;
                    // Renders at three times the 96 dpi resolution for separate pages and twice
                    // for combined canvases, where every page lands in one large canvas.
                    int nDpiFactor = 3;
                    if (IsCombineDocument)
                    {
                        nDpiFactor = 2;
                    }

                    // With no document the tick returns with the timer already stopped, so
                    // conversion ends here and the next import may start; the finally block still
                    // raises PageCount.
                    if (docSeq == null)
                    {
                        xpsTimer_is_null = true;
                        return;
                    }
                    int nWidth = 0, nHeight = 0;

                    string strWidth = docSeq.DocumentPaginator.GetPage(intPageNo).Size.Width.ToString();
                    double dbWidth = 0;
                    if (!int.TryParse(strWidth, out nWidth)) // 6001.09344482422
                    {
                        try
                        {
                            dbWidth = Utils.ToDouble(strWidth, 0);
                            strWidth = Convert.ToInt32(dbWidth).ToString();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // After the size has been checked as text, nWidth and nHeight are recomputed
                    // by casting the real size, which truncates. A width of 6001.09 becomes 6001
                    // even though the text check rounded it.
                    if (int.TryParse(strWidth, out nWidth))
                    {
                        nWidth = (int)docSeq.DocumentPaginator.GetPage(intPageNo).Size.Width;
                        nHeight = (int)docSeq.DocumentPaginator.GetPage(intPageNo).Size.Height;
                        // Pixel size and dpi grow by the same factor, so the page keeps its size
                        // in device-independent units but gets more pixels. An 800x600 page with
                        // factor 3 becomes a 2400x1800 bitmap at 288 dpi.
                        RenderTargetBitmap bmp = new RenderTargetBitmap(nWidth * nDpiFactor, nHeight * nDpiFactor, 96 * nDpiFactor, 96 * nDpiFactor, PixelFormats.Default);
                        // The format puts "xps_" followed by another underscore, then baseTime and
                        // the zero-based page index, so pages of the same run never share a file
                        // name.
                        string filename = String.Format("{0}" + Utils.SEPA + "{1}_{2}_{3}.jpg", path, "xps_", baseTime, intPageNo);
                        bmp.Render(docSeq.DocumentPaginator.GetPage(intPageNo).Visual);

                        JpegBitmapEncoder encoderJpg = new JpegBitmapEncoder();
                        encoderJpg.Frames.Add(BitmapFrame.Create(bmp));
                        // FileMode.Create overwrites a file left from an earlier run that has the
                        // same baseTime and index.
                        FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                        try
                        {
                            encoderJpg.Save(fs);
                        }
                        finally
                        {
                            fs.Close();
                        }
                        fs.Dispose();
                        fs = null;

                        if (progressedHandlers != null)
                        {
                            // Progress before this page counts as done. For example, index 4 of 10
                            // reports 40.
                            progressedHandlers(this, ((double)100 * (double)xpsPageIndex / (double)xpsPageCount));
                        }
                        // These compare the screen's aspect ratio with the page's. dbRatio is
                        // their relative difference. With a 1920x1080 screen (1.778) and a 600x800
                        // page (0.75), it is about 0.58.
                        double dbnWndRatio = m_FullScreenSize.Width / m_FullScreenSize.Height;
                        double dbnDocRatio = (double)nWidth / (double)nHeight;
                        double dbnRatioComp = m_FullScreenSize.Width * 0.8;
                        double dbRatio = Math.Abs((dbnWndRatio - dbnDocRatio) / dbnWndRatio);

                        if (!IsCombineDocument)
                        {
                            // For separate pages, one of three conditions sends the page through
                            // the image-import helpers instead of a fitted canvas. The first is
                            // UnitFitPage being off. The second is a landscape page on a screen no
                            // wider than 1.78:1, which includes 16:9. The third is a page whose
                            // aspect differs from the screen's by more than half and that is
                            // narrower than 80 percent of the screen width; the 600x800 page on a
                            // 1920-wide screen qualifies, since 600 < 1536.
                            if (windowOpenDocSel.UnitFitPage == false
                                || ((nWidth > nHeight) && (m_FullScreenSize.Width / m_FullScreenSize.Height <= 1.78))
                                || (0.5 < dbRatio && nWidth < dbnRatioComp)
                                )
                            {
                                PageHolder sli;
                                if (windowOpenDocSel.UnitFitPage == false)
                                {
                                    // This is the scale that makes the page fill 90 percent of the
                                    // screen width, multiplied by pdfZoomScale. A 1920-wide
                                    // screen, an 800-wide page and a zoom of 1 give 2.16.
                                    double dbRatioWidth = ((m_FullScreenSize.Width / nWidth)) * 0.9 * pdfZoomScale;
                                    sli = ImportImageNoMove2(filename, dbRatioWidth);
                                }
                                else
                                {
                                    // With UnitFitPage on, an Image tagged as CT_IMAGE with the
                                    // file's full path is built and handed to
                                    // UnitDocBGProcessByPage together with an empty
                                    // TransformGroup.
                                    System.IO.FileInfo file = new System.IO.FileInfo(filename);
                                    BitmapImage imgNail = new BitmapImage(new Uri(file.FullName));
                                    Image imgTmp = new Image();
                                    imgTmp.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.CT_IMAGE, imgTmp, file.FullName);
                                    Panel.SetZIndex(imgTmp, 0);
                                    imgTmp.Source = imgNail;
                                    TransformGroup trnTmp = new TransformGroup();
                                    sli = UnitDocBGProcessByPage(file, imgNail, imgTmp, trnTmp);
                                }
                                // Remembers the first page of the range so the finish path can
                                // select it.
                                if (xpsPageIndex == PartFrom - 1)
                                {
                                    pageHolderStart = sli;
                                }

                                // On the last page, isLastPageHandlers is told whether the current page is the
                                // final one. The same check appears after the main branch because
                                // this path returns early.
                                if (xpsPageIndex == xpsPageCount - 1)
                                {
                                    if (PageCount > 0)
                                    {
                                        isLastPageHandlers(this, Convert.ToInt32(GetValue(currentPageProperty).ToString()) == PageCount);
                                    }
                                }
                                // This path does not reach the cleanup below; it restarts the
                                // timer and returns straight away.
                                object_timer.Start();
                                return;
                            }
                        }

                        // Clearing this means a run that uses the canvas route never re-selects a
                        // page when it finishes.
                        pageHolderStart = null;
                        BitmapImage img = new BitmapImage(new Uri(filename));
                        Image imgnail = new Image();
                        imgnail.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.CT_IMAGE, imgnail, filename);
                        Panel.SetZIndex(imgnail, 0);
                        imgnail.Source = img;

                        TransformGroup trn = new TransformGroup();
                        PowerInkWindow therootwindow = (PowerInkWindow)(Application.Current.MainWindow);

                        // Combined import: all pages go into one canvas. The first page of the
                        // range creates a holder entry, and later pages are laid out in the main
                        // window's canvas.
                        if (IsCombineDocument)
                        {
                            // The order of the transforms matters: the code below reaches the
                            // translation as Children[2].
                            trn.Children.Add(new RotateTransform(0));
                            trn.Children.Add(new ScaleTransform(1, 1));
                            trn.Children.Add(new TranslateTransform(0, 0));
                            trn.Children.Add(new MatrixTransform());
                            imgnail.RenderTransform = trn;
                            imgnail.RenderTransformOrigin = new Point(0.5, 0.5);
                            imgnail.IsHitTestVisible = false;

                            imgnail.Width = PowerInkWindow.SWidth();
                            imgnail.Height = PowerInkWindow.SHeight();
                            imgnail.Visibility = Visibility.Collapsed;

                            // The first page gets its own screen-sized canvas and PageHolder, is
                            // inserted after the pivot and becomes the selected page. pageChangedHandlers is passed
                            // the holder before IsSelected is set.
                            if (xpsPageIndex == PartFrom - 1)
                            {
                                PowerInkCanvas canvas = new PowerInkCanvas();
                                canvas.Width = PowerInkWindow.SWidth();
                                canvas.Height = PowerInkWindow.SHeight();

                                if (IsBackgroundOpacity)
                                {
                                    SolidColorBrush scb = new SolidColorBrush();
                                    scb.Opacity = 0;
                                    canvas.Background = scb;
                                }
                                else
                                {
                                    canvas.Background = Brushes.White;
                                }

                                canvas.Children.Add(imgnail);


                                // The canvas is stored only as serialized XAML (XamlCanvas), so
                                // later changes to the canvas object do not reach the holder.
                                PageHolder sli = new PageHolder();

                                sli.CreateTime = DateTime.Now;
                                sli.Margin = new Thickness(1, 1, 1, 1);
                                sli.XamlCanvas = XamlWriter.Save(canvas);
                                sli.IconPath = MakePageIcon(filename, 400, 225, sli.IconPath);
                                sli.strImgPath = filename;
                                sli.ImgHeight = img.Height;
                                sli.ImgWidth = img.Width;
                                sli.IsUnit = false;

                                if (IsImportBottom)
                                {
                                    sli.IsBottom = true;
                                }
                                else
                                {
                                    sli.IsBottom = false;
                                }

                                // The new holder goes straight after PivotSli when the pivot's
                                // index is valid; otherwise it is appended. Because it then
                                // becomes the pivot, successive pages stay in order: with the
                                // pivot at index 2 the pages land at 3, 4, 5.
                                WrapPanel stackPanel = (WrapPanel)scrollview.Content;
                                if (PowerInkWindow.Instance.PivotSli != null)
                                {
                                    int iPivot = getIndex(PowerInkWindow.Instance.PivotSli);
                                    if (iPivot > -1 && iPivot < stackPanel.Children.Count)
                                    {
                                        stackPanel.Children.Insert(iPivot + 1, sli);
                                    }
                                    else
                                    {
                                        stackPanel.Children.Add(sli);
                                    }
                                }
                                else
                                {
                                    stackPanel.Children.Add(sli);
                                }

                                PowerInkWindow.Instance.PivotSli = sli;
                                sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                                sli.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);

                                // The previously selected holder is deselected first, so only one
                                // holder is ever marked selected by this path.
                                if (m_selectedPageHolder != null)
                                {
                                    //이전 타겟 무력화 - 이후 사용되지 않음.
                                    m_selectedPageHolder.IsSelected = false;
                                }
                                m_selectedPageHolder = sli;

                                pageChangedHandlers(m_selectedPageHolder);
                                m_selectedPageHolder.IsSelected = true;

                                // The first page is complete with its own holder, so the timer
                                // restarts and the layout code below is skipped for it.
                                object_timer.Start();
                                return;
                            }
                            else
                            {
                                if (m_selectedPageHolder != null)
                                {
                                    try
                                    {
                                        // Parses the selected holder's saved XAML only to check
                                        // it. On failure the error is shown and the timer
                                        // restarts, so that page is skipped and the next one is
                                        // tried.
                                        XamlReader.Parse(m_selectedPageHolder.XamlCanvas);
                                    }
                                    catch (Exception ex)
                                    {
                                        Utils.MessageBoxShowError(ex);
                                        object_timer.Start();
                                        return;
                                    }
                                }
                                // canvas 수정!
                                if (IsImportBottom == true)
                                {
                                    // With IsImportBottom, pages stack downward one screen height
                                    // apart; otherwise they run rightward one screen width apart,
                                    // offset 10 units from the top and left. With IsPdfPart the
                                    // canvas is sized for the whole range at once; otherwise it
                                    // grows by one screen per page as the index rises.
                                    if (IsPdfPart)
                                    {
                                        // The canvas and inkPresenter are kept the same size, so
                                        // ink can cover the whole stacked area.
                                        therootwindow.canvas.Height = PowerInkWindow.SHeight() * (PartTo - PartFrom + 1);
                                        therootwindow.canvas.Width = PowerInkWindow.SWidth();
                                        therootwindow.inkPresenter.Height = PowerInkWindow.SHeight() * (PartTo - PartFrom + 1);
                                        therootwindow.inkPresenter.Width = PowerInkWindow.SWidth();

                                        // Inserting at index 0 puts the page image beneath
                                        // existing children such as ink. The Y offset counts pages
                                        // from the start of the range: with PartFrom 3 and index
                                        // 4, the image sits two screen heights down.
                                        therootwindow.canvas.Children.Insert(0, imgnail);
                                        ((TranslateTransform)(trn.Children[2])).X = 0;
                                        ((TranslateTransform)(trn.Children[2])).Y = 0 + PowerInkWindow.SHeight() * (xpsPageIndex - PartFrom + 1);
                                    }
                                    else
                                    {
                                        // Without a part range, the height covers pages 0 through
                                        // the current index. At index 4 that is five screen
                                        // heights, and the image is offset by four.
                                        therootwindow.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                        therootwindow.canvas.Width = PowerInkWindow.SWidth();
                                        therootwindow.inkPresenter.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                        therootwindow.inkPresenter.Width = PowerInkWindow.SWidth();

                                        therootwindow.canvas.Children.Insert(0, imgnail);
                                        ((TranslateTransform)(trn.Children[2])).X = 0;
                                        ((TranslateTransform)(trn.Children[2])).Y = 0 + PowerInkWindow.SHeight() * (xpsPageIndex);
                                    }

                                }
                                else
                                {
                                    if (IsPdfPart)
                                    {
                                        // Horizontal layout for a part range: the width covers
                                        // PartTo - PartFrom + 1 screens.
                                        therootwindow.canvas.Height = PowerInkWindow.SHeight();
                                        therootwindow.canvas.Width = PowerInkWindow.SWidth() * (PartTo - PartFrom + 1);
                                        therootwindow.inkPresenter.Height = PowerInkWindow.SHeight();
                                        therootwindow.inkPresenter.Width = PowerInkWindow.SWidth() * (PartTo - PartFrom + 1);

                                        // The X offset is 10 plus one screen width per page after
                                        // the first of the range, and Y stays at 10.
                                        therootwindow.canvas.Children.Insert(0, imgnail);
                                        ((TranslateTransform)(trn.Children[2])).X = 1e1 + PowerInkWindow.SWidth() * (xpsPageIndex - PartFrom + 1);
                                        ((TranslateTransform)(trn.Children[2])).Y = 1e1;
                                    }
                                    else
                                    {
                                        // Horizontal layout without a part range: the width grows
                                        // to index + 1 screens, and the image is offset by index
                                        // widths plus 10.
                                        therootwindow.canvas.Height = PowerInkWindow.SHeight();
                                        therootwindow.canvas.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                        therootwindow.inkPresenter.Height = PowerInkWindow.SHeight();
                                        therootwindow.inkPresenter.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);

                                        therootwindow.canvas.Children.Insert(0, imgnail);
                                        ((TranslateTransform)(trn.Children[2])).X = 1e1 + PowerInkWindow.SWidth() * (xpsPageIndex);
                                        ((TranslateTransform)(trn.Children[2])).Y = 1e1;
                                    }
                                }
                                // After the last page, the whole main canvas is serialized into
                                // the current page holder (CurSli), so all stacked images are
                                // saved as one page.
                                if (xpsPageIndex == (xpsPageCount - 1))
                                {
                                    therootwindow.CurSli.CreateTime = DateTime.Now;
                                    therootwindow.CurSli.Margin = new Thickness(1, 1, 1, 1);
                                    // This save has to come after every image has been inserted
                                    // and sized, which is why it waits for the last index.
                                    therootwindow.CurSli.XamlCanvas = XamlWriter.Save(therootwindow.canvas);
                                    string filenameload = RegiHelperSrc.Instance.AppRootPath;

                                    string mfilenameload;

                                    // The holder's image and icon come from height.png or
                                    // width.png in the application root, not from a rendered page,
                                    // so they depend on the stacking direction.
                                    if (IsImportBottom == true)
                                    {
                                        therootwindow.CurSli.IsBottom = true;
                                        mfilenameload = filenameload + Utils.SEPA + "height.png";
                                    }
                                    else
                                    {
                                        therootwindow.CurSli.IsBottom = false;
                                        mfilenameload = filenameload + Utils.SEPA + "width.png";
                                    }
                                    therootwindow.CurSli.strImgPath = mfilenameload;

                                    therootwindow.CurSli.IconPath = MakePageIcon(mfilenameload, 400, 225, therootwindow.CurSli.IconPath);

                                    // The recorded image size is the full canvas, for example five
                                    // screen heights for five vertically stacked pages.
                                    therootwindow.CurSli.ImgHeight = therootwindow.canvas.Height;
                                    therootwindow.CurSli.ImgWidth = therootwindow.canvas.Width;

                                    if (IsCombineDocument)
                                    {
                                        Action action = delegate()
                                        {
                                            PowerInkWindow.Instance.ShowHideScreenNaviAuto(false);
                                        };
                                        Dispatcher.Invoke(action);
                                    }
                                }
                                img = null;
                                trn = null;
                                imgnail = null;
                            }
                        }
                        else
                        {
                            // Separate pages: each page gets its own screen-sized canvas with the
                            // image at its top-left corner and no translation.
                            trn.Children.Add(new RotateTransform(0));
                            trn.Children.Add(new ScaleTransform(1, 1));
                            trn.Children.Add(new TranslateTransform(0, 0));
                            trn.Children.Add(new MatrixTransform());
                            imgnail.RenderTransform = trn;
                            imgnail.RenderTransformOrigin = new Point(0.5, 0.5);
                            imgnail.IsHitTestVisible = false;

                            PowerInkCanvas canvas = new PowerInkCanvas();
                            canvas.Width = PowerInkWindow.SWidth();
                            canvas.Height = PowerInkWindow.SHeight();

                            if (IsBackgroundOpacity)
                            {
                                SolidColorBrush scb = new SolidColorBrush();
                                scb.Opacity = 0;
                                canvas.Background = scb;
                            }
                            else
                            {
                                canvas.Background = Brushes.White;
                            }

                            canvas.Children.Add(imgnail);
                            // Left and Top are set to zero and the translation is reset, so the
                            // page sits exactly at the canvas origin.
                            PowerInkCanvas.SetLeft(imgnail, 0);
                            PowerInkCanvas.SetTop(imgnail, 0);
                            ((TranslateTransform)(trn.Children[2])).X = 0;
                            ((TranslateTransform)(trn.Children[2])).Y = 0;

                            imgnail.Width = PowerInkWindow.SWidth();
                            imgnail.Height = PowerInkWindow.SHeight();

                            PageHolder sli = new PageHolder();

                            sli.CreateTime = DateTime.Now;
                            sli.Margin = new Thickness(1, 1, 1, 1);
                            // The canvas is serialized before smartClear empties it below, so the
                            // stored XAML still contains the page image.
                            sli.XamlCanvas = XamlWriter.Save(canvas);
                            sli.IconPath = MakePageIcon(filename, 400, 225, sli.IconPath);
                            sli.strImgPath = filename;
                            sli.ImgHeight = img.Height;
                            sli.ImgWidth = img.Width;

                            // Same ordering rule as for combined pages: the holder goes after the
                            // pivot and then becomes the new pivot.
                            WrapPanel stackPanel = (WrapPanel)scrollview.Content;
                            if (PowerInkWindow.Instance.PivotSli != null)
                            {
                                int iPivot = getIndex(PowerInkWindow.Instance.PivotSli);
                                if (iPivot > -1 && iPivot < stackPanel.Children.Count)
                                {
                                    stackPanel.Children.Insert(iPivot + 1, sli);
                                }
                                else
                                {
                                    stackPanel.Children.Add(sli);
                                }
                            }
                            else
                            {
                                stackPanel.Children.Add(sli);
                            }

                            PowerInkWindow.Instance.PivotSli = sli;
                            sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                            sli.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);


                            // 파디 분할의 경우
                            if (xpsPageIndex == PartFrom - 1)
                            {
                                // Only the first page of the range is selected, so the view opens
                                // on it rather than on the last page converted.
                                if (m_selectedPageHolder != null)
                                {
                                    //이전 타겟 무력화 - 이후 사용되지 않음.
                                    m_selectedPageHolder.IsSelected = false;
                                }
                                m_selectedPageHolder = sli;

                                pageChangedHandlers(m_selectedPageHolder);
                                m_selectedPageHolder.IsSelected = true;
                            }

                            // Once the canvas is saved as XAML, its children are cleared so the
                            // Image and bitmap are not kept alive by the discarded canvas.
                            if ((canvas.Children != null) && (canvas.Children.Count != 0))
                            {
                                smartClear(canvas.Children);
                            }

                            // Resyncs the canvas and inkPresenter sizes and scrolls the zoom view
                            // to the top-left after each added page.
                            therootwindow.canvasInkPresenterSizeSync();
                            therootwindow.zoomView.ScrollToTop();
                            therootwindow.zoomView.ScrollToLeftEnd();

                            canvas = null;
                            sli = null;

                        }

                        therootwindow = null;


                        // Clears the render target and encoder frames before dropping them;
                        // together with GC.Collect this limits memory held by large bitmaps during
                        // long runs.
                        bmp.Clear();
                        bmp = null;
                        encoderJpg.Frames.Clear();
                        encoderJpg = null;
                        img = null;
                        trn = null;
                        imgnail = null;
                        NotifyPropertyChanged("PageCount");
                        GC.Collect();

                    }
                    else
                    {
                        // The width could not be read as a number, so the index jumps to the count
                        // and a warning is shown. The next tick then takes the finish path,
                        // because the index becomes count + 1.
                        xpsPageIndex = xpsPageCount;
                        string msg = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Info.HiddenPagesWarning");
                        Utils.MessageBoxShow(msg);
                    }


                    // Tells isLastPageHandlers whether the current page is the final page after the last page's
                    // work is done. On the skip path just above this never holds, because the
                    // index has already reached the count.
                    if (xpsPageIndex == xpsPageCount - 1)
                    {
                        if (PageCount > 0)
                        {
                            isLastPageHandlers(this, Convert.ToInt32(GetValue(currentPageProperty).ToString())==PageCount);
                        }
                    }

                    // Restarts the timer for the next page. Only paths that reach this line or an
                    // explicit Start continue the run.
                    object_timer.Start();
                }
                finally
                {
                    // Runs on every exit from the inner block, including the early returns, so the
                    // bound PageCount is refreshed after each tick.
                    NotifyPropertyChanged("PageCount");
                    GC.Collect();
                }
                
            }
            catch (Exception ex)
            {
                // Any failure ends the run: the timer stays stopped and xpsTimer_is_null is set.
                // As on the finish path, the document is closed, the page list and canvas are
                // enabled again and the progress display reaches 100. If the main window is
                // topmost, it also returns to FreeHand mode before the error is shown.
                object_timer = null;
                xpsTimer_is_null = true;
                if (xpsDoc != null)
                {
                    xpsDoc.Close();
                    xpsDoc = null;
                }
                scrollview.IsEnabled = true;
                pageImportingHandlers(false);
                if (progressedHandlers != null)
                {
                    progressedHandlers(this, 100);
                }
                if (Application.Current.MainWindow.Topmost == true)
                {
                    PowerInkWindow.Instance.CurrentWindowMode = MYBOARD_MODE.FreeHand;
                }
                Utils.MessageBoxShowError(ex);
            }
        }
        /// <summary>
        /// Saves the page list as a .bdf file. The user picks the path, and the WrapPanel of
        /// PageHolders held in scrollview is written out with XamlWriter.
        /// </summary>
        public void miSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog theSaveFileDialog = new SaveFileDialog();

            // The dialog starts in DataRootPath with the current document name filled in, and
            // AddExtension appends .bdf when it is left off.
            theSaveFileDialog.DefaultExt = "*.bdf";
            theSaveFileDialog.InitialDirectory = PowerInkConfig.DataRootPath;
            theSaveFileDialog.Filter = "Board Data File (*.bdf) |*.bdf";
            theSaveFileDialog.FileName = mCurFileDoc;

            theSaveFileDialog.AddExtension = true;

            // The panel is hidden while the modal dialog is open and shown again on both the
            // cancel and the save path.
            this.Visibility = Visibility.Hidden;

            bool b;
            // ShowDialog returns a nullable bool. A false or cancelled result leaves PageDocuFile
            // unchanged and writes nothing.
            b = theSaveFileDialog.ShowDialog().Value;
            if (!b)
            {
                this.Visibility = Visibility.Visible;
                return;
            }

            // PageDocuFile is updated before writing, so it names the new file even if the save
            // below throws.
            PageDocuFile = theSaveFileDialog.FileName;
            this.Visibility = Visibility.Visible;

            // As in miSave_Click, the shown page's writing is put into its page first.
            PowerInkWindow.Instance.flushStrokesAll(null, null);
            SaveCanvas(PowerInkWindow.Instance.CurSli, PowerInkWindow.Instance.canvas);

            // The writer is created at the chosen path and closed once XamlWriter has written the
            // panel content.
            using (StreamWriter streamwriter = new StreamWriter(PageDocuFile))
            {
                XamlWriter.Save(scrollview.Content, streamwriter);
                streamwriter.Close();
            }

        }

        /// <summary>
        /// Returns the TranslateTransform that the drag handler changes, so callers can read or
        /// move the panel's position.
        /// </summary>
        public TranslateTransform getPageExplorer_Offset()
        {
            return pageExplorer_Offset;
        }

        /// <summary>
        /// Moves the floating panel by the mouse's travel since startMousePoint, measured in
        /// main-window coordinates and added to the start offset (startTx, startTy). The result is
        /// clamped so the scaled panel stays inside the window.
        /// </summary>
        private void floatMoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Point nowMousePoint = Mouse.GetPosition(Application.Current.MainWindow);
            Vector delta = nowMousePoint - startMousePoint;

            double calcx = startTx + delta.X;
            double calcy = startTy + delta.Y;
            // X is kept between -offsetPtX and the window width minus the scaled panel width
            // (WIDTH232 times ScaleX) minus offsetPtX. For example, a start of 100 with a drag of
            // -300 gives -200, which is raised to -offsetPtX when that is larger.
            if (calcx < -offsetPtX)
                calcx = -offsetPtX;
            else if (calcx > (Application.Current.MainWindow.Width - WIDTH232 * PageNaviWindow_Scale.ScaleX - offsetPtX))
                calcx = (Application.Current.MainWindow.Width - WIDTH232 * PageNaviWindow_Scale.ScaleX - offsetPtX);

            // Y uses the same rule with the window height and PAGELSIT_HEIGHT times ScaleY.
            if (calcy < -offsetPtY)
                calcy = -offsetPtY;
            else if (calcy > (Application.Current.MainWindow.Height - PAGELSIT_HEIGHT * PageNaviWindow_Scale.ScaleY - offsetPtY))
                calcy = (Application.Current.MainWindow.Height - PAGELSIT_HEIGHT * PageNaviWindow_Scale.ScaleY - offsetPtY);


            // Writing into the shared transform moves the panel immediately;
            // getPageExplorer_Offset exposes the same object.
            pageExplorer_Offset.X = calcx;
            pageExplorer_Offset.Y = calcy;

        }
        private void btnExportToImage_Click(object sender, RoutedEventArgs e)
        {
            ExportToJpeg();
        }

        public void miExportToXps_Click(object sender, RoutedEventArgs e)
        {
            ExportToXps();
        }

        public void miExportToJpg_Click(object sender, RoutedEventArgs e)
        {
            ExportToJpeg();
        }

        private void miExitApp_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The stay-open choice is stored straight in PowerInkConfig and is set and cleared by the
        /// matching Unchecked handler.
        /// </summary>
        private void btnStayOpen_Checked(object sender, RoutedEventArgs e)
        {
            PowerInkConfig.PageExplorerStayOpen = true;
        }

        private void btnStayOpen_Unchecked(object sender, RoutedEventArgs e)
        {
            PowerInkConfig.PageExplorerStayOpen = false;
        }

        private void btnUseVisualBrush_Click(object sender, RoutedEventArgs e)
        {
            // Reads IsChecked.Value, which requires the button not to be in the indeterminate
            // (null) state.
            PowerInkConfig.UseVisualBrushInPageExplorer = btnUseVisualBrush.IsChecked.Value;
        }

        private void btnExportToXps_Click(object sender, RoutedEventArgs e)
        {
            ExportToXps();
        }

        /// <summary>
        /// Lets the user pick a PDF with the Windows Forms dialog and passes the path to
        /// ImportWordPdfToXps. The panel is hidden during the dialog and the import.
        /// </summary>
        private void btnAddPdf_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.DefaultExt = "*.pdf";
            dlg.Filter = "PDF File|*.pdf";

            try
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Nothing happens unless the dialog returns OK.
                    ImportWordPdfToXps(dlg.FileName);
                }

            }
            catch (Exception ex)
            {
                // Any exception from the dialog or the import is shown as a message with its text
                // and goes no further, so the line below always runs.
                Utils.MessageBoxShow("File Open Error : " + ex.Message);
            }
            // Shown again whether the import succeeded, failed or was cancelled.
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// While the pointer is over the popup, hidetimer is stopped and the LG multitouch driver
        /// is suspended; MouseLeave restarts and resumes both.
        /// </summary>
        private void popupPageExplorer_MouseEnter(object sender, MouseEventArgs e)
        {
            hidetimer.Stop();
            LGMultiTouchDriverAPI.Suspend();
        }

        /// <summary>
        /// Mirrors MouseEnter: restarts hidetimer and resumes the touch driver, so each enter
        /// should be followed by a leave to keep them paired.
        /// </summary>
        private void popupPageExplorer_MouseLeave(object sender, MouseEventArgs e)
        {
            hidetimer.Start();
            LGMultiTouchDriverAPI.Resume();
        }
    }
}
