using PowerInkLib;
/*
 * Imports page pictures into the page list, either one image file at a time or a whole folder of
 * JPEG pages, and stores each page as a PageHolder whose canvas is saved as XAML text.
 * ImportPdfAfterProcess walks the folder in name order and reports progress. It either gets one
 * holder per page from ImportImageNoMove2 or UnitDocBGProcessByPage, or, when IsCombineDocument is
 * set, lays the pages onto the presenter's canvas and saves that canvas into the current page
 * after the last one. PowerInkWindow.Instance.PivotSli is the shared insertion anchor: each new
 * holder goes right after it and then becomes it, so a run of pages keeps its order behind the
 * page that was current. ImportImage sizes a single picture against the screen by comparing aspect
 * ratios, inserts and selects its holder, and starts a 500 ms follow-up timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Threading;

namespace ValdeFen
{
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        #region ImportPdfAfterProcess(string) Pdf出力後のユニット取り込みの処理 
        /// <summary>
        /// Turns every JPEG in dirPath into pages. In combined mode, the first file becomes a new
        /// selected holder and each later file is placed on the presenter canvas one screen further
        /// down or right. Otherwise each file becomes its own holder. Any exception ends the whole
        /// loop with an error dialog, and pages added before it stay in the list.
        /// </summary>
        private void ImportPdfAfterProcess(string dirPath)
        {
            PowerInkWindow presenter = PowerInkWindow.Instance;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dirPath);
                // Files are ordered by name compared as text, so the numbering in the file names
                // decides the page order.
                var files = dir.GetFiles("*.jpg").OrderBy(f => f.Name).ThenBy(f => f.CreationTime);
                // xpsPageCount and xpsPageIndex are fields, not locals, so the progress math and
                // the last-page test below both read them while the loop runs.
                xpsPageCount = files.Count();
                this.xpsPageIndex = -1;
                // Anchors insertion at the page currently shown, so the first imported page lands
                // directly after it.
                PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                PageHolder firstPage = null;

                foreach (var docfile in files)
                {
                    this.xpsPageIndex++;

                    if (progressedHandlers != null)
                    {
                        // The second argument is the zero-based index scaled to a percentage. With
                        // 4 files it runs 0, 25, 50, 75. Inside the loop the count is at least
                        // one, so the division never divides by zero.
                        progressedHandlers(this, (xpsPageIndex * 100) / xpsPageCount); // prog                            
                        // Pumps pending window messages so the progress display can repaint while
                        // this loop holds the UI thread.
                        System.Windows.Forms.Application.DoEvents(); // prog
                    }

                    // The BitmapImage loads from the file URI, and its Width and Height are in
                    // device-independent units; they are copied into the holder's ImgWidth and
                    // ImgHeight.
                    BitmapImage bi = new BitmapImage(new Uri(docfile.FullName));

                    Image img = new Image();
                    img.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.IMAGE, img, docfile.FullName);
                    Panel.SetZIndex(img, 0);
                    img.Source = bi;
                    img.Visibility = System.Windows.Visibility.Visible;

                    // Transform order matters: the code below reaches the translation as
                    // Children[2], so the rotate, scale, translate, matrix order must stay fixed.
                    TransformGroup tg = new TransformGroup();
                    if (IsCombineDocument)
                    {
                        tg.Children.Add(new RotateTransform(0));
                        tg.Children.Add(new ScaleTransform(1, 1));
                        tg.Children.Add(new TranslateTransform(0, 0));
                        tg.Children.Add(new MatrixTransform());
                        img.RenderTransform = tg;                        
                        img.RenderTransformOrigin = new Point(0.5, 0.5);
                        img.IsHitTestVisible = false;

                        // Each combined page is 20 smaller than the screen in both directions, and
                        // the translation below adds 10, leaving a 10-unit margin on every side of
                        // every page.
                        img.Width = PowerInkWindow.SWidth() - 20;
                        img.Height = PowerInkWindow.SHeight() - 20;
                        
                        // Only the first file creates a new holder; every later file is drawn onto
                        // the presenter canvas, which is assumed to show this holder by then.
                        if (this.xpsPageIndex == 0)
                        {
                            PowerInkCanvas canvasTemp = new PowerInkCanvas();
                            canvasTemp.Width = PowerInkWindow.SWidth();
                            canvasTemp.Height = PowerInkWindow.SHeight();
                            // A brush with zero opacity makes the page background see-through;
                            // otherwise the page gets a white background.
                            if (IsBackgroundOpacity)
                            {
                                var br = new SolidColorBrush();
                                br.Opacity = 0;
                                canvasTemp.Background = br;
                            }
                            else
                            {
                                canvasTemp.Background = Brushes.White;
                            }
                            canvasTemp.Children.Add(img);
                            var holder = new PageHolder();
                            holder.CreateTime = DateTime.Now;
                            holder.Margin = new Thickness(1, 1, 1, 1);
                            // The holder keeps a snapshot of the canvas as XAML text, so the image
                            // must be fully set up before this line; later changes to img do not
                            // reach the holder.
                            holder.XamlCanvas = XamlWriter.Save(canvasTemp);
                            // The icon is rendered at 400 x 225 from the source image file.
                            holder.IconPath = MakePageIcon(docfile.FullName, 400, 225, holder.IconPath);
                            holder.strImgPath = docfile.FullName;
                            holder.ImgHeight = bi.Height;
                            holder.ImgWidth = bi.Width;
                            holder.IsUnit = false;
                            if (this.IsImportBottom)
                            {
                                holder.IsBottom = true;
                            }
                            else
                            {
                                holder.IsBottom = false;
                            }

                            // インサート
                            PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
                            // scrollview.Content must be a WrapPanel; any other content throws
                            // here and ends the import through the outer catch.
                            var wp1 = (WrapPanel)scrollview.Content;
                            if (PowerInkWindow.Instance.PivotSli != null)
                            {
                                // The new holder goes right after the anchor page. When the anchor
                                // index is -1 or not below the child count, it is appended at the
                                // end instead. An anchor that is the last child gives
                                // Insert(Count), which also appends.
                                int index = getIndex(PowerInkWindow.Instance.PivotSli);
                                if (-1 < index && index < wp1.Children.Count)
                                    wp1.Children.Insert(index + 1, holder);
                                else
                                    wp1.Children.Add(holder);
                            }
                            else
                                wp1.Children.Add(holder);

                            // The new holder becomes the anchor, so holders created later in this
                            // import are placed after it.
                            PowerInkWindow.Instance.PivotSli = holder;

                            // イベント
                            holder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                            holder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                            // The previous selection is cleared before the new holder is stored
                            // and passed to pageChangedHandlers, so only one holder ever has IsSelected set.
                            if (m_selectedPageHolder != null)
                                m_selectedPageHolder.IsSelected = false;
                            m_selectedPageHolder = holder;
                            pageChangedHandlers(m_selectedPageHolder); // #回想
                            m_selectedPageHolder.IsSelected = true;
                            // Skips the per-page notification and garbage collection at the end of
                            // the loop body; nothing else remains for the first page.
                            continue;
                        }
                        else
                        {
                            #region 縦に並べてく
                            // The if applies only to the try statement. A failure to parse the
                            // selected page's XAML is shown in a dialog and does not stop the
                            // import.
                            if (m_selectedPageHolder!=null)
                            try
                            {
                                XamlReader.Parse(m_selectedPageHolder.XamlCanvas);
                            }
                            catch (Exception ex) 
                            {
                                Utils.MessageBoxShowError(ex);      
                            }
                            // IsImportBottom stacks pages vertically; otherwise they run
                            // horizontally. Canvas and ink presenter grow to (index + 1) screens
                            // along that axis so the new page fits.
                            if (this.IsImportBottom)
                            {
                                if (IsPdfPart)
                                {
                                    // Example with a 1920 x 1080 screen and index 2: canvas height
                                    // 3240, and the page is moved to X 10, Y 10 + 2160 = 2170.
                                    presenter.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                    presenter.canvas.Width = PowerInkWindow.SWidth();
                                    presenter.inkPresenter.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                    presenter.inkPresenter.Width = PowerInkWindow.SWidth();
                                    // Inserting at child index 0 puts the page first in the canvas
                                    // child order, so at equal Z index it is drawn beneath strokes
                                    // and content already there.
                                    presenter.canvas.Children.Insert(0, img);
                                    ((TranslateTransform)tg.Children[2]).X = 10 ;
                                    ((TranslateTransform)tg.Children[2]).Y = 10 + PowerInkWindow.SHeight() * xpsPageIndex;
                                }
                                else
                                {
                                    presenter.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                    presenter.canvas.Width = PowerInkWindow.SWidth();
                                    presenter.inkPresenter.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                                    presenter.inkPresenter.Width = PowerInkWindow.SWidth();
                                    presenter.canvas.Children.Insert(0, img);
                                    ((TranslateTransform)tg.Children[2]).X = 10;
                                    ((TranslateTransform)tg.Children[2]).Y = 10 + PowerInkWindow.SHeight() * xpsPageIndex;
                                }
                            }
                            else
                            {
                                if (IsPdfPart)
                                {
                                    // Horizontal layout: with a 1920 x 1080 screen and index 2,
                                    // the canvas is 5760 wide and the page moves to X 10 + 3840 =
                                    // 3850, Y 10.
                                    presenter.canvas.Height = PowerInkWindow.SHeight();
                                    presenter.canvas.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                    presenter.inkPresenter.Height = PowerInkWindow.SHeight();
                                    presenter.inkPresenter.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                    presenter.canvas.Children.Insert(0, img);
                                    ((TranslateTransform)tg.Children[2]).X = 10 + PowerInkWindow.SWidth() * xpsPageIndex;
                                    ((TranslateTransform)tg.Children[2]).Y = 10;
                                }
                                else
                                {
                                    presenter.canvas.Height = PowerInkWindow.SHeight();
                                    presenter.canvas.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                    presenter.inkPresenter.Height = PowerInkWindow.SHeight();
                                    presenter.inkPresenter.Width = PowerInkWindow.SWidth() * (xpsPageIndex + 1);
                                    presenter.canvas.Children.Insert(0, img);
                                    ((TranslateTransform)tg.Children[2]).X = 10 + PowerInkWindow.SWidth() * xpsPageIndex;
                                    ((TranslateTransform)tg.Children[2]).Y = 10;
                                }
                            }
                            // After the last file, the whole presenter canvas is serialized into
                            // the current page, so every stacked page is saved in that one holder.
                            if (xpsPageIndex == xpsPageCount - 1)
                            {
                                // With no current page, the stacked canvas is not saved into any
                                // holder.
                                if (presenter.CurSli != null)
                                {
                                    presenter.CurSli.CreateTime = DateTime.Now;
                                    presenter.CurSli.Margin = new Thickness(1, 1, 1, 1);
                                    presenter.CurSli.XamlCanvas = XamlWriter.Save(presenter.canvas);
                                    // アイコン生成
                                    if (1 < xpsPageCount)
                                    {
                                        string strTemp = RegiHelperSrc.Instance.AppRootPath;
                                        string strTempXaml = "";
                                        if (this.IsImportBottom)
                                        {
                                            presenter.CurSli.IsBottom = true;
                                            strTempXaml = strTemp + Utils.SEPA + "height.png";
                                        }
                                        else
                                        {
                                            presenter.CurSli.IsBottom = false;
                                            strTempXaml = strTemp + Utils.SEPA + "width.png";
                                        }
                                        presenter.CurSli.strImgPath = strTempXaml;
                                        presenter.CurSli.IconPath = MakePageIcon(strTempXaml, 400, 225, presenter.CurSli.IconPath);
                                    }
                                    // The holder records the grown canvas size, e.g. 1920 x 3240
                                    // for three vertical pages on a 1080-high screen.
                                    presenter.CurSli.ImgHeight = presenter.canvas.Height;
                                    presenter.CurSli.ImgWidth = presenter.canvas.Width;
                                }
                            }
                            #endregion
                            // Clears the local references before the garbage collection at the end
                            // of the loop body. The image itself stays referenced by the presenter
                            // canvas.
                            bi = null;
                            tg = null;
                            img = null;
                        }
                    }
                    else
                    { // CombineDocumentでない場合
                        // rScale is 1, so the zoom depends only on the screen width, the image
                        // width and pdfZoomScale. Example: a screen 1920 wide, an image 960 wide
                        // and a pdfZoomScale of 1 give a zoom of 2.
                        double rScale = 1;
                        PageHolder pageHolder;
                        if (!windowOpenDocSel.UnitFitPage)
                        {
                            double zoom = m_FullScreenSize.Width / bi.Width * rScale * pdfZoomScale;
                            pageHolder = ImportImageNoMove2(docfile.FullName, zoom);
                        }
                        else
                        {
                            #region Unit

                            // Fit-to-page mode passes the fresh, still empty Image and
                            // TransformGroup, which the helper fills in.
                            pageHolder = UnitDocBGProcessByPage(docfile, bi, img, tg);
                            
                            #endregion
                        }
                        // Selects the first page made: the folder holds only the pages of the
                        // chosen range, so its first file is page PartFrom.
                        if(xpsPageIndex == 0)
                        {
                            // Page選択、属性情報ウインドウを更新
                            if (null != m_selectedPageHolder)
                                m_selectedPageHolder.IsSelected = false;
                            m_selectedPageHolder = pageHolder;
                            pageChangedHandlers(m_selectedPageHolder);
                            m_selectedPageHolder.IsSelected = true;
                            firstPage = pageHolder;
                        }
                    }
                    if (!IsCombineDocument)
                    {
                        // PageCount is raised after each separate page so the count updates during
                        // the import; in combined mode it is raised only once after the loop.
                        NotifyPropertyChanged("PageCount");
                    }
                    // Forces a collection after each page so decoded bitmaps from earlier pages
                    // can be released before the next file is loaded.
                    System.GC.Collect();
                }
                // As after an XPS import: ImportImageNoMove2 points the selection at each page it
                // makes, so the first page is selected again.
                if (firstPage != null)
                {
                    sli_MouseLeftButtonDown(firstPage, null);
                }
                NotifyPropertyChanged("PageCount");
            }
            catch (Exception ex)
            {
                // The exception is shown in an error dialog, and the import stops at the failing
                // file.
                string sText = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.imageFailed");
                Utils.MessageBoxShowError(ex);
            }
        }
        #endregion

        // 重ねひろげ、手描きでないファイルの取込所理array
        private PageHolder UnitDocBGProcessByPage(FileInfo fi, BitmapImage bmpSrc, Image img, TransformGroup tg)
        {
            // The caller passes an empty group; the fixed rotate, scale, translate, matrix order
            // makes Children[2] the translation that is zeroed below.
            tg.Children.Add(new RotateTransform(0));
            tg.Children.Add(new ScaleTransform(1, 1));
            tg.Children.Add(new TranslateTransform(0, 0));
            tg.Children.Add(new MatrixTransform());
            img.RenderTransform = tg;
            img.RenderTransformOrigin = new Point(0.5, 0.5);
            img.IsHitTestVisible = false;
            // The image is stretched to fill the page only when both the image and the screen are
            // landscape; any other combination keeps the Image default stretch.
            if (windowOpenDocSel.UnitFitPage && bmpSrc.Height < bmpSrc.Width && PowerInkWindow.SHeight() < PowerInkWindow.SWidth())
            {
                img.Stretch = Stretch.Fill;
            }
            PageHolder holder;
            PowerInkCanvas canvasTemp = new PowerInkCanvas();
            canvasTemp.Width = PowerInkWindow.SWidth();
            canvasTemp.Height = PowerInkWindow.SHeight();
            if (IsBackgroundOpacity)
            {
                var br = new SolidColorBrush();
                br.Opacity = 0;
                canvasTemp.Background = br;
            }
            else
            {
                canvasTemp.Background = Brushes.White;
            }
            canvasTemp.Children.Add(img);
            // The image is pinned to the page's top-left corner with no translation and sized to
            // exactly one screen.
            InkCanvas.SetLeft(img, 0);
            InkCanvas.SetTop(img, 0);
            ((TranslateTransform)tg.Children[2]).X = 0;
            ((TranslateTransform)tg.Children[2]).Y = 0;
            img.Width = PowerInkWindow.SWidth();
            img.Height = PowerInkWindow.SHeight();

            holder = new PageHolder();
            holder.CreateTime = DateTime.Now;
            holder.Margin = new Thickness(1, 1, 1, 1);
            // XamlWriter takes a snapshot of the canvas, so the image setup above has to be
            // finished before this call.
            holder.XamlCanvas = XamlWriter.Save(canvasTemp);
            holder.IconPath = MakePageIcon(fi.FullName, 400, 225, holder.IconPath);
            holder.ImgWidth = bmpSrc.Width;
            holder.ImgHeight = bmpSrc.Height;
            holder.strImgPath = fi.FullName;
            var wp1 = (WrapPanel)scrollview.Content;
            // Same insertion rule as in ImportPdfAfterProcess. Example: with the anchor at index
            // 3, page one goes to 4 and becomes the anchor, so page two goes to 5.
            if (PowerInkWindow.Instance.PivotSli != null)
            {
                int index = getIndex(PowerInkWindow.Instance.PivotSli);
                if (-1 < index && index < wp1.Children.Count)
                    wp1.Children.Insert(index + 1, holder);
                else
                    wp1.Children.Add(holder);
            }
            else
                wp1.Children.Add(holder);
            PowerInkWindow.Instance.PivotSli = holder;
            holder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
            holder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);

            // The holder is returned unselected; ImportPdfAfterProcess selects it when its index
            // matches PartFrom - 1.
            return holder;
        }

        #region ImportImage(string docPath, int nStretch) イメージ取り込み

        /// <summary>
        /// nStretch 0 fits the picture to the screen by aspect ratio. Any other value keeps the
        /// picture at natural size on a screen-sized page and shifts it up or down by the
        /// nStretch-based offset.
        /// </summary>
        public void ImportImage(string docPath, int nStretch)
        {
            System.Diagnostics.Process proc = null;
            // Starts the animated wait process; the finally block stops it on every path, and both
            // error handlers stop it earlier.
            proc = PowerInkWindow.playAniGif(proc);
            try
            {
                // Clearing the flag makes this import produce one separate page.
                IsCombineDocument = false;
                PowerInkWindow presenter = PowerInkWindow.Instance;

                try
                {
                    // 2018 BigSizeFIle対応
                    BitmapImage bi = isBigFile(ref docPath);

                    Image img = new Image();
                    img.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.IMAGE, img, docPath);
                    Panel.SetZIndex(img, 0);
                    img.Source = bi;
                    if (nStretch == 0)
                    { //xpsファイルの取込から
                        img.Stretch = Stretch.Fill; // 画面サイズに全開き気味
                    }
                    else
                    { //others
                        img.Stretch = Stretch.None;
                    }

                    TransformGroup tg = new TransformGroup();
                    tg.Children.Add(new RotateTransform(0));
                    tg.Children.Add(new ScaleTransform(1, 1));
                    tg.Children.Add(new TranslateTransform(0, 0));
                    tg.Children.Add(new MatrixTransform());
                    img.RenderTransform = tg;
                    img.RenderTransformOrigin = new Point(0.5, 0.5);
                    img.IsHitTestVisible = false;

                    if (IsCombineDocument)
                    {
                        ((TranslateTransform)tg.Children[2]).X = 10;
                        ((TranslateTransform)tg.Children[2]).Y = 10 + PowerInkWindow.SHeight() * this.xpsPageIndex;
                        img.Width = PowerInkWindow.SWidth() - 20;
                        img.Height = PowerInkWindow.SHeight() - 20;

                        if (IsBackgroundOpacity)
                        {
                            var br = new SolidColorBrush();
                            br.Opacity = 0;
                            presenter.canvas.Background = br;
                        }
                        else
                        {
                            presenter.canvas.Background = Brushes.White;
                        }
                        presenter.canvas.Children.Insert(0, img);
                        presenter.canvas.Height = PowerInkWindow.SHeight() * (xpsPageIndex + 1);
                    }
                    else
                    {
                        PowerInkCanvas canvasTemp = new PowerInkCanvas();

                        // With nStretch 0, the canvas size is left unset until the aspect-ratio
                        // switch below assigns it.
                        if (nStretch != 0)
                        {//xpsファイルの取込から
                            canvasTemp.Width = PowerInkWindow.SWidth();
                            canvasTemp.Height = PowerInkWindow.SHeight();
                        }
                        if (IsBackgroundOpacity)
                        {
                            var br = new SolidColorBrush();
                            br.Opacity = 0;
                            canvasTemp.Background = br;
                        }
                        else
                        {
                            canvasTemp.Background = Brushes.White;
                        }
                        canvasTemp.Children.Add(img);

                        // 位置補正
                        InkCanvas.SetLeft(img, 0);
                        if(nStretch == 0)
                        InkCanvas.SetTop(img, 0);
                        else
                        {
                            // Example with a canvas 1080 high and nStretch 1200: the first step
                            // gives 60. nStretch / 3 is integer division (1000 / 3 gives 333), and
                            // with ratioY 1 that term and the rectOffset scaling both drop out,
                            // leaving 60 + rectOffset.
                            double top = -(canvasTemp.Height - nStretch) / 2;
                            top -= ((nStretch / 3)) * (PowerInkWindow.ratioY - 1);
                            top = top - PowerInkWindow.rectOffset * (PowerInkWindow.ratioY -1) + PowerInkWindow.rectOffset;
                            // 微調整
                            if((int)(PowerInkWindow.ratioY* 100) == 125) 
                                top -= (nStretch)*(0.01666666666666666666666);
                            InkCanvas.SetTop(img, top);
                        }
                        ((TranslateTransform)tg.Children[2]).X = 0;
                        ((TranslateTransform)tg.Children[2]).Y = 0;

                        if (nStretch != 0) { //xpsファイルの取込から
                            img.Width = PowerInkWindow.SWidth();
                            img.Height = PowerInkWindow.SHeight();
                        }
                        // rateDif is the percentage by which rateImage falls short of ratioScr.
                        // With ratioScr 1.6, an 800 x 1000 image (rate 0.8) gives 50, so style 2;
                        // a 3000 x 1000 image (rate 3) gives -87.5, so style 1.
                        double rateImage = img.Source.Width / img.Source.Height;
                        int nStyle = 4; //Area
                        double g = img.Source.Height / PowerInkWindow.SHeight();
                        double g2 = img.Source.Width / PowerInkWindow.SWidth();
                        double rateDif = ((PowerInkWindow.ratioScr - rateImage) / PowerInkWindow.ratioScr) * 100;
                        // A non-zero nStretch sets style 5, which matches no case in the switch,
                        // so the page and image keep the screen size set above.
                        if (nStretch != 0)
                        { //xpsファイルの取込から
                            nStyle = 5;
                        }
                        else if (45 < rateDif)
                        {
                            nStyle = 2; //height
                        }
                        else if (rateDif < -45)
                        {
                            nStyle = 1; //width
                        }
                        else
                        {
                            nStyle = 4; //area
                        }

                        switch (nStyle)
                        {
                            case 1: // width
                                // Very wide images are scaled to the screen height. Example: 4000
                                // x 1000 on a 1920 x 1080 screen is at least 3648 wide, g is about
                                // 0.926, and the page becomes 4320 x 1080.
                                if (img.Source.Width >= PowerInkWindow.SWidth() * 1.9)
                                {
                                    // 横だけ大きく取込
                                    canvasTemp.Width = img.Source.Width / g;
                                    img.Width = canvasTemp.Width;
                                    canvasTemp.Height = PowerInkWindow.SHeight();
                                    img.Height = canvasTemp.Height;
                                }
                                else
                                {
                                    // Narrower images are fitted to the screen width. Example:
                                    // 3000 x 1000 on 1920 x 1080 gives g2 1.5625 and s 640, so the
                                    // image is 640 high and moved down (1080 - 640) / 2 = 220 to
                                    // center it.
                                    canvasTemp.Width = PowerInkWindow.SWidth();
                                    img.Width = canvasTemp.Width;
                                    double s = img.Source.Height / g2;
                                    if (s < PowerInkWindow.SHeight())
                                    {
                                        canvasTemp.Height = PowerInkWindow.SHeight();
                                        img.Height = s;
                                        InkCanvas.SetTop(img, (PowerInkWindow.SHeight() - s) / 2);
                                    }
                                    else
                                    {
                                        canvasTemp.Height = s;
                                        img.Height = canvasTemp.Height;
                                    }

                                    // The canvas height ends at the screen height on both paths.
                                    // Setting nStyle to 4 has no later effect because the switch
                                    // has already chosen this case.
                                    canvasTemp.Height = PowerInkWindow.SHeight();
                                    nStyle = 4;
                                }
                                break;
                            case 2: // height
                                // This test and the sizes below use the image's
                                // device-independent Width and Height.
                                if (bi.Height >= PowerInkWindow.SHeight() * 1.9)
                                {
                                    // 縦をでかくとる
                                    canvasTemp.Width = PowerInkWindow.SWidth();
                                    img.Width = canvasTemp.Width;
                                    canvasTemp.Height = img.Source.Height / g2;
                                    img.Height = canvasTemp.Height;
                                }
                                else
                                {
                                    // a is the image width when scaled to the screen height.
                                    // Example: 800 x 1000 on 1920 x 1080 gives a of about 864, and
                                    // the left offset (1920 - 864) / 2 = 528 centers it. When a is
                                    // at least the screen width, that offset is zero or negative.
                                    double a = img.Source.Width / g;
                                    if (a < PowerInkWindow.SWidth())
                                    {
                                        canvasTemp.Width = PowerInkWindow.SWidth();
                                        img.Width = a;
                                    }
                                    else
                                    {
                                        canvasTemp.Width = img.Source.Width / g;
                                        img.Width = canvasTemp.Width;
                                    }
                                    canvasTemp.Height = PowerInkWindow.SHeight();
                                    img.Height = canvasTemp.Height;
                                    InkCanvas.SetLeft(img, (PowerInkWindow.SWidth() - a) / 2);
                                }
                                break;
                            case 3: // 等倍
                                canvasTemp.Width = img.Source.Width;
                                canvasTemp.Height = img.Source.Height;
                                img.Width = canvasTemp.Width;
                                img.Height = canvasTemp.Height;
                                break;
                            case 4: // 引き伸ばし
                                // Ratios within 45 percent of the screen are stretched to exactly
                                // one screen, ignoring the image's own proportions.
                                canvasTemp.Width = PowerInkWindow.SWidth();
                                img.Width = canvasTemp.Width;
                                canvasTemp.Height = PowerInkWindow.SHeight();
                                img.Height = canvasTemp.Height;
                                break;
                        }

                        var holder = new PageHolder();
                        {
                            holder.CreateTime = DateTime.Now;
                            holder.Margin = new Thickness(1, 1, 1, 1);
                            holder.XamlCanvas = XamlWriter.Save(canvasTemp);
                            holder.IconPath = MakePageIcon(docPath, 400, 225, holder.IconPath);
                            holder.ImgWidth = bi.Width;
                            holder.ImgHeight = bi.Height;
                            // Marks the holder as a single imported image; pages made by the
                            // combined path are marked false instead.
                            holder.IsUnit = true;
                            holder.strImgPath = docPath;
                            var wp1 = (WrapPanel)scrollview.Content;
                            // Inserts after the anchor page, or appends when there is no anchor or
                            // its index is out of range, then makes this page the anchor.
                            if (PowerInkWindow.Instance.PivotSli != null)
                            {
                                int index = getIndex(PowerInkWindow.Instance.PivotSli);
                                if (-1 < index && index < wp1.Children.Count)
                                    wp1.Children.Insert(index + 1, holder);
                                else
                                    wp1.Children.Add(holder);
                            }
                            else
                                wp1.Children.Add(holder);
                            PowerInkWindow.Instance.PivotSli = holder;
                            holder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                            holder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                            // Page選択をリセットして、属性情報ウインドウを更新
                            if (null != m_selectedPageHolder)
                                m_selectedPageHolder.IsSelected = false;
                            m_selectedPageHolder = holder;
                            // 回想
                            pageChangedHandlers(m_selectedPageHolder); // 初期状況ではこれが一番うまく動く

                            m_selectedPageHolder.IsSelected = true;
                        }
                    }
                    // Raised only after a successful import; the inner catch skips it.
                    NotifyPropertyChanged("PageCount");
                }
                catch (Exception ex)
                {
                    if (proc != null)
                        proc = PowerInkWindow.gifPlay_Program_Kill(proc);
                    // Failures for paths containing "ScrCut" produce no error report; all others
                    // are passed to office2XpsErrorProcess with the exception message.
                    if (docPath.IndexOf("ScrCut") == -1)
                    {
                        office2XpsErrorProcess(ex.Message);
                    }
                }
                // Runs even after the inner catch has handled a failed load.
                presenter.canvasInkPresenterSizeSync();


                // A new timer replaces the field on every call. It fires on the UI dispatcher
                // after 500 ms, and its tick handler is attached here.
                ImportImageAfterProcess_Timer = new DispatcherTimer();
                ImportImageAfterProcess_Timer.Interval = TimeSpan.FromMilliseconds(500);
                ImportImageAfterProcess_Timer.Tick += new EventHandler(ImportImageAfterProcess_Timer_Tick);
                ImportImageAfterProcess_Timer.Start();
            }
            catch (Exception ex)
            {
                if (proc != null)
                    proc = PowerInkWindow.gifPlay_Program_Kill(proc);
                // Failures outside the image load, such as in the size sync or timer setup, are
                // shown in a dialog and also passed to office2XpsErrorProcess.
                Utils.MessageBoxShowError(ex);
                office2XpsErrorProcess(ex.Message);
            }
            finally
            {
                // Runs on every exit path, so the wait process does not outlive the import.
                if (proc != null)
                    proc = PowerInkWindow.gifPlay_Program_Kill(proc);
            }
        }
        #endregion
    }
}
