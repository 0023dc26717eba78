using System.Windows;

namespace PenTouchCommon
{
    public static partial class Utils
    {
        /// <summary>
        /// The primary screen's margin around its working area (the room the task bar takes on
        /// each side), in pixels.
        /// </summary>
        public static Thickness getMarginByWorkingLineRect
        {
            get
            {
                System.Drawing.Rectangle b = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                System.Drawing.Rectangle w = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                return new Thickness(w.Left - b.Left, w.Top - b.Top, b.Right - w.Right, b.Bottom - w.Bottom);
            }
        }
    }
}
