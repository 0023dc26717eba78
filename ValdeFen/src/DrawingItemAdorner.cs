namespace ValdeFen {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// The touch handle of one selected item inside RotatingStrokesAdorner: all the selected
    /// strokes together, or one selected element. It covers the item's bounds and takes the touch
    /// manipulation; its RenderTransform is a TransformGroup of [scale, rotate, translate to the
    /// item's place], to which the manipulation adds a MatrixTransform at index 3 (in canvas
    /// coordinates). Strokes are transformed as the touch moves; an element gets the accumulated
    /// matrix in Cleanup.
    /// </summary>
    public class DrawingItemAdorner : FrameworkElement {
        /// <summary>The item adorners of the current selection.</summary>
        public static List<DrawingItemAdorner> SelectedItems = new List<DrawingItemAdorner>();

        static readonly Pen framePen = new Pen(Brushes.RoyalBlue, 1) { DashStyle = DashStyles.Dash };

        /// <summary>The StrokeCollection or the FrameworkElement this adorner moves.</summary>
        public object AdornedItem { get; private set; }

        /// <summary>The centre of the whole selection when the adorner was made.</summary>
        public Point SelectionCenter { get; private set; }

        public DrawingItemAdorner(StrokeCollection strokes, Point selectionCenter)
            : this((object)strokes, strokes.GetBounds(), selectionCenter) {
        }

        public DrawingItemAdorner(FrameworkElement element, Point selectionCenter)
            : this((object)element, ElementBounds(element), selectionCenter) {
        }

        DrawingItemAdorner(object item, Rect bounds, Point selectionCenter) {
            AdornedItem = item;
            SelectionCenter = selectionCenter;
            if (bounds.IsEmpty) {
                bounds = new Rect(0, 0, 0, 0);
            }
            Width = bounds.Width;
            Height = bounds.Height;
            TransformGroup group = new TransformGroup();
            group.Children.Add(new ScaleTransform());
            group.Children.Add(new RotateTransform());
            group.Children.Add(new TranslateTransform(bounds.X, bounds.Y));
            RenderTransform = group;
            IsManipulationEnabled = true;
            SelectedItems.Add(this);
        }

        static Rect ElementBounds(FrameworkElement element) {
            double left = InkCanvas.GetLeft(element);
            double top = InkCanvas.GetTop(element);
            if (double.IsNaN(left)) left = 0;
            if (double.IsNaN(top)) top = 0;
            Rect r = new Rect(0, 0, element.ActualWidth, element.ActualHeight);
            if (element.RenderTransform != null && !element.RenderTransform.Value.IsIdentity) {
                r = element.RenderTransform.TransformBounds(r);
            }
            r.Offset(left, top);
            return r;
        }

        protected override Size MeasureOverride(Size availableSize) {
            return new Size(Width, Height);
        }

        protected override void OnRender(DrawingContext drawingContext) {
            // Transparent fill, so the whole area takes the touch.
            drawingContext.DrawRectangle(Brushes.Transparent, framePen, new Rect(RenderSize));
        }

        /// <summary>
        /// A touch is taken only by a touch device and only inside the item's area.
        /// </summary>
        public bool IsCanceledTouchAction(Point position) {
            if (Stylus.CurrentStylusDevice == null || Stylus.CurrentStylusDevice.TabletDevice == null
                || Stylus.CurrentStylusDevice.TabletDevice.Type != TabletDeviceType.Touch) {
                return true;
            }
            return !new Rect(RenderSize).Contains(position);
        }

        /// <summary>
        /// Ends this adorner's manipulation: an element keeps the move, turn and scale the touch
        /// gave it (strokes were already transformed on each step).
        /// </summary>
        public void Cleanup() {
            TransformGroup group = RenderTransform as TransformGroup;
            FrameworkElement element = AdornedItem as FrameworkElement;
            if (element == null || group == null || group.Children.Count < 4) {
                return;
            }
            Matrix m = ((MatrixTransform)group.Children[3]).Matrix;
            if (m.IsIdentity) {
                return;
            }
            double left = InkCanvas.GetLeft(element);
            double top = InkCanvas.GetTop(element);
            if (double.IsNaN(left)) left = 0;
            if (double.IsNaN(top)) top = 0;
            // element point p -> canvas (origin + R(p)) -> M -> back to the element's origin
            Matrix total = element.RenderTransform == null ? Matrix.Identity : element.RenderTransform.Value;
            total.Translate(left, top);
            total.Append(m);
            total.Translate(-left, -top);
            element.RenderTransformOrigin = new Point(0, 0);
            element.RenderTransform = new MatrixTransform(total);
            group.Children.RemoveAt(3);
        }
    }
}
