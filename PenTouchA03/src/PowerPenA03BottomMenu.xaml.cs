/*
 * Drives the WPF bottom menu bar of a pen and ink tool. It turns button presses into public events
 * or numbered messages for the main component, and it mirrors the current pen, eraser, colour and
 * thickness state in the bar's icons. Most keys share one long-press scheme: a mouse-down stores a
 * tick count and starts a single DispatcherTimer whose Tag names the key, and then either the
 * matching mouse-up or the timer after 1500 ms picks the short or the long action. The bar's
 * position is the TranslateTransform in slot 3 of its RenderTransform group, and several docking
 * methods rewrite it. AlignMode decides whether only the F6 button's height or the full 100-unit
 * body stays above the bottom edge. Several fields are static, including the first-positioning
 * flag and the drawing attributes, so every instance shares them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PenTouchA03
{
    using PenTouchCommon;


    /// <summary>
    /// PowerPenA03BottomMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class PowerPenA03BottomMenu : System.Windows.Controls.UserControl
    {

        #region コンストラクタ

        /// <summary>
        /// Builds the XAML tree and subscribes to main-component messages and visibility changes
        /// only in the A03 product mode. Tooltip wiring runs in every mode. Any exception thrown by
        /// these steps is caught and ignored, so construction never throws.
        /// </summary>
        public PowerPenA03BottomMenu()
        {
            try
            {
                if (RegHelperCom.getProductMode() == RegHelperCom.enumProductMode.A03xxx)
                {
                    InitializeComponent();

                    // Instance_Main_to_A03 is attached to the shared Main_to_A01 event, so every
                    // message raised there reaches this control's switch on message numbers.
                    EventCommon.Instance.Main_to_A01 += new EventHandler<RoutedEventArgs>(Instance_Main_to_A03);

                    // The first time the control becomes visible, this handler runs the
                    // narrow-screen scaling and re-centring in dragThumb_DragCompleted.
                    this.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(PowerPenA03BottomMenu_IsVisibleChanged);
                }
                UseTooltipEvent(this.LayoutRoot);
            }
            catch (Exception) { }

        }

        #region ToolTip関連処理

        /// <summary>
        /// Re-raises the event as TooltipStart with this control as sender, so listeners see one
        /// source whichever child opened its tooltip.
        /// </summary>
        void radioButton_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            if (TooltipStart != null)
            {
                TooltipStart(this, e);
            }
        }

        /// <summary>
        /// Counterpart of the opening handler: raises TooltipEnd with this control as sender.
        /// </summary>
        void radioButton_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            if (TooltipEnd != null)
            {
                TooltipEnd(this, e);
            }
        }

        /// <summary>
        /// Recursively attaches both tooltip handlers to every FrameworkElement under the panel. It
        /// descends into nested panels, and into UserControl or Expander content only when that
        /// content is a Grid. Other containers, such as a Border, are not walked, so elements
        /// inside them get no handlers.
        /// </summary>
        private void UseTooltipEvent(System.Windows.Controls.Panel pnl)
        {
            foreach (UIElement element in pnl.Children)
            {
                if (element is FrameworkElement)
                {
                    ((FrameworkElement)element).ToolTipClosing += radioButton_ToolTipClosing;
                    ((FrameworkElement)element).ToolTipOpening += radioButton_ToolTipOpening;
                }

                if (element is System.Windows.Controls.Panel)
                {
                    UseTooltipEvent((System.Windows.Controls.Panel)element);
                }
                else if (element is System.Windows.Controls.UserControl)
                {
                    if (((System.Windows.Controls.UserControl)element).Content is Grid)
                    {
                        UseTooltipEvent((Grid)((System.Windows.Controls.UserControl)element).Content);
                    }
                }
                else if (element is System.Windows.Controls.Expander)
                {
                    if (((System.Windows.Controls.Expander)element).Content is Grid)
                    {
                        UseTooltipEvent((Grid)((System.Windows.Controls.Expander)element).Content);
                    }
                }
            }

        }

        #endregion ToolTip関連処理

        private void PowerPenA03BottomMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // isFirstRenderCompleted limits this to the first time IsVisible turns true; later
            // show and hide cycles do nothing. Null sender and args are acceptable because
            // dragThumb_DragCompleted reads neither.
            if (!isFirstRenderCompleted && (bool)e.NewValue)
            {
                isFirstRenderCompleted = true;
                dragThumb_DragCompleted(null, null);
            }
        }

        /// <summary>
        /// Handles a numbered message from the main component. Every incoming message resets
        /// sendBufferCount, which is how setUClassMSG can tell that something arrived since its
        /// last send.
        /// </summary>
        private void Instance_Main_to_A03(object sender, RoutedEventArgs e)
        {
            sendBufferCount = 0;
            // The message number travels in sender; Convert.ToInt32 turns a null sender into 0,
            // which matches no case.
            int msg = Convert.ToInt32(sender);

            // Folds whole ranges onto one case. Values strictly between 100 and 200 act as 100,
            // and values strictly between 200 and 300 act as 200. For example, 150 becomes 100 and
            // 250 becomes 200. The values 100 and 200 pass unchanged, and 300 or more matches
            // nothing.
            if (BaseSize100 < msg && msg < 200)
            {
                msg = BaseSize100;
            }
            else if (200 < msg && msg < 300)
            {
                msg = 200;
            }

            switch (msg)
            {
                // Message 2 enables the three UClass buttons and immediately sends 30 back through
                // setUClassMSG, which counts as a send.
                case 2:
                    setButtonStateAuthBeforeAfter(true);
                    setUClassMSG(30);
                    break;
                // Message 9 shuts the UClass controls down. setUClassMSG takes the same path when
                // the agent process is gone.
                case 9:
                    uclass_end_proc();
                    break;
                // Messages 14 and 15 switch chkUCM03's IsThreeState, used here as an on/off flag.
                // chkUCM03_Click reads it to choose between sending 14 or 15, and cases 100 and
                // 200 read it to choose which buttons to touch.
                case 14:
                    on14 = true;
                    chkUCM03.IsThreeState = true;
                    SetUCMainLayerdState();
                    btnUCM01.IsEnabled = false;
                    btnUCM04.IsEnabled = false;
                    break;
                // Besides clearing the flag and re-enabling both buttons, 15 forces the UClass box
                // visible after SetUCMainLayerdState, whatever IsUClassUsed says.
                case 15:
                    on14 = false;
                    chkUCM03.IsThreeState = false;
                    SetUCMainLayerdState();
                    btnUCM01.IsEnabled = true;
                    btnUCM04.IsEnabled = true;
                    stpUClassBox.Visibility = Visibility.Visible;
                    stpFunctionBox.Visibility = Visibility.Collapsed;
                    break;
                // 17/18, 80/81 and 82/83 are on/off pairs. Each stores its flag and then re-syncs
                // which of the two boxes is shown.
                case 17:
                    on17 = true;
                    SetUCMainLayerdState();
                    break;
                case 18:
                    on17 = false;
                    SetUCMainLayerdState();
                    break;
                case 80:
                    on80 = true;
                    SetUCMainLayerdState();
                    break;
                case 81:
                    on80 = false;
                    SetUCMainLayerdState();
                    break;
                case 82:
                    on82 = true;
                    SetUCMainLayerdState();
                    break;
                case 83:
                    on82 = false;
                    SetUCMainLayerdState();
                    break;
                // Message 100 always disables btnUCM04, and disables chkUCM03 only while its flag
                // is off. Message 200 always re-enables chkUCM03, and re-enables btnUCM04 only
                // while the flag is off. With the flag on, btnUCM04 stays disabled as message 14
                // left it.
                case 100:
                    btnUCM04.IsEnabled = false;
                    if (!chkUCM03.IsThreeState)
                    {
                        chkUCM03.IsEnabled = false;
                    }
                    break;
                case 200:
                    if (!chkUCM03.IsThreeState)
                    {
                        btnUCM04.IsEnabled = true;
                    }
                    chkUCM03.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Shows the UClass box and hides the function box when IsUClassUsed is true, and the
        /// reverse when it is false. Each branch changes visibility only when the boxes are not
        /// already in the target state.
        /// </summary>
        private void SetUCMainLayerdState()
        {
            if (RegHelperCom.IsUClassUsed)
            {
                if (stpUClassBox.Visibility != Visibility.Visible)
                {
                    stpUClassBox.Visibility = Visibility.Visible;
                    stpFunctionBox.Visibility = Visibility.Collapsed;
                }
            }
            else if (stpUClassBox.Visibility == Visibility.Visible)
            {
                stpUClassBox.Visibility = Visibility.Collapsed;
                stpFunctionBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Gives btnUCM01, chkUCM03 and btnUCM04 the same enabled state in one call.
        /// </summary>
        private void setButtonStateAuthBeforeAfter(bool v)
        {
            btnUCM01.IsEnabled = v;
            chkUCM03.IsEnabled = v;
            btnUCM04.IsEnabled = v;
        }

        #endregion コンストラクタ

        #region 公開イベント
        /// <summary>
        /// Public events raised by the bar's buttons and docking code. Wherever this code raises
        /// one, it checks for null first, so an event with no subscriber is skipped.
        /// </summary>
        public event System.Action RemoveHookProcedureInvoke;
        public event DoPenHighlightHandler DoPenHighlight;
        public event DoPenCaligraphyHandler DoPenCaligraphy;
        public event RdoCBoardCheckedHandler RdoCBoardChecked;
        public event DoWindowModeHandler DoWindowMode;
        public event DoWriteModeHandler DoWriteMode;
        public event DoPTModeHandler DoPTMode;
        public event DoNormalEraseHandler DoNormalErase;
        public event DoStrokeEraseHandler DoStrokeErase;
        public event DoEraseAllHandler DoEraseAll;
        public event DoRealEraseHandler DoRealErase;
        public event DoSoftkeyBarMoveHandler DoSoftkeyBarMove;
        public event DoMainMenuMoveHandler DoMainMenuMove;
        public event SaveDocumentHandler SaveDocument;
        public event ClickedF6Handler ClickedF6;
        public event ClickedF6MaxHandler ClickedF6Max;
        public event EventHandler TooltipStart;
        public event EventHandler TooltipEnd;
        public event IntEventHandler LatestPenBrush;
        public event DoMainArrayByPointHandler DoMainArrayByPoint;
        public event DoArrangeFirstHandler DoArrangeFirst;
        public event PenTypeBtnActivateHandler PenTypeBtnActivate;
        public event EvtPreSelectedStrokeAndObjectRemoveHandler EvtPreSelectedStrokeAndObjectRemove;
        public event EvtFlushStrokesAllHandler EvtFlushStrokesAll;
        public event EvtIsEraserProcessFalseHandler EvtIsEraserProcessFalse;
        public event EvtApplyCustomBgColorHandler EvtApplyCustomBgColor;
        public event EvtShowPopupHandler ShowPopup;
        /// <summary>
        /// Starts with an empty handler, so the event has a target even before anyone subscribes.
        /// </summary>
        public event EventFirstViewHandler EventFirstView = delegate { };
        #endregion

        #region イベント実装

        /// <summary>
        /// Multiplied into several X and clamp formulas, but setScaleFactorH only ever stores 1, so
        /// it leaves their results unchanged.
        /// </summary>
        private double scaleFactorH = 1;
        /// <summary>
        /// Shrink factor for screens narrower than 1356 units. dragThumb_DragCompleted sets it, and
        /// the docking X and Y formulas multiply by it.
        /// </summary>
        public double subScale = 1;
        /// <summary>
        /// Decides whether Margin.Bottom is subtracted from Y in the docking formulas. SetBoardMode
        /// sets it true only for WINDOW.
        /// </summary>
        public bool isWindowMode = true;
        /// <summary>
        /// Press length in milliseconds above which a press counts as long. Both the timer tick and
        /// each mouse-up handler use it.
        /// </summary>
        public const int LongClickThresholdMs = 1500;
        /// <summary>
        /// Used as the message fold-down bound in Instance_Main_to_A03, as the nominal bar height
        /// from this_ActualHeight, and as the height above which doPenThickNess treats the wrap
        /// panel as wrapped.
        /// </summary>
        public const int BaseSize100 = 100;
        /// <summary>
        /// Nominal body size of the bar in unscaled units. The height is what the full-body Y
        /// formulas subtract. The width is returned by this_ActualWidth and is the reference for
        /// the narrow-screen scale.
        /// </summary>
        public const double MAIN_BODY_HEIGHT100 = 100d;
        public const double MAIN_BODY_WIDTH1356 = 1356d;
        /// <summary>
        /// Zero, so every wing term in the X formulas and clamp limits adds nothing.
        /// </summary>
        public const int WING_WIDTH = 0;
        public PowerPenA03BottomMenu.confModeHandler confMode;
        #endregion

        #region ファイルレベルのデータ項目

        public delegate void DoPenHighlightHandler();
        public delegate void DoPenCaligraphyHandler();
        public delegate void RdoCBoardCheckedHandler(bool is_checked, string confArchName, int mode, Process prc);
        public delegate void DoWindowModeHandler();
        public delegate void DoWriteModeHandler();
        public delegate void DoPTModeHandler();
        public delegate void DoNormalEraseHandler();
        public delegate void DoStrokeEraseHandler();
        public delegate void DoEraseAllHandler();
        public delegate void DoRealEraseHandler();
        public delegate void DoSoftkeyBarMoveHandler();
        public delegate void DoMainMenuMoveHandler();
        public delegate void SaveDocumentHandler(object tag);
        public delegate void ClickedF6Handler();
        public delegate void ClickedF6MaxHandler();
        public delegate void IntEventHandler(int i);
        public delegate void DoMainArrayByPointHandler();
        public delegate void DoArrangeFirstHandler();
        public delegate void PenTypeBtnActivateHandler(bool b);
        public delegate void EvtPreSelectedStrokeAndObjectRemoveHandler();
        public delegate void EvtFlushStrokesAllHandler();
        public delegate void EvtIsEraserProcessFalseHandler();
        public delegate void EvtApplyCustomBgColorHandler(System.Windows.Media.Color c);
        public delegate void EvtShowPopupHandler();
        public delegate void EventFirstViewHandler();
        public delegate int confModeHandler();
        private static PowerPenA03MainMenu Instance;
        private static System.Diagnostics.Process prc1 = null;
        /// <summary>
        /// Static, so one DrawingAttributes object is shared by every instance. The
        /// DrawingAttributes property returns it, and the colour picker writes into it.
        /// </summary>
        private static System.Windows.Ink.DrawingAttributes m_drawingAttr = new System.Windows.Ink.DrawingAttributes();

        /// <summary>
        /// Holds the last storyboard started through this field. It is static and therefore shared
        /// by all instances.
        /// </summary>
        private static Storyboard myStoryboardTmp;
        private static bool bFirst = true;
        /// <summary>
        /// Static first-positioning flag. Whichever of setArray or MoveTo runs first, on any
        /// instance, writes the initial coordinates or storyboard and then clears the flag for all
        /// instances.
        /// </summary>
        private static bool bFirstMoveTo = true;
        /// <summary>
        /// Per-instance flag that limits the visibility-triggered scaling to the first time the
        /// control is shown.
        /// </summary>
        private bool isFirstRenderCompleted = false;

        /// <summary>
        /// One timer serves all long-press keys. doTimerStart creates it on first use, and its Tag
        /// tells the tick handler and the mouse-up handlers which press is pending.
        /// </summary>
        private DispatcherTimer timer_long_click;
        private Point startMousePoint;
        private Point firstPos;

        private static bool searchByProcessName = false;

        /// <summary>
        /// Tick count up to which WingShowOneProcess ignores non-forced calls.
        /// </summary>
        private long nWingLockTime = 0;
        private int nLatestSettingPos = 0;
        private bool bSetedArray_1or2 = false;
        private bool onScrollViewerSizeChanged = false;
        private long lockTimeInvokeUClass = 0;
        /// <summary>
        /// Counts setUClassMSG sends since the last incoming message; when it reaches 2, the
        /// agent-process check runs.
        /// </summary>
        private int sendBufferCount = 0;
        private bool on12 = false;
        private bool on14 = false;
        private bool on17 = false;
        private bool on80 = false;
        private bool on82 = false;
        /// <summary>
        /// Win32 GetTickCount64 gives milliseconds since the system started; TickMillis wraps it.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetTickCount64")]
        static extern long GetTickCount64();

        private static string cboard_path_full;
        private static string cboard_path;
        public static string confArchName;

        private Process confPrc = null;
        private int m_AlignMode = 0;
        public string MsgNotInstallPowerConfAgent = "PowerConfAgent Not Installed.";

        #region メニューでの長押し検出用の時間を格納する変数定義

        /// <summary>
        /// Mouse-down tick counts, one per long-press key. The matching mouse-up handler subtracts
        /// each from the current tick.
        /// </summary>
        private int mouseDownTimePT = 0;
        private int mouseDownTimeWR = 0;
        private int mouseDownTimeWI = 0;
        private int mouseDownTime_PH = 0;
        private int mouseDownTime_PC = 0;
        private int mouseDownTime_ER1 = 0;
        private int mouseDownTime_ER2 = 0;
        private int mouseDownTime_ER3 = 0;
        private int mouseDownTime_ER4 = 0;
        private int mouseDownTime_SIDE = 0;
        #endregion

        #endregion

        /// <summary>
        /// Moves keyboard focus to the first visible control, trying swkey_writingmode,
        /// swkey_ptmode, swkey_windowmode and then btnF6. If none is visible, focus is left where
        /// it is.
        /// </summary>
        public void window8bugfixFocus()
        {
            if (swkey_writingmode.IsVisible)
            {
                swkey_writingmode.Focus();
            }
            else if (swkey_ptmode.IsVisible)
            {
                swkey_ptmode.Focus();

            }
            else if (swkey_windowmode.IsVisible)
            {
                swkey_windowmode.Focus();

            }
            else if (btnF6.IsVisible)
            {
                btnF6.Focus();
            }
        }
        #region プロパティ

        /// <summary>
        /// Re-entry flags: bOnshowRighAlign guards showBottomAlign, bOnAlign guards Align, and
        /// onWingShowOneProcess guards WingShowOneProcess.
        /// </summary>
        private bool bOnshowRighAlign = false;
        private bool bOnAlign = false;
        private bool onWingShowOneProcess = false;


        /// <summary>
        /// Docking state read by all the Y formulas. Modes 1 and 4 keep only btnF6's height above
        /// the bottom edge. Any other value, including the initial 0, keeps the 100-unit body. Mode
        /// 3 pairs with the maxed storyboards and mode 4 with sbF6mined.
        /// </summary>
        private int AlignMode
        {
            get
            {
                return m_AlignMode;
            }
            set
            {
                m_AlignMode = value;
            }
        }
        bool m_colorNameOK;
        /// <summary>
        /// The setter maps false to true, so after any assignment the stored value is true. Only
        /// the initial default is false.
        /// </summary>
        public bool colorNameOK
        {
            get { return m_colorNameOK; }
            set {
                if (value == false)
                {
                    m_colorNameOK = true;
                }
                else {
                    m_colorNameOK = value;
                };
            }
        }
        /// <summary>
        /// Returns the shared static object itself, so a change made through it is seen by every
        /// instance.
        /// </summary>
        public System.Windows.Ink.DrawingAttributes DrawingAttributes
        {
            get
            {
                return m_drawingAttr;
            }
        }

        /// <summary>
        /// Hides FrameworkElement.Margin with new, so this setter runs only when Margin is accessed
        /// through this class's type. Access through a base-type reference sets base.Margin
        /// directly. On the primary screen the given value is discarded for
        /// Utils.getMarginByWorkingLineRect; other screens keep it.
        /// </summary>
        public new Thickness Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
                Thickness margin = value;

                if (RegHelperCom.CurrentScreen.Primary == true)
                {
                    margin = Utils.getMarginByWorkingLineRect;
                }

                base.Margin = margin;
            }
        }
        #endregion
        #region ツールパネル操作系

        #region ペンモード
        /// <summary>
        /// Starts long-press tracking for the ptmode key under the code "PT".
        /// </summary>
        private void imgLeft_ptmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDownTimePT = RegHelperCom.TickMillis32();

            doTimerStart("PT", mouseDownTimePT);

        }

        /// <summary>
        /// Reuses one DispatcherTimer for every key. The first call creates it, and later calls
        /// stop it so the new Tag replaces any pending press. The Tag has the form "key|tick", for
        /// example "PT|123456".
        /// </summary>
        void doTimerStart(string fm, int t)
        {
            if (null == timer_long_click)
            {
                timer_long_click = new DispatcherTimer();

                // TimeSpan(100) is 100 ticks of 100 ns, which is 10 microseconds. The tick handler
                // checks elapsed time itself, so the interval only sets how often it polls.
                timer_long_click.Interval = new System.TimeSpan(100);
                timer_long_click.Tick += new EventHandler(timer_long_click_Tick);
            }
            else
            {
                timer_long_click.IsEnabled = false;
            }

            timer_long_click.Tag = string.Format("{0}|{1}", fm, t);
            timer_long_click.Start();
        }

        /// <summary>
        /// Polls the pending press. When the tag still has two parts and the control is visible, a
        /// press older than 1500 ms runs the matching mouse-up handler with a null sender, which
        /// makes that handler take its long action. A one-part tag such as "-1", or a hidden
        /// control, stops the timer with no action.
        /// </summary>
        private void timer_long_click_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            string tag = timer.Tag.ToString();
            string[] array = tag.Split('|');

            if (2 == array.Count() && this.IsVisible)
            {
                // Math.Abs keeps the difference non-negative whichever reading is larger. For
                // example, a tag tick of 10000 and a current tick of 11600 give 1600, which is
                // over the 1500 threshold.
                int elapsed = Math.Abs(Convert.ToInt32(array[1]) - RegHelperCom.TickMillis32());

                if (LongClickThresholdMs < elapsed)
                {
                    switch (array[0])
                    {
                        case "WI":
                            imgLeft_windowmode_MouseLeftButtonUp(null, null);
                            break;
                        case "WR":
                            imgLeft_writingmode_MouseLeftButtonUp(null, null);
                            break;
                        case "PT":
                            imgLeft_ptmode_MouseLeftButtonUp(null, null);
                            break;

                        case "PH":
                            rdoFuncPenHighlight_MouseLeftButtonUp(null, null);
                            break;
                        case "PC":
                            rdoFuncPenPressure_MouseLeftButtonUp(null, null);
                            break;
                        case "ER1":
                            swkey_noma2_eraser_MouseLeftButtonUp(null, null);
                            break;
                        case "ER2":
                            swkey_object_eraser_MouseLeftButtonUp(null, null);
                            break;
                        case "ER4":
                            swkey_total_eraser_MouseLeftButtonUp(null, null);
                            break;
                        case "ER3":
                            swkey_real_eraser_MouseLeftButtonUp(null, null);
                            break;
                        case "SIDE":
                            rightleft_sendkey_MouseLeftButtonUp(null, null);
                            break;
                    }
                    // sender is timer_long_click, the only timer wired to this handler. After
                    // this, the real mouse-up finds a one-part tag and runs nothing, so the long
                    // action happens once.
                    timer.Tag = "-1";
                    timer_long_click.Tag = "-1";
                    timer.Stop();
                    timer_long_click.Stop();
                }
            }
            else
            {
                timer.Stop();
                timer_long_click.Stop();
            }
        }

        /// <summary>
        /// Mouse-up of the ptmode key. A real release (non-null sender) under 1500 ms raises
        /// DoWindowMode. A later release, or the null-sender call from the timer, raises
        /// DoWriteMode. In every case the tag ends as "-1".
        /// </summary>
        private void imgLeft_ptmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Returns early until some key has been pressed, because the first press creates the
            // timer.
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTimePT);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            // Only a two-part tag means a press is still pending. The key code is not compared, so
            // a pending press from any key enables this handler's actions.
            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoWindowMode != null) DoWindowMode();
                }
                else
                {
                    if (DoWriteMode != null) DoWriteMode();
                }
            }

            timer_long_click.Tag = "-1";
        }

        #endregion ペンモード
        #region ボードモード

        /// <summary>
        /// Starts long-press tracking for the writingmode key under the code "WR".
        /// </summary>
        private void imgLeft_writingmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDownTimeWR = RegHelperCom.TickMillis32();

            doTimerStart("WR", mouseDownTimeWR);
        }

        /// <summary>
        /// Short release raises DoWindowMode; a long press raises DoPTMode.
        /// </summary>
        private void imgLeft_writingmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTimeWR);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoWindowMode != null) DoWindowMode();
                }
                else
                {
                    if (DoPTMode != null) DoPTMode();
                }
            }

            timer_long_click.Tag = "-1";
        }

        #endregion ボードモード
        #region ウィンドウモード

        /// <summary>
        /// Starts long-press tracking for the windowmode key under the code "WI".
        /// </summary>
        private void imgLeft_windowmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            mouseDownTimeWI = RegHelperCom.TickMillis32();

            doTimerStart("WI", mouseDownTimeWI);

        }

        /// <summary>
        /// The outcome depends on chkScreenCapture.IsThreeState, which doChkScreenCaptureProcess
        /// uses as a flag. With the flag on, a short release raises DoWindowMode and a long press
        /// DoWriteMode. With it off, a short release raises DoWriteMode and a long press DoPTMode.
        /// </summary>
        private void imgLeft_windowmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTimeWI);
            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (this.chkScreenCapture.IsThreeState)
                    {
                        if (DoWindowMode != null) DoWindowMode();
                    }
                    else
                    {
                        if (DoWriteMode != null) DoWriteMode();
                    }
                }
                else
                {
                    if (this.chkScreenCapture.IsThreeState)
                    {
                        if (DoWriteMode != null) DoWriteMode();
                    }
                    else
                    {
                        if (DoPTMode != null) DoPTMode();
                    }
                }
            }

            timer_long_click.Tag = "-1";
        }

        #endregion ウィンドウモード
        #region ペン


        /// <summary>
        /// Puts the shared editing state into Ink with the Normal brush, then lets changePenState
        /// redraw the pen indicators from that state.
        /// </summary>
        private void rdoFuncPenNormal_Click(object sender, RoutedEventArgs e)
        {

            bool bTest=false;
            bTest = rdoFuncPenNormal.IsThreeState;
            RegHelperCom.Instance.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
            RegHelperCom.MainPaletteBrushType = ValdeFen.MyBrushTypes.Normal;
            changePenState();
        }

        /// <summary>
        /// ペン・消しゴム・選択ツールの状態変更
        /// </summary>
        public void changePenState(bool bForce=false)
        {
                // Does nothing until RegHelperCom.Instance exists and reports loading complete;
                // bForce skips only the loading check. Each call then hands onChangePenState_F to
                // CallBackCom, so indicator sets can also be chosen by number from outside.
                if (null == PenTouchCommon.RegHelperCom.Instance) return;
                if (!bForce && !PenTouchCommon.RegHelperCom.Instance.isLoadCompleted) return;
                PenTouchCommon.CallBackCom.OnChangePenState(onChangePenState_F);

                // Only Ink and InkAndGesture editing modes update the indicators. In Select or
                // erase editing modes the bar is left as it is here.
                if (RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink
                        || RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.InkAndGesture)
                {
                    //
                    // ペンモード処理
                    //


                    ValdeFen.MyBrushTypes mt = RegHelperCom.MainPaletteBrushType;

                    switch (mt)
                    {
                        // Normal, Highlighter and Markerpen map to indicator sets 1, 2 and 3, and
                        // each set also reports its number through LatestPenBrush.
                        case ValdeFen.MyBrushTypes.Normal:
                            changeStateAndStroyboard1();
                            break;
                        case ValdeFen.MyBrushTypes.Highlighter:

                            changeStateAndStroyboard2();

                            // Leaves the calligraphy options grid showing and the highlight grid
                            // hidden, the same result the pressure indicator setter produced.
                            grdHighlightPen.Visibility = Visibility.Collapsed;
                            grdCalligraphyPen.Visibility = Visibility.Visible;

                            break;
                        case ValdeFen.MyBrushTypes.Markerpen:

                            changeStateAndStroyboard3();

                            grdHighlightPen.Visibility = Visibility.Visible;
                            grdCalligraphyPen.Visibility = Visibility.Collapsed;

                            break;
                        // Every erase brush type listed resets both eraser icons to their plain
                        // form. A type not listed, such as the magic pens, changes nothing.
                        default:
                            {
                                switch (RegHelperCom.MainPaletteBrushType)
                                {
                                    case ValdeFen.MyBrushTypes.ErasePartial:
                                        eraseSelOff();
                                        break;

                                    case ValdeFen.MyBrushTypes.EraseAll:
                                        eraseSelOff();
                                        break;
                                    case ValdeFen.MyBrushTypes.EraseCustom:
                                        eraseSelOff();
                                        break;

                                    case ValdeFen.MyBrushTypes.Erase_Circle:
                                    case ValdeFen.MyBrushTypes.Erase_Rectangle:
                                        eraseSelOff();
                                        break;

                                    case ValdeFen.MyBrushTypes.Erase_MarkerpenCircle:
                                        eraseSelOff();
                                        break;


                                    case ValdeFen.MyBrushTypes.Erase_ByFile:
                                        eraseSelOff();
                                        break;

                                    case ValdeFen.MyBrushTypes.Erase_Whiteboard:
                                        eraseSelOff();
                                        break;


                                    case ValdeFen.MyBrushTypes.Erase_MarkerpenRectangle:
                                        eraseSelOff();
                                        break;
                                    case ValdeFen.MyBrushTypes.Erase_StrokePartialPen:
                                        eraseSelOff();
                                        break;
                                    case ValdeFen.MyBrushTypes.Erase_StrokePartialMarkerpen:
                                        eraseSelOff();
                                        break;
                                    case ValdeFen.MyBrushTypes.Erase_Stroke:
                                        eraseSelOff();
                                        break;
                                }
                            }
                            break;
                    }



                }

             
        }

        /// <summary>
        /// メインコンポーネントから状態変更
        /// </summary>
         void onChangePenState_F(int i)
        {
            // Numbered entry point for the indicator sets: 1, 2 and 3 select the normal, pressure
            // and highlight sets, and any other number is ignored.
            switch (i)
            {
                case 1:
                    changeStateAndStroyboard1();
                    break;
                case 2:
                    changeStateAndStroyboard2();
                    break;
                case 3:
                    changeStateAndStroyboard3();
                    break;

            }

        }

        /// <summary>
        /// Indicator set 3: resets the eraser icons, reports 3 through LatestPenBrush, and lights
        /// only the highlight pen, which also brings up the highlight options grid.
        /// </summary>
        public void changeStateAndStroyboard3()
        {

            eraseSelOff();

            if (LatestPenBrush != null) LatestPenBrush(3);

            rdoFuncPenNormal.IsThreeState = false;

            rdoFuncPenPressure_IsThreeState = false;
            rdoFuncPenHighlight_IsDefault = true;

            eraseSelOff();

        }



        /// <summary>
        /// Indicator set 2: reports 2 and lights only the pressure pen, which swaps the options
        /// grid to the calligraphy one.
        /// </summary>
        public void changeStateAndStroyboard2()
        {

            eraseSelOff();

            if (LatestPenBrush != null) LatestPenBrush(2);

            rdoFuncPenNormal.IsThreeState = false;

            rdoFuncPenPressure_IsThreeState = true;
            rdoFuncPenHighlight_IsDefault = false;

            eraseSelOff();
        }
        /// <summary>
        /// Indicator set 1: reports 1 and lights only the normal pen, whose indicator is the radio
        /// button's IsThreeState property.
        /// </summary>
        public void changeStateAndStroyboard1()
        {

            eraseSelOff();

            if (LatestPenBrush != null) LatestPenBrush(1);

            rdoFuncPenNormal.IsThreeState = true;

            rdoFuncPenPressure_IsThreeState = false;
            rdoFuncPenHighlight_IsDefault = false;

            eraseSelOff();
        }

        /// <summary>
        /// Returns both eraser keys to their plain icons by hiding the _hv variants.
        /// </summary>
        public void eraseSelOff()
        {
            swkey_object_eraser_hv.Visibility = Visibility.Collapsed;
            swkey_object_eraser.Visibility = Visibility.Visible;

            swkey_nomal2_eraser_hv.Visibility = Visibility.Collapsed;
            swkey_nomal2_eraser.Visibility = Visibility.Visible;
        }
        #region ペン色

        /// <summary>
        /// 色の選択
        /// </summary>
        private void rdoColorSelect_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the colour select button only raises EvtFlushStrokesAll.
            if (EvtFlushStrokesAll != null)
            {
                EvtFlushStrokesAll();
            }

        }

        #endregion ペン色
        #endregion
        #endregion

        #region UClass操作

        /// <summary>
        /// The UClass buttons send fixed message numbers: btnUCM01 sends 11, btnUCM04 sends 16 and
        /// btnUCM06 sends 20.
        /// </summary>
        private void btnUCM01_Click(object sender, RoutedEventArgs e)
        {
            setUClassMSG(11);
        }

        /// <summary>
        /// Sends 14 when the flag is off and 15 when it is on. The flag itself changes only when
        /// message 14 or 15 arrives in Instance_Main_to_A03.
        /// </summary>
        private void chkUCM03_Click(object sender, RoutedEventArgs e)
        {
            if (chkUCM03.IsThreeState == false)
            {
                setUClassMSG(14);
            }
            else
            {
                setUClassMSG(15);
            }
        }

        private void btnUCM04_Click(object sender, RoutedEventArgs e)
        {
            setUClassMSG(16);
        }

        private void btnUCM06_Click(object sender, RoutedEventArgs e)
        {
            setUClassMSG(20);
        }

        /// <summary>
        /// Sends p to the main component. Each send increments sendBufferCount and each incoming
        /// message resets it, so a second send with no message in between triggers a search for the
        /// UClass agent process. Example: a click sends with count 1; no message arrives; the next
        /// click makes the count 2, so the count resets to 0 and the process list is searched.
        /// </summary>
        void setUClassMSG(int p)
        {
            sendBufferCount++;
            if (1 < sendBufferCount)
            {
                sendBufferCount = 0;
                string exeName = RegHelperCom.Instance.getUClassAgentName();
                System.Diagnostics.Process[] prcs = System.Diagnostics.Process.GetProcessesByName(exeName);

                // With no agent process running, message 9 goes out if UClass is in use, the bar
                // falls back to the function box, and p is not sent.
                if (null == prcs || prcs.Count() == 0)
                {
                    // プロセスがない場合は復旧不可能とみなしてUI調整
                    if (RegHelperCom.IsUClassUsed)
                        EventCommon.Instance.toMain(9);

                    uclass_end_proc();
                    return;
                }
            }


            EventCommon.Instance.toMain(p);
        }

        /// <summary>
        /// Shared shutdown of the UClass controls, used for message 9 and for a missing agent. It
        /// disables the three buttons, shows the function box and plays sbPenNoSelectEdit.
        /// </summary>
        void uclass_end_proc()
        {
            this.btnUCM01.IsEnabled = false;
            this.chkUCM03.IsEnabled = false;
            this.btnUCM04.IsEnabled = false;
            this.stpUClassBox.Visibility = System.Windows.Visibility.Collapsed;
            this.stpFunctionBox.Visibility = System.Windows.Visibility.Visible;

            setStrobyBoard("sbPenNoSelectEdit");
        }
        /// <summary>
        /// Looks up a storyboard by resource key and starts it with this control as the containing
        /// object. A missing key yields null, and Begin then throws.
        /// </summary>
        public void setStrobyBoard(string p)
        {
            myStoryboardTmp = (Storyboard)this.Resources[p];
            myStoryboardTmp.Begin(this);
        }

        #endregion UClass操作

        #region コンフィグメニュー操作系
        /// <summary>
        /// Sets the static confArchName from the mode. 0 gives ConfManager, any odd value gives
        /// PowerConfAgent, and exactly 2 gives EBoardManager. Because the odd check is a bit test,
        /// 3 also picks PowerConfAgent, while other even values such as 4 keep the previous name.
        /// </summary>
        public void changeACEBoard(int confMode)
        {
            if (confMode == 0)
            {
                confArchName = "ConfManager";
            }
            else if ((confMode & 1) == 1)
            {
                confArchName = "PowerConfAgent";
            }
            else if (confMode == 2)
            {
                confArchName = "EBoardManager";
            }

        }
        #endregion 
        #region スライドペインの設定系
        /// <summary>
        /// スライドペインのボトムメニュー対応
        /// </summary>
        public TranslateTransform ShowAutoRange()
        {
            // Recomputes the bar's position in place and returns the TranslateTransform it wrote.
            // RenderTransform must be a TransformGroup whose slot 3 holds a TranslateTransform;
            // getXY, MoveTo, setArray and the drag code use the same slot.
            TransformGroup group = (TransformGroup)this.RenderTransform;
            TranslateTransform tt = (TranslateTransform)group.Children[3];

            // This method scales by MenuSizeRatio2018Sft, whereas Align, getFirstArrangePoint and
            // MoveTo use MenuSizeRatio2018.
            double scale = RegHelperCom.Instance.MenuSizeRatio2018Sft;

            // Centres the bar horizontally. With SWidth 1920, scale 1 and subScale 1: (1920 -
            // 1356) / 2 = 282. WING_WIDTH is 0, so the wing term adds nothing.
            tt.X = (((RegHelperCom.Instance.SWidth) - ((MAIN_BODY_WIDTH1356 + WING_WIDTH * 2) * scaleFactorH * scale) *subScale) / 2);

            //スライドペインのボトム位置調整
            if (AlignMode == 4 || AlignMode == 1)
            {
                // In modes 1 and 4 only a strip as tall as btnF6 stays above the bottom edge.
                // Example: SHeight 1080, btnF6.Height 40, ratio 1 and subScale 1 give Y 1040,
                // minus Margin.Bottom in window mode outside resize mode.
                if (isWindowMode)
                {
                    if (RegHelperCom.isResizeMode)
                    {
                        // In resize mode the bottom margin is not applied, as in showBottomAlign.
                        tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * scale * subScale;
                    }
                    else
                    {
                        tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * scale * subScale-Margin.Bottom;
                    }
                    
                }
                else
                {
                    tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * scale*subScale;
                }

            }
            else
            {
                // Other modes park the full 100-unit body at the bottom. Example: SHeight 1080,
                // ratio 1, subScale 1 and a bottom margin of 20 give Y 960 in window mode and 980
                // otherwise.
                if (isWindowMode)
                {
                    tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * scale * subScale-Margin.Bottom;
                }
                else
                {
                    tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * scale*subScale;
                }

            }

            return tt;
        }

        #endregion スライドペインの設定系

        #region 右側メニューのポジション設定系

        /// <summary>
        /// Only forwards to DoMainArrayByPoint; nothing is moved here.
        /// </summary>
        public void setArrayPoint()
        {
            if (DoMainArrayByPoint != null)
            {
                DoMainArrayByPoint();
            }
        }



        /// <summary>
        /// Docks the bar: p 2 takes the first branch and every other value the default branch. Only
        /// the very first positioning call across all instances writes X and Y directly. Later
        /// calls play the F6 storyboard for the current state and then let ShowAutoRange recompute
        /// both coordinates.
        /// </summary>
        public void setArray(int p)
        {
            bool bOnChange = false;

            // Runs layout first so ActualWidth below reflects the current layout whenever one
            // exists.
            this.UpdateLayout();

            TransformGroup group = (TransformGroup)this.RenderTransform;
            TranslateTransform tt = (TranslateTransform)group.Children[2 + 1];

            switch (p)
            {
                case 2:
                    // After the first positioning, p 2 picks the storyboard from which F6 button
                    // is visible. With the hide button showing, it plays sbF6maxed and sets mode
                    // 3; with btnF6 showing, it plays sbF6mined and sets mode 1.
                    if(!bFirstMoveTo){
                    if (btnHideThisToLeft.IsVisible)
                    {
                        Storyboard sb8 = (Storyboard)this.Resources["sbF6maxed"];
                        sb8.Begin(this);
                        AlignMode = 3;
                    }
                    else if (btnF6.IsVisible)
                    {
                        Storyboard sb9 = (Storyboard)this.Resources["sbF6mined"];
                        sb9.Begin(this);
                        AlignMode = 1;
                    }
                    }

                    // Before the first layout ActualWidth is 0, so the nominal 1356 width is used
                    // instead. Either way X centres the bar, for example (1920 - 1356) / 2 = 282
                    // at ratio 1.
                    if (this.ActualWidth == 0)
                    {
                        tt.X = (((RegHelperCom.Instance.SWidth) - (MAIN_BODY_WIDTH1356 * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale))) / 2;
                    }
                    else
                    {
                        tt.X = (((RegHelperCom.Instance.SWidth) - (this.ActualWidth * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale))) / 2;
                    }


                    // First positioning only: Y parks the full 100-unit body at the bottom, minus
                    // the bottom margin in window mode. Example: 1080 - 100 = 980 outside window
                    // mode.
                    if (bFirstMoveTo)
                    {
                        bFirstMoveTo = false;
                        //スライドペインのボトム位置調整
                        if (isWindowMode)
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - (MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft)*subScale) - this.Margin.Bottom;
                        }
                        else
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - (MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale);
                        }
                    }
                    else
                    {
                        bOnChange = true;
                    }

                    nLatestSettingPos = 2;

                    bSetedArray_1or2 = true;

                    break;
                // Default branch. After the first positioning, modes 1 and 4 replay sbF6mined and
                // settle on mode 4; any other mode keeps its current storyboard.
                default:

                    if (!bFirstMoveTo)
                    {
                        if (AlignMode == 1 || AlignMode == 4)
                        {
                            Storyboard sb9 = (Storyboard)this.Resources["sbF6mined"];
                            sb9.Begin(this);
                            AlignMode = 4;
                        }
                    }

                    //スライドペインのボトム位置調整
                    if (AlignMode == 4 || AlignMode == 1)
                    {
                        if (isWindowMode)
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale- this.Margin.Bottom;
                        }
                        else
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft)*subScale;
                        }
                    }
                    else
                    {
                        if (isWindowMode)
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale-this.Margin.Bottom;
                        }
                        else
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale;
                        }
                    }

                    // First positioning only: X centres the nominal width. Y was already written
                    // above for the current mode.
                    if (bFirstMoveTo)
                    {
                        bFirstMoveTo = false;
                        tt.X = (((RegHelperCom.Instance.SWidth) - (MAIN_BODY_WIDTH1356 * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale))) / 2;
                    }
                    else
                    {
                        bOnChange = true;
                    }

                    nLatestSettingPos = 1;
                    bSetedArray_1or2 = true;

                    break;
            }

            // Non-first calls end here, so their X and Y come from ShowAutoRange, which centres on
            // the 1356 width rather than ActualWidth.
            if (bOnChange) ShowAutoRange();

        }

        #endregion 右側メニューのポジション設定系

        #region スクロールタブ操作系
        public void On_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion スクロールタブ操作系

        #region 共有メニュー系

        public void SetConfButtonCheck(bool is_chkeck)
        {
        }

        /// <summary>
        /// Enables or disables the page-list button together with its hit testing, so a disabled
        /// button also ignores pointer input.
        /// </summary>
        public void setPageList(bool p)
        {
            btnPageList.IsEnabled = p;
            btnPageList.IsHitTestVisible = p;
        }

        #endregion 共有メニュー系


        /// <summary>
        /// Raises ShowPopup on mouse down rather than on click.
        /// </summary>
        private void btnSpecialButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ShowPopup != null)
            {
                ShowPopup();
            }


        }


        public void setScaleFactorH(double s)
        {

                // The argument is ignored, so scaleFactorH always ends up as 1.
                scaleFactorH = 1;

        }
        #region ウィンドウモードボード切り替え、位置調整処理


        /// <summary>
        /// プレゼンテーション モード ウィンドウ モード ボード モード切替
        /// </summary>
        public void SetBoardMode(PenTouchCommon.MYBOARD_MODE mode)
        {
            // Switches the bar's look for the board mode and re-docks it with showBottomAlign.
            // Only WINDOW sets isWindowMode true, which makes later Y formulas subtract the bottom
            // margin. An enum value not listed does nothing.
            switch (mode)
            {
                case PenTouchCommon.MYBOARD_MODE.WINDOW:

                    {
                        isWindowMode = true;
                        // Goes through the new Margin setter, so on the primary screen the zero
                        // margin is replaced by the working-area margin.
                        Margin = new Thickness(0, 0, 0, 0);

                        myStoryboardTmp = (Storyboard)this.Resources["sbModeWindows"];
                        myStoryboardTmp.Begin(this);

                        // In window mode no pen is lit, and the colour and thickness selections
                        // are cleared.
                        rdoFuncPenNormal.IsThreeState = false;
                        rdoFuncPenPressure_IsThreeState = false;
                        rdoFuncPenHighlight_IsDefault = false;
                        eraseSelOff();
                        noSelectPenColorAndThickness();

                        showBottomAlign();

                        // chkMultiTouch.IsThreeState is a flag set by setChkMultiTouchEnable. When
                        // it is on, the checkbox is hidden in window mode; board and presentation
                        // modes show the checkbox again.
                        if (chkMultiTouch.IsThreeState)
                        {
                            chkMultiTouch.Visibility = Visibility.Collapsed;
                        }
                    }
                    break;
                case PenTouchCommon.MYBOARD_MODE.BOARD:
                    {
                        isWindowMode = false;
                        myStoryboardTmp = (Storyboard)this.Resources["sbModeBoard"];
                        myStoryboardTmp.Begin(this);

                        // When the current brush is not one of the three pens, for instance an
                        // eraser, sbLeft5 plays as well.
                        if (RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Normal
                        && RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Highlighter
                        && RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Markerpen)
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
                            myStoryboardTmp.Begin(this);
                        }

                        showBottomAlign();

                        chkMultiTouch.Visibility = Visibility.Visible;
                    }
                    break;

                case PenTouchCommon.MYBOARD_MODE.PRESENTATION:
                    {
                        isWindowMode = false;
                        myStoryboardTmp = (Storyboard)this.Resources["sbModePresentation"];
                        myStoryboardTmp.Begin(this);

                        showBottomAlign();

                        chkMultiTouch.Visibility = Visibility.Visible;
                    }
                    break;

                default: break;


            }
        }

        #endregion ウィンドウモードボード切り替え、位置調整処理

        #region スライドペインの絶対点からの移動系
        public void setAlignModeAuto(int pos)
        {
            // Re-docks the bar while it is hidden. A visible control is collapsed first, and
            // DoEvents between the steps lets pending messages run before the next move. pos 3
            // ends with showMaxF6, so AlignMode finishes at 3; any other pos ends with
            // showLeftAlignSmall, so it finishes at 4. Visibility is restored only if the control
            // was visible at the start.
            bool visbleOnTm = false;
            if (pos == 3)
            {
                if (this.IsVisible)
                {
                    this.Visibility = Visibility.Collapsed;
                    System.Windows.Forms.Application.DoEvents();
                    visbleOnTm = true;
                }
                this.showLeftAlignSmall();
                System.Windows.Forms.Application.DoEvents();
                this.showMaxF6();

                if (visbleOnTm)
                {
                    this.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (this.IsVisible)
                {
                    this.Visibility = Visibility.Collapsed;
                    System.Windows.Forms.Application.DoEvents();
                    visbleOnTm = true;
                }

                this.showMaxF6();
                System.Windows.Forms.Application.DoEvents();
                this.showLeftAlignSmall();
                if (visbleOnTm)
                {
                    this.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion スライドペインの絶対点からの移動系

        /// <summary>
        /// ウィンドウモードでの色の選択系
        /// </summary>
        private void noSelectPenColorAndThickness()
        {
            // Unchecks every colour and thickness radio button, leaving no colour or thickness
            // marked.
            this.rdoColorSelect.IsChecked = false;
            this.rdoColorBlue.IsChecked = false;
            this.rdoColorRed.IsChecked = false;
            this.rdoColorSelect.IsChecked = false;
            this.rdoColor1.IsChecked = false;
            this.rdoColor2.IsChecked = false;
            this.rdoThickness1.IsChecked = false;
            this.rdoThickness2.IsChecked = false;
            this.rdoThickness3.IsChecked = false;
            this.rdoThickness4.IsChecked = false;
            this.rdoThickness5.IsChecked = false;
            this.rdoThickness6.IsChecked = false;

        }

        /// <summary>
        /// f6がしまる
        /// </summary>
        private void btnHideThisToLeft_Click(object sender, RoutedEventArgs e)
        {
            // The hide button collapses F6 through the same path as showLeftAlignSmall's other
            // callers.
            showLeftAlignSmall();
        }

        /// <summary>
        /// Collapses F6. It plays sbF6mined, re-docks through setArray(1), raises ClickedF6, sets
        /// mode 4, and then writes Y so that only btnF6's height shows. This Y replaces whatever
        /// setArray left.
        /// </summary>
        public void showLeftAlignSmall()
        {
            Storyboard sb = (Storyboard)this.Resources["sbF6mined"];
            sb.Begin(this);
            setArray(1);
            if (ClickedF6 != null)
            {
                ClickedF6();
            }
            AlignMode = 4;
            TransformGroup group = (TransformGroup)this.RenderTransform;
            TranslateTransform tt = (TranslateTransform)group.Children[3];

            if (isWindowMode)
            {
                //スライドペインのボトム位置調整
                tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft)*subScale - this.Margin.Bottom;
            }
            else
            {
                tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale;
            }
        }

        /// <summary>
        /// Only raises ClickedF6Max.
        /// </summary>
        private void btnF6Max_Click(object sender, RoutedEventArgs e)
        {
            if (ClickedF6Max != null)
            {
                ClickedF6Max();
            }
        }

        /// <summary>
        /// Sets mode 3 and docks, which plays sbF6maxed and raises ClickedF6Max.
        /// </summary>
        public void showMaxF6()
        {
            AlignMode = 3;
            this.showBottomAlign();
        }

        /// <summary>
        /// Keeps mode 3 if the bar is already maxed. Any other mode, including 0, 1 and 2, is
        /// forced to 4 and docked collapsed.
        /// </summary>
        public void showMinMaxF6()
        {
            if (AlignMode == 3)
            {
                this.showMaxF6();
            }
            else
            {
                AlignMode = 4;
                this.showBottomAlign();
            }
        }
        /// <summary>
        /// ボタンの表示を設定
        /// </summary>
        public void showBottomAlign()
        {
            try
            {
                // Docks the bar at the bottom for its current mode. The flag stops a nested call
                // from redoing the work.
                if (!bOnshowRighAlign)
                {

                    bOnshowRighAlign = true;
                    // Mode 3 keeps the maxed look. Every other mode goes through
                    // showLeftAlignSmall, which sets mode 4, so after this step AlignMode is 3 or
                    // 4.
                    if (AlignMode == 3)
                    {
                        Storyboard sb8 = (Storyboard)this.Resources["sbF6maxed"];
                        sb8.Begin(this);
                    }
                    else
                    {
                        this.showLeftAlignSmall();
                    }

                    nLatestSettingPos = 2;

                    TransformGroup group = (TransformGroup)this.RenderTransform;
                    TranslateTransform tt = (TranslateTransform)group.Children[3];
                    if (AlignMode == 4 || AlignMode == 1)
                    {
                        if (isWindowMode)
                        {
                            // Here resize mode drops the margin entirely. ShowAutoRange drops it
                            // too, so the two methods give the same Y value in resize mode.
                            if (RegHelperCom.isResizeMode)
                            {
                                tt.Y = (RegHelperCom.Instance.SHeight)  - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale;
                            }
                            else
                            {
                                tt.Y = (RegHelperCom.Instance.SHeight)  - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale - this.Margin.Bottom;
                            }
                            
                        }
                        else
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - btnF6.Height * (RegHelperCom.Instance.MenuSizeRatio2018Sft)*subScale;
                        }
                    }
                    else
                    {
                        if (isWindowMode)
                        {
                            //スライドペインのボトム位置調整
                            tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale - this.Margin.Bottom;
                        }
                        else
                        {
                            tt.Y = (RegHelperCom.Instance.SHeight) - MAIN_BODY_HEIGHT100 * (RegHelperCom.Instance.MenuSizeRatio2018Sft) *subScale;
                        }
                    }

                    // ClickedF6Max is raised only in mode 3, and only after Y is written.
                    if (ClickedF6Max != null && AlignMode == 3)
                    {
                        ClickedF6Max();
                    }

                    // Forces layout so the new transform and storyboard state are measured before
                    // returning.
                    this.UpdateLayout();
                }
            }
            finally
            {
                bOnshowRighAlign = false;
            }
        }



        /// <summary>
        /// Restores the pen indicator for the initial brush. The normal pen is marked through
        /// IsChecked here, and brush types other than the three pens change nothing.
        /// </summary>
        public void setFirstPenBrush(ValdeFen.MyBrushTypes MainPaletteBrushType)
        {

            if (MainPaletteBrushType == ValdeFen.MyBrushTypes.Normal)
            {
                rdoFuncPenNormal.IsChecked = true;
            }
            else if (MainPaletteBrushType == ValdeFen.MyBrushTypes.Highlighter)
            {
                rdoFuncPenPressure_IsThreeState = true;
            }
            else if (MainPaletteBrushType == ValdeFen.MyBrushTypes.Markerpen)
            {
                rdoFuncPenHighlight_IsDefault = true;
            }
        }

        #region F6のシーソー化
        /// <summary>
        /// f6が前面でくるところとそれ以外を設定
        /// </summary>
        public void Align(int? arg)
        {
            // bOnAlign guards against recursion. showF6 and hideF6 call Align, and Align calls
            // them back. The finally clears it when this call set it.
            bool bEntered = false;
            try
            {
                if (!bOnAlign)
                {
                    bOnAlign = true;
                    bEntered = true;
                    // ShowAutoRange runs first, so the docking tests below compare the freshly
                    // centred X, for example 282 on a 1920-wide screen at ratio 1.
                    TranslateTransform tt = ShowAutoRange();

                    double x = 0;
                    double y = 0;

                    double min_x = 0;
                    double max_x = 0;
                    getXY(ref x,ref y);

                    // An arg of 0 is replaced by the current AlignMode. A null arg skips this and
                    // reaches the default case.
                    if (arg == 0 && arg != null)
                    {
                        arg = this.getAlignMode();
                    }

                    switch (arg)
                    {
                        //左寄せ未決定なら、右寄せ
                        case 2:
                        // Modes 2 and 4: with min_x at 0, a bar at or left of x 0 counts as docked
                        // left, and a shown F6 is hidden. Otherwise a hidden F6 is shown unless
                        // arg is 4, and a shown F6 on a visible bar in mode 3 drops to mode 4.
                        case 4:

                            Point left_point = this.getFirstArrangePoint(1);

                            min_x = 0;

                            if (btnHideThisToLeft.IsVisible)
                            {
                                // WING_WIDTH is 0, so min_x stays 0 and any tt.X at or left of 0
                                // counts as docked to the left.
                                min_x = (this.this_WingWidth()) * (RegHelperCom.Instance.MenuSizeRatio2018) * scaleFactorH * (-1);
                            }

                            if (tt.X <= min_x)
                            {
                                if (btnHideThisToLeft.IsVisible)
                                {
                                    // hideF6 calls Align(4), which returns at once because
                                    // bOnAlign is set, and then collapses F6.
                                    this.hideF6();
                                }
                            }
                            else
                            {
                                if (!btnHideThisToLeft.IsVisible)
                                {
                                    if (arg != 4)
                                    {
                                        this.showF6();
                                    }
                                }
                                else
                                {
                                    if (AlignMode == 3 && this.IsVisible)
                                    {
                                        AlignMode = 4;

                                        this.showLeftAlign();
                                    }
                                }
                            }

                            break;

                        // Modes 1 and 3: max_x is the right-docked X, which is 1920 + (0 - 1356) =
                        // 564 at width 1920 and ratio 1. At or beyond it a shown F6 is hidden
                        // unless arg is 3. Left of it, the hide button's visibility and AlignMode
                        // decide between showing F6 and moving among modes 2, 3 and 4.
                        case 1:
                        case 3:

                            Point right_point = this.getFirstArrangePoint(2);
                            max_x = RegHelperCom.Instance.SWidth + ((this_WingWidth() - this_ActualWidth())) * (RegHelperCom.Instance.MenuSizeRatio2018) * scaleFactorH;
                            if (max_x <= tt.X)
                            {
                                if (btnHideThisToLeft.IsVisible)
                                {
                                    if (arg != 3)
                                    {
                                        this.hideF6();
                                    }
                                }

                            }
                            else
                            {
                                if (!btnHideThisToLeft.IsVisible)
                                {
                                    // Hidden F6 left of the right edge: a visible bar in mode 4
                                    // moves to mode 2. Otherwise showF6 runs, and it acts only in
                                    // mode 4.
                                    if (AlignMode == 4 && this.IsVisible)
                                    {
                                        AlignMode = 2;
                                        this.showLeftAlign();
                                    }
                                    else
                                    {
                                        this.showF6();
                                    }
                                }
                                else
                                {
                                    // A shown F6 on a visible bar in mode 4 or 2 becomes mode 3.
                                    if (AlignMode == 4 || AlignMode == 2)
                                    {
                                        if (this.IsVisible)
                                        {
                                            AlignMode = 3;

                                            this.showRightAlign();
                                        }
                                    }
                                }
                            }
                            break;

                        // Reached only when arg was 0 and AlignMode is still its initial 0.
                        case 0:
                            showLeftAlignSmall();
                            break;

                        // A null arg, or any value outside 0 to 4, re-applies the current
                        // translation through MoveTo, which also clamps it.
                        default:
                            getXY(ref x, ref y);
                            MoveTo(x, y);
                            break;
                    }



                }
            }
            finally
            {
                if (bEntered)
                {
                    bOnAlign = false;
                }
            }
        }

        /// <summary>
        /// Nominal bar height used in centring and in MoveTo, regardless of the real layout height.
        /// </summary>
        private int this_ActualHeight()
        {
            return BaseSize100;
        }

        /// <summary>
        /// Copies the current translation from transform slot 3 into x and y.
        /// </summary>
        private void getXY(ref double x, ref double y)
        {
            TransformGroup group = (TransformGroup)this.RenderTransform;
            TranslateTransform tt = (TranslateTransform)group.Children[3];

            x = tt.X;
            y = tt.Y;
        }

        /// <summary>
        /// Returns a docking point. y centres a 100-unit bar vertically, for example (1080 - 100) /
        /// 2 = 490 on a 1080 screen at ratio 1. array 1 gives x 0 for the left edge, 2 gives the
        /// right-docked x, and any other value gives x 0.
        /// </summary>
        public Point getFirstArrangePoint(int array)
        {
            double x = 0;
            double y = 0;
            
            y = ((RegHelperCom.Instance.SHeight) - (this_ActualHeight() * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018) *subScale)) / 2;

            switch (array)
            {
                case 1:
                    x = this_WingWidth() * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018) * (-1);
                    break;
                case 2:
                    // Right-docked X. With SWidth 1920 and ratio 1: 1920 + (0 - 1356) = 564.
                    // The sign here matches max_x in Align.
                    x = RegHelperCom.Instance.SWidth + ((this_WingWidth() - (this_ActualWidth())) * scaleFactorH) * (RegHelperCom.Instance.MenuSizeRatio2018);

                    break;
            }

            Point pt = new Point(x, y);
            return pt;
        }

        /// <summary>
        /// Moves the bar to (x, y) clamped to the screen, then runs the forced F6 update. The pair
        /// (-1, -1) asks for a default spot.
        /// </summary>
        public void MoveTo(double x, double y)
        {



            // Default spot: the bar's centre at three quarters of the width and half the height.
            // With 1920x1080 and ratio 1, x = 1440 - 678 + 1 = 763 and y = 540 - 50 = 490.
            if (x == -1 && y == -1)
            {
                x = RegHelperCom.Instance.SWidth * 3 / 4 - (this_ActualWidth() * (RegHelperCom.Instance.MenuSizeRatio2018) * scaleFactorH / 2) + 1;
                y = RegHelperCom.Instance.SHeight / 2 - (this_ActualHeight() * (RegHelperCom.Instance.MenuSizeRatio2018) * scaleFactorH / 2);
            }

            // On the first positioning across all instances, the side of the bar's centre picks
            // the storyboard. Right of the screen middle gives sbF6maxedL and mode 3; otherwise it
            // gives sbF6maxedR and mode 2. Example: 763 + 678 = 1441 > 960 picks the first.
            if (bFirstMoveTo)
            {
                bFirstMoveTo = false;
                if (RegHelperCom.Instance.SWidth / 2 < x + (this_ActualWidth() * (RegHelperCom.Instance.MenuSizeRatio2018) * scaleFactorH / 2))
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedL"];
                    myStoryboardTmp.Begin(this);
                    AlignMode = 3;
                }
                else
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedR"];
                    myStoryboardTmp.Begin(this);
                    AlignMode = 2;


                }
            }


            TransformGroup group = (TransformGroup)this.RenderTransform;

            TranslateTransform tt = (TranslateTransform)group.Children[2 + 1];
            double min_x = 0;
            min_x = this_WingWidth() * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018) * (-1);

            // Clamp range: x runs from 0 to SWidth - 1356 * ratio (564 at width 1920), and y from
            // 0 to SHeight minus the scaled real ActualHeight. A value outside snaps to the nearer
            // edge.
            double max_x = RegHelperCom.Instance.SWidth - min_x - (this_ActualWidth() * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018));
            double min_y = 0;
            double max_y = RegHelperCom.Instance.SHeight - (this.ActualHeight * scaleFactorH * (RegHelperCom.Instance.MenuSizeRatio2018));

            if (x < min_x)
            {
                x = min_x;
            }
            else if (max_x < x)
            {
                x = max_x;
            }
            if (y < min_y)
            {
                y = min_y;
            }
            else if (max_y < y)
            {
                y = max_y;
            }

            tt.X = x;
            tt.Y = y;

            // The call is forced, so the one-second lock is bypassed. Its drag-completed step
            // calls ShowAutoRange, which rewrites tt.X and tt.Y after the clamped values are
            // stored.
            WingShowOneProcess(tt.X, true);
        }

        /// <summary>
        /// Always 0, so wing terms vanish from every formula that uses this.
        /// </summary>
        private double this_WingWidth() {

            return WING_WIDTH;

        }

        /// <summary>
        /// F6での一秒にならない動作をガード
        /// </summary>
        /// <param name="xpos"></param>
        /// <param name="force"></param>
        private void WingShowOneProcess(double xpos, bool force = false)
        {
            // The flag blocks re-entry while the storyboards and drag handlers run. Without force,
            // calls within 1000 ms of the last accepted one are ignored: after a call accepted at
            // tick 5000, the next non-forced call needs a tick above 6000.
            if (!onWingShowOneProcess)
            {
                try
                {
                    onWingShowOneProcess = true;
                    long tick1 = TickMillis();
                    if (force || nWingLockTime < tick1)
                    {
                        nWingLockTime = tick1 + 1000;

                        // Mode 3 plays sbF6maxedR and stays 3; any other mode plays sbF6maxedL and
                        // becomes 4.
                        if (AlignMode == 3)
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedR"];
                            myStoryboardTmp.Begin(this);
                            AlignMode = 3;
                        }
                        else
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedL"];
                            myStoryboardTmp.Begin(this);
                            AlignMode = 4;
                        }
                        // Replays a drag on this control. The start step records the mouse point
                        // and translation and captures mouse and stylus; the completion step
                        // rescales and re-centres; both captures are then released straight away.
                        this.dragThumb_DragStarted(this, null);
                        this.dragThumb_DragCompleted(this, null);
                        this.ReleaseMouseCapture();
                        this.ReleaseStylusCapture();
                    }

                }
                finally {
                    onWingShowOneProcess = false;
                }
            }
        }

        /// <summary>
        /// Milliseconds since system start as a 64-bit count, used for the wing lock.
        /// </summary>
        public static long TickMillis()
        {
            return GetTickCount64();

        }

        private void dragThumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Records where a drag began, as the mouse position relative to the application's main
            // window and the current translation. It then captures mouse and stylus on the sender
            // so further input goes to it.
            UIElement drag = sender as UIElement;
            this.startMousePoint = Mouse.GetPosition(System.Windows.Application.Current.MainWindow);

            TransformGroup group = (TransformGroup)this.RenderTransform;

            TranslateTransform tt = (TranslateTransform)group.Children[2 + 1];
            firstPos = new Point(tt.X, tt.Y);

            drag.CaptureMouse();
            drag.CaptureStylus();
        }

        #endregion F6のシーソー化

        public void changeEtcState()
        {
        }

        #region ペンに関連するアイコンのハイライト
        /// <summary>
        /// Write-only indicator for the highlight pen. true lights the icon, shows the highlight
        /// options grid and hides the calligraphy grid. false only restores the plain icon and
        /// leaves both grids as they are.
        /// </summary>
        private bool rdoFuncPenHighlight_IsDefault
        {

            set
            {
                if (value == true)
                {
                    swkey_highlighterpen_hv.Visibility = Visibility.Visible;
                    swkey_highlighterpen.Visibility = Visibility.Collapsed;

                    grdHighlightPen.Visibility = Visibility.Visible;
                    grdCalligraphyPen.Visibility = Visibility.Collapsed;

                }
                else
                {
                    swkey_highlighterpen_hv.Visibility = Visibility.Collapsed;
                    swkey_highlighterpen.Visibility = Visibility.Visible;
                }

            }
        }

        /// <summary>
        /// Mirror of the highlight indicator for the pressure pen. true lights it and shows its
        /// grid over the highlight grid; false restores only the icon.
        /// </summary>
        private bool rdoFuncPenPressure_IsThreeState
        {
            set
            {
                if (value == true)
                {
                    swkey_calligraphypen_hv.Visibility = Visibility.Visible;
                    swkey_calligraphypen.Visibility = Visibility.Collapsed;

                    grdCalligraphyPen.Visibility = Visibility.Visible;
                    grdHighlightPen.Visibility = Visibility.Collapsed;

                }
                else
                {
                    swkey_calligraphypen.Visibility = Visibility.Visible;
                    swkey_calligraphypen_hv.Visibility = Visibility.Collapsed;
                }
            }
        }


        #endregion ペンに関連するアイコンのハイライト

        #region メインメニューの機能アイコンのハイライト
        /// <summary>
        /// Resets the eraser icons, then lights exactly one pen for Normal, Highlighter or
        /// Markerpen. The magic pens and any other brush type leave the pen indicators as they
        /// were.
        /// </summary>
        public void setBrushType(ValdeFen.MyBrushTypes MainPaletteBrushType)
        {
            swkey_real_eraser.Visibility = Visibility.Visible;

            swkey_object_eraser_hv.Visibility = Visibility.Collapsed;
            swkey_object_eraser.Visibility = Visibility.Visible;

            swkey_nomal2_eraser_hv.Visibility = Visibility.Collapsed;
            swkey_nomal2_eraser.Visibility = Visibility.Visible;

            switch (MainPaletteBrushType)
            {
                case ValdeFen.MyBrushTypes.Normal:
                    rdoFuncPenNormal.IsThreeState = true;
                    rdoFuncPenPressure_IsThreeState = false;
                    rdoFuncPenHighlight_IsDefault = false;
                    break;
                case ValdeFen.MyBrushTypes.Highlighter:

                    rdoFuncPenNormal.IsThreeState = false;
                    rdoFuncPenPressure_IsThreeState = true;
                    rdoFuncPenHighlight_IsDefault = false;

                    break;
                case ValdeFen.MyBrushTypes.Markerpen:

                    rdoFuncPenNormal.IsThreeState = false;
                    rdoFuncPenPressure_IsThreeState = false;
                    rdoFuncPenHighlight_IsDefault = true;

                    break;

                case ValdeFen.MyBrushTypes.MagicPen:
                case ValdeFen.MyBrushTypes.MagicPenKb:
                    break;

                default:
                    break;
            }

        }

        #endregion メインメニューの機能アイコンのハイライト




        #region 前面出現の青枠を消すための処理
        public void invokeFirstView()
        {
            // The initial empty handler means the event always has at least that target here.
            if (EventFirstView != null)
            {
                EventFirstView();
            }
        }

        public void procSbOnLoaded()
        {
            // Plays sbOnLoaded through the shared static storyboard field.
            myStoryboardTmp = (Storyboard)this.Resources["sbOnLoaded"];
            myStoryboardTmp.Begin(this);
        }
        #endregion

        public void setChkFuncMagnify(bool b)
        {
            // chkFuncMagnify.IsThreeState is set from outside as a flag.
            this.chkFuncMagnify.IsThreeState = b;
        }

        #region 自動隠しの動作処理系
        private void chkHidePanel_Click(object sender, RoutedEventArgs e)
        {
            checkHidePanel();
        }
        internal void checkHidePanel(){
            // Only refreshes layout when auto-hide is on; the checkbox state itself is not read.
            if(RegHelperCom.Instance.IsMainMenuAutoHide){
                this.UpdateLayout();
            }
        }


        #endregion 自動隠しの動作処理系

        public void SetPageEnabled(bool? b_pre, bool? b_next)
        {
            // A null argument leaves that button untouched; true or false sets both IsEnabled and
            // IsHitTestVisible.
            if (b_pre != null)
            {
                btnPagePre.IsEnabled = b_pre == true;
                btnPagePre.IsHitTestVisible = b_pre == true;
            }
            if (b_next != null)
            {
                btnPageNext.IsEnabled = b_next == true;
                btnPageNext.IsHitTestVisible = b_next == true;
            }
        }

        public void showF6()
        {

            // Acts only in mode 4. Align(3) applies the right-edge rules unless an Align call is
            // already running, and showMaxF6 then sets mode 3.
            int align = getAlignMode();
            if (align == 4)
            {
                Align(3);
                showMaxF6();
            }
        }

        public void hideF6()
        {

            // Acts only in mode 3. Align(4) applies the left-edge rules, again skipped inside
            // Align, and showLeftAlignSmall then sets mode 4.
            int align = getAlignMode();
            if (align == 3)
            {
                Align(4);
                showLeftAlignSmall();
            }
        }


        public void showHideF6()
        {
            // Toggles F6 based on which button is showing; a hidden control does nothing.
            if (this.IsVisible)
            {
                if (btnHideThisToLeft.IsVisible)
                {
                    this.hideF6();
                }
                else
                {
                    this.showF6();
                }
            }
        }

        public bool CheckF6ShowMode()
        {
            bool b = false;
            // True only when the control and the hide button are both visible, which is the
            // shown-F6 state.
            if (this.IsVisible && btnHideThisToLeft.IsVisible)
            {
                b = true;
            }
            return b;
        }

        public Panel getLayoutRoot() {
            return LayoutRoot;
        }

        public void rtbPenCheckedFalse(string erase_type)
        {
            // Lights the eraser icon that matches erase_type. Every type except "4" first turns
            // all pen indicators off. "0.5" to "2" light the normal eraser, "3" lights the object
            // eraser, and "4" clears both. An unknown string in Ink mode rebuilds the pen
            // indicators from the current brush. Hidden keeps the icon's layout space, unlike
            // Collapsed.
            if (erase_type != "4")
            {
                this.rdoFuncPenNormal.IsThreeState = false;
                this.rdoFuncPenPressure_IsThreeState = false;
                this.rdoFuncPenHighlight_IsDefault = false;
            }
            switch (erase_type) { 
                case "0.5" :     
                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Visible;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Hidden;

                    this.swkey_object_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_object_eraser.Visibility = Visibility.Visible;
                    
                    break;
                case "1":                    
                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Visible;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Hidden;

                    this.swkey_object_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_object_eraser.Visibility = Visibility.Visible;
                    
                    break;
                case "1.5":
                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Visible;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Hidden;

                    this.swkey_object_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_object_eraser.Visibility = Visibility.Visible;
                    
                    break;
                case "2":
                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Visible;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Hidden;

                    this.swkey_object_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_object_eraser.Visibility = Visibility.Visible;
                    break;
                case "3":
                    this.swkey_object_eraser_hv.Visibility = Visibility.Visible;
                    this.swkey_object_eraser.Visibility = Visibility.Hidden;

                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Visible;
                    break;
                case "4":
                    this.swkey_object_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_object_eraser.Visibility = Visibility.Visible;

                    this.swkey_nomal2_eraser_hv.Visibility = Visibility.Hidden;
                    this.swkey_nomal2_eraser.Visibility = Visibility.Visible;
                    break;
                default:
                    if (RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                    {
                        setBrushType(RegHelperCom.MainPaletteBrushType);
                    }
                    break;
            }

        }

        public void setRdoEraseObjectChecked(bool p)
        {
            // Lights or restores only the object eraser icon.
            if (p)
            {
                swkey_object_eraser_hv.Visibility = Visibility.Visible;
                swkey_object_eraser.Visibility = Visibility.Collapsed;
            }
            else
            {
                swkey_object_eraser.Visibility = Visibility.Visible;
                swkey_object_eraser_hv.Visibility = Visibility.Collapsed;
            }
        }

        public void rdoCheckProcess(string p, bool v)
        {
            // Turns all three pen indicators off, then sets the named one to v; a name not listed
            // leaves all three off. Lighting a pen also resets the eraser icons.
            this.rdoFuncPenNormal.IsThreeState = false;
            this.rdoFuncPenPressure_IsThreeState = false;
            this.rdoFuncPenHighlight_IsDefault = false;

            if (p == "rdoFuncPenNormal")
            {
                this.rdoFuncPenNormal.IsThreeState = v;

                if (v)
                {
                    eraseSelOff();
                }
            }
            else if (p == "rdoFuncPenPressure")
            {
                this.rdoFuncPenPressure_IsThreeState = v;

                if (v)
                {
                    eraseSelOff();
                }
            }
            else if (p == "rdoFuncPenHighlight")
            {
                this.rdoFuncPenHighlight_IsDefault = v;
                if (v)
                {
                    eraseSelOff();
                }
            }
        }

       public void lineTypeUnselect() {
       
           
       }

       public void setColorIndex(int idx)
       {
           // In dynamic colour mode, shows the dynamic panel and checks Color1 for 1, Color2 for 2
           // and the select button otherwise. In normal mode, 1 checks red, 3 checks blue, and 2
           // or any other value checks the select button.
           if (RegHelperCom.Instance.DynamicColorMode)
           {
               stpColorNormal.Visibility = System.Windows.Visibility.Collapsed;
               stpColorDynamic.Visibility = System.Windows.Visibility.Visible;
               rdoColor1.IsChecked = false;
               rdoColor2.IsChecked = false;
               rdoColorSelect.IsChecked = false;
               switch (idx)
               {
                   case 1:
                       rdoColor1.IsChecked = true;
                       break;

                   case 2:
                       rdoColor2.IsChecked = true;
                       break;

                   default:
                       rdoColorSelect.IsChecked = true;
                       break;
               }
           }
           else
           {
               stpColorNormal.Visibility = System.Windows.Visibility.Visible;
               stpColorDynamic.Visibility = System.Windows.Visibility.Collapsed;
               rdoColorRed.IsChecked = false;
               rdoColorBlue.IsChecked = false;
               rdoColorSelect.IsChecked = false;
               switch (idx)
               {
                   case 1:
                       rdoColorRed.IsChecked = true;
                       break;

                   case 2:
                   default:
                       rdoColorSelect.IsChecked = true;
                       break;

                   case 3:
                       rdoColorBlue.IsChecked = true;
                       break;


               }
           }
       }

        public void setColor(System.Windows.Media.Color c){
// Checks the radio button whose colour equals c exactly. In normal mode DodgerBlue and Red have
// buttons; in dynamic mode the two configured colours do. Any other colour checks the select
// button. Unlike setColorIndex, this does not switch panel visibility.
if (RegHelperCom.Instance.DynamicColorMode)
           {
               rdoColor1.IsChecked = false;
               rdoColor2.IsChecked = false;
               rdoColorSelect.IsChecked = false;
               if (c == PenTouchCommon.RegHelperCom.Instance.DynamicColor1)
               {
                   rdoColor1.IsChecked = true;
               }
               else if (c == PenTouchCommon.RegHelperCom.Instance.DynamicColor2)
               {
                   rdoColor2.IsChecked = true;
               }
               else
               {
                   rdoColorSelect.IsChecked = true;
               }

           }
           else
           {            
               rdoColorBlue.IsChecked = false;
               rdoColorRed.IsChecked = false;
               rdoColorSelect.IsChecked = false;

               if (c == System.Windows.Media.Colors.DodgerBlue)
               {
                   rdoColorBlue.IsChecked = true;
               }
               else if (c == System.Windows.Media.Colors.Red)
               {
                   rdoColorRed.IsChecked = true;
               }
               else
               {
                   rdoColorSelect.IsChecked = true;
               }
           }

           
        }

       public void setCircleColor(System.Windows.Media.Color c) { 
       
       }

        public void doPenThickNess( int p )
        {

            // Scrolls the thickness strip so option p is in view. An argument of 0 unchecks every
            // thickness button and returns without scrolling.
            if (p == 0)
            {
                this.rdoThickness1.IsChecked = false;
                this.rdoThickness2.IsChecked = false;
                this.rdoThickness3.IsChecked = false;
                this.rdoThickness4.IsChecked = false;
                this.rdoThickness5.IsChecked = false;
                this.rdoThickness6.IsChecked = false;
                return;
            }


            int nPageMoveCount = 0;
            double movedPosition = 0;

            // The animation starts from the current offset.
            double latestOffset = scrollViewer1.HorizontalOffset;

            // A wrap panel taller than 100 units has wrapped onto more rows; in board mode its
            // layout is refreshed first.
            if (BaseSize100 < wrapPanel.ActualHeight
               && RegHelperCom.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.BOARD)
            {
                wrapPanel.UpdateLayout();
            }

            if (BaseSize100 < wrapPanel.ActualHeight)
            {

                movedPosition = 0;

                // Outside window mode, the wrapped panel is forced into one row. Its height
                // becomes one child's height and its width is enough for all children plus two,
                // both times ratioX, which needs at least one child. In window mode the target
                // stays 0.
                if (RegHelperCom.Instance.CurrentWindowMode != PenTouchCommon.MYBOARD_MODE.WINDOW)
                {
                    wrapPanel.Height = wrapPanel.Children[0].DesiredSize.Height * RegHelperCom.ratioX;
                    wrapPanel.Width = wrapPanel.Children[0].DesiredSize.Width * (wrapPanel.Children.Count + 2) * RegHelperCom.ratioX;

                    wrapPanel.UpdateLayout();
                    wrapPanel.InvalidateMeasure();
                    wrapPanel.InvalidateArrange();
                    wrapPanel.InvalidateVisual();


                    // Options 1 and 2 share the first page, 3 and 4 move one and two thirds of the
                    // viewport, and 5 and 6 move three thirds. Example: a viewport of 600 and p 4
                    // give 2 * 200 = 400. Values above 6 scroll to 0.
                    switch (p)
                    {
                        case 1: nPageMoveCount = 0; break;
                        case 2: nPageMoveCount = 0; break;
                        case 3: nPageMoveCount = 1; break;
                        case 4: nPageMoveCount = 2; break;
                        
                        case 5: nPageMoveCount = 3; break;
                        case 6: nPageMoveCount = 3; break;
                    }
                    movedPosition = nPageMoveCount * (scrollViewer1.ActualWidth / 3);

                }
            }
            else
            {
                switch (p)
                {
                    case 1: nPageMoveCount = 0; break;
                    case 2: nPageMoveCount = 0; break;
                    case 3: nPageMoveCount = 1; break;
                    case 4: nPageMoveCount = 2; break;
                    case 5: nPageMoveCount = 3; break;
                    case 6: nPageMoveCount = 3; break;
                }
                movedPosition = nPageMoveCount * (scrollViewer1.ActualWidth / 3);
            }

            // Animates over 0.1 s when the control is visible and no size change is running;
            // otherwise it jumps straight to the target.
            if (this.onScrollViewerSizeChanged == false && this.IsVisible)
            {
                DoubleAnimation animation = new DoubleAnimation(latestOffset, movedPosition,
                               new Duration(TimeSpan.FromSeconds(.1)), FillBehavior.HoldEnd);
                scrollViewer1.BeginAnimation(ValdeFen.MyScrollViewer.MyHorizontalOffsetProperty, animation, HandoffBehavior.Compose);

            }
            else
            {
                scrollViewer1.setFastHorzontalOffset(movedPosition);
            }
        }

         private void scrollViewer1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The flag makes the scroll triggered from here jump rather than animate; it is
            // cleared afterwards.
            this.onScrollViewerSizeChanged = true;
            if (this.IsLoaded)
            {
                pageCountInit();

            }
            this.onScrollViewerSizeChanged = false;
        }
        private void pageCountInit(int page_idx = -1)
        {
            // Only the default -1 does anything: it re-scrolls to the stored thickness index.
            if (page_idx == -1)
                doPenThickNess(RegHelperCom.Instance.getPenthicknessIndex());


        }

        public void setPenTichkness(int idx)
        {
            // Checks one of the six thickness buttons and unchecks none. Values outside 1 to 6
            // change nothing.
            switch (idx)
            {
                case 1:
                    this.rdoThickness1.IsChecked = true;
                    break;
                case 2:
                    this.rdoThickness2.IsChecked = true;
                    break;
                case 3:
                    this.rdoThickness3.IsChecked = true;
                    break;
                case 4:
                    this.rdoThickness4.IsChecked = true;
                    break;
                case 5:
                    this.rdoThickness5.IsChecked = true;
                    break;
                case 6:
                    this.rdoThickness6.IsChecked = true;
                    break;
                default:                    
                    break;

            }
        }

        public void slideSide() {


        }

        private double this_ActualWidth() { 
            // Nominal 1356 width used for docking and clamps in place of the layout width.
            return MAIN_BODY_WIDTH1356 ;
        }

        public void doChkScreenCaptureProcess( bool bCapture ) {

            // Stores the capture flag that the windowmode key's mouse-up reads. Turning capture
            // off also clears the pen indicators.
            this.chkScreenCapture.IsThreeState = bCapture;

            if( bCapture == false ) {
                this.rdoFuncPenNormal.IsChecked = false;
                this.rdoFuncPenPressure_IsThreeState = false;
                this.rdoFuncPenHighlight_IsDefault = false;
            }
        }

        public void procSbPenNoSelect(bool bForce=false) {
            // Forced: clears the pens, thickness buttons 2 to 4 and the colours, then returns.
            // Unforced: non-Ink modes clear the pens. Select mode, when the UClass box is not
            // showing, also plays sbPenNoSelectEdit and resets the eraser icons. Window mode then
            // clears thickness buttons 2 to 4 and the colours.
            if( bForce ) {
                this.rdoFuncPenNormal.IsThreeState = false;
                this.rdoFuncPenPressure_IsThreeState = false;
                this.rdoFuncPenHighlight_IsDefault = false;

                this.rdoThickness2.IsChecked = false;
                this.rdoThickness3.IsChecked = false;
                this.rdoThickness4.IsChecked = false;

                this.rdoColorBlue.IsChecked = false;
                this.rdoColorRed.IsChecked = false;
                this.rdoColorSelect.IsChecked = false;
                
                return;    
            }

            if (PenTouchCommon.RegHelperCom.Instance.EditingMode != System.Windows.Controls.InkCanvasEditingMode.Ink) {
                rdoFuncPenNormal.IsThreeState = false;
                rdoFuncPenPressure_IsThreeState = false;
                rdoFuncPenHighlight_IsDefault = false;
            }


                       
            switch (PenTouchCommon.RegHelperCom.Instance.EditingMode)
            {

                case System.Windows.Controls.InkCanvasEditingMode.Select:
                    if (this.stpUClassBox.Visibility != Visibility.Visible)
                    {
                        myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];

                        rdoFuncPenNormal.IsChecked = false;
                        rdoFuncPenPressure_IsThreeState = false;
                        rdoFuncPenHighlight_IsDefault = false;

                        myStoryboardTmp.Begin(this);

                        eraseSelOff();
                    }
                    break;
            }

            if (PenTouchCommon.RegHelperCom.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.WINDOW)
            {
                this.rdoThickness2.IsChecked = false;
                this.rdoThickness3.IsChecked = false;
                this.rdoThickness4.IsChecked = false;
                this.rdoColorBlue.IsChecked = false;
                this.rdoColorRed.IsChecked = false;
                this.rdoColorSelect.IsChecked = false;
            }
        }

        public void setChkMultiTouchEnable(bool p)
        {
            // chkMultiTouch.IsThreeState serves as the flag that SetBoardMode reads in window
            // mode.
            chkMultiTouch.IsThreeState = p;
        }

        public void doIsSimpleSelectingMode(  ) {

        }


        public void changeColorStyle(bool isDefault)
        {
            // Switches between the fixed and dynamic colour panels without changing any checked
            // state.
            if (isDefault)
            {
                this.stpColorNormal.Visibility = System.Windows.Visibility.Visible;
                this.stpColorDynamic.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.stpColorNormal.Visibility = System.Windows.Visibility.Collapsed;
                this.stpColorDynamic.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void showRightAlign() { 
            
        }
        public void showLeftAlign() { 
       
        }

        public int getAlignMode()
        {
            return AlignMode;
        }

        private void rdoFuncPenHighlight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the highlight pen under the code "PH".
            mouseDownTime_PH = RegHelperCom.TickMillis32();

            doTimerStart("PH", mouseDownTime_PH);

        }

        /// <summary>
        /// Short release raises DoPenHighlight; a long press raises DoPenCaligraphy.
        /// </summary>
        private void rdoFuncPenHighlight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_PH);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoPenHighlight != null) DoPenHighlight();
                }
                else
                {
                    if (DoPenCaligraphy != null) DoPenCaligraphy();
                }
            }

            timer_long_click.Tag = "-1";
        }

        private void rdoFuncPenPressure_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the pressure pen under the code "PC".
            mouseDownTime_PC = RegHelperCom.TickMillis32();

            doTimerStart("PC", mouseDownTime_PC);
        }

        /// <summary>
        /// The reverse of the highlight key: a short release raises DoPenCaligraphy and a long
        /// press DoPenHighlight.
        /// </summary>
        private void rdoFuncPenPressure_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_PC);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoPenCaligraphy != null) DoPenCaligraphy();
                }
                else
                {
                    if (DoPenHighlight != null) DoPenHighlight();
                }
            }

            timer_long_click.Tag = "-1";
        }

        private void customColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
            // Writes the picked colour into the shared DrawingAttributes, then runs PenColorCmd
            // with IsOnCustomColor set true only for the duration of the call.
            DrawingAttributes.Color = e.NewValue;
            RegHelperCom.Instance.IsOnCustomColor = true;

            ValdeFen.Commands.PenColorCmd.Execute(e.NewValue, this);
            RegHelperCom.Instance.IsOnCustomColor = false;
        }

        private void swkey_noma2_eraser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the normal eraser under the code "ER1".
            mouseDownTime_ER1 = RegHelperCom.TickMillis32();

            doTimerStart("ER1", mouseDownTime_ER1);

        }

        /// <summary>
        /// Short release raises DoNormalErase; a long press sets UseEraseA true through
        /// UseStrokeEraser.
        /// </summary>
        private void swkey_noma2_eraser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_ER1);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoNormalErase != null) DoNormalErase();
                }
                else
                {
                    UseStrokeEraser();
                }
            }

            timer_long_click.Tag = "-1";
        }

        void UseStrokeEraser()
        {
            RegHelperCom.Instance.UseEraseA = true;
        }

        private void swkey_object_eraser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the object eraser under the code "ER2".
            mouseDownTime_ER2 = RegHelperCom.TickMillis32();

            doTimerStart("ER2", mouseDownTime_ER2);

        }

        /// <summary>
        /// Short release raises DoStrokeErase; a long press sets UseEraseA false. ER1 and ER2 drive
        /// the same flag from opposite sides.
        /// </summary>
        private void swkey_object_eraser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_ER2);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoStrokeErase != null) DoStrokeErase();
                }
                else
                {
                    ReadyNormalEraser();
                }
            }

            timer_long_click.Tag = "-1";
        }

        void ReadyNormalEraser()
        {
            RegHelperCom.Instance.UseEraseA = false;
        }

        private void swkey_total_eraser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the total eraser under the code "ER4".
            mouseDownTime_ER4 = RegHelperCom.TickMillis32();
            doTimerStart("ER4", mouseDownTime_ER4);
        }

        /// <summary>
        /// Short release raises DoEraseAll; a long press sets UseEraseC false.
        /// </summary>
        private void swkey_total_eraser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_ER4);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoEraseAll != null) DoEraseAll();
                }
                else
                {
                    ReadyGenuinEraser();
                }

            }

            timer_long_click.Tag = "-1";
        }

        void ReadyGenuinEraser()
        {
            RegHelperCom.Instance.UseEraseC = false;

        }
        void ReadyAllEraser()
        {
            RegHelperCom.Instance.UseEraseC = true;
            
        }


        private void swkey_real_eraser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the real eraser under the code "ER3".
            mouseDownTime_ER3 = RegHelperCom.TickMillis32();
            doTimerStart("ER3", mouseDownTime_ER3);
        }

        /// <summary>
        /// Short release raises DoRealErase; a long press sets UseEraseC true, the opposite of
        /// ER4's long press.
        /// </summary>
        private void swkey_real_eraser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_ER3);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoRealErase != null) DoRealErase();
                }
                else
                {
                    ReadyAllEraser();
                }
            }

            timer_long_click.Tag = "-1";
        }

        private void rightleft_sendkey_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts long-press tracking for the side key under the code "SIDE".
            mouseDownTime_SIDE = RegHelperCom.TickMillis32();

            doTimerStart("SIDE", mouseDownTime_SIDE);
        }

        /// <summary>
        /// Short release raises DoMainMenuMove; a long press raises DoSoftkeyBarMove.
        /// </summary>
        private void rightleft_sendkey_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == timer_long_click) return;

            int t2 = RegHelperCom.TickMillis32();
            int elapsed = Math.Abs(t2 - mouseDownTime_SIDE);

            string tag = timer_long_click.Tag.ToString();
            string[] tags = tag.Split('|');

            if (2 == tags.Count())
            {
                if (sender != null && elapsed < LongClickThresholdMs)
                {
                    if (DoMainMenuMove != null) DoMainMenuMove();
                }
                else
                {
                    if (DoSoftkeyBarMove != null) DoSoftkeyBarMove();
                }
            }

            timer_long_click.Tag = "-1";
            
        }

        private void dragThumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {

            #region 番号27 モニタのスケール拡大への対応 表示時に設定

            // Also runs with null arguments on first visibility and from WingShowOneProcess. On a
            // screen narrower than 1356 it scales the layout root down, for example 1280 / 1356 ≈
            // 0.944. On a wider screen, subScale and the scale transform keep their previous
            // values.
            double useScWidth = RegHelperCom.getCurrentScreenWidth();

            if (useScWidth < MAIN_BODY_WIDTH1356)
            {
                double subscale = useScWidth / MAIN_BODY_WIDTH1356;
                TransformGroup group = (TransformGroup)this.LayoutRoot.RenderTransform;
                // The scale sits in slot 0 of LayoutRoot's own transform group, separate from the
                // control's translation group.
                ScaleTransform st = (ScaleTransform)group.Children[0];

                this.subScale = subscale;
                st.ScaleY = subscale;
                st.ScaleX = subscale;

                // If Width was never set, it is fixed to ActualWidth divided by the scale, for
                // example 1208 / 0.944 ≈ 1280. A zero ActualWidth leaves Width unset.
                if (double.IsNaN(this.Width))
                {
                    this.UpdateLayout();
                    if (this.ActualWidth != 0) {
                        this.Width = this.ActualWidth / subscale;
                    }
                }


            }


            #endregion 番号27

            // Every run ends by re-centring through ShowAutoRange with the current subScale.
            ShowAutoRange();

        }
    }
}
