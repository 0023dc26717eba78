using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MyCtrlLib;

namespace ValdeFen
{
    /// <summary>
    /// Adds animatable offsets, since ScrollViewer's own offsets are read-only and move only
    /// through ScrollTo calls.
    /// </summary>
    class MyScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Animations write these properties directly and bypass the CLR wrappers, so the change
        /// callbacks do the scrolling.
        /// </summary>
        public static readonly DependencyProperty MyHorizontalOffsetProperty = DependencyProperty.Register("MyHorizontalOffset", typeof(double), typeof(MyScrollViewer), new PropertyMetadata(new PropertyChangedCallback(onChangedMyHorizontalOffset)));
        public static readonly DependencyProperty MyVerticalOffsetProperty = DependencyProperty.Register("MyVerticalOffset", typeof(double), typeof(MyScrollViewer), new PropertyMetadata(new PropertyChangedCallback(onChangedMyVerticalOffset)));

        public double MyHorizontalOffset
        {
            // Returns the real scroll position, which ScrollViewer clamps to its scrollable range.
            get { return (double)this.GetValue(ScrollViewer.HorizontalOffsetProperty); }
            set { this.ScrollToHorizontalOffset(value); }
        }

        private static void onChangedMyHorizontalOffset(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            ((MyScrollViewer)d).MyHorizontalOffset = (double)e.NewValue;
        }

        public double MyVerticalOffset
        {
            get { return (double)this.GetValue(ScrollViewer.VerticalOffsetProperty); }
            set { this.ScrollToVerticalOffset(value); }
        }

        private static void onChangedMyVerticalOffset(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MyScrollViewer)d).MyVerticalOffset = (double)e.NewValue;
        }

        /// <summary>
        /// Jumps at once, without animation.
        /// </summary>
        internal void setFastHorzontalOffset(double tobeOffset)
        {
            this.ScrollToHorizontalOffset(tobeOffset);
        }

        internal void setFastVerticalOffset(double tobeOffset)
        {
            this.ScrollToVerticalOffset(tobeOffset);
        }


    }
}
