namespace ValdeFen
{
    #region using
    using System.CodeDom;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using System.Windows.Markup;
    using System.Windows.Ink;
    using ValdeFen.Properties;
    using System.Collections.Generic;
    using System.Windows.Media.Animation;
    using RibbonLib.Controls;
    using PSmptMailLib;
    using ToolsLib;
    using System.Windows.Threading;
    using Fluent;

    using PenTouch.Wrapper;
    using PenTouch.ScreenBoard;
    using PenTouch.Common;
    using PenTouch.stForms;
    using PowerClassLib;
    using System.Xml.Serialization;
    using NpptLib;
    using PencilClientLib;
    using PencilClientLib.Structs;
    using System.Windows.Automation;
    using System.Windows.Automation.Provider;
    using RibbonLib.Ribbon;
    using TaskDialogInterop;
    using System.Windows.Automation.Peers;
    using System.Security.Principal;
    using System.Security.Cryptography;
    using Signature = PenTouch.stForms.Signature;

    #endregion

    public partial class wndConfig : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// These are powers of ten from 10^8 down to 10^2, each a factor of 100 apart. Because they
        /// are long, arithmetic that mixes them with int operands is done in 64 bits: 30000 *
        /// GONG6L is 3 * 10^10, which would overflow an int.
        /// </summary>
        private const long GONG8L = 100000000;
        private const long GONG6L = 1000000;

        private const long GONG4L = 10000;
        private const long GONG2L = 100;

        /// <summary>
        /// Public constants are copied into calling assemblies at build time. After N100 or N2000
        /// changes, every assembly that uses them must be rebuilt before it sees the new value.
        /// </summary>
        public const int N100 = 100;
        public const int N2000 = 2000;
        /// <summary>
        /// The limit also appears in the name, so a different limit needs a new name as well.
        /// </summary>
        private const int MAX_NOTICE_LINE_1800 = 1800;

        private int mouseDownTimePT = 0;
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread that created it, so its handler
        /// can touch the controls below directly. It fires only between a call to Start and a call
        /// to Stop.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer_long_click;

        /// <summary>
        /// Because this list is static, every wndConfig instance shares it and it outlives any
        /// single window. It starts null and holds untyped object elements. ArrayList has no
        /// locking of its own.
        /// </summary>
        public static System.Collections.ArrayList solidAlbums = null;
        /// <summary>
        /// These strings start empty rather than null, so string members can be called on them
        /// before any assignment.
        /// </summary>
        private string solidToken = "";
        /// <summary>
        /// The field is declared as object but starts out holding an empty string, so code that
        /// reads it cannot assume a single runtime type.
        /// </summary>
        private object solidJson = "";
        /// <summary>
        /// Both tables are null until assigned. A Hashtable returns null for a missing key instead
        /// of throwing, and its values come back as object, so each read needs a null check and a
        /// cast.
        /// </summary>
        private System.Collections.Hashtable solidHashJson;
        private System.Collections.Hashtable solidHashRes;
        private string solidUser_tokenlife = "";
        private string solidUser_id = "";

        #region 전역 변수 모음
        /// <summary>
        /// Because this flag is public, other classes can set it as well as read it.
        /// </summary>
        public bool isBadLoaded = false;

        /// <summary>
        /// All of these flags start false and change only when something assigns them.
        /// </summary>
        private bool isSolidFirstLoaded = false;
        private bool isZenithFirstLoaded = false;
        /// <summary>
        /// This starts empty rather than null, like the other string fields here.
        /// </summary>
        private string AuthSvrRandomVal = "";
        private bool isSkipOnlineAuth = false;
        private bool solidEduLoginSuccessed_forsave = false;
        private bool zenithLoginSuccessed_forsave = false;
        private bool IsContentLoaded = false;
        private string fakeSerial = "";
        private string originSerial = "";

        /// <summary>
        /// This is a long, so it can hold values beyond the int range. It starts at zero.
        /// </summary>
        private long n_lblRecParams_MouseDownBefore = 0;
        /// <summary>
        /// This stays null until something assigns it. Unlike the Hashtable fields, its indexer
        /// throws KeyNotFoundException for a missing key, so a lookup that may miss needs
        /// TryGetValue or ContainsKey.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> dict_serial_list;


        /// <summary>
        /// The path is rebuilt from Utils.SEPA and RegiHelperSrc.UDATA_P_SO on every read, so it
        /// follows any change to either of them. String concatenation treats a null operand as an
        /// empty string, so a null part shortens the result instead of throwing.
        /// </summary>
        public static string AUTHO_DATA_FILE
        {
            get
            {
                return (Utils.SEPA + RegiHelperSrc.UDATA_P_SO);
            }
        }
        #endregion

        #region controls
        /// <summary>
        /// These fields are filled through IComponentConnector.Connect while InitializeComponent
        /// loads the XAML. Each name has to match an x:Name in the markup, and every field stays
        /// null until that call has run.
        /// </summary>
        internal System.Windows.Controls.DockPanel dockFlow;
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Shapes.Rectangle rectBG;
        internal System.Windows.Controls.TextBlock menuTitle_shadow;
        internal System.Windows.Controls.TextBlock menuTitle_shadow2;
        internal System.Windows.Controls.TextBlock menuTitle;
        internal System.Windows.Shapes.Rectangle rectCongif;
        internal System.Windows.Controls.Label lblConfig;
        internal System.Windows.Controls.ListBox leftMenu;
        internal System.Windows.Controls.ListBoxItem lbiOptimizePen;
        internal System.Windows.Controls.ListBoxItem lbiPathSetting;
        internal System.Windows.Controls.ListBoxItem ListItemGesture;
        internal System.Windows.Controls.ListBoxItem ListItemFTP;
        internal System.Windows.Controls.ListBoxItem ListItemAuth;
        internal System.Windows.Controls.ListBoxItem itmUpdate;
        internal System.Windows.Controls.TabControl rightMenu;
        internal System.Windows.Controls.StackPanel stpBasic1;
        internal System.Windows.Controls.ComboBox cbLanguage;
        internal System.Windows.Controls.StackPanel stpComPort;
        internal System.Windows.Controls.ComboBox cbComNameList;
        internal System.Windows.Controls.StackPanel ComBaudRate;
        internal System.Windows.Controls.ComboBox cbComBausRateList;
        internal System.Windows.Controls.Label ComPortError;
        internal System.Windows.Controls.StackPanel stpBasic2;
        internal System.Windows.Controls.CheckBox ckWndStarted;
        internal System.Windows.Controls.CheckBox ckPowerOfficeMangerAutoStart;
        internal System.Windows.Controls.Label lblMHName;
        internal System.Windows.Controls.Label lblAuthStart;
        internal System.Windows.Controls.CheckBox ckRunAsAdmin;
        internal System.Windows.Controls.CheckBox ckUsingTray;
        internal System.Windows.Controls.CheckBox ckUsingAlwaysTray;
        internal System.Windows.Controls.CheckBox ckTopMost;
        internal System.Windows.Controls.Grid grdToolbarWingSetting;
        internal System.Windows.Controls.CheckBox chkIsMainMenuAutoHide;
        internal System.Windows.Controls.CheckBox chkIsMainMenuAutoHideA03;
        internal System.Windows.Controls.CheckBox ckTooltip;
        internal System.Windows.Controls.CheckBox ckPaletteFloat;
        internal System.Windows.Controls.CheckBox ckHColorMemoryUse;
        internal System.Windows.Controls.CheckBox ckBackgroundImageEffect;
        internal System.Windows.Controls.Slider sliderGrayscaleLevel;
        /// <summary>
        /// An Extended WPF Toolkit ButtonSpinner stores no number of its own. It raises Spin with a
        /// direction, so the handler has to keep the shown value and any bounds itself.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner spinGrayscaleLevel;
        internal System.Windows.Controls.CheckBox ckAllowNScreenProcess;
        internal System.Windows.Controls.CheckBox ckUsingSoftkey;
        internal System.Windows.Controls.CheckBox ckFlickModeAutoDisable;
        internal System.Windows.Controls.CheckBox ckUseMultiWebCam;
        internal System.Windows.Controls.CheckBox ckUseScreenFitControl;
        internal System.Windows.Controls.CheckBox ckUseTwoFingerGesture;
        internal System.Windows.Controls.CheckBox ckUseCaptureTypeWindows8;
        internal System.Windows.Controls.CheckBox ckUseRecTimeDisplay;
        internal Microsoft.Windows.Controls.ButtonSpinner spinMouseResponseMiliSec;
        internal System.Windows.Controls.RadioButton rdoPenTip1;
        internal System.Windows.Controls.RadioButton rdoPenTip2;
        internal System.Windows.Controls.RadioButton rdoPenTip3;
        internal System.Windows.Controls.RadioButton rdoPenTip4;
        internal System.Windows.Controls.RadioButton rdoPenTip5;
        internal System.Windows.Controls.StackPanel stpBasic3;
        internal System.Windows.Controls.CheckBox ckCursorNotUse2;
        internal Microsoft.Windows.Controls.ButtonSpinner spinPointerCursorSize;
        internal System.Windows.Controls.Slider sliderPointerCursorSize;
        internal Microsoft.Windows.Controls.ButtonSpinner spinCursorOpacity;
        internal System.Windows.Controls.Slider sliderCursorOpacity;
        internal System.Windows.Controls.ComboBox cbCursorTypeDirect;
        internal System.Windows.Controls.StackPanel stpDynamicColor;
        internal System.Windows.Controls.CheckBox chkDynamicColorMode;
        internal System.Windows.Controls.StackPanel stpDynamicColors;
        internal System.Windows.Controls.Button btnDynamicColor1;
        internal MyCtrlLib.ColorPickerCtrl ColorPicker1;
        internal System.Windows.Controls.Button btnDynamicColor2;
        internal MyCtrlLib.ColorPickerCtrl ColorPicker2;
        internal System.Windows.Controls.Button btnDynamicColor3;
        internal MyCtrlLib.ColorPickerCtrl ColorPicker3;
        internal System.Windows.Controls.Button btnDynamicColor4;
        internal MyCtrlLib.ColorPickerCtrl ColorPicker4;
        internal System.Windows.Controls.Button btnDynamicColor5;
        internal MyCtrlLib.ColorPickerCtrl ColorPicker5;
        internal System.Windows.Controls.Label ckleftToRightMainMenu;
        internal System.Windows.Controls.ComboBox comboBox1;
        internal System.Windows.Controls.ComboBox comboBox_Lite;
        internal System.Windows.Controls.ComboBox comboBox_LiteA03;
        internal System.Windows.Controls.Label ckWebCam;
        internal System.Windows.Controls.ComboBox cboWebCamResolution;
        internal System.Windows.Controls.StackPanel stpRecParams;
        internal System.Windows.Controls.Label ckRecParams;
        internal System.Windows.Controls.TextBlock lblRecParams;
        internal System.Windows.Controls.TextBox txtRecParams;
        internal System.Windows.Controls.Label lblPaletteClass;
        internal System.Windows.Controls.StackPanel stpMenuSizeRatio2016;
        internal System.Windows.Controls.Slider sliderPaltSize2016;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2016;
        internal System.Windows.Controls.StackPanel stpMenuSizeRatio2018;
        internal System.Windows.Controls.Slider sliderPaltSize2018;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2018;
        internal System.Windows.Controls.Label lblA03SoftkeySize;
        internal System.Windows.Controls.StackPanel stpMenuSizeRatio2018Sft;
        internal System.Windows.Controls.Slider sliderPaltSize2018Sft;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2018Sft;
        internal System.Windows.Controls.Label lblPaletteAce;
        internal System.Windows.Controls.StackPanel stpMenuSizeRatio;
        internal System.Windows.Controls.Slider sliderPaltSize;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize;
        internal System.Windows.Controls.StackPanel stpMenuSizeRatio_Lite;
        internal System.Windows.Controls.Slider sliderPaltSize_Lite;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize_Lite;
        internal System.Windows.Controls.Button btnLanguage;
        internal System.Windows.Controls.Slider sliderScreenNavi;
        internal Microsoft.Windows.Controls.ButtonSpinner btnScreenNavi;
        internal System.Windows.Controls.Slider sliderScreenNaviArea;
        internal Microsoft.Windows.Controls.ButtonSpinner btnScreenNaviArea;
        internal System.Windows.Controls.Label lblPro;
        internal System.Windows.Controls.StackPanel spPPTMethod;
        internal System.Windows.Controls.RadioButton rdoPPTMethodRemocon;
        internal System.Windows.Controls.StackPanel spPPTEnv;
        internal System.Windows.Controls.Slider sliderPPTControlOpacity;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPPTControlOpaciy;
        internal System.Windows.Controls.CheckBox chkPPTMainWindowAutoMin;
        internal System.Windows.Controls.StackPanel stpPPTMainWindowOpacity;
        internal System.Windows.Controls.Slider sliderPPTModeMaintWindowOpacity;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPPTModeMaintWindowOpaciy;
        internal System.Windows.Controls.CheckBox chkAlwaysShowDesktopPTMode;
        internal System.Windows.Controls.CheckBox ckPtPageSave1;
        internal System.Windows.Controls.CheckBox ckPtPageSave6;
        internal System.Windows.Controls.StackPanel sp4LiteBasic;
        internal System.Windows.Controls.ComboBox cbPenKind2;
        internal System.Windows.Controls.CheckBox chkFirstPenColor22;
        internal System.Windows.Controls.Button btnPenColorOpt2;
        internal System.Windows.Controls.Button btnBoardColorOpt2;
        internal System.Windows.Controls.CheckBox ckBoardOptimizeStart2;
        internal System.Windows.Controls.TextBox txtDataDirectory2;
        internal System.Windows.Controls.Button btnDataDirectory2;
        internal System.Windows.Controls.ComboBox comboStartMonitor2;
        internal System.Windows.Controls.Button btnSetDefault;
        internal System.Windows.Shapes.Rectangle rectRectMultiSetting;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin1;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin2;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin3;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin4;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin5;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin6;
        internal System.Windows.Controls.TextBlock lblThick2_1;
        internal System.Windows.Controls.Grid grdVT1;
        internal System.Windows.Controls.TextBlock lblThick2_2;
        internal System.Windows.Controls.TextBlock lblThick2_3;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpinS;
        internal System.Windows.Controls.Grid grdVT2;
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpinV;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPointLineSize;
        internal System.Windows.Controls.Label lblNoticeLineUnit;
        internal System.Windows.Controls.Grid grdMultiSetting;
        internal System.Windows.Controls.Grid grdRegualEraser;
        internal Microsoft.Windows.Controls.ButtonSpinner btnEraserSize;
        internal System.Windows.Controls.Slider sliderRealEraserSize;
        internal Microsoft.Windows.Controls.ButtonSpinner spinRealEraserSize;
        internal System.Windows.Controls.CheckBox realTimeAfterFitToCurve;
        internal System.Windows.Controls.CheckBox realTimeFitToCurve;
        internal System.Windows.Controls.CheckBox pressurePenAfterFitToCurve;
        internal System.Windows.Controls.CheckBox chkUseTouchInterpolation;
        internal System.Windows.Controls.ComboBox cbPenKind;
        internal System.Windows.Controls.CheckBox chkFirstPenColor3;
        internal Microsoft.Windows.Controls.ButtonSpinner btnPenThickOpt;
        internal System.Windows.Controls.CheckBox chkFirstPenColor2;
        internal System.Windows.Controls.Button btnPenColorOpt;
        internal System.Windows.Controls.Button btnBoardColorOpt;
        internal System.Windows.Controls.CheckBox ckBoardOptimizeStart;
        internal System.Windows.Controls.TextBox txtOptimizeBackgroundImage;
        internal System.Windows.Controls.Button btnOptimizeBGImgSel;
        internal System.Windows.Controls.Button btnOrange;
        internal System.Windows.Controls.Button btnOrangeImg;
        internal System.Windows.Controls.Image imgOrange;
        internal System.Windows.Controls.Button btnYellow;
        internal System.Windows.Controls.Button btnYellowImg;
        internal System.Windows.Controls.Image imgYellow;
        internal System.Windows.Controls.Button btnGreen;
        internal System.Windows.Controls.Button btnGreenImg;
        internal System.Windows.Controls.Image imgGreen;
        internal System.Windows.Controls.Button btnBlue;
        internal System.Windows.Controls.Button btnBlueImg;
        internal System.Windows.Controls.Image imgBlue;
        internal System.Windows.Controls.Button btnCobaltBlue;
        internal System.Windows.Controls.Button btnCobaltBlueImg;
        internal System.Windows.Controls.Image imgCobaltBlue;
        internal System.Windows.Controls.Button btnPurple;
        internal System.Windows.Controls.Button btnPurpleImg;
        internal System.Windows.Controls.Image imgPurple;
        internal System.Windows.Controls.CheckBox chkScreenBoardMoveGet;
        internal System.Windows.Controls.Button btnScreenBoardStrokeMoveGet;
        internal System.Windows.Controls.TabItem PathSet;
        internal System.Windows.Controls.TextBox txtDataDirectory;
        internal System.Windows.Controls.Button btnDataDirectory;
        internal System.Windows.Controls.Label lblProgramSelect;
        internal System.Windows.Controls.Grid grdCtrlAltFGH;
        internal System.Windows.Controls.Grid grdPen2013LogoGroup;
        internal System.Windows.Controls.Label LblUserDefineLogo;
        internal System.Windows.Controls.Label LblUserDefineLogoSize;
        internal System.Windows.Controls.Image imgLogo;
        internal System.Windows.Controls.Grid GrdUserDefineLogo;
        internal System.Windows.Controls.CheckBox chkUserDefineLogoPng;
        internal System.Windows.Controls.ComboBox comboStartMonitor;
        internal System.Windows.Controls.TabItem TabItemGesture;
        internal System.Windows.Controls.RadioButton rdoBoardDataGestureMoveUnset;
        internal System.Windows.Controls.RadioButton rdoBoardDataGestureMoveSet;
        internal System.Windows.Controls.RadioButton rdoLastBoardDataSelect;
        internal System.Windows.Controls.RadioButton rdoLastBoardDataDrag;
        internal System.Windows.Controls.TabControl tabcGesture;
        internal System.Windows.Controls.TabItem tabitemGE1;
        internal System.Windows.Controls.Grid grdFilgerDistanceSet;
        internal System.Windows.Controls.RadioButton rdoInfinityBlackBoardDistanceSet;
        internal System.Windows.Controls.Grid grdInfinityDemension;
        internal System.Windows.Controls.Label label1;
        internal System.Windows.Controls.Label label2;
        internal Microsoft.Windows.Controls.ButtonSpinner spnEboardSizeInch;
        internal Microsoft.Windows.Controls.ButtonSpinner spnSizeCm;
        internal System.Windows.Controls.Label label3;
        internal System.Windows.Controls.Label label4;
        internal System.Windows.Controls.Label label5;
        internal System.Windows.Shapes.Rectangle recSimulWidth;
        internal System.Windows.Controls.RadioButton rdoInfinityBlackBoardDistanceUnset;
        internal System.Windows.Controls.TabItem tabitemGE2;
        internal System.Windows.Controls.Grid grdTimerSet;
        internal System.Windows.Controls.Label lblSetTimer;
        internal System.Windows.Controls.Label lblSetTimer2;
        internal System.Windows.Controls.Label lblWritingDataObjectified;
        internal System.Windows.Controls.Label lblWritingDataObjectified2;
        internal System.Windows.Controls.Label lblObjectInitialization;
        internal Microsoft.Windows.Controls.ButtonSpinner spnWriteingDataObjectify;
        internal Microsoft.Windows.Controls.ButtonSpinner spnWriteingObjectInitilize;
        internal System.Windows.Controls.Label labelsec1;
        internal System.Windows.Controls.Label labelsec2;
        internal System.Windows.Controls.RadioButton lblSelectedAreaSee;
        internal System.Windows.Controls.RadioButton lblSelectedAreaHide;
        internal System.Windows.Controls.CheckBox chkUsePalmEraser;
        internal System.Windows.Controls.Slider sldPalmEraser;
        internal Microsoft.Windows.Controls.ButtonSpinner spinPalmEraserPX;
        internal Microsoft.Windows.Controls.ButtonSpinner spinEMRResponseMiliSec;
        internal System.Windows.Controls.Slider sldEMrEraser;
        internal Microsoft.Windows.Controls.ButtonSpinner spinEMREraserDiaMM;
        internal System.Windows.Controls.TabItem TabItemFTP;
        internal System.Windows.Controls.Grid grdTabEmailFtp;
        internal System.Windows.Controls.TabControl tabMailFTPTransform;
        internal System.Windows.Controls.TabItem tiMailTransform;
        internal System.Windows.Controls.Grid grdTabEmailFtp1;
        internal System.Windows.Controls.Grid grdMailSendNormal;
        internal System.Windows.Controls.Label lblMailSender;
        internal System.Windows.Controls.Label lblMailPasswd;
        internal System.Windows.Controls.Label lblMailReceivers;
        internal System.Windows.Controls.Label lblMailLectype;
        internal System.Windows.Controls.Label lblMailTitle;
        internal System.Windows.Controls.Label lblMailContent;
        internal System.Windows.Controls.Button btnMailSend;
        internal System.Windows.Controls.TextBox txtMailFrom;
        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so this text is
        /// read and written in code. The same holds for the other PasswordBox fields.
        /// </summary>
        internal System.Windows.Controls.PasswordBox txtMailPasswd;
        internal System.Windows.Controls.TextBox txtMailTo;
        internal System.Windows.Controls.Label lblMaillingListCount;
        internal System.Windows.Controls.Button btnToMailes;
        internal System.Windows.Controls.CheckBox chkMailSaveTo;
        internal System.Windows.Controls.RadioButton rdoMailLecTypeJPG;
        internal System.Windows.Controls.RadioButton rdoMailLecTypePDF;
        internal System.Windows.Controls.RadioButton rdoMailLecTypeJPGall;
        internal System.Windows.Controls.RadioButton rdoMailLecTypeMovs;
        internal System.Windows.Controls.Grid grdMailMovFiles;
        internal System.Windows.Controls.TextBox txtMailMov_File1;
        internal System.Windows.Controls.Button btnMailMovUploadFileSearch1;
        internal System.Windows.Controls.TextBox txtMailMov_File2;
        internal System.Windows.Controls.Button btnMailMovUploadFileSearch2;
        internal System.Windows.Controls.TextBox txtMailSubject;
        internal System.Windows.Controls.TextBox txtMailBody;
        internal System.Windows.Controls.CheckBox chkMailSaveFrom;
        internal System.Windows.Controls.CheckBox chkMailSavePasswd;
        internal System.Windows.Controls.Grid grdMailSendBusy;
        internal System.Windows.Controls.Label lblMailSendingStatus;
        internal System.Windows.Controls.Button btnMailCancelTransmission;
        internal System.Windows.Controls.TabItem tiSMTPSetting;
        internal System.Windows.Controls.Grid grdSMTPHost;
        internal System.Windows.Controls.Label lblSMTPList;
        internal System.Windows.Controls.Button btnSMTPListDelete;
        internal System.Windows.Controls.ListBox lstSMTPs;
        internal System.Windows.Controls.Grid grdSMTPInputArea;
        internal System.Windows.Controls.Label lblSMTPEmailDomain;
        internal System.Windows.Controls.TextBox txtSMTPAtDomain;
        internal System.Windows.Controls.Label lblSMTPHost;
        internal System.Windows.Controls.Label lblSMTPport;
        internal System.Windows.Controls.Label lblSMTPSecure2;
        internal System.Windows.Controls.TextBox txtSMTPServer;
        internal System.Windows.Controls.TextBox txtSMTPPort;
        internal System.Windows.Controls.TextBox txtSMTPattachLimit;
        internal System.Windows.Controls.Label lblSMTPMB;
        internal System.Windows.Controls.Label lblSMTPSecure;
        internal System.Windows.Controls.CheckBox chkSMTPIsUseSSL;
        internal System.Windows.Controls.Button btnSMTPServerSave;
        internal System.Windows.Controls.TabItem tiFTPTransform;
        internal System.Windows.Controls.TextBox txtFTP_IP;
        internal System.Windows.Controls.TextBox txtFTP_Port;
        internal System.Windows.Controls.CheckBox chkFTPPassive;
        internal System.Windows.Controls.TextBox txtFTP_ID;
        internal System.Windows.Controls.CheckBox chkFTP_SaveID;
        internal System.Windows.Controls.PasswordBox txtFTP_PW;
        internal System.Windows.Controls.CheckBox chkFTP_SavePW;
        internal System.Windows.Controls.TextBox txtFTP_File;
        internal System.Windows.Controls.Button btnFtpUploadFileSearch;
        internal System.Windows.Controls.ProgressBar pgsFTP;
        internal System.Windows.Controls.Label lblFtpMessage;
        internal System.Windows.Controls.Label lblFtpCancel;
        internal System.Windows.Controls.Button btnFTP_Upload;
        internal System.Windows.Controls.Button btnFTP_UploadCancel;
        internal System.Windows.Controls.TabItem SolidOtherNoteTabItem;
        internal System.Windows.Controls.Label lblSolidOtherNoteID;
        internal System.Windows.Controls.Label lblSolidOtherNotePasswd;
        internal System.Windows.Controls.Button btnSolidOtherNoteLogin;
        internal System.Windows.Controls.TextBox txtSolidOtherNoteID;
        internal System.Windows.Controls.PasswordBox txtSolidOtherNotePasswd;
        internal System.Windows.Controls.CheckBox chkSolidOtherNoteSaveID;
        internal System.Windows.Controls.CheckBox chkSolidOtherNoteSavePasswd;
        internal System.Windows.Controls.Grid grdSolidOtherNoteGroup2;
        internal System.Windows.Controls.RadioButton rdoSolidOtherNoteLecTypeJPG;
        internal System.Windows.Controls.RadioButton rdoSolidOtherNoteLecTypePDF;
        internal System.Windows.Controls.RadioButton rdoSolidOtherNoteLecTypeJPGall;
        internal System.Windows.Controls.RadioButton rdoSolidOtherNoteLecTypeMovs;
        internal System.Windows.Controls.Grid grdSolidOtherNoteMovFiles;
        internal System.Windows.Controls.TextBox txtSolidOtherNoteMov_File1;
        internal System.Windows.Controls.Button btnSolidOtherNoteMovUploadFileSearch1;
        internal System.Windows.Controls.ComboBox cboSolidOtherNoteSubject;
        internal System.Windows.Controls.TextBox txtSolidOtherNoteBody;
        internal System.Windows.Controls.Label lblSolidOtherNoteLectype;
        internal System.Windows.Controls.Label lblSolidOtherNoteTitle;
        internal System.Windows.Controls.Label lblSolidOtherNoteContent;
        internal System.Windows.Controls.Button btnSolidOtherNoteSend;
        internal System.Windows.Controls.Label lblGoToSolidOtherNote;
        internal System.Windows.Controls.TabItem ZenithTabItem;
        internal System.Windows.Controls.Label lblEdmsID;
        internal System.Windows.Controls.Label lblEdmsPasswd;
        internal System.Windows.Controls.Button btnEdmsLogin;
        internal System.Windows.Controls.TextBox txtEdmsID;
        internal System.Windows.Controls.PasswordBox txtEdmsPasswd;
        internal System.Windows.Controls.CheckBox chkEdmsSaveID;
        internal System.Windows.Controls.CheckBox chkEdmsSavePasswd;
        internal System.Windows.Controls.Grid grdEdmsGroup2;
        internal System.Windows.Controls.RadioButton rdoEdmsLecTypeJPG;
        internal System.Windows.Controls.RadioButton rdoEdmsLecTypePDF;
        internal System.Windows.Controls.RadioButton rdoEdmsLecTypeJPGall;
        internal System.Windows.Controls.RadioButton rdoEdmsLecTypeMovs;
        internal System.Windows.Controls.Grid grdEdmsMovFiles;
        internal System.Windows.Controls.TextBox txtEdmsMov_File1;
        internal System.Windows.Controls.Button btnEdmsMovUploadFileSearch1;
        internal System.Windows.Controls.ComboBox cboEdmsSubject;
        internal System.Windows.Controls.TextBox txtEdmsBody;
        internal System.Windows.Controls.Label lblEdmsLectype;
        internal System.Windows.Controls.Label lblEdmsTitle;
        internal System.Windows.Controls.Label lblEdmsContent;
        internal System.Windows.Controls.Button btnEdmsSend;
        internal System.Windows.Controls.Label lblGoToEdms;
        internal System.Windows.Controls.TabItem TabItemAuth;
        internal System.Windows.Controls.Label lblInfoserialTop;
        internal System.Windows.Controls.TextBox txtAuthSerial;
        internal System.Windows.Controls.Button btnGetCode;
        internal System.Windows.Controls.TextBlock txtMashinLabel;
        internal System.Windows.Controls.TextBox txtMachineGuid;
        internal System.Windows.Controls.Label labelInfo;
        internal System.Windows.Controls.Label labelCode;
        internal System.Windows.Controls.TextBox txtAuthCode;
        internal System.Windows.Controls.Button btnSetCode;
        internal System.Windows.Controls.Button btnWebBrowser;
        internal System.Windows.Controls.TextBlock txtAuthResult;
        internal System.Windows.Controls.Image image1;
        internal System.Windows.Controls.Label lblVersion;
        internal System.Windows.Controls.Button btnShowFrameworkInfo;
        /// <summary>
        /// SelectedDate is a DateTime? and stays null until a date is picked, so a range with
        /// either end unset has to be handled before the dates are used.
        /// </summary>
        internal System.Windows.Controls.DatePicker dtFrom;
        internal System.Windows.Controls.DatePicker dtTo;
        internal System.Windows.Controls.Button btnClear;
        internal System.Windows.Controls.RadioButton rdoOT_xml;
        internal System.Windows.Controls.RadioButton rdoOT_html;
        internal System.Windows.Controls.ComboBox cboSearchType;
        internal System.Windows.Controls.Button btnPGMUseReport;
        internal System.Windows.Controls.TabItem TabItemUpdate;
        internal System.Windows.Controls.Label label6;
        internal System.Windows.Controls.RadioButton rdoUpdateManAuto1;
        internal System.Windows.Controls.RadioButton rdoUpdateManAuto2;
        internal System.Windows.Controls.ComboBox cboAuto;
        internal System.Windows.Controls.Label label61;
        internal System.Windows.Controls.Label LatestUpdateDate;
        internal System.Windows.Controls.Label UpdateReserveDate;
        internal System.Windows.Controls.Label DateOfUpdated;
        internal System.Windows.Controls.Label DateOfWillbeUpdated;
        internal System.Windows.Controls.Button btnUpdateCheck;
        internal System.Windows.Controls.Label lblCurVer;
        internal System.Windows.Controls.Label lblLatestVer;
        internal System.Windows.Controls.Label lblCurVerValue;
        internal System.Windows.Controls.Label lblLatestVerValue;
        internal System.Windows.Controls.Label lblUpdateCheckOk;
        internal System.Windows.Controls.Label lblUpdateCheckNeeded;
        internal System.Windows.Controls.Label lblUpdateConnecting;
        internal System.Windows.Controls.Label lblUpdateConnectFail;
        internal System.Windows.Controls.Label label611;
        internal System.Windows.Controls.CheckBox chkUpdateRun;
        internal System.Windows.Controls.Button btnOK;
        internal System.Windows.Controls.Button btnCancel;
        internal System.Windows.Controls.Button btnHelp;
        #endregion

        #region dllimport
        /// <summary>
        /// With no CharSet given, DllImport defaults to CharSet.Ansi and the runtime binds the ANSI
        /// entry ShellExecuteA, so every string argument is converted to the system code page. A
        /// return value of 32 or less means the call failed; anything above 32 means it succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowcmd);
        #endregion
    }
}
