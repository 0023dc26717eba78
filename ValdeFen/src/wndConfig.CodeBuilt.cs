/*
 * Builds the configuration window's user interface in code. Each control is a field created by its
 * own initializer, and InitializeComponent then assembles the top of the visual tree and attaches
 * event handlers. The root chain is Window.Content, then dockFlow, then LayoutRoot. LayoutRoot
 * holds the background, the title text, the left ListBox menu, the right TabControl and the OK,
 * Cancel and Help buttons. Window events (Loaded, Closing, Closed) and user input on the controls
 * lead into handler methods of this class. The internal fields give that code direct access to
 * each control. Field initializers run before any constructor body, so InitializeComponent can
 * rely on every field being non-null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using PenTouchPen;
using Pdf;
using Word = Microsoft.Office.Interop.Word;
using ToolsLib;

namespace ValdeFen
{
    /// <summary>
    /// Config.xaml の相互作用ロジック
    /// </summary>
    public partial class wndConfig : Window
    {
        /// <summary>
        /// Root element of the window. InitializeComponent assigns it to Content and puts
        /// LayoutRoot inside it as its only child, and a DockPanel's default last-child fill makes
        /// LayoutRoot take the whole client area.
        /// </summary>
        internal DockPanel dockFlow = new DockPanel();
        /// <summary>
        /// Grid that holds every top-level piece of the window. No ZIndex is set on these children
        /// here, so their stacking follows the order in which InitializeComponent adds them: later
        /// children are drawn above earlier ones where they overlap.
        /// </summary>
        internal Grid LayoutRoot = new Grid();
        /// <summary>
        /// Added first to LayoutRoot, so it sits beneath every other child, for example beneath
        /// menuTitle and the OK, Cancel and Help buttons.
        /// </summary>
        internal Rectangle rectBG = new Rectangle();
        /// <summary>
        /// Both shadow TextBlocks are added before menuTitle, so the title text paints on top of
        /// them. Swapping that order would let a shadow cover the title.
        /// </summary>
        internal TextBlock menuTitle_shadow = new TextBlock();
        internal TextBlock menuTitle_shadow2 = new TextBlock();
        internal TextBlock menuTitle = new TextBlock();
        internal Rectangle rectCongif = new Rectangle();
        internal Label lblConfig = new Label();
        /// <summary>
        /// Left navigation list. InitializeComponent fills it with the six ListBoxItem fields
        /// below, and its SelectionChanged goes to leftMenu_SelectionChanged.
        /// </summary>
        internal ListBox leftMenu = new ListBox();
        /// <summary>
        /// The order of the Add calls fixes each item's SelectedIndex in leftMenu: lbiOptimizePen
        /// is 0, lbiPathSetting 1, ListItemGesture 2, ListItemFTP 3, ListItemAuth 4 and itmUpdate
        /// 5. Reordering those calls changes every index a handler might compare against.
        /// </summary>
        internal ListBoxItem lbiOptimizePen = new ListBoxItem();
        internal ListBoxItem lbiPathSetting = new ListBoxItem();
        internal ListBoxItem ListItemGesture = new ListBoxItem();
        internal ListBoxItem ListItemFTP = new ListBoxItem();
        internal ListBoxItem ListItemAuth = new ListBoxItem();
        internal ListBoxItem itmUpdate = new ListBoxItem();
        /// <summary>
        /// Right-hand TabControl, added to LayoutRoot right after leftMenu, so where the two
        /// overlap the tabs paint above the list.
        /// </summary>
        internal TabControl rightMenu = new TabControl();
        internal StackPanel stpBasic1 = new StackPanel();
        /// <summary>
        /// Selection changes go to cbLanguage_SelectionChanged, while btnLanguage has a separate
        /// Click handler, so choosing a language and pressing that button are two distinct events.
        /// </summary>
        internal ComboBox cbLanguage = new ComboBox();
        internal StackPanel stpComPort = new StackPanel();
        /// <summary>
        /// The serial port name and baud rate pickers each have their own SelectionChanged handler,
        /// so changing one does not raise the other's event.
        /// </summary>
        internal ComboBox cbComNameList = new ComboBox();
        internal StackPanel ComBaudRate = new StackPanel();
        internal ComboBox cbComBausRateList = new ComboBox();
        internal Label ComPortError = new Label();
        internal StackPanel stpBasic2 = new StackPanel();
        internal CheckBox ckWndStarted = new CheckBox();
        internal CheckBox ckPowerOfficeMangerAutoStart = new CheckBox();
        internal Label lblMHName = new Label();
        internal Label lblAuthStart = new Label();
        internal CheckBox ckRunAsAdmin = new CheckBox();
        internal CheckBox ckUsingTray = new CheckBox();
        internal CheckBox ckUsingAlwaysTray = new CheckBox();
        internal CheckBox ckTopMost = new CheckBox();
        internal Grid grdToolbarWingSetting = new Grid();
        internal CheckBox chkIsMainMenuAutoHide = new CheckBox();
        internal CheckBox chkIsMainMenuAutoHideA03 = new CheckBox();
        internal CheckBox ckTooltip = new CheckBox();
        internal CheckBox ckPaletteFloat = new CheckBox();
        internal CheckBox ckHColorMemoryUse = new CheckBox();
        internal CheckBox ckBackgroundImageEffect = new CheckBox();
        /// <summary>
        /// Slider and spinner pair for the grayscale level. The slider reports through ValueChanged
        /// and the spinner through Spin, each to its own handler. The ButtonSpinner holds no
        /// numeric value of its own and only signals up or down steps.
        /// </summary>
        internal Slider sliderGrayscaleLevel = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner spinGrayscaleLevel = new Microsoft.Windows.Controls.ButtonSpinner();
        internal CheckBox ckAllowNScreenProcess = new CheckBox();
        internal CheckBox ckUsingSoftkey = new CheckBox();
        internal CheckBox ckFlickModeAutoDisable = new CheckBox();
        internal CheckBox ckUseMultiWebCam = new CheckBox();
        internal CheckBox ckUseScreenFitControl = new CheckBox();
        internal CheckBox ckUseTwoFingerGesture = new CheckBox();
        internal CheckBox ckUseCaptureTypeWindows8 = new CheckBox();
        internal CheckBox ckUseRecTimeDisplay = new CheckBox();
        /// <summary>
        /// Its Spin event goes to spinEMRResponseMiliSec_Spin, the same handler
        /// spinEMRResponseMiliSec uses. An edit to that method therefore changes how both spinners
        /// behave, and the handler can tell them apart only by sender.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner spinMouseResponseMiliSec = new Microsoft.Windows.Controls.ButtonSpinner();
        internal RadioButton rdoPenTip1 = new RadioButton();
        internal RadioButton rdoPenTip2 = new RadioButton();
        internal RadioButton rdoPenTip3 = new RadioButton();
        internal RadioButton rdoPenTip4 = new RadioButton();
        internal RadioButton rdoPenTip5 = new RadioButton();
        internal StackPanel stpBasic3 = new StackPanel();
        internal CheckBox ckCursorNotUse2 = new CheckBox();
        internal Microsoft.Windows.Controls.ButtonSpinner spinPointerCursorSize = new Microsoft.Windows.Controls.ButtonSpinner();
        /// <summary>
        /// sliderPointerCursorSize and sliderCursorOpacity both raise
        /// sliderPointerCursorSize_ValueChanged. Their spinners, spinPointerCursorSize and
        /// spinCursorOpacity, each have a handler of their own.
        /// </summary>
        internal Slider sliderPointerCursorSize = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner spinCursorOpacity = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Slider sliderCursorOpacity = new Slider();
        /// <summary>
        /// Its SelectionChanged handler is cbPointerType_SelectionChanged, so search for that name
        /// rather than the field name.
        /// </summary>
        internal ComboBox cbCursorTypeDirect = new ComboBox();
        internal StackPanel stpDynamicColor = new StackPanel();
        /// <summary>
        /// Wired to Click rather than Checked or Unchecked, so chkDynamicColorMode_Click runs on
        /// user clicks but not when IsChecked is set from code.
        /// </summary>
        internal CheckBox chkDynamicColorMode = new CheckBox();
        internal StackPanel stpDynamicColors = new StackPanel();
        internal Button btnDynamicColor1 = new Button();
        /// <summary>
        /// Each of the five pickers has its own SelectedColorChanged handler,
        /// ColorPicker1_SelectedColorChanged through ColorPicker5_SelectedColorChanged. All five
        /// send MouseRightButtonUp to ColorPicker1_MouseRightButtonUp, which receives the clicked
        /// picker as sender.
        /// </summary>
        internal MyCtrlLib.ColorPickerCtrl ColorPicker1 = new MyCtrlLib.ColorPickerCtrl();
        internal Button btnDynamicColor2 = new Button();
        internal MyCtrlLib.ColorPickerCtrl ColorPicker2 = new MyCtrlLib.ColorPickerCtrl();
        internal Button btnDynamicColor3 = new Button();
        internal MyCtrlLib.ColorPickerCtrl ColorPicker3 = new MyCtrlLib.ColorPickerCtrl();
        internal Button btnDynamicColor4 = new Button();
        internal MyCtrlLib.ColorPickerCtrl ColorPicker4 = new MyCtrlLib.ColorPickerCtrl();
        internal Button btnDynamicColor5 = new Button();
        internal MyCtrlLib.ColorPickerCtrl ColorPicker5 = new MyCtrlLib.ColorPickerCtrl();
        internal Label ckleftToRightMainMenu = new Label();
        internal ComboBox comboBox1 = new ComboBox();
        internal ComboBox comboBox_Lite = new ComboBox();
        internal ComboBox comboBox_LiteA03 = new ComboBox();
        internal Label ckWebCam = new Label();
        internal ComboBox cboWebCamResolution = new ComboBox();
        internal StackPanel stpRecParams = new StackPanel();
        internal Label ckRecParams = new Label();
        /// <summary>
        /// A TextBlock has no Click event, so input on it is taken through MouseDown. That event
        /// fires on the press of any mouse button, not only the left one.
        /// </summary>
        internal TextBlock lblRecParams = new TextBlock();
        internal TextBox txtRecParams = new TextBox();
        internal Label lblPaletteClass = new Label();
        internal StackPanel stpMenuSizeRatio2016 = new StackPanel();
        internal Slider sliderPaltSize2016 = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2016 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal StackPanel stpMenuSizeRatio2018 = new StackPanel();
        internal Slider sliderPaltSize2018 = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2018 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label lblA03SoftkeySize = new Label();
        internal StackPanel stpMenuSizeRatio2018Sft = new StackPanel();
        internal Slider sliderPaltSize2018Sft = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize2018Sft = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label lblPaletteAce = new Label();
        internal StackPanel stpMenuSizeRatio = new StackPanel();
        internal Slider sliderPaltSize = new Slider();
        /// <summary>
        /// btnPaltSize and btnPaltSize_Lite both raise btnPaltSize_Spin, so that handler serves
        /// both spinners. btnPaltSize2016, btnPaltSize2018 and btnPaltSize2018Sft each have their
        /// own handler.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize = new Microsoft.Windows.Controls.ButtonSpinner();
        internal StackPanel stpMenuSizeRatio_Lite = new StackPanel();
        internal Slider sliderPaltSize_Lite = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPaltSize_Lite = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Button btnLanguage = new Button();
        /// <summary>
        /// Each screen-navigation slider and spinner pair (sliderScreenNavi with btnScreenNavi,
        /// sliderScreenNaviArea with btnScreenNaviArea) is wired on both sides, with one
        /// ValueChanged or Spin handler per control.
        /// </summary>
        internal Slider sliderScreenNavi = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnScreenNavi = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Slider sliderScreenNaviArea = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnScreenNaviArea = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label lblPro = new Label();
        internal StackPanel spPPTMethod = new StackPanel();
        /// <summary>
        /// Handled through Click, not Checked. rdoPPTMethodRemocon_Click therefore runs every time
        /// the user clicks, even if the button was already checked, and does not run when IsChecked
        /// is set from code.
        /// </summary>
        internal RadioButton rdoPPTMethodRemocon = new RadioButton();
        internal StackPanel spPPTEnv = new StackPanel();
        internal Slider sliderPPTControlOpacity = new Slider();
        /// <summary>
        /// btnPPTControlOpaciy is wired to btnPPTControlOpacity_Spin and
        /// btnPPTModeMaintWindowOpaciy to btnPPTModeMaintWindowOpacity_Spin, so the handler names
        /// are spelled differently from the fields.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner btnPPTControlOpaciy = new Microsoft.Windows.Controls.ButtonSpinner();
        internal CheckBox chkPPTMainWindowAutoMin = new CheckBox();
        internal StackPanel stpPPTMainWindowOpacity = new StackPanel();
        internal Slider sliderPPTModeMaintWindowOpacity = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPPTModeMaintWindowOpaciy = new Microsoft.Windows.Controls.ButtonSpinner();
        internal CheckBox chkAlwaysShowDesktopPTMode = new CheckBox();
        internal CheckBox ckPtPageSave1 = new CheckBox();
        internal CheckBox ckPtPageSave6 = new CheckBox();
        /// <summary>
        /// Controls in this group mirror ones elsewhere in the window. btnPenColorOpt2,
        /// btnBoardColorOpt2 and btnDataDirectory2 share the Click handlers of btnPenColorOpt,
        /// btnBoardColorOpt and btnDataDirectory. cbPenKind2 has a SelectionChanged handler
        /// separate from cbPenKind's.
        /// </summary>
        internal StackPanel sp4LiteBasic = new StackPanel();
        internal ComboBox cbPenKind2 = new ComboBox();
        internal CheckBox chkFirstPenColor22 = new CheckBox();
        internal Button btnPenColorOpt2 = new Button();
        internal Button btnBoardColorOpt2 = new Button();
        internal CheckBox ckBoardOptimizeStart2 = new CheckBox();
        internal TextBox txtDataDirectory2 = new TextBox();
        internal Button btnDataDirectory2 = new Button();
        internal ComboBox comboStartMonitor2 = new ComboBox();
        internal Button btnSetDefault = new Button();
        internal Rectangle rectRectMultiSetting = new Rectangle();
        /// <summary>
        /// Six spinners, each with its own Spin handler, btnSpin1_Spin through btnSpin6_Spin.
        /// btnSpinS, btnSpinV and btnPointLineSize follow the same one-handler-per-control pattern.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin1 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin2 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin3 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin4 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin5 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpin6 = new Microsoft.Windows.Controls.ButtonSpinner();
        internal TextBlock lblThick2_1 = new TextBlock();
        internal Grid grdVT1 = new Grid();
        internal TextBlock lblThick2_2 = new TextBlock();
        internal TextBlock lblThick2_3 = new TextBlock();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpinS = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Grid grdVT2 = new Grid();
        internal Microsoft.Windows.Controls.ButtonSpinner btnSpinV = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPointLineSize = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label lblNoticeLineUnit = new Label();
        internal Grid grdMultiSetting = new Grid();
        internal Grid grdRegualEraser = new Grid();
        /// <summary>
        /// Eraser sizes come from two spinners with separate handlers, btnEraserSize_Spin and
        /// spinRealEraserSize_Spin.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner btnEraserSize = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Slider sliderRealEraserSize = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner spinRealEraserSize = new Microsoft.Windows.Controls.ButtonSpinner();
        internal CheckBox realTimeAfterFitToCurve = new CheckBox();
        internal CheckBox realTimeFitToCurve = new CheckBox();
        internal CheckBox pressurePenAfterFitToCurve = new CheckBox();
        internal CheckBox chkUseTouchInterpolation = new CheckBox();
        internal ComboBox cbPenKind = new ComboBox();
        internal CheckBox chkFirstPenColor3 = new CheckBox();
        internal Microsoft.Windows.Controls.ButtonSpinner btnPenThickOpt = new Microsoft.Windows.Controls.ButtonSpinner();
        internal CheckBox chkFirstPenColor2 = new CheckBox();
        internal Button btnPenColorOpt = new Button();
        internal Button btnBoardColorOpt = new Button();
        internal CheckBox ckBoardOptimizeStart = new CheckBox();
        internal TextBox txtOptimizeBackgroundImage = new TextBox();
        internal Button btnOptimizeBGImgSel = new Button();
        /// <summary>
        /// Each of the six colors has a plain button and an image button with separate Click
        /// handlers, for example btnOrange_Click and btnOrangeImg_Click, plus an Image field of the
        /// same color name.
        /// </summary>
        internal Button btnOrange = new Button();
        internal Button btnOrangeImg = new Button();
        internal Image imgOrange = new Image();
        internal Button btnYellow = new Button();
        internal Button btnYellowImg = new Button();
        internal Image imgYellow = new Image();
        internal Button btnGreen = new Button();
        internal Button btnGreenImg = new Button();
        internal Image imgGreen = new Image();
        internal Button btnBlue = new Button();
        internal Button btnBlueImg = new Button();
        internal Image imgBlue = new Image();
        internal Button btnCobaltBlue = new Button();
        internal Button btnCobaltBlueImg = new Button();
        internal Image imgCobaltBlue = new Image();
        internal Button btnPurple = new Button();
        internal Button btnPurpleImg = new Button();
        internal Image imgPurple = new Image();
        internal CheckBox chkScreenBoardMoveGet = new CheckBox();
        internal Button btnScreenBoardStrokeMoveGet = new Button();
        internal TabItem PathSet = new TabItem();
        internal TextBox txtDataDirectory = new TextBox();
        internal Button btnDataDirectory = new Button();
        internal Label lblProgramSelect = new Label();
        internal Grid grdCtrlAltFGH = new Grid();
        internal Grid grdPen2013LogoGroup = new Grid();
        internal Label LblUserDefineLogo = new Label();
        internal Label LblUserDefineLogoSize = new Label();
        internal Image imgLogo = new Image();
        internal Grid GrdUserDefineLogo = new Grid();
        internal CheckBox chkUserDefineLogoPng = new CheckBox();
        internal ComboBox comboStartMonitor = new ComboBox();
        internal TabItem TabItemGesture = new TabItem();
        internal RadioButton rdoBoardDataGestureMoveUnset = new RadioButton();
        internal RadioButton rdoBoardDataGestureMoveSet = new RadioButton();
        /// <summary>
        /// These two radios report only Checked. A RadioButton raises Checked when it becomes
        /// checked, so moving away from one option is signalled only by the other option's handler.
        /// </summary>
        internal RadioButton rdoLastBoardDataSelect = new RadioButton();
        internal RadioButton rdoLastBoardDataDrag = new RadioButton();
        internal TabControl tabcGesture = new TabControl();
        internal TabItem tabitemGE1 = new TabItem();
        internal Grid grdFilgerDistanceSet = new Grid();
        internal RadioButton rdoInfinityBlackBoardDistanceSet = new RadioButton();
        internal Grid grdInfinityDemension = new Grid();
        internal Label label1 = new Label();
        internal Label label2 = new Label();
        /// <summary>
        /// The inch and centimetre spinners have separate handlers, spnEboardSizeInch_Spin and
        /// spnSizeCm_Spin, so a step on one does not by itself raise the other's handler.
        /// </summary>
        internal Microsoft.Windows.Controls.ButtonSpinner spnEboardSizeInch = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner spnSizeCm = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label label3 = new Label();
        internal Label label4 = new Label();
        internal Label label5 = new Label();
        internal Rectangle recSimulWidth = new Rectangle();
        internal RadioButton rdoInfinityBlackBoardDistanceUnset = new RadioButton();
        internal TabItem tabitemGE2 = new TabItem();
        internal Grid grdTimerSet = new Grid();
        internal Label lblSetTimer = new Label();
        internal Label lblSetTimer2 = new Label();
        internal Label lblWritingDataObjectified = new Label();
        internal Label lblWritingDataObjectified2 = new Label();
        internal Label lblObjectInitialization = new Label();
        internal Microsoft.Windows.Controls.ButtonSpinner spnWriteingDataObjectify = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner spnWriteingObjectInitilize = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Label labelsec1 = new Label();
        internal Label labelsec2 = new Label();
        internal RadioButton lblSelectedAreaSee = new RadioButton();
        internal RadioButton lblSelectedAreaHide = new RadioButton();
        internal CheckBox chkUsePalmEraser = new CheckBox();
        internal Slider sldPalmEraser = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner spinPalmEraserPX = new Microsoft.Windows.Controls.ButtonSpinner();
        internal Microsoft.Windows.Controls.ButtonSpinner spinEMRResponseMiliSec = new Microsoft.Windows.Controls.ButtonSpinner();
        /// <summary>
        /// sldEMrEraser reports through ValueChanged and spinEMREraserDiaMM through
        /// spinEMREraserMM_Spin, giving two separate routes into the EMR eraser value.
        /// </summary>
        internal Slider sldEMrEraser = new Slider();
        internal Microsoft.Windows.Controls.ButtonSpinner spinEMREraserDiaMM = new Microsoft.Windows.Controls.ButtonSpinner();
        internal TabItem TabItemFTP = new TabItem();
        internal Grid grdTabEmailFtp = new Grid();
        internal TabControl tabMailFTPTransform = new TabControl();
        internal TabItem tiMailTransform = new TabItem();
        internal Grid grdTabEmailFtp1 = new Grid();
        internal Grid grdMailSendNormal = new Grid();
        internal Label lblMailSender = new Label();
        internal Label lblMailPasswd = new Label();
        internal Label lblMailReceivers = new Label();
        internal Label lblMailLectype = new Label();
        internal Label lblMailTitle = new Label();
        internal Label lblMailContent = new Label();
        internal Button btnMailSend = new Button();
        /// <summary>
        /// txtMailTo carries three handlers: TextChanged on every edit, GotFocus when keyboard
        /// focus enters and LostFocus when it leaves. The focus pair is raised even when the text
        /// did not change.
        /// </summary>
        internal TextBox txtMailFrom = new TextBox();
        /// <summary>
        /// A PasswordBox keeps its text in Password rather than Text, and that property cannot be
        /// data-bound, so code must read it from this field directly.
        /// </summary>
        internal PasswordBox txtMailPasswd = new PasswordBox();
        internal TextBox txtMailTo = new TextBox();
        internal Label lblMaillingListCount = new Label();
        internal Button btnToMailes = new Button();
        /// <summary>
        /// chkMailSaveTo, chkMailSaveFrom and chkMailSavePasswd have only Unchecked handlers, so
        /// checking any of them raises nothing wired here.
        /// </summary>
        internal CheckBox chkMailSaveTo = new CheckBox();
        /// <summary>
        /// The four attachment-type radios map to three handlers: rdoMailLecTypeJPG_Checked;
        /// rdoMailLecTypePDF_Checked, shared by rdoMailLecTypePDF and rdoMailLecTypeJPGall; and
        /// rdoMailLecTypeMovs_Checked.
        /// </summary>
        internal RadioButton rdoMailLecTypeJPG = new RadioButton();
        internal RadioButton rdoMailLecTypePDF = new RadioButton();
        internal RadioButton rdoMailLecTypeJPGall = new RadioButton();
        internal RadioButton rdoMailLecTypeMovs = new RadioButton();
        internal Grid grdMailMovFiles = new Grid();
        internal TextBox txtMailMov_File1 = new TextBox();
        internal Button btnMailMovUploadFileSearch1 = new Button();
        internal TextBox txtMailMov_File2 = new TextBox();
        internal Button btnMailMovUploadFileSearch2 = new Button();
        internal TextBox txtMailSubject = new TextBox();
        internal TextBox txtMailBody = new TextBox();
        internal CheckBox chkMailSaveFrom = new CheckBox();
        internal CheckBox chkMailSavePasswd = new CheckBox();
        internal Grid grdMailSendBusy = new Grid();
        internal Label lblMailSendingStatus = new Label();
        internal Button btnMailCancelTransmission = new Button();
        internal TabItem tiSMTPSetting = new TabItem();
        internal Grid grdSMTPHost = new Grid();
        internal Label lblSMTPList = new Label();
        internal Button btnSMTPListDelete = new Button();
        /// <summary>
        /// Selecting an entry raises lstSMTPs_SelectionChanged, while btnSMTPListDelete and
        /// btnSMTPServerSave each have their own Click handler.
        /// </summary>
        internal ListBox lstSMTPs = new ListBox();
        internal Grid grdSMTPInputArea = new Grid();
        internal Label lblSMTPEmailDomain = new Label();
        internal TextBox txtSMTPAtDomain = new TextBox();
        internal Label lblSMTPHost = new Label();
        internal Label lblSMTPport = new Label();
        internal Label lblSMTPSecure2 = new Label();
        internal TextBox txtSMTPServer = new TextBox();
        /// <summary>
        /// The port and attachment limit are plain TextBoxes. Whatever is typed, including empty or
        /// non-numeric text, reaches the code as a string.
        /// </summary>
        internal TextBox txtSMTPPort = new TextBox();
        internal TextBox txtSMTPattachLimit = new TextBox();
        internal Label lblSMTPMB = new Label();
        internal Label lblSMTPSecure = new Label();
        internal CheckBox chkSMTPIsUseSSL = new CheckBox();
        internal Button btnSMTPServerSave = new Button();
        internal TabItem tiFTPTransform = new TabItem();
        internal TextBox txtFTP_IP = new TextBox();
        internal TextBox txtFTP_Port = new TextBox();
        internal CheckBox chkFTPPassive = new CheckBox();
        internal TextBox txtFTP_ID = new TextBox();
        /// <summary>
        /// Like the mail checkboxes, chkFTP_SaveID and chkFTP_SavePW have only Unchecked handlers.
        /// </summary>
        internal CheckBox chkFTP_SaveID = new CheckBox();
        internal PasswordBox txtFTP_PW = new PasswordBox();
        internal CheckBox chkFTP_SavePW = new CheckBox();
        internal TextBox txtFTP_File = new TextBox();
        internal Button btnFtpUploadFileSearch = new Button();
        internal ProgressBar pgsFTP = new ProgressBar();
        internal Label lblFtpMessage = new Label();
        internal Label lblFtpCancel = new Label();
        /// <summary>
        /// Click goes to btnUpload_Click, a handler not named after this field. btnFTP_UploadCancel
        /// uses btnFTP_UploadCancel_Click.
        /// </summary>
        internal Button btnFTP_Upload = new Button();
        internal Button btnFTP_UploadCancel = new Button();
        internal TabItem SolidOtherNoteTabItem = new TabItem();
        internal Label lblSolidOtherNoteID = new Label();
        internal Label lblSolidOtherNotePasswd = new Label();
        internal Button btnSolidOtherNoteLogin = new Button();
        internal TextBox txtSolidOtherNoteID = new TextBox();
        internal PasswordBox txtSolidOtherNotePasswd = new PasswordBox();
        internal CheckBox chkSolidOtherNoteSaveID = new CheckBox();
        internal CheckBox chkSolidOtherNoteSavePasswd = new CheckBox();
        internal Grid grdSolidOtherNoteGroup2 = new Grid();
        /// <summary>
        /// Three of the four type radios (JPG, PDF and JPGall) share
        /// rdoSolidOtherNoteLecTypePDF_Checked, and only rdoSolidOtherNoteLecTypeMovs has its own
        /// handler. The Edms group follows the same split with rdoEdmsLecTypePDF_Checked and
        /// rdoEdmsLecTypeMovs_Checked.
        /// </summary>
        internal RadioButton rdoSolidOtherNoteLecTypeJPG = new RadioButton();
        internal RadioButton rdoSolidOtherNoteLecTypePDF = new RadioButton();
        internal RadioButton rdoSolidOtherNoteLecTypeJPGall = new RadioButton();
        internal RadioButton rdoSolidOtherNoteLecTypeMovs = new RadioButton();
        internal Grid grdSolidOtherNoteMovFiles = new Grid();
        internal TextBox txtSolidOtherNoteMov_File1 = new TextBox();
        internal Button btnSolidOtherNoteMovUploadFileSearch1 = new Button();
        internal ComboBox cboSolidOtherNoteSubject = new ComboBox();
        internal TextBox txtSolidOtherNoteBody = new TextBox();
        internal Label lblSolidOtherNoteLectype = new Label();
        internal Label lblSolidOtherNoteTitle = new Label();
        internal Label lblSolidOtherNoteContent = new Label();
        internal Button btnSolidOtherNoteSend = new Button();
        /// <summary>
        /// A Label has no Click event, so it is wired through MouseLeftButtonDown, which fires on
        /// the press rather than on release. lblGoToEdms is wired the same way.
        /// </summary>
        internal Label lblGoToSolidOtherNote = new Label();
        internal TabItem ZenithTabItem = new TabItem();
        internal Label lblEdmsID = new Label();
        internal Label lblEdmsPasswd = new Label();
        internal Button btnEdmsLogin = new Button();
        internal TextBox txtEdmsID = new TextBox();
        internal PasswordBox txtEdmsPasswd = new PasswordBox();
        /// <summary>
        /// The Edms save-ID and save-password checkboxes reuse chkSolidOtherNoteSaveID_Unchecked
        /// and chkSolidOtherNoteSavePasswd_Unchecked, so those handlers receive checkboxes from
        /// both tabs as sender.
        /// </summary>
        internal CheckBox chkEdmsSaveID = new CheckBox();
        internal CheckBox chkEdmsSavePasswd = new CheckBox();
        internal Grid grdEdmsGroup2 = new Grid();
        internal RadioButton rdoEdmsLecTypeJPG = new RadioButton();
        internal RadioButton rdoEdmsLecTypePDF = new RadioButton();
        internal RadioButton rdoEdmsLecTypeJPGall = new RadioButton();
        internal RadioButton rdoEdmsLecTypeMovs = new RadioButton();
        internal Grid grdEdmsMovFiles = new Grid();
        internal TextBox txtEdmsMov_File1 = new TextBox();
        internal Button btnEdmsMovUploadFileSearch1 = new Button();
        internal ComboBox cboEdmsSubject = new ComboBox();
        internal TextBox txtEdmsBody = new TextBox();
        internal Label lblEdmsLectype = new Label();
        internal Label lblEdmsTitle = new Label();
        internal Label lblEdmsContent = new Label();
        internal Button btnEdmsSend = new Button();
        internal Label lblGoToEdms = new Label();
        internal TabItem TabItemAuth = new TabItem();
        /// <summary>
        /// MouseLeftButtonDown and MouseLeftButtonUp go to Label_MouseLeftButtonDown and
        /// Label_MouseLeftButtonUp, so a press and its release arrive as two separate calls.
        /// </summary>
        internal Label lblInfoserialTop = new Label();
        internal TextBox txtAuthSerial = new TextBox();
        internal Button btnGetCode = new Button();
        internal TextBlock txtMashinLabel = new TextBlock();
        internal TextBox txtMachineGuid = new TextBox();
        internal Label labelInfo = new Label();
        internal Label labelCode = new Label();
        internal TextBox txtAuthCode = new TextBox();
        internal Button btnSetCode = new Button();
        internal Button btnWebBrowser = new Button();
        internal TextBlock txtAuthResult = new TextBlock();
        internal Image image1 = new Image();
        internal Label lblVersion = new Label();
        internal Button btnShowFrameworkInfo = new Button();
        /// <summary>
        /// DatePicker.SelectedDate is a nullable DateTime, so either end of this range can be empty
        /// until the user picks a date.
        /// </summary>
        internal DatePicker dtFrom = new DatePicker();
        internal DatePicker dtTo = new DatePicker();
        internal Button btnClear = new Button();
        internal RadioButton rdoOT_xml = new RadioButton();
        internal RadioButton rdoOT_html = new RadioButton();
        internal ComboBox cboSearchType = new ComboBox();
        internal Button btnPGMUseReport = new Button();
        internal TabItem TabItemUpdate = new TabItem();
        internal Label label6 = new Label();
        internal RadioButton rdoUpdateManAuto1 = new RadioButton();
        internal RadioButton rdoUpdateManAuto2 = new RadioButton();
        internal ComboBox cboAuto = new ComboBox();
        internal Label label61 = new Label();
        internal Label LatestUpdateDate = new Label();
        internal Label UpdateReserveDate = new Label();
        internal Label DateOfUpdated = new Label();
        internal Label DateOfWillbeUpdated = new Label();
        /// <summary>
        /// btnUpdateCheck_Click is the only handler wired among the update tab's controls.
        /// </summary>
        internal Button btnUpdateCheck = new Button();
        internal Label lblCurVer = new Label();
        internal Label lblLatestVer = new Label();
        internal Label lblCurVerValue = new Label();
        internal Label lblLatestVerValue = new Label();
        internal Label lblUpdateCheckOk = new Label();
        internal Label lblUpdateCheckNeeded = new Label();
        internal Label lblUpdateConnecting = new Label();
        internal Label lblUpdateConnectFail = new Label();
        internal Label label611 = new Label();
        internal CheckBox chkUpdateRun = new CheckBox();
        /// <summary>
        /// Added to LayoutRoot last, after rightMenu, so these three buttons paint above the tab
        /// control where they overlap. Their Click handlers are the final subscriptions
        /// InitializeComponent makes.
        /// </summary>
        internal Button btnOK = new Button();
        internal Button btnCancel = new Button();
        internal Button btnHelp = new Button();

        /// <summary>
        /// Subscribes the window's Closed, Closing and Loaded events, sets Content, builds the tree
        /// from dockFlow through LayoutRoot to the top-level controls and the leftMenu items, then
        /// attaches the control handlers. It must run once per instance. A second call would
        /// subscribe every handler again, so each event would run its handler twice, and re-adding
        /// children that already have a parent makes WPF throw. Loaded is raised only after the
        /// window is laid out, so Window_Loaded sees the finished tree even though it is hooked
        /// before Content is set.
        /// </summary>
        private void InitializeComponent()
        {
            Closed += Window_Closed;
            Closing += Window_Closing;
            Loaded += Window_Loaded;

            Content = dockFlow;
            dockFlow.Children.Add(LayoutRoot);
            LayoutRoot.Children.Add(rectBG);
            LayoutRoot.Children.Add(menuTitle_shadow);
            LayoutRoot.Children.Add(menuTitle_shadow2);
            LayoutRoot.Children.Add(menuTitle);
            LayoutRoot.Children.Add(rectCongif);
            LayoutRoot.Children.Add(lblConfig);
            LayoutRoot.Children.Add(leftMenu);
            LayoutRoot.Children.Add(rightMenu);
            LayoutRoot.Children.Add(btnOK);
            LayoutRoot.Children.Add(btnCancel);
            LayoutRoot.Children.Add(btnHelp);
            leftMenu.Items.Add(lbiOptimizePen);
            leftMenu.Items.Add(lbiPathSetting);
            leftMenu.Items.Add(ListItemGesture);
            leftMenu.Items.Add(ListItemFTP);
            leftMenu.Items.Add(ListItemAuth);
            leftMenu.Items.Add(itmUpdate);

            leftMenu.SelectionChanged += leftMenu_SelectionChanged;
            cbLanguage.SelectionChanged += cbLanguage_SelectionChanged;
            cbComNameList.SelectionChanged += cbComNameList_SelectionChanged;
            cbComBausRateList.SelectionChanged += cbComBausRateList_SelectionChanged;
            sliderGrayscaleLevel.ValueChanged += sliderGrayscaleLevel_ValueChanged;
            spinGrayscaleLevel.Spin += spinGrayscaleLevel_Spin;
            spinMouseResponseMiliSec.Spin += spinEMRResponseMiliSec_Spin;
            spinPointerCursorSize.Spin += spinPointerCursorSize_Spin;
            sliderPointerCursorSize.ValueChanged += sliderPointerCursorSize_ValueChanged;
            spinCursorOpacity.Spin += spinCursorOpacity_Spin;
            sliderCursorOpacity.ValueChanged += sliderPointerCursorSize_ValueChanged;
            cbCursorTypeDirect.SelectionChanged += cbPointerType_SelectionChanged;
            chkDynamicColorMode.Click += chkDynamicColorMode_Click;
            ColorPicker1.SelectedColorChanged += ColorPicker1_SelectedColorChanged;
            ColorPicker1.MouseRightButtonUp += ColorPicker1_MouseRightButtonUp;
            ColorPicker2.SelectedColorChanged += ColorPicker2_SelectedColorChanged;
            ColorPicker2.MouseRightButtonUp += ColorPicker1_MouseRightButtonUp;
            ColorPicker3.SelectedColorChanged += ColorPicker3_SelectedColorChanged;
            ColorPicker3.MouseRightButtonUp += ColorPicker1_MouseRightButtonUp;
            ColorPicker4.SelectedColorChanged += ColorPicker4_SelectedColorChanged;
            ColorPicker4.MouseRightButtonUp += ColorPicker1_MouseRightButtonUp;
            ColorPicker5.SelectedColorChanged += ColorPicker5_SelectedColorChanged;
            ColorPicker5.MouseRightButtonUp += ColorPicker1_MouseRightButtonUp;
            lblRecParams.MouseDown += lblRecParams_MouseDown;
            btnPaltSize2016.Spin += btnPaltSize2016_Spin;
            btnPaltSize2018.Spin += btnPaltSize2018_Spin;
            btnPaltSize2018Sft.Spin += btnPaltSize2018Sft_Spin;
            btnPaltSize.Spin += btnPaltSize_Spin;
            btnPaltSize_Lite.Spin += btnPaltSize_Spin;
            btnLanguage.Click += btnLanguage_Click;
            sliderScreenNavi.ValueChanged += sliderScreenNavi_ValueChanged;
            btnScreenNavi.Spin += btnScreenNavi_Spin;
            sliderScreenNaviArea.ValueChanged += sliderScreenNaviArea_ValueChanged;
            btnScreenNaviArea.Spin += btnScreenNaviArea_Spin;

            RadioButton rdoPPTMethodOther = new RadioButton();
            rdoPPTMethodOther.Click += rdoPPTMethodRemocon_Click;
            rdoPPTMethodRemocon.Click += rdoPPTMethodRemocon_Click;
            btnPPTControlOpaciy.Spin += btnPPTControlOpacity_Spin;
            btnPPTModeMaintWindowOpaciy.Spin += btnPPTModeMaintWindowOpacity_Spin;
            cbPenKind2.SelectionChanged += cbPenKind2_SelectionChanged;
            btnPenColorOpt2.Click += btnPenColorOpt_Click;
            btnBoardColorOpt2.Click += btnBoardColorOpt_Click;
            btnDataDirectory2.Click += btnDataDirectory_Click;
            btnSetDefault.Click += btnSetDefault_Click;
            btnSpin1.Spin += btnSpin1_Spin;
            btnSpin2.Spin += btnSpin2_Spin;
            btnSpin3.Spin += btnSpin3_Spin;
            btnSpin4.Spin += btnSpin4_Spin;
            btnSpin5.Spin += btnSpin5_Spin;
            btnSpin6.Spin += btnSpin6_Spin;
            btnSpinS.Spin += btnSpinS_Spin;
            btnSpinV.Spin += btnSpinV_Spin;
            btnPointLineSize.Spin += btnPointLineSize_Spin;
            btnEraserSize.Spin += btnEraserSize_Spin;
            spinRealEraserSize.Spin += spinRealEraserSize_Spin;
            cbPenKind.SelectionChanged += cbPenKind_SelectionChanged;
            btnPenThickOpt.Spin += btnPenThickOpt_Spin;
            btnPenColorOpt.Click += btnPenColorOpt_Click;
            btnBoardColorOpt.Click += btnBoardColorOpt_Click;
            btnOptimizeBGImgSel.Click += btnOptimizeBGImgSel_Click;
            btnOrange.Click += btnOrange_Click;
            btnOrangeImg.Click += btnOrangeImg_Click;
            btnYellow.Click += btnYellow_Click;
            btnYellowImg.Click += btnYellowImg_Click;
            btnGreen.Click += btnGreen_Click;
            btnGreenImg.Click += btnGreenImg_Click;
            btnBlue.Click += btnBlue_Click;
            btnBlueImg.Click += btnBlueImg_Click;
            btnCobaltBlue.Click += btnCobaltBlue_Click;
            btnCobaltBlueImg.Click += btnCobaltBlueImg_Click;
            btnPurple.Click += btnPurple_Click;
            btnPurpleImg.Click += btnPurpleImg_Click;
            btnScreenBoardStrokeMoveGet.Click += btnScreenBoardStrokeMoveGet_Click;
            btnDataDirectory.Click += btnDataDirectory_Click;

            Button btnContentLibDirectory = new Button();
            btnContentLibDirectory.Click += btnContentLibDirectory_Click;
            Button btnCustomProgramPath = new Button();
            btnCustomProgramPath.Click += btnCustomProgramPath_Click;
            Button btnUserDefineLogo = new Button();
            btnUserDefineLogo.Click += btnUserDefineLogo_Click;

            rdoLastBoardDataSelect.Checked += rdoLastBoardDataSelect_Checked;
            rdoLastBoardDataDrag.Checked += rdoLastBoardDataDrag_Checked;
            spnEboardSizeInch.Spin += spnEboardSizeInch_Spin;
            spnSizeCm.Spin += spnSizeCm_Spin;
            spnWriteingDataObjectify.Spin += spnWriteingDataObjectify_Spin;
            spnWriteingObjectInitilize.Spin += spnWriteingObjectInitilize_Spin;
            spinPalmEraserPX.Spin += spinPalmEraserPX_Spin;
            spinEMRResponseMiliSec.Spin += spinEMRResponseMiliSec_Spin;
            sldEMrEraser.ValueChanged += sldEMrEraser_ValueChanged;
            spinEMREraserDiaMM.Spin += spinEMREraserMM_Spin;

            btnMailSend.Click += btnMailSend_Click;
            txtMailTo.TextChanged += txtMailTo_TextChanged;
            txtMailTo.LostFocus += txtMailTo_LostFocus;
            txtMailTo.GotFocus += txtMailTo_GotFocus;
            btnToMailes.Click += btnToMailes_Click;
            chkMailSaveTo.Unchecked += chkMailSaveTo_Unchecked;
            rdoMailLecTypeJPG.Checked += rdoMailLecTypeJPG_Checked;
            rdoMailLecTypePDF.Checked += rdoMailLecTypePDF_Checked;
            rdoMailLecTypeJPGall.Checked += rdoMailLecTypePDF_Checked;
            rdoMailLecTypeMovs.Checked += rdoMailLecTypeMovs_Checked;
            btnMailMovUploadFileSearch1.Click += btnMailMovUploadFileSearch1_Click;
            btnMailMovUploadFileSearch2.Click += btnMailMovUploadFileSearch2_Click;
            chkMailSaveFrom.Unchecked += chkMailSaveFrom_Unchecked;
            chkMailSavePasswd.Unchecked += chkMailSavePasswd_Unchecked;
            btnMailCancelTransmission.Click += btnMailCancelTransmission_Click;
            btnSMTPListDelete.Click += btnSMTPListDelete_Click;
            lstSMTPs.SelectionChanged += lstSMTPs_SelectionChanged;
            btnSMTPServerSave.Click += btnSMTPServerSave_Click;
            chkFTP_SaveID.Unchecked += chkFTP_SaveID_Unchecked;
            chkFTP_SavePW.Unchecked += chkFTP_SavePW_Unchecked;
            btnFtpUploadFileSearch.Click += btnFtpUploadFileSearch_Click;
            btnFTP_Upload.Click += btnUpload_Click;
            btnFTP_UploadCancel.Click += btnFTP_UploadCancel_Click;

            SolidOtherNoteTabItem.GotFocus += SolidOtherNoteTabItem_GotFocus;
            btnSolidOtherNoteLogin.Click += btnSolidOtherNoteLogin_Click;
            chkSolidOtherNoteSaveID.Unchecked += chkSolidOtherNoteSaveID_Unchecked;
            chkSolidOtherNoteSavePasswd.Unchecked += chkSolidOtherNoteSavePasswd_Unchecked;
            rdoSolidOtherNoteLecTypeJPG.Checked += rdoSolidOtherNoteLecTypePDF_Checked;
            rdoSolidOtherNoteLecTypePDF.Checked += rdoSolidOtherNoteLecTypePDF_Checked;
            rdoSolidOtherNoteLecTypeJPGall.Checked += rdoSolidOtherNoteLecTypePDF_Checked;
            rdoSolidOtherNoteLecTypeMovs.Checked += rdoSolidOtherNoteLecTypeMovs_Checked;
            btnSolidOtherNoteMovUploadFileSearch1.Click += btnSolidOtherNoteMovUploadFileSearch1_Click;
            btnSolidOtherNoteSend.Click += btnSolidOtherNoteSend_Click;
            lblGoToSolidOtherNote.MouseLeftButtonDown += lblGoToSolidOtherNote_MouseLeftButtonDown;

            ZenithTabItem.GotFocus += ZenithTabItem_GotFocus;
            btnEdmsLogin.Click += btnEdmsLogin_Click;
            chkEdmsSaveID.Unchecked += chkSolidOtherNoteSaveID_Unchecked;
            chkEdmsSavePasswd.Unchecked += chkSolidOtherNoteSavePasswd_Unchecked;
            rdoEdmsLecTypeJPG.Checked += rdoEdmsLecTypePDF_Checked;
            rdoEdmsLecTypePDF.Checked += rdoEdmsLecTypePDF_Checked;
            rdoEdmsLecTypeJPGall.Checked += rdoEdmsLecTypePDF_Checked;
            rdoEdmsLecTypeMovs.Checked += rdoEdmsLecTypeMovs_Checked;
            btnEdmsMovUploadFileSearch1.Click += btnEdmsMovUploadFileSearch1_Click;
            btnEdmsSend.Click += btnEdmsSend_Click;
            lblGoToEdms.MouseLeftButtonDown += lblGoToEdms_MouseLeftButtonDown;

            lblInfoserialTop.MouseLeftButtonDown += Label_MouseLeftButtonDown;
            lblInfoserialTop.MouseLeftButtonUp += Label_MouseLeftButtonUp;
            txtAuthSerial.MouseDoubleClick += txtAuthSerial_MouseDoubleClick;
            btnGetCode.Click += btnGetCode_Click;
            btnSetCode.Click += btnSetCode_Click;
            btnWebBrowser.Click += btnWebBrowser_Click;

            TabItem tabItemInfo = new TabItem();
            tabItemInfo.Loaded += TabItem_Loaded;
            btnShowFrameworkInfo.Click += btnShowFrameworkInfo_Click;
            btnClear.Click += btnClear_Click;
            btnPGMUseReport.Click += btnPGMUseReport_Click;
            btnUpdateCheck.Click += btnUpdateCheck_Click;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            btnHelp.Click += btnHelp_Click;
        }
    }
}
