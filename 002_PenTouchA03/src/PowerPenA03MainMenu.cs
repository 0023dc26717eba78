using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections;
using System.Windows.Threading;

using PenTouchCommon;
using PowerInkLib;
using Form1_Globals;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Ink;//180809 まだ筆圧対応には早い


namespace PenTouchA03
{
	public partial class PowerPenA03MainMenu : UserControl
	{
		/// <summary>
		/// GetTickCount64 returns milliseconds since system start as a 64-bit count, so it does not
		/// wrap after about 49.7 days the way the 32-bit GetTickCount does. The kernel32 export
		/// needs Windows Vista or later; on older systems the first call throws
		/// EntryPointNotFoundException.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern long GetTickCount64();

		//--------------------------------------------------
		public const int ShortDelayMs = 100;
		/// <summary>
		/// Milliseconds. 1500 is one and a half seconds, fifteen times ShortDelayMs (100 ms).
		/// </summary>
		public const int LongClickMs = 1500;
		//--------------------------------------------------
		public const int WING_WIDTH65 = 0;
		//--------------------------------------------------
		private double m_subScale = 1.0;//180210 スケールが変わったら副画面(Wingを)も変わる
		public double subScale
		{
			// The setter only stores the value. It raises no notification and triggers no layout
			// pass, so anything depending on the scale must read subScale again itself.
			set { m_subScale = value; }
			get { return m_subScale; }
		}
		//--------------------------------------------------
		// subのRadioButtonの切り替えイベント
		public delegate void RdoCBoardCheckedHandler(object sender, MainMenuEventArgmentChangMode e);
		private RdoCBoardCheckedHandler rdoCBoardCheckedHandlers;
		public event RdoCBoardCheckedHandler RdoCBoardChecked
		{
		    // Lock-free subscribe. Read the field, build a new combined delegate, and swap it in
		    // only if the field still holds the snapshot that was read. If another thread changed
		    // it in between, CompareExchange returns the newer value and the loop retries with
		    // that, so no concurrent subscription is lost. Delegate.Combine with a null snapshot
		    // just returns value, so the first subscriber needs no special case.
		    add { RdoCBoardCheckedHandler snapshot;
		        RdoCBoardCheckedHandler current = this.rdoCBoardCheckedHandlers;
				do { snapshot = current; RdoCBoardCheckedHandler updated = (RdoCBoardCheckedHandler)Delegate.Combine(snapshot, value);
					// The loop test casts both sides to object so it compares references.
					// Delegate's == compares invocation lists by content, which could end the loop
					// even when the swap did not happen. The loop ends only when the field held
					// exactly the snapshot and now holds updated.
					current = System.Threading.Interlocked.CompareExchange<RdoCBoardCheckedHandler>(ref this.rdoCBoardCheckedHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    // Lock-free unsubscribe, retried the same way as add. Delegate.Remove drops the last
		    // matching entry only. Removing a handler that was never added leaves the list
		    // unchanged. Removing the only handler leaves the field null, so anything that raises
		    // this event must check for null first.
		    remove { RdoCBoardCheckedHandler snapshot;
		        RdoCBoardCheckedHandler current = this.rdoCBoardCheckedHandlers;
		        do { snapshot = current; RdoCBoardCheckedHandler updated = (RdoCBoardCheckedHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<RdoCBoardCheckedHandler>(ref this.rdoCBoardCheckedHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// インク切替イベント
		public delegate void DoWindowModeHandler(object sender, EventArgs e);
		private DoWindowModeHandler doWindowModeHandlers;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked. Duplicate adds are kept, so a
		/// handler added twice runs twice until it is removed twice.
		/// </summary>
		public event DoWindowModeHandler DoWindowMode
		{
		    add { DoWindowModeHandler snapshot;
		        DoWindowModeHandler current = this.doWindowModeHandlers;
				do { snapshot = current; DoWindowModeHandler updated = (DoWindowModeHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoWindowModeHandler>(ref this.doWindowModeHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { DoWindowModeHandler snapshot;
		        DoWindowModeHandler current = this.doWindowModeHandlers;
		        do { snapshot = current; DoWindowModeHandler updated = (DoWindowModeHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoWindowModeHandler>(ref this.doWindowModeHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// インク切替イベント
		public delegate void DoWriteModeHandler(object sender, EventArgs e);
		private DoWriteModeHandler doWriteModeHandlers;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked.
		/// </summary>
		public event DoWriteModeHandler DoWriteMode
		{
		    add { DoWriteModeHandler snapshot;
		        DoWriteModeHandler current = this.doWriteModeHandlers;
				do { snapshot = current; DoWriteModeHandler updated = (DoWriteModeHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoWriteModeHandler>(ref this.doWriteModeHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { DoWriteModeHandler snapshot;
		        DoWriteModeHandler current = this.doWriteModeHandlers;
		        do { snapshot = current; DoWriteModeHandler updated = (DoWriteModeHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoWriteModeHandler>(ref this.doWriteModeHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// インク切替イベント
		public delegate void DoPTModeHandler(object sender, EventArgs e);
		private DoPTModeHandler doPTModeHandlers;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked.
		/// </summary>
		public event DoPTModeHandler DoPTMode
		{
		    add { DoPTModeHandler snapshot;
		        DoPTModeHandler current = this.doPTModeHandlers;
				do { snapshot = current; DoPTModeHandler updated = (DoPTModeHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoPTModeHandler>(ref this.doPTModeHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { DoPTModeHandler snapshot;
		        DoPTModeHandler current = this.doPTModeHandlers;
		        do { snapshot = current; DoPTModeHandler updated = (DoPTModeHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoPTModeHandler>(ref this.doPTModeHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}

		//--------------------------------------------------
		public delegate void SaveDocumentHandler(object sender, MainMenuEventArgment e);
		private SaveDocumentHandler saveDocumentHandlers;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked. The field is null until the first
		/// subscriber is added.
		/// </summary>
		public event SaveDocumentHandler SaveDocument
		{
		    add { SaveDocumentHandler snapshot;
		        SaveDocumentHandler current = this.saveDocumentHandlers;
				do { snapshot = current; SaveDocumentHandler updated = (SaveDocumentHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<SaveDocumentHandler>(ref this.saveDocumentHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { SaveDocumentHandler snapshot;
		        SaveDocumentHandler current = this.saveDocumentHandlers;
		        do { snapshot = current; SaveDocumentHandler updated = (SaveDocumentHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<SaveDocumentHandler>(ref this.saveDocumentHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// F6キーを押したら閉じる開く
		public delegate void ClickedF6Handler(object sender, MainMenuEventArgment e);
		private ClickedF6Handler f6ClickedCallback;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked. The backing field is
		/// f6ClickedCallback, not the Handlers-suffixed name the other events use.
		/// </summary>
		public event ClickedF6Handler ClickedF6
		{
		    add { ClickedF6Handler snapshot;
		        ClickedF6Handler current = this.f6ClickedCallback;
				do { snapshot = current; ClickedF6Handler updated = (ClickedF6Handler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<ClickedF6Handler>(ref this.f6ClickedCallback, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { ClickedF6Handler snapshot;
		        ClickedF6Handler current = this.f6ClickedCallback;
		        do { snapshot = current; ClickedF6Handler updated = (ClickedF6Handler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<ClickedF6Handler>(ref this.f6ClickedCallback, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// F6キーを押したら閉じる開く * 最大化状態
		public delegate void ClickedF6MaxHandler(object sender, MainMenuEventArgment e);
		private ClickedF6MaxHandler f6MaxClickedCallback;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked, kept in f6MaxClickedCallback,
		/// separate from ClickedF6.
		/// </summary>
		public event ClickedF6MaxHandler ClickedF6Max
		{
		    add { ClickedF6MaxHandler snapshot;
		        ClickedF6MaxHandler current = this.f6MaxClickedCallback;
				do { snapshot = current; ClickedF6MaxHandler updated = (ClickedF6MaxHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<ClickedF6MaxHandler>(ref this.f6MaxClickedCallback, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { ClickedF6MaxHandler snapshot;
		        ClickedF6MaxHandler current = this.f6MaxClickedCallback;
		        do { snapshot = current; ClickedF6MaxHandler updated = (ClickedF6MaxHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<ClickedF6MaxHandler>(ref this.f6MaxClickedCallback, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		private EventHandler tooltipStartHandlers;
		/// <summary>
		/// TooltipStart and TooltipEnd have separate backing fields. Removing a handler from one
		/// leaves the other untouched.
		/// </summary>
		public event EventHandler TooltipStart
		{
		    add { EventHandler snapshot;
		        EventHandler current = this.tooltipStartHandlers;
				do { snapshot = current; EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.tooltipStartHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { EventHandler snapshot;
		        EventHandler current = this.tooltipStartHandlers;
		        do { snapshot = current; EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.tooltipStartHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		private EventHandler tooltipEndHandlers;
		public event EventHandler TooltipEnd
		{
		    add { EventHandler snapshot;
		        EventHandler current = this.tooltipEndHandlers;
				do { snapshot = current; EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.tooltipEndHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { EventHandler snapshot;
		        EventHandler current = this.tooltipEndHandlers;
		        do { snapshot = current; EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.tooltipEndHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		// 色選択変更
		private IntEventHandler latestPenBrushHandlers;
		/// <summary>
		/// IntEventHandler is the nested delegate declared further down. Declaration order inside a
		/// class does not matter in C#. Its argument type is ChangeColorEventArgs.
		/// </summary>
		public event IntEventHandler LatestPenBrush
		{
		    add { IntEventHandler snapshot;
		        IntEventHandler current = this.latestPenBrushHandlers;
				do { snapshot = current; IntEventHandler updated = (IntEventHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<IntEventHandler>(ref this.latestPenBrushHandlers, updated, snapshot); }
		        while ((object)current != (object)snapshot);
		    }
		    remove { IntEventHandler snapshot;
		        IntEventHandler current = this.latestPenBrushHandlers;
		        do { snapshot = current; IntEventHandler updated = (IntEventHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<IntEventHandler>(ref this.latestPenBrushHandlers, updated, snapshot); } 
		        while ((object)current != (object)snapshot);
		    }
		}
		//--------------------------------------------------
		private bool isFirstRenderCompleted = false;
		/// <summary>
		/// Static, so every menu instance shares these two references. An assignment made by one
		/// instance replaces the value that any other instance sees.
		/// </summary>
		private static Storyboard myStoryboardTmp;
		private static FrameworkElement implementationRoot;
		//--------------------------------------------------
		// 配列に対して処理するイベント
		public delegate void DoMainArrayByPointHandler(object sender, MyStrokePointLib.SetMainArrayByPointEventArgs e);
		private DoMainArrayByPointHandler doMainArrayByPointHandlers;
		/// <summary>
		/// Same compare-and-swap accessors as RdoCBoardChecked, laid out over more lines.
		/// </summary>
		public event DoMainArrayByPointHandler DoMainArrayByPoint
		{
			add
			{
				DoMainArrayByPointHandler snapshot;
				DoMainArrayByPointHandler current = this.doMainArrayByPointHandlers;
				do
				{
					snapshot = current;
					DoMainArrayByPointHandler updated = (DoMainArrayByPointHandler)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoMainArrayByPointHandler>(ref this.doMainArrayByPointHandlers, updated, snapshot);
				} while ((object)current != (object)snapshot);
			}
			remove
			{
				DoMainArrayByPointHandler snapshot;
				DoMainArrayByPointHandler current = this.doMainArrayByPointHandlers;
				do
				{
					snapshot = current;
					DoMainArrayByPointHandler updated = (DoMainArrayByPointHandler)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<DoMainArrayByPointHandler>(ref this.doMainArrayByPointHandlers, updated, snapshot);
				} while ((object)current != (object)snapshot);
			}
		}
		//コードビハインドなので独自クラスを使わない工夫要る
		//----------------------------------------------------
		// 拡大倍率変更救助
		public delegate void DoArrangeFirstHandler(object sender, EventArgs e);
		/// <summary>
		/// This field and the ones down to customBgColorCallback have no event accessors here. Only
		/// code inside this class can assign or invoke them, and each is null until assigned.
		/// </summary>
		private DoArrangeFirstHandler doArrangeFirstHandlers;
		//----------------------------------------------------
		// PTボタン Activateイベント
		public delegate void PenTypeBtnActivateHandler(object sender, EventArgs e);
		private PenTypeBtnActivateHandler penTypeBtnActivateHandlers;
		//----------------------------------------------------
		// 全消去委譲
		public delegate void EvtPreSelectedStrokeAndObjectRemoveHandler(object sender, EventArgs e);
		private EvtPreSelectedStrokeAndObjectRemoveHandler preSelectedStrokeAndObjectRemoveHandlers;
		//----------------------------------------------------
		// 消しゴムイベント
		public delegate void EvtFlushStrokesAllHandler(object sender, EventArgs e);
		private EvtFlushStrokesAllHandler flushStrokesAllHandlers;
		//--------------------------------------------------
		// 消しゴムイベント
		public delegate void EvtIsEraserProcessFalseHandler(object sender, EventArgs e);
		private EvtIsEraserProcessFalseHandler isEraserProcessFalseHandlers;
		//--------------------------------------------------
		// 背景色変更
		public delegate void EvtApplyCustomBgColorHandler(object sender, ApplyCustomBgColorEventArgs e);
		private EvtApplyCustomBgColorHandler customBgColorCallback;
		//--------------------------------------------------
		//各種ボタンが初めて表示された
		public delegate void EventFirstViewHandler(object sender, EventArgs e);
		/// <summary>
		/// Static, so one invocation list is shared by every PowerPenA03MainMenu. A subscriber
		/// added here stays reachable for the life of the process unless it is removed.
		/// </summary>
		private static EventFirstViewHandler firstViewHandlers;
		//--------------------------------------------------
		private Action deferredAction;
		/// <summary>
		/// Plain bool flags with no locking. The compare-and-swap used for the events does not
		/// protect them.
		/// </summary>
		private bool onWingShowOneProcess = false;//180809
		private bool bOnshowRighAlign = false;//API
		private bool bOnShowLeftAlign = false;//API
		//--------------------------------------------------
		public delegate void EvtShowPopupHandler(object sender, System.Windows.DependencyPropertyChangedEventArgs e);
		private EvtShowPopupHandler showPopupHandlers;
		//--------------------------------------------------
		// ダイアログを表示する委譲
		public delegate void confModeHandler(object sender, EventArgs e);
		private confModeHandler m_confMode = null;
		//--------------------------------------------------
		public delegate void IntEventHandler(object sender, ChangeColorEventArgs e);
		//--------------------------------------------------
		//mainから直接操作するのではなく間接的に操作するため，async使えない
		private DispatcherTimer timer_long_click;
		//--------------------------------------------------
		// 非同期なので staticをつける
		private static PowerPenA03MainMenu Instance;
		//--------------------------------------------------
		// ストロークのスクロール操作状態？
		private Point startMousePoint;
		private Point firstPos;
		/// <summary>
		/// Starts at long.MinValue, which is lower than any tick count, so any real time stored
		/// later compares greater.
		/// </summary>
		private long nWingLockTime = long.MinValue;
		//--------------------------------------------------
		// 最後に使った色の状態を記録しておく
		private int nLatestSettingPos = -1;
		private bool bSetedArray_1or2 = false;
		//--------------------------------------------------
		// 拡大倍率表示上でのScrollviewerサイズ変更中かどうか
		private bool onScrollViewerSizeChanged = false;
		//--------------------------------------------------
		private long lockTimeInvokeUClass;
		/// <summary>
		/// Static and without an initializer, so it and cboard_path are null until assigned. Any
		/// assignment is shared by every instance.
		/// </summary>
		static string cboard_path_full;
		static string cboard_path;
		/// <summary>
		/// Public, static and not readonly, so any code can replace "conf" at run time, and the new
		/// value applies to every instance.
		/// </summary>
		public static string confArchName = "conf";
		//-----------------------------------------------------------
		private Process confPrc;
		//-----------------------------------------------------------
		private int sendBufferCount = 0;
		//-----------------------------------------------------------
		private int m_AlignMode = 0;//拡大時の整列モード変数

		//私専用の
		private bool stateFlag12 = false;//透過若干不透明切り替えモード
		private bool stateFlag14 = true;//非常ボタン表示
		private bool stateFlag17 = false;//初期化ボタン表示
		private bool stateFlag80 = true;//アップデート版のフルスクリーン化
		private bool stateFlag82 = true;//アップデート版のフルスクリーン化

		//-----------------------------------------------------------
		// 名称が足りないと選択時にnullが取れそう
		private bool m_colorNameOK = false;
		private bool bOnAlign;
		//-----------------------------------------------------------
		//特殊モード用変数
		private int mouseDownTimePT;//PTダブルクリック用
		private int mouseDownTimeWR;//表示切り替えダブルクリック用
		private int mouseDownTimeWI;//表示切り替えダブルクリック用
		//-----------------------------------------------------------
		//array全体で管理しよう
		private ArrayList arrColor_ko;
		private ArrayList arrColor_en;
		private ArrayList arrColor_ja;
		private ArrayList arrColor_zh;
		//-----------------------------------------------------------
		internal Grid grdLayoutRoot;
		internal Grid grdDC;
		internal StackPanel stpDC_sub;
		internal Image image;
		internal StackPanel stpDC12;
		internal StackPanel stpDC1;
		internal RadioButton rdoPenFree;
		internal RadioButton rdoPenRectangle;
		internal RadioButton rdoPenEllipse;
		internal RadioButton rdoPenIndicate;
		internal RadioButton rdoPenHorizontal;
		internal RadioButton rdoPenStrait;
		internal RadioButton rdoPenWave;
		internal RadioButton rdoPenDottedLine;
		internal RadioButton rdoPenTriangle;
		internal RadioButton rdoPenRightAngleTriangle;
		internal RadioButton rdoPenPolygon;
		internal RadioButton rdoPenDiagramRevision;
		internal Grid grdDC2;
		internal Button btnCloseWingPanel6;
		internal Grid grid2;
		internal StackPanel left_pagelist6;
		internal Image left_page_top_bg_bo6;
		internal Image image6;
		internal Grid grdPagePre6;
		internal Button btnPagePre6;
		internal Button btnPageList6;
		internal Button btnPageList4WinMode6;
		internal Grid grdPageNext6;
		internal Button btnPageNext6;
		internal Image image7;
		internal Image left_page_bottom_bg_b6;
		internal CheckBox chkWingFunctionFix6;
		internal Image image1;
		internal Grid grdDB;
		internal Grid grdDB_sub;
		internal StackPanel stpDB_sub;
		internal StackPanel stpDB12;
		internal StackPanel stpDB1;
		internal RadioButton rdoEraserNormalHalf;
		internal RadioButton rdoEraserNormal;
		internal RadioButton rdoEraserNormalDouble;
		internal RadioButton rdoEraserObject;
		internal RadioButton rdoEraserSelect;
		internal Button btnEraserGenuine;
		internal Button btnEraserAll;
		internal Button btnUndo2;
		internal Button btnRedo2;
		internal Grid grdDB2;
		internal Button btnCloseWingPanel5;
		internal Grid grid1;
		internal StackPanel left_pagelist5;
		internal Image left_page_top_bg_bo5;
		internal Image image4;
		internal Grid grdPagePre5;
		internal Button btnPagePre5;
		internal Button btnPageList5;
		internal Button btnPageList4WinMode5;
		internal Grid grdPageNext5;
		internal Button btnPageNext5;
		internal Image image5;
		internal Image left_page_bottom_bg_b5;
		internal CheckBox chkWingFunctionFix5;
		internal Grid grdDA;
		internal StackPanel stpDA_sub;
		internal Image left_writing_pen_bg_top;
		internal StackPanel stpDA12;
		internal StackPanel stpDA1;
		internal Image blit_1;
		internal StackPanel stpColors;
		internal StackPanel stpDefaultColors;
		internal RadioButton rdoColorRed;
		internal RadioButton rdoColorYellow;
		internal RadioButton rdoColorBlue;
		internal RadioButton rdoColorWhite;
		internal RadioButton rdoColorBlack;
		internal StackPanel stpUserColors;
		internal RadioButton rdoColor1;
		internal RadioButton rdoColor2;
		internal RadioButton rdoColor3;
		internal RadioButton rdoColor4;
		internal RadioButton rdoColor5;
		internal RadioButton rdoColorSelect;
		internal RadioButton rdoThickness1;
		internal RadioButton rdoThickness2;
		internal RadioButton rdoThickness3;
		internal RadioButton rdoThickness4;
		internal RadioButton rdoThickness5;
		internal RadioButton rdoThickness6;
		internal CheckBox chkEffectInvert;
		internal CheckBox chkEffectGrayscale;
		internal Button btnUndo2a;
		internal Button btnRedo2b;
		internal CheckBox chkMultiTouch;
		internal Grid grdDA2;
		internal Button btnCloseWingPanel4;
		internal Grid grdDA22;
		internal StackPanel left_pagelist4;
		internal Image left_page_top_bg_bo4;
		internal Image image2;
		internal Grid grdPagePre4;
		internal Button btnPagePre4;
		internal Button btnPageList4;
		internal Button btnPageList4WinMode4;
		internal Grid grdPageNext4;
		internal Button btnPageNext4;
		internal Image image3;
		internal Image left_page_bottom_bg_b4;
		internal CheckBox chkWingFunctionFix4;
		internal Image left_writing_pen_bg_bottom;
		internal Grid grdD;
		internal StackPanel stpD_sub;
		internal Image left_pen_top_bg;
		internal RadioButton rdoFuncPenNormal;
		internal RadioButton rdoFuncPenPressure;
		internal RadioButton rdoFuncPenHighlight;
		internal RadioButton rdoFuncEraser;
		internal RadioButton rdoFuncLineType;
		internal RadioButton rdoFuncSelect;
		internal Image left_pen_bottom;
		internal Grid grdBC;
		internal StackPanel stpBC_sub;
		internal StackPanel stpBC12;
		internal StackPanel stpBC1;
		internal Button btnPageInit;
		internal Button btnFuncScreenBoard;
		internal RadioButton rdoFuncBackgroundBoard;
		internal Button btnFuncScreenNavi;
		internal CheckBox chkFuncMagnify;
		internal CheckBox chkScreenCapture;
		internal Button btnScreenKeyboard;
		internal Button btnPrinters;
		internal RadioButton rdoPrintSave;
		internal RadioButton rdoPrintOrigin;
		internal Button btnConfigue;
		internal Grid grdBCTCB;
		internal StackPanel stpBC2T;
		internal Button btnBGBoardWhite;
		internal Button btnBGBoardBlue;
		internal Button btnBGBoardGreen;
		internal Button btnBGBoardOrange;
		internal StackPanel stpFuncFunction2;
		internal Button btnBGBoardBlack;
		internal Button btnBGBoardRainbow;
		internal Button btnBGBoardReserved;
		internal Button btnBGBoardEducation;
		internal Grid grdBC2C;
		internal Button btnCloseWingPanel3;
		internal Grid grid3;
		internal StackPanel left_pagelist3;
		internal Image left_page_top_bg_bo3;
		internal Image image8;
		internal Grid grdPagePre3;
		internal Button btnPagePre3;
		internal Button btnPageList3;
		internal Button btnPageList4WinMode3;
		internal Grid grdPageNext3;
		internal Button btnPageNext3;
		internal Image image9;
		internal Image left_page_bottom_bg_b3;
		internal CheckBox chkWingFunctionFix3;
		internal StackPanel stpBC2BPrintsSave;
		internal Button btnPrintPageSaveOne;
		internal Button btnPrintPageSaveAll;
		internal StackPanel stpBC2BPrintsOri;
		internal Button btnPrintPageOriOne;
		internal Button btnPrintPageOriAll;
		internal Grid grdBB;
		internal StackPanel stpBB_sub;
		internal StackPanel stpBB12;
		internal StackPanel stpBB1;
		internal Button btnUCM01;
		internal CheckBox chkUCM03;
		internal Button btnUCM04;
		internal Button btnUCM06;
		internal Button btnUCC00;
		internal Button btnUCC01;
		internal Button btnUCC02;
		internal Button btnUCC04;
		internal Grid grdBB2;
		internal Button btnCloseWingPanel2;
		internal Grid grid4;
		internal StackPanel left_pagelist2;
		internal Image left_page_top_bg_bo2;
		internal Image image10;
		internal Grid grdPagePre2;
		internal Button btnPagePre2;
		internal Button btnPageList2;
		internal Button btnPageList4WinMode2;
		internal Grid grdPageNext2;
		internal Button btnPageNext2;
		internal Image image11;
		internal Image left_page_bottom_bg_b2;
		internal CheckBox chkWingFunctionFix2;
		internal Grid grdBA;
		internal StackPanel stpBA_sub;
		internal Image left_doc_fun_bg_bottom;
		internal StackPanel stpBA12;
		internal StackPanel stpBA1;
		internal Image blit_01;
		internal Button btnOpenDocument;
		internal Button btnOpenPPT;
		internal Button btnPowerPPT;
		internal Button btnOpenXPS;
		internal Button btnOpenMov;
		internal Button btnSaveIWB;
		internal Button btnSaveJPG1;
		internal Button btnSaveJPGAll;
		internal Button btnSavePDF;
		internal Button btnScreenRec;
		internal Grid grdBA2;
		internal Button btnCloseWingPanel1;
		internal Grid grid5;
		internal StackPanel left_pagelist;
		internal Image left_page_top_bg_bo1;
		internal Image left_page_top_bg;
		internal Grid grdPagePre1;
		internal Button btnPagePre1;
		/// <summary>
		/// Each wing panel has its own copy of the page-navigation controls. The first panel's list
		/// buttons carry no numeric suffix, unlike panels 2 to 6. Any change to page navigation has
		/// to be repeated on all six sets.
		/// </summary>
		internal Button btnPageList;
		internal Button btnPageList4WinMode;
		internal Grid grdPageNext1;
		internal Button btnPageNext1;
		internal Image left_page_bottom_bg;
		internal Image left_page_bottom_bg_b1;
		internal CheckBox chkWingFunctionFix1;
		internal Image left_doc_fun_bg_top;
		internal Grid grdB;
		internal StackPanel stpB_sub;
		internal Button btnHideThisToLeft;
		internal Grid grid;
		internal Grid grdImgLeft_writingmode;
		internal Image imgLeft_writingmode;
		internal Grid grdImgLeft_ptmode;
		internal Image imgLeft_ptmode;
		internal Grid grdImgLeft_windowmode;
		internal Image imgLeft_windowmode;
		internal RadioButton rdoFuncDocument;
		internal RadioButton rdoPenEraseMenu;
		internal RadioButton rdoUCMainMenu;
		internal RadioButton rdoRunCBoard;
		internal RadioButton rdoFunctionOpen;
		internal Button btnClose4;
		internal Image left_main_exit;
		internal Grid stpA;
		internal Button btnF6;
		//-----------------------------------------------------------
	}
}
