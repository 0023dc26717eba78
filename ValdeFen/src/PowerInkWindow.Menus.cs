using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using PenTouchA03;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The menus part of the main window: the side menu PowerPenA03MainMenu of every
    /// edition but A03xxx, or the bottom bar PowerPenA03BottomMenu of the A03xxx edition, in a
    /// see-through topmost window over the screen (so it stays while the board is minimised in
    /// window mode), and the jobs of their events: the window, board and presentation modes, the
    /// pens, colours, thickness and erasers on the canvas, the pages, saving, the F6 collapse and
    /// expand, the conference program and the UClass agent messages.
    /// </summary>
    public partial class PowerInkWindow
    {
        /// <summary>The side menu (every edition but A03xxx); null in the A03xxx edition.</summary>
        public PowerPenA03MainMenu mainCenterA03;
        /// <summary>The bottom bar (A03xxx edition); null in the other editions.</summary>
        public PowerPenA03BottomMenu mainBottomA03;
        /// <summary>The see-through, topmost window over the primary screen that carries the menu.</summary>
        public Window menuWindow;

        /// <summary>
        /// The menus and palettes of the N (2013) and U (EdgeUD) editions, of the A03 main menu's
        /// kind (the same pen and eraser members). This program builds none of its own: in those
        /// editions they are the side menu, elsewhere null; the settings use them only there.
        /// </summary>
        public PowerPenA03MainMenu mainBottomMenu2013, mainRightMenu2013, paletteMenu2013;
        public PowerPenA03MainMenu mainBottomMenuEdgeUD, mainRightMenuEdgeUD, paletteMenuUD;

        /// <summary>The conference mode the user confirmed: 0 client/server, 1 stand-alone, 2 e-board.</summary>
        public int confirmedConfMode;

        /// <summary>UClass agent message: wParam carries the code, both ways (posted to UClassHWND, received here).</summary>
        public const int WM_UCLASS_MSG = CExpendAppLink.WM_USER + 100;

        /// <summary>Brush of the pen last chosen (the line-type button "free" goes back to it).</summary>
        MyBrushTypes menuLastPenBrush = MyBrushTypes.NATIVE_NORMAL;

        partial void InitMenus()
        {
            RegHelperCom.Instance.SWidth = SWidth();
            RegHelperCom.Instance.SHeight = SHeight();
            if (RegHelperCom.CurrentScreen == null)
            {
                RegHelperCom.CurrentScreen = System.Windows.Forms.Screen.PrimaryScreen;
            }
            if (RegHelperCom.Instance.dsGrayScaleEffect0 == null)
            {
                RegHelperCom.Instance.dsGrayScaleEffect0 = dsGrayScaleEffect0;
            }
            // The menus read the stored auto-hide setting from their module's copy.
            RegHelperCom.Instance.IsMainMenuAutoHide = RegiHelperSrc.Instance.IsMainMenuAutoHide;
            // The stored settings their setters apply when changed: always on top, the pen tip
            // (through NormalPenPenTipType's setter), smoothing while writing, and with "Use the
            // pointer cursor" the cursor of its type, size and opacity (as the settings' cursor
            // type box builds it).
            Topmost = RegiHelperSrc.Instance.AlwaysTopMost;
            // The menus' window, topmost too, comes back over the board each time the board comes
            // to the front.
            Activated += (s, e) => { menuWindow.Topmost = false; menuWindow.Topmost = true; };
            RegiHelperSrc.Instance.NormalPenPenTipType = RegiHelperSrc.Instance.NormalPenPenTipType;
            inkCanvas.DefaultDrawingAttributes.FitToCurve = RegiHelperSrc.Instance.RealTimeFitToCurve;
            if (RegiHelperSrc.Instance.IsUserCursorUse2)
            {
                CursorHelper.doRefresh();
                CursorHelper.InValidate();
                Mouse.OverrideCursor = CursorHelper.LatestCursor;
            }

            RegHelperCom.enumProductMode edition = RegHelperCom.getProductMode();
            UserControl menu;
            if (edition != RegHelperCom.enumProductMode.A03xxx)
            {
                menu = mainCenterA03 = new PowerPenA03MainMenu();
                HookMainMenu(mainCenterA03);
                if (edition == RegHelperCom.enumProductMode.N)
                    mainBottomMenu2013 = mainRightMenu2013 = paletteMenu2013 = mainCenterA03;
                else if (edition == RegHelperCom.enumProductMode.U)
                    mainBottomMenuEdgeUD = mainRightMenuEdgeUD = paletteMenuUD = mainCenterA03;
            }
            else
            {
                menu = mainBottomA03 = new PowerPenA03BottomMenu();
                HookBottomMenu(mainBottomA03);
            }
            // The menus place themselves for their size ratio (MenuSizeRatio2018, the bottom bar's
            // MenuSizeRatio2018Sft): their ScaleTransform draws them at that size.
            ScaleTransform menuScale = (ScaleTransform)((TransformGroup)menu.RenderTransform).Children[0];
            menuScale.ScaleX = menuScale.ScaleY = mainBottomA03 != null ? RegHelperCom.Instance.MenuSizeRatio2018Sft : RegHelperCom.Instance.MenuSizeRatio2018;
            menuWindow = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                Topmost = true,
                ShowInTaskbar = false,
                ShowActivated = false,
                ResizeMode = ResizeMode.NoResize,
                Left = 0,
                Top = 0,
                Width = SWidth(),
                Height = SHeight(),
                Title = Title,
                Content = new Grid { Children = { menu } },
            };
            // The menu's buttons run the board's commands: routed commands do not leave their
            // window, so those of Commands go on to this one.
            CommandManager.AddPreviewCanExecuteHandler(menuWindow, MenuWindow_PreviewCanExecute);
            CommandManager.AddPreviewExecutedHandler(menuWindow, MenuWindow_PreviewExecuted);
            menuWindow.InputBindings.Add(new KeyBinding(Commands.F6ShowHideCmd, Key.F6, ModifierKeys.None));
            Closed += (s, e) => menuWindow.Close();
            // The menus show the mode the board switched to.
            AddHandler(CommandManager.ExecutedEvent, new ExecutedRoutedEventHandler((s, e) =>
            {
                if (e.Command == Commands.GotoModeCmd)
                    ShowModeOnMenus(CurrentWindowMode);
            }), true);

            CommandBindings.Add(new CommandBinding(Commands.PenThicknessCmd, cmdPenThickness_Executed));
            CommandBindings.Add(new CommandBinding(Commands.PenStrokeTypeCmd, cmdPenStrokeType_Executed));
            CommandBindings.Add(new CommandBinding(Commands.BgBoardCmd, cmdBgBoard_Executed));
            CommandBindings.Add(new CommandBinding(Commands.F6ShowHideCmd, (s, e) => MenuShowHideF6()));
            CommandBindings.Add(new CommandBinding(Commands.SetMultiTouchCmd, cmdSetMultiTouch_Executed));
            InputBindings.Add(new KeyBinding(Commands.F6ShowHideCmd, Key.F6, ModifierKeys.None));

            EventCommon.Instance.A01_to_Main += EventCommon_A01_to_Main;
            SourceInitialized += (s, e) =>
            {
                // The agent finds this window by the handle in the settings (ProcessHWND).
                IntPtr handle = new WindowInteropHelper(this).Handle;
                RegiHelperSrc.Instance.ProcessHWND = handle.ToInt32();
                HwndSource.FromHwnd(handle).AddHook(UClassWndProc);
            };
            Loaded += (s, e) =>
            {
                RegHelperCom.Instance.isLoadCompleted = true;
                CurrentWindowMode = MYBOARD_MODE.BOARD;
            };
            menuWindow.Loaded += MenuWindow_Loaded;
            ContentRendered += (s, e) => menuWindow.Show();
            ContentRendered += (s, e) =>
            {
                if (mainCenterA03 != null) mainCenterA03.invokeFirstView();
                if (mainBottomA03 != null) mainBottomA03.invokeFirstView();
            };
        }

        void HookMainMenu(PowerPenA03MainMenu m)
        {
            m.DoWindowMode += () => MenuGotoMode(MYBOARD_MODE.WINDOW);
            m.DoWriteMode += () => MenuGotoMode(MYBOARD_MODE.BOARD);
            m.DoPTMode += () => MenuGotoMode(MYBOARD_MODE.PRESENTATION);
            m.LatestPenBrush += SetMenuPen;
            m.PenTypeBtnActivate += b => { if (b) SetEditingMode(InkCanvasEditingMode.Ink); };
            m.EvtPreSelectedStrokeAndObjectRemove += MenuUnselect;
            m.EvtFlushStrokesAll += () => flushStrokesAll(null, null);
            m.EvtIsEraserProcessFalse += () => PrePointPowerEraser2013 = null;
            m.EvtApplyCustomBgColor += SetBoardBackground;
            m.SaveDocument += tag => Commands.SaveDocumentCmd.Execute(tag, this);
            m.ClickedF6 += () => pageExplorer.setVisibility(Visibility.Hidden);
            m.ClickedF6Max += () => MenuExpandF6(m.CheckF6ShowMode, m.showMaxF6);
            m.DoMainArrayByPoint += () =>
            {
                Point p = m.getFirstArrangePoint(m.getAlignMode2ArrayMode());
                m.MoveTo(p.X, p.Y);
            };
            m.DoArrangeFirst += () => pageExplorer.ArrangeIfFirst(m.getAlignMode2ArrayMode() == 1);
            m.EventFirstView += () =>
            {
                pageExplorer.SetShowFirst();
                pageExplorer.ArrangeIfFirst(m.getAlignMode2ArrayMode() == 1);
            };
            m.ShowPopup += () => Commands.ShowPageNaviCmd.Execute(null, this);
            m.TooltipStart += Menu_TooltipStart;
            m.RemoveHookProcedureInvoke += () => EventCommon.Instance.A01_to_Main -= EventCommon_A01_to_Main;
            m.RdoCBoardChecked += Menu_RdoCBoardChecked;
            m.confMode = ConfirmConfMode;
            m.btnEraserAll.Click += (s, e) => EraseAll();
            m.btnPowerPPT.Click += (s, e) => StartAppRootProgram("PowerPPT.exe");
            m.btnFuncScreenNavi.Click += (s, e) => ShowHideScreenNaviAuto(ScreenNaviPopup.Visibility != Visibility.Visible);
        }

        void HookBottomMenu(PowerPenA03BottomMenu m)
        {
            m.DoWindowMode += () => MenuGotoMode(MYBOARD_MODE.WINDOW);
            m.DoWriteMode += () => MenuGotoMode(MYBOARD_MODE.BOARD);
            m.DoPTMode += () => MenuGotoMode(MYBOARD_MODE.PRESENTATION);
            m.LatestPenBrush += SetMenuPen;
            // The bar names its highlighter Markerpen and its brush (calligraphy) pen Highlighter.
            m.DoPenHighlight += () =>
            {
                RegHelperCom.MainPaletteBrushType = MyBrushTypes.Markerpen;
                SetMenuPen(3);
                CallBackCom.ChangePenState(3);
            };
            m.DoPenCaligraphy += () =>
            {
                RegHelperCom.MainPaletteBrushType = MyBrushTypes.Highlighter;
                SetMenuPen(2);
                CallBackCom.ChangePenState(2);
            };
            m.DoNormalErase += () => Commands.EraserRectCmd.Execute(null, this);
            m.DoStrokeErase += () => Commands.EraserCmd.Execute(null, this);
            m.DoEraseAll += EraseAll;
            m.DoRealErase += () => Commands.EraserDisplayCmd.Execute(null, this);
            m.DoMainMenuMove += () => m.showHideF6();
            m.DoSoftkeyBarMove += () => m.MoveTo(-1, -1);
            m.EvtPreSelectedStrokeAndObjectRemove += MenuUnselect;
            m.EvtFlushStrokesAll += () => flushStrokesAll(null, null);
            m.EvtIsEraserProcessFalse += () => PrePointPowerEraser2013 = null;
            m.EvtApplyCustomBgColor += SetBoardBackground;
            m.SaveDocument += tag => Commands.SaveDocumentCmd.Execute(tag, this);
            m.ClickedF6 += () => pageExplorer.setVisibility(Visibility.Hidden);
            m.ClickedF6Max += () => MenuExpandF6(m.CheckF6ShowMode, m.showMaxF6);
            m.DoMainArrayByPoint += () => m.MoveTo(-1, -1);
            m.EventFirstView += () => pageExplorer.SetShowFirst();
            m.ShowPopup += () => Commands.ShowPageNaviCmd.Execute(null, this);
            m.TooltipStart += Menu_TooltipStart;
            m.btnFuncScreenNavi.Click += (s, e) => ShowHideScreenNaviAuto(ScreenNaviPopup.Visibility != Visibility.Visible);
        }

        /// <summary>
        /// Places the menu once its window has its size (the side menu on its side, centred in
        /// height; the bar open at the bottom), shows the normal or the user colours as the
        /// setting DynamicColorMode says, then the board goes to the start mode of /mode: (board
        /// mode with StartAutoBoardMode, StartOptimizedBoard).
        /// </summary>
        void MenuWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (mainCenterA03 != null)
            {
                mainCenterA03.setArray();
                mainCenterA03.SetBoardMode(MYBOARD_MODE.BOARD);
                mainCenterA03.changeColorStyle(!RegHelperCom.Instance.DynamicColorMode);
                mainCenterA03.setColor(inkCanvas.DefaultDrawingAttributes.Color);
                mainCenterA03.changePenState(true);
            }
            if (mainBottomA03 != null)
            {
                mainBottomA03.ShowAutoRange();
                mainBottomA03.showMaxF6();
                mainBottomA03.SetBoardMode(MYBOARD_MODE.BOARD);
                mainBottomA03.changeColorStyle(!RegHelperCom.Instance.DynamicColorMode);
                mainBottomA03.changePenState(true);
            }
            StartOptimizedBoard();
            if (Cmd.firstBoardMode != MYBOARD_MODE.MODE_BOARD)
            {
                MYBOARD_MODE start = Cmd.firstBoardMode == MYBOARD_MODE.MODE_WINDOWS ? MYBOARD_MODE.WINDOW : MYBOARD_MODE.PRESENTATION;
                Dispatcher.BeginInvoke(new Action(() => MenuGotoMode(start)));
            }
        }

        #region modes, menu window
        /// <summary>
        /// A mode button of a menu: the board switches (GotoModeCmd; window mode minimises the
        /// board, presentation mode writes on a capture of the desktop, which the menu stays out
        /// of), then the menus show the mode.
        /// </summary>
        void MenuGotoMode(MYBOARD_MODE mode)
        {
            flushStrokesAll(null, null);
            if (mode == MYBOARD_MODE.PRESENTATION)
                menuWindow.Hide();
            try
            {
                Commands.GotoModeCmd.Execute(mode, this);
            }
            finally
            {
                if (!menuWindow.IsVisible)
                    menuWindow.Show();
            }
        }

        /// <summary>The menus show the board's mode (their names: the side menu's NORMAL is the window mode).</summary>
        void ShowModeOnMenus(MYBOARD_MODE mode)
        {
            bool window = mode == MYBOARD_MODE.WINDOW || mode == MYBOARD_MODE.MODE_WINDOWS || mode == MYBOARD_MODE.NORMAL;
            bool pt = mode == MYBOARD_MODE.PRESENTATION || mode == MYBOARD_MODE.MODE_PRESENTATION;
            MYBOARD_MODE shown = window ? MYBOARD_MODE.WINDOW : pt ? MYBOARD_MODE.PRESENTATION : MYBOARD_MODE.BOARD;
            pageExplorer.doMode(pt);
            if (mainCenterA03 != null)
                mainCenterA03.SetBoardMode(window ? MYBOARD_MODE.NORMAL : shown);
            if (mainBottomA03 != null)
                mainBottomA03.SetBoardMode(shown);
        }

        static HashSet<ICommand> boardCommands;

        /// <summary>True for the commands of Commands (the board's), not for the controls' own (scrolling …).</summary>
        static bool IsBoardCommand(ICommand c)
        {
            if (boardCommands == null)
                boardCommands = new HashSet<ICommand>(typeof(Commands).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Select(f => f.GetValue(null)).OfType<ICommand>());
            return boardCommands.Contains(c);
        }

        void MenuWindow_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RoutedCommand rc = e.Command as RoutedCommand;
            if (rc == null || !IsBoardCommand(rc))
                return;
            e.CanExecute = rc.CanExecute(e.Parameter, this);
            e.Handled = true;
        }

        void MenuWindow_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RoutedCommand rc = e.Command as RoutedCommand;
            if (rc == null || !IsBoardCommand(rc))
                return;
            rc.Execute(e.Parameter, this);
            e.Handled = true;
        }
        #endregion

        #region pens, thickness, line types, board colour
        /// <summary>The pen the menu made current: 1 pen, 2 pressure (brush) pen, 3 highlighter.</summary>
        void SetMenuPen(int pen)
        {
            DrawingAttributes da = inkCanvas.DefaultDrawingAttributes;
            da.IsHighlighter = pen == 3;
            da.IgnorePressure = pen != 2;
            inkCanvas.BrushType = pen == 2 ? MyBrushTypes.Pressure : pen == 3 ? MyBrushTypes.Highlighter : MyBrushTypes.Normal;
            menuLastPenBrush = RegHelperCom.MainPaletteBrushType;
            SetEditingMode(InkCanvasEditingMode.Ink);
        }

        /// <summary>The menus show the pen's colour (the settings call it when the pen comes back).</summary>
        public void mainMenuPenColorSetting(Color c)
        {
            if (mainCenterA03 != null) mainCenterA03.setColor(c);
            if (mainBottomA03 != null) mainBottomA03.setColor(c);
        }

        /// <summary>
        /// The menus show the pen's thickness: button idx (1 to 6), or for 0 the one whose
        /// settings' width (PenWidth1 to PenWidth6) is nearest the pen's, width / NORMAL_X14.
        /// </summary>
        public void mainMenuPenThicknessSetting(int idx, double width)
        {
            if (idx == 0)
            {
                width /= NORMAL_X14;
                for (int i = 1; i < 6; i++)
                {
                    if (Math.Abs(RegiHelperSrc.Instance.GetPenWidth(i + 1) - width) < Math.Abs(RegiHelperSrc.Instance.GetPenWidth(idx + 1) - width))
                        idx = i;
                }
                idx++;
            }
            if (mainCenterA03 != null) mainCenterA03.setPenTichkness(idx);
            if (mainBottomA03 != null) mainBottomA03.setPenTichkness(idx);
        }

        /// <summary>Before erasing: what is selected on the page is no longer selected.</summary>
        void MenuUnselect()
        {
            if (inkCanvas.GetSelectedStrokes().Count > 0 || inkCanvas.GetSelectedElements().Count > 0)
                inkCanvas.Select(new StrokeCollection());
        }

        /// <summary>
        /// Thickness button 1 to 6 (the parameter): the pen's thickness is the settings' PenWidth1
        /// to PenWidth6; the width keeps the pen tip's NORMAL_X14 (saved_normalpen_pentip_type).
        /// </summary>
        void cmdPenThickness_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            int idx = (int)SubUtils.ToDouble(Convert.ToString(e.Parameter), 0);
            if (idx < 1 || idx > 6)
                return;
            RegHelperCom.Instance.setPenThicknessIndex(idx);
            inkCanvas.DefaultDrawingAttributes.Height = RegiHelperSrc.Instance.GetPenWidth(idx);
            inkCanvas.DefaultDrawingAttributes.Width = inkCanvas.DefaultDrawingAttributes.Height * NORMAL_X14;
            SetEditingMode(InkCanvasEditingMode.Ink);
        }

        /// <summary>Line-type button: the parameter names the brush (MyBrushTypes); "Free" goes back to the pen.</summary>
        void cmdPenStrokeType_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MyBrushTypes type;
            if (!Enum.TryParse(Convert.ToString(e.Parameter), out type))
                type = menuLastPenBrush;
            RegHelperCom.MainPaletteBrushType = type;
            inkCanvas.BrushType = type;
            SetEditingMode(InkCanvasEditingMode.Ink);
        }

        /// <summary>
        /// Board colour buttons: 1 white, 2 blue, 3 green, 4 orange, 5 black (6 is the colour
        /// picker, EvtApplyCustomBgColor), 7 a colour from the colour dialog, 8 the chalkboard.
        /// </summary>
        void cmdBgBoard_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            switch (Convert.ToString(e.Parameter))
            {
                case "1": SetBoardBackground(Colors.White); break;
                case "2": SetBoardBackground(Colors.DarkBlue); break;
                case "3": SetBoardBackground(Colors.DarkGreen); break;
                case "4": SetBoardBackground(Colors.Orange); break;
                case "5": SetBoardBackground(Colors.Black); break;
                case "7": Commands.ChangePageBgColorCmd.Execute(null, this); break;
                case "8": SetBoardBackground(Colors.DarkSlateGray); break;
            }
        }

        /// <summary>The page's background colour, also the one new pages take.</summary>
        void SetBoardBackground(Color c)
        {
            SetCanvasBackgroundColor(c);
            presentBgBrush = new SolidColorBrush(c);
        }

        /// <summary>
        /// "Start in the optimised board" (the settings' pen optimisation, StartAutoBoardMode): the
        /// board starts in board mode as with /mode:board, on the board colour OptBoardColor, or with
        /// the picture OptimizeBGImgPath (UseBGImgOptimze, the file there) as the page's background;
        /// the menus then make the pen the page's kind (OptPenKind: 0 pen, 1 highlighter), and it
        /// takes its width (OptPenThick) and, through PenColorCmd, its colour (OptPenColor), which
        /// marks the colour and the nearest thickness on the menus.
        /// </summary>
        void StartOptimizedBoard()
        {
            RegiHelperSrc reg = RegiHelperSrc.Instance;
            if (!reg.StartAutoBoardMode)
                return;
            Cmd.firstBoardMode = MYBOARD_MODE.MODE_BOARD;
            if (reg.UseBGImgOptimze && File.Exists(reg.OptimizeBGImgPath))
                viewer_ImageAttachedEvent2(canvas, reg.OptimizeBGImgPath, 0, new Point(SWidth(), SHeight()), new Point(0, 0), new Point(0, 0),
                    new Point(1, 1), false, true, false, false, false);
            else
                SetBoardBackground((Color)ColorConverter.ConvertFromString(reg.OptBoardColor));
            bool highlighter = reg.OptPenKind == 1;
            // The bar names its highlighter Markerpen (DoPenHighlight).
            RegHelperCom.MainPaletteBrushType = !highlighter ? MyBrushTypes.Normal : mainBottomA03 != null ? MyBrushTypes.Markerpen : MyBrushTypes.Highlighter;
            CallBackCom.ChangePenState(highlighter ? 3 : 1);
            inkCanvas.DefaultDrawingAttributes.Height = reg.OptPenThick;
            inkCanvas.DefaultDrawingAttributes.Width = reg.OptPenThick * NORMAL_X14;
            Commands.PenColorCmd.Execute(ColorConverter.ConvertFromString(reg.OptPenColor), this);
        }

        /// <summary>The menus' multi-touch box: the palette's multi-touch setting on or off.</summary>
        void cmdSetMultiTouch_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            bool on = !RegiHelperSrc.Instance.MainPaletteIsMultiOn;
            RegiHelperSrc.Instance.MainPaletteIsMultiOn = on;
            if (mainCenterA03 != null) mainCenterA03.setChkMultiTouchEnable(on);
            if (mainBottomA03 != null) mainBottomA03.setChkMultiTouchEnable(on);
        }
        #endregion

        #region F6, tooltips, programs
        /// <summary>F6: collapses the menu to its tab, or expands it.</summary>
        void MenuShowHideF6()
        {
            if (mainCenterA03 != null) mainCenterA03.showHideF6();
            if (mainBottomA03 != null) mainBottomA03.showHideF6();
        }

        /// <summary>
        /// ClickedF6Max: the F6 tab was clicked, or the menu expanded itself. Once the menu's
        /// storyboards have been drawn, a menu still collapsed is expanded.
        /// </summary>
        void MenuExpandF6(Func<bool> isExpanded, Action expand)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                if (!isExpanded())
                    expand();
            }));
        }

        /// <summary>Menu tooltips show only when the setting UseTooltipInfo is on.</summary>
        void Menu_TooltipStart(object sender, EventArgs e)
        {
            ToolTipEventArgs te = e as ToolTipEventArgs;
            if (te != null && !RegHelperCom.Instance.UseTooltipInfo)
                te.Handled = true;
        }

        /// <summary>Starts a helper program of the program's folder, if it is there.</summary>
        void StartAppRootProgram(string exeName)
        {
            string path = Path.Combine(PowerInkConfig.AppRootPath, exeName);
            if (File.Exists(path))
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true, WorkingDirectory = Path.GetDirectoryName(path) });
        }

        /// <summary>
        /// The conference button asks which conference to start: stand-alone (1, the program in the
        /// program's folder) or electronic board (2, the registered one).
        /// </summary>
        int ConfirmConfMode()
        {
            MessageBoxResult r = MessageBox.Show(this, "Start the conference stand-alone (Yes) or on the electronic board (No)?",
                Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            confirmedConfMode = r == MessageBoxResult.Yes ? 1 : 2;
            mainCenterA03.changeACEBoard(confirmedConfMode);
            RegHelperCom.strPathCBoard = Path.Combine(PowerInkConfig.AppRootPath, PowerPenA03MainMenu.confArchName + ".exe");
            return confirmedConfMode;
        }

        /// <summary>The conference program runs (raised on the launch thread): the button stays checked until it ends.</summary>
        void Menu_RdoCBoardChecked(bool isChecked, string name, int mode, Process prc)
        {
            Dispatcher.BeginInvoke(new Action(() => mainCenterA03.SetConfButtonCheck(isChecked)));
            if (prc != null)
            {
                prc.EnableRaisingEvents = true;
                prc.Exited += (s, e) => Dispatcher.BeginInvoke(new Action(() => mainCenterA03.SetConfButtonCheck(false)));
            }
        }
        #endregion

        #region UClass agent
        /// <summary>A menu's UClass message goes to the agent's window (UClassHWND).</summary>
        void EventCommon_A01_to_Main(object sender, RoutedEventArgs e)
        {
            int hwnd = RegiHelperSrc.Instance.UClassHWND;
            if (hwnd != 0)
                CExpendAppLink.PostMessage(hwnd, WM_UCLASS_MSG, Convert.ToInt32(sender), 0);
        }

        /// <summary>The agent's messages to this window go to the menus (Main_to_A01).</summary>
        IntPtr UClassWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_UCLASS_MSG)
            {
                EventCommon.Instance.toA01(wParam.ToInt32());
                handled = true;
            }
            return IntPtr.Zero;
        }
        #endregion
    }
}
