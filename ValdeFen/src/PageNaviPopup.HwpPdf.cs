using Fluent;
using Microsoft.Win32;
using PDFLibNet;
using PenTouchCommon;
using PowerInkLib;
using Localization;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Image = System.Windows.Controls.Image;
using Path = System.IO.Path;


namespace ValdeFen
{
    /// <summary>
    /// PageNaviPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        /// <summary>
        /// Import한 hwp에 대해서 작업합니다.<br />
        /// Windows 레지스트리에 hnc 문서연동 실행에 필요한 filepathcheckmodule 의 경로를 새로 작성합니다. <br />
        /// </summary>
        /// <param name="docPath"></param>
        public void ImportHwpToXps(string docPath)
        {
            // With Cmd.useFirstDoc set, no dialog is shown and pages are always imported
            // separately.
            if (Cmd.useFirstDoc == false)
            {
                windowOpenDocSel dialog = new windowOpenDocSel(this);
                windowOpenDocSel.CurrentInstance = dialog;
                // ShowDialog returns a nullable bool. Anything but true, including null, cancels
                // before any folder is created or the animation starts.
                if (dialog.ShowDialog() != true)
                {
                    dialog = null;
                    var work = new Action(() =>
                    {
                        PowerInkWindow.Instance.canvas.InvalidateVisual();
                    });
                    PowerInkWindow.Instance.Dispatcher.Invoke(work);
                    return;
                }
                RegiHelperSrc.Instance.isScaleFixMode = false; // 스케일 유연 모드 (작성한 문서 해상도 바뀔 때 글씨 및 수식 확장 방지)
                this.PrintPageSetting(dialog);
                dialog = null;
            }
            else
            {
                this.IsCombineDocument = false;
            }

            Process gifProc = null;
            try
            {
                // The animation process is stopped in the finally block, including on the early
                // return inside the loop.
                gifProc = PowerInkWindow.playAniGif(gifProc);
                string store_path = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder + Utils.SEPA + "Office";
                if (!System.IO.Directory.Exists(store_path))
                {
                    System.IO.Directory.CreateDirectory(store_path);
                }

                int idx_dot = docPath.LastIndexOf('.');
                int idx_sepa = docPath.LastIndexOf(Utils.SEPA);
                DateTime t = DateTime.Now;
                // Ticks give each import its own folder, hwp_<ticks>, under Office.
                this.baseTime = String.Format("{0}", t.Ticks);
                // This is the file name without its extension, with any remaining dots removed.
                // For C:\docs\a.b.hwp the separator is at 7 and the last dot at 11, so
                // Substring(8, 3) is "a.b" and baseName is "ab". If the last dot is not in the
                // file name, the length is negative and the call throws into the outer catch.
                this.baseName = docPath.Substring(idx_sepa + 1, idx_dot - idx_sepa - 1).Replace(".", "");
                string strSubjectPath = String.Format("{0}" + Utils.SEPA + "{1}_{2}", store_path, "hwp", this.baseTime);
                if (!System.IO.Directory.Exists(strSubjectPath))
                {
                    System.IO.Directory.CreateDirectory(strSubjectPath);
                }
                try
                {
                    CNativeWIN32.getModuleList();
                    frmHwpCtrl f = new frmHwpCtrl();
                    
                    try
                    {
                        string strPath = PowerInkConfig.AppRootPath;
                        // GetValue returns null only when the key itself is missing. A missing
                        // value returns "Not Exist", which the file check below treats as a path
                        // and rewrites when no such file exists. In both cases the value ends up
                        // pointing at the DLL in the application's directory.
                        object objKeyCheck = Registry.GetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", @"FilePathCheckerModuleExample", @"Not Exist");
                        if (objKeyCheck == null)
                        {
                            Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", @"FilePathCheckerModuleExample", strPath + Utils.SEPA + @"FilePathCheckerModuleExample.dll");
                        }
                        else
                        {
                            try
                            {
                                // A value that is not a valid path makes FileInfo throw, and the
                                // catch leaves the registry unchanged.
                                FileInfo fi = new FileInfo(objKeyCheck.ToString());
                                if (fi.Exists == false)
                                {
                                    Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules", @"FilePathCheckerModuleExample", strPath + Utils.SEPA + @"FilePathCheckerModuleExample.dll");
                                }
                            }
                            catch (Exception ee)
                            {
                            }
                        }
                        // The module name matches the registry value written above, so the
                        // registry step has to come first.
                        f.axHwpCtrl1.RegisterModule("FilePathCheckDLL", "FilePathCheckerModuleExample");
                        f.axHwpCtrl1.Open(docPath);
                        // PrintToImage is given JPG format and a file name of 0.jpg in
                        // strSubjectPath. The pages are later read back from that folder, whatever
                        // names the action uses.
                        HWPCONTROLLib.DHwpAction action = f.axHwpCtrl1.CreateAction("PrintToImage") as HWPCONTROLLib.DHwpAction;
                        HWPCONTROLLib.DHwpParameterSet parameterSet = action.CreateSet() as HWPCONTROLLib.DHwpParameterSet;
                        object actionParam = action.GetDefault(parameterSet);
                        object format = "JPG";
                        object filename = strSubjectPath + Utils.SEPA + "0" + ".jpg";
                        parameterSet.SetItem("Format", format);
                        parameterSet.SetItem("FileName", filename);
                        action.Execute(parameterSet);

                        // Removing from the end keeps the remaining indices valid.
                        for (int i = f.Controls.Count - 1; i >= 0; i--)//인덱스를 줄여나가며 제거
                        {
                            if (f.Controls[i] != null)
                                f.Controls.RemoveAt(i);
                        }
                        f.Close();
                        
                    }
                    finally
                    {
                        if (f != null)
                            f.Dispose();
                    }
                }
                catch (Exception exHwp)
                {
                    // An HWP failure is reported and the import continues with whatever JPGs are
                    // in the folder. An empty folder adds no pages.
                    Utils.MessageBoxShowError(exHwp);
                }

                //
                // 캡춰된 그림 파일로 TabablePage 를 생성한다.
                // x.jpg 파일로 읽힌다. x.png 즉, Print To Image 메소드를 통해서 그림파일로 조각난 것을, 하나의 XPS 문서로 구성한다.
                //

                System.GC.Collect();
                
                string strReqInsDocu_Msg = (string)LocalizationManager.LocalizationProvider.GetValue("PageExplorer.RequestInsertDocuMethod");
                string strReqInsDocu_Title = (string)LocalizationManager.LocalizationProvider.GetValue("PageExplorer.RequestInsertDocuTitle");
                
                PowerInkWindow Instance = (PowerInkWindow)Application.Current.MainWindow;
                
                try
                {
                    DirectoryInfo oDirInfo = new DirectoryInfo(strSubjectPath);            

                    // Pages are ordered by creation time, then by name. The pattern also matches
                    // .jpg, because Windows file names are case-insensitive.
                    FileInfo[] file_list = oDirInfo.GetFiles("*.JPG");
                    IOrderedEnumerable<FileInfo> order = from f in file_list orderby f.CreationTime, f.Name select f;
                    if (this.IsPdfPart)
                    {
                        // For a PDF part the page count is PartTo rather than the number of files.
                        // The index starts at -1 because it is incremented before each use.
                        this.xpsPageCount = this.PartTo;
                        this.xpsPageIndex = -1;
                    }
                    else
                    {
                        this.xpsPageCount = order.Count();
                        this.xpsPageIndex = -1;                        
                    }
                    // Each new page is inserted after the pivot and then becomes the pivot, so
                    // imported pages follow the current page in their original order.
                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                    foreach (FileInfo oFileInfo in order)
                    {
                        this.xpsPageIndex++;
                        // A full import keeps every file. A part keeps only 1-based positions
                        // PartFrom to PartTo, so PartFrom 3 and PartTo 5 keep indices 2, 3 and 4.
                        if (this.IsPdfPart == false || (this.PartFrom <= (this.xpsPageIndex + 1) && this.xpsPageIndex < this.PartTo))
                        {                            
                            BitmapImage sld_bitmapSource = new BitmapImage(new Uri(oFileInfo.FullName));
                            Image obj = new Image();
                            obj.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.IMAGE, obj, oFileInfo.FullName);
                            Panel.SetZIndex(obj, 0);
                            obj.Source = sld_bitmapSource;
                            TransformGroup myTransformGroup = new TransformGroup();
                            if (this.IsCombineDocument) //한개 페이지
                            {
                                myTransformGroup.Children.Add(new RotateTransform(0));//0
                                myTransformGroup.Children.Add(new ScaleTransform(1, 1));//1
                                myTransformGroup.Children.Add(new TranslateTransform(0, 0));//2
                                myTransformGroup.Children.Add(new MatrixTransform());//3
                                obj.RenderTransform = myTransformGroup;
                                obj.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                                obj.IsHitTestVisible = false;
                                // The image is 20 smaller than the page and offset by 10 below,
                                // which leaves a 10-unit border on every side.
                                obj.Width = PowerInkWindow.SWidth() - 20;
                                obj.Height = PowerInkWindow.SHeight() - 20;

                                // In a combined import, the page at PartFrom - 1 gets its own
                                // PageHolder and is selected. Every later page is drawn onto the
                                // main canvas instead.
                                if (this.xpsPageIndex == (this.PartFrom - 1))
                                {
                                    PowerInkCanvas newSC = new PowerInkCanvas();
                                    newSC.Width = PowerInkWindow.SWidth();
                                    newSC.Height = PowerInkWindow.SHeight();
                                    // A zero-opacity brush keeps the canvas transparent while
                                    // still giving it a background.
                                    if (this.IsBackgroundOpacity)
                                    {
                                        var brush = new SolidColorBrush();
                                        brush.Opacity = 0;
                                        newSC.Background = brush;
                                    }
                                    else
                                    {
                                        newSC.Background = Brushes.White;
                                    }
                                    newSC.Children.Add(obj);
                                    PageHolder mPageHolder = new PageHolder();
                                    mPageHolder.CreateTime = DateTime.Now;
                                    mPageHolder.Margin = new Thickness(1, 1, 1, 1);
                                    // XamlWriter stores the canvas as it is at this point, so
                                    // later changes to newSC are not saved.
                                    mPageHolder.XamlCanvas = XamlWriter.Save(newSC);
                                    mPageHolder.IconPath = PageNaviPopup.MakePageIcon(oFileInfo.FullName, 400, 225, mPageHolder.IconPath);
                                    mPageHolder.strImgPath = oFileInfo.FullName;
                                    mPageHolder.ImgHeight = sld_bitmapSource.Height;
                                    mPageHolder.ImgWidth = sld_bitmapSource.Width;
                                    mPageHolder.IsUnit = false;
                                    if (this.IsImportBottom)
                                    {
                                        mPageHolder.IsBottom = true;
                                    }
                                    else
                                    {
                                        mPageHolder.IsBottom = false;
                                    }
                                    PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                                    WrapPanel wp = (WrapPanel)scrollview.Content;
                                    if (PowerInkWindow.Instance.PivotSli != null)
                                    {
                                        int idx = getIndex(PowerInkWindow.Instance.PivotSli);
                                        // A pivot index that is unknown or out of range appends
                                        // the page at the end.
                                        if (-1 < idx && idx < wp.Children.Count)
                                        {
                                            wp.Children.Insert(idx + 1, mPageHolder);
                                        }
                                        else
                                        {
                                            wp.Children.Add(mPageHolder);
                                        }
                                    }
                                    else
                                    {
                                        wp.Children.Add(mPageHolder);
                                    }
                                    PowerInkWindow.Instance.PivotSli = mPageHolder;
                                    mPageHolder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                                    mPageHolder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                                    if (m_selectedPageHolder != null)
                                    {
                                        m_selectedPageHolder.IsSelected = false;
                                    }
                                    m_selectedPageHolder = mPageHolder;
                                    pageChangedHandlers.Invoke(m_selectedPageHolder);
                                    m_selectedPageHolder.IsSelected = true;
                                }
                                else
                                {
                                    if (m_selectedPageHolder != null)
                                    {
                                        try
                                        {
                                            // Parsing the selected page's XAML checks that it is
                                            // readable. If it is not, the error is shown and the
                                            // import stops, and the finally block still stops the
                                            // animation.
                                            Object tempCanvas = XamlReader.Parse(m_selectedPageHolder.XamlCanvas);
                                        }
                                        catch (Exception ex)
                                        {
                                            Utils.MessageBoxShowError(ex);
                                            return;
                                        }
                                    }

                                    // A bottom import stacks pages downward; otherwise pages run
                                    // left to right. Example with SHeight 1080, PartFrom 1 and
                                    // PartTo 3: the canvas is 3240 tall, and the third page (index
                                    // 2) sits at Y = 10 + 1080 * 2 = 2170.
                                    if (this.IsImportBottom)
                                    {
                                        if (this.IsPdfPart)
                                        {
                                            Instance.canvas.Height = PowerInkWindow.SHeight() * (this.PartTo - this.PartFrom + 1);
                                            Instance.canvas.Width = PowerInkWindow.SWidth();
                                            Instance.inkPresenter.Height = PowerInkWindow.SHeight() * (this.PartTo - this.PartFrom + 1);
                                            Instance.inkPresenter.Width = PowerInkWindow.SWidth();
                                            // Inserting at 0 places the image first among the
                                            // canvas children, beneath the others that share its
                                            // ZIndex.
                                            Instance.canvas.Children.Insert(0, obj);
                                            ((TranslateTransform)myTransformGroup.Children[2]).X = 10;
                                            ((TranslateTransform)myTransformGroup.Children[2]).Y = 10 + PowerInkWindow.SHeight() * (this.xpsPageIndex - this.PartFrom + 1);
                                        }
                                        else
                                        {
                                            // Without a part range the canvas grows with each
                                            // page. After index 2 it is three pages tall.
                                            Instance.canvas.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                                            Instance.canvas.Width = PowerInkWindow.SWidth();
                                            Instance.inkPresenter.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                                            Instance.inkPresenter.Width = PowerInkWindow.SWidth();
                                            Instance.canvas.Children.Insert(0, obj);
                                            ((TranslateTransform)myTransformGroup.Children[2]).X = 10;
                                            ((TranslateTransform)myTransformGroup.Children[2]).Y = 10 + PowerInkWindow.SHeight() * this.xpsPageIndex;
                                        }
                                    }
                                    else if (this.IsPdfPart)
                                    {
                                        Instance.canvas.Height = PowerInkWindow.SHeight();
                                        Instance.canvas.Width = PowerInkWindow.SWidth() * (this.PartTo - this.PartFrom + 1);
                                        Instance.inkPresenter.Height = PowerInkWindow.SHeight();
                                        Instance.inkPresenter.Width = PowerInkWindow.SWidth() * (this.PartTo - this.PartFrom + 1);
                                        Instance.canvas.Children.Insert(0, obj);
                                        ((TranslateTransform)myTransformGroup.Children[2]).X = 10 + +PowerInkWindow.SWidth() * (this.xpsPageIndex - this.PartFrom + 1);
                                        ((TranslateTransform)myTransformGroup.Children[2]).Y = 10;
                                    }
                                    else
                                    {
                                        Instance.canvas.Height = PowerInkWindow.SHeight();
                                        Instance.canvas.Width = PowerInkWindow.SWidth() * (this.xpsPageIndex + 1);
                                        Instance.inkPresenter.Height = PowerInkWindow.SHeight();
                                        Instance.inkPresenter.Width = PowerInkWindow.SWidth() * (this.xpsPageIndex + 1);
                                        Instance.canvas.Children.Insert(0, obj);
                                        ((TranslateTransform)myTransformGroup.Children[2]).X = 10 + PowerInkWindow.SWidth() * this.xpsPageIndex;
                                        ((TranslateTransform)myTransformGroup.Children[2]).Y = 10;
                                    }
                                    // Once the index reaches PartTo - 1, the whole canvas is saved
                                    // into CurSli. It uses a fixed height.png or width.png as its
                                    // icon and the canvas size as its image size.
                                    if ((this.PartTo - 1) <= this.xpsPageIndex)
                                    {
                                        Instance.CurSli.CreateTime = DateTime.Now;
                                        Instance.CurSli.Margin = new Thickness(1, 1, 1, 1);
                                        Instance.CurSli.XamlCanvas = XamlWriter.Save(Instance.canvas);
                                        string rootAppPath = RegiHelperSrc.Instance.AppRootPath;
                                        string strImgPath = null;
                                        if (this.IsImportBottom)
                                        {
                                            Instance.CurSli.IsBottom = true;
                                            strImgPath = rootAppPath + Utils.SEPA + "height.png";
                                        }
                                        else
                                        {
                                            Instance.CurSli.IsBottom = false;
                                            strImgPath = rootAppPath + Utils.SEPA + "width.png";
                                        }
                                        Instance.CurSli.strImgPath = strImgPath;
                                        Instance.CurSli.IconPath = PageNaviPopup.MakePageIcon(strImgPath, 400, 225, Instance.CurSli.IconPath);
                                        Instance.CurSli.ImgHeight = Instance.canvas.Height;
                                        Instance.CurSli.ImgWidth = Instance.canvas.Width;                                        
                                    }
                                    sld_bitmapSource = null;
                                    myTransformGroup = null;
                                    obj = null;
                                }                                
                            }
                            else //여러페이지
                            {
                                double fullScreen = PageNaviPopup.m_FullScreenSize.Width / PageNaviPopup.m_FullScreenSize.Height;
                                double sldScreen = sld_bitmapSource.Width / sld_bitmapSource.Height;
                                double fullScreenWidth = PageNaviPopup.m_FullScreenSize.Width;
                                double isSameRatio = Math.Abs((fullScreen - sldScreen) / fullScreen);

                                PageHolder mPageHolder;
                                if (windowOpenDocSel.UnitFitPage == false)
                                {
                                    // The page fits 90% of the full-screen width, times
                                    // pdfZoomScale. A screen of 1920, an image of 3840 and zoom 1
                                    // give 1920 / 3840 * 0.9 = 0.45.
                                    double scale = PageNaviPopup.m_FullScreenSize.Width / sld_bitmapSource.Width * 0.9 * this.pdfZoomScale;
                                    mPageHolder = ImportImageNoMove2(oFileInfo.FullName, scale);
                                }
                                else
                                {
                                    myTransformGroup.Children.Add(new RotateTransform(0));//0
                                    myTransformGroup.Children.Add(new ScaleTransform(1, 1));//1
                                    myTransformGroup.Children.Add(new TranslateTransform(0, 0));//2
                                    myTransformGroup.Children.Add(new MatrixTransform());//3
                                    obj.RenderTransform = myTransformGroup;
                                    obj.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                                    obj.IsHitTestVisible = false;
                                    PowerInkCanvas newSC = new PowerInkCanvas();
                                    newSC.Width = PowerInkWindow.SWidth();
                                    newSC.Height = PowerInkWindow.SHeight();
                                    if (this.IsBackgroundOpacity)
                                    {
                                        var brush = new SolidColorBrush();
                                        brush.Opacity = 0;
                                        newSC.Background = brush;
                                    }
                                    else
                                    {
                                        newSC.Background = Brushes.White;
                                    }
                                    newSC.Children.Add(obj);
                                    InkCanvas.SetLeft(obj, 0);
                                    InkCanvas.SetTop(obj, 0);
                                    ((TranslateTransform)myTransformGroup.Children[2]).X = 0;
                                    ((TranslateTransform)myTransformGroup.Children[2]).Y = 0;
                                    // Fit-page mode stretches the image over the full page with no
                                    // border.
                                    obj.Width = PowerInkWindow.SWidth() - 0;
                                    obj.Height = PowerInkWindow.SHeight() - 0;
                                    mPageHolder = new PageHolder();
                                    mPageHolder.CreateTime = DateTime.Now;
                                    mPageHolder.Margin = new Thickness(1, 1, 1, 1);
                                    mPageHolder.XamlCanvas = XamlWriter.Save(newSC);
                                    mPageHolder.IconPath = PageNaviPopup.MakePageIcon(oFileInfo.FullName, 400, 225, mPageHolder.IconPath);
                                    mPageHolder.ImgWidth = sld_bitmapSource.Width;
                                    mPageHolder.ImgHeight = sld_bitmapSource.Height;
                                    mPageHolder.strImgPath = oFileInfo.FullName;
                                    WrapPanel wp = (WrapPanel)scrollview.Content;
                                    if (PowerInkWindow.Instance.PivotSli != null)
                                    {
                                        int idx = getIndex(PowerInkWindow.Instance.PivotSli);
                                        if (-1 < idx && idx < wp.Children.Count)
                                        {
                                            wp.Children.Insert(idx + 1, mPageHolder);
                                        }
                                        else
                                        {
                                            wp.Children.Add(mPageHolder);
                                        }
                                    }
                                    else
                                    {
                                        wp.Children.Add(mPageHolder);
                                    }
                                    PowerInkWindow.Instance.PivotSli = mPageHolder;
                                    mPageHolder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                                    mPageHolder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                                }
                                // Only the first page in range is selected.
                                if (this.xpsPageIndex == (this.PartFrom - 1))
                                {
                                    if (m_selectedPageHolder != null)
                                    {
                                        m_selectedPageHolder.IsSelected = false;
                                    }
                                    m_selectedPageHolder = mPageHolder;
                                    pageChangedHandlers.Invoke(m_selectedPageHolder);
                                    m_selectedPageHolder.IsSelected = true;
                                }
                            }                            
                        }
                    }
                    // This runs after the loop even when no page was added.
                    Instance.ZoomViewCallTime = CNativeWIN32.TickMillis();
                    Instance.canvasInkPresenterSizeSync();
                    Instance.zoomViewInit(false);
                    this.NotifyPropertyChanged("PageCount");
                }
                catch (Exception ex)
                {
                    string strText = (string)LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.imageFailed");
                    Utils.MessageBoxShow(strText);
                }
            }
            catch (Exception ex)
            {
                this.office2XpsErrorProcess(ex.Message);
            }
            finally
            {
                if (gifProc != null)
                {
                    gifProc = PowerInkWindow.gifPlay_Program_Kill(gifProc);
                }
            }
            // isLastPageHandlers receives whether the current page equals PageCount, and is called only when there
            // are pages. isFirstPageHandlers always receives whether the current page is 1 or below.
            if ((isLastPageHandlers != null) && (this.PageCount > 0))
            {
                isLastPageHandlers(this, Convert.ToInt32(this.GetValue(currentPageProperty).ToString()) == this.PageCount);
            }
            if (isFirstPageHandlers != null)
            {
                isFirstPageHandlers(this, (Convert.ToInt32(this.GetValue(currentPageProperty).ToString()) <= 1));
            }
        }

        /// <summary>
        /// Renders each PDF page in range to a numbered JPEG in a new pdf_&lt;ticks&gt; folder. It
        /// returns the paths with one slot per document page, or null when cancelled or when the
        /// file is missing.
        /// </summary>
        public string[] ImportPdf(string docPath, bool bShowDialogDocSel = true)
        {
            string[] pdfList = null;
            try
            {

                // Monitor is re-entrant, so this lock only keeps other threads out. A nested call
                // on this same thread, for example through DoEvents, is not blocked. Exit runs in
                // the outer finally on every return path.
                Monitor.Enter(this as PageNaviPopup);
                {
                    /*
                     * 미리보기 화면에서 새로 문서를 열 때 팝업을 보여준다. 
                     * 처음 열기 눌렀을 때는 불필요하므로 if (!Cmd.useFirstDoc) 사용하여 숨김.
                     */

                    if (!this.bSkipPopupForPDF && !bShowDialogDocSel)
                    {
                        if (Cmd.useFirstDoc == false)
                        {
                            windowOpenDocSel dialog = new windowOpenDocSel(this);
                            windowOpenDocSel.CurrentInstance = dialog;
                            if (dialog.ShowDialog() != true)
                            {
                                dialog = null;
                                if (progressedHandlers != null)
                                {
                                    progressedHandlers(this, 100);
                                }
                                var work = new Action(() =>
                                {
                                    PowerInkWindow.Instance.canvas.InvalidateVisual();
                                });
                                PowerInkWindow.Instance.Dispatcher.Invoke(work);
                                // Cancelling returns null before any folder or file is created.
                                return null;
                            }
                            RegiHelperSrc.Instance.isScaleFixMode = false; // 스케일 유연 모드 (작성한 문서 해상도 바뀔 때 글씨 및 수식 확장 방지)
                            this.PrintPageSetting(dialog);
                            dialog = null;
                        }
                        else
                        {
                            this.IsCombineDocument = false;
                        }
                    }
                    // The skip flag is cleared so it affects only one call.
                    this.bSkipPopupForPDF = false;
                    
                    Process gifProc = null;
                    try
                    {
                        FileInfo pdfFile = new FileInfo(docPath);
                        if (!pdfFile.Exists)
                        {
                            // A missing file returns null before any output folder is created.
                            return null;
                        }
                        string store_path = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder + Utils.SEPA + "Office";
                        if (!System.IO.Directory.Exists(store_path))
                        {
                            System.IO.Directory.CreateDirectory(store_path);
                        }

                        int idx_dot = docPath.LastIndexOf('.');
                        int idx_sepa = docPath.LastIndexOf(Utils.SEPA);
                        DateTime t = DateTime.Now;
                        this.baseTime = String.Format("{0}", t.Ticks);
                        this.baseName = docPath.Substring(idx_sepa + 1, idx_dot - idx_sepa - 1).Replace(".", "");
                        string dirPath = String.Format("{0}" + Utils.SEPA + "{1}_{2}", store_path, "pdf", this.baseTime);
                        this.pdfDirPath = dirPath;
                        if (!System.IO.Directory.Exists(dirPath))
                        {
                            System.IO.Directory.CreateDirectory(dirPath);
                        }

                        // 다시 PDF를 열어보도록 합니다.
                        bool isListTemp = false;

                        try
                        {
                            using (PDFWrapper wrapper = new PDFWrapper())
                            {
                                // A path with non-ASCII characters is loaded from a temporary copy
                                // instead of the original.
                                if(isUTF8(docPath))
                                { 
                                    docPath = newDocPath(docPath);
                                    isListTemp = true;
                                }
                                wrapper.LoadPDF(docPath);                           

                                // The padding has as many zeros as the page count has digits, so
                                // file names sort in page order. With 120 pages the format is
                                // "000" and page 7 becomes "007.jpg".
                                string pageNoFormat = new string('0', (wrapper.PageCount + "").Length);
                                this.pdfPageNoFormat = pageNoFormat;
                                this.pdfXpsPageCount = wrapper.PageCount;
                                pdfList = new string[wrapper.PageCount];

                                int startIdx=1, endIdx; 
                                endIdx = wrapper.PageCount;

                                if (this.IsPdfPart == true)
                                {
                                    // A reversed range is swapped, so PartFrom 8 and PartTo 3
                                    // export pages 3 through 8.
                                    if (this.PartTo < this.PartFrom)
                                    {
                                        endIdx = this.PartFrom;
                                        startIdx = this.PartTo;
                                    }
                                    else
                                    {
                                        startIdx = this.PartFrom;
                                        endIdx = this.PartTo;
                                    }
                                }

                                double ratio_to_fix_size = 1.0;
                                // This is the pixel cap for the rendered page. Combined imports
                                // halve it to 2000 or 1000.
                                float inputWidthFix = 4000; // 화면 확대 방지 목적 픽셀 지정

                                if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                {
                                    inputWidthFix = (PowerInkWindow.Instance.CurrentScreen.Bounds.Width < 1920) ? 4000 : 4000;
                                }
                                else
                                {
                                    // 문서작업(800화소 버전) - PDF 화면 빈공간 많이 생기는 문제 
                                    inputWidthFix = (PowerInkWindow.Instance.CurrentScreen.Bounds.Width < 1920) ? 2000 : 4000;
                                }

                                if (this.IsCombineDocument)
                                {
                                    inputWidthFix = inputWidthFix / 2;
                                }

                                for (int i = startIdx; i <= endIdx; i++)
                                {
                                    string sValue = dirPath + Utils.SEPA + String.Format("{0:" + pageNoFormat + "}", i) + ".jpg";

                                    // 최초 페이지(대부분 첫 페이지) 그릴 때만 자동 화면확대 금지, 문서줄임 50%++ (화면 하드한 문서)
                                    if (i == startIdx)
                                    {
                                        // The render ratio is worked out once, from the first page
                                        // in range, and reused for every later page. It is the
                                        // smaller of cap/PageWidth and cap/PageHeight, so the
                                        // longer side decides it. Example: cap 4000, width 612 and
                                        // height 792 give 4000/612 = 6.54 and 4000/792 = 5.05, so
                                        // the ratio is 5.05.
                                        if (inputWidthFix < wrapper.PageWidth * ratio_to_fix_size || inputWidthFix < wrapper.PageHeight * ratio_to_fix_size)
                                        {
                                            float ScaleToFitWidth = 1.0f;
                                            float ScaleToFitHeight = 1.0f;

                                            ScaleToFitWidth = inputWidthFix / wrapper.PageWidth;
                                            ScaleToFitHeight = inputWidthFix / wrapper.PageHeight;

                                            if (ScaleToFitWidth < ScaleToFitHeight)
                                            {
                                                ratio_to_fix_size = ScaleToFitWidth;
                                            }
                                            else
                                            {
                                                ratio_to_fix_size = ScaleToFitHeight;
                                            }
                                        }
                                        else
                                        {
                                            float ScaleToFitWidth = 1.0f;
                                            float ScaleToFitHeight = 1.0f;

                                            ScaleToFitWidth = inputWidthFix / wrapper.PageWidth;
                                            ScaleToFitHeight = inputWidthFix / wrapper.PageHeight;

                                            if (ScaleToFitWidth < ScaleToFitHeight)
                                            {
                                                ratio_to_fix_size = ScaleToFitWidth;
                                            }
                                            else
                                            {
                                                ratio_to_fix_size = ScaleToFitHeight;
                                            }
                                        }

                                        // Combined imports clamp the ratio to 2. With cap 2000 and
                                        // a page 792 high, 2000/792 = 2.53 becomes 2.
                                        if (this.IsCombineDocument)
                                        {
                                            if (2 < ratio_to_fix_size)
                                            {
                                                ratio_to_fix_size = 2;
                                            }
                                        }
                                        else
                                        {
                                            // Separate-page imports clamp the ratio by
                                            // DocConvertQuility789Pro. Above 8: over 5 becomes 5,
                                            // over 4 becomes 4, and values from 3 to 4 are kept.
                                            // Above 7: over 5 gives 4, over 4 gives 3, over 3.5
                                            // gives 3.5, and over 3 gives 3. Otherwise: over 5
                                            // gives 3, over 4 gives 2, over 3.5 gives 3, and over
                                            // 3 gives 2. Ratios of 3 or less are never changed.
                                            // Example: 5.05 becomes 5 at quality 9 and 4 at
                                            // quality 8.
                                            if (5 < ratio_to_fix_size)
                                            {
                                                // 문서작업(700화소 버전) pdf 슬라이드 이미지가 출력되는 비율이 1번당 다릅니다.
                                                if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 5;
                                                }
                                                else if (7 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 4;
                                                }
                                                else
                                                {
                                                    ratio_to_fix_size = 3;
                                                }
                                            }
                                            else if (4 < ratio_to_fix_size)
                                            {
                                                // 문서작업(700화소 버전) pdf 슬라이드 이미지가 출력되는 비율이 1번당 다릅니다.
                                                if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 4;
                                                }
                                                else if (7 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 3;
                                                }
                                                else
                                                {
                                                    ratio_to_fix_size = 2;
                                                }
                                            }
                                            else if (3.5 < ratio_to_fix_size)
                                            {
                                                if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    // 넘치게 채우기 실행
                                                }
                                                else if (7 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 3.5;
                                                }
                                                else
                                                {
                                                    ratio_to_fix_size = 3;
                                                }
                                            }
                                            else if (3 < ratio_to_fix_size)
                                            {
                                                // 문서작업(700화소 버전) pdf 슬라이드 이미지가 출력되는 비율이 1번당 다릅니다.
                                                if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    // 넘치게 채우기 실행
                                                }
                                                else if (7 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
                                                {
                                                    ratio_to_fix_size = 3;
                                                }
                                                else
                                                {
                                                    ratio_to_fix_size = 2;
                                                }
                                            }
                                        }
                                    }

                                    sValue = PowerInkWindow.duplicateNotAllowFileName(sValue);
                                    // this.ImportImageNoMove2 처리까지 막아야합니다.
                                    this.pdfZoomScale = ratio_to_fix_size;
                                    // Output DPI is RenderDPI times the ratio, at JPEG quality
                                    // 100. A nonzero result stops the loop, and the remaining
                                    // pdfList entries stay null.
                                    int retval = wrapper.ExportJpg(sValue, i, i, wrapper.RenderDPI * ratio_to_fix_size, 100);
                                    if (retval == 0)
                                    {
                                        // This waits until IsJpgBusy clears, polling every 100 ms,
                                        // before the path is stored and the next page is exported.
                                        while (wrapper.IsJpgBusy)
                                        {
                                            Thread.Sleep(100);
                                        }
                                        // The array is indexed by page number minus one, so it
                                        // keeps the whole document's length and pages outside the
                                        // range stay null.
                                        pdfList[(i - 1)] = sValue;


                                        // Progress is measured against the whole document, not the
                                        // chosen range. Pages 3 to 5 of 10 report 30, 40 and 50.
                                        this.progressPos = (100.0 * i) / (wrapper.PageCount);
                                        if (progressedHandlers != null)
                                        {
                                            progressedHandlers(this, this.progressPos);
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                        }
                        catch(System.Runtime.InteropServices.COMException exCom)
                        {
                            if (gifProc != null)
                            {
                                gifProc = PowerInkWindow.gifPlay_Program_Kill(gifProc);
                            }
                            Utils.MessageBoxShowError(exCom);
                            // The paths exported before the COM error are returned. The finally
                            // block still runs.
                            return pdfList;
                        }
                        finally
                        {
                            // The temporary copy is removed only after the using block has
                            // disposed the wrapper.
                            if( isListTemp)
                                System.IO.File.Delete(docPath);
                        }
                        // With bShowDialogDocSel false the pages are processed here; otherwise the
                        // caller only receives the rendered paths.
                        if (!bShowDialogDocSel)
                        {
                            this.ImportPdfAfterProcess(dirPath);
                        }
                        return pdfList;
                    }
                    catch (Exception ex)
                    {
                        if (progressedHandlers != null)
                        {
                            progressedHandlers(this, 100);
                        }
                        if (gifProc != null)
                        {
                            gifProc = PowerInkWindow.gifPlay_Program_Kill(gifProc);
                        }
                        Utils.MessageBoxShowError(ex);
                    }
                    finally
                    {
                        if (progressedHandlers != null)
                        {
                            progressedHandlers(this, 100);
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this as PageNaviPopup);
            }
            // This is reached after a non-COM error and returns whatever paths were filled in
            // before it.
            return pdfList;
        }

        /// <summary>
        /// Copies the PDF to a random name ending in tmp.pdf under the roaming ApplicationData
        /// folder, overwriting any file of that name, and returns the copy's path.
        /// </summary>
        public static string newDocPath(string docPath)
        {
            string newPat = System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                Path.GetRandomFileName() + "tmp.pdf");
            File.Copy(docPath, newPat, true);
            return newPat;
        }

        /// <summary>
        /// Returns true when any character takes more than one UTF-8 byte. "a.pdf" is 5 bytes for 5
        /// characters, so false; "가.pdf" is 7 bytes for 5 characters, so true. A null argument
        /// throws.
        /// </summary>
        public static bool isUTF8(string v)
        {
            int byteCount = Encoding.UTF8.GetByteCount(v);
            int characterCount = v.Length;
            return byteCount != characterCount;
        }
    }
}
