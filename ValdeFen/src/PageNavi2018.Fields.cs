/*
 * Holds the state that the page navigator's other pieces share: the page list, the shown page
 * number, the board file and its work folder, the import settings and the IWB reading state. The
 * constructor names the new board's work folder with a timestamp, puts an empty WrapPanel into the
 * scroll viewer to hold the page thumbnails, and sets two toggle buttons from the saved
 * configuration. The events attach, through accessors declared elsewhere, to the private delegates
 * here. Because of that, raising code must check those delegates for null before calling them.
 * IwbWalker carries the attributes of one IWB element walk as plain fields.
 */
using PenTouchCommon;
using PowerInkLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Xml.Linq;

namespace ValdeFen
{
    /// <summary>
    /// The state of the page navigator that its other pieces share: the constructor, the fields,
    /// the event types the interface names and the events' backing delegates.
    /// </summary>
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        /// <summary>
        /// PageChangedHandler and EventSaveCanvasAfterProcess hand over the affected PageHolder.
        /// EventProgress passes a percentage, and the first/last pair passes a flag about the shown
        /// page.
        /// </summary>
        public delegate void PageChangedHandler(PageHolder sli);
        public delegate void PageImportHandler(bool bFirstPage);
        public delegate void EventSaveCanvasAfterProcess(PageHolder sli, PowerInkCanvas canvas);
        public delegate void EventProgress(object sender, double percent);
        public delegate void EventIsFirstPage(object sender, bool bFirst);
        public delegate void EventIsLastPage(object sender, bool bLast);
        public delegate void removed_tail_ptscreenHangler(string tail_ptscreen);
        public delegate void PageCountChangedHandler(int pageCount);
        public delegate void EventPageCounterViewer(bool bShow);
        public delegate void ImportPptToXpsEventHandler(string docPath);

        /// <summary>The navigator the program runs; set by the main window when it creates it.</summary>
        public static IPageNaviPopup Instance;

        // Backing delegates of the events (PageChanged, PageImporting, SaveCanvasAfterProcess,
        // Progressed, IsLastPage, IsFirstPage, removed_tail_ptscreen, ImportPptToXpsEvent,
        // PageCountChanged, PageCounterViewer).
        PageChangedHandler pageChangedHandlers;
        PageImportHandler pageImportingHandlers;
        EventSaveCanvasAfterProcess saveCanvasAfterProcessHandlers;
        EventProgress progressedHandlers;
        EventIsLastPage isLastPageHandlers;
        EventIsFirstPage isFirstPageHandlers;
        removed_tail_ptscreenHangler removedTailPtscreenHandlers;
        ImportPptToXpsEventHandler importPptToXpsHandlers;
        PageCountChangedHandler pageCountChangedHandlers;
        EventPageCounterViewer pageCounterViewerHandlers;

        /// <summary>
        /// Raised through NotifyPropertyChanged. The page-list methods raise it with "PageCount"
        /// whenever pages are added or all are removed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        const double WIDTH232 = 232;
        const double PAGELSIT_HEIGHT = 640;

        /// <summary>
        /// A dependency property, so bindings follow the page number. Its default of 0 means no
        /// page is shown.
        /// </summary>
        public static readonly DependencyProperty currentPageProperty =
            DependencyProperty.Register("currentPage", typeof(int), typeof(PageNavi2018), new PropertyMetadata(0));

        /// <summary>The shown page's number, from 1; 0 while there is none.</summary>
        public int currentPage
        {
            get { return (int)GetValue(currentPageProperty); }
            set { SetValue(currentPageProperty, value); }
        }

        /// <summary>
        /// The page that getPageIndex reports. removeAllPageList sets it back to null.
        /// </summary>
        PageHolder m_selectedPageHolder;
        int m_PageCount;
        bool m_IsCombineDocument;
        bool m_ShowFirst;
        bool m_OnImportIWB;

        /// <summary>The board file the pages are saved to; "" while unsaved.</summary>
        public string PageDocuFile { get; set; }
        /// <summary>Folder under DataRootPath that holds this board's thumbnails and import work files.</summary>
        public string PageDocuFileSubFolder;
        /// <summary>
        /// The board file that was open before another file is opened.
        /// </summary>
        string mCurFileDoc;
        /// <summary>
        /// A 14-digit yyyyMMddHHmmss timestamp taken at construction and again for every new board.
        /// It names the work folder and is part of every generated thumbnail file name.
        /// </summary>
        string nowDateTime;
        string deletedNeededFileName = "";
        /// <summary>
        /// Keys are the paths of generated thumbnails. A thumbnail's entry is removed when it is
        /// replaced, and the whole map is cleared with the page list.
        /// </summary>
        Dictionary<String, String> dictIconFileThumbList = new Dictionary<string, string>();

        // Import state (set by windowOpenDocSel through PrintPageSetting and the public members).
        public bool IsPdfPart;
        public bool IsBackgroundOpacity;
        /// <summary>
        /// Defaults to true. It is read and set through getIsImportBottom and setIsImportBottom.
        /// </summary>
        public bool IsImportBottom = true;
        /// <summary>
        /// PartFrom and PartTo bound the page range of a partial import, counted from 1.
        /// </summary>
        public int PartFrom = 1;
        public int PartTo = 1;
        public int xpsPageCount;
        public int xpsPageIndex;
        public int pdfXpsPageCount;
        /// <summary>
        /// Read and written only through getPdfZoomScale and setPdfZoomScale. It starts at 1.0.
        /// </summary>
        double pdfZoomScale = 1.0;
        double progressPos;
        /// <summary>
        /// Set when a PDF is imported without the page-range dialog, either by ImportDocFile with
        /// the dialog off or by PdfToXps.
        /// </summary>
        bool bSkipPopupForPDF;
        bool isSkipBackgroundColorBeforeColor;
        /// <summary>True while no XPS import timer runs; an import waits for it in xpsTimerIsNullWaitWhile.</summary>
        bool xpsTimer_is_null = true;
        XpsDocument xpsDoc;
        FixedDocumentSequence docSeq;
        string xpsFilePath;
        string baseName;
        string baseTime;
        string pdfDirPath;
        string pdfPageNoFormat;
        PageHolder pageHolderStart;
        Process m_gifPlay_Program;
        Size m_FullScreenSize;
        DispatcherTimer ImportImageAfterProcess_Timer;
        /// <summary>Wait after unzipping an IWB file before its content.xml is read (ms).</summary>
        int delayzip = 500;

        // IWB reading: text position and style carried from element to element, the page size,
        // and the group (g) style defaults.
        double textPropertyX;
        double textPropertyY;
        double textPropertyFontSize = 12;
        Color textPropertyFontColor = Colors.Black;
        int canvasWidth;
        int canvasHeight;
        double first_page_width;
        double first_page_height;
        string gg_fill, gg_fill_opacity, gg_stroke, gg_stroke_dasharray, gg_stroke_linecap,
            gg_stroke_linejoin, gg_stroke_opacity, gg_stroke_width, gg_transform;

        // Floating panel and content library.
        bool on_sli_MouseLeftButtonDown;
        bool isDoubleClicked;
        bool isTreeViewOpening;
        /// <summary>
        /// -1 until a value is stored.
        /// </summary>
        int oldActId = -1;
        int posContentLibDirStringLen;
        string now_path;
        ListView dragSource;
        Point startMousePoint;
        double startTx;
        double startTy;
        double offsetPtX;
        double offsetPtY;
        /// <summary>
        /// Created once in the constructor and reused.
        /// </summary>
        DispatcherTimer hidetimer;

        // Mail export folder reuse.
        object selectedSubFolderSave;
        string destFolderSave;

        public PageNavi2018()
        {
            // Must run first, because scrollview and the toggle buttons come from the markup.
            InitializeComponent();
            nowDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The work folder is named after the timestamp, so each board writes its thumbnails
            // and work files into a folder of its own.
            PageDocuFileSubFolder = nowDateTime;
            // An empty name marks the board as not yet saved to a file.
            PageDocuFile = "";
            m_FullScreenSize = new Size(PowerInkWindow.SWidth(), PowerInkWindow.SHeight());
            // All page-list code casts this content to WrapPanel. Its children are PageHolders in
            // page order, so a child's index is the page index from 0.
            scrollview.Content = new WrapPanel();
            btnStayOpen.IsChecked = PowerInkConfig.PageExplorerStayOpen;
            btnUseVisualBrush.IsChecked = PowerInkConfig.UseVisualBrushInPageExplorer;

            // Hides the panel a while after the pointer left it, unless it is to stay open.
            hidetimer = new DispatcherTimer();
            // The panel hides three seconds after the timer is started.
            hidetimer.Interval = TimeSpan.FromSeconds(3);
            hidetimer.Tick += (s, e) =>
            {
                // Stopped first, so each Start gives at most one tick.
                hidetimer.Stop();
                // Checked again at tick time: a pointer that has come back over the panel, or the
                // stay-open setting, keeps the panel shown. Hidden keeps the panel's layout space.
                if (!PowerInkConfig.PageExplorerStayOpen && !IsMouseOver)
                {
                    Visibility = Visibility.Hidden;
                }
            };
        }

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                // The handler list is checked for null first, because an event with no subscribers
                // is null.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>Empties a collection of children, strokes or pages in one call.</summary>
        public void smartClear(IList list)
        {
            // A null list is ignored rather than throwing.
            if (list != null)
            {
                list.Clear();
            }
        }

        private void floatMoveThumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Records the pointer position relative to the main window and the panel offset at the
            // moment the drag starts.
            startMousePoint = Mouse.GetPosition(Application.Current.MainWindow);
            startTx = pageExplorer_Offset.X;
            startTy = pageExplorer_Offset.Y;
        }

        /// <summary>Fields of the IWB element walker Walk() (see PageNavi2018.IwbWalker.cs).</summary>
        private sealed partial class IwbWalker
        {
            /// <summary>
            /// The navigator whose fields and import state the walk uses.
            /// </summary>
            public PageNavi2018 navigator;
            public IEnumerable<XElement> childList;
            public string vname, vvalue, iwb_dirfull;
            /// <summary>
            /// The page and canvas that elements are being added to. pageIdx and pageCnt give the
            /// walk's position among the pages in sliList.
            /// </summary>
            public PageHolder CurSli;
            public PowerInkCanvas canvas;
            public int pageIdx, pageCnt;
            public List<PageHolder> sliList;
            /// <summary>
            /// Delegates that the walk keeps alongside its attributes.
            /// </summary>
            public Action action, innerAction;
            public string a_id, a_requiredExtensions, a_href;
            /// <summary>
            /// Attribute values are kept as the strings read from the element, one field per
            /// attribute and element kind.
            /// </summary>
            public string circle_cx, circle_cy, circle_fill, circle_fill_opacity, circle_id, circle_r, circle_stroke,
                circle_stroke_dasharray, circle_stroke_linecap, circle_stroke_opacity, circle_stroke_width, circle_transform;
            public string ellipse_cx, ellipse_cy, ellipse_fill, ellipse_fill_opacity, ellipse_id, ellipse_rx, ellipse_ry,
                ellipse_stroke, ellipse_stroke_dasharray, ellipse_stroke_linecap, ellipse_stroke_opacity, ellipse_stroke_width,
                ellipse_transform;
            public string g_fill, g_fill_opacity, g_stroke, g_stroke_dasharray, g_stroke_linecap, g_stroke_linejoin,
                g_stroke_opacity, g_stroke_width, g_transform;
            public string image_fill_opacity, image_height, image_href, image_id, image_transform, image_width, image_x,
                image_y, image_requiredExtension;
            public string line_id, line_stroke, line_stroke_dasharray, line_stroke_linecap, line_stroke_opacity,
                line_stroke_width, line_transform, line_x1, line_x2, line_y1, line_y2;
            public string page_height, page_id, page_width;
            public string[] polygon_points, polyline_points;
            public string polygon_fill, polygon_fill_opacity, polygon_id, polygon_stroke, polygon_stroke_dasharray,
                polygon_stroke_linecap, polygon_stroke_linejoin, polygon_stroke_opacity, polygon_stroke_width, polygon_transform;
            public string polyline_id, polyline_pressures, polyline_stroke, polyline_stroke_dasharray, polyline_stroke_linecap,
                polyline_stroke_linejoin, polyline_stroke_opacity, polyline_stroke_width, polyline_transform;
            public string rect_fill, rect_fill_opacity, rect_height, rect_id, rect_stroke, rect_stroke_dasharray,
                rect_stroke_linecap, rect_stroke_linejoin, rect_stroke_opacity, rect_stroke_width, rect_transform, rect_width,
                rect_x, rect_y;
            public string text_fill, text_font_family, text_font_size, text_font_stretch, text_font_style, text_font_weight,
                text_id, text_transform, text_x, text_y;
            public string textarea_fill, textarea_font_family, textarea_font_size, textarea_font_stretch, textarea_font_style,
                textarea_font_weight, textarea_height, textarea_id, textarea_text_align, textarea_text_decoration,
                textarea_transform, textarea_width, textarea_x, textarea_y;
            public string tspan_fill, tspan_font_family, tspan_font_size, tspan_font_stretch, tspan_font_style,
                tspan_font_weight, tspan_id, tspan_text_align, tspan_text_decoration, tspan_transform, tspan_x, tspan_y;
            public string video_height, video_href, video_id, video_transform, video_width, video_x, video_y,
                video_requiredExtension;
        }

        private sealed partial class ActionInvoker
        {
            /// <summary>
            /// The single delegate this holder carries.
            /// </summary>
            public Action action;
        }
    }
}
