using PenTouchCommon;
using PowerInkLib;
/*
 * Imports a word-processor document or a PDF by rendering every page to a JPEG in a new folder
 * under the data root, named by kind and tick count, and then building pages from those images.
 * ImportHwpToXps prints through the HwpCtrl ActiveX control and reads the images back itself,
 * while ImportPdf renders a page range with PDFLibNet at a scale chosen once from the first page,
 * and hands the folder to ImportPdfAfterProcess or returns the paths. Both methods read the
 * page-range, combine, bottom and background flags (IsPdfPart, PartFrom, PartTo,
 * IsCombineDocument, IsImportBottom, IsBackgroundOpacity) after PrintPageSetting applies the
 * dialog choice. Both share baseName, baseTime and pdfZoomScale.
 */
namespace ValdeFen
{
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Printing;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        /// <summary>
        /// Renders the document to JPEGs with HwpCtrl and adds them as pages. Errors while printing
        /// are shown, and the import then goes on with whatever images exist. Errors while building
        /// pages show a localized failure message, and any other error goes to
        /// office2XpsErrorProcess. The finally block always stops the waiting animation, and isLastPageHandlers and
        /// isFirstPageHandlers run afterwards unless a stored page fails to parse.
        /// </summary>
        public void ImportHwpToXps(string docPath)
        {
            windowOpenDocSel sel;
            // With useFirstDoc set, the dialog is skipped and combine mode is turned off, so each
            // image becomes its own page; all other import flags keep the values they already had.
            if (!PenTouchCommon.Cmd.useFirstDoc)
            {
                sel = new windowOpenDocSel(this, 2018);
                windowOpenDocSel.CurrentInstance = sel;
                bool? nullable = sel.ShowDialog();
                // A false result and a missing result both count as cancel; the repaint is run
                // synchronously on the main window's dispatcher thread, and nothing is imported.
                if ((nullable.GetValueOrDefault() == false) || !nullable.HasValue)
                {
                    sel = null;
                    Action method = () => PowerInkWindow.Instance.canvas.InvalidateVisual();
                    PowerInkWindow.Instance.Dispatcher.Invoke(method, null);
                    return;
                }
                // Clears the scale mode flag on RegiHelperSrc before PrintPageSetting applies what
                // was chosen in the dialog.
                RegiHelperSrc.Instance.isScaleFixMode = false;
                this.PrintPageSetting(sel);
                sel = null;
            }
            else
            {
                this.IsCombineDocument = false;
            }
            Process findPowerEditBoard = null;
            try
            {
                // The returned process is kept so the finally block can stop it with
                // gifPlay_Program_Kill, even when an exception ends the import.
                findPowerEditBoard = PowerInkWindow.playAniGif(findPowerEditBoard);
                string destinationPath = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder + Utils.SEPA + "Office";
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                // baseName is the text between the last separator and the last dot, with any
                // remaining dots removed; for C:\docs\a.b.hwp that gives "ab".
                int dotIndex = docPath.LastIndexOf('.');
                int sepIndex = docPath.LastIndexOf(Utils.SEPA);
                DateTime time = DateTime.Now;
                // The tick count makes each import write into its own folder, such as hwp_<ticks>,
                // so listing the folder later picks up only this document's images.
                this.baseTime = string.Format("{0}", time.Ticks);
                this.baseName = docPath.Substring(sepIndex + 1, (dotIndex - sepIndex) - 1).Replace(".", "");
                string dir = string.Format("{0}" + Utils.SEPA + "{1}_{2}", destinationPath, "hwp", this.baseTime);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                HwpToImages(docPath, dir);


                // Forces a full collection after the ActiveX control has been disposed and before
                // the rendered images are opened.
                GC.Collect();

                PowerInkWindow mainWindow = (PowerInkWindow)System.Windows.Application.Current.MainWindow;

                try
                {
                    DirectoryInfo info3 = new DirectoryInfo(dir);
                    // The images are ordered by creation time, with equal times broken by name, so
                    // page order follows the order in which the control wrote them.
                    FileInfo[] files = info3.GetFiles("*.JPG");
                    IOrderedEnumerable<FileInfo> enumerable = from f in files orderby f.CreationTime ascending select f;
                    FileInfo[] infoArray2 = enumerable.ThenBy(f => f.Name).ToArray<FileInfo>();
                    // In part mode the page count is PartTo itself, not the number of files found.
                    this.xpsPageCount = this.IsPdfPart ? this.PartTo : infoArray2.Count<FileInfo>();
                    // Without a range the whole document is the range, not the one chosen last time.
                    if (!this.IsPdfPart) { this.PartFrom = 1; this.PartTo = this.xpsPageCount; }
                    // Starts at -1 because it is incremented before each image is used, which
                    // makes it the zero-based page index inside the loop.
                    this.xpsPageIndex = -1;
                    // The current page becomes the pivot, so new pages are inserted after it
                    // rather than at the end.
                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                    PageHolder firstPage = null;
                    IEnumerator<FileInfo> enumerator = infoArray2.Cast<FileInfo>().GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        this.xpsPageIndex++;
                        FileInfo current = enumerator.Current;
                        // Every file advances the index, but only pages PartFrom..PartTo
                        // (one-based) are used; with PartFrom 2 and PartTo 4, the indexes 1, 2 and
                        // 3 pass.
                        if (!this.IsPdfPart || ((this.PartFrom <= (this.xpsPageIndex + 1)) && (this.xpsPageIndex < this.PartTo)))
                        {
                            BitmapImage source = new BitmapImage(new Uri(current.FullName));
                            Image element = new Image();
                            element.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.IMAGE, element, current.FullName);
                            Panel.SetZIndex(element, 0);
                            element.Source = source;
                            TransformGroup group = new TransformGroup();
                            // In combine mode each image is SWidth-20 by SHeight-20, and the
                            // TranslateTransform at Children[2] later places it with a 10-pixel
                            // margin. The order of the four transforms matters, because the code
                            // below reaches the translate by index.
                            if (this.IsCombineDocument)
                            {
                                group.Children.Add(new RotateTransform(0.0));
                                double scale = 1.0;
                                group.Children.Add(new ScaleTransform(scale, scale));
                                group.Children.Add(new TranslateTransform(0.0, 0.0));
                                group.Children.Add(new MatrixTransform());
                                element.RenderTransform = group;
                                element.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                                element.IsHitTestVisible = false;
                                element.Width = PowerInkWindow.SWidth() - 20.0;
                                element.Height = PowerInkWindow.SHeight() - 20.0;
                                // The first page of the range makes a fresh page holder; every
                                // later page is stacked onto the main window's canvas instead.
                                if (this.xpsPageIndex == (this.PartFrom - 1))
                                {
                                    PowerInkCanvas canvas = new PowerInkCanvas();
                                    canvas.Width = PowerInkWindow.SWidth();
                                    canvas.Height = PowerInkWindow.SHeight();
                                    // A zero-opacity brush keeps the canvas transparent; otherwise
                                    // the page gets a white background.
                                    if (this.IsBackgroundOpacity)
                                    {
                                        SolidColorBrush brush2 = new SolidColorBrush();
                                        brush2.Opacity = 0.0;
                                        canvas.Background = brush2;
                                    }
                                    else
                                    {
                                        canvas.Background = Brushes.White;
                                    }
                                    canvas.Children.Add(element);
                                    PageHolder holder = new PageHolder();
                                    holder.CreateTime = DateTime.Now;
                                    holder.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
                                    // The holder stores a serialized XAML copy of the canvas, so
                                    // later changes to the live canvas do not reach this string.
                                    holder.XamlCanvas = XamlWriter.Save(canvas);
                                    // Builds a 400 by 225 icon from the page image, passing the
                                    // holder's current icon path in.
                                    holder.IconPath = this.MakePageIcon(current.FullName, 400.0, 225.0, holder.IconPath);
                                    holder.strImgPath = current.FullName;
                                    holder.ImgHeight = source.Height;
                                    holder.ImgWidth = source.Width;
                                    holder.IsUnit = false;
                                    if (this.IsImportBottom)
                                    {
                                        holder.IsBottom = true;
                                    }
                                    else
                                    {
                                        holder.IsBottom = false;
                                    }
                                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                                    WrapPanel content = (WrapPanel)this.scrollview.Content;
                                    // With no pivot, or a pivot whose index is not inside the
                                    // panel, the holder goes to the end; otherwise it goes right
                                    // after the pivot.
                                    if (PowerInkWindow.Instance.PivotSli != null)
                                    {
                                        int index = this.getIndex(PowerInkWindow.Instance.PivotSli);
                                        if ((-1 < index) && (index < content.Children.Count))
                                        {
                                            content.Children.Insert(index + 1, holder);
                                        }
                                        else
                                        {
                                            content.Children.Add(holder);
                                        }
                                    }
                                    else
                                    {
                                        content.Children.Add(holder);
                                    }
                                    // Moving the pivot to the new holder keeps the pages that
                                    // follow in document order.
                                    PowerInkWindow.Instance.PivotSli = holder;
                                    holder.MouseLeftButtonDown += new MouseButtonEventHandler(this.sli_MouseLeftButtonDown);
                                    holder.MouseLeftButtonUp += new MouseButtonEventHandler(this.sli_MouseLeftButtonUp);
                                    // Only one holder is marked selected at a time: the old one is
                                    // cleared before the new one is passed to pageChangedHandlers.
                                    if (this.m_selectedPageHolder != null)
                                    {
                                        this.m_selectedPageHolder.IsSelected = false;
                                    }
                                    this.m_selectedPageHolder = holder;
                                    this.pageChangedHandlers(this.m_selectedPageHolder);
                                    this.m_selectedPageHolder.IsSelected = true;
                                }
                                else
                                {
                                    // The result of the parse is discarded; it only checks that
                                    // the selected page's stored XAML still loads. On failure the
                                    // method returns, and isLastPageHandlers and isFirstPageHandlers are skipped.
                                    if (this.m_selectedPageHolder != null)
                                    {
                                        try
                                        {
                                            XamlReader.Parse(this.m_selectedPageHolder.XamlCanvas);
                                        }
                                        catch (Exception exception3)
                                        {
                                            Utils.MessageBoxShowError(exception3);
                                            return;
                                        }
                                    }
                                    // The canvas and inkPresenter grow to fit every page placed so
                                    // far, vertically when importing to the bottom and
                                    // horizontally otherwise.
                                    if (this.IsImportBottom)
                                    {
                                        if (this.IsPdfPart)
                                        {
                                            mainWindow.canvas.Height = PowerInkWindow.SHeight() * ((this.PartTo - this.PartFrom) + 1);
                                            mainWindow.canvas.Width = PowerInkWindow.SWidth();
                                            // Worked example: with PartFrom 3, PartTo 5 and
                                            // SHeight 1080, the height is 3240, and page index 3
                                            // lands at Y = 10 + 1080 × 1 = 1090.
                                            mainWindow.inkPresenter.Height = PowerInkWindow.SHeight() * ((this.PartTo - this.PartFrom) + 1);
                                            mainWindow.inkPresenter.Width = PowerInkWindow.SWidth();
                                            // Inserting at 0 puts each page first in the canvas's
                                            // child list, so it is drawn beneath children already
                                            // on the canvas.
                                            mainWindow.canvas.Children.Insert(0, element);
                                            ((TranslateTransform)group.Children[2]).X = 10.0;
                                            ((TranslateTransform)group.Children[2]).Y = 10.0 + (PowerInkWindow.SHeight() * (this.xpsPageIndex - (this.PartFrom - 1)));
                                        }
                                        else
                                        {
                                            mainWindow.canvas.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                                            mainWindow.canvas.Width = PowerInkWindow.SWidth();
                                            // Without a part range, page index 2 at SHeight 1080
                                            // gives height 3240 and Y = 10 + 2160 = 2170.
                                            mainWindow.inkPresenter.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                                            mainWindow.inkPresenter.Width = PowerInkWindow.SWidth();
                                            mainWindow.canvas.Children.Insert(0, element);
                                            ((TranslateTransform)group.Children[2]).X = 10.0;
                                            ((TranslateTransform)group.Children[2]).Y = 10.0 + (PowerInkWindow.SHeight() * this.xpsPageIndex);
                                        }
                                    }
                                    else if (this.IsPdfPart)
                                    {
                                        mainWindow.canvas.Height = PowerInkWindow.SHeight();
                                        mainWindow.canvas.Width = PowerInkWindow.SWidth() * ((this.PartTo - this.PartFrom) + 1);
                                        // For the side-by-side layout, PartFrom 1, PartTo 4 and
                                        // SWidth 1920 give width 7680, and page index 2 gets X =
                                        // 10 + 3840 = 3850.
                                        mainWindow.inkPresenter.Height = PowerInkWindow.SHeight();
                                        mainWindow.inkPresenter.Width = PowerInkWindow.SWidth() * ((this.PartTo - this.PartFrom) + 1);
                                        mainWindow.canvas.Children.Insert(0, element);
                                        ((TranslateTransform)group.Children[2]).X = 10.0 + (PowerInkWindow.SWidth() * (this.xpsPageIndex - (this.PartFrom - 1)));
                                        ((TranslateTransform)group.Children[2]).Y = 10.0;
                                    }
                                    else
                                    {
                                        mainWindow.canvas.Height = PowerInkWindow.SHeight();
                                        mainWindow.canvas.Width = PowerInkWindow.SWidth() * (this.xpsPageIndex + 1);
                                        // Without a part range, page index 1 at SWidth 1920 gives
                                        // width 3840 and X = 1930.
                                        mainWindow.inkPresenter.Height = PowerInkWindow.SHeight();
                                        mainWindow.inkPresenter.Width = PowerInkWindow.SWidth() * (this.xpsPageIndex + 1);
                                        mainWindow.canvas.Children.Insert(0, element);
                                        ((TranslateTransform)group.Children[2]).X = 10.0 + (PowerInkWindow.SWidth() * this.xpsPageIndex);
                                        ((TranslateTransform)group.Children[2]).Y = 10.0;
                                    }
                                    // On the last page of the range, the grown canvas is saved
                                    // into the current page holder, and a fixed layout image from
                                    // the application root stands in as its picture and icon
                                    // source.
                                    if ((this.PartTo - 1) <= this.xpsPageIndex)
                                    {
                                        mainWindow.CurSli.CreateTime = DateTime.Now;
                                        mainWindow.CurSli.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
                                        mainWindow.CurSli.XamlCanvas = XamlWriter.Save(mainWindow.canvas);
                                        string subPath = RegiHelperSrc.Instance.AppRootPath;
                                        string fileName = null;
                                        if (this.IsImportBottom)
                                        {
                                            mainWindow.CurSli.IsBottom = true;
                                            // height.png is used for the vertical stack and
                                            // width.png for the horizontal one.
                                            fileName = subPath + Utils.SEPA + "height.png";
                                        }
                                        else
                                        {
                                            mainWindow.CurSli.IsBottom = false;
                                            fileName = subPath + Utils.SEPA + "width.png";
                                        }
                                        mainWindow.CurSli.strImgPath = fileName;
                                        mainWindow.CurSli.IconPath = this.MakePageIcon(fileName, 400.0, 225.0, mainWindow.CurSli.IconPath);
                                        // The recorded image size is the full grown canvas, not
                                        // one page.
                                        mainWindow.CurSli.ImgHeight = mainWindow.canvas.Height;
                                        mainWindow.CurSli.ImgWidth = mainWindow.canvas.Width;
                                    }
                                    source = null;
                                    group = null;
                                    element = null;
                                }
                            }
                            else
                            {
                                PageHolder newHolder;
                                // When UnitFitPage is off, the image is imported through
                                // ImportImageNoMove2 at a computed scale instead of being
                                // stretched to the screen.
                                if (!windowOpenDocSel.UnitFitPage)
                                {
                                    // The scale fits 90% of the full-screen width and is then
                                    // multiplied by pdfZoomScale; a 4000-pixel image on a
                                    // 1920-wide screen gives 0.432 times pdfZoomScale.
                                    double fitScale = (m_FullScreenSize.Width / source.Width) * 0.9;
                                    double fixRatio = fitScale * this.pdfZoomScale;
                                    newHolder = this.ImportImageNoMove2(current.FullName, fixRatio);
                                }
                                else
                                {
                                    // Fit-to-page mode stretches the image to exactly SWidth by
                                    // SHeight at the top-left corner, with no margin.
                                    group.Children.Add(new RotateTransform(0.0));
                                    group.Children.Add(new ScaleTransform(1.0, 1.0));
                                    group.Children.Add(new TranslateTransform(0.0, 0.0));
                                    group.Children.Add(new MatrixTransform());
                                    element.RenderTransform = group;
                                    element.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                                    element.IsHitTestVisible = false;
                                    PowerInkCanvas canvas2 = new PowerInkCanvas();
                                    canvas2.Width = PowerInkWindow.SWidth();
                                    canvas2.Height = PowerInkWindow.SHeight();
                                    if (this.IsBackgroundOpacity)
                                    {
                                        SolidColorBrush brush4 = new SolidColorBrush();
                                        brush4.Opacity = 0.0;
                                        canvas2.Background = brush4;
                                    }
                                    else
                                    {
                                        canvas2.Background = Brushes.White;
                                    }
                                    canvas2.Children.Add(element);
                                    // The position is set through InkCanvas attached properties,
                                    // together with a zero translate.
                                    InkCanvas.SetLeft(element, 0.0);
                                    InkCanvas.SetTop(element, 0.0);
                                    ((TranslateTransform)group.Children[2]).X = 0.0;
                                    ((TranslateTransform)group.Children[2]).Y = 0.0;
                                    element.Width = PowerInkWindow.SWidth() - 0.0;
                                    element.Height = PowerInkWindow.SHeight() - 0.0;
                                    newHolder = new PageHolder();
                                    newHolder.CreateTime = DateTime.Now;
                                    newHolder.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
                                    // As in combine mode, the holder keeps a XAML snapshot of this
                                    // one-page canvas together with its icon and image size.
                                    newHolder.XamlCanvas = XamlWriter.Save(canvas2);
                                    newHolder.IconPath = this.MakePageIcon(current.FullName, 400.0, 225.0, newHolder.IconPath);
                                    newHolder.ImgWidth = source.Width;
                                    newHolder.ImgHeight = source.Height;
                                    newHolder.strImgPath = current.FullName;
                                    WrapPanel panel2 = (WrapPanel)this.scrollview.Content;
                                    // Same insert-after-pivot rule as above, so consecutive pages
                                    // stay in order after the page that was current.
                                    if (PowerInkWindow.Instance.PivotSli != null)
                                    {
                                        int pivotIndex = this.getIndex(PowerInkWindow.Instance.PivotSli);
                                        if ((-1 < pivotIndex) && (pivotIndex < panel2.Children.Count))
                                        {
                                            panel2.Children.Insert(pivotIndex + 1, newHolder);
                                        }
                                        else
                                        {
                                            panel2.Children.Add(newHolder);
                                        }
                                    }
                                    else
                                    {
                                        panel2.Children.Add(newHolder);
                                    }
                                    PowerInkWindow.Instance.PivotSli = newHolder;
                                    newHolder.MouseLeftButtonDown += new MouseButtonEventHandler(this.sli_MouseLeftButtonDown);
                                    newHolder.MouseLeftButtonUp += new MouseButtonEventHandler(this.sli_MouseLeftButtonUp);
                                }
                                // Only the first page of the range is selected and passed to pageChangedHandlers,
                                // whichever branch created its holder.
                                if (this.xpsPageIndex == (this.PartFrom - 1))
                                {
                                    if (this.m_selectedPageHolder != null) { this.m_selectedPageHolder.IsSelected = false; }
                                    this.m_selectedPageHolder = newHolder;
                                    this.pageChangedHandlers(this.m_selectedPageHolder);
                                    this.m_selectedPageHolder.IsSelected = true;
                                    firstPage = newHolder;
                                }
                            }
                        }
                    }
                    // As after an XPS import: ImportImageNoMove2 points the selection at each page
                    // it makes, so the first page is selected again.
                    if (firstPage != null)
                    {
                        this.sli_MouseLeftButtonDown(firstPage, null);
                    }
                    // Once all pages are added, the zoom call time is recorded, the canvas and
                    // inkPresenter sizes are synced, and the zoom view is reset before PageCount
                    // change is announced.
                    mainWindow.ZoomViewCallTime = PenTouchCommon.CNativeWIN32.TickMillis();
                    mainWindow.canvasInkPresenterSizeSync();
                    mainWindow.zoomViewInit(false);
                    this.NotifyPropertyChanged("PageCount");
                }
                catch (Exception)
                {
                    // Any failure while building pages shows a single localized message, and pages
                    // already added stay in place.
                    string msg = (string)global::Localization.LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.imageFailed");
                    Utils.MessageBoxShow(msg);
                }
            }
            catch (Exception exception5)
            {
                // Errors outside the inner handlers, such as creating folders, are passed to
                // office2XpsErrorProcess with their message.
                office2XpsErrorProcess(exception5.Message);
            }
            finally
            {
                if (findPowerEditBoard != null)
                {
                    findPowerEditBoard = PowerInkWindow.gifPlay_Program_Kill(findPowerEditBoard);
                }
            }

            // isLastPageHandlers is told whether the current page is the last one, and only when there is at least
            // one page; isFirstPageHandlers is told whether it is the first or earlier.
            if ((this.isLastPageHandlers != null) && (this.PageCount > 0))
                this.isLastPageHandlers(this, Convert.ToInt32(this.GetValue(currentPageProperty).ToString()) == this.PageCount);
            if (this.isFirstPageHandlers != null)
                this.isFirstPageHandlers(this, Convert.ToInt32(this.GetValue(currentPageProperty).ToString()) <= 1);
        }

        /// <summary>
        /// Prints the HWP document through the HwpCtrl ActiveX control to JPEGs in dir (0.jpg and
        /// the pages beside it). An error while printing is shown.
        /// </summary>
        private void HwpToImages(string docPath, string dir)
        {
            try
            {
                PenTouchCommon.CNativeWIN32.getModuleList();
                using (frmHwpCtrl ctrl = new frmHwpCtrl())
                {
                    string appDirectory = PowerInkConfig.AppRootPath;
                    // Registry.GetValue gives null when the key is absent and "Not Exist" when
                    // the key exists without the value. The first case writes the module path
                    // directly. In the second, FileInfo("Not Exist") does not exist, so the
                    // path is rewritten as well, as it is when the stored file has gone.
                    object currentUserModule = Registry.GetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", "FilePathCheckerModuleExample", "Not Exist");
                    if (currentUserModule == null)
                    {
                        Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", "FilePathCheckerModuleExample", appDirectory + Utils.SEPA + "FilePathCheckerModuleExample.dll");
                    }
                    else
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(currentUserModule.ToString());
                            if (!fileInfo.Exists)
                                Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", "FilePathCheckerModuleExample", appDirectory + Utils.SEPA + "FilePathCheckerModuleExample.dll");
                        }
                        catch (Exception) { }
                    }


                    // The module has to be registered under the name written to the registry
                    // before Open is called on the document.
                    ctrl.axHwpCtrl1.RegisterModule("FilePathCheckDLL", "FilePathCheckerModuleExample");
                    ctrl.axHwpCtrl1.Open(docPath);
                    // The PrintToImage action starts from its default parameters, and only
                    // Format and FileName are overridden. The control writes its JPEG output
                    // into dir, using 0.jpg as the given file name.
                    HWPCONTROLLib.DHwpAction action = ctrl.axHwpCtrl1.CreateAction("PrintToImage") as HWPCONTROLLib.DHwpAction;
                    HWPCONTROLLib.DHwpParameterSet p = action.CreateSet() as HWPCONTROLLib.DHwpParameterSet;

                    action.GetDefault(p);
                    object obj2 = "JPG";
                    object obj3 = dir + Utils.SEPA + "0.jpg";
                    p.SetItem("Format", obj2);
                    p.SetItem("FileName", obj3);
                    action.Execute(p);



                    // Removing from the last index down keeps the remaining indices valid
                    // while the collection shrinks.
                    for (int i = ctrl.Controls.Count - 1; -1 < i; i--)
                    {
                        if (ctrl.Controls[i] != null)
                            ctrl.Controls.RemoveAt(i);
                    }
                    ctrl.Close();
                }
            }
            catch (Exception exception1)
            {
                Utils.MessageBoxShowError(exception1);
            }
        }

        /// <summary>
        /// Renders the chosen PDF pages to JPEGs and returns their paths, indexed by page number
        /// minus one. It returns null when the dialog is cancelled or the file is missing. After a
        /// rendering error it returns the array as filled so far.
        /// </summary>
        public string[] ImportPdf(string docPath, bool bShowDialogDocSel = true)
        {
            string[] strArray = null;
            // Locking on the instance runs concurrent imports on the same control one at a time.
            lock (this)
            {
                // The dialog appears only when bShowDialogDocSel is false and bSkipPopupForPDF is
                // not set; when bShowDialogDocSel is true, the import uses the flags as they
                // already stand.
                if (!this.bSkipPopupForPDF && !bShowDialogDocSel)
                {
                    if (!PenTouchCommon.Cmd.useFirstDoc)
                    {
                        windowOpenDocSel sel = new windowOpenDocSel(this, 2018);
                        windowOpenDocSel.CurrentInstance = sel;
                        bool? nullable = sel.ShowDialog();
                        if ((nullable.GetValueOrDefault() == false) || !nullable.HasValue)
                        {
                            sel = null;
                            // On cancel, progressedHandlers is still called with 100 before returning, because
                            // this path ends before the try whose finally would do it.
                            if (this.progressedHandlers != null)
                            {
                                this.progressedHandlers(this, 100.0);
                            }
                            Action method = () => PowerInkWindow.Instance.canvas.InvalidateVisual();
                            PowerInkWindow.Instance.Dispatcher.Invoke(method, null);
                            return null;
                        }
                        RegiHelperSrc.Instance.isScaleFixMode = false;
                        this.PrintPageSetting(sel);
                        sel = null;
                    }
                    else
                    {
                        this.IsCombineDocument = false;
                    }
                }
                // The skip flag is cleared on every call, so setting it suppresses the dialog for
                // one import only.
                this.bSkipPopupForPDF = false;
                Process findPowerEditBoard = null;
                try
                {
                    FileInfo info = new FileInfo(docPath);
                    // A missing file returns null, but the finally block still calls progressedHandlers with 100.
                    if (!info.Exists)
                    {
                        return null;
                    }
                    string destinationPath = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder + Utils.SEPA + "Office";
                    if (!Directory.Exists(destinationPath))
                    {
                        Directory.CreateDirectory(destinationPath);
                    }
                    int dotIndex = docPath.LastIndexOf('.');
                    int sepIndex = docPath.LastIndexOf(Utils.SEPA);
                    DateTime time = DateTime.Now;
                    this.baseTime = string.Format("{0}", time.Ticks);
                    this.baseName = docPath.Substring(sepIndex + 1, (dotIndex - sepIndex) - 1).Replace(".", "");
                    // The output folder pdf_<ticks> is kept in pdfDirPath for later steps.
                    string pdfDir = string.Format("{0}" + Utils.SEPA + "{1}_{2}", destinationPath, "pdf", this.baseTime);
                    this.pdfDirPath = pdfDir;
                    if (!Directory.Exists(pdfDir))
                    {
                        Directory.CreateDirectory(pdfDir);
                    }
                    bool copiedToTemp = false;
                    try
                    {
                        using (PDFLibNet.PDFWrapper wrapper = new PDFLibNet.PDFWrapper())
                        {
                            // Paths with any non-ASCII character are loaded from a temporary copy;
                            // copiedToTemp records this so the copy is deleted after rendering.
                            if (isUTF8(docPath))
                            {
                                docPath = newDocPath(docPath);
                                copiedToTemp = true;
                            }
                            wrapper.LoadPDF(docPath);
                            // pageNoFormat is a run of zeros as long as the page count's digits, used as a
                            // padding format; for 120 pages it is "000", so names sort in page
                            // order.
                            string pageNoFormat = new string('0', wrapper.PageCount.ToString().Length);
                            this.pdfPageNoFormat = pageNoFormat;
                            this.pdfXpsPageCount = wrapper.PageCount;
                            strArray = new string[wrapper.PageCount];
                            // By default all pages, 1 to PageCount, are rendered.
                            int Index = 1;
                            int lastPage = wrapper.PageCount;
                            if (IsPdfPart)
                            {
                                // A reversed range is swapped, so PartFrom 5 with PartTo 2 renders
                                // pages 2 to 5 in ascending order.
                                if (PartTo < PartFrom)
                                {
                                    lastPage = PartFrom;
                                    Index = PartTo;
                                }
                                else
                                {
                                    Index = PartFrom;
                                    lastPage = PartTo;
                                }
                            }

                            double ratio = 1;
                            float dPI_ORIGINAL = 4000.0f;

                            // The limit variable is 4000 for quality above 8. Otherwise it is 2000
                            // on screens narrower than 1920 pixels and 4000 on wider ones.
                            if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 8)
                            {
                                dPI_ORIGINAL = RegHelperCom.CurrentScreen.Bounds.Width < 1920 ? 4000.0f : 4000.0f;

                            }
                            else
                            {
                                dPI_ORIGINAL = RegHelperCom.CurrentScreen.Bounds.Width < 1920 ? 2000.0f : 4000.0f;
                            }

                            // Combine mode halves the limit, because all pages end up on one large
                            // canvas.
                            if (this.IsCombineDocument)
                                dPI_ORIGINAL = dPI_ORIGINAL / 2;

                            for (int pageNo = Index; pageNo <= lastPage; pageNo++)
                            {
                                // With pageNoFormat "000", page 7 becomes 007.jpg in the output folder.
                                string outputJPGFile = pdfDir + Utils.SEPA + string.Format("{0:" + pageNoFormat + "}", pageNo) + ".jpg";
                                // The scale is computed once from the first page's size and reused
                                // for every later page, even if those pages differ in size.
                                if (pageNo == Index)
                                {
                                    // Both branches set ratio to the smaller of limit/width and
                                    // limit/height, so the longer side maps to the limit; for 612
                                    // by 792 with 4000, 4000/612 ≈ 6.54 and 4000/792 ≈ 5.05 give
                                    // 5.05.
                                    if ((dPI_ORIGINAL < (wrapper.PageWidth * ratio)) || (dPI_ORIGINAL < (wrapper.PageHeight * ratio)))
                                    {
                                        float scaleW = dPI_ORIGINAL / wrapper.PageWidth;
                                        float scaleH = dPI_ORIGINAL / wrapper.PageHeight;
                                        if (scaleW < scaleH)
                                        {
                                            ratio = scaleW;
                                        }
                                        else
                                        {
                                            ratio = scaleH;
                                        }
                                    }
                                    else
                                    {
                                        float scaleW = dPI_ORIGINAL / wrapper.PageWidth;
                                        float scaleH = dPI_ORIGINAL / wrapper.PageHeight;
                                        if (scaleW < scaleH)
                                        {
                                            ratio = scaleW;
                                        }
                                        else
                                        {
                                            ratio = scaleH;
                                        }
                                    }

                                    // In combine mode the scale never exceeds 2; the 612 by 792
                                    // page with the halved limit 2000 gives about 2.53, which is
                                    // capped to 2.
                                    if (IsCombineDocument)
                                    {
                                        if (2.0 < ratio)
                                            ratio = 2.0;
                                    }
                                    else
                                    {
                                        // Above 5, the setting picks 5, 4 or 3 for quality above
                                        // 8, exactly 8, or lower; so the 5.05 example gives 5, 4
                                        // or 3.
                                        if (5.0 < ratio)
                                        {
                                            if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 8)
                                                ratio = 5.0;
                                            else if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 7)
                                                ratio = 4.0;
                                            else
                                                ratio = 3.0;
                                        }
                                        else if (4.0 < ratio)
                                        {
                                            if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 8)
                                                ratio = 4.0;
                                            else if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 7)
                                                ratio = 3.0;
                                            else
                                                ratio = 2.0;
                                        }
                                        else if (3.5 < ratio)
                                        {
                                            // Between 3.5 and 4, quality above 8 keeps the
                                            // computed ratio, quality 8 uses 3.5 and lower
                                            // settings use 3.
                                            if (RegiHelperSrc.Instance.DocConvertQuility789Pro <= 8)
                                            {
                                                if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 7)
                                                    ratio = 3.5;
                                                else
                                                    ratio = 3.0;
                                            }
                                        }
                                        else if (3.0 < ratio)
                                        {
                                            // Between 3 and 3.5, quality above 8 keeps it, quality
                                            // 8 uses 3 and lower settings use 2. Ratios of 3 or
                                            // less are never changed.
                                            if (RegiHelperSrc.Instance.DocConvertQuility789Pro <= 8)
                                            {
                                                if (RegiHelperSrc.Instance.DocConvertQuility789Pro > 7)
                                                    ratio = 3.0;
                                                else
                                                    ratio = 2.0;
                                            }
                                        }
                                    }

                                }
                                // The name is passed through duplicateNotAllowFileName before
                                // export, so the written path can differ from the formatted one.
                                outputJPGFile = PowerInkWindow.duplicateNotAllowFileName(outputJPGFile);
                                // pdfZoomScale is kept so later page building can scale these
                                // images; ImportHwpToXps also multiplies by it.
                                this.pdfZoomScale = ratio;
                                // Each page is exported on its own at RenderDPI times ratio.
                                int exportResult = wrapper.ExportJpg(outputJPGFile, pageNo, pageNo, wrapper.RenderDPI * ratio, 100);
                                // A zero result counts as success: the loop waits for the
                                // background JPEG writer, polling every 100 ms, before recording
                                // the path.
                                if (exportResult == 0)
                                {
                                    while (wrapper.IsJpgBusy)
                                    {
                                        Thread.Sleep(100);
                                    }
                                    // Pages outside the range, and pages after a failed export,
                                    // stay null in the array.
                                    strArray[pageNo - 1] = outputJPGFile;
                                    // Progress is measured against the whole document, so page 3
                                    // of 12 reports 25 even when fewer pages are rendered.
                                    this.progressPos = (100.0 * pageNo) / wrapper.PageCount;
                                    if (this.progressedHandlers != null)
                                    {
                                        this.progressedHandlers(this, this.progressPos);
                                        // DoEvents runs the Windows Forms message loop, so the
                                        // progress display can repaint during this synchronous
                                        // loop.
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    continue;
                                }
                                // A nonzero export result stops the loop, and no later pages are
                                // rendered.
                                break;
                            }
                        }
                    }
                    catch (COMException exception1)
                    {
                        // A COM error from PDFLibNet is shown and the paths rendered so far are
                        // returned, without ImportPdfAfterProcess.
                        if (findPowerEditBoard != null)
                        {
                            findPowerEditBoard = PowerInkWindow.gifPlay_Program_Kill(findPowerEditBoard);
                        }
                        Utils.MessageBoxShowError(exception1);
                        return strArray;
                    }
                    finally
                    {
                        // The temporary ASCII-path copy is deleted once the wrapper has been
                        // disposed.
                        if (copiedToTemp)
                        {
                            File.Delete(docPath);
                        }
                    }
                    // Pages are built from the folder only when bShowDialogDocSel is false;
                    // otherwise the caller gets the paths to use itself.
                    if (!bShowDialogDocSel)
                    {
                        this.ImportPdfAfterProcess(pdfDir);
                    }
                    return strArray;
                }
                catch (Exception exception2)
                {
                    // On any other error, progressedHandlers is called with 100 here and again in finally before
                    // the error is shown.
                    if (this.progressedHandlers != null)
                    {
                        this.progressedHandlers(this, 100.0);
                    }
                    if (findPowerEditBoard != null)
                    {
                        findPowerEditBoard = PowerInkWindow.gifPlay_Program_Kill(findPowerEditBoard);
                    }
                    Utils.MessageBoxShowError(exception2);
                }
                finally
                {
                    // Every exit from the try, including early returns, reports 100 through progressedHandlers.
                    if (this.progressedHandlers != null)
                    {
                        this.progressedHandlers(this, 100.0);
                    }
                }
            }
            // Reached only after the general catch, so the result is whatever paths were filled
            // before the error.
            return strArray;
        }

        /// <summary>
        /// Copies the file into the roaming application data folder under a random name ending in
        /// tmp.pdf, overwriting any existing file, and returns the copy's path.
        /// </summary>
        public static string newDocPath(string docPath)
        {
            string tempDirPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), System.IO.Path.GetRandomFileName() + "tmp.pdf");
            File.Copy(docPath, tempDirPath, true);
            return tempDirPath;
        }

        /// <summary>
        /// True when the UTF-8 byte count differs from the character count, that is, when any
        /// character is non-ASCII: "a.pdf" gives 5 and 5, so false, while a name with "é" needs two
        /// bytes for that character, so true.
        /// </summary>
        public static bool isUTF8(string v)
        {
            return !(System.Text.Encoding.UTF8.GetByteCount(v) == v.Length);
        }
    }
}
