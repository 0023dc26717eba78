using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using PowerInkLib;

namespace ValdeFen
{
    /// <summary>
    /// Carries the eraser thumb's area, scaled by the control's ScaleX, to PositionChanged
    /// handlers.
    /// </summary>
    public class PowerEraser2013EventArgs : EventArgs
    {
        private Rect m_region;
        public PowerEraser2013EventArgs()
        {
        }
        public PowerEraser2013EventArgs(Rect region)
        {
            this.Region = region;
        }

        public Rect Region
        {
            get
            {
                return m_region;
            }
            set
            {
                m_region = value;
            }
        }


    }

    public class PowerEraser2013EventArgs2 : EventArgs
    {
        private Point m_region;
        public PowerEraser2013EventArgs2()
        {
        }
        public PowerEraser2013EventArgs2(Point region)
        {
            this.Region = region;
        }

        public Point Region
        {
            get
            {
                return m_region;
            }
            set
            {
                m_region = value;
            }
        }
    }

    public partial class PowerEraser2013Control : UserControl
    {
        public delegate void EraserDragCompletedHandler();
        public event EraserDragCompletedHandler EraserDragCompleted;

        public delegate void EraserDragStartedHandler();
        public event EraserDragStartedHandler EraserDragStarted;

        /// <summary>
        /// Static, so all eraser instances share one effect. Each constructor call sets the same
        /// values again.
        /// </summary>
        private static DropShadowEffect dsEffect = new DropShadowEffect();
        public PowerEraser2013Control()
        {
            InitializeComponent();

            dsEffect.Color = System.Windows.Media.Color.FromArgb((byte)171, (byte)176, (byte)224, (byte)230);
            dsEffect.BlurRadius = 6;
            dsEffect.ShadowDepth = 6;
            dsEffect.Direction = 315;
        }
        /// <summary>
        /// myRect, vee and vee2 are reused on every move. A handler that keeps the args object will
        /// see later values.
        /// </summary>
        Rect myRect = new Rect();

        Vector myRect2 = new Vector();

        /// <summary>
        /// Moves the whole control without raising PositionChanged, so dragging by this thumb never
        /// erases.
        /// </summary>
        private void dragThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // This relies on the XAML order: a TransformGroup whose first child is the
            // TranslateTransform. Reordering the children breaks the cast.
            TransformGroup tg = (TransformGroup)this.RenderTransform;
            TranslateTransform positionTransfrom = (TranslateTransform)tg.Children[0];
            positionTransfrom.X += e.HorizontalChange;
            positionTransfrom.Y += e.VerticalChange;
            e.Handled = true;
        }
        PowerEraser2013EventArgs vee = new PowerEraser2013EventArgs();
        PowerEraser2013EventArgs2 vee2 = new PowerEraser2013EventArgs2();
        private void eraseThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double deltaX = e.HorizontalChange;
            double deltaY = e.VerticalChange;

            PositionDelete(deltaX, deltaY);


            e.Handled = true;
        }


        /// <summary>
        /// The eraser thumb's area: e.g. ScaleX 2, translate (10, 20), Margin.Top 5, thumb 30x40
        /// gives Rect(20, 50, 60, 80). ScaleX is used for both axes.
        /// </summary>
        void PositionDelete(double deltaX, double deltaY)
        {

            TransformGroup tg = (TransformGroup)this.RenderTransform;
            TranslateTransform positionTransfrom = (TranslateTransform)tg.Children[0];
            positionTransfrom.X += deltaX;
            positionTransfrom.Y += deltaY;

            if (PositionChanged != null)
            {
                double dScale = _sacleTransfrom.ScaleX;

                // The lock is reentrant on the same thread, so bOnJob is what drops a nested call
                // from inside a handler. The move above still applies.
                if (!bOnJob)
                {
                    lock (this)
                    {
                        try
                        {
                            bOnJob = true;

                            myRect.X = dScale * positionTransfrom.X ;
                            myRect.Y = dScale * (positionTransfrom.Y + eraseThumb.Margin.Top);
                            myRect.Width = dScale * eraseThumb.ActualWidth;
                            myRect.Height = dScale * eraseThumb.ActualHeight;

                            vee.Region = myRect;
                            PositionChanged(this, vee);
                        }
                        finally
                        {
                            // Reset in finally so a throwing handler does not leave reporting
                            // switched off.
                            this.bOnJob = false;
                        }
                    }
                }
            }
        }

        bool bOnJob = false;

        /// <summary>
        /// Shares bOnJob with PositionDelete, so a call made from inside a PositionChanged handler
        /// is dropped. It does not move the control.
        /// </summary>
        public void PositionDelete2(double posX, double posY)
        {
            if (PositionChanged2 != null && !bOnJob)
            {
                lock (this)
                {
                    try
                    {
                        bOnJob = true;

                        vee2.Region = new Point(posX, posY);

                        PositionChanged2(this, vee2);
                    }
                    finally
                    {
                        this.bOnJob = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets an absolute position and raises no events, so nothing is erased.
        /// </summary>
        public void Locate(double x, double y)
        {
            TransformGroup tg = (TransformGroup)this.RenderTransform;
            TranslateTransform positionTransfrom = (TranslateTransform)tg.Children[0];

            positionTransfrom.X = x;
            positionTransfrom.Y = y;
        }
        /// <summary>
        /// Sets an absolute position and the eraser's picture (a file under the program's folder;
        /// kept as it is when the file is missing). Raises no events.
        /// </summary>
        public void Locate(double x, double y, string imagePath)
        {
            Locate(x, y);
            string file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imagePath);
            if (System.IO.File.Exists(file))
                imgPath.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(file));
        }
        public void MoveDelta(double x, double y)
        {
            TransformGroup tg = (TransformGroup)this.RenderTransform;
            TranslateTransform positionTransfrom = (TranslateTransform)tg.Children[0];

            positionTransfrom.X += x;
            positionTransfrom.Y += y;
        }
        public event EventHandler<PowerEraser2013EventArgs> PositionChanged;
        public event EventHandler<PowerEraser2013EventArgs2> PositionChanged2;


        public event EventHandler<RoutedEventArgs> BtnEraseAll;


        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void btnEreseAll_Click(object sender, RoutedEventArgs e)
        {
            if (BtnEraseAll != null)
                BtnEraseAll(this, e);
        }

        /// <summary>
        /// Pending strokes are flushed before the switch to point erasing.
        /// </summary>
        private void eraseThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            PressureStroke.staticbSimple = true;
            imgPath.Effect = dsEffect;
            PowerInkWindow.Instance.PrePointPowerEraser2013 = null;
            if (PowerInkWindow.Instance.activeStrokes.Count > 0)
            {
                PowerInkWindow.Instance.flushStrokesAll(null, null);
            }

            // Example: extent width 2000 and canvas width 1000 give a scale of 2.
            PowerInkWindow.Instance.dblPowerEraser2013ScaleX = PowerInkWindow.Instance.zoomView.ExtentWidth / PowerInkWindow.Instance.canvas.Width;
            PowerInkWindow.Instance.dblPowerEraser2013ScaleY = PowerInkWindow.Instance.zoomView.ExtentHeight / PowerInkWindow.Instance.canvas.Height;

            // Saved before the EraserDragStarted handlers run, so the pre-drag mode is what gets
            // restored. The erase mode set afterwards overrides any mode a handler sets.
            preEditMode = PowerInkWindow.Instance.canvas.EditingMode;
            if (EraserDragStarted != null)
                EraserDragStarted();

            PowerInkWindow.Instance.canvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
        }


        InkCanvasEditingMode preEditMode;
        private void eraseThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            imgPath.Effect = null;

            PressureStroke.staticbSimple = false;

            PowerInkWindow.Instance.canvas.EditingMode = preEditMode;
            // Called directly with null event args after the mode is restored.
            PowerInkWindow.Instance.can_ActiveEditingModeChanged(PowerInkWindow.Instance.canvas, null);

            if (EraserDragCompleted != null)
                EraserDragCompleted();
        }

        /// <summary>
        /// Capture is taken and then released at once, so the thumb ends up holding no mouse,
        /// stylus or touch capture.
        /// </summary>
        internal void ThumbMouseCapture()
        {
            eraseThumb.CaptureMouse();
            eraseThumb.CaptureStylus();
            eraseThumb.ReleaseMouseCapture();
            eraseThumb.ReleaseStylusCapture();
            eraseThumb.ReleaseAllTouchCaptures();
        }
    }
}
