using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Ink;

using MyCtrlLib;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using ValdeFen.Properties;
using AxHWPCONTROLLib;
using ValdeFen.View;
using PDFLibNet;

using System.Windows.Interop;
using System.Windows.Xps.Packaging;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

using ValdeFen.Manager;
using MessageBox = System.Windows.MessageBox;
using System.Printing;
using System.Windows.Xps;
using System.Xml.Linq;

namespace ValdeFen
{
    /// <summary>
    /// Interaction logic for PageNaviPopup.xaml
    /// </summary>
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        /// <summary>
        /// Turns every .jpg in dirPath into navigator pages. In combined mode the first file
        /// becomes a new page, and later files are stacked onto pW.canvas below or beside one
        /// another. Otherwise each file becomes its own page.
        /// </summary>
        private void ImportPdfAfterProcess(string dirPath)
        {
            PowerInkWindow pW = PowerInkWindow.Instance;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dirPath);
                FileInfo[] fileInfoArray = dir.GetFiles("*.jpg");
                // Names compare as text, so "p10.jpg" sorts before "p2.jpg". Numbers in file names
                // need equal width to keep page order; creation time only breaks ties.
                var files = fileInfoArray.OrderBy(f => f.Name).ThenBy(f => f.CreationTime);
                xpsPageCount = files.Count();
                // Starts at -1 because the loop increments before use, so the first file is page
                // 0.
                xpsPageIndex = -1;
                //xpsPageIndex를 초기값 -1인데 바로  checked(xpsPageIndex + 1)해  0부터 시작하게된다. 표준입니다.

                PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                foreach (FileInfo fi in files)
                {
                    // 0. 모듈 변수 준비(UI 갱신은 나중으로)
                    xpsPageIndex++;
                    if (progressedHandlers != null)
                    {
                        // Integer percent done before this page. With 4 files it reports 0, 25,
                        // 50, 75, so 100 is never sent from the loop. An empty folder never enters
                        // the loop, so there is no division by zero.
                        progressedHandlers(this, ((xpsPageIndex * 100) / xpsPageCount));
                        // Pumps the message queue so the progress change can be drawn while this
                        // loop holds the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    BitmapImage bitmapSource = new BitmapImage(new Uri(fi.FullName));
                    Image image = new Image();
                    image.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.Picture, image, fi.FullName);
                    Panel.SetZIndex(image, 0);
                    image.Source = bitmapSource;
                    image.Visibility = Visibility.Visible;
                    TransformGroup group = new TransformGroup();
                    if (IsCombineDocument == true)
                    {
                        // (A) 1조각짜리(전달 도면, ppt) 또는 한글 합치기 XPS
                        // images 공동 준비 - 사각 배경으로 이미지만 보여주기
                        group.Children.Add(new RotateTransform(0.0));
                        // Children[2] must stay the TranslateTransform, because the placement code
                        // below casts by that index.
                        group.Children.Add(new ScaleTransform(1, 1));
                        group.Children.Add(new TranslateTransform(0, 0));
                        group.Children.Add(new MatrixTransform());
                        image.RenderTransform = group;
                        image.RenderTransformOrigin = new Point(0.5, 0.5);
                        image.IsHitTestVisible = false;
                        // This is 20 less than the screen each way, which with the offset of 10
                        // leaves a 10-unit margin all round.
                        image.Width = PowerInkWindow.SWidth() - 20;
                        image.Height = PowerInkWindow.SHeight() - 20;
                        // newlayout 장 단위 관리
                        if (xpsPageIndex == 0)
                        {
                            PowerInkCanvas cv = new PowerInkCanvas();	//inkcanvas only
                            cv.Width = PowerInkWindow.SWidth();
                            cv.Height = PowerInkWindow.SHeight();
                            if (IsBackgroundOpacity)
                            {
                                SolidColorBrush background = new SolidColorBrush();
                                background.Opacity = 0;
                                cv.Background = background;
                            }
                            else cv.Background = Brushes.White;
                            cv.Children.Add(image);

                            PageHolder sli = new PageHolder();
                            sli.CreateTime = DateTime.Now;	// for finding first item				
                            sli.Margin = new Thickness(1, 1, 1, 1);
                            sli.XamlCanvas = XamlWriter.Save(cv);
                            sli.IconPath = MakePageIcon(fi.FullName, 400, 225, sli.IconPath);
                            sli.strImgPath = fi.FullName;
                            sli.ImgHeight = bitmapSource.Height;
                            sli.ImgWidth = bitmapSource.Width;
                            sli.IsUnit = false;     //pdf, xps

                            if (IsImportBottom == true)
                                sli.IsBottom = true;
                            else sli.IsBottom = false;

                            // panel add
                            PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                            WrapPanel pnl = (WrapPanel)scrollview.Content;

                            // Each new page goes right after the pivot, and the pivot then moves
                            // to it, so files keep their order after the page that was current. If
                            // the pivot is not in the panel, the page is appended.
                            if (PowerInkWindow.Instance.PivotSli != null)
                            {
                                int ix = getIndex(PowerInkWindow.Instance.PivotSli);
                                if ((0 <= ix) && (ix < pnl.Children.Count))
                                {
                                    pnl.Children.Insert(ix + 1, sli);
                                }
                                else pnl.Children.Add(sli);
                            }
                            else
                                pnl.Children.Add(sli);

                            PowerInkWindow.Instance.PivotSli = sli;

                            sli.MouseLeftButtonDown += sli_MouseLeftButtonDown;
                            sli.MouseLeftButtonUp += sli_MouseLeftButtonUp;

                            if (m_selectedPageHolder != null)
                                m_selectedPageHolder.IsSelected = false;
                            m_selectedPageHolder = sli;
                            pageChangedHandlers(m_selectedPageHolder);
                            m_selectedPageHolder.IsSelected = true;
                            // The first page ends its iteration here, so it goes into a new canvas
                            // of its own rather than pW.canvas. The stacking and final-save code
                            // below runs only from the second page on.
                            continue;
                        }
                        // append pack mode
                        if (m_selectedPageHolder != null) // linking and run without distubing guilty linking
                        {
                            try
                            {
                                // The parsed result is discarded. This only reports a saved canvas
                                // that fails to parse, and the import goes on.
                                XamlReader.Parse(m_selectedPageHolder.XamlCanvas);
                            }
                            catch (Exception e)
                            {
                                Utils.MessageBoxShowError(e);
                            }
                        }
                        if (IsImportBottom == true)
                        {
                            if (IsPdfPart == true)
                            {
                                // Each later page grows the shared canvas and ink presenter by one
                                // screen height and sits one screen height further down, plus the
                                // 10-unit margin. With SHeight 1080, page index 2 makes the canvas
                                // 3240 high and places the picture at Y 2170.
                                pW.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                pW.canvas.Width = PowerInkWindow.SWidth();
                                pW.inkPresenter.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                pW.inkPresenter.Width = PowerInkWindow.SWidth();
                                // Inserting at index 0 puts each new picture beneath the children
                                // already on the canvas.
                                pW.canvas.Children.Insert(0, image);
                                ((TranslateTransform)group.Children[2]).X = 10;
                                ((TranslateTransform)group.Children[2]).Y = 10 + PowerInkWindow.SHeight() * xpsPageIndex;
                            }
                            else
                            {
                                pW.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                pW.canvas.Width = PowerInkWindow.SWidth();
                                pW.inkPresenter.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                pW.inkPresenter.Width = PowerInkWindow.SWidth();
                                pW.canvas.Children.Insert(0, image);
                                ((TranslateTransform)group.Children[2]).X = 10;
                                ((TranslateTransform)group.Children[2]).Y = 10 + PowerInkWindow.SHeight() * xpsPageIndex;
                            }
                        }
                        else
                        {
                            if (IsPdfPart == true)
                            {
                                pW.canvas.Height = PowerInkWindow.SHeight();
                                // Side-by-side layout: the canvas widens by one screen width per
                                // page, and page index n sits at X 10 + SWidth × n.
                                pW.canvas.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                pW.inkPresenter.Height = PowerInkWindow.SHeight();
                                pW.inkPresenter.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                pW.canvas.Children.Insert(0, image);
                                ((TranslateTransform)group.Children[2]).X = 10 + PowerInkWindow.SWidth() * xpsPageIndex;
                                ((TranslateTransform)group.Children[2]).Y = 10;
                            }
                            else
                            {
                                pW.canvas.Height = PowerInkWindow.SHeight();
                                pW.canvas.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                pW.inkPresenter.Height = PowerInkWindow.SHeight();
                                pW.inkPresenter.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                pW.canvas.Children.Insert(0, image);
                                ((TranslateTransform)group.Children[2]).X = 10 + PowerInkWindow.SWidth() * xpsPageIndex;
                                ((TranslateTransform)group.Children[2]).Y = 10;
                            }
                        }
                        // Only the last file saves pW.canvas, now holding every stacked page, into
                        // the current page. Nothing is saved if CurSli is null.
                        if ((xpsPageIndex == (xpsPageCount - 1)) && (pW.CurSli != null))
                        {
                            // (B7)
                            {
                                //newLayout
                                pW.CurSli.CreateTime = DateTime.Now;	// for finding first item				
                                pW.CurSli.Margin = new Thickness(1, 1, 1, 1);
                                pW.CurSli.XamlCanvas = XamlWriter.Save(pW.canvas);	// 추후 라벨 짜리 홍보용 큰 장짜리
                                // Combined pages use a fixed height.png or width.png icon from the
                                // app root instead of a thumbnail, matching the stacking
                                // direction.
                                if (1 < xpsPageCount)
                                {
                                    string dn = RegiHelperSrc.Instance.AppRootPath;
                                    string fn;
                                    if (IsImportBottom == true)
                                    {
                                        pW.CurSli.IsBottom = true; // height.png --> zoomAllIcon Height 확대 정렬
                                        fn = dn + Utils.SEPA + "height.png";
                                    }
                                    else
                                    {
                                        pW.CurSli.IsBottom = false;
                                        fn = dn + Utils.SEPA + "width.png";
                                    }
                                    pW.CurSli.strImgPath = fn;
                                    pW.CurSli.IconPath = MakePageIcon(fn, 400, 225, pW.CurSli.IconPath);
                                }
                                // The recorded size is the whole combined canvas, not one picture.
                                pW.CurSli.ImgHeight = pW.canvas.Height;
                                pW.CurSli.ImgWidth = pW.canvas.Width;
                            }
                        }
                        // Dropping these references, together with GC.Collect below, lets each
                        // decoded picture be reclaimed before the next file loads. The cost is a
                        // full collection per file.
                        bitmapSource = null;
                        group = null;
                        image = null;
                    }
                    // (B) 전달도면(비율유지,fit or fill,이동성보지), ppt 공동 준비 - 사각 배경 + 표시이미지(지우기 Cover :Fill or None Stretch)
                    else
                    {
                        double scaleRatio = 1.0;        // straighten 좌표 화면사이즈 조정용

                        PageHolder sli;
                        if (windowOpenDocSel.UnitFitPage == false)
                        {
                            // Zoom that makes the picture as wide as the full screen. A 1920
                            // screen width and a 2480-wide picture at pdfZoomScale 1 give about
                            // 0.774.
                            double dx = m_FullScreenSize.Width / bitmapSource.Width * scaleRatio * pdfZoomScale;	// m_FullScreenSize.Width 유지 or iPhone
                            sli = ImportImageNoMove2(fi.FullName, dx);
                        }
                        else
                        {
                            sli = UnitDocBGProcessByPage(fi, bitmapSource, image, group);
                        }

                        // PartFrom is 1-based, and the page with that number is selected. If it
                        // lies outside the imported range, no page is selected here.
                        if (xpsPageIndex == (PartFrom - 1)) // if statement for load to unitdoc one image
                        {
                            if (m_selectedPageHolder != null)
                                m_selectedPageHolder.IsSelected = false;
                            m_selectedPageHolder = sli;
                            pageChangedHandlers(m_selectedPageHolder);
                            m_selectedPageHolder.IsSelected = true;
                        }
                    }
                    // Combined mode adds a single page and relies on the notification after the
                    // loop.
                    if (!IsCombineDocument)
                        NotifyPropertyChanged("PageCount");
                    GC.Collect();
                }
                NotifyPropertyChanged("PageCount");
            }
            catch (Exception ex)
            {
                string na = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.imageFailed");
                // Any failure stops the import at that file; pages already added stay in the
                // navigator.
                Utils.MessageBoxShowError(ex);
            }
        }
        /// <summary>
        /// Builds one page per picture, with a screen-sized canvas and the picture at its top-left.
        /// It inserts the page after the pivot but leaves selection to the caller. tg must arrive
        /// empty, since the translate is read from index 2.
        /// </summary>
        private PageHolder UnitDocBGProcessByPage(FileInfo fi, BitmapImage bmpSrc, System.Windows.Controls.Image img, TransformGroup tg)
        {
            tg.Children.Add(new RotateTransform(0.0));
            tg.Children.Add(new ScaleTransform(1, 1));
            tg.Children.Add(new TranslateTransform(0, 0));
            tg.Children.Add(new MatrixTransform());
            img.RenderTransform = tg;
            img.RenderTransformOrigin = new Point(0.5, 0.5);
            img.IsHitTestVisible = false;
            if (windowOpenDocSel.UnitFitPage == true) // widthpage 모드 though '필' 확대는 Citing 전체복사
            {
                // Fill is used only when both the picture and the screen are landscape. Otherwise
                // the image keeps its default Stretch inside the screen-sized box.
                if ((bmpSrc.Height < bmpSrc.Width) && (PowerInkWindow.SHeight() < PowerInkWindow.SWidth()))
                {
                    img.Stretch = System.Windows.Media.Stretch.Fill;
                }
            }
            PowerInkCanvas cv = new PowerInkCanvas();	//inkcanvas only
            cv.Width = PowerInkWindow.SWidth();
            cv.Height = PowerInkWindow.SHeight();
            if (IsBackgroundOpacity) {
                SolidColorBrush background = new SolidColorBrush();
                background.Opacity = 0;
                cv.Background = background;
            }
            else cv.Background = Brushes.White;
            cv.Children.Add(img);
            InkCanvas.SetLeft(img, 0);
            InkCanvas.SetTop(img, 0);

            ((TranslateTransform)tg.Children[2]).X = 0;
            ((TranslateTransform)tg.Children[2]).Y = 0;
            {
                img.Width = PowerInkWindow.SWidth();
                img.Height = PowerInkWindow.SHeight();
            }
            PageHolder sli = new PageHolder();
            sli.CreateTime = DateTime.Now;	// for finding first item				
            sli.Margin = new Thickness(1, 1, 1, 1);
            sli.XamlCanvas = XamlWriter.Save(cv);
            sli.IconPath = MakePageIcon(fi.FullName, 400, 225, sli.IconPath);
            sli.ImgWidth = bmpSrc.Width; sli.ImgHeight = bmpSrc.Height;
            sli.strImgPath = fi.FullName;
            // panel add
            WrapPanel pnl = (WrapPanel)scrollview.Content;
            // Same insert-after-pivot rule as above, so consecutive pages keep file order.
            if (PowerInkWindow.Instance.PivotSli != null)
            {
                int ix = getIndex(PowerInkWindow.Instance.PivotSli);
                if ((0 <= ix) && (ix < pnl.Children.Count))
                {
                    pnl.Children.Insert(ix + 1, sli);
                }
                else pnl.Children.Add(sli);
            }
            else pnl.Children.Add(sli);

            PowerInkWindow.Instance.PivotSli = sli;

            sli.MouseLeftButtonDown += sli_MouseLeftButtonDown;
            sli.MouseLeftButtonUp += sli_MouseLeftButtonUp;

            return sli;
        }
        /// <summary>
        /// Imports a single picture as its own page. nStretch 0 stretches the picture to fill. Any
        /// other value shows it unscaled and also serves as a height when placing it vertically.
        /// </summary>
        public void ImportImage(string docPath, int nStretch)
        {
            System.Diagnostics.Process gifPlay = null;
            // The animation process is ended in finally on every exit path. The catches end it
            // earlier so it is gone before error handling runs.
            gifPlay = PowerInkWindow.playAniGif(gifPlay);
            try
            {
                IsCombineDocument = false;
                PowerInkWindow pW = PowerInkWindow.Instance;
                try
                {
                    // docPath is passed by ref and may be replaced. The tag, icon and stored path
                    // below all use the value it comes back with.
                    BitmapImage bitmapSource = isBigFile(ref docPath);	// 대용량 빅파일 리턴값 ok

                    System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                    image.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.Picture, image, docPath);
                    Panel.SetZIndex(image, 0);
                    image.Source = bitmapSource;
                    if (nStretch == 0)
                        image.Stretch = System.Windows.Media.Stretch.Fill;
                    else image.Stretch = System.Windows.Media.Stretch.None;
                    TransformGroup group = new TransformGroup();
                    group.Children.Add(new RotateTransform(0.0));
                    group.Children.Add(new ScaleTransform(1, 1));
                    group.Children.Add(new TranslateTransform(0, 0));
                    group.Children.Add(new MatrixTransform());
                    image.RenderTransform = group;
                    image.RenderTransformOrigin = new Point(0.5, 0.5);
                    image.IsHitTestVisible = false;

                    if (IsCombineDocument == true)
                    {
                        ((TranslateTransform)group.Children[2]).X = 10;
                        ((TranslateTransform)group.Children[2]).Y = 10 + PowerInkWindow.SHeight() * xpsPageIndex;
                        image.Width = PowerInkWindow.SWidth() - 20;
                        image.Height = PowerInkWindow.SHeight() - 20;

                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush background = new SolidColorBrush();
                            background.Opacity = 0;
                            pW.canvas.Background = background;
                        }
                        else pW.canvas.Background = Brushes.White;
                        pW.canvas.Children.Insert(0, image);
                        pW.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                    }
                    else   //B. Unit Doc
                    {
                        PowerInkCanvas cv = new PowerInkCanvas();	//inkcanvas only
                        if (nStretch != 0)
                        {
                            cv.Width = PowerInkWindow.SWidth();
                            cv.Height = PowerInkWindow.SHeight();
                        }
                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush background = new SolidColorBrush();
                            background.Opacity = 0;
                            cv.Background = background;
                        }
                        else cv.Background = Brushes.White;
                        cv.Children.Add(image);
                        InkCanvas.SetLeft(image, 0);

                        if (nStretch == 0)
                        {
                            InkCanvas.SetTop(image, 0);
                        }
                        else
                        {
                            // When nStretch is not 0 the canvas is screen-sized here, so this
                            // starts from half the gap between the canvas height and nStretch.
                            // With SHeight 1080 and nStretch 1200 it is +60, which moves the
                            // picture down.
                            double ipos = -(cv.Height - nStretch) / 2;
                            // nStretch / 3 is integer division, done before the ratioY factor.
                            // With nStretch 1200 and ratioY 1.25 this subtracts 400 × 0.25 = 100.
                            ipos -= ((nStretch / 3) * (PowerInkWindow.ratioY - 1));
                            // Net effect is to add rectOffset × (2 − ratioY): the full rectOffset
                            // at ratioY 1.0, three quarters of it at 1.25.
                            ipos = ipos - (PowerInkWindow.rectOffset * (PowerInkWindow.ratioY - 1)) + PowerInkWindow.rectOffset;
                            // The cast truncates, so any ratioY from 1.25 up to just below 1.26
                            // takes this extra step. With nStretch 1200 it moves the picture up by
                            // about 20 more.
                            if (((int)(PowerInkWindow.ratioY * 100)) == 125)
                                ipos = ipos - (nStretch * 0.0166667);

                            InkCanvas.SetTop(image, ipos);
                        }

                        ((TranslateTransform)group.Children[2]).X = 0;
                        ((TranslateTransform)group.Children[2]).Y = 0;

                        {
                            if (nStretch != 0)
                            {
                                image.Width = PowerInkWindow.SWidth();
                                image.Height = PowerInkWindow.SHeight();
                            }

                            double bmapratio = image.Source.Width / image.Source.Height;
                            int method3State;
                            double toWidthForW;
                            double toHeightForH;
                            double bmrto_t = image.Source.Height / PowerInkWindow.SHeight();
                            double bmrto_w = image.Source.Width / PowerInkWindow.SWidth();
                            // Percentage by which the picture's aspect ratio falls short of
                            // ratioScr. With ratioScr 1.778, a 1000×2000 picture (ratio 0.5) gives
                            // about +72 and goes to case 2. A 4000×1000 picture (ratio 4.0) gives
                            // about −125 and goes to case 1. Anything within ±45 goes to case 4
                            // and is stretched to the screen size.
                            double rmv = ((PowerInkWindow.ratioScr) - bmapratio) / PowerInkWindow.ratioScr * 100;
                            // State 5 matches no case below, so a non-zero nStretch keeps the
                            // screen-sized canvas and image set above.
                            if (nStretch != 0)
                                method3State = 5;		// canread
                            else if (45 < rmv)
                                method3State = 2;
                            else if (rmv < -45)
                                method3State = 1;
                            else method3State = 4;
                            switch (method3State)
                            {
                                case 1:
                                    // Pictures at least 1.9 screen widths wide keep full screen
                                    // height and get a wider canvas. A 4000×1000 picture on
                                    // 1920×1080 scales by 1080/1000, giving a 4320-wide canvas.
                                    if (image.Source.Width >= PowerInkWindow.SWidth() * 1.9)
                                    {
                                        cv.Width = image.Source.Width / bmrto_t;
                                        image.Width = cv.Width;
                                        cv.Height = PowerInkWindow.SHeight();
                                        image.Height = cv.Height;
                                    }
                                    else
                                    {
                                        // Narrower wide pictures are fitted to screen width; one
                                        // that ends up shorter than the screen is centred
                                        // vertically.
                                        cv.Width = PowerInkWindow.SWidth();
                                        image.Width = cv.Width;
                                        toHeightForH = image.Source.Height / bmrto_w;
                                        if (toHeightForH < PowerInkWindow.SHeight())
                                        {
                                            cv.Height = PowerInkWindow.SHeight();
                                            image.Height = toHeightForH;
                                            InkCanvas.SetTop(image, (PowerInkWindow.SHeight() - toHeightForH) / 2);
                                        }
                                        else
                                        {
                                            cv.Height = toHeightForH;
                                            image.Height = cv.Height;
                                        }

                                        cv.Height = PowerInkWindow.SHeight();
                                        method3State = 4;
                                    }
                                    break;
                                case 2:
                                    // This test uses the bitmap's pixel height. Pictures passing
                                    // it are fitted to screen width on a taller canvas; the rest
                                    // are fitted to screen height.
                                    if (bitmapSource.PixelHeight >= PowerInkWindow.SHeight() * 1.9)
                                    {
                                        cv.Width = PowerInkWindow.SWidth();
                                        image.Width = cv.Width;
                                        cv.Height = image.Source.Height / bmrto_w;
                                        image.Height = cv.Height;
                                    }
                                    else
                                    {
                                        toWidthForW = image.Source.Width / bmrto_t;
                                        if (toWidthForW < PowerInkWindow.SWidth())
                                        {
                                            cv.Width = PowerInkWindow.SWidth();
                                            image.Width = toWidthForW;
                                        }
                                        else {
                                            cv.Width = image.Source.Width / bmrto_t;
                                            image.Width = cv.Width;
                                        }

                                        cv.Height = PowerInkWindow.SHeight();
                                        image.Height = cv.Height;
                                        // For a picture narrower than the screen this centres it
                                        // horizontally on the screen-width canvas.
                                        InkCanvas.SetLeft(image, (PowerInkWindow.SWidth() - toWidthForW) / 2);
                                    }
                                    break;
                                case 3://agregate(재현)
                                    cv.Width = image.Source.Width;
                                    cv.Height = image.Source.Height;
                                    image.Width = cv.Width;
                                    image.Height = cv.Height;
                                    break;
                                case 4://W기준 축소 or 확대
                                    cv.Width = PowerInkWindow.SWidth();
                                    image.Width = cv.Width;
                                    cv.Height = PowerInkWindow.SHeight();
                                    image.Height = cv.Height;
                                    break;
                            }
                        }
                        PageHolder sli = new PageHolder();
                        sli.CreateTime = DateTime.Now;	// for finding first item				
                        sli.Margin = new Thickness(1, 1, 1, 1);
                        sli.XamlCanvas = XamlWriter.Save(cv);
                        sli.IconPath = MakePageIcon(docPath, 400, 225, sli.IconPath);
                        sli.ImgWidth = bitmapSource.Width; sli.ImgHeight = bitmapSource.Height;
                        sli.IsUnit = true;
                        sli.strImgPath = docPath;

                        // panel add
                        WrapPanel pnl = (WrapPanel)scrollview.Content;
                        if (PowerInkWindow.Instance.PivotSli != null)
                        {
                            int ix = getIndex(PowerInkWindow.Instance.PivotSli);
                            if ((0 <= ix) && (ix < pnl.Children.Count))
                            {
                                pnl.Children.Insert(ix + 1, sli);
                            }
                            else pnl.Children.Add(sli);
                        }
                        else pnl.Children.Add(sli);

                        PowerInkWindow.Instance.PivotSli = sli;

                        sli.MouseLeftButtonDown += sli_MouseLeftButtonDown;
                        sli.MouseLeftButtonUp += sli_MouseLeftButtonUp;

                        if (m_selectedPageHolder != null)
                            m_selectedPageHolder.IsSelected = false;
                        m_selectedPageHolder = sli;
                        pageChangedHandlers(m_selectedPageHolder);
                        m_selectedPageHolder.IsSelected = true;
                    }
                    NotifyPropertyChanged("PageCount");
                }
                catch (Exception ex)
                {
                    if (gifPlay != null)
                        gifPlay = PowerInkWindow.gifPlay_Program_Kill(gifPlay);
                    // Paths containing "ScrCut" get no error processing here.
                    if (docPath.IndexOf("ScrCut") == -1)
                        office2XpsErrorProcess(ex.Message);
                }
                // This runs even when the inner try failed, since that catch does not rethrow. The
                // timer then fires its handler after 500 ms.
                pW.canvasInkPresenterSizeSync();    //work for stretch none
                ImportImageAfterProcess_Timer = new DispatcherTimer();
                ImportImageAfterProcess_Timer.Interval = TimeSpan.FromMilliseconds(500);
                ImportImageAfterProcess_Timer.Tick += new EventHandler(ImportImageAfterProcess_Timer_Tick);
                ImportImageAfterProcess_Timer.Start();
            }
            catch (Exception ex)
            {
                if (gifPlay != null)
                    gifPlay = PowerInkWindow.gifPlay_Program_Kill(gifPlay);
                Utils.MessageBoxShowError(ex);
                office2XpsErrorProcess(ex.Message);
            }
            finally
            {
                if (gifPlay != null)
                    gifPlay = PowerInkWindow.gifPlay_Program_Kill(gifPlay);
            }
        }
        /// <summary>
        /// Linear search by reference. It returns -1 when the page is not in the panel, and callers
        /// then append at the end.
        /// </summary>
        public int getIndex(PageHolder pageHolder)
        {
            int ix = -1;
            WrapPanel pnl = (WrapPanel)scrollview.Content;
            for (int i = 0; i < pnl.Children.Count; i++)
                if (pnl.Children[i] == pageHolder)
                {
                    ix = i;
                    break;
                }
            return ix;
        }
    }
}
