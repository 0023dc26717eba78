namespace ValdeFen {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using PowerInkLib;

    /// <summary>
    /// Adorner class rotate selected filed or object for freehand drawing.
    /// </summary>
    public class RotatingStrokesAdorner : Adorner {
        // variables
        VisualCollection visualChildren;
        StrokeCollection AdornedStrokes;              // Adorned Strokes
        ReadOnlyCollection<UIElement> AdornedElements; // Adorned Elements
        Rect strokeBounds = Rect.Empty;
        const int HANDLEMARGIN = 30;

        public RotatingStrokesAdorner(UIElement adornedElement)
            : base(adornedElement) {
        }

        /// <summary>
        /// Reinitialize selection.
        /// </summary>
        public void InitSelection() {
            // call cleanup
            this.Cleanup();

            // get new adorned objects
            this.AdornedStrokes = ((InkCanvas)this.AdornedElement).GetSelectedStrokes();
            this.AdornedElements = ((InkCanvas)this.AdornedElement).GetSelectedElements();
            Rect AdornedBounds = ((InkCanvas)this.AdornedElement).GetSelectionBounds();
            // Every item adorner gets this same point, the centre of the selection bounds. For
            // example, bounds at (10,20) sized 100×40 give (60,40).
            Point touchCenter = new Point(AdornedBounds.X + AdornedBounds.Width / 2, AdornedBounds.Y + AdornedBounds.Height / 2);

            // A new collection on each call. Cleanup above has already emptied the previous one.
            visualChildren = new VisualCollection(this);

            // create adorners for each stroke or element
            DrawingItemAdorner adorner;

            // All selected strokes share a single adorner, while each selected element gets its
            // own.
            if (0 < this.AdornedStrokes.Count) {
                adorner = new DrawingItemAdorner(this.AdornedStrokes, touchCenter);
                adorner.Visibility = Visibility.Visible;
                visualChildren.Add(adorner);
                AttachManipulation(adorner);
            }
            foreach (FrameworkElement element in this.AdornedElements) {
                // Elements with IsHitTestVisible false get no adorner and are not manipulated.
                if (element.IsHitTestVisible) {
                    adorner = new DrawingItemAdorner(element, touchCenter);
                    adorner.Visibility = Visibility.Visible;
                    visualChildren.Add(adorner);
                    AttachManipulation(adorner);
                }
            }

            // FreezeSelection is true only while Select re-applies the same strokes and elements.
            this.FreezeSelection = true;
            ((InkCanvas)this.AdornedElement).Select(this.AdornedStrokes, this.AdornedElements);
            this.FreezeSelection = false;
        }

        /// <summary>
        /// Draws a fixed 100×40 blue outline at the adorner origin, whatever the selection is.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext) {
            // DEBUG
            Rect adornedElementRect = new Rect(0, 0, 100, 40);
            drawingContext.DrawRectangle(null, new Pen(Brushes.Blue, 2), adornedElementRect);
        }

        void AttachManipulation(DrawingItemAdorner adorner) {
            adorner.ManipulationStarting += adorner_ManipulationStarting;
            adorner.ManipulationDelta += adorner_ManipulationDelta;
            adorner.ManipulationInertiaStarting += adorner_ManipulationInertiaStarting;
            adorner.ManipulationCompleted += adorner_ManipulationCompleted;
        }

        /// <summary>
        /// Each item adorner is laid out at the origin at its own size; its RenderTransform puts
        /// it over its item.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {
            if (null != visualChildren) {
                foreach (Visual v in visualChildren) {
                    FrameworkElement fe = v as FrameworkElement;
                    if (fe != null) {
                        fe.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        fe.Arrange(new Rect(fe.DesiredSize));
                    }
                }
            }
            return finalSize;
        }

        /// <summary>
        ///		Remove Visual
        /// </summary>
        /// <param Name="a"></param>
        public void RemoveVisual(DrawingItemAdorner a) {
            // The item leaves both the visual children and the shared static SelectedItems list.
            visualChildren.Remove(a);
            DrawingItemAdorner.SelectedItems.Remove(a);
        }

        private void adorner_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e) {
        }

        /// <summary>
        ///		Freeze status of selection
        /// </summary>
        public bool FreezeSelection {
            get;
            set;
        }

        public void Cleanup() {
            // freeze current adorners
            foreach (DrawingItemAdorner item in DrawingItemAdorner.SelectedItems) {
                // Each item's own Cleanup runs while the list is still intact. The removal loop
                // below must stay after this foreach, because the list cannot change during
                // enumeration.
                item.Cleanup();
            }

            // clear current selection
            int i = 0;
            // Removing from the end leaves the indexes still to be visited unchanged.
            for (i = DrawingItemAdorner.SelectedItems.Count - 1; -1 < i; i--) {
                DrawingItemAdorner.SelectedItems.RemoveAt(i);
            }
            // visualChildren stays null until the first InitSelection.
            if (null != visualChildren) {
                for (i = visualChildren.Count - 1; -1 < i; i--) {
                    visualChildren.RemoveAt(i);
                }
            }
        }

        public void InvalidateUI() {
            this.InvalidateArrange();
        }

        /// <summary>
        /// Each adorner's RenderTransform must be a TransformGroup whose child at index 2 is a
        /// TranslateTransform. Only that offset and RenderSize count, so rotation and scale are
        /// ignored. An empty list returns Rect.Empty.
        /// </summary>
        public Rect GetSelectedAdornerBounds(List<FrameworkElement> adorners) {
            Rect resultBound = Rect.Empty;
            foreach (FrameworkElement fe in adorners) {
                TranslateTransform tf = ((TransformGroup)fe.RenderTransform).Children[2] as TranslateTransform;
                resultBound.Union(new Rect(new Point(tf.X, tf.Y), fe.RenderSize));
            }
            return resultBound;
        }


        #region Manipulation methods

        private void adorner_ManipulationStarting(object sender, ManipulationStartingEventArgs e) {
            DrawingItemAdorner adorner = sender as DrawingItemAdorner;
            IEnumerator<IManipulator> manipulators = e.Manipulators.GetEnumerator();
            manipulators.MoveNext();
            // Only the first manipulator's position decides whether the touch is cancelled.
            if (adorner.IsCanceledTouchAction(manipulators.Current.GetPosition(adorner))) {
                // cancel event if there are restriction on front layer or none touch input type
                e.Cancel();
            } else {
                // set container that determines coordinate system for linear and rotation
                e.ManipulationContainer = this;

                // if manipulation starting event is set and relayed then canvas rectangle will be selected.
                e.Handled = true;
            }
        }
        private void adorner_ManipulationDelta(object sender, ManipulationDeltaEventArgs e) {
            // The pivot is the point the fingers act on (the manipulation origin, given in the
            // container's coordinates), in canvas coordinates, not the selection centre.
            Point touchCenter = ((UIElement)e.ManipulationContainer).TranslatePoint(e.ManipulationOrigin, this.AdornedElement);

            foreach (DrawingItemAdorner adornedItem in DrawingItemAdorner.SelectedItems) {
                FrameworkElement adorner = (FrameworkElement)adornedItem;
                ManipulationDelta manipulation = e.DeltaManipulation;
                TransformGroup adornedItemTransform = adorner.RenderTransform as TransformGroup;
                // The child at index 3 accumulates the touch matrix. It is inserted on the first
                // delta, which assumes the group already holds three children.
                if (adornedItemTransform.Children.Count != 4) {
                    // initialize
                    adornedItemTransform.Children.Insert(3, new MatrixTransform());
                }

                // calculate for rotation center
                PowerInkCanvas pCanvas = this.AdornedElement as PowerInkCanvas;
                // The pivot is mapped into the adorner's local space and then through its current
                // transform. When TryTransform fails, this item is skipped for this delta.
                Point calcTCenter = pCanvas.TranslatePoint(touchCenter, adorner);
                Point rotationCenter;
                if (adornedItemTransform.TryTransform(calcTCenter, out rotationCenter)) {
                    // apply transform
                    Matrix AdornerMatrix = ((MatrixTransform)adornedItemTransform.Children[3]).Matrix;
                    if (PowerInkConfig.IsTouchRotateEnabled) {
                        // Rotation applies only when enabled. Scale and translation always apply.
                        AdornerMatrix.RotateAt(e.DeltaManipulation.Rotation, rotationCenter.X, rotationCenter.Y);
                    }
                    AdornerMatrix.ScaleAt(e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y, rotationCenter.X, rotationCenter.Y);
                    AdornerMatrix.Translate(e.DeltaManipulation.Translation.X, e.DeltaManipulation.Translation.Y);
                    // Matrix is a value type, so a new MatrixTransform must be assigned for the
                    // change to take effect.
                    adornedItemTransform.Children[3] = new MatrixTransform(AdornerMatrix);
                    adorner.InvalidateArrange();
                    adorner.InvalidateMeasure();
                    // Stroke data is transformed as well, about the canvas-space pivot and in the
                    // same rotate, scale, translate order. false leaves the stylus tip shape
                    // untransformed.
                    if (adornedItem.AdornedItem is StrokeCollection) {
                        Matrix m = new Matrix();
                        if (PowerInkConfig.IsTouchRotateEnabled) {
                            m.RotateAt(e.DeltaManipulation.Rotation, touchCenter.X, touchCenter.Y);
                        }
                        m.ScaleAt(e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y, touchCenter.X, touchCenter.Y);
                        m.Translate(e.DeltaManipulation.Translation.X, e.DeltaManipulation.Translation.Y);
                        ((StrokeCollection)adornedItem.AdornedItem).Transform(m, false);
                    }
                    // manipulation delta will be relayed only when this event is be set as handled
                    e.Handled = true;

                    // complete manipulation if boundary of movement exceeds the range of adorner to avoid overreaching.
                    Rect adornerWindow = new Rect(((FrameworkElement)e.ManipulationContainer).RenderSize);
                    Rect boundRect = adorner.RenderTransform.TransformBounds(new Rect(adorner.RenderSize));
                    // Only an inertial movement that leaves the container bounds is stopped.
                    // Direct touch may go past them.
                    if (e.IsInertial && !adornerWindow.Contains(boundRect)) {
                        e.ReportBoundaryFeedback(e.DeltaManipulation);
                        e.Complete();
                    }
                }
            }
        }

        private void adorner_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e) {
            // Decelerations are in DIPs or degrees per ms². Here 10*96/1e6 = 0.00096 DIP/ms²,
            // which is 10 inches/s² at 96 DIPs per inch.
            e.TranslationBehavior = new InertiaTranslationBehavior() {
                InitialVelocity = e.InitialVelocities.LinearVelocity,
                DesiredDeceleration = 10.0 * 96.0 / (1000.0 * 1000.0)
            };
            // 0.1*96/1e6 = 0.000096 DIP/ms² of expansion deceleration.
            e.ExpansionBehavior = new InertiaExpansionBehavior() {
                InitialVelocity = e.InitialVelocities.ExpansionVelocity,
                DesiredDeceleration = 0.1 * 96 / (1000.0 * 1000.0)
            };
            // 720/1e6 = 0.00072 degrees/ms², which is 720 degrees/s².
            e.RotationBehavior = new InertiaRotationBehavior() {
                InitialVelocity = e.InitialVelocities.AngularVelocity,
                DesiredDeceleration = 720 / (1000.0 * 1000.0)
            };
            e.Handled = true;
        }

        #endregion

        protected override int VisualChildrenCount {
            get {
                // Before the first InitSelection the adorner reports no visual children.
                if (null == visualChildren) {
                    return 0;
                }
                return visualChildren.Count;
            }
        }
        protected override Visual GetVisualChild(int index) {
            if (null == visualChildren) {
                return null;
            }
            return visualChildren[index];
        }

        /// <summary>
        /// Key down event handler
        /// </summary>
        /// <param Name="e">event argument</param>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
        }
    }
}
