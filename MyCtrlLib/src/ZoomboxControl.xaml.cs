/*
 * Overlays two tools on a target visual: a highlight box (eyeball on highlightCanvas) and a
 * magnifier (zoomingBox on zoomingCanvas). Each tool is painted by a brush whose Visual is
 * TargetVisual and whose Viewbox sits at the box's Canvas position plus its margin, so the brush
 * shows the area under the box. Drag handlers move and resize the boxes, keeping start values in
 * fields both tools share. Visibility changes of the control and both canvases are mirrored into
 * IsSpotlightVisible and IsMagnifyVisible and reported through the two visibility events, and each
 * close path raises ResumeTouch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;

namespace MyCtrlLib {
    /// <summary>
    /// Interaction logic for ZoomboxControl.xaml
    /// </summary>
    public partial class ZoomboxControl : UserControl {
        /// <summary>
        /// True while the highlight canvas shows inside a visible control. It is written by the
        /// visibility handlers, not by the Show methods directly.
        /// </summary>
        public bool IsSpotlightVisible = false;
        private bool m_IsMagnifyVisible = false;

        /// <summary>
        /// Counterpart of IsSpotlightVisible for the zoom canvas. The next visibility change
        /// overwrites any value set from outside.
        /// </summary>
        public bool IsMagnifyVisible {
            get { return m_IsMagnifyVisible; }
            set { m_IsMagnifyVisible = value; }
        }

        public delegate void EventResumeTouch(object sender, bool e);

        /// <summary>
        /// Raised when a box is closed so that touch input can resume
        /// </summary>
        public event EventResumeTouch ResumeTouch;

        public delegate void HighlightCanvasVisible(bool b);

        /// <summary>
        /// Both visibility events start with a no-op handler, so they can be raised with no
        /// subscribers. The argument is the new visibility of that tool.
        /// </summary>
        public event HighlightCanvasVisible HighlightCanvasVisibleChanged = (bool a) => { };

        public delegate void ZoomCanvasVisible(bool b);

        public event ZoomCanvasVisible ZoomboxCanvasVisibleChanged = (bool a) => { };

        /// <summary>
        /// Hooking the control and both canvases makes the flags and events follow visibility
        /// changes from buttons, the Show methods or outside code alike.
        /// </summary>
        public ZoomboxControl() {
            this.InitializeComponent();

            highlightCanvas.IsVisibleChanged += new DependencyPropertyChangedEventHandler(highlightCanvas_IsVisibleChanged);
            zoomingCanvas.IsVisibleChanged += new DependencyPropertyChangedEventHandler(zoomingCanvas_IsVisibleChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(ZoomboxControl_IsVisibleChanged);
        }

        /// <summary>
        /// When the control appears, each canvas whose Visibility is Visible is reported as shown.
        /// The canvas handlers may report it too, since a canvas's IsVisible changes with the
        /// control's. Hiding the control reports false for both tools and clears both flags.
        /// </summary>
        private void ZoomboxControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (Convert.ToBoolean(e.NewValue)) {
                if (this.HighlightCanvasVisibleChanged != null && this.highlightCanvas.Visibility == Visibility.Visible) {
                    this.HighlightCanvasVisibleChanged(true);
                    IsSpotlightVisible = true;
                }

                if (this.ZoomboxCanvasVisibleChanged != null && this.zoomingCanvas.Visibility == Visibility.Visible) {
                    this.ZoomboxCanvasVisibleChanged(true);
                    IsMagnifyVisible = true;
                }
            } else {
                if (this.HighlightCanvasVisibleChanged != null)
                    this.HighlightCanvasVisibleChanged(false);

                if (this.ZoomboxCanvasVisibleChanged != null)
                    this.ZoomboxCanvasVisibleChanged(false);

                IsMagnifyVisible = false;
                IsSpotlightVisible = false;
            }
        }

        /// <summary>
        /// Reports true only if the canvas became visible while the control's own Visibility is
        /// Visible. Every other change reports false, including the canvas turning invisible
        /// because the control was hidden.
        /// </summary>
        private void zoomingCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (Convert.ToBoolean(e.NewValue) && this.Visibility == Visibility.Visible) {
                if (this.ZoomboxCanvasVisibleChanged != null)
                    this.ZoomboxCanvasVisibleChanged(true);

                IsMagnifyVisible = true;
            } else {
                if (this.ZoomboxCanvasVisibleChanged != null)
                    this.ZoomboxCanvasVisibleChanged(false);

                IsMagnifyVisible = false;
            }
        }

        private void highlightCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (Convert.ToBoolean(e.NewValue) && this.Visibility == Visibility.Visible) {
                if (this.HighlightCanvasVisibleChanged != null)
                    this.HighlightCanvasVisibleChanged(true);

                IsSpotlightVisible = true;
            } else {
                if (this.HighlightCanvasVisibleChanged != null)
                    this.HighlightCanvasVisibleChanged(false);

                IsSpotlightVisible = false;
            }
        }

        /// <summary>
        /// Shared by both resizers. Each DragStarted overwrites them, so only the drag in progress
        /// uses them.
        /// </summary>
        double resizeStartPointWidth;    // Width of the box when we started resizing
        double resizeStartPointHeight;    // Height of the box when we started resizing

        private void highlightResizer_DragStarted(object sender, DragStartedEventArgs e) {
            resizeStartPointWidth = eyeball.Width;
            resizeStartPointHeight = eyeball.Height;
            e.Handled = true;
        }

        /// <summary>
        /// The new size is the start size plus the drag change: start width 200 and
        /// HorizontalChange 30 give 230. A result of 10 or less leaves that dimension unchanged,
        /// which also keeps the Rect sizes below positive, since Rect rejects negative sizes.
        /// </summary>
        private void highlightResizer_DragDelta(object sender, DragDeltaEventArgs e) {
            if ((resizeStartPointWidth + e.HorizontalChange) > 10)
                eyeball.Width = resizeStartPointWidth + e.HorizontalChange;

            if ((resizeStartPointHeight + e.VerticalChange) > 10)
                eyeball.Height = resizeStartPointHeight + e.VerticalChange;

            double x = Canvas.GetLeft(eyeball) + eyeball.Margin.Left;
            double y = Canvas.GetTop(eyeball) + eyeball.Margin.Top;
            highlightBrush.Viewbox = new Rect(x, y, eyeball.Width, eyeball.Height);
            highlightBrush.Viewport = new Rect(-20, -20, eyeball.Width, eyeball.Height);  //set viewport for bleeding effect
            e.Handled = true;
        }

        /// <summary>
        /// Stores the mouse position and the box's Canvas position at drag start. DragDelta
        /// measures offsets from these, not from the event's change values.
        /// </summary>
        private void highlightMover_DragStarted(object sender, DragStartedEventArgs e) {
            origMousePos = Mouse.GetPosition(highlightCanvas);
            origX = Canvas.GetLeft(eyeball);
            origY = Canvas.GetTop(eyeball);
        }

        double origX, origY;
        private Point origMousePos;

        /// <summary>
        /// Moves the box by the mouse offset since drag start. A mouse move from (100, 80) to (130,
        /// 70), with the box starting at (50, 40), puts the box at (80, 30), and the Viewbox
        /// follows to (80, 30) plus the margin. The size is unchanged, so the Viewport is left as
        /// it was.
        /// </summary>
        private void highlightMover_DragDelta(object sender, DragDeltaEventArgs e) {
            double dx, dy;

            Point p = Mouse.GetPosition(highlightCanvas);
            dx = p.X - origMousePos.X;
            dy = Mouse.GetPosition(highlightCanvas).Y - origMousePos.Y;

            Canvas.SetLeft(eyeball, origX + dx);
            Canvas.SetTop(eyeball, origY + dy);
            highlightBrush.Viewbox = new Rect(origX + dx + eyeball.Margin.Left, origY + dy + eyeball.Margin.Top, eyeball.Width, eyeball.Height);
        }

        /// <summary>
        /// Positions are taken against highlightCanvas here too. Only their difference is used, so
        /// any element that stays put during the drag gives the same offset.
        /// </summary>
        private void zoomingMover_DragStarted(object sender, DragStartedEventArgs e) {
            origMousePos = Mouse.GetPosition(highlightCanvas);
            origX = Canvas.GetLeft(zoomingBox);
            origY = Canvas.GetTop(zoomingBox);
        }

        private void zoomingMover_DragDelta(object sender, DragDeltaEventArgs e) {
            double dx, dy;

            Point p = Mouse.GetPosition(highlightCanvas);
            dx = p.X - origMousePos.X;
            dy = Mouse.GetPosition(highlightCanvas).Y - origMousePos.Y;

            Canvas.SetLeft(zoomingBox, origX + dx);
            Canvas.SetTop(zoomingBox, origY + dy);
            // The margin is added so the Viewbox tracks the box's visible top-left corner.
            zoomingBrush.Viewbox = new Rect(origX + dx + zoomingBox.Margin.Left, origY + dy + zoomingBox.Margin.Top, zoomingBox.Width, zoomingBox.Height);
        }

        private void zoomBoxResizer_DragStarted(object sender, DragStartedEventArgs e) {
            resizeStartPointWidth = zoomingBox.Width;
            resizeStartPointHeight = zoomingBox.Height;
            e.Handled = true;
        }

        /// <summary>
        /// Uses the same size rule as the highlight resizer. It also moves the scale center to the
        /// box's middle so magnification stays centred: a 300 by 200 box gives center (150, 100).
        /// </summary>
        private void zoomBoxResizer_DragDelta(object sender, DragDeltaEventArgs e) {
            if ((resizeStartPointWidth + e.HorizontalChange) > 10)
                zoomingBox.Width = resizeStartPointWidth + e.HorizontalChange;

            if ((resizeStartPointHeight + e.VerticalChange) > 10)
                zoomingBox.Height = resizeStartPointHeight + e.VerticalChange;

            double x = Canvas.GetLeft(zoomingBox) + zoomingBox.Margin.Left;
            double y = Canvas.GetTop(zoomingBox) + zoomingBox.Margin.Top;
            zoomingBrush.Viewbox = new Rect(x, y, zoomingBox.Width, zoomingBox.Height);
            zoomingBrush.Viewport = new Rect(-20, -20, zoomingBox.Width, zoomingBox.Height);  //set viewport for bleeding effect
            zoomingBrushScale.CenterX = zoomingBox.Width / 2;
            zoomingBrushScale.CenterY = zoomingBox.Height / 2;
            e.Handled = true;
        }

        private void shadeResizer_DragStarted(object sender, DragStartedEventArgs e) {
        }

        /// <summary>
        /// Setting the control's Visibility first means that, when a canvas handler fires, its
        /// check on this.Visibility already passes. Only one tool is shown at a time.
        /// </summary>
        public void ShowHighlightBox() {
            this.Visibility = Visibility.Visible;
            highlightCanvas.Visibility = Visibility.Visible;
            zoomingCanvas.Visibility = Visibility.Hidden;
        }

        public void ShowZoomBox() {
            this.Visibility = Visibility.Visible;
            zoomingCanvas.Visibility = Visibility.Visible;
            highlightCanvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The CLR setter writes both brushes directly, and the getter reads highlightBrush.Visual.
        /// A value set through SetValue or a binding updates the property but not what the brushes
        /// paint.
        /// </summary>
        public static readonly DependencyProperty TargetVisualProperty = DependencyProperty.RegisterAttached("TargetVisual", typeof(Visual), typeof(ZoomboxControl), new FrameworkPropertyMetadata(null, OnTargetVisualChanged));
        public Visual TargetVisual {
            get {
                return this.highlightBrush.Visual;
            }

            set {
                this.SetValue(TargetVisualProperty, value);

                highlightBrush.Visual = value;
                zoomingBrush.Visual = value;
            }
        }

        private static void OnTargetVisualChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            UIElement element = d as UIElement;
        }

        /// <summary>
        /// Hides the canvas and the whole control. The visibility handlers then report false for
        /// both tools and clear both flags.
        /// </summary>
        private void btnHighlightExit_Click(object sender, RoutedEventArgs e) {
            this.highlightCanvas.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Hidden;

            if (this.ResumeTouch != null)
                this.ResumeTouch(this, true);
        }

        private void btnZoomingExit_Click(object sender, RoutedEventArgs e) {
            this.zoomingCanvas.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Hidden;

            if (this.ResumeTouch != null)
                this.ResumeTouch(this, true);
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree. This flag keeps the
        /// initial layout from resetting boxes the user has moved or resized.
        /// </summary>
        bool IsLoadOneTime = false;
        /// <summary>
        /// The parent must be a FrameworkElement with Width and Height set, and the cast sits
        /// outside the try. Example: a 1000 by 500 parent gives x = 200 and y = 100, and
        /// Inflate(-200, -100) shrinks the rect to (200, 100, 600, 300).
        /// </summary>
        private void userControl_Loaded(object sender, RoutedEventArgs e) {
            if (!IsLoadOneTime) {
                IsLoadOneTime = true;
                this.Width = ((FrameworkElement)this.Parent).Width;
                this.Height = ((FrameworkElement)this.Parent).Height;

                Rect r = new Rect(0, 0, this.Width, this.Height);
                try {
                    double x, y;
                    x = r.Width / 5;
                    y = r.Height / 5;
                    r.Inflate(-x, -y);  //set viewbox to smaller area

                    // The highlight box is square, using the rect's height for both sides: 300 by
                    // 300 in the example. The zoom box takes the full 600 by 300 and gets scale
                    // center (300, 150).
                    Canvas.SetLeft(eyeball, r.Left);
                    Canvas.SetTop(eyeball, r.Top);
                    eyeball.Height = r.Height;
                    eyeball.Width = r.Height;

                    double left = Canvas.GetLeft(eyeball) + eyeball.Margin.Left;
                    double top = Canvas.GetTop(eyeball) + eyeball.Margin.Top;
                    highlightBrush.Viewbox = new Rect(left, top, eyeball.Width, eyeball.Height);
                    highlightBrush.Viewport = new Rect(-20, -20, eyeball.Width, eyeball.Height);  //set viewport for bleeding effect

                    Canvas.SetLeft(zoomingBox, r.Left);
                    Canvas.SetTop(zoomingBox, r.Top);
                    zoomingBox.Width = r.Width;
                    zoomingBox.Height = r.Height;

                    left = Canvas.GetLeft(zoomingBox) + zoomingBox.Margin.Left;
                    top = Canvas.GetTop(zoomingBox) + zoomingBox.Margin.Top;
                    zoomingBrush.Viewbox = new Rect(left, top, zoomingBox.Width, zoomingBox.Height);
                    zoomingBrush.Viewport = new Rect(-20, -20, zoomingBox.Width, zoomingBox.Height);  //set viewport for bleeding effect
                    zoomingBrushScale.CenterX = zoomingBox.Width / 2;
                    zoomingBrushScale.CenterY = zoomingBox.Height / 2;
                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Double-clicking a resizer closes its tool the same way as the matching exit button.
        /// </summary>
        private void highlightResizer_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.highlightCanvas.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Hidden;

            if (this.ResumeTouch != null)
                this.ResumeTouch(this, true);
        }

        private void zoomBoxResizer_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.zoomingCanvas.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Hidden;

            if (this.ResumeTouch != null)
                this.ResumeTouch(this, true);
        }

        /// <summary>
        /// Hides both tools but leaves the control's own Visibility as it is. The canvas handlers
        /// report false for each tool that was visible.
        /// </summary>
        public void Hide() {
            highlightCanvas.Visibility = Visibility.Hidden;
            zoomingCanvas.Visibility = Visibility.Hidden;

            if (this.ResumeTouch != null)
                this.ResumeTouch(this, true);
        }

        /// <summary>
        /// Switches tools without changing the control's visibility. The canvas handlers report the
        /// hidden tool as false and the shown one as true.
        /// </summary>
        private void btn2Zooming_Click(object sender, RoutedEventArgs e) {
            this.zoomingCanvas.Visibility = Visibility.Visible;
            this.highlightCanvas.Visibility = Visibility.Hidden;
        }

        private void btn2Highlighting_Click(object sender, RoutedEventArgs e) {
            this.zoomingCanvas.Visibility = Visibility.Hidden;
            this.highlightCanvas.Visibility = Visibility.Visible;
        }
    }
}
