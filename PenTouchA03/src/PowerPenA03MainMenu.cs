using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections;
using System.Windows.Threading;

using PenTouchCommon;
using PowerInkLib;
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
		public const int WING_WIDTH = 0;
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
		/// IntEventHandler is the nested delegate declared in PowerPenA03MainMenu.Types.cs; its argument is the pen
		/// that became current (1 normal, 2 pressure, 3 highlighter).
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
		/// <summary>
		/// This field and the ones down to customBgColorCallback have no event accessors here. Only
		/// code inside this class can assign or invoke them, and each is null until assigned.
		/// </summary>
		private DoArrangeFirstHandler doArrangeFirstHandlers;
		//----------------------------------------------------
		// PTボタン Activateイベント
		private PenTypeBtnActivateHandler penTypeBtnActivateHandlers;
		//----------------------------------------------------
		// 全消去委譲
		private EvtPreSelectedStrokeAndObjectRemoveHandler preSelectedStrokeAndObjectRemoveHandlers;
		//----------------------------------------------------
		// 消しゴムイベント
		private EvtFlushStrokesAllHandler flushStrokesAllHandlers;
		//--------------------------------------------------
		// 消しゴムイベント
		private EvtIsEraserProcessFalseHandler isEraserProcessFalseHandlers;
		//--------------------------------------------------
		// 背景色変更
		private EvtApplyCustomBgColorHandler customBgColorCallback;
		//--------------------------------------------------
		//各種ボタンが初めて表示された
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
		private EvtShowPopupHandler showPopupHandlers;
		//--------------------------------------------------
		// ダイアログを表示する委譲
		private confModeHandler m_confMode = null;
		//--------------------------------------------------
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
		// Codes 101-199 from main fold to this one (normal drawing mode).
		private const int SendCodeLimit = 100;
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
		//-----------------------------------------------------------
	}
}
