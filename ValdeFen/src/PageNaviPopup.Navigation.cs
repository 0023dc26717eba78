using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Markup;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using MsgBox = System.Windows.MessageBox;
using MsgBoxIcon = System.Windows.MessageBoxImage;
using MsgBoxResult = System.Windows.MessageBoxResult;


using PTPenPress;

namespace ValdeFen
{
    /// <summary>
    /// PageNaviPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged,
        IPageNaviPopup
    {
        private void DoIwbCircleProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string circle_cx, string circle_cy, string circle_fill, string circle_fill_opacity, string circle_id, string circle_r, string circle_stroke, string circle_stroke_dasharray, string circle_stroke_linecap, string circle_stroke_opacity, string circle_stroke_width, string circle_transform)
        {
            Stroke stroke = null;
            StylusPointCollection points = new StylusPointCollection();
            System.Windows.Point transf = getTransform(circle_transform);
            double angle = getRotateAngle(circle_transform);
            double cx = CNativeWIN32.ToDouble(circle_cx, 0) + transf.X;
            double cy = CNativeWIN32.ToDouble(circle_cy, 0) + transf.Y;
            double r = CNativeWIN32.ToDouble(circle_r, 0);

            // The ellipse is given by two opposite corners of its bounding square. With cx 100, cy
            // 50 and r 20 the corners are (80,30) and (120,70). Only the translation part of the
            // transform moves the centre; the rotation angle is used for the fill polygon alone.
            points.Add(new StylusPoint(cx - r, cy - r));
            points.Add(new StylusPoint(cx + r, cy + r));

            stroke = new Stroke(points);
            stroke = PowerInkWindow.Instance.getGeoStroke_EllipseShapeBrush(ref stroke);
            canvas.Strokes.Add(stroke);

            // The fill is added as a separate polygon after the outline. Its opacity goes both
            // into the colour's alpha and into the polygon call.
            if (!string.IsNullOrEmpty(circle_fill))
            {
                Color fillColor = rgb2Color(circle_fill, circle_fill_opacity);
                PointCollection polygon = GetPointCollectionByStroke(stroke);
                canvas.AddPolygon(polygon, fillColor, CNativeWIN32.ToDouble(circle_fill_opacity, 1), angle);
            }
        }

        private void DoIwbAProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string a_id, string a_requiredExtensions, string a_href)
        {
        }

        private void DoIwbPolylineProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string polyline_id, string[] polyline_points, string polyline_stroke, string polyline_stroke_dasharray, string polyline_stroke_linecap, string polyline_stroke_linejoin, string polyline_stroke_opacity, string polyline_stroke_width, string polyline_transform, ref string polyline_pressures)
        {
            Stroke stroke = null;
            StylusPointCollection points = null;
            System.Windows.Point transf = getTransform(polyline_transform);

            // The first matching marker wins, so the specific pen markers are tested before the
            // generic "_Stroke_" one. Ids with none of them fall back to a plain Stroke.
            if (polyline_id.IndexOf("_NormalPenStroke_") > -1)
            {
                points = stringArr2StylusPointCollection(polyline_points, ref transf, false);
                // Length counts characters, not values, so a pressure string of two characters or
                // fewer is treated as having no pressures.
                if (polyline_pressures.Length > 2)
                {
                    stroke = newStroke(ref points, ref polyline_pressures);
                }
                else
                {
                    stroke = new NormalPenStroke(points);
                }
            }
            else if (polyline_id.IndexOf("_PressureStroke_") > -1)
            {
                points = stringArr2StylusPointCollection(polyline_points, ref transf, false);
                stroke = new PressureStroke(points);
            }
            else if (polyline_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                points = stringArr2StylusPointCollection(polyline_points, ref transf, false);
                if (polyline_pressures.Length > 2)
                {
                    stroke = newStroke(ref points, ref polyline_pressures);
                    // Highlighter strokes are imported as ordinary strokes at a fixed half
                    // opacity, whatever opacity the file gives.
                    polyline_stroke_opacity = "0.5";
                    stroke.DrawingAttributes.IsHighlighter = false;
                }
                else
                {
                    stroke = new HighlightPenStroke(points);
                    polyline_stroke_opacity = "0.5";
                    stroke.DrawingAttributes.IsHighlighter = false;
                }
            }
            else if (polyline_id.IndexOf("_Stroke_") > -1)
            {
                points = stringArr2StylusPointCollection(polyline_points, ref transf, false);
                if (polyline_pressures.Length > 2)
                {
                    stroke = newStroke(ref points, ref polyline_pressures);
                }
                else
                {
                    stroke = new Stroke(points);
                }
                CNativeWIN32.parseDouble(polyline_stroke_opacity, 1);
                stroke.DrawingAttributes.IsHighlighter = false;
            }
            else
            {
                points = stringArr2StylusPointCollection(polyline_points, ref transf, false);
                stroke = new Stroke(points);
            }

            stroke.DrawingAttributes.Height = iwbToWidth(polyline_stroke_width, 1);
            if (polyline_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                // Highlighter tips take a third of the height as width. A width value of 9 gives a
                // tip 9 high and 3 wide.
                stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height / 3;
            }
            else
            {
                stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height;
            }
            stroke.DrawingAttributes.Color = rgb2Color(polyline_stroke, polyline_stroke_opacity);

            // Curve fitting is turned on only when the text of both the X and the Y of the first
            // point contains "0313741". Every other imported stroke is drawn without fitting.
            // Reading StylusPoints[0] needs at least one parsed point, and a Stroke cannot be
            // built from an empty collection anyway.
            stroke.DrawingAttributes.FitToCurve =
                stroke.StylusPoints[0].X.ToString().IndexOf("0313741") > -1
                && stroke.StylusPoints[0].Y.ToString().IndexOf("0313741") > -1;

            // A "_WH" part in the id overrides the size set above. For an id ending in "_WH12_4"
            // the tip becomes 12 wide and 4 high. Both numbers must be present, because sizes[1]
            // is read unconditionally.
            if (polyline_id.IndexOf("_WH") > -1)
            {
                int pos = polyline_id.IndexOf("_WH");
                string whText = polyline_id.Substring(pos + 3);
                string[] sizes = whText.Split(new char[] { '_' });
                stroke.DrawingAttributes.Width = Utils.ToDouble(sizes[0], 0);
                stroke.DrawingAttributes.Height = Utils.ToDouble(sizes[1], 0);

                // The tip rotation is applied only together with a "_WH" size.
                if (polyline_id.IndexOf("_angle45_") > -1)
                {
                    stroke.DrawingAttributes.StylusTipTransform = PowerInkWindow.Instance.getPenTipRotatedMatrix45();
                }
                else if (polyline_id.IndexOf("_angle315_") > -1)
                {
                    stroke.DrawingAttributes.StylusTipTransform = PowerInkWindow.Instance.getPenTipRotatedMatrix315();
                }
            }

            // The linecap string must not be null. Any value other than "square" gives a round
            // tip.
            if (polyline_stroke_linecap.CompareTo("square") == 0)
            {
                stroke.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }
            else
            {
                stroke.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }

            // The flag is raised only around this one Add and dropped right after, so strokes
            // added later are not affected.
            canvas.skipUndoRedoStack = true;
            canvas.Strokes.Add(stroke);
            canvas.skipUndoRedoStack = false;
        }

        private Stroke newStroke(ref StylusPointCollection points, ref string polyline_pressures)
        {
            StylusPointCollection pressurePoints = new StylusPointCollection();
            DrawingAttributes attributes = new DrawingAttributes();
            // Pressures are split on single spaces only. A doubled space yields an empty entry
            // that Convert.ToInt32 cannot parse.
            string[] pressures = polyline_pressures.Split(new char[] { ' ' });

            for (int i = 0; i < points.Count; i++)
            {
                // Each pressure is an integer divided by 10240, so "5120" gives 0.5 and "10240"
                // gives 1.0. A StylusPoint accepts only factors from 0 to 1, so negative or larger
                // values throw. The list needs one entry per point: fewer entries throw
                // IndexOutOfRangeException, and extra ones are ignored.
                pressurePoints.Add(new StylusPoint(points[i].X, points[i].Y, Convert.ToInt32(pressures[i]) / 10240f));
            }

            Stroke stroke = new Stroke(pressurePoints, attributes);
            stroke.DrawingAttributes.IgnorePressure = false;
            return stroke;
        }

        private double iwbToWidth(string polyline_stroke_width, double minVal = 1)
        {
            // An empty width gives minVal, and any smaller result is raised to minVal, so "0.5"
            // becomes 1 with the default.
            double width = minVal;
            if (!string.IsNullOrEmpty(polyline_stroke_width))
            {
                width = CNativeWIN32.ToDouble(polyline_stroke_width, 0);
            }
            if (width < minVal)
            {
                width = minVal;
            }
            return width;
        }

        private Color rgb2Color(string polyline_stroke, string opacity)
        {
            byte alpha = 255;
            byte red = 0;
            byte green = 0;
            byte blue = 0;

            // "none" maps to mid grey (128,128,128) and an empty value to black. Other values are
            // read as hex after removing "#": "#FF8000" gives (255,128,0). Only the low 24 bits
            // are kept, so an eight-digit value loses its top byte, and a three-digit "#F00" is
            // read as 0x000F00, which gives (0,15,0).
            if (polyline_stroke == "none")
            {
                red = 128;
                green = 128;
                blue = 128;
            }
            else if (!string.IsNullOrEmpty(polyline_stroke))
            {
                int rgb = Convert.ToInt32(polyline_stroke.Replace("#", ""), 16);
                red = (byte)((rgb & 0xFF0000) >> 16);
                green = (byte)((rgb & 0x00FF00) >> 8);
                blue = (byte)(rgb & 0x0000FF);
            }

            // Opacity is expected from 0 to 1 and is scaled to 0..255. "0.5" gives 127.5, which
            // Math.Round takes to 128. An empty opacity leaves the colour fully opaque.
            if (!string.IsNullOrEmpty(opacity))
            {
                alpha = (byte)Math.Round(CNativeWIN32.ToDouble(opacity, 1) * 255);
            }

            Color color = Color.FromArgb(alpha, red, green, blue);
            return color;
        }

        private StylusPointCollection stringArr2StylusPointCollection(string[] polyline_points, ref System.Windows.Point transf, bool bClose = false)
        {
            StylusPointCollection points = new StylusPointCollection();
            StylusPoint point;
            string[] xy = null;

            // Each entry is an "x,y" pair shifted by the translation: (10,20) with a shift of
            // (5,5) becomes (15,25). Entries without a comma are skipped silently.
            for (int i = 0; i < polyline_points.Length; i++)
            {
                xy = polyline_points[i].Split(new char[] { ',' });
                if (xy.Length > 1)
                {
                    point = new StylusPoint(CNativeWIN32.ToDouble(xy[0], 0) + transf.X, CNativeWIN32.ToDouble(xy[1], 0) + transf.Y);
                    points.Add(point);
                }
            }

            // Closing repeats the first pair at the end, so a closed shape of n entries yields n+1
            // points.
            if (bClose)
            {
                xy = polyline_points[0].Split(new char[] { ',' });
                if (xy.Length > 1)
                {
                    point = new StylusPoint(CNativeWIN32.ToDouble(xy[0], 0) + transf.X, CNativeWIN32.ToDouble(xy[1], 0) + transf.Y);
                    points.Add(point);
                }
            }

            return points;
        }

        internal void sli_MouseLeftButtonDown(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // Re-entry guard: a press that arrives while a switch is in progress is ignored. The
            // flag is cleared in finally, so an exception does not lock the strip.
            if (on_sli_MouseLeftButtonDown) return;
            
            try
            {

                on_sli_MouseLeftButtonDown = true;

                PowerInkWindow mw = PowerInkWindow.Instance;
                double width = mw.canvas.Width;
                double height = mw.canvas.Height;

                double scale = mw.getZoomScale(false);
                double h_ofs = mw.zoomView.HorizontalOffset;
                double v_ofs = mw.zoomView.VerticalOffset;

                // The zoom and scroll state is stored in canvas.Tag as "width|height|scale|h|v"
                // before zoomViewInit and the page change run. It is restored further down only if
                // the canvas size is unchanged.
                mw.canvas.Tag = width + "|" + height + "|" + scale + "|" + h_ofs + "|" + v_ofs;

                if (m_selectedPageHolder != null)
                {

                    m_selectedPageHolder.IsSelected = false;
                    // The current page's ink is flushed and saved before the selection changes, so
                    // nothing drawn on it is lost.
                    mw.flushStrokesAll(null, null);

                    ///현재 필기 페이지 저장.
                    SaveCanvas(mw.CurSli, mw.canvas);
                    Action lv_Action = new Action(() =>
                    {
                        if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.PT_MODE)
                        {
                            PowerInkWindow.Instance.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.NORMAL_MODE;
                            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.PT_MODE)
                            {
                                PowerInkWindow.Instance.bSkipCapture = true;
                            }
                            PowerInkWindow.Instance.cmdbGotoMode_Executed(sender, null);
                        }
                    });
                    // Invoke runs the mode switch synchronously, so it has finished before the new
                    // page is loaded below.
                    PowerInkWindow.Instance.Dispatcher.Invoke(lv_Action, null);
                    if (btnUseVisualBrush.IsChecked.Value)
                    {
                        m_selectedPageHolder.SetBrush(null);
                    }
                }
                else if (PageCount == 0)
                {
                    ///빈 캔버스를 만든다.
                    AddNewCanvas(mw.canvas);
                }

                // sender must be a PageHolder; anything else makes the next line throw.
                m_selectedPageHolder = sender as PageHolder;
                m_selectedPageHolder.IsSelected = true;

                // This keeps only one holder selected when the clicked page differs from the
                // current one.
                if (mw.CurSli != null && m_selectedPageHolder != mw.CurSli)
                {
                    mw.CurSli.IsSelected = false;
                }
                currentPageNewed(mw);


                mw.canvasInkPresenterSizeSync();

                mw.ZoomViewCallTime = CNativeWIN32.TickMillis();
                mw.zoomViewInit(false);
                mw.IsOffsetChange = true;

                mw.PolygonBrushInit();

                //force refresh
                ((PageHolder)sender).Opacity = 0;
                ((PageHolder)sender).Opacity = 1;
                if (
                    (mw.canvas.Tag as string) != null)
                {
                    string[] sa = (mw.canvas.Tag as string).Split(new char[] { '|' });
                    width = Utils.ToDouble(sa[0], 0);
                    height = Utils.ToDouble(sa[1], 0);
                    scale = Utils.ToDouble(sa[2], 0);
                    h_ofs = Utils.ToDouble(sa[3], 0);
                    v_ofs = Utils.ToDouble(sa[4], 0);
                    // Sizes are compared as integers, so differences below one unit still restore
                    // the saved zoom. DoEvents pumps pending messages after each step, and both
                    // offsets are applied twice.
                    if (
                        (int)width == (int)mw.canvas.Width && (int)height == (int)mw.canvas.Height)
                    {
                        mw.zoomTo(scale);
                        System.Windows.Forms.Application.DoEvents();
                        mw.zoomView.ScrollToHorizontalOffset(h_ofs);
                        System.Windows.Forms.Application.DoEvents();
                        mw.zoomView.ScrollToVerticalOffset(v_ofs);
                        System.Windows.Forms.Application.DoEvents();
                        mw.zoomView.ScrollToHorizontalOffset(h_ofs);
                        System.Windows.Forms.Application.DoEvents();
                        mw.zoomView.ScrollToVerticalOffset(v_ofs);
                        System.Windows.Forms.Application.DoEvents();
                        mw.checkScrNaviExtDown();
                        mw.checkScrNaviExtRight();
                    }
                    PowerInkWindow.Instance.ShowHideScreenNaviAuto(true);
                }
            }
            finally
            {
                on_sli_MouseLeftButtonDown = false;

                // getZoomScale runs on every exit from the try, including after an exception.
                PowerInkWindow.Instance.getZoomScale(false);
            }
        }

        public void currentPageNewed(PowerInkWindow mw)
        {
            if (mw.CurSli != m_selectedPageHolder)
            {
                mw.CurSli = m_selectedPageHolder;
                this.pageChangedHandlers(m_selectedPageHolder); // CurSli를 새로운 페이지로 지정하고 여기서 호출. --> 1페이지에서 줌상태에서 바로 다른 페이지로 이동하여 필기시 좌표 틀어짐 방지
            }
        }

        public PageHolder SelectedPageHolder { get { return m_selectedPageHolder; } }

        /// <summary>
        /// 이전 페이지로 갈 수 잇는지
        /// </summary>
        /// <returns></returns>
        public bool CanGoPrevPage()
        {
            // Going back is possible only with at least two pages and when the current page is not
            // already the first.
            WrapPanel wp = scrollview.Content as WrapPanel;
            if (wp == null) return false;
            if (wp.Children.Count <= 1) return false;
            PowerInkWindow mw = (PowerInkWindow)App.Current.MainWindow;
            if (wp.Children[0] == mw.CurSli) return false;
            return true;
        }

        /// <summary>
        /// 다음 페이지로 갈 수 잇는지
        /// </summary>
        public bool CanGoNextPage()
        {
            // Going forward is possible only with at least two pages and when the current page is
            // not already the last.
            WrapPanel wp = scrollview.Content as WrapPanel;
            if (wp == null) return false;
            if (wp.Children.Count <= 1) return false;
            PowerInkWindow mw = (PowerInkWindow)App.Current.MainWindow;
            if (wp.Children[wp.Children.Count - 1] == mw.CurSli) return false;
            return true;
        }
        public int GoNextPage(PageHolder c)
        {
            if (!PowerInkWindow.Instance.bUsingExpertMode && RegiHelperSrc.Instance.bMovieMakerFlag)
            {
                // Visible 이벤트를 강제 발생 시키기 위해
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Collapsed;
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Visible;
            }

            PowerInkWindow mw = (PowerInkWindow)App.Current.MainWindow;

            // A null page skips the save and the search, and counting starts from index 0.
            if (c != null)
            {
                mw.flushStrokesAll(null, null);
                SaveCanvas(c, mw.canvas);

                if (btnUseVisualBrush.IsChecked.Value)
                {
                    c.SetBrush(null);
                }
                c.IsSelected = false;
            }

            WrapPanel wp = scrollview.Content as WrapPanel;
            int i = -1;

            // If c is not in the strip, the loop ends on the last index and the last page is
            // selected.
            if (c != null)
            {
                foreach (PageHolder sli in wp.Children)
                {
                    i++;
                    if (sli == c) break;
                }
            }
            else
            {
                i = 0;
            }

            // On the last page the selection stays there and pageChangedHandlers is not called. The returned index
            // is the position of the page now selected.
            if (i < wp.Children.Count - 1)
            {
                m_selectedPageHolder = wp.Children[++i] as PageHolder;

                m_selectedPageHolder.IsSelected = true;
                this.pageChangedHandlers(m_selectedPageHolder);
            }
            else
            {
                if (wp.Children.Count > 0)
                {
                    m_selectedPageHolder = wp.Children[wp.Children.Count - 1] as PageHolder;
                    m_selectedPageHolder.IsSelected = true;
                }
            }

            if (wp.Children.Count > 0)
            {
                mw.canvasInkPresenterSizeSync();

                mw.ZoomViewCallTime = CNativeWIN32.TickMillis();
                mw.zoomViewInit(false);
                mw.IsOffsetChange = true;

                mw.PolygonBrushInit();
            }

            // In fixed-scale mode the stored page scale is applied after zoomViewInit, so it is
            // the last zoom set.
            if (RegiHelperSrc.Instance.isScaleFixMode)
            {
                mw.zoomTo(RegiHelperSrc.Instance.PageScale);
            }

            return i;
        }

        public int InspectPageNumber(PageHolder c)
        {
            // Returns a 1-based position: the third page gives 3, a null page gives 0, and a page
            // not in the strip gives the page count.
            int index = -1;

            PowerInkWindow mw = PowerInkWindow.Instance;

            if (c != null)
            {
                WrapPanel wp = scrollview.Content as WrapPanel;
                if (c != null)
                {
                    foreach (PageHolder sli in wp.Children)
                    {
                        index++;
                        if (sli == c) break;
                    }
                }
                else
                {
                    index = 0;
                }
            }

            return index + 1;
        }

        public void SaveAndAddNewPage(PageHolder CurSli, PowerInkCanvas canvas)
        {
            // Save page canvas
            int index = 1;
            //현재 필기 페이지 
            if (!isSkipBackgroundColorBeforeColor)
            {
                // The background is remembered for the blank thumbnail drawn in AddEmplyPage. Only
                // a solid colour is kept; anything else, such as an image, becomes white.
                if (canvas.Background is SolidColorBrush)
                {
                    PowerInkWindow.Instance.presentBgBrush = PowerInkWindow.Instance.canvas.Background;
                }
                else
                {
                    PowerInkWindow.Instance.presentBgBrush = Brushes.White;
                }
            }
            // The skip flag holds for one call only.
            isSkipBackgroundColorBeforeColor = false;

            if (CurSli != null)
            {
                // The new page goes right after the current one. If the current page is not in the
                // strip, the selected holder's position is used. If neither is found the index is
                // -1, and the page goes first.
                index = ((WrapPanel)scrollview.Content).Children.IndexOf(CurSli);
                if (index == -1)
                {
                    index = ((WrapPanel)scrollview.Content).Children.IndexOf(m_selectedPageHolder);
                    if (m_selectedPageHolder != null)
                    {
                        m_selectedPageHolder.IsSelected = false;
                    }
                }


                // 발표자료불러오기 Mode 전환시 해당 Page 변경, 원래 Page가 저장될 때까지는 PageHolder가 Null로 존재하며 Pop-Up만 나타나도 신규 Page가 생성되므로, 강제로 원래 Page 저장
                if (CurSli != PowerInkWindow.Instance.PTModeSli)
                {
                    // Only a page other than PTModeSli is flushed and saved here.
                    PowerInkWindow.Instance.flushStrokesAll(null, null);
                    canvas.IsModified = true;
                    SaveCanvas(CurSli, canvas);
                }

                CurSli.IsSelected = false;

                if (btnUseVisualBrush.IsChecked.Value)
                {
                    CurSli.SetBrush(null);
                }

                // CurSli is a by-value parameter, so pointing it at the new page changes only this
                // method's copy; the caller's reference is unchanged.
                CurSli = AddEmplyPage(index + 1);
            }
            else
            {
                CurSli = AddEmplyPage(0);
            }

            CurSli.isWrite = true;
            m_selectedPageHolder = CurSli;
            m_selectedPageHolder.IsSelected = true;

            // DefaultDrawingAttributes이 변경되지 않기 때문에 Color를 변경해도 적용을 못받음.
            canvas.DefaultDrawingAttributes = PowerInkWindow.MainPaletteDrawingAttributes.Clone();
            // The clone above gives the canvas its own attributes object, so later edits on the
            // canvas leave the shared palette untouched.
            canvas.BrushType = PowerInkWindow.MainPaletteBrushType;

            // An existing canvas background is kept. Otherwise an image background on the page is
            // not copied; white is used instead.
            if (canvas.Background == null)
            {
                if (CurSli == null || CurSli.Background == null || CurSli.Background is ImageBrush)
                {
                    canvas.Background = Brushes.White;
                }
                else
                {
                    canvas.Background = CurSli.Background;
                }
            }

            this.pageChangedHandlers(m_selectedPageHolder);

            PowerInkWindow.Instance.PolygonBrushInit();
        }

        public int GoPrevPage(PageHolder c)
        {
            if (!PowerInkWindow.Instance.bUsingExpertMode && RegiHelperSrc.Instance.bMovieMakerFlag)
            {
                // Visible 이벤트를 강제 발생 시키기 위해
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Collapsed;
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Visible;
            }

            PowerInkWindow mw = (PowerInkWindow)App.Current.MainWindow;
            mw.flushStrokesAll(null, null);
            if (c != null) SaveCanvas(c, mw.canvas);

            if (c != null) c.IsSelected = false;
            if (btnUseVisualBrush.IsChecked.Value && c != null)
            {
                c.SetBrush(null);
            }

            WrapPanel wp = scrollview.Content as WrapPanel;
            int i = -1;
            foreach (PageHolder sli in wp.Children)
            {
                i++;
                if (sli == c) break;
            }

            if (wp.Children.Count > 0)
            {
                // On the first page the selection stays there and pageChangedHandlers is not called.
                if (i > 0)
                {
                    m_selectedPageHolder = wp.Children[--i] as PageHolder;

                    m_selectedPageHolder.IsSelected = true;
                    this.pageChangedHandlers(m_selectedPageHolder);
                }
                else
                {
                    m_selectedPageHolder = wp.Children[0] as PageHolder;
                    m_selectedPageHolder.IsSelected = true;
                }


                mw.canvasInkPresenterSizeSync();

                mw.ZoomViewCallTime = CNativeWIN32.TickMillis();
                mw.zoomViewInit(false);
                mw.IsOffsetChange = true;

                mw.PolygonBrushInit();

            }

            if (RegiHelperSrc.Instance.isScaleFixMode)
            {
                mw.zoomTo(RegiHelperSrc.Instance.PageScale);
            }

            return i;
        }

        private static void SavetoTempFileIfNotExist_static()
        {
            // With no document file, the strip is saved as "tmp.bdf" under DataRootPath, and a
            // "tmp" subfolder is created for page files.
            if (String.IsNullOrEmpty(Instance.PageDocuFile))
            {
                DateTime dt = DateTime.Now;
                string tmpstr = "tmp";
                Instance.setPageDocuFileSubFolder(tmpstr);

                string subfolder = PowerInkConfig.DataRootPath + Utils.SEPA + Instance.getPageDocuFileSubFolder();
                Instance.PageDocuFile = PowerInkConfig.DataRootPath + Utils.SEPA + tmpstr + ".bdf";
                if (!System.IO.Directory.Exists(subfolder))
                {
                    System.IO.Directory.CreateDirectory(subfolder);
                }
            }
            // The whole WrapPanel of holders is written as XAML, so the file holds the strip as it
            // is at this moment.
            StreamWriter sw = new StreamWriter(Instance.PageDocuFile);
            System.Windows.Markup.XamlWriter.Save(Instance.getScrollview().Content, sw);
            sw.Close();
        }

        private void SavetoTempFileIfNotExist()
        {
            if (String.IsNullOrEmpty(PageDocuFile))
            {
                DateTime dt = DateTime.Now;
                string tmpstr = "tmp";
                PageDocuFileSubFolder = tmpstr;

                string subfolder = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
                PageDocuFile = PowerInkConfig.DataRootPath + Utils.SEPA + tmpstr + ".bdf";
                if (!System.IO.Directory.Exists(subfolder))
                {
                    System.IO.Directory.CreateDirectory(subfolder);
                }
            }

            // Writing happens only for paths ending in ".bdf" in any letter case, for example
            // "Class1.BDF".
            if (!String.IsNullOrEmpty(PageDocuFile) && PageDocuFile.ToLower().LastIndexOf(".bdf") == PageDocuFile.Length - 4)
            {
                using (StreamWriter sw = new StreamWriter(PageDocuFile))
                {
                    System.Windows.Markup.XamlWriter.Save(scrollview.Content, sw);
                    sw.Close();
                }
            }
        }

        public void Shurink()
        {
            Storyboard sb = this.FindResource("sbCollapseToRight") as Storyboard;
            sb.Begin();
        }

        public void ExpandToRight()
        {
        }

        #region UI Event handle
        public void miSave_Click(object sender, RoutedEventArgs e)
        {
            ///현재 캔버스 필기를 저장
            ///
            if (String.IsNullOrEmpty(PageDocuFile) || PageDocuFile.StartsWith("tmp")
                || PageDocuFile == PowerInkConfig.DataRootPath + Utils.SEPA + "tmp.bdf")
            {
                // A file name is asked for when there is none yet, the path starts with "tmp", or
                // the path is the temporary document file under the data root.
                // The popup is hidden while the dialog is open and shown again on both cancel and
                // confirm.
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.DefaultExt = "*.bdf";
                dlg.InitialDirectory = PowerInkConfig.DataRootPath;
                dlg.Filter = "Board Data File (*.bdf)|*.bdf";
                dlg.FileName = mCurFileDoc;
                dlg.AddExtension = true;
                this.Visibility = Visibility.Collapsed;
                if (!dlg.ShowDialog().Value)
                {
                    this.Visibility = Visibility.Visible;
                    return;
                }
                PageDocuFile = dlg.FileName;
                this.Visibility = Visibility.Visible;
            }

            PowerInkWindow mw = (PowerInkWindow)App.Current.MainWindow;
            ///현재 캔버스 필기를 전까지 그려냄. 그래야 저장을 시킬 수 있다.
            mw.flushStrokesAll(null, null);
            // The current page is saved into its holder before the strip is serialized, so the
            // file contains the latest ink.
            SaveCanvas(mw.CurSli, mw.canvas);
            using (StreamWriter sw = new StreamWriter(PageDocuFile))
            {
                System.Windows.Markup.XamlWriter.Save(scrollview.Content, sw);
                sw.Close();
            }
        }
        #endregion

        #region Add Playlist Functions
        public PageHolder AddEmplyPage(int index)
        {
            PageHolder sli = new PageHolder();

            // PageNumber is 1-based and uses the index as passed, before it is clamped below.
            sli.PageNumber = index + 1;

            sli.prevPageHolder = this.FindSlide(index - 1);
            sli.nextPageHolder = this.FindSlide(index + 1);

            // 캡쳐 시간 추가.
            sli.CreateTime = DateTime.Now;
            sli.Margin = new Thickness(1, 1, 1, 1);

            sli.XamlCanvas = null;

            string sd = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
            if (!System.IO.Directory.Exists(sd))
            {
                System.IO.Directory.CreateDirectory(sd);
            }

            // The name includes the current tick count, so pages created in quick succession get
            // different files as long as the tick has changed.
            string fp = sd + Utils.SEPA + "thumb" + nowDateTime + CNativeWIN32.TickMillis() + ".png";

            double wa = PowerInkWindow.SWidth();
            double ha = PowerInkWindow.SHeight();

            // The thumbnail is always 400 wide with the screen's aspect ratio: a 1920 by 1080
            // screen gives 400 by 225. The rectangle is drawn at full screen size and shrunk by
            // the transform.
            double sc = 400 / wa;
            double width = wa * sc; double height = ha * sc;

            RenderTargetBitmap bmp = new RenderTargetBitmap((int)width, (int)height, 0, 0, PixelFormats.Pbgra32);
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext drc = dv.RenderOpen())
            {
                drc.DrawRectangle(PowerInkWindow.Instance.presentBgBrush, (System.Windows.Media.Pen)null, new Rect(new System.Windows.Point(0, 0), new System.Windows.Size(wa, ha)));
                drc.Close();
            }
            dv.Transform = new System.Windows.Media.ScaleTransform(sc, sc);

            bmp.Render(dv);

            // create a png bitmap encoder which knows how to save a .png file
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            // create frame from the writable bitmap and add to encoder
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // write the new file to disk
            Stream fs = System.IO.File.Create(fp);
            encoder.Save(fs);
            fs.Close();
            fs.Dispose();


            dv.Children.Clear();
            dv = null;

            encoder = null;
            fs = null;


            // Clamping to 0..Count keeps Insert from throwing for out-of-range positions.
            if (index < 0)
            {
                index = 0;
            }
            if (index > ((WrapPanel)scrollview.Content).Children.Count)
            {
                index = ((WrapPanel)scrollview.Content).Children.Count;
            }
            ((WrapPanel)scrollview.Content).Children.Insert(index, sli);

            // IconPath is set only when the template is newly applied, and any error from setting
            // it is ignored.
            if (sli.ApplyTemplate())
            {

                try
                {
                    sli.IconPath = fp;
                }
                catch (Exception)
                {
                }
            }

            // Every page created here gets its own click handlers.
            sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
            sli.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(sli_MouseLeftButtonUp);



            NotifyPropertyChanged("PageCount");

            bmp.Clear();
            bmp = null;

            // A full blocking collection runs each time a page is added.
            GC.Collect();

            return sli;
        }

        // 캡쳐그림 터치 이벤트
        void sli_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Focus goes to the first visible menu in the order right, bottom, center, center
            // smart. With none visible, focus does not move.
            if (PowerInkWindow.Instance.mainRightMenu.Visibility == Visibility.Visible)
            {
                PowerInkWindow.Instance.mainRightMenu.radioButton.Focus();
            }
            else if (PowerInkWindow.Instance.mainBottomMenu.Visibility == Visibility.Visible)
            {
                PowerInkWindow.Instance.mainBottomMenu.radioButton.Focus();
            }
            else if (PowerInkWindow.Instance.mainCenterMenu.Visibility == Visibility.Visible)
            {
               PowerInkWindow.Instance.mainCenterMenu.radioButton.Focus();
            }
            else if (PowerInkWindow.Instance.mainCenterSmartMenu.Visibility == Visibility.Visible)
            {
               PowerInkWindow.Instance.mainCenterSmartMenu.radioButton.Focus();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {

            // The timer is stopped on its first tick, so this runs once per start.
            DispatcherTimer timer = sender as DispatcherTimer;
            timer.Stop();

            if (m_selectedPageHolder != null)
            {
                m_selectedPageHolder.IsSelected = false;
            }

            WrapPanel wp = scrollview.Content as WrapPanel;
            if (wp.Children.Count > 0)
            {
                m_selectedPageHolder = wp.Children[0] as PageHolder;
                this.pageChangedHandlers(m_selectedPageHolder);
                m_selectedPageHolder.IsSelected = true;
            }

            this.ExpandToRight();

            NotifyPropertyChanged("PageCount");
        }

        public void doSelect1Page()
        {
            // Only the field changes; IsSelected and pageChangedHandlers are left as they are.
            WrapPanel wp = scrollview.Content as WrapPanel;
            if (wp.Children.Count > 0)
            {
                m_selectedPageHolder = wp.Children[0] as PageHolder;
            }
        }

        public PageHolder getSelectedPageHolder()
        {
            return this.m_selectedPageHolder;
        }

        public void setSelectedPageHolder(PageHolder ph)
        {
            this.m_selectedPageHolder = ph;
        }

        #region Private Functions
        private PageHolder FindSlide(int idx)
        {
            int ct = ((WrapPanel)scrollview.Content).Children.Count;
            // Out-of-range positions give null instead of throwing.
            if (idx < 0 || idx >= ct) return null;

            return (PageHolder)((WrapPanel)scrollview.Content).Children[idx];
        }
        #endregion
        #endregion

        public void SetFlowDirection(ref PageHolder sli)
        {
        }
    }
}
