using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ValdeFen
{
    /// <summary>
    /// The main window's screen boards: seven boards to write on (as many as the helper program's
    /// screenboard0..6), the first six with the picture the settings give their colour
    /// (ScreenBoardOrange … ScreenBoardPurple) or else that colour, the seventh white. They lie
    /// side by side in two rows over the board while it is in the screen-board mode. The settings
    /// window takes their strokes into pages (getInkCanvas0..6).
    /// </summary>
    public class ScreenBoard : Grid
    {
        readonly InkCanvas[] boards = new InkCanvas[CExpendAppLink.MAX_SCREENBOARD_CNT];

        public ScreenBoard()
        {
            const int columns = 4;
            for (int i = 0; i < columns; i++)
                ColumnDefinitions.Add(new ColumnDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            for (int i = 0; i < boards.Length; i++)
            {
                boards[i] = new InkCanvas { Margin = new Thickness(4) };
                SetRow(boards[i], i / columns);
                SetColumn(boards[i], i % columns);
                Children.Add(boards[i]);
            }
            InitBoardBackground();
        }

        public InkCanvas getInkCanvas0() { return boards[0]; }
        public InkCanvas getInkCanvas1() { return boards[1]; }
        public InkCanvas getInkCanvas2() { return boards[2]; }
        public InkCanvas getInkCanvas3() { return boards[3]; }
        public InkCanvas getInkCanvas4() { return boards[4]; }
        public InkCanvas getInkCanvas5() { return boards[5]; }
        public InkCanvas getInkCanvas6() { return boards[6]; }

        /// <summary>Lays the boards' pictures (or colours) from the settings again.</summary>
        public void InitBoardBackground()
        {
            RegiHelperSrc reg = RegiHelperSrc.Instance;
            string[] images = { reg.ScreenBoardOrange, reg.ScreenBoardYellow, reg.ScreenBoardGreen, reg.ScreenBoardBlue, reg.ScreenBoardCobaltBlue, reg.ScreenBoardPurple };
            Color[] colors = { Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Color.FromRgb(0, 71, 171), Colors.Purple };
            for (int i = 0; i < boards.Length; i++)
            {
                Brush bg = Brushes.White;
                if (i < images.Length)
                {
                    bg = new SolidColorBrush(colors[i]);
                    if (!string.IsNullOrEmpty(images[i]) && Path.IsPathRooted(images[i]) && File.Exists(images[i]))
                        bg = new ImageBrush(new BitmapImage(new Uri(images[i])));
                }
                boards[i].Background = bg;
            }
        }
    }
}
