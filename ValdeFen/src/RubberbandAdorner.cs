namespace ValdeFen {
	using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Documents;
    using System.Windows.Media;
    using PowerInkLib;

	/// <summary>
    /// Use an adorner to simulate a rubberband selection: that is, select a bunch of objects that are contained in a rectangle
    /// that follows the drag pointer.  (Click on canvas background and drag to see the effect.
	/// </summary>
	public class RubberbandAdorner : Adorner {
		Point? startPoint;
		/// <summary>
		/// endPoint stays null until the first move with the left button pressed.
		/// </summary>
		Point? endPoint;
		PowerInkCanvas designerCanvas;
		Pen rubberbandPen;

		public RubberbandAdorner(PowerInkCanvas designerCanvas, Point? dragStartPoint) : base(designerCanvas) {
			this.designerCanvas = designerCanvas;
			this.startPoint = dragStartPoint;
			this.rubberbandPen = new Pen( Brushes.LightSlateGray, 1 );
			this.rubberbandPen.DashStyle = new DashStyle( new double[] { 2 }, 1 );
		}

        protected override void OnMouseMove(MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                // Capture keeps move events arriving while the drag leaves the adorner.
                if (!IsMouseCaptured) this.CaptureMouse();

                endPoint = e.GetPosition(this);
                UpdateSelection();
                this.InvalidateVisual();
            } else {
                // On a move without the left button, capture is released and the adorner leaves
                // its layer.
                if (IsMouseCaptured) this.ReleaseMouseCapture();
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(designerCanvas);
                if (adornerLayer != null)
                    adornerLayer.Remove(this);
            }

            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e) {
            if (IsMouseCaptured) this.ReleaseMouseCapture();

            // remove this adorner from adorner layer
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(designerCanvas);
            if (adornerLayer != null)
                adornerLayer.Remove(this);
            e.Handled = true;
        }
        protected override void OnRender(DrawingContext dc) {
            base.OnRender(dc);

            // without a background the OnMouseMove event would not be fired!
            // Alternative: implement a Canvas as a TemplateElement with transparent background
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));

            // The rubberband is drawn only once both corners are known.
            if (startPoint is Point && endPoint is Point)
                dc.DrawRectangle(Brushes.Transparent, rubberbandPen, new Rect((Point)startPoint, (Point)endPoint));
        }

        /// <summary>
        /// Called only after endPoint is set. A null startPoint would throw on the cast.
        /// </summary>
        private void UpdateSelection() {
            // Window relative coord-s
            Rect netBounds = new Rect((Point)startPoint, (Point)endPoint);

            // Every child must be a FrameworkElement, or the foreach cast throws. Items outside
            // the rectangle are deselected.
            foreach (FrameworkElement item in designerCanvas.Children) {
                Rect rr = VisualTreeHelper.GetDescendantBounds(item);
                Rect controlRect = item.TransformToAncestor(designerCanvas).TransformBounds(rr);

                // Only items fully inside the rectangle, in canvas coordinates, are selected.
                if (netBounds.Contains(controlRect)) {
                    if (item is ISelectable) {
                        ISelectable selectableItem = item as ISelectable;
                        selectableItem.IsSelected = true;
                    }
                } else if (item is ISelectable) {
                    ((ISelectable)item).IsSelected = false;
                }
            }
        }
	}
}
