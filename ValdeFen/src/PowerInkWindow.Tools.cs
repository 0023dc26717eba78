using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LGMultiTouchController;
using MyCtrlLib;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The main window's screen tools: the screen shade (cover box), the spotlight and
    /// magnifier, the desktop snapshot, and the helper programs of CExpendAppLink (screen boards,
    /// screen recorder, web cam, on-screen keyboard).
    /// </summary>
    public partial class PowerInkWindow
    {
        /// <summary>The screen shade (cover box) over the board.</summary>
        public ShadeControl shader;
        /// <summary>The spotlight and the magnifier over the board.</summary>
        public ZoomboxControl zoomBox;
        /// <summary>The screen's size; the shade and the zoom box size themselves from it.</summary>
        private Canvas toolsCanvas;
        /// <summary>The seven screen boards of the screen-board mode.</summary>
        public ScreenBoard screenBoard;

        /// <summary>The running screen recorder (CExpendAppLink.StartRecord); null when none.</summary>
        public Process mRecordProc;
        /// <summary>The recorder's small window (record/pause, stop) shown while it runs.</summary>
        public Window ScreenRecPopup;
        private bool toolsClosed;
        /// <summary>
        /// The form the movie maker talks to the recorder through (RegiHelperSrc.bMovieMakerFlag reads
        /// its title); the program makes none, so the movie-maker flag stays off.
        /// </summary>
        public System.Windows.Forms.Form sndForm;
        /// <summary>The screen navigator: arrows that scroll a board larger than the screen.</summary>
        public Window ScreenNaviPopup;
        private Button btnScrNaviUp, btnScrNaviDown, btnScrNaviLeft, btnScrNaviRight;

        partial void InitTools()
        {
            toolsCanvas = new Canvas { Width = SWidth(), Height = SHeight(), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };

            shader = new ShadeControl { Visibility = Visibility.Collapsed };
            shader.IsVisibleChanged += (s, e) => RegiHelperSrc.Instance.IsScreenBlockVisible = shader.IsVisible;
            if (RegiHelperSrc.Instance.EnableLgMultiTouchInput != 1)
            {
                shader.MouseEnter += shader_ShaderMouseEnter;
                shader.MouseLeave += shader_ShaderMouseLeave;
            }
            toolsCanvas.Children.Add(shader);

            zoomBox = new ZoomboxControl { Visibility = Visibility.Collapsed };
            zoomBox.TargetVisual = zoomView;
            zoomBox.HighlightCanvasVisibleChanged += b => RegiHelperSrc.Instance.spotlightVisible = b ? Visibility.Visible : Visibility.Collapsed;
            zoomBox.ZoomboxCanvasVisibleChanged += b => RegiHelperSrc.Instance.magnifyVisible = b ? Visibility.Visible : Visibility.Collapsed;
            zoomBox.ResumeTouch += (s, b) => LGMultiTouchDriverAPI.Resume();
            toolsCanvas.Children.Add(zoomBox);

            // Over the board, under the floating menus and panels.
            LayoutRoot.Children.Insert(LayoutRoot.Children.IndexOf(zoomView) + 1, toolsCanvas);

            screenBoard = new ScreenBoard { Visibility = Visibility.Collapsed };
            LayoutRoot.Children.Insert(LayoutRoot.Children.IndexOf(toolsCanvas), screenBoard);

            InitScreenRecPopup();
            InitScreenNaviPopup();

            CommandBindings.Add(new CommandBinding(Commands.ShowCoverBoxCmd, (s, e) => shader.ShowCoverBox()));
            CommandBindings.Add(new CommandBinding(Commands.ShowZoomBoxCmd, cmdShowZoomBox_Executed));
            CommandBindings.Add(new CommandBinding(Commands.ShowZoomBoxShortKeyCmd, cmdShowZoomBox_Executed));
            CommandBindings.Add(new CommandBinding(Commands.ShowHighlightBoxCmd, cmdShowHighlightBox_Executed));
            CommandBindings.Add(new CommandBinding(Commands.SnapshotDesktopCmd, cmdbSnapshotDesktop_Executed));
            CommandBindings.Add(new CommandBinding(Commands.ScreenBoardCmd, (s, e) => RunHelper(() => CExpendAppLink.Instance.Run_ScreenBoard())));
            CommandBindings.Add(new CommandBinding(Commands.ScreenRecCmd, cmdScreenRec_Executed));
            CommandBindings.Add(new CommandBinding(Commands.RecordStartPauseCmd, cmdRecordStartPause_Executed));
            CommandBindings.Add(new CommandBinding(Commands.WebcamViewerCmd, (s, e) => RunHelper(() => CExpendAppLink.Instance.StartCam())));
            CommandBindings.Add(new CommandBinding(Commands.CamcorderCmd, (s, e) => RunHelper(() => CExpendAppLink.Instance.StartCam())));
            CommandBindings.Add(new CommandBinding(Commands.ScreenKeyboardCmd, cmdScreenKeyboard_Executed));
            // The program chosen on the settings' path page (CustomProgramPath), by Ctrl+Alt+F.
            CommandBindings.Add(new CommandBinding(Commands.UserDefineAppCmd, cmdUserDefineApp_Executed));
            InputBindings.Add(new KeyBinding(Commands.UserDefineAppCmd, Key.F, ModifierKeys.Control | ModifierKeys.Alt));

            // The helper programs go with the board.
            Closed += (s, e) =>
            {
                CExpendAppLink.Instance.Close_ScreenBoard();
                CExpendAppLink.Instance.Close_ExpendApp();
                CExpendAppLink.Instance.StopCam();
                toolsClosed = true;
                ScreenRecPopup.Close();
                ScreenNaviPopup.Close();
            };
        }

        /// <summary>
        /// While the pointer is over the shade, the LG touch driver is suspended so that the shade
        /// can be moved and sized; leaving resumes it.
        /// </summary>
        public void shader_ShaderMouseEnter(object sender, RoutedEventArgs e)
        {
            LGMultiTouchDriverAPI.Suspend();
        }

        public void shader_ShaderMouseLeave(object sender, RoutedEventArgs e)
        {
            LGMultiTouchDriverAPI.Resume();
        }

        /// <summary>Opens the magnifier, or closes it when it is open.</summary>
        void cmdShowZoomBox_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (zoomBox.IsMagnifyVisible)
                zoomBox.Hide();
            else
                zoomBox.ShowZoomBox();
        }

        /// <summary>Opens the spotlight, or closes it when it is open.</summary>
        void cmdShowHighlightBox_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (zoomBox.IsSpotlightVisible)
                zoomBox.Hide();
            else
                zoomBox.ShowHighlightBox();
        }

        /// <summary>
        /// Takes a picture of the screen as a new page. The board steps aside for it, except with
        /// "FC" (the free-capture mode), where the board itself, the capture under the ink, is taken.
        /// </summary>
        public void cmdbSnapshotDesktop_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            bool keepBoard = "FC".Equals(sender);
            WindowState state = WindowState;
            if (!keepBoard)
                WindowState = WindowState.Minimized;
            // The menu window stays out of the picture, as in a mode switch.
            bool menuShown = menuWindow.IsVisible;
            menuWindow.Hide();
            string path = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA
                + "CAP" + DateTime.Now.ToString("yyyyMMddHHmmssfff", DateTimeFormatInfo.InvariantInfo) + ".png";
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.Drawing.Rectangle area = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            using (System.Drawing.Bitmap shot = CaptureScreen.ScreenCapture(area.Left, area.Top, area.Width, area.Height))
            {
                shot.ToWpfBitmap().ToPngFile(path);
            }
            if (menuShown)
                menuWindow.Show();
            WindowState = state;
            flushStrokesAll(null, null);
            pageExplorer.SaveCanvas(CurSli, canvas);
            pageExplorer.ImportImage(path, 0);
        }

        /// <summary>Starts the screen recorder, or stops it when it runs.</summary>
        void cmdScreenRec_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (mRecordProc == null)
                RunHelper(() => CExpendAppLink.Instance.StartRecord());
            else
                CExpendAppLink.Instance.Close_ScreenRecApp();
            if (mRecordProc != null)
                ScreenRecPopup.Visibility = Visibility.Visible;
        }

        /// <summary>Starts the screen recorder, or pauses/resumes it when it runs.</summary>
        void cmdRecordStartPause_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (mRecordProc == null)
                cmdScreenRec_Executed(sender, e);
            else
                CExpendAppLink.Instance.SendRecordSwap();
        }

        /// <summary>The recorder has quit: its window goes.</summary>
        public void mRecordProc_Exited(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                mRecordProc = null;
                ScreenRecPopup.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>Shows the on-screen keyboard, starting it when it does not run.</summary>
        void cmdScreenKeyboard_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CExpendAppLink link = CExpendAppLink.Instance;
            if (link.m_oskProc == null || link.m_oskProc.HasExited)
            {
                RunHelper(() =>
                {
                    Process osk = Process.Start(Path.Combine(Environment.SystemDirectory, "osk.exe"));
                    osk.EnableRaisingEvents = true;
                    osk.Exited += (s, a) => link.m_oskProc = null;
                    link.m_oskProc = osk;
                });
            }
            else if (link.oskWindow != IntPtr.Zero)
            {
                CNativeWIN32.ShowWindow(link.oskWindow, CNativeWIN32.SW.SW_SHOW);
            }
        }

        /// <summary>Starts the program chosen on the settings' path page, when one is chosen.</summary>
        void cmdUserDefineApp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string path = RegiHelperSrc.Instance.CustomProgramPath;
            if (path != "")
                RunHelper(() => Process.Start(path));
        }

        /// <summary>Runs a helper program's job; a program that is not installed is reported.</summary>
        void RunHelper(Action job)
        {
            try
            {
                job();
            }
            catch (Win32Exception ex)
            {
                Utils.MessageBoxShow(ex.Message);
            }
        }

        void InitScreenRecPopup()
        {
            Point loc = RegiHelperSrc.Instance.ScreenRecPopupLocation;
            ScreenRecPopup = new Window
            {
                // The title StartRecord hands the recorder (/recwin:desktop |<name>RecorderForm).
                Title = Process.GetCurrentProcess().ProcessName + "RecorderForm",
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = loc.X,
                Top = loc.Y,
                Visibility = Visibility.Collapsed
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(new Button { Content = "REC / ||", Margin = new Thickness(4), Command = Commands.RecordStartPauseCmd, CommandTarget = this });
            buttons.Children.Add(new Button { Content = "STOP", Margin = new Thickness(4), Command = Commands.ScreenRecCmd, CommandTarget = this });
            ScreenRecPopup.Content = buttons;
            ScreenRecPopup.IsVisibleChanged += (s, e) => RegiHelperSrc.Instance.screenRecVisible = ScreenRecPopup.Visibility;
            ScreenRecPopup.LocationChanged += (s, e) => RegiHelperSrc.Instance.ScreenRecPopupLocation = new Point(ScreenRecPopup.Left, ScreenRecPopup.Top);
            ScreenRecPopup.Closing += (s, e) =>
            {
                // Closing the small window stops the recording; the window itself stays for the next one.
                if (!toolsClosed)
                {
                    e.Cancel = true;
                    if (mRecordProc != null)
                        CExpendAppLink.Instance.Close_ScreenRecApp();
                    ScreenRecPopup.Visibility = Visibility.Collapsed;
                }
            };
        }

        void InitScreenNaviPopup()
        {
            ScreenNaviPopup = new Window
            {
                Title = "ScreenNavi",
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                ShowInTaskbar = false,
                Visibility = Visibility.Collapsed
            };
            Grid arrows = new Grid();
            for (int i = 0; i < 3; i++)
            {
                arrows.RowDefinitions.Add(new RowDefinition());
                arrows.ColumnDefinitions.Add(new ColumnDefinition());
            }
            btnScrNaviUp = ScreenNaviButton(arrows, "\u25B2", 0, 1, () => zoomView.PageUp());
            btnScrNaviDown = ScreenNaviButton(arrows, "\u25BC", 2, 1, () => zoomView.PageDown());
            btnScrNaviLeft = ScreenNaviButton(arrows, "\u25C0", 1, 0, () => zoomView.PageLeft());
            btnScrNaviRight = ScreenNaviButton(arrows, "\u25B6", 1, 2, () => zoomView.PageRight());
            ScreenNaviPopup.Content = arrows;
            ScreenNaviPopup.IsVisibleChanged += (s, e) => RegiHelperSrc.Instance.screenNaviPopupVisible = ScreenNaviPopup.Visibility;
            ScreenNaviPopup.Closing += (s, e) =>
            {
                if (!toolsClosed)
                {
                    e.Cancel = true;
                    ScreenNaviPopup.Visibility = Visibility.Collapsed;
                }
            };
            zoomView.ScrollChanged += (s, e) =>
            {
                btnScrNaviUp.IsEnabled = zoomView.VerticalOffset > 0;
                btnScrNaviLeft.IsEnabled = zoomView.HorizontalOffset > 0;
                checkScrNaviExtDown();
                checkScrNaviExtRight();
            };
        }

        Button ScreenNaviButton(Grid arrows, string arrow, int row, int column, Action scroll)
        {
            Button btn = new Button { Content = arrow, Width = 32, Height = 32 };
            btn.Click += (s, e) => scroll();
            Grid.SetRow(btn, row);
            Grid.SetColumn(btn, column);
            arrows.Children.Add(btn);
            return btn;
        }

        /// <summary>The down arrow works while the board reaches below the view.</summary>
        public void checkScrNaviExtDown()
        {
            btnScrNaviDown.IsEnabled = zoomView.VerticalOffset < zoomView.ScrollableHeight;
        }

        /// <summary>The right arrow works while the board reaches right of the view.</summary>
        public void checkScrNaviExtRight()
        {
            btnScrNaviRight.IsEnabled = zoomView.HorizontalOffset < zoomView.ScrollableWidth;
        }

        /// <summary>
        /// With true, shows the screen navigator when the board is larger than the view and hides it
        /// otherwise; with false, hides it.
        /// </summary>
        public void ShowHideScreenNaviAuto(bool b)
        {
            bool larger = zoomView.ScrollableHeight > 0 || zoomView.ScrollableWidth > 0;
            ScreenNaviPopup.Visibility = b && larger ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
