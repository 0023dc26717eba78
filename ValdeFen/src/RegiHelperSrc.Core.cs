/*
 * Holds the shared core of a settings store kept under the current user's registry: one static
 * Instance, the key path the properties open, and the change notice that bindings listen to.
 * setStrkey fixes that key and rebuilds the TSO and authorisation-server subkeys from it, so it
 * has to run before properties are read for them to use the right key. Most properties here open
 * the key on every get, creating it when absent, and on set write through a writable handle, then
 * raise PropertyChanged with their own name and any derived names. A few keep the value in a field
 * instead: emr_eraser_size caches its first read, PageScale and the EDMS copies live only in
 * memory. The menu-size ratios are also copied to RegHelperCom on each read and write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using PenTouchCommon;
using PoSMTP;

namespace ValdeFen
{
    /// <summary>
    /// The core of the settings store that the ten pieces RegiHelperSrc*.cs share: the one
    /// instance, the registry key under HKEY_CURRENT_USER, the edition and the change notice,
    /// the constants and the backing fields of the pieces, and the settings that other files
    /// use and no piece holds.
    /// </summary>
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        /// <summary>
        /// The single shared store; the registry properties and PropertyChanged are reached through
        /// it, and setStrkey writes the two authorisation-server keys on it.
        /// </summary>
        public static readonly RegiHelperSrc Instance = new RegiHelperSrc();

        /// <summary>The registry key of the settings, under HKEY_CURRENT_USER; set once at the start.</summary>
        public static string strKey = "";
        /// <summary>The cloud (TSO) connection values: con_domain, con_key, con_port, con_schema, con_zone.</summary>
        public static string strKey_tso = App.REG_KEY + "\\TSO";
        /// <summary>Where the local authorisation server answers, one value per product type name.</summary>
        public string strAuthSvrKey = App.REG_KEY + "\\AuthSvr";
        /// <summary>
        /// Companion of strAuthSvrKey; setStrkey rebuilds both from the key it receives, so before
        /// that call they hold paths under App.REG_KEY.
        /// </summary>
        public string strAuthSvrMGUIDKey = App.REG_KEY + "\\AuthSvrMGUID";
        /// <summary>The start-with-Windows value "PentouchPen" of older versions.</summary>
        public string strRun = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>The edition the program runs as; set at the start.</summary>
        public static RegHelperCom.enumProductMode ProductMode = RegHelperCom.enumProductMode.Ace;

        /// <summary>
        /// Raised by NotifyPropertyChanged with a property name; bindings on Instance refresh from
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Sets the key; RegHelperCom.setStrKey hands it on once at the start.</summary>
        public static void setStrkey(string v)
        {
            // The derived paths are rebuilt from v, not from App.REG_KEY: with v = Software\Board,
            // strKey_tso becomes Software\Board\TSO.
            strKey = v;
            strKey_tso = v + "\\TSO";
            // The authorisation-server keys are instance fields, so they are set on Instance
            // rather than on the class.
            Instance.strAuthSvrKey = v + "\\AuthSvr";
            Instance.strAuthSvrMGUIDKey = v + "\\AuthSvrMGUID";
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            // The null-conditional call makes a change with no listeners a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Lets queued window messages run first, then raises the change (RegHelperCom's way).</summary>
        internal void notifyProperty(string info)
        {
            // DoEvents pumps the Windows Forms message queue on the calling thread, so messages
            // already queued, input included, are handled before the listeners run and may
            // re-enter this class.
            System.Windows.Forms.Application.DoEvents();
            NotifyPropertyChanged(info);
        }

        /// <summary>A registry value as a bool: a DWORD 0/1 or the text True/False; defaultValue (0/1) when it is missing.</summary>
        private bool ToBoolean(object value, int defaultValue)
        {
            // A missing value yields the default: ToBoolean(null, 1) is true, ToBoolean(null, 0)
            // is false.
            if (value == null)
                return defaultValue != 0;
            int n;
            // Numbers first: a DWORD 1 reads as "1" and gives true, 0 gives false, and any other
            // number such as 2 also gives true.
            if (int.TryParse(value.ToString(), out n))
                return n != 0;
            bool b;
            // Then the text forms, case-insensitively: "False" or "false" gives false; anything
            // else, such as "yes", falls back to the default.
            return bool.TryParse(value.ToString(), out b) ? b : defaultValue != 0;
        }

        #region constants
        /// <summary>
        /// Bounds and defaults read by the setting pieces; the suffix of each name repeats its
        /// value.
        /// </summary>
        public const int EMR_MIN_MM2 = 2;
        public const int EMR_MAX_MM200 = 200;
        public const int EMR_ERASER_SIZE50MM = 50;
        public const int EMR_MAX_PX1000 = 1000;
        public const int PALM_DEFAULT_PX27 = 27;
        public const double BOARD_INCH75 = 75;
        /// <summary>
        /// Long-click interval bounds and default; the default equals the minimum.
        /// </summary>
        public const int LONGCLICKINTERVAL_MIN1500 = 1500;
        public const int LONGCLICKINTERVAL_MAX3000 = 3000;
        public const int LONGCLICKINTERVAL_DEF1500 = 1500;
        public const int SysDrvFreeWarningLimitMB10240 = 10240;
        public const int EMRERASEROPACITY0 = 0;
        public const int nDefaultPos100 = 100;
        public const string DEFWEBCAMRESOL640x480 = "640x480";
        /// <summary>
        /// Multiply degrees by this to get radians: 90 * DEG2RAD = π/2, about 1.5708.
        /// </summary>
        public const double DEG2RAD = Math.PI / 180.0;

        // The cloud service's known domains (placeholders; the first is the default).
        public const string TSO_DEFAULT_DOMAIN = "cloud.example";
        public const string TSO_DEFAULT_DOMAIN2 = "cloud2.example";
        public const string TSO_DEFAULT_DOMAIN3 = "cloud3.example";
        public const string TSO_DEFAULT_DOMAIN4 = "cloud4.example";
        public const string TSO_DEFAULT_DOMAIN5 = "cloud5.example";

        /// <summary>
        /// Defaults of three display switches, all on.
        /// </summary>
        public const bool CheckedDivisonBorder_default = true;
        public const bool BottomColorBarDisplay_default = true;
        public const bool BottomRecTimeDisplay_default = true;

        /// <summary>The file (under the program's folder) that keeps the user's registration data.</summary>
        public static string UDATA_P_SO = "udata_p.so";
        #endregion

        #region OEM data
        // The version and build number are the program's own (its assembly version). They are
        // read through a method, not a static field, because Instance is made before the other
        // static fields are set.
        private static Version AssemblyVersion()
        {
            return typeof(RegiHelperSrc).Assembly.GetName().Version;
        }
        internal static string _mOemVersion = AssemblyVersion().Major + "." + AssemblyVersion().Minor;
        internal string mOemVersion = AssemblyVersion().Major + "." + AssemblyVersion().Minor;
        internal string mOemBuildNumber = AssemblyVersion().Build.ToString();
        internal string mOemCopyright = "Copyright (c) ValdeFen";
        internal string mOemCompany = "ValdeFen";
        /// <summary>
        /// Static like _mOemVersion, unlike the other names here.
        /// </summary>
        internal static string mOemExecuteFileName = "ValdeFen.exe";
        internal string mOemProductName = "ValdeFen";
        internal string mOemProductTitle = "ValdeFen";
        /// <summary>Set by the product's installer; none here.</summary>
        internal string OemProductCode = "";
        // The logos, as picture paths for PowerInkWindow.Bitmap2ImageSource.
        internal string mOemLogo_png = "images/logo.png";
        internal string mOemIcon = "images/icon.png";
        internal string mOemLogoBig = "images/logo_big.png";
        internal string mOemLogoMainMenu2013 = "images/logo_mainmenu2013.png";
        internal string mOemLogo2013Palette = "images/logo_palette2013.png";
        /// <summary>The folder UpdateStatus.so is kept in.</summary>
        internal static string mAppRootPathSafe = PowerInkConfig.AppRootPath;
        #endregion

        #region update
        /// <summary>The update site; set by updateSiteInfoAction at the start.</summary>
        public static UpdateSiteInfo? updateSiteInfo;
        /// <summary>The build number the update site served last (the local one until it answers).</summary>
        public string UpdateServerVersion;
        /// <summary>True when the update site could not be reached.</summary>
        public bool LastError { get; set; }
        /// <summary>How often UpdateRunColorBrush changed; after 10 the update panel stays closed.</summary>
        public int cnt_changed_of_UpdateRunColorBrush;

        /// <summary>
        /// The update site's address (it serves index.jsp with the newest build number). By default
        /// the program's own update site.
        /// </summary>
        public string UpdateSiteUri
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.CreateSubKey(strKey);
                // CreateSubKey opens the key writable, creating it when absent, so the getter
                // never meets a null key; a missing value yields the built-in address.
                return (string)reg.GetValue("UpdateSiteUri", "http://update.example");
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Written through on each set, then announced.
                reg.SetValue("UpdateSiteUri", value);
                NotifyPropertyChanged("UpdateSiteUri");
            }
        }
        #endregion

        #region static caches
        /// <summary>
        /// Static, so they are shared across the whole process rather than held per instance; the
        /// nullable ones start null.
        /// </summary>
        private static int m_ProgramMainArray_instance = 5;
        private static string mProgramMainArray = "Right";
        private static string mProgramMainArray_Lite = "Center";
        private static int? mLanguageIndex;
        private static int? mScrollbarsUse;
        private static bool? mRunAsAdmin;
        #endregion

        #region backing fields
        // RegiHelperSrc.cs
        private bool? m_IsMainMenuAutoHide;
        private bool? m_IsMainMenuAutoHideA03;
        // .2
        private bool readUseTooltipInfo;
        private bool mUseTooltipInfo;
        private bool PointLineSize_biggered;
        private Visibility m_VisibilityBorderBoardMode = Visibility.Visible;
        private Visibility m_VisibilityBorderPTMode = Visibility.Visible;
        private string mWebCameraResolution = DEFWEBCAMRESOL640x480;
        private List<ResolutionItem> listResolution;
        private CollectionView m_ResolutionList;
        // .3
        private bool MSGNOTIFY_UserDefineLogoPng;
        private bool bMovieMakerFlagLock;
        private bool readmFtpSiteIP;
        private bool? m_bMovieMakerFlagRegistree;
        private bool? mIsUserCursorUse;
        private bool? mIsUserCursorUse2;
        private bool? mIsCursorAutoHide;
        private bool? m_AlwaysTopMost;
        private bool? m_IsUseRGInfiniteBlackBoardDistanceSet;
        private int mEnableLgMultiTouchInput = -1;
        private string mFtpSiteIP;
        private string m_RGInfiniteBlackBoardDistanceSet;
        private string m_RGLatestBoardDataGesture;
        // .4
        private bool readmFtpSitePort, readmFtpSitePassive, readmFtpSiteID, readmFtpSiteIDSave, readmFtpSitePassword, readmFtpSitePasswordSave;
        private bool mFtpSitePassive;
        private bool mFtpSiteIDSave;
        private bool mFtpSitePasswordSave;
        /// <summary>
        /// The port default 21 is kept as text.
        /// </summary>
        private string mFtpSitePort = "21";
        private string mFtpSiteID = "";
        private string mFtpSitePassword = "";
        private int mCaptureTypeWindows8 = -1;
        private int mTouchIdleMiliSec = -2;
        private int mTouchLoadMiliSec1To100 = 0;
        private bool? mRealTimeFitToCurve, mIsCheckedUnipen, mRealTimeAfterFitToCurve, mPressurePenRetouching, mAllowStylusLongClick;
        private bool? mStartAutoBoardMode, mUseBGImgOptimze, mUseGestureBGImgOptimze, mTestMode;
        private int? mMonitorIndex;
        // .5
        private bool mIsRightAble, mIsDownAble, mScaleFixMode, mSelectionAreaExpantion, m_bHasAnimation;
        private bool mIsRdoPen2013Normal = true, mIsRdoPen2013Pressure, mIsRdoPen2013Highlight, mMainPaletteIsMultiOn;
        private bool? mAllowPaletteByLongTab, mAllowPaletteGesture, mAllowPaletteByTwoFingerTab;
        private int mStrokeBreakOutUnit = 1;
        private int mPTModeAutoSave = -1;
        private Visibility m_floatingMainBottomMenuVisible = Visibility.Collapsed;
        private Visibility m_floatingMainBottomMenuEdgeUDVisible = Visibility.Collapsed;
        private Visibility m_floatingMainBottomMenu2013Visible = Visibility.Collapsed;
        /// <summary>
        /// Start collapsed, as the recorder window, the navigator, the magnifier and the spotlight
        /// do when InitTools creates them.
        /// </summary>
        private Visibility m_screenRecVisible = Visibility.Collapsed;
        private Visibility m_screenNaviPopupVisible = Visibility.Collapsed;
        private Visibility m_screenBoardVisible = Visibility.Collapsed;
        private Visibility m_visualEraserVisible = Visibility.Collapsed;
        private Visibility m_magnifyVisible = Visibility.Collapsed;
        private Visibility m_spotlightVisible = Visibility.Collapsed;
        private Visibility m_paletteMenu0Visible = Visibility.Collapsed;
        private Visibility m_paletteMenu2013Visible = Visibility.Collapsed;
        private Visibility m_paletteMenuUDVisible = Visibility.Collapsed;
        /// <summary>
        /// Ink, the editing mode cmdbGotoMode_Executed sets on every mode switch.
        /// </summary>
        private InkCanvasEditingMode m_CanvasEditingMode = InkCanvasEditingMode.Ink;
        // .6
        private bool? mIsUseStrokeObjectMoveGesture, m_IsHColorMemoryUse, m_IsThickFirstUse;
        private double cm2toPixel, onemmtoPixel;
        private double? m_spnEboardSizeInch, m_spnSizeCm, m_spnWriteingDataObjectify, m_spnWriteingObjectInitilize;
        private string m_GestureSetSelectedAreaShow = "";
        private bool m_PenTypeBtnActivate, m_UpdateRun;
        private string mUpdateLatestVersion = "";
        /// <summary>
        /// Hidden, not Collapsed, so an element using these keeps its layout space while unseen.
        /// </summary>
        private Visibility m_UpdateIsLatestVer = Visibility.Hidden;
        private Visibility m_UpdateIsNeededVer = Visibility.Hidden;
        private Visibility mUpdateRunVisible = Visibility.Collapsed;
        private Brush m_UpdateRunColorBrush = Brushes.Black;
        private Color? m_NColorMemory, m_HColorMemory;
        // .7
        private bool m_MailNormalPanelVisible = true;
        private string m_SavedSolidOtherNoteID2 = "";
        private string m_SavedSolidOtherNotePasswd2 = "";
        private Dictionary<string, structSMTPHost> m_colSMTPHosts;
        private int m_Angle, m_AngleProtractor;
        private Brush m_AngleBackgroundWhite = Brushes.White;
        private Brush m_AngleForegroundBlack = Brushes.Black;
        private Brush m_AngleStrokeRed = Brushes.Red;
        /// <summary>
        /// WPF path markup for a single move to the origin, an empty figure.
        /// </summary>
        private string m_AngleEndPointPathDate = "M 0 0";
        private string m_AngleEndPointPathDataProtractor = "M 0 0";
        private double m_ResizeThumbOpacity = 1.0;
        private HorizontalAlignment m_AdornerMenuInvoker_HorizontalAlignment_Right = HorizontalAlignment.Right;
        private VerticalAlignment m_AdornerMenuInvoker_VerticalAlignment_Center = VerticalAlignment.Center;
        private int m_MathToolLengthUnit = 2;
        private bool? m_MathToolClockwize;
        private Brush m_UpdateRunColorBrush2 = Brushes.Black;
        private Color? m_CColorMemory;
        // .8
        private double m_MathToolCappedLineWidth = 1.0;
        private double m_D3boardCustomColorPickerWidth115 = 115;
        private double m_PointerCursorSize = 0.3;
        private double m_CursorOpacity = 1.0;
        private double m_EffectButtonOpacity = 1.0;
        private double m_spinPage_Maximum = 1;
        private Cursor m_Cursor2;
        private string m_CursorType;
        private bool m_IsFilterGrayscale, m_IsFilterNegative;
        private int m_UndoEffectGroup_Mode = 0;
        private Visibility m_OtherNoteButtonVisibility = Visibility.Collapsed;
        private Visibility m_NMouseBtnVisibility = Visibility.Collapsed;
        private Visibility m_Powerclass2BtnVisibility = Visibility.Collapsed;
        private Visibility m_pptNaviAniPopup_Visibility = Visibility.Collapsed;
        private Visibility mMouseCursorFinder_Visibility = Visibility.Collapsed;
        private Visibility mPalmEraser_Visibility = Visibility.Collapsed;
        private bool? mPPTControlHide, mPPTSlideAutoMin, m_AlwaysShowDesktopPTMODE, mPPTMainWindowAutoMin, mDoFocusAfterPPTAnimation;
        // .9
        private bool? mUsingTrayMode, mUsingTrayAlways, m_UseTouchInterpolation;
        private int? mProcessHWND;
        /// <summary>
        /// IsScreenBlockVisible is set from the shade's visibility in InitTools, whenever the shade
        /// appears or goes.
        /// </summary>
        private bool m_isMultiTouchReady, m_UseMouseElecBoard, m_IsScreenBlockVisible;
        private float m_NoticeLine40 = 40;
        private Visibility m_NoticeLineUnitLabelVisiblility = Visibility.Visible;
        private bool? m_UseMultiWebCam, m_GetBeginnerMode, m_emr_eraser_fix_size_mode;
        /// <summary>
        /// Null until emr_eraser_size first reads the registry; after that the property returns
        /// this cached value.
        /// </summary>
        private int? m_emr_eraser_size;
        /// <summary>The name of the value the window handle is handed over under (PROCESSPATH_OR2's twin).</summary>
        public string PROCESSHWND_OR2
        {
            get
            {
                // Two product titles have value names of their own; every other title gets
                // ProcessHWND.
                if (OemProductTitle == "PowerConference")
                    return "confHWND";
                else if (OemProductTitle == "C2CBoard")
                    return "ProcessHWND2";
                return "ProcessHWND";
            }
        }
        // .10
        private int? m_EMREraserSizeMM, m_SysDrvFreeWarningLimitMB, m_AreaExpantionInitScale250, m_EMREraserOpacity100;
        private int? m_LongClickInterval, m_LongClickSafeCoeff, m_ComNameIndex;
        private bool? m_ChurchMode, m_UseScreenFitControl, m_UseEMRLongClick, m_UseMouseLongClick, m_SupportRightClick;
        /// <summary>
        /// Grid scale as a factor and as a percentage, starting in step at 1.0 and 100.
        /// </summary>
        private double m_CanvasGridScaleX = 1.0;
        private int m_CanvasGridScaleXPro = 100;
        private double m_PageScale = 1.0;
        /// <summary>The grey level (0..255) of the board background that GrayscaleLevel blends from.</summary>
        public int BgInputGrayedLevel = 128;
        #endregion

        #region settings other files use
        /// <summary>The folder the program runs from.</summary>
        public string AppRootPath
        {
            // Read through on each get; nothing is cached or stored here.
            get { return PowerInkConfig.AppRootPath; }
        }

        /// <summary>The board's page scale at 100 % of the grid scale (see CanvasGridScaleXPro).</summary>
        public double PageScale
        {
            get { return m_PageScale; }
            set
            {
                // Kept in memory only, with no registry write, so it starts at 1.0 on each run.
                m_PageScale = value;
                NotifyPropertyChanged("PageScale");
            }
        }

        /// <summary>The quality of document conversion: 7, 8 or 9 (the higher, the sharper); 8 when none is stored.</summary>
        public int DocConvertQuility789Pro
        {
            get
            {
                // OpenSubKey without a flag opens read-only, enough for GetValue; CreateSubKey
                // only runs when the key does not exist yet.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Convert.ToInt32 turns the stored DWORD, or the default 8 when the value is
                // missing, into an int.
                return Convert.ToInt32(reg.GetValue("DocConvertQuility789Pro", 8));
            }
            set
            {
                // The second argument asks for a writable handle, which SetValue needs.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Stored as a DWORD, since the value is an int.
                reg.SetValue("DocConvertQuility789Pro", value);
                NotifyPropertyChanged("DocConvertQuility789Pro");
            }
        }

        /// <summary>
        /// The main menus' size ratio (1 = 100 %), kept like MenuSizeRatio2016: a value of 7 or more
        /// is stored as 0.7, and the value is passed on to RegHelperCom for the menus.
        /// </summary>
        public double MenuSizeRatio
        {
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                double result = 1.0;
                try
                {
                    result = Utils.ToDouble(Convert.ToString(k.GetValue("MenuSizeRatio", "1")), 1.0);
                }
                catch (Exception)
                {
                }
                // Each read also copies the ratio to RegHelperCom, so reading the property keeps
                // the menus' copy in step with the registry.
                RegHelperCom.Instance.MenuSizeRatio = result;
                return result;
            }
            set
            {
                // Ratios of 7 or more are taken as 0.7: setting 7.5 stores 0.7, while 6.9 is kept
                // as it is.
                if (value >= 7)
                {
                    value = 0.7;
                }
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Rounded to three places and written by SetValue as text: 0.83333 is stored as
                // 0.833, while RegHelperCom gets the unrounded 0.83333.
                k.SetValue("MenuSizeRatio", Math.Round(value, 3));
                RegHelperCom.Instance.MenuSizeRatio = value;
                // MenuSizeRatioPro and MenuSizeRatioUD are raised too, so bindings on them refresh
                // along with the ratio.
                NotifyPropertyChanged("MenuSizeRatio");
                NotifyPropertyChanged("MenuSizeRatioPro");
                NotifyPropertyChanged("MenuSizeRatioUD");
            }
        }

        /// <summary>The Lite edition's menu size ratio, kept like MenuSizeRatio under "MenuSizeRatio_Lite".</summary>
        public double MenuSizeRatio_Lite
        {
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                double result = 1.0;
                try
                {
                    // Same parsing as MenuSizeRatio under its own value name, with 1 as the
                    // fallback.
                    result = Utils.ToDouble(Convert.ToString(k.GetValue("MenuSizeRatio_Lite", "1")), 1.0);
                }
                catch (Exception)
                {
                }
                RegHelperCom.Instance.MenuSizeRatio_Lite = result;
                return result;
            }
            set
            {
                // Same cap as MenuSizeRatio: 8 becomes 0.7.
                if (value >= 7)
                {
                    value = 0.7;
                }
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                k.SetValue("MenuSizeRatio_Lite", Math.Round(value, 3));
                RegHelperCom.Instance.MenuSizeRatio_Lite = value;
                NotifyPropertyChanged("MenuSizeRatio_Lite");
                // Only two names are raised here; there is no UD counterpart.
                NotifyPropertyChanged("MenuSizeRatioPro_Lite");
            }
        }

        /// <summary>The opacity (0.1..1) of the slide-show controls; 1 when none is stored.</summary>
        public double PPTControlOpacity
        {
            get
            {
                RegistryKey keyObject = Registry.CurrentUser.OpenSubKey(strKey);
                if (keyObject == null)
                {
                    keyObject = Registry.CurrentUser.CreateSubKey(strKey);
                }
                double temp1 = 1.0d;
                try
                {
                    // A missing or unparseable value gives 1, fully opaque.
                    temp1 = Utils.ToDouble(Convert.ToString(keyObject.GetValue("PPTControlOpacity", "1")), 1.0);
                }
                catch (Exception)
                {
                }
                return temp1;
            }
            set
            {
                // Clamped to 0.1..1 before writing: 1.4 becomes 1 and 0.05 becomes 0.1; 0.4567
                // passes and is stored rounded as 0.457.
                if (value >= 1)
                {
                    value = 1;
                }
                else if (value < 0.1)
                {
                    value = 0.1;
                }
                RegistryKey keyObject = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Registry.CurrentUser.CreateSubKey(strKey);
                }
                keyObject.SetValue("PPTControlOpacity", Math.Round(value, 3));
                NotifyPropertyChanged("PPTControlOpacity");
                // The derived PPTControlOpacityPro is raised as well.
                NotifyPropertyChanged("PPTControlOpacityPro");
            }
        }

        /// <summary>The smallest contact (in pixels) the palm eraser takes; 20..60, 30 when none is stored.</summary>
        public int PalmMinPX
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Read fresh each time, 30 when the value is missing.
                return Convert.ToInt32(reg.GetValue("PalmMinPX", 30));
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                reg.SetValue("PalmMinPX", value);
                NotifyPropertyChanged("PalmMinPX");
            }
        }

        /// <summary>The electronic pen eraser's size in millimetres; EMR_ERASER_SIZE50MM when none is stored.</summary>
        public int emr_eraser_size
        {
            get
            {
                // Only the first read touches the registry; later reads return the cached number
                // even if the registry value is changed elsewhere.
                if (m_emr_eraser_size == null)
                {
                    RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                    if (reg == null)
                        reg = Registry.CurrentUser.CreateSubKey(strKey);
                    m_emr_eraser_size = Convert.ToInt32(reg.GetValue("emr_eraser_size", EMR_ERASER_SIZE50MM));
                }
                return (int)m_emr_eraser_size;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Registry first, then the cache, so a write that throws leaves the cached value
                // unchanged.
                reg.SetValue("emr_eraser_size", value);
                m_emr_eraser_size = value;
                NotifyPropertyChanged("emr_eraser_size");
            }
        }

        /// <summary>The document server (EDMS) login, kept like SavedSolidOtherNoteID.</summary>
        public string SavedEdmsID
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);
                // An empty string when no login is stored.
                return (string)reg.GetValue("SavedEdmsID", "");
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                reg.SetValue("SavedEdmsID", value);
                NotifyPropertyChanged("SavedEdmsID");
            }
        }

        /// <summary>The EDMS password, stored as the caller gives it (encrypted with Data.authCode).</summary>
        public string SavedEdmsPasswd
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);
                return (string)reg.GetValue("SavedEdmsPasswd", "");
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                // Written as received; this class neither encrypts nor decrypts it.
                reg.SetValue("SavedEdmsPasswd", value);
                NotifyPropertyChanged("SavedEdmsPasswd");
            }
        }

        /// <summary>
        /// In-memory copies; nothing writes them back to the registry.
        /// </summary>
        private string m_SavedEdmsID2 = "";
        private string m_SavedEdmsPasswd2 = "";
        /// <summary>The EDMS login handed on to the window, like SavedSolidOtherNoteID2: taken from SavedEdmsID while empty.</summary>
        public string SavedEdmsID2
        {
            get
            {
                // An empty field is refilled from the registry on each read, so setting "" makes
                // the next read return the stored SavedEdmsID again.
                if (m_SavedEdmsID2 == "")
                    m_SavedEdmsID2 = this.SavedEdmsID;
                return m_SavedEdmsID2;
            }
            set
            {
                m_SavedEdmsID2 = value;
                NotifyPropertyChanged("SavedEdmsID2");
            }
        }
        public string SavedEdmsPasswd2
        {
            get
            {
                // Same refill as SavedEdmsID2, from SavedEdmsPasswd.
                if (m_SavedEdmsPasswd2 == "")
                    m_SavedEdmsPasswd2 = this.SavedEdmsPasswd;
                return m_SavedEdmsPasswd2;
            }
            // Unlike SavedEdmsID2's setter, this one raises no change notice.
            set { m_SavedEdmsPasswd2 = value; }
        }

        #endregion
    }
}
