using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MyCtrlLib;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The main window: the board's canvas, and the host of the navigator, the menus, the settings
    /// window and the screen tools. Each part joins it in a file of its own
    /// (PowerInkWindow.Part.cs) through the Init hooks below.
    /// </summary>
    public partial class PowerInkWindow : Window
    {
        public static PowerInkWindow Instance;

        /// <summary>The mode the next cmdbGotoMode_Executed switches to.</summary>
        public MYBOARD_MODE ToBeWindowMode;
        /// <summary>Set before a switch to a screen mode to keep the current background instead of a new capture.</summary>
        public bool bSkipCapture;
        /// <summary>The expert (movie-making) mode; the program never turns it on.</summary>
        public bool bUsingExpertMode;
        /// <summary>The desktop capture laid under the canvas by the last screen mode.</summary>
        private ImageBrush captureBrush;

        public PowerInkWindow()
        {
            Instance = this;
            InitializeComponent();
            CommandBindings.Add(new CommandBinding(Commands.GotoModeCmd, cmdbGotoMode_Executed));
            InitSettings();
            InitCanvas();
            InitPages();
            InitMenus();
            InitTools();
            InitConfig();
        }

        partial void InitSettings();
        partial void InitCanvas();
        partial void InitPages();
        partial void InitMenus();
        partial void InitTools();
        partial void InitConfig();

        /// <summary>The board's current mode; the menus read it through RegHelperCom too.</summary>
        public MYBOARD_MODE CurrentWindowMode
        {
            get { return RegHelperCom.Instance.CurrentWindowMode; }
            set { RegHelperCom.Instance.CurrentWindowMode = value; }
        }

        /// <summary>
        /// Switches to ToBeWindowMode, or to the command's parameter (a MYBOARD_MODE or its name)
        /// when there is one. Desktop modes minimise the board; modes that write on the screen lay a
        /// capture of the desktop under the canvas (unless bSkipCapture); the others show the board.
        /// </summary>
        public void cmdbGotoMode_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MYBOARD_MODE mode = ToBeWindowMode, parsed;
            if (e != null && e.Parameter is MYBOARD_MODE)
                mode = (MYBOARD_MODE)e.Parameter;
            else if (e != null && e.Parameter is string && System.Enum.TryParse((string)e.Parameter, out parsed))
                mode = parsed;
            CurrentWindowMode = mode;

            switch (mode)
            {
                case MYBOARD_MODE.WINDOW: case MYBOARD_MODE.MODE_WINDOWS: case MYBOARD_MODE.NOPENTOUCH:
                case MYBOARD_MODE.STANDBY: case MYBOARD_MODE.IDLE:
                    WindowState = WindowState.Minimized;
                    break;
                case MYBOARD_MODE.PENTOUCH: case MYBOARD_MODE.PenTouch: case MYBOARD_MODE.MODE_PEN: case MYBOARD_MODE.PT_MODE:
                case MYBOARD_MODE.PRESENTATION: case MYBOARD_MODE.MODE_PRESENTATION: case MYBOARD_MODE.EDUWHITE_SCREEN:
                case MYBOARD_MODE.MODE_BLACKNWHITE: case MYBOARD_MODE.FREE_CAPTURE_MODE: case MYBOARD_MODE.FreeHand:
                case MYBOARD_MODE.CAPTURE: case MYBOARD_MODE.WINDOW_SCREENBOARD:
                    if (!bSkipCapture)
                    {
                        WindowState = WindowState.Minimized;
                        // The menu window stays out of the capture.
                        bool menuShown = menuWindow.IsVisible;
                        menuWindow.Hide();
                        System.Drawing.Rectangle area = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                        using (System.Drawing.Bitmap shot = CaptureScreen.ScreenCapture(area.Left, area.Top, area.Width, area.Height))
                        {
                            if (shot != null)
                                inkCanvas.Background = captureBrush = new ImageBrush(shot.ToWpfBitmap());
                        }
                        if (menuShown)
                            menuWindow.Show();
                    }
                    WindowState = WindowState.Maximized;
                    break;
                default:
                    if (inkCanvas.Background == captureBrush)
                        inkCanvas.Background = Brushes.White;
                    WindowState = WindowState.Maximized;
                    break;
            }
            bSkipCapture = false;
            // The screen boards are written on in their own mode, over the board.
            screenBoard.Visibility = mode == MYBOARD_MODE.WINDOW_SCREENBOARD ? Visibility.Visible : Visibility.Collapsed;
            SetEditingMode(InkCanvasEditingMode.Ink);
            Activate();
        }
    }
}
