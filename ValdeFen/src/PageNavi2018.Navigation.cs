using PenTouchCommon;
using PowerInkLib;
/*
 * Rebuilds ink on a PowerInkCanvas from saved shape records and moves between the pages of a
 * WrapPanel that is the content of scrollview. Circle records become ellipse strokes with an
 * optional filled polygon. Polyline records go through stringArr2StylusPointCollection for
 * translated points, newStroke for per-point pressure, iwbToWidth for size and rgb2Color for
 * colour, and are then added with undo recording switched off. Every page change follows the same
 * order: flush strokes, SaveCanvas on the page being left, deselect it, pick the neighbour in the
 * panel, hand it to pageChangedHandlers, then reset the zoom view on PowerInkWindow. m_selectedPageHolder is the
 * selection state shared by all these methods and is kept in step with PowerInkWindow.CurSli.
 * Saving writes the whole WrapPanel as XAML to PageDocuFile.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Markup;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ValdeFen
{
    /// <summary>
    /// PageNavi2018.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        /// <summary>
        /// Turns the circle into the two corners of its bounding box, lets PowerInkWindow make an
        /// ellipse stroke from them and adds that stroke to the canvas. When a fill colour is
        /// given, a polygon that follows the stroke's outline is also added. Example: cx 100, cy
        /// 50, r 20 and a translate of (10,0) give the centre (110,50) and the corners (90,30) and
        /// (130,70).
        /// </summary>
        private void DoIwbCircleProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string circle_cx, string circle_cy, string circle_fill, string circle_fill_opacity, string circle_id, string circle_r, string circle_stroke, string circle_stroke_dasharray, string circle_stroke_linecap, string circle_stroke_opacity, string circle_stroke_width, string circle_transform)
        {
            Stroke pStroke = null; ;

            StylusPointCollection pStylusPointCollection = new StylusPointCollection();

            // The translate part of the transform moves the centre. The rotation angle is only
            // used for the fill polygon.
            Point tranPoint = getTransform(circle_transform);
            double rotateAngle = getRotateAngle(circle_transform);
            double dCx = CNativeWIN32.ToDouble(circle_cx, 0) + tranPoint.X;
            double dCy = CNativeWIN32.ToDouble(circle_cy, 0) + tranPoint.Y;
            double dR = CNativeWIN32.ToDouble(circle_r, 0);

            // Top-left and bottom-right corners of the square around the circle.
            pStylusPointCollection.Add(new StylusPoint(dCx - dR, dCy - dR));
            pStylusPointCollection.Add(new StylusPoint(dCx + dR, dCy + dR));

            pStroke = new Stroke(pStylusPointCollection);

            // The ellipse stroke replaces the two-point stroke, so the fill polygon below is built
            // from the ellipse's points and not from the corners.
            pStroke = (Stroke)PowerInkWindow.Instance.getGeoStroke_EllipseShapeBrush(ref pStroke);
            canvas.Strokes.Add(pStroke);

            if (!string.IsNullOrEmpty(circle_fill))
            {
                // Fill opacity is used twice: as the colour's alpha and as a separate argument to
                // AddPolygon.
                Color c = rgb2Color(circle_fill, circle_fill_opacity);
                PointCollection pc = this.GetPointCollectionByStroke(pStroke);
                canvas.AddPolygon(pc, c, CNativeWIN32.ToDouble(circle_fill_opacity, 1.0), rotateAngle);
            }
        }

        private void DoIwbAProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string a_id, string a_requiredExtensions, string a_href)
        {
        } 

        /// <summary>
        /// A substring of polyline_id picks the stroke class. A pressures string longer than two
        /// characters makes the stroke pressure-aware through newStroke. The code then sets size,
        /// colour, curve fitting, tip shape and an optional size override from "_WH", and adds the
        /// stroke without recording undo.
        /// </summary>
        private void DoIwbPolylineProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string polyline_id, string[] polyline_points, string polyline_stroke, string polyline_stroke_dasharray, string polyline_stroke_linecap, string polyline_stroke_linejoin, string polyline_stroke_opacity, string polyline_stroke_width, string polyline_transform, ref string polyline_pressures)
        {
            Stroke pStroke = null;
            StylusPointCollection pStylusPointCollection = null;
            Point tranPoint = getTransform(polyline_transform);

            if (polyline_id.IndexOf("_NormalPenStroke_") > -1)
            {
                pStylusPointCollection = stringArr2StylusPointCollection(polyline_points, ref tranPoint);
                // This tests the character length of the pressures string, not the number of
                // values in it. For example "512" (three characters) already takes the pressure
                // path.
                if (2 < polyline_pressures.Length)
                { 
                    pStroke = newStroke(ref pStylusPointCollection, ref polyline_pressures);
                }
                else
                {
                    pStroke = new NormalPenStroke(pStylusPointCollection);
                }
                
            }
            else if (polyline_id.IndexOf("_PressureStroke_") > -1)
            {
                pStylusPointCollection = stringArr2StylusPointCollection(polyline_points, ref tranPoint);
                pStroke = new PressureStroke(pStylusPointCollection);
            }
            else if (polyline_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                pStylusPointCollection = stringArr2StylusPointCollection(polyline_points, ref tranPoint);
                if (2 < polyline_pressures.Length)
                {
                    pStroke = newStroke(ref pStylusPointCollection, ref polyline_pressures);
                    // Highlighter strokes always get opacity 0.5, whatever was stored. rgb2Color
                    // turns that into alpha Math.Round(127.5), which is 128.
                    polyline_stroke_opacity = "0.5";
                    pStroke.DrawingAttributes.IsHighlighter = false; // 낮아지는 문제로 highlight 사용 하지 않음
                }
                else
                {
                    pStroke = new HighlightPenStroke(pStylusPointCollection);
                    polyline_stroke_opacity = "0.5";
                    pStroke.DrawingAttributes.IsHighlighter = false; // 낮아지는 문제로 highlight 사용 하지 않음
                }
            }
            else if (polyline_id.IndexOf("_Stroke_") > -1)
            {
                pStylusPointCollection = stringArr2StylusPointCollection(polyline_points, ref tranPoint);

                if (2 < polyline_pressures.Length)
                {
                    pStroke = newStroke(ref pStylusPointCollection, ref polyline_pressures);
                }
                else
                {
                    pStroke = new Stroke(pStylusPointCollection);                
                }
                double opac = CNativeWIN32.parseDouble(polyline_stroke_opacity, 1.0);
                pStroke.DrawingAttributes.IsHighlighter = false; // 낮아지는 문제로 highlight 사용 하지 않음
            }
            else
            {
                pStylusPointCollection = stringArr2StylusPointCollection(polyline_points, ref tranPoint);
                pStroke = new Stroke(pStylusPointCollection);            
            }

            // Height comes from the stored width and is never below 1.0, because iwbToWidth clamps
            // it.
            pStroke.DrawingAttributes.Height = iwbToWidth( polyline_stroke_width,1.0);

            if (polyline_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                // Highlighter tips are three times taller than wide. Example: a stored width of
                // "6" gives Height 6 and Width 2.
                pStroke.DrawingAttributes.Width = pStroke.DrawingAttributes.Height / 3.0;
            }
            else
            {
                pStroke.DrawingAttributes.Width = pStroke.DrawingAttributes.Height;
            }
            
            pStroke.DrawingAttributes.Color = rgb2Color(polyline_stroke, polyline_stroke_opacity);

            // FitToCurve is turned on only when the text of both the first point's X and its Y
            // contains this digit run. Every other case turns it off.
            if (pStroke.StylusPoints[0].X.ToString().IndexOf("0313741") > -1)
            {
                if (pStroke.StylusPoints[0].Y.ToString().IndexOf("0313741") > -1)
                {
                    pStroke.DrawingAttributes.FitToCurve = true;
                }
                else
                {
                    pStroke.DrawingAttributes.FitToCurve = false;
                }
            }
            else
            {
                pStroke.DrawingAttributes.FitToCurve = false;
            }

            // A "_WH" token overrides the sizes set above, including the highlighter's one-third
            // width. Only the first two fields after it are read; the third is ignored. The tip is
            // then rotated only if an angle token also appears in the id.
            if (polyline_id.IndexOf("_WH") > -1)
            {
                int s1 = polyline_id.IndexOf("_WH");
                String sWH = polyline_id.Substring(s1 + 3);// "3_300_100";
                String[] ar1 = sWH.Split('_');// { "3", "300", "100" };
                pStroke.DrawingAttributes.Width = Utils.ToDouble(ar1[0], 0);
                pStroke.DrawingAttributes.Height = Utils.ToDouble(ar1[1], 0);

                if (polyline_id.IndexOf("_angle45_") > -1)
                {
                    pStroke.DrawingAttributes.StylusTipTransform = PowerInkWindow.Instance.getPenTipRotatedMatrix45();
                }
                else if (polyline_id.IndexOf("_angle315_") > -1)
                {
                    pStroke.DrawingAttributes.StylusTipTransform = PowerInkWindow.Instance.getPenTipRotatedMatrix315();
                }
            }

            // Only the exact text "square" gives a rectangular tip. Any other line cap gives an
            // ellipse.
            if (polyline_stroke_linecap.CompareTo("square") == 0)
            {
                pStroke.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            }
            else
            {
                pStroke.DrawingAttributes.StylusTip = StylusTip.Ellipse;
            }

            // The flag is raised only around this single add and lowered straight after, so
            // strokes added later go through the canvas's normal undo handling.
            canvas.skipUndoRedoStack = true;
            canvas.Strokes.Add(pStroke);
            canvas.skipUndoRedoStack = false;
        }
        /// <summary>
        /// Builds a new stroke that pairs point i with pressure token i, split on single spaces.
        /// Each pressure is the integer token divided by 10240, so "5120" becomes 0.5. There must
        /// be at least as many tokens as points. Each token must lie between 0 and 10240, because
        /// StylusPoint only accepts pressure factors from 0 to 1. The stroke starts with default
        /// DrawingAttributes, and the caller sets colour and size afterwards.
        /// </summary>
        private Stroke newStroke(ref StylusPointCollection points, ref string polyline_pressures)
        {

            StylusPointCollection pStylusPointCollection = new StylusPointCollection();
            DrawingAttributes drawingAttributes = new DrawingAttributes();
            string[] pressures = polyline_pressures.Split(' ');
            for (int i = 0; i < points.Count; i++)
            {
                pStylusPointCollection.Add(new StylusPoint(points[i].X, points[i].Y, Convert.ToInt32(pressures[i]) / 10240.0f));
            }

            Stroke pStroke = new Stroke(pStylusPointCollection, drawingAttributes);
            // With pressure not ignored, the rendered width changes along the stroke with each
            // point's pressure factor.
            pStroke.DrawingAttributes.IgnorePressure = false;

            return pStroke;

        }

        /// <summary>
        /// Returns minVal when the text is empty, otherwise the parsed value raised to at least
        /// minVal. Example: "0.4" gives 1.0 and "3" gives 3.
        /// </summary>
        private double iwbToWidth(string polyline_stroke_width, double minVal = 1.0)
        {
            double ret = minVal;
            if (!string.IsNullOrEmpty(polyline_stroke_width))
            {
                ret = CNativeWIN32.ToDouble(polyline_stroke_width, 0);
            }

            if (ret < minVal)
            {
                ret = minVal;
            }

            return ret;
        }
        /// <summary>
        /// Reads a "#RRGGBB" hex string into a Color, with alpha taken from the opacity text.
        /// Example: "#FF8000" with "0.5" gives r 255, g 128, b 0 and alpha 128. An empty stroke
        /// string leaves the colour black, and a missing opacity leaves it fully opaque.
        /// </summary>
        private Color rgb2Color(string polyline_stroke, string opacity)
        {
            byte r = 0x00;
            byte g = 0x00;
            byte b = 0x00;
            byte a = 0xFF;

            // "none" maps to mid grey (0x80 in each channel) rather than to a transparent colour.
            if (polyline_stroke == "none")
            {
                r = 0x80;
                g = 0x80;
                b = 0x80;

            }
            else if (!string.IsNullOrEmpty(polyline_stroke))
            {
                // The '#' is removed and the rest is parsed as base 16. The masks then take the
                // red, green and blue bytes out of the 24-bit value.
                int i = Convert.ToInt32((polyline_stroke.Replace("#", "")), 16);
                r = (byte)((i & 0xFF0000) >> 16);
                g = (byte)((i & 0x00FF00) >> 8);
                b = (byte)(i & 0x0000FF);
            }

            if (!string.IsNullOrEmpty(opacity))
            {
                // Opacity from 0 to 1 is scaled to a byte. Example: 0.25 times 255 is 63.75, which
                // rounds to 64.
                a = (byte)(Math.Round(CNativeWIN32.ToDouble(opacity, 1) * 255.0));
            }

            Color c = Color.FromArgb(a, r, g, b);

            return c;
        }
        /// <summary>
        /// Each "x,y" token becomes one point shifted by transf. Tokens without a comma are
        /// skipped. When bClose is true, the first token is added again at the end to close the
        /// outline. Example: ["10,20","30,40"] with transf (5,5) gives (15,25) and (35,45), plus
        /// (15,25) again when closed.
        /// </summary>
        private StylusPointCollection stringArr2StylusPointCollection(string[] polyline_points, ref Point transf,  bool bClose = false)
        {
            StylusPointCollection pStylusPointCollection = new StylusPointCollection();
            StylusPoint pStylusPoint;
            string[] pts = null;

            for (int i = 0; i < polyline_points.Length; i++)
            {
                pts = polyline_points[i].Split(',');

                if (pts.Length > 1)
                {
                    pStylusPoint = new StylusPoint(CNativeWIN32.ToDouble(pts[0], 0) + transf.X, CNativeWIN32.ToDouble(pts[1], 0) + transf.Y);
                    pStylusPointCollection.Add(pStylusPoint);
                }
            }

            if (bClose)
            {
                pts = polyline_points[0].Split(',');

                if (pts.Length > 1)
                {
                    pStylusPoint = new StylusPoint(CNativeWIN32.ToDouble(pts[0], 0) + transf.X, CNativeWIN32.ToDouble(pts[1], 0) + transf.Y);
                    pStylusPointCollection.Add(pStylusPoint);
                }
            }

            return pStylusPointCollection;
        }

        /// <summary>
        /// When a thumbnail is released, focus moves to the pen button of the visible main menu:
        /// the side menu, else the bottom bar (the edition builds one of them). If none is
        /// visible, focus stays where it is.
        /// </summary>
        private void sli_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (PowerInkWindow.Instance.mainCenterA03 != null && PowerInkWindow.Instance.mainCenterA03.Visibility == Visibility.Visible)
            {
                PowerInkWindow.Instance.mainCenterA03.rdoFuncPenNormal.Focus();
            }
            else if (PowerInkWindow.Instance.mainBottomA03 != null && PowerInkWindow.Instance.mainBottomA03.Visibility == Visibility.Visible)
            {
                PowerInkWindow.Instance.mainBottomA03.rdoFuncPenNormal.Focus();
            }
        }

        /// <summary>
        /// Stops its timer, so it runs once per start. It then selects the first page, loads it
        /// through pageChangedHandlers and raises PageCount so bindings refresh.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            timer.Stop();
            if (null != m_selectedPageHolder)
            {
                m_selectedPageHolder.IsSelected = false;
            }

            WrapPanel wp = scrollview.Content as WrapPanel;

            if (wp.Children.Count > 0)
            {
                m_selectedPageHolder = wp.Children[0] as PageHolder;
                pageChangedHandlers(m_selectedPageHolder);
                m_selectedPageHolder.IsSelected = true;
            }

            ExpandToRight();

            NotifyPropertyChanged("PageCount");
        }

        /// <summary>
        /// Only moves the selection field to the first page. It does not set IsSelected and does
        /// not call pageChangedHandlers, so the canvas still shows the previous page.
        /// </summary>
        public void doSelect1Page()
        {
            WrapPanel wp = scrollview.Content as WrapPanel;

            if (wp.Children.Count > 0)
            {
                m_selectedPageHolder = wp.Children[0] as PageHolder;
            }
        }

        public PageHolder getSelectedPageHolder()
        {
            return m_selectedPageHolder;
        }

        public void setSelectedPageHolder(PageHolder ph)
        {
            m_selectedPageHolder = ph;
        }
        
        /// <summary>
        /// Runs when a thumbnail is clicked. It saves the page being left, switches black-and-white
        /// mode back to pen, selects and loads the clicked page, and resets the zoom view. It then
        /// restores the earlier zoom and scroll position, but only when the canvas size has not
        /// changed.
        /// </summary>
        internal void sli_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Application.DoEvents below processes pending input, so a second click could enter
            // this handler again. The flag makes such nested calls do nothing until the finally
            // block clears it.
            if (!on_sli_MouseLeftButtonDown)
            {
                try
                {
                    on_sli_MouseLeftButtonDown = true;

                    PowerInkWindow ms = PowerInkWindow.Instance;

                    double cw = ms.canvas.Width;
                    double ch = ms.canvas.Height;
                    double zoomscale = ms.getZoomScale();
                    double h = ms.zoomView.HorizontalOffset;
                    double v = ms.zoomView.VerticalOffset;

                    // The view state is stored as "width|height|zoom|hOffset|vOffset", for example
                    // "1920|1080|1.5|200|100". It is captured before the page switch so it can be
                    // applied again afterwards.
                    ms.canvas.Tag = cw + "|" + ch + "|" + zoomscale + "|" + h + "|" + v;

                    if (m_selectedPageHolder != null)
                    {
                        m_selectedPageHolder.IsSelected = false;

                        ms.flushStrokesAll(null, null);
                        SaveCanvas(ms.CurSli, ms.canvas);
                        // Dispatcher.Invoke runs this synchronously. The mode switch is therefore
                        // complete before the new page is selected below.
                        Action action = () =>
                        {
                            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.MODE_BLACKNWHITE)
                            {
                                PowerInkWindow.Instance.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.MODE_PEN;
                                if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.MODE_BLACKNWHITE)
                                {
                                    PowerInkWindow.Instance.bSkipCapture = true;
                                }

                                PowerInkWindow.Instance.cmdbGotoMode_Executed(sender, null);
                            }
                        };
                        PowerInkWindow.Instance.Dispatcher.Invoke(action);

                        if (this.btnUseVisualBrush.IsChecked.Value)
                        {
                            m_selectedPageHolder.SetBrush(null);
                        }
                    }
                    else
                    {
                        // If nothing was selected and no page exists yet, a page is first created
                        // from the current canvas.
                        if (this.PageCount == 0)
                        {
                            this.AddNewCanvas(ms.canvas);
                        }
                    }
                    m_selectedPageHolder = (sender as PageHolder);
                    m_selectedPageHolder.IsSelected = true;

                    // Deselects the page that was current before, so only the clicked thumbnail
                    // stays highlighted.
                    if (ms.CurSli != null && m_selectedPageHolder != ms.CurSli)
                    {
                        ms.CurSli.IsSelected = false;
                    }

                    currentPageNewed(ms);

                    ms.canvasInkPresenterSizeSync();
                    ms.ZoomViewCallTime = CNativeWIN32.TickMillis();
                    ms.zoomViewInit();
                    ms.IsOffsetChange = true;
                    ms.PolygonBrushInit();

                    (sender as PageHolder).Opacity = 0.0;
                    (sender as PageHolder).Opacity = 1.0;

                    if (ms.canvas.Tag != null)
                    {
                        string tagInfo = ms.canvas.Tag as string;

                        string[] tagInfos = tagInfo.Split('|');

                        cw = Utils.ToDouble(tagInfos[0], 0.0);
                        ch = Utils.ToDouble(tagInfos[1], 0.0);
                        zoomscale = Utils.ToDouble(tagInfos[2], 0.0);
                        h = Utils.ToDouble(tagInfos[3], 0.0);
                        v = Utils.ToDouble(tagInfos[4], 0.0);
                        // Only the integer parts of the sizes are compared, so 1920.4 and 1920.9
                        // count as equal. After a size change, the fresh view from zoomViewInit is
                        // kept.
                        if (((int)cw) == ((int)ms.canvas.Width) && ((int)ch) == ((int)ms.canvas.Height))
                        {
                            // The zoom is applied before the offsets, because the scroll extents
                            // depend on the scale. DoEvents after each step lets that change be
                            // processed before the next one, and the offsets are then applied a
                            // second time.
                            ms.zoomTo(zoomscale);
                            System.Windows.Forms.Application.DoEvents();
                            ms.zoomView.ScrollToHorizontalOffset(h);
                            System.Windows.Forms.Application.DoEvents();
                            ms.zoomView.ScrollToVerticalOffset(v);
                            System.Windows.Forms.Application.DoEvents();

                            // again
                            ms.zoomView.ScrollToHorizontalOffset(h);
                            System.Windows.Forms.Application.DoEvents();
                            ms.zoomView.ScrollToVerticalOffset(v);
                            System.Windows.Forms.Application.DoEvents();

                            ms.checkScrNaviExtDown();
                            ms.checkScrNaviExtRight();


                        }

                        PowerInkWindow.Instance.ShowHideScreenNaviAuto(true);
                    }

                }
                finally
                {
                    on_sli_MouseLeftButtonDown = false;

                    double zoomscale = PowerInkWindow.Instance.getZoomScale();
                }
            }

        }


        /// <summary>
        /// Changes CurSli and calls pageChangedHandlers only when the selection really differs. Clicking the page
        /// that is already current therefore does not reload it.
        /// </summary>
        public void currentPageNewed(PowerInkWindow mw)
        {
            if (mw.CurSli != m_selectedPageHolder)
            {
                mw.CurSli = m_selectedPageHolder;
                pageChangedHandlers(m_selectedPageHolder);
            }
        }

        public PageHolder SelectedPageHolder
        {
            get
            {
                return m_selectedPageHolder;
            }
        }

        /// <summary>
        /// Returns false when the panel is missing, when there is at most one page, or when the
        /// current page is the first child.
        /// </summary>
        public bool CanGoPrevPage()
        {
            if ((scrollview.Content as WrapPanel) == null)
            {
                return false;
            }
            if ((scrollview.Content as WrapPanel).Children.Count <= 1)
            {
                return false;
            }
            PowerInkWindow pw = Application.Current.MainWindow as PowerInkWindow;
            if ((scrollview.Content as WrapPanel).Children[0] == pw.CurSli)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as CanGoPrevPage, except that the last child blocks moving forward.
        /// </summary>
        public bool CanGoNextPage()
        {
            if ((scrollview.Content as WrapPanel) == null)
            {
                return false;
            }
            if ((scrollview.Content as WrapPanel).Children.Count <= 1)
            {
                return false;
            }
            PowerInkWindow pw = Application.Current.MainWindow as PowerInkWindow;
            if ((scrollview.Content as WrapPanel).Children[(scrollview.Content as WrapPanel).Children.Count - 1] == pw.CurSli)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves and deselects c, finds its position and selects the next page, then returns c's
        /// old index. Example: with three pages and c at index 1, index 2 is selected and 1 is
        /// returned. A null c counts as index 0, so the move goes to the second page. If c is not
        /// in the panel, the loop ends at the last index.
        /// </summary>
        public int GoNextPage(PageHolder c)
        {
            if ((PowerInkWindow.Instance.bUsingExpertMode == false) && RegiHelperSrc.Instance.bMovieMakerFlag)
            {
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Hidden;
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Visible;
            }

            PowerInkWindow pw = Application.Current.MainWindow as PowerInkWindow;
            if (c != null)
            {
                pw.flushStrokesAll(null, null);
                SaveCanvas(c, pw.canvas);
                if (this.btnUseVisualBrush.IsChecked.Value)
                {
                    c.SetBrush(null);
                }
                c.IsSelected = false;
            }

            WrapPanel wp = scrollview.Content as WrapPanel;

            int oldidx = -1;
            if (c != null)
            {
                foreach (UIElement current in wp.Children)
                {
                    PageHolder pgholder = (PageHolder)(current);
                    oldidx++;
                    if (pgholder == c)
                    {
                        break;
                    }
                }
            }
            else
            {
                oldidx = 0;
            }

            int idx = oldidx;
            if (idx < wp.Children.Count - 1)
            {
                m_selectedPageHolder = wp.Children[++idx] as PageHolder;
                m_selectedPageHolder.IsSelected = true;
                pageChangedHandlers(m_selectedPageHolder);
            }
            else if (wp.Children.Count > 0)
            {
                m_selectedPageHolder = wp.Children[wp.Children.Count - 1] as PageHolder;
                m_selectedPageHolder.IsSelected = true;
            }

            if (wp.Children.Count > 0)
            {
                pw.canvasInkPresenterSizeSync();
                pw.ZoomViewCallTime = CNativeWIN32.TickMillis();
                pw.zoomViewInit();
                pw.IsOffsetChange = true;
                pw.PolygonBrushInit();
            }

            // In fixed-scale mode, the configured page scale is applied after zoomViewInit so it
            // is not overwritten by the reset.
            if (RegiHelperSrc.Instance.isScaleFixMode)
            {
                pw.zoomTo(RegiHelperSrc.Instance.PageScale);
            }

            return oldidx;
        }

        /// <summary>
        /// Returns c's position counted from 1. Example: a page at index 2 gives 3. A null c gives
        /// 0, and a page missing from the panel gives the child count.
        /// </summary>
        public int InspectPageNumber(PageHolder c)
        {
            int oldidx = -1;
            PowerInkWindow pw = Application.Current.MainWindow as PowerInkWindow;
            if (c != null)
            {
                WrapPanel wp = scrollview.Content as WrapPanel;

                if (c != null)
                {
                    foreach (UIElement current in wp.Children)
                    {
                        PageHolder pgholder = (PageHolder)(current);
                        oldidx++;
                        if (pgholder == c)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    oldidx = 0;
                }
            }
            return oldidx + 1;
        }

        /// <summary>
        /// Saves the current page and inserts a blank page right after it, or at index 0 when there
        /// is no current page. The new page becomes the selection and gets the main palette's pen
        /// settings. The background brush kept for the eraser is refreshed first, unless
        /// isSkipBackgroundColorBeforeColor was set. That flag is cleared on every call, so it
        /// skips the refresh only once.
        /// </summary>
        public void SaveAndAddNewPage(PageHolder CurSli, PowerInkCanvas canvas)
        {
            int i = 1;

            if (isSkipBackgroundColorBeforeColor == false)
            {
                if (canvas.Background is System.Windows.Media.SolidColorBrush)
                {
                    PowerInkWindow.Instance.presentBgBrush = PowerInkWindow.Instance.canvas.Background; // 지우개에 쓰일 색
                }
                else
                {
                    PowerInkWindow.Instance.presentBgBrush = Brushes.White;
                }
            }
            isSkipBackgroundColorBeforeColor = false;

            if (CurSli != null)
            {
                i = (scrollview.Content as WrapPanel).Children.IndexOf(CurSli);
                // If CurSli is not in the panel, the selected page's index is used instead. If
                // that is also missing, i stays at -1 and the new page goes to index 0.
                if (i == -1)
                {
                    i = (scrollview.Content as WrapPanel).Children.IndexOf(m_selectedPageHolder); ;
                    if (null != m_selectedPageHolder)
                    {
                        m_selectedPageHolder.IsSelected = false;
                    }

                }
                // The PTModeSli page is not flushed or saved here. Every other page is marked
                // modified so that SaveCanvas writes it.
                if (CurSli != PowerInkWindow.Instance.PTModeSli)
                {
                    PowerInkWindow.Instance.flushStrokesAll(null, null);
                    canvas.IsModified = true;
                    SaveCanvas(CurSli, canvas);
                }
                CurSli.IsSelected = false;
                if (this.btnUseVisualBrush.IsChecked.Value)
                {
                    CurSli.SetBrush(null);
                }
                // Example: a current page at index 2 gives a new page at index 3 with PageNumber
                // 4.
                CurSli = AddEmplyPage(i + 1);

            }
            else
            {
                CurSli = AddEmplyPage(0);
            }
            CurSli.isWrite = true;
            m_selectedPageHolder = CurSli;
            m_selectedPageHolder.IsSelected = true;
            // The new page starts with a copy of the palette's pen, which the window then keeps as
            // the palette's (PowerInkWindow.InitCanvas), so the menus' later changes carry on.
            canvas.DefaultDrawingAttributes = PowerInkWindow.MainPaletteDrawingAttributes.Clone();
            canvas.BrushType = PowerInkWindow.MainPaletteBrushType;

            if (canvas.Background == null)
            {
                // A canvas without a background gets white. The page's own background is copied
                // only when it is not an ImageBrush.
                if (CurSli == null || CurSli.Background == null || CurSli.Background is ImageBrush)
                {
                    canvas.Background = Brushes.White;
                }
                else
                {
                    canvas.Background = CurSli.Background;
                }
            }

            pageChangedHandlers(m_selectedPageHolder);
            PowerInkWindow.Instance.PolygonBrushInit();
        }

        /// <summary>
        /// Works like GoNextPage but moves back one page. On the first page it stays there and does
        /// not call pageChangedHandlers. A null c matches no page, so the loop ends at the last index and the page
        /// before it is selected. Returns c's old index.
        /// </summary>
        public int GoPrevPage(PageHolder c)
        {
            if ((PowerInkWindow.Instance.bUsingExpertMode == false) && RegiHelperSrc.Instance.bMovieMakerFlag)
            {
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Hidden;
                PowerInkWindow.Instance.ScreenRecPopup.Visibility = Visibility.Visible;
            }

            PowerInkWindow pw = Application.Current.MainWindow as PowerInkWindow;
            pw.flushStrokesAll(null, null);

            SaveCanvas(c, pw.canvas);
            
            if (c != null)
            {
                c.IsSelected = false;
            }
            if (this.btnUseVisualBrush.IsChecked.Value)
            {
                if (c != null)
                {
                    c.SetBrush(null);
                }
            }
            WrapPanel wp = scrollview.Content as WrapPanel;

            int oldidx = -1;
            foreach (UIElement current in wp.Children)
            {
                PageHolder pgholder = (PageHolder)(current);
                oldidx++;
                if (pgholder == c)
                {
                    break;
                }
            }

            if (wp.Children.Count > 0)
            {
                int idx = oldidx;
                if (idx > 0)
                {
                    // 처음 페이지가 아니면 
                    m_selectedPageHolder = wp.Children[--idx] as PageHolder;
                    m_selectedPageHolder.IsSelected = true;
                    pageChangedHandlers(m_selectedPageHolder);
                }
                else
                {
                    m_selectedPageHolder = wp.Children[0] as PageHolder;
                    m_selectedPageHolder.IsSelected = true;
                }

                pw.canvasInkPresenterSizeSync();
                pw.ZoomViewCallTime = CNativeWIN32.TickMillis();
                pw.zoomViewInit();
                pw.IsOffsetChange = true;

                pw.PolygonBrushInit();
            }

            if (RegiHelperSrc.Instance.isScaleFixMode)
            {
                pw.zoomTo(RegiHelperSrc.Instance.PageScale);
            }

            return oldidx;
        }
        /// <summary>
        /// Static form of the save. When no document path is set yet, it uses the "tmp" subfolder
        /// and DataRootPath plus "tmp.bdf", creating the folder if needed. It then overwrites that
        /// file with the panel serialised as XAML.
        /// </summary>
        private static void SavetoTempFileIfNotExist_static()
        {
            if (string.IsNullOrEmpty(Instance.PageDocuFile))
            {
                DateTime now = DateTime.Now;
                string dateTime = "tmp";
                Instance.setPageDocuFileSubFolder(dateTime);
                string pageDocuFileSubFolder = PowerInkConfig.DataRootPath + Utils.SEPA + Instance.getPageDocuFileSubFolder();
                Instance.PageDocuFile = PowerInkConfig.DataRootPath + Utils.SEPA + dateTime + ".bdf";

                if (!Directory.Exists(pageDocuFileSubFolder))
                {
                    Directory.CreateDirectory(pageDocuFileSubFolder);
                }
            }

            using (StreamWriter file = new StreamWriter(Instance.PageDocuFile))
            {
                XamlWriter.Save(Instance.getScrollview().Content, file);
                file.Close();
            }
        }

        /// <summary>
        /// Same fallback path as the static form. It writes only when the path ends in ".bdf",
        /// compared in lower case, so "a.BDF" is written but "a.xml" is not.
        /// </summary>
        private void SavetoTempFileIfNotExist()
        {
            if (string.IsNullOrEmpty(this.PageDocuFile))
            {
                DateTime now = DateTime.Now;
                string dateTime = "tmp";
                this.PageDocuFileSubFolder = dateTime;
                string pageDocuFileSubFolder = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder;
                PageDocuFile = PowerInkConfig.DataRootPath + Utils.SEPA + dateTime + ".bdf";
                if (!Directory.Exists(pageDocuFileSubFolder))
                {
                    Directory.CreateDirectory(pageDocuFileSubFolder);
                }
            }

            if (!String.IsNullOrEmpty(PageDocuFile) && PageDocuFile.ToLower().LastIndexOf(".bdf") == PageDocuFile.Length - 4)
            {
                using (StreamWriter file = new StreamWriter(this.PageDocuFile))
                {
                    XamlWriter.Save(scrollview.Content, file);
                    file.Close();
                }
            }
        }
        /// <summary>
        /// Starts the "sbCollapseToRight" storyboard from this control's resources.
        /// </summary>
        public void Shurink()
        {
            Storyboard storyboard = base.FindResource("sbCollapseToRight") as Storyboard;
            storyboard.Begin(this);
        }
        public void ExpandToRight()
        {
           
        }
        /// <summary>
        /// Asks for a .bdf path when there is none or the path is the working file tmp.bdf. The control is
        /// hidden while the dialog is open. Cancelling makes it visible again and returns before
        /// anything is saved. After that, the current canvas is flushed and saved into its page,
        /// and the whole panel is written as XAML.
        /// </summary>
        public void miSave_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.PageDocuFile) || PageDocuFile.IndexOf("\\tmp.bdf") > -1) // 현재 문서가 저장되어 있지 않으면 
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.DefaultExt = "*.bdf";
                sfd.InitialDirectory = PowerInkConfig.DataRootPath;
                sfd.Filter = "Board Data File (*.bdf)|*.bdf";
                sfd.FileName = mCurFileDoc;
                sfd.AddExtension = true;
                this.Visibility = Visibility.Hidden;
                if (!sfd.ShowDialog().Value)
                {
                    this.Visibility = Visibility.Visible;
                    return;
                }
                this.PageDocuFile = sfd.FileName;
                this.Visibility = Visibility.Visible;
            }

            PowerInkWindow mw = Application.Current.MainWindow as PowerInkWindow;

            mw.flushStrokesAll(null, null);

            SaveCanvas(mw.CurSli, mw.canvas);

            using (StreamWriter file = new StreamWriter(this.PageDocuFile))
            {
                XamlWriter.Save(this.scrollview.Content, file);
                file.Close();
            }
        }
        /// <summary>
        /// Creates a page at position index with a solid-background PNG thumbnail in the document's
        /// subfolder. It inserts the page into the panel, wires its click handlers and raises
        /// PageCount. The neighbour links come from FindSlide, which returns null outside the
        /// panel.
        /// </summary>
        public PageHolder AddEmplyPage(int index)
        {
            PageHolder pholder = new PageHolder();
            pholder.PageNumber = index + 1;
            pholder.prevPageHolder = this.FindSlide(index-1);
            pholder.nextPageHolder = this.FindSlide(index);
            pholder.CreateTime = DateTime.Now;
            pholder.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
            pholder.XamlCanvas = null;
            
            string pageDocuFileSubFolder = PowerInkConfig.DataRootPath + Utils.SEPA + this.PageDocuFileSubFolder;
            if (!Directory.Exists(pageDocuFileSubFolder))
            {
                Directory.CreateDirectory(pageDocuFileSubFolder);
            }
            // The tick count in the file name keeps thumbnails made in the same session from
            // overwriting each other.
            string thumbpath = pageDocuFileSubFolder + Utils.SEPA + "thumb" + this.nowDateTime + CNativeWIN32.TickMillis() + ".png" ;

            double width = PowerInkWindow.SWidth();
            double height = PowerInkWindow.SHeight();
            // Scales the screen so the thumbnail is 400 pixels wide. Example: 1920x1080 gives a
            // scale of about 0.208 and a 400x225 bitmap.
            double scale = 400 / width;
            int renderWidth = (int)(width * scale);
            int renderHeight = (int)(height * scale);

            RenderTargetBitmap rtb = new RenderTargetBitmap(renderWidth, renderHeight, 0, 0, PixelFormats.Pbgra32);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext drawingContext = visual.RenderOpen())
            {
                // A screen-sized rectangle in the current background brush, shrunk by the
                // transform below. The thumbnail is therefore just the page background.
                drawingContext.DrawRectangle(PowerInkWindow.Instance.presentBgBrush, null, 
                                new Rect(new Point(0, 0), new Size(width, height)));
                
                drawingContext.Close();
            }
            visual.Transform = new ScaleTransform(scale, scale);
            rtb.Render(visual);
            PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(rtb));
            System.IO.Stream fileStream = System.IO.File.Create(thumbpath);
            pngEncoder.Save(fileStream);
            fileStream.Close();
            fileStream.Dispose();
            visual.Children.Clear();

            visual = null;
            pngEncoder = null;
            fileStream = null;

            WrapPanel wp = scrollview.Content as WrapPanel;
            
            // The index is clamped to 0 through Count only now, after PageNumber and the neighbour
            // links were already set from the unclamped value.
            if (index < 0)
                index = 0;
            if (index > wp.Children.Count)
                index = wp.Children.Count;

            wp.Children.Insert(index, pholder);
            // The icon is set only when the template applies, and any exception is ignored, so a
            // bad thumbnail does not stop the page from being added.
            if (pholder.ApplyTemplate())
            {
                try
                {
                    pholder.IconPath = thumbpath;
                }
                catch (Exception)
                {
                }
            }

            // These handlers let a click on the new thumbnail select it and return focus to the
            // menu.
            pholder.MouseLeftButtonDown += new MouseButtonEventHandler(this.sli_MouseLeftButtonDown);
            pholder.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.sli_MouseLeftButtonUp);
            NotifyPropertyChanged("PageCount");
            rtb.Clear();
            rtb = null;
            // Forces a collection after the bitmap, encoder and visual references are dropped, so
            // their memory is reclaimed now rather than later.
            GC.Collect();
            return pholder;
        }
        /// <summary>
        /// Returns the page at idx, or null when idx is negative or past the end. Example: -1 gives
        /// null.
        /// </summary>
        private PageHolder FindSlide(int idx)
        {
            WrapPanel wp = scrollview.Content as WrapPanel;
            int i = wp.Children.Count;
            if (idx < 0 || i <= idx)
            {
                return null;
            }
            return wp.Children[idx] as PageHolder;
        }

        public void SetFlowDirection(ref PageHolder sli)
        {
        }

    }
}
