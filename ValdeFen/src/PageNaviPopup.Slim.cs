using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.ComponentModel;
using System.Printing;
using System.Xml.Linq;
using PowerInkLib;
#if sautil
using MsgPage = ValdeFen.MainWindow;
#endif
#if symbol
using System.Windows.Media.Effects;
#endif
namespace ValdeFen
{
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        public MsgPage ParentPage { get { return _ParentPage; } }
        public void RefreshPageVisual()
        {

            DisposeLastThumbRendering();
            FillSlideItems();
        }
        List<PageHolder> lastSliList;
        private void DisposeLastThumbRendering()
        {
            if (lastSliList != null)
                foreach (var pageHolder in lastSliList)
                    pageHolder.RemoveThumbRefNSrc();
        }

        public void Destroy()
        {
            DisposeLastThumbRendering();
        }
        public void ClearBookMarkFlag()
        {
            foreach (var itm in this.wpList.Children.OfType<PageNaviItemSlim>())
            {
                if (itm.CurPageHolder.BookMarkFlag)
                {
                    itm.CurPageHolder.SetBookMarkFlag();
                    itm.UpdateBookMarkFlag();
                    itm.btnBookMark.hot = false;
                }
            }

        }
        PageHolder _curPageHolder;

        public ScrollViewer Sv { get;  set; }

        public void ScrollToVerticalOffset(double pos)
        {
            Sv.ScrollToVerticalOffset(pos);
        }
        private MsgPage _ParentPage;
        public PageNaviPopup(MsgPage parent, ScrollViewer sv)
        {
            try
            {
                BtnHighlight.DefaultHighlightColor = PowerTouchSettingSlim.Instance.NavigationItemBorderColor;
                BtnHighlight.DefaultHighlightActiveColor = PowerTouchSettingSlim.Instance.NavigationItemBorderActiveColor;
                this.Sv = sv;
                _ParentPage = parent;
                InitializeComponent();
                ConnectLayoutEvents();
                this.scrollview.ScrollChanged +=new ScrollChangedEventHandler(scrollview_ScrollChanged);
#if sautil
                InkPolyLineEraserUtil.FuncBgPageAssign = (page) => { parent.setIWBPageView(page); };
#endif
                pageExplorer.Show();
                this.scrollview.PreviewMouseWheel += new
                    System.Windows.Input.MouseWheelEventHandler(scrollview_PreviewMouseWheel);
                this.scrollview.PreviewMouseMove += new MouseEventHandler(scrollview_PreviewMouseMove);
                this.scrollview.PreviewMouseLeftButtonDown += 
                    new MouseButtonEventHandler(PageNaviPopup_PreviewMouseLeftButtonDown);

                this.DataContext = this;
                HideWindow();
                canvas.Background = new SolidColorBrush(Colors.Transparent);
                canvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                canvas.Visibility = Visibility.Collapsed;
                this.Loaded +=
               new System.Windows.RoutedEventHandler(PageNaviPopup_Loaded);
                
            }
            catch (Exception ex)
            {
                AppLib.Log(true, ex, "PageNaviPopup 생성자함수 에러");
            }
        }

        private void ConnectLayoutEvents()
        {
            RootLayout.KeyDown += new KeyEventHandler(scrollview_PreviewKeyDown);
            floatMoveThumb.DragDelta += new DragDeltaEventHandler(floatMoveThumb_DragDelta);
            LayoutWrapTools.KeyDown += new KeyEventHandler(scrollview_PreviewKeyDown);
            btnNewPage.Click += new RoutedEventHandler(btnInsertPage_Click);
            btnAddPage.Click += new RoutedEventHandler(btnAddPage_Click);
            btnPageMoveUp.Click += new RoutedEventHandler(btnPageMoveUp_Click);
            btnPageMoveDown.Click += new RoutedEventHandler(btnPageMoveDown_Click);
            btnDeletePage.Click += new RoutedEventHandler(btnDeletePage_Click);
            btnHideWindow.Click += new RoutedEventHandler(btnHideWindow_Click);
            scrollview.KeyDown += new KeyEventHandler(scrollview_PreviewKeyDown);
            wpList.PreviewKeyDown += new KeyEventHandler(scrollview_PreviewKeyDown);
            btnUseVisualBrush.Click += new RoutedEventHandler(btnUseVisualBrush_Click);
        }

        bool isFirstLoaded = false;
        void PageNaviPopup_Loaded(object sender, RoutedEventArgs e)
        {
           

            wpList.PreviewMouseRightButtonDown -=
                new MouseButtonEventHandler(wpList_PreviewMouseRightButtonDown);
            wpList.PreviewMouseRightButtonDown +=
                new MouseButtonEventHandler(wpList_PreviewMouseRightButtonDown);
            var sett = PowerTouchSettingSlim.Instance;
          
            if (!isFirstLoaded)
            {
                initBarClass(true);
                isFirstLoaded = true;   
            }
            RefreshPageVisual();
        }
        #region Navigation
        public void GO_CURRENT_SLI_PAGE_ICON()
        {
            if (this.CurSli != null)
            {
                var toItm = getPageSliPage(this.CurSli.Idx - 1);
                if (toItm == null)
                    return;
                var offset = toItm.NaviItem.TransformToAncestor(wpList).Transform(new Point(0, 0));

                Sv.ScrollToVerticalOffset(offset.Y);
                var nextItm = CurSli.Idx < CurSli.PageNavi.PageCnt ? getPageSliPage(CurSli.Idx)
                    : null;
                SetActiveIconEffect(toItm.NaviItem, nextItm == null ? "" : nextItm.NaviItem.Name);
            }
        }
        void scrollview_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            ScrollIfPossible(e.Delta);
            e.Handled = true;
        }

        private void ScrollIfPossible(int delta)
        {
            if(delta > 0)
            {
                if(getUpItem() != null)
 				scrollview.PageUp();
            } else
            {
                if(getDownItem() != null)
  				scrollview.PageDown();
            }
        }
#endregion
        public PageHolder CurSli {
            get { return _curPageHolder; }
            set { _curPageHolder = value; }
            }
        ScaleTransform stPageExplorerScale = null;
        #region Animate
        public void SetShowStateWithoutAnimate()
        {
            if (stPageExplorerScale == null)
            {
                stPageExplorerScale = popupPageExplorer.RenderTransform.CloneCurrentValue() as ScaleTransform;
                popupPageExplorer.RenderTransform = stPageExplorerScale;

            }

            stPageExplorerScale.ScaleX = 1;
            stPageExplorerScale.ScaleY = 1;
            IsShown = true;
        }
        public void ShowWindowWithAnimate()
        {
            if (IsShown || !btnUseVisualBrush.IsChecked.GetValueOrDefault())
                return;

            if (stPageExplorerScale == null) {
                stPageExplorerScale = RenderTransform as ScaleTransform;             
            }
            stPageExplorerScale.ScaleX = 1;
            stPageExplorerScale.ScaleY = 1;
            
#if !nonSupport
            DoubleAnimation da = AnimUtil.getVisibleAnimation(false);
            DoubleAnimation dastY = AnimUtil.getVisibleAnimation(false);
            stPageExplorerScale.ScaleX = 0;
            stPageExplorerScale.ScaleY = 0;
            double anim1stValue = 1.2;
            double anim2ndValue = 1.0;
            double durTimeAnim1 = 90;
            double durTimeAnim2 = 86;
		
            da.To = anim1stValue;
            da.Duration = new Duration(TimeSpan.FromMilliseconds(durTimeAnim1));
            da.AccelerationRatio = 0.36;
            dastY.To = anim1stValue;
            dastY.Duration = new Duration(TimeSpan.FromMilliseconds(durTimeAnim1));
            dastY.AccelerationRatio = 0.36;
            da.Completed +=(s,e) =>
            {
                DoubleAnimation da2 = AnimUtil.getVisibleAnimation(false);
                da2.To = anim2ndValue;
                da2.Duration = new Duration(TimeSpan.FromMilliseconds(durTimeAnim2));
                da2.DecelerationRatio = 0.9;
                DoubleAnimation dastY2 = AnimUtil.getVisibleAnimation(false);
                dastY2.To = anim2ndValue;
                dastY2.Duration = new Duration(TimeSpan.FromMilliseconds(durTimeAnim2));
                dastY2.DecelerationRatio = 0.9;
                dastY2.Completed += (s1, e1) => {
                    IsShown = true;
                };
                stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleXProperty, da2);
                stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleYProperty, dastY2);
            };

            stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleXProperty, da);
            stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleYProperty, dastY);
#else
            IsShown = true;
		    this.RootLayout.Visibility = Visibility.Visible;
            RootLayout.Visibility = Visibility.Visible;
#endif
            
        }

        

        public void HideWindow() {
           
            DoubleAnimation da = AnimUtil.getVisibleAnimation(true);
            DoubleAnimation dastY = AnimUtil.getVisibleAnimation(true);
            double animValue = 0.7d;
            int curInkMode = PowerInkCanvas.CurInkMode;
            if (curInkMode == InkHelper.INK_MODE_PENCIL ||
                 curInkMode == InkHelper.INK_MODE_MARKER ||
                 curInkMode == InkHelper.INK_MODE_ERASER ||
                 curInkMode == InkHelper.INK_MODE_SPLIT
                ) {
                dastY.To = animValue;
                da.To = animValue;
            } else {
                da.To = 0.02;
                dastY.To = 0.02;
            }
            da.Duration = new Duration(TimeSpan.FromMilliseconds(88));
            dastY.Duration = new Duration(TimeSpan.FromMilliseconds(88));
            btnUseVisualBrush.IsChecked = false;
            IsShown = false;
            
			var anuGrp=new AnimationTimelineGroup(this);


            if (stPageExplorerScale == null)
            {
                 stPageExplorerScale = popupPageExplorer.RenderTransform as ScaleTransform;
            }
           stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleXProperty, da);
		  stPageExplorerScale.BeginAnimation(ScaleTransform.ScaleYProperty, dastY);
		}
#endregion
        public bool IsShown { get; set; }
 
        void scrollview_PreviewMouseMove(object sender, MouseEventArgs e)
        {
           sliZoomer.Source = null;
            var curItm = getCurSlideItem();
            if (curItm != null) 
            {
                Point srcAbs = curItm.NaviItem.TransformToAncestor(this.Parent as UIElement).Transform(new Point(0, 0));
                Point destAbs = (this.Parent as UIElement).TransformToDescendant(this).Transform(srcAbs);
                
                var wid = curItm.NaviItem.ActualWidth;
                var hit = curItm.NaviItem.ActualHeight;

                var iconRect = new Rect(destAbs.X, destAbs.Y, wid, hit);
                ClearActiveIconEffect(curItm.NaviItem);

                if (iconRect.Contains(e.GetPosition(this)))
                {

                    btnNewPage.Visibility = Visibility.Visible;
                    btnAddPage.Visibility = Visibility.Visible;
                    btnPageMoveUp.Visibility = Visibility.Visible;
                    btnPageMoveDown.Visibility = Visibility.Visible;
                    btnDeletePage.Visibility = Visibility.Visible;


                    if (CurSli != null)
                    {
                        SetActiveIconEffect(curItm.NaviItem);
                        grdPageInfo.Visibility = Visibility.Collapsed;
						MainWindow.Instance.IsHitTestVisible =true;
                    }
                }else
                {
                        btnNewPage.Visibility = Visibility.Collapsed;
                        btnAddPage.Visibility = Visibility.Collapsed;
                        btnPageMoveUp.Visibility = Visibility.Collapsed;
                        btnPageMoveDown.Visibility = Visibility.Collapsed;
                        btnDeletePage.Visibility = Visibility.Collapsed;
                        var nextItm = CurSli == null ? null : getPageSliPage(CurSli.Idx);
                        SetActiveIconEffect(curItm.NaviItem, nextItm == null ? "" : nextItm.NaviItem.Name);
                        grdPageInfo.Visibility = Visibility.Visible;

                }
            }
           
        }


        #region IndexChange Command
        private void btnDeletePage_Click(object sender, RoutedEventArgs e)
        {

		if (this.CurSli != null)
			this.CurSli.PageNavi.RemovePageReq(CurSli.Idx-1);
        }

        private void btnAddPage_Click(object sender, RoutedEventArgs e)
        {
             if (this.CurSli != null)
			this.CurSli.PageNavi.AddPageReq(CurSli.Idx-1);
        }

        private void btnPageMoveDown_Click(object sender, RoutedEventArgs e)
        {
         
		if (this.CurSli != null)
			this.CurSli.PageNavi.MoveToLowPageReq(CurSli.Idx-1);
        }

        private void btnPageMoveUp_Click(object sender, RoutedEventArgs e)
        {
			if (this.CurSli != null)
			this.CurSli.PageNavi.MoveToUpPageReq(CurSli.Idx-1);
        }
	
        private void btnInsertPage_Click(object sender, RoutedEventArgs e)
        {
            var page = MainWindow.Instance.cnv.getPowerInkCanvasPage(MainWindow.Instance.curPageIdx);
            if(this.CurSli!=null)
            this.CurSli.PageNavi.InsertPageReq(CurSli.Idx-1, page);
        }
#endregion
        bool asiValue = false;
        public bool IsSaveConvasAsImage
        {
            get
            {
                return this.asiValue;
            }
            set
            {
                if (value != this.asiValue)
                {
                    this.asiValue = value;
                    NotifyPropertyChanged("IsSaveConvasAsImage");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void scrollview_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var toPageSli = getCurrentPageSli();
            this.CurSli = toPageSli;

        }

        #region Popup Window Moving
        void PageNaviPopup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void floatMoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            
            this.pageExplorer_Offset.X += e.HorizontalChange;
            this.pageExplorer_Offset.Y += e.VerticalChange;

        }
        #endregion
    }
}
