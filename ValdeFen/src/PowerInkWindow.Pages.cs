using PenTouchCommon;
using PowerInkLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ValdeFen
{
    /// <summary>
    /// The pages part of the main window: the page navigator PageNavi2018 (pages, board
    /// files, document import, export, print and the contents library), the current page, and
    /// the page commands.
    /// </summary>
    public partial class PowerInkWindow
    {
        /// <summary>The page navigator; also the contents-library panel (IContentsLibControl).</summary>
        public IPageNaviPopup pageExplorer;

        /// <summary>The page shown on the canvas.</summary>
        public PageHolder CurSli;
        /// <summary>The page after which imported pages are inserted.</summary>
        public PageHolder PivotSli;
        /// <summary>The page of the presentation (PT) mode; it is not saved like the others.</summary>
        public PageHolder PTModeSli;
        /// <summary>The page background a new page and the eraser use.</summary>
        public Brush presentBgBrush = Brushes.White;
        /// <summary>Set while a save is asked for from code, so the one-time .bdf notice is not shown.</summary>
        public bool bDoNotNotiBDFfirst;
        /// <summary>True while pages are printed.</summary>
        public bool BNS_mutex_on4;
        /// <summary>Overlay that greys the board while a page deletion is asked for.</summary>
        public Grid grayedGrid;
        /// <summary>Page to show when a combined document import ends; -1 for none.</summary>
        public int doCombineDocumetVisibleAutoInvokeSavedPage = -1;

        public static bool bSplashNotNeed;
        /// <summary>Screen width / height.</summary>
        public static double ratioScr = 16.0 / 9.0;
        /// <summary>Screen scaling (device pixels per WPF unit), 1.25 at 120 dpi.</summary>
        public static double ratioY = 1.0;
        /// <summary>Top offset of the board's drawing area on the screen.</summary>
        public static double rectOffset = 0.0;

        // Contents library (the navigator's second panel).
        public static string strContentsLibDirectory
        {
            get { return RegiHelperSrc.Instance.ContentsLibDirectory; }
        }
        public static string strContentsLibDirectory_Clip;
        public static int posContentLibDirStringLen_Clip;
        public ListBox dragSource;
        public bool isTreeViewOpening_Clip;

        partial void InitPages()
        {
            ratioScr = SWidth() / SHeight();
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen != null && SHeight() > 0)
            {
                ratioY = screen.Bounds.Height / SHeight();
            }
            if (RegHelperCom.CurrentScreen == null)
            {
                RegHelperCom.CurrentScreen = System.Windows.Forms.Screen.PrimaryScreen;
            }
            if (strContentsLibDirectory_Clip == null)
            {
                strContentsLibDirectory_Clip = Path.Combine(PowerInkConfig.DataRootPath, "@ClipArt");
            }

            grayedGrid = new Grid();
            grayedGrid.Background = new SolidColorBrush(Color.FromArgb(0x60, 0x80, 0x80, 0x80));
            grayedGrid.Visibility = Visibility.Collapsed;
            LayoutRoot.Children.Add(grayedGrid);

            PageNavi2018 navi = new PageNavi2018();
            PageNavi2018.Instance = navi;
            pageExplorer = navi;
            navi.PageChanged += pageExplorer_PageChanged;
            navi.PageImporting += pageExplorer_PageImporting;
            navi.Progressed += pageExplorer_Progressed;
            // First/last page decide whether the previous/next page commands can run.
            navi.IsFirstPage += (s, b) => CommandManager.InvalidateRequerySuggested();
            navi.IsLastPage += (s, b) => CommandManager.InvalidateRequerySuggested();
            navi.SaveCanvasAfterProcess += (sli, c) => pageExplorer.SaveCanvas(sli, c);
            navi.removed_tail_ptscreen += pageExplorer_removed_tail_ptscreen;
            navi.ImportPptToXpsEvent += docPath => pageExplorer.ImportPptToXps(docPath);
            navi.PageCountChanged += n => CommandManager.InvalidateRequerySuggested();
            navi.Visibility = Visibility.Hidden;
            navi.Margin = new Thickness(0, 40, 10, 0);
            Panel.SetZIndex(navi, 100);
            LayoutRoot.Children.Add(navi);

            // The library's root folders: teaching material and clip art.
            TreeViewItem root = navi.getContentLibTreeView().Items[0] as TreeViewItem;
            root.Tag = strContentsLibDirectory;
            TreeViewItem rootClip = navi.getContentLibTreeView_Clip().Items[0] as TreeViewItem;
            rootClip.Tag = strContentsLibDirectory_Clip;

            CommandBindings.Add(new CommandBinding(Commands.ShowPageNaviCmd, cmdShowPageNavi_Executed));
            CommandBindings.Add(new CommandBinding(Commands.GoPrevPageCmd, (s, e) => GoPrevPage(), (s, e) => e.CanExecute = pageExplorer.CanGoPrevPage()));
            CommandBindings.Add(new CommandBinding(Commands.GoNextPageCmd, (s, e) => GoNextPage(), (s, e) => e.CanExecute = pageExplorer.CanGoNextPage()));
            CommandBindings.Add(new CommandBinding(Commands.SaveCurrentPageCmd, (s, e) => pageExplorer.SaveAndAddNewPage(CurSli, canvas)));
            CommandBindings.Add(new CommandBinding(Commands.SaveDocumentCmd, cmdSaveDocument_Executed));
            CommandBindings.Add(new CommandBinding(Commands.OpenExternalFileCmd, (s, e) => pageExplorer.miOpenDoc_Click(s, null)));
            CommandBindings.Add(new CommandBinding(Commands.OpenOfficeCmd, cmdOpenOffice_Executed));
            CommandBindings.Add(new CommandBinding(Commands.PageListClearCmd, (s, e) => pageExplorer.miNewDoc_Click(s, null)));
            CommandBindings.Add(new CommandBinding(Commands.ContentsLibCmd, (s, e) => { pageExplorer.setVisibility(Visibility.Visible); pageExplorer.doA03Action(2); }));
            CommandBindings.Add(new CommandBinding(Commands.PagePrintSaveOneCmd, (s, e) => pageExplorer.PrintPages(true, false, CurSli)));
            CommandBindings.Add(new CommandBinding(Commands.PagePrintSaveAllCmd, (s, e) => pageExplorer.PrintPages(true, true)));
            CommandBindings.Add(new CommandBinding(Commands.PagePrintOriOneCmd, (s, e) => pageExplorer.PrintPages(false, false, CurSli)));
            CommandBindings.Add(new CommandBinding(Commands.PagePrintOriAllCmd, (s, e) => pageExplorer.PrintPages(false, true)));

            // The board starts with one blank page.
            PageHolder first = pageExplorer.AddEmplyPage(0);
            pageExplorer.setSelectedPageHolder(first);
            first.IsSelected = true;
            pageExplorer.InvokePageChanged(first);
        }

        /// <summary>Shows or hides the navigator on its page list.</summary>
        void cmdShowPageNavi_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (pageExplorer.getVisibility() == Visibility.Visible)
            {
                pageExplorer.setVisibility(Visibility.Hidden);
            }
            else
            {
                flushStrokesAll(null, null);
                pageExplorer.SaveCanvas(CurSli, canvas);
                pageExplorer.setVisibility(Visibility.Visible);
                pageExplorer.doA03Action(1);
            }
        }

        public void GoPrevPage()
        {
            if (pageExplorer.CanGoPrevPage())
            {
                pageExplorer.GoPrevPage(CurSli);
            }
        }

        public void GoNextPage()
        {
            if (pageExplorer.CanGoNextPage())
            {
                pageExplorer.GoNextPage(CurSli);
            }
        }

        /// <summary>
        /// Saves the board or exports its pages; the parameter (the menus' save buttons' Tag) names
        /// the format: bdf or iwb (the board file, the default; this program reads IWB files but
        /// keeps boards as .bdf), saveas, pdf, tiff, jpg (current page), jpgall (every page),
        /// png, bmp, gif, xps.
        /// </summary>
        void cmdSaveDocument_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string kind = e.Parameter == null ? "bdf" : e.Parameter.ToString().ToLower();
            switch (kind)
            {
                case "saveas": pageExplorer.SaveToNewFile(); break;
                case "pdf": pageExplorer.ExportToPdf(); break;
                case "tiff":
                case "tif": pageExplorer.ExportToTiff(); break;
                case "jpg":
                case "jpeg": pageExplorer.ExportToJpeg(); break;
                case "jpgall":
                    // Every page as a JPEG in a new folder under the data folder, then shown.
                    string[] files = pageExplorer.ExportToJPGAllForMail();
                    if (files != null && files.Length > 0)
                    {
                        Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(files[0]) + "\"");
                    }
                    break;
                case "png": pageExplorer.ExportToPng(); break;
                case "bmp": pageExplorer.ExportToBmp(); break;
                case "gif": pageExplorer.ExportToGif(); break;
                case "xps": pageExplorer.ExportToXps(); break;
                default: pageExplorer.SaveToFile(); break;
            }
        }

        /// <summary>Imports a document or picture the user picks, by its kind, into new pages.</summary>
        void cmdOpenOffice_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Documents|*.ppt;*.pptx;*.pps;*.ppsx;*.doc;*.docx;*.xls;*.xlsx;*.pdf;*.xps;*.hwp"
                + "|Pictures|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
            if (dlg.ShowDialog(this) == true)
            {
                // The import shows its new pages: the shown page keeps what was written on it first.
                flushStrokesAll(null, null);
                pageExplorer.SaveCanvas(CurSli, canvas);
                pageExplorer.ImportDocFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Shows the page the navigator selected: its saved content is put on the live canvas;
        /// a page never saved starts blank on the current background.
        /// </summary>
        void pageExplorer_PageChanged(PageHolder ph)
        {
            CurSli = ph;
            canvas.Strokes = new System.Windows.Ink.StrokeCollection();
            canvas.Children.Clear();
            if (ph == null)
            {
                return;
            }
            PivotSli = ph;
            if (ph.XamlCanvas == null)
            {
                canvas.Background = presentBgBrush ?? Brushes.White;
                canvas.Width = SWidth();
                canvas.Height = SHeight();
            }
            else
            {
                PowerInkCanvas src = XamlReader.Parse(ph.XamlCanvas) as PowerInkCanvas;
                canvas.Strokes = src.Strokes;
                UIElement[] children = src.Children.Cast<UIElement>().ToArray();
                src.Children.Clear();
                foreach (UIElement child in children)
                {
                    canvas.Children.Add(child);
                }
                canvas.Background = src.Background;
                canvas.Width = double.IsNaN(src.Width) ? SWidth() : src.Width;
                canvas.Height = double.IsNaN(src.Height) ? SHeight() : src.Height;
            }
            PrepareCanvasToStart(canvas);
            canvas.IsModified = false;
            pageExplorer.calcCurrentPage(ph);
        }

        /// <summary>While document pages are converted the canvas takes no input.</summary>
        void pageExplorer_PageImporting(bool bFirstPage)
        {
            canvas.IsEnabled = !bFirstPage;
        }

        void pageExplorer_Progressed(object sender, double percent)
        {
            ShowProgress(sender, percent);
        }

        /// <summary>A deleted page's screen capture (tail_ptscreen) is removed with it.</summary>
        void pageExplorer_removed_tail_ptscreen(string tail_ptscreen)
        {
            try
            {
                if (File.Exists(tail_ptscreen))
                {
                    File.Delete(tail_ptscreen);
                }
            }
            catch (IOException) { }
        }

        public static double SWidth()
        {
            return SystemParameters.PrimaryScreenWidth;
        }

        public static double SHeight()
        {
            return SystemParameters.PrimaryScreenHeight;
        }

        /// <summary>
        /// Shows the busy state (wait cursor) for a long job and returns the handle the caller
        /// keeps until gifPlay_Program_Kill; a running one is returned unchanged.
        /// </summary>
        public static Process playAniGif(Process aniGif)
        {
            if (aniGif == null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                aniGif = new Process();
            }
            return aniGif;
        }

        /// <summary>Ends the busy state of playAniGif; returns null for the caller to keep.</summary>
        public static Process gifPlay_Program_Kill(Process aniGif)
        {
            if (aniGif != null)
            {
                try
                {
                    if (!aniGif.HasExited) aniGif.Kill();
                }
                catch (InvalidOperationException) { }
                catch (System.ComponentModel.Win32Exception) { }
            }
            Mouse.OverrideCursor = null;
            return null;
        }

        /// <summary>The file's name without its folder.</summary>
        public static string getOnlyFileName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>path itself when no file has that name yet, else the first free name path_1.ext, path_2.ext ….</summary>
        public static string duplicateNotAllowFileName(string path)
        {
            if (!File.Exists(path)) return path;
            string dir = Path.GetDirectoryName(path);
            string name = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            for (int i = 1; ; i++)
            {
                string p = Path.Combine(dir, name + "_" + i + ext);
                if (!File.Exists(p)) return p;
            }
        }

        /// <summary>A picture file as an image source, read at once so the file is not kept open.</summary>
        public static ImageSource Bitmap2ImageSource(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            bi.EndInit();
            bi.Freeze();
            return bi;
        }

        /// <summary>
        /// The icon of a kind of file (ppt, xps, avi, mov, mpg, wmv, mp4, asf, mp3, wma, wav, doc,
        /// xls, pdf, hwp, folder): images\icon_&lt;kind&gt;.png under the program's folder, else the
        /// picture at path.
        /// </summary>
        public static ImageSource Bitmap2ImageSource(string kind, string path)
        {
            string icon = Path.Combine(PowerInkConfig.AppRootPath, "images", "icon_" + kind + ".png");
            ImageSource src = Bitmap2ImageSource(icon);
            return src ?? Bitmap2ImageSource(path);
        }

        /// <summary>A small thumbnail of a picture file for the library lists (decoded at 100 px wide, or 80 for clip art).</summary>
        public static ImageSource Bitmap2ImageSource_Clip(string path, string ext, bool bClip)
        {
            try
            {
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.DecodePixelWidth = bClip ? 80 : 100;
                bi.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
                bi.EndInit();
                bi.Freeze();
                return bi;
            }
            catch (Exception)
            {
                return Bitmap2ImageSource(ext, "");
            }
        }

        /// <summary>
        /// A board file made elsewhere names thumbnails under another data folder: the icon is
        /// looked for under this board's folder by its file name, else kept.
        /// </summary>
        public string repairBdfIcon(string iconPath)
        {
            if (string.IsNullOrEmpty(iconPath) || File.Exists(iconPath)) return iconPath;
            string local = Path.Combine(PowerInkConfig.DataRootPath, pageExplorer.getPageDocuFileSubFolder(), Path.GetFileName(iconPath));
            return File.Exists(local) ? local : iconPath;
        }

        /// <summary>Keeps the writing on the shown presentation page (slide number page) in its page.</summary>
        public void savePPTPageStroke(int page)
        {
            if (CurSli != null)
            {
                flushStrokesAll(null, null);
                pageExplorer.SaveCanvas(CurSli, canvas);
            }
        }

        /// <summary>A document's pages are all in: the navigator shows them.</summary>
        public void DocTransCompleteFirst()
        {
            pageExplorer.setVisibility(Visibility.Visible);
            pageExplorer.initPageTotalCount();
        }

        /// <summary>After a combined import, shows the page saved in doCombineDocumetVisibleAutoInvokeSavedPage, if any.</summary>
        public void doCombineDocumetVisibleAutoInvoke()
        {
            if (doCombineDocumetVisibleAutoInvokeSavedPage >= 0)
            {
                pageExplorer.GoPageIndex(doCombineDocumetVisibleAutoInvokeSavedPage);
                doCombineDocumetVisibleAutoInvokeSavedPage = -1;
            }
        }

        #region contents library
        /// <summary>Adds the sub-folders of item's folder (item.Tag) as child items, depth levels deep.</summary>
        public void subDirectoryInspect(ref TreeViewItem item, int depth)
        {
            string dir = item.Tag as string;
            if (depth < 1 || string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return;
            item.Items.Clear();
            foreach (string sub in Directory.GetDirectories(dir))
            {
                TreeViewItem child = new TreeViewItem();
                child.Header = Path.GetFileName(sub);
                child.Tag = sub;
                item.Items.Add(child);
                subDirectoryInspect(ref child, depth - 1);
            }
            item.IsExpanded = true;
        }

        /// <summary>Opens a library file: documents and pictures become pages; media files open in their player.</summary>
        public void fileViewer(object sender, string path)
        {
            flushStrokesAll(null, null);
            pageExplorer.SaveCanvas(CurSli, canvas);
            if (!pageExplorer.ImportDocFile(path))
            {
                try
                {
                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    Utils.MessageBoxShowError(ex);
                }
            }
        }

        /// <summary>Puts a clip-art picture on the shown page, in the middle of the screen.</summary>
        public void fileViewer_Clip(object sender, string path)
        {
            ImageSource src = Bitmap2ImageSource(path);
            if (src == null) return;
            Image img = new Image();
            img.Source = src;
            img.Width = Math.Min(src.Width, SWidth() / 2);
            img.Height = src.Height * img.Width / src.Width;
            img.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.IMAGE, img, path);
            InkCanvas.SetLeft(img, (SWidth() - img.Width) / 2);
            InkCanvas.SetTop(img, (SHeight() - img.Height) / 2);
            canvas.Children.Add(img);
            canvas.IsModified = true;
        }

        static string libraryPath(object sender)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe is Button && ((Button)fe).Content is FrameworkElement)
            {
                fe = (FrameworkElement)((Button)fe).Content;
            }
            return fe == null ? null : fe.Tag as string;
        }

        public void myStackPanelWrap_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string path = libraryPath(sender);
            if (path != null) fileViewer(sender, path);
        }

        /// <summary>A click selects the file in the list; a double click opens it.</summary>
        public void myStackPanelWrap_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null && b.Tag is int)
            {
                ((IContentsLibControl)pageExplorer).setListView_SelectedIndex((int)b.Tag);
            }
        }

        public void myStackPanelWrap_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                myStackPanelWrap_MouseDoubleClick(sender, null);
            }
        }

        public void myStackPanelWrap_StylusButtonDown(object sender, StylusButtonEventArgs e)
        {
            myStackPanelWrap_Click(sender, e);
        }

        /// <summary>A press on a clip-art tile puts the picture on the page.</summary>
        public void myButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string path = libraryPath(sender);
            if (path != null) fileViewer_Clip(sender, path);
        }

        /// <summary>
        /// A touch on a tile does what a press of the mouse on it does (a clip-art tile puts the
        /// picture on the page), once: the touch is handled, so it is not also promoted to that press.
        /// </summary>
        public void myButton_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            string path = libraryPath(sender);
            if (path == null) return;
            ListView clip = ((IContentsLibControl)pageExplorer).getListView_Clip();
            if (clip.IsAncestorOf((DependencyObject)sender)) fileViewer_Clip(sender, path);
            else fileViewer(sender, path);
            e.Handled = true;
        }

        public void myImage_StylusLeave(object sender, StylusEventArgs e)
        {
            ((UIElement)sender).ReleaseStylusCapture();
        }

        public void ImageButton_Click(object sender, RoutedEventArgs e)
        {
        }

        public void ImageButton_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>The clip-art tree shows the folders under the clip-art root.</summary>
        public void TreeView_Clip_Loaded(object sender, RoutedEventArgs e)
        {
            TreeView tv = sender as TreeView;
            if (tv == null || tv.Items.Count == 0) return;
            TreeViewItem root = tv.Items[0] as TreeViewItem;
            root.Tag = strContentsLibDirectory_Clip;
            isTreeViewOpening_Clip = true;
            subDirectoryInspect(ref root, 1);
            isTreeViewOpening_Clip = false;
        }

        public void TreeViewItem_Clip_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (item == null) return;
            foreach (object o in item.Items)
            {
                TreeViewItem child = o as TreeViewItem;
                if (child != null && child.Items.Count == 0)
                {
                    subDirectoryInspect(ref child, 1);
                }
            }
        }
        #endregion
    }
}
