/*
 * Builds in code the template of the handles laid over an item: a Grid with a rotate thumb above
 * the top edge and four 8×8 resize thumbs on the corners. Each thumb finds the item it works on
 * through its DataContext, which it inherits from the chrome. ResizeThumb reads its own alignment
 * to know its corner and changes the item's InkCanvas position and size. RotateThumb records the
 * centre and the starting pointer vector on DragStarted, then sets the item's RotateTransform
 * angle on each DragDelta.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ValdeFen.Adorners
{
    /// <summary>
    /// The handles ResizeRotateAdorner lays over a designer item (its DataContext, an element on
    /// the InkCanvas): a resize thumb on each corner and a rotate thumb above the top edge.
    /// </summary>
    public class ResizeRotateChrome : Control
    {
        public ResizeRotateChrome()
        {
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            // The -24 top margin lifts the rotate thumb clear of the item's top edge.
            grid.AppendChild(Handle(typeof(RotateThumb), HorizontalAlignment.Center, VerticalAlignment.Top, new Thickness(0, -24, 0, 0)));
            // A -4 margin is half the 8-pixel handle, so each resize thumb sits centred on its
            // corner.
            grid.AppendChild(Handle(typeof(ResizeThumb), HorizontalAlignment.Left, VerticalAlignment.Top, new Thickness(-4, -4, 0, 0)));
            grid.AppendChild(Handle(typeof(ResizeThumb), HorizontalAlignment.Right, VerticalAlignment.Top, new Thickness(0, -4, -4, 0)));
            grid.AppendChild(Handle(typeof(ResizeThumb), HorizontalAlignment.Left, VerticalAlignment.Bottom, new Thickness(-4, 0, 0, -4)));
            grid.AppendChild(Handle(typeof(ResizeThumb), HorizontalAlignment.Right, VerticalAlignment.Bottom, new Thickness(0, 0, -4, -4)));
            Template = new ControlTemplate(typeof(ResizeRotateChrome)) { VisualTree = grid };
        }

        static FrameworkElementFactory Handle(Type thumbType, HorizontalAlignment h, VerticalAlignment v, Thickness margin)
        {
            FrameworkElementFactory f = new FrameworkElementFactory(thumbType);
            f.SetValue(WidthProperty, 8.0);
            f.SetValue(HeightProperty, 8.0);
            f.SetValue(HorizontalAlignmentProperty, h);
            f.SetValue(VerticalAlignmentProperty, v);
            f.SetValue(MarginProperty, margin);
            f.SetValue(CursorProperty, thumbType == typeof(RotateThumb) ? System.Windows.Input.Cursors.Hand : System.Windows.Input.Cursors.SizeAll);
            return f;
        }
    }

    /// <summary>Resizes the designer item from the corner it sits on.</summary>
    public class ResizeThumb : Thumb
    {
        public ResizeThumb()
        {
            DragDelta += ResizeThumb_DragDelta;
        }

        /// <summary>
        /// Left and top handles move the item's origin by the drag and shrink it by the same
        /// amount, so the opposite edge stays put; right and bottom handles change only the size.
        /// Example: width 100, MinWidth 20, left handle dragged +90: dx = min(90, 80) = 80, Left
        /// grows by 80, width becomes 20.
        /// </summary>
        void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            FrameworkElement item = DataContext as FrameworkElement;
            if (item == null)
                return;
            // A position that was never set reads NaN and counts as 0.
            double left = InkCanvas.GetLeft(item), top = InkCanvas.GetTop(item);
            if (double.IsNaN(left)) left = 0;
            if (double.IsNaN(top)) top = 0;
            // An item without an explicit size starts from its laid-out size.
            double width = double.IsNaN(item.Width) ? item.ActualWidth : item.Width;
            double height = double.IsNaN(item.Height) ? item.ActualHeight : item.Height;
            double dx, dy;
            if (HorizontalAlignment == HorizontalAlignment.Left)
            {
                dx = Math.Min(e.HorizontalChange, width - item.MinWidth);
                InkCanvas.SetLeft(item, left + dx);
                item.Width = width - dx;
            }
            else
            {
                // Clamping to MinWidth stops a drag past the opposite edge at the minimum size.
                item.Width = Math.Max(item.MinWidth, width + e.HorizontalChange);
            }
            if (VerticalAlignment == VerticalAlignment.Top)
            {
                dy = Math.Min(e.VerticalChange, height - item.MinHeight);
                InkCanvas.SetTop(item, top + dy);
                item.Height = height - dy;
            }
            else
            {
                item.Height = Math.Max(item.MinHeight, height + e.VerticalChange);
            }
            e.Handled = true;
        }
    }

    /// <summary>Turns the designer item about its centre, following the pointer.</summary>
    public class RotateThumb : Thumb
    {
        /// <summary>
        /// DragDelta works from the values the last DragStarted recorded.
        /// </summary>
        Point centerPoint;
        Vector startVector;
        double initialAngle;
        RotateTransform rotateTransform;
        FrameworkElement item;

        public RotateThumb()
        {
            DragStarted += RotateThumb_DragStarted;
            DragDelta += RotateThumb_DragDelta;
        }

        void RotateThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            item = DataContext as FrameworkElement;
            UIElement host = item == null ? null : VisualTreeHelper.GetParent(item) as UIElement;
            if (host == null)
                return;
            // Centring the origin makes the turn happen about the item's middle, which matches
            // centerPoint.
            item.RenderTransformOrigin = new Point(0.5, 0.5);
            // An existing RotateTransform is reused so the new angle adds to the earlier turn; any
            // other RenderTransform is replaced.
            rotateTransform = item.RenderTransform as RotateTransform;
            if (rotateTransform == null)
            {
                rotateTransform = new RotateTransform(0);
                item.RenderTransform = rotateTransform;
            }
            initialAngle = rotateTransform.Angle;
            // The centre and the pointer are both taken in the host's coordinates, so their
            // difference is a true vector.
            centerPoint = item.TranslatePoint(new Point(item.ActualWidth * 0.5, item.ActualHeight * 0.5), host);
            startVector = Point.Subtract(System.Windows.Input.Mouse.GetPosition(host), centerPoint);
        }

        void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            UIElement host = item == null ? null : VisualTreeHelper.GetParent(item) as UIElement;
            if (host == null || rotateTransform == null)
                return;
            Vector deltaVector = Point.Subtract(System.Windows.Input.Mouse.GetPosition(host), centerPoint);
            // AngleBetween gives the signed turn in degrees from the start vector to the current
            // one, rounded to whole degrees. Example: start (0,-50), now (50,0) gives 90, so the
            // angle becomes initialAngle + 90.
            rotateTransform.Angle = initialAngle + Math.Round(Vector.AngleBetween(startVector, deltaVector), 0);
            item.InvalidateMeasure();
            e.Handled = true;
        }
    }
}
