using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Ink;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Printing;
using PowerInkLib;

namespace ValdeFen
{
    /// <summary>
    /// Positions the main panel can be aligned to.
    /// </summary>
    public enum MainAlingPos
    {
        AlignBottom, AlignLeft, AlignRight, AlignTop, AlignCenter
    }
    /// <summary>
    /// Contract for the page navigator. Pages are PageHolder items backed by PowerInkCanvas. It
    /// covers importing, exporting, printing and moving between pages.
    /// </summary>
    public interface IPageNaviPopup
    {
        /// <summary>
        /// docPath is passed by ref, so the implementation can change the caller's path.
        /// </summary>
        BitmapImage isBigFile(ref string docPath);
        PageHolder AddEmplyPage(int index);
        PageHolder AddNewCanvas(PowerInkCanvas dc);
        void ArrangeIfFirst(Boolean isLeftArrange);
        void btnDeletePage_Click(object sender, RoutedEventArgs e);
        Boolean CanGoNextPage();
        Boolean CanGoPrevPage();
        PageHolder CopyCanvas(PowerInkCanvas dc, PageHolder CurSli, int index);
        Int32 currentPage { get; }
        void DoNotUseTooltip();
        void ExpandToRight();
        void ExportToBmp();
        string ExportToBmp(string filename);
        void ExportToGif();
        void ExportToJpeg();
        void ExportToJpeg(PowerInkCanvas tgt);
        void ExportToJpegAll(string path = "");
        string ExportToJpegForMail();
        string[] ExportToJPGAllForMail();
        void ExportToPdf();
        string ExportToPdfForMail();
        void ExportToPng();
        /// <summary>
        /// zscale defaults to 1.0.
        /// </summary>
        string ExportToPng(string filename, double zscale = 1.0);
        void ExportToTiff();
        void ExportToXps();
        bool ExportWorkbookToPdf(string workbookPath, string outputPath);
        PowerInkCanvas GetPageCanvasInfo(int pageIndex);
        bool GetShowFirst();
        int GoNextPage(PageHolder c);
        int GoPrevPage(PageHolder c);
        Boolean ImportDocFile(string docPaths);
        /// <summary>
        /// bShowDialogDocSel defaults to true, so callers that want no document selection dialog
        /// must pass false.
        /// </summary>
        Boolean ImportDocFile(string[] docPaths, bool bShowDialogDocSel = true);
        void ImportExcelToXps(string docPath);
        void ImportHwpToXps(string docPath);
        void ImportImage(string docPath, int nStretch);
        void ImportImageForReplace(string docPath, int nStretch);
        PageHolder ImportImageNoMove(string docPath, int nStretch);
        PageHolder ImportImageNoMove2(string docPath, double zoomRatio);
        /// <summary>
        /// The same dialog default as ImportDocFile applies here.
        /// </summary>
        string[] ImportPdf(string docPath, bool bShowDialogDocSel = true);
        void ImportPptToXps(string docPath);

        /// <summary>
        /// Several event types are nested in PageNavi2018, which ties this interface to that
        /// class.
        /// </summary>
        event PageNavi2018.ImportPptToXpsEventHandler ImportPptToXpsEvent;

        void ImportXps(string docPath);
        /// <summary>
        /// Exposed so callers holding only the interface can build the control's XAML content.
        /// </summary>
        void InitializeComponent();
        PageHolder InsertNewCanvas(PageHolder sli, PowerInkCanvas dc);
        int InspectPageNumber(PageHolder c);
        bool IsCombineDocument { get; set; }
        event PageNavi2018.EventIsFirstPage IsFirstPage;
        event PageNavi2018.EventIsLastPage IsLastPage;
        string MakePageIcon(PowerInkCanvas FilePath, double w, double h, string oldIconPath);
        string MakePageIcon(string FilePath, double w, double h, string oldIconPath);
        void miExportToJpg_Click(object sender, RoutedEventArgs e);
        void miExportToXps_Click(object sender, RoutedEventArgs e);
        void miNewDoc_Click(object sender, RoutedEventArgs e);
        void miOpenDoc_Click(object sender, RoutedEventArgs e);
        void miSave_Click(object sender, RoutedEventArgs e);
        void miSaveAs_Click(object sender, RoutedEventArgs e);
        void OpenDocuFile(string fileName);
        event PageNavi2018.PageChangedHandler PageChanged;
        Int32 PageCount { get; }
        event PageNavi2018.PageCountChangedHandler PageCountChanged;
        event PageNavi2018.EventPageCounterViewer PageCounterViewer;
        string PageDocuFile { get; set; }
        event PageNavi2018.PageImportHandler PageImporting;
        string PptToXps(string docPath);
        /// <summary>
        /// curPage is optional and defaults to null.
        /// </summary>
        void PrintPages(Boolean bThriftPrint, Boolean bAllPagePrint, PageHolder curPage = null);
        event PageNavi2018.EventProgress Progressed;
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        event PageNavi2018.removed_tail_ptscreenHangler removed_tail_ptscreen;
        void SaveAndAddNewPage(PageHolder CurSli, PowerInkCanvas canvas);
        void SaveCanvas(PageHolder curSli, PowerInkCanvas dc);
        event PageNavi2018.EventSaveCanvasAfterProcess SaveCanvasAfterProcess;
        void SaveToFile();
        void SaveToNewFile();
        void ScrollToItem(System.Windows.FrameworkElement element);
        PageHolder SelectedPageHolder { get; }
        /// <summary>
        /// sli is passed by ref, so the implementation can replace the caller's PageHolder.
        /// </summary>
        void SetFlowDirection(ref PageHolder sli);
        void SetShowFirst();
        void Shurink();

        string getPageDocuFileSubFolder();

        void InvokePageChanged(PageHolder ph);
        void removeAllPageList();
        void setVisibility(Visibility vi);
        void currentPageNewed(PowerInkWindow mw);
        void setOpacity(double d);
        double getOpacity();
        void GotoPage(PageHolder pivotPage);
        /// <summary>
        /// These overloads mirror the two UIElement.BeginAnimation signatures.
        /// </summary>
        void setBeginAnimation(DependencyProperty dp, System.Windows.Media.Animation.DoubleAnimation da, System.Windows.Media.Animation.HandoffBehavior hb);
        void setBeginAnimation(DependencyProperty dp, System.Windows.Media.Animation.AnimationTimeline animation);
        object getScrollviewContent();
        bool getIsVisible();
        PageHolder getSelectedPageHolder();
        void setSelectedPageHolder(PageHolder ph);
        void GoPageIndex(int idx);
        int getPageIndex();
        string XlsToXps(string docPath);
        string[] PdfToXps(string fileName);
        string[] HwpToXps(string docPath);
        System.Collections.Generic.Dictionary<String, String> getDictIconFileThumbList();
        void setIsSkipBackgroundColorBeforeColor(bool b);
        void calcCurrentPage(PageHolder mCurSli);
        string DocToXps(string docPath);
        Visibility getVisibility();
        void ReplaceImage(string sPath, int p);
        void InsertImage(string sPath, int p);
        Size getDesiredSize();
        void doUpdateLayout();
        DependencyObject getParent();
        System.Windows.Media.TranslateTransform getPageExplorer_Offset();
        void doSelect1Page();
        void initPageTotalCount();
        void selectIndex(int idx);
        int getIndex(PageHolder pageHolder);
        double getPdfZoomScale();
        void setPdfZoomScale(double d);
        bool getOnImportIWB();
        /// <summary>
        /// silently defaults to false.
        /// </summary>
        void setPageNumber(int pg_num, bool silently = false);
        System.Windows.Controls.Primitives.ToggleButton getBtnUseVisualBrush();
        /// <summary>
        /// These add* methods attach handlers to the implementing control's events for callers that
        /// hold only the interface.
        /// </summary>
        void addKeyDown(KeyEventHandler p);
        void setScaleXY(double scaleFactor);
        void addMouseWheel(MouseWheelEventHandler h);
        void addIsVisibleChanged(DependencyPropertyChangedEventHandler ev);
        void addGotFocus(RoutedEventHandler ev);
        void addScrollviewScrollChanged(System.Windows.Controls.ScrollChangedEventHandler ev);
        bool getIsImportBottom();
        void setIsImportBottom(bool b);
        void addPageImporting(PageNavi2018.PageImportHandler ev);
        void addPageChanged(PageNavi2018.PageChangedHandler ev);
        void addProgressed(PageNavi2018.EventProgress ev);
        System.Windows.UIElement getUIElement();
        void doMode(bool isPTMode);
        double getHeight();
        /// <summary>
        /// getX and doA03Action match the IContentsLibControl signatures, so one public method in a
        /// class implementing both interfaces satisfies both.
        /// </summary>
        int getX(bool bv);
        void doA03Action(int act_id, bool orHide = false);
        void setPageDocuFileSubFolder(string s);

        System.Windows.Controls.ScrollViewer getScrollview();
        /// <summary>
        /// This overload has no oldIconPath, unlike the other MakePageIcon overloads.
        /// </summary>
        string MakePageIcon(PowerInkCanvas dc, double w, double h);
        string getDeletedNeededFileName();
        void setDeletedNeededFileName(string s);
    }

}
