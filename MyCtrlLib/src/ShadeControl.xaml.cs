using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MyCtrlLib
{
    /// <summary>
    /// ShadeControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShadeControl : UserControl
    {
        #region CTOR

        public ShadeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Events

        private void shadeResizer_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {

        }
        /// <summary>
        /// Every resize keeps both dimensions at 10 or more. A drag step that would go below is
        /// dropped whole, not clamped.
        /// </summary>
        private void shadeResizer_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (this.Width + e.HorizontalChange < 10)
            {
                return;
            }
            if (this.Height + e.VerticalChange < 10)
            {
                return;
            }
            this.Width += e.HorizontalChange;
            this.Height += e.VerticalChange;
        }
        private void btnShowShade_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = this.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }
        private void shadeMover_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Relies on Left and Top having been set in Loaded, because unset values read as NaN.
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);

            Canvas.SetLeft(this, x + e.HorizontalChange);
            Canvas.SetTop(this, y + e.VerticalChange);
        }
        private void shadeResizerLeftCenter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);
            double curWidth = this.Width;
            double curHeigh = this.Height;
            if (curWidth - e.HorizontalChange < 10)
            {
                return;
            }
            // A left-edge drag moves Left and changes Width by the opposite amount, so the right
            // edge stays put. Left 600 and Width 300 dragged by −50 give Left 550 and Width 350.
            Canvas.SetLeft(this, x + e.HorizontalChange);
            this.Width = curWidth - e.HorizontalChange;
        }
        private void shadeResizerLeftBottom_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);
            double curWidth = this.Width;
            double curHeight = this.Height;
            if (curWidth - e.HorizontalChange < 10)
            {
                return;
            }
            if (curHeight + e.VerticalChange < 10)
            {
                return;
            }
            Canvas.SetLeft(this, x + e.HorizontalChange);
            this.Width = curWidth - e.HorizontalChange;
            this.Height = curHeight + e.VerticalChange;
        }
        private void shadeResizerLeftTop_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);
            double curWidth = this.Width;
            double curHeight = this.Height;
            if (curWidth - e.HorizontalChange < 10)
            {
                return;
            }
            if (curHeight - e.VerticalChange < 10)
            {
                return;
            }
            Canvas.SetLeft(this, x + e.HorizontalChange);
            Canvas.SetTop(this, y + e.VerticalChange);
            this.Width = curWidth - e.HorizontalChange;
            this.Height = curHeight - e.VerticalChange;
        }
        private void shadeResizerRightCenter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (this.Width + e.HorizontalChange < 10)
            {
                return;
            }
            this.Width += e.HorizontalChange;
        }
        private void shadeResizerCenterBottom_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (this.Height + e.VerticalChange < 10)
            {
                return;
            }
            this.Height += e.VerticalChange;
        }
        private void shadeResizerCenterTop_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);
            double curWidth = this.Width;
            double curHeight = this.Height;
            if (curHeight - e.VerticalChange < 10)
            {
                return;
            }
            // Same as the left edge but on the vertical axis, so the bottom edge stays fixed.
            Canvas.SetTop(this, y + e.VerticalChange);
            this.Height = curHeight - e.VerticalChange;
        }
        private void shadeResizerRightTop_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double x = Canvas.GetLeft(this);
            double y = Canvas.GetTop(this);
            double curWidth = this.Width;
            double curHeight = this.Height;
            if (curWidth + e.HorizontalChange < 10)
            {
                return;
            }
            if (curHeight - e.VerticalChange < 10)
            {
                return;
            }
            Canvas.SetTop(this, y + e.VerticalChange);
            this.Height = curHeight - e.VerticalChange;
            this.Width = curWidth + e.HorizontalChange;
        }
        private void shadeBlock_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            // HIT-TEST
            var enumerator = e.Manipulators.GetEnumerator();
            // Only the first manipulator is hit-tested.
            enumerator.MoveNext();
            Point p = enumerator.Current.GetPosition(this);
            HitTestResult result = VisualTreeHelper.HitTest(this, p);
            // Touches that land on a child thumb, button or slider are cancelled so those children
            // keep their own input. Only the bare background starts a manipulation.
            if (result != null && result.VisualHit != null && result.VisualHit != shadeBlock)
            {
                //
                // If the manipulation starts on another element than the shade block,
                //  cancel the event.
                //
                e.Cancel();
                return;
            }
            // Manipulation positions are then reported relative to shadeBlock.
            e.ManipulationContainer = shadeBlock;
            e.Handled = true;
        }
        private void shadeBlock_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Get the item being scaled so we can transform it.
            FrameworkElement element = e.Source as FrameworkElement;

            ManipulationDelta delta = e.DeltaManipulation;

            // Determine the point to zoom relative to
            Matrix matrix = Matrix.Identity;
            if (element.RenderTransform is MatrixTransform)
            {
                matrix = ((MatrixTransform)element.RenderTransform).Matrix;
            }

            // The center is mapped through the current transform so scaling stays centred where
            // the element now appears. A 200×100 element moved 30 to the right scales about (130,
            // 50).
            Point center = new Point(
                element.ActualWidth / 2,
                element.ActualHeight / 2);
            center = matrix.Transform(center);

            // Zoom via a matrix transform.
            matrix.ScaleAt(
                delta.Scale.X,
                delta.Scale.Y,
                center.X,
                center.Y);

            //
            // Combine initial the translation with user's own translation.
            //
            matrix.Translate(
                e.DeltaManipulation.Translation.X,
                e.DeltaManipulation.Translation.Y);


            // Apply the matrix
            element.RenderTransform = new MatrixTransform(matrix);

            e.Handled = true;

            //
            // Complete the inertial manipulation once the element
            //  is no longer inside the container.
            //
            if (e.IsInertial)
            {
                Rect containerRect = new Rect(((FrameworkElement)e.ManipulationContainer).RenderSize);
                Rect elementRect = element.RenderTransform.TransformBounds(new Rect(element.RenderSize));

                if (e.IsInertial && !containerRect.Contains(elementRect))
                {
                    e.ReportBoundaryFeedback(e.DeltaManipulation);
                    e.Complete();
                }
            }
        }
        private void shadeBlock_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            // Deceleration is in device-independent units per millisecond squared. 960 / 1,000,000
            // = 0.00096, which is 960 units per second squared.
            e.TranslationBehavior = new InertiaTranslationBehavior()
            {
                InitialVelocity = e.InitialVelocities.LinearVelocity,
                DesiredDeceleration = 960.0 / (1000.0 * 1000.0)
            };

            e.ExpansionBehavior = new InertiaExpansionBehavior()
            {
                InitialVelocity = e.InitialVelocities.ExpansionVelocity,
                DesiredDeceleration = 0.1 * 96.0 / (1000.0 * 1000.0)
            };

            e.Handled = true;
        }
        #endregion

        #region Public Methods
        public void ShowCoverBox()
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion // Public Methods

        private void shadeExit_Click(object sender, RoutedEventArgs e)
        {
            // Collapsed also frees the layout space. ShowCoverBox makes the control visible again.
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

        private bool IsLoadOneTime = false;
        /// <summary>
        /// Loaded fires again whenever the control re-enters the visual tree. The flag keeps only
        /// the first sizing, so later user moves and resizes survive.
        /// </summary>
        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsLoadOneTime == false)
            {
                IsLoadOneTime = true;
                // The parent must be a FrameworkElement with explicit Width and Height, and a
                // Canvas for the positions to apply. A 900×600 parent gives a 300×600 shade at
                // Left 600, Top 0, covering the right third.
                this.Width = ((FrameworkElement)this.Parent).Width / 3;
                this.Height = ((FrameworkElement)this.Parent).Height;
                Canvas.SetLeft(this, ((FrameworkElement)this.Parent).Width - this.Width);
                Canvas.SetTop(this, 0);
            }
        }
        /// <summary>
        /// Gives callers direct access to the inner grid that holds all the handles.
        /// </summary>
        public Grid ShaderBox
        {
            get
            {
                return this.shadeBlock;
            }
        }

        public event EventHandler<RoutedEventArgs> ShaderMouseEnter;
        public event EventHandler<RoutedEventArgs> ShaderMouseLeave;

        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void shadeBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ShaderMouseEnter != null)
            {
                // The sender is the child element under the mouse, not this control, and a fresh
                // RoutedEventArgs replaces the mouse arguments. Moving between children raises a
                // leave and enter pair.
                ShaderMouseEnter(sender, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void shadeBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ShaderMouseLeave != null)
            {
                ShaderMouseLeave(sender, new RoutedEventArgs());
            }
        }

        private void shadeResizerLeftCenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            // Double-clicking an edge handle also hides the shade. Marking it handled stops the
            // click from bubbling to parents.
            e.Handled = true;
        }

        private void shadeResizerCenterTop_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            e.Handled = true;
        }

        private void shadeResizerRightCenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            e.Handled = true;
        }

        private void shadeResizerCenterBottom_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            e.Handled = true;
        }
    }
}
