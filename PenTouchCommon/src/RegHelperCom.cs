using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Media.Effects;
using MyCtrlLib;
using PowerInkLib;
using System.Windows.Forms;
using ValdeFen;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PenTouchCommon {
    /// <summary>
    /// Settings and UI state raised through PropertyChanged. Registry-backed members live under
    /// HKEY_CURRENT_USER\strKey. Most of them read the registry on every get, but UseComPort,
    /// ComBaudRateIndex, DynamicColorMode, UseEraseA and UseEraseC cache their first read.
    /// </summary>
    public partial class RegHelperCom : INotifyPropertyChanged {
        public const string TALTANIX_REG_PATH = @"taltanix-powerconf\shell\open\command";

        public static bool IsUClassUsed = false;

        public static bool bCapture;
        public bool UClassSig31;

        public static Screen CurrentScreen;

        //------------------------- for DynamicMode change -------------------------
        public delegate void DynamicColorModeChangedHandler(bool DynamicColorMode);
        public event DynamicColorModeChangedHandler DynamicColorModeChanged;

        //------------------------- for ResizeMode change -------------------------
        public delegate void ResizeModeChangeHandler(bool isResizealbe);
        public event ResizeModeChangeHandler ResizeModeChange;


        private static string strKey = "";

        /// <summary>
        /// Only the first non-empty value is kept, and it is passed on once to RegiHelperSrc and
        /// RegiHelperCtrl; later calls are ignored. An empty v leaves strKey empty, so a later call
        /// can still set it. Every registry-backed property in this class opens
        /// HKEY_CURRENT_USER\strKey, so this must run before any of them.
        /// </summary>
        public static void setStrKey(string v)
        {
            if (strKey == "")
            {
                strKey = v;
                RegiHelperSrc.setStrkey(v);
                RegiHelperCtrl.setStrkey(v);
            }
        }

        public enum enumProductMode
        {
            Ace,OldClass,PowerPen2013,EdgeUD,Lite,PowerPen2016
            ,A01
            ,A02
            ,A03
            ,A03xxx, IWB_Touch, N, U, Free, Office, Smart, ConferencePen, FrontMode, SaleFrontMode, TiZen
            ,MODE2, MODE3, MODE4, MODE5, MODE6, MODE7, MODE8
            ,PENTOUCH, PENTOUCH2016, PENTOUCHA01, PENTOUCHA02, PENTOUCHA03, PENTOUCHPENMINI
            ,PenTouchLite, PenTouchLiteA03
            ,Pen2013, Pen2016, Pen2017, Pen2018, Powerclass, Penboard
            ,PowerClass2016, PowerClass2017, PowerClassA01, PowerClassA02, PowerClassA03, PowerClassACE
            ,PowerClassEDU, PowerClassFlex, PowerClassXMedia, PowerClassLite, PowerConference, PowerSign
            ,PROD_ZENITH_A01, PROD_ZENITH_A02, PROD_ZENITH_A03, PROD_ZENITH_A04
            ,ProspaceLite, ProspaceLite2017
            ,DocMode, PptMode, PptMode_Neo, PresentationMode, BoardMateMode, UClassAgentMode, ZenithMode
            // Other names of the editions above.
            ,PENLITE = Lite, PenLite = Lite
            ,PenTouchA01 = PENTOUCHA01, PenTouchA02 = PENTOUCHA02, PenTouchA03 = PENTOUCHA03
        }
        private static enumProductMode ProductMode = enumProductMode.Ace;
        public static void setProductMode(enumProductMode pm)
        {
            ProductMode = pm;
        }
        public static enumProductMode getProductMode()
        {
            return ProductMode;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void notifyProperty(string info)
        {
            // DoEvents processes all queued Windows Forms messages before the event is raised.
            // Other handlers, including input handlers, can therefore run first and re-enter this
            // object.
            System.Windows.Forms.Application.DoEvents();
            NotifyPropertyChanged(info);
        }

        public static string mProgramMainArray_Lite = STR_LITEDEFAULT_ARRAY_CENTER;
        
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        /// <summary>
        /// Maps the stored text to an index: "Left" is 0 and "Right" is 1. "Center", any other text
        /// and a missing entry all give N_LITEDEFAULT_ARRAY_CENTER2, which is 2. The getter creates
        /// the key when it is missing.
        /// </summary>
        public static int ProgramMainArray_Static_Lite
        {
            get
            {
                int intresult;
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }
                string strResult = (string)regKey.GetValue("ProgramMainArray_Lite", mProgramMainArray_Lite);

                if (strResult == "Left") intresult = 0;
                else if (strResult == "Right") intresult = 1;
                else if (strResult == "Center") intresult = N_LITEDEFAULT_ARRAY_CENTER2;
                else intresult = N_LITEDEFAULT_ARRAY_CENTER2;

                return intresult;
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey != null)
                {
                    // Only 0 and 1 are written; 2 or any other value leaves the stored text
                    // unchanged. Nothing is written when the key does not exist yet, because this
                    // setter does not create it.
                    if (value == 0)
                    {
                        regKey.SetValue("ProgramMainArray_Lite", "Left");
                    }
                    if (value == 1)
                    {
                        regKey.SetValue("ProgramMainArray_Lite", "Right");
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as ProgramMainArray_Static_Lite, with one difference: unrecognised text,
        /// "Center" included, gives N_LITEDEFAULT_ARRAY_LEFT0 (0), the same as "Left".
        /// </summary>
        public static int ProgramMainArray_Static_LiteA03
        {
            get
            {
                int intresult;
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }
                string strResult = (string)regKey.GetValue("ProgramMainArray_LiteA03", mProgramMainArray_Lite);

                if (strResult == "Left")
                    intresult = 0;
                else if (strResult == "Right")
                    intresult = 1;
                else
                    intresult = N_LITEDEFAULT_ARRAY_LEFT0;

                return intresult;
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey != null)
                {
                    // As in ProgramMainArray_Static_Lite, only 0 and 1 are written, and only when
                    // the key already exists.
                    if (value == 0)
                    {
                        regKey.SetValue("ProgramMainArray_LiteA03", "Left");
                    }
                    if (value == 1)
                    {
                        regKey.SetValue("ProgramMainArray_LiteA03", "Right");
                    }
                }
            }
        }
        
        /// <summary>
        /// At most one of IsSelectingMode and IsSimpleSelectingMode is true. Both need
        /// mIsSelectingMode, and the simple flag decides which one it is. Either setter therefore
        /// raises both notifications.
        /// </summary>
        public bool IsSelectingMode
        {
            get
            {
                return mIsSelectingMode && !m_bSimpleSelectMode;
            }
            set
            {
                mIsSelectingMode = value;

                NotifyPropertyChanged("IsSelectingMode");
                NotifyPropertyChanged("IsSimpleSelectingMode");
            }
        }
        public bool IsContentsLibVisible
        {
            get
            {
                return mIsContentsLibVisible;
            }
            set
            {
                mIsContentsLibVisible = value;
                NotifyPropertyChanged("IsContentsLibVisible");
            }
        }

        private static bool m_isResizeMode = false;
        /// <summary>
        /// Static, but it raises ResizeModeChange on the shared Instance, so subscribers must
        /// attach to Instance.
        /// </summary>
        public static bool isResizeMode
        {
            get { return m_isResizeMode; }
            set 
            {
                m_isResizeMode = value;
                if (Instance.ResizeModeChange != null)
                {
                    Instance.ResizeModeChange(value);
                }
            }
        }

        private bool mIsSelectingMode=false;
        private bool mIsContentsLibVisible = false;

        private bool m_bSimpleSelectMode = false;

        public bool bSimpleSelectMode
        {
            get { return m_bSimpleSelectMode; }
            set 
            { 
                m_bSimpleSelectMode = value;
                NotifyPropertyChanged("IsSelectingMode");
                NotifyPropertyChanged("IsSimpleSelectingMode");
            }
        }

        public bool IsSimpleSelectingMode
        {
            get
            {
                return mIsSelectingMode && m_bSimpleSelectMode;
            }
        }
         
        public static string STR_LITEDEFAULT_ARRAY_CENTER = "Center";
        public static string STR_LITEDEFAULT_ARRAY_LEFT = "Left";
        
        public static int N_LITEDEFAULT_ARRAY_CENTER2 = 2;
        public static int N_LITEDEFAULT_ARRAY_LEFT0 = 0;
        
        public static string mProgramMainArray_2016 = STR_LITEDEFAULT_ARRAY_CENTER;
        
        //--------------------------------
        public static RegHelperCom Instance = new RegHelperCom();

        private bool mIsVisualEraserVisible = false;

        public bool IsVisualEraserVisible
        {
            get
            {
                return mIsVisualEraserVisible;
            }
            set
            {
                mIsVisualEraserVisible = value;
                // VisualEraserVisible is computed from this flag, so both names are raised.
                NotifyPropertyChanged("IsVisualEraserVisible");
                NotifyPropertyChanged("VisualEraserVisible");
            }
        }

        public Visibility VisualEraserVisible
        {
            get
            { 
                if (mIsVisualEraserVisible)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        
        
        private bool mIsScreenBoardVisible = false;

        public bool IsScreenBoardVisible
        {
            get
            {
                return mIsScreenBoardVisible;
            }
            set
            {
                mIsScreenBoardVisible = value;
                NotifyPropertyChanged("IsScreenBoardVisible");
            }
        }

        private MYBOARD_MODE m_CurrentWindowMode = 0;
        public MYBOARD_MODE CurrentWindowMode
        {
            get
            {
                return m_CurrentWindowMode;
            }
            set
            {
                // IsNotUseBackgroundImageFilter depends on this mode, so its notification is
                // raised on every mode change.
                m_CurrentWindowMode = value;
                NotifyPropertyChanged("IsNotUseBackgroundImageFilter");
            }
        }

        private bool mIsScreenNaviVisible = false;
        public bool isLoadCompleted = false;

        public bool IsScreenNaviVisible
        {
            get
            {
                return mIsScreenNaviVisible;
            }
            set
            {
                mIsScreenNaviVisible = value;
                NotifyPropertyChanged("IsScreenNaviVisible");
            }
        }


        private InkCanvasEditingMode m_EditingMode = InkCanvasEditingMode.Ink;


        public InkCanvasEditingMode EditingMode
        {
            get { return m_EditingMode; }
            set
            {
                m_EditingMode = value;
            }
        }

        #region MenuSizeRatio
        public double MenuSizeRatio = 1.0;

        public double MenuSizeRatio_Lite = 1.0;

        public double MenuSizeRatio2016 = 1.0;
        public double MenuSizeRatio2018 = 1.0;
        public double MenuSizeRatio2018Sft = 1.0;
        #endregion

        double m_SWidth = 0;

        public double SWidth
        {
            get { return m_SWidth; }
            set { m_SWidth = value; }
        }

        public double SHeight = 0;

        bool m_IsMainMenuAutoHide = false;

        public bool IsMainMenuAutoHide
        {
            get { return m_IsMainMenuAutoHide; }
            set 
            {
                m_IsMainMenuAutoHide = value;
                NotifyPropertyChanged("IsMainMenuAutoHide");
            }
        }

        public static double ratioX = 1.0;


        bool m_IsMainMenuAutoHideA03 = false;

        public bool IsMainMenuAutoHideA03
        {
            get { return m_IsMainMenuAutoHideA03; }
            set
            {
                m_IsMainMenuAutoHideA03 = value;
                NotifyPropertyChanged("IsMainMenuAutoHideA03");
            }
        }

        //---------------
        static MyBrushTypes m_MainPaletteBrushType=0;

        public bool IsOnCustomColor = false;

        public static MyBrushTypes MainPaletteBrushType
        {
            get { return m_MainPaletteBrushType; }
            set 
            {
                m_MainPaletteBrushType = value; 
            }
        }

        /// <summary>
        /// GetTickCount64 counts milliseconds since system start in 64 bits, so it does not wrap
        /// the way TickMillis32 does.
        /// </summary>
        public static long TickMillis()
        {
            return GetTickCount64();
        }
        /// <summary>
        /// Environment.TickCount goes negative after about 24.9 days of uptime. Masking the sign
        /// bit keeps the result in 0..Int32.MaxValue, so -1 becomes 2147483647. At the wrap the
        /// masked value drops from Int32.MaxValue to 0, so a difference taken across it is
        /// negative.
        /// </summary>
        public static int TickMillis32()
        {
            int result=Environment.TickCount;
            return result & Int32.MaxValue;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern long GetTickCount64();

        public bool UseTooltipInfo
        {
            get
            {
                bool Result;

                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // Convert.ToBoolean accepts the text "True" or "False" and a numeric DWORD, where
                // non-zero is true. Any other text throws FormatException.
                Result = Convert.ToBoolean(regKey.GetValue("UseTooltipInfo", false));

                return Result;
            }
        }

        /// <summary>
        /// Returns "" both when no path is stored and when the file no longer exists, so callers
        /// need to test only for "". Each read goes to the registry and the file system.
        /// </summary>
        public string UserDefineLogoPng
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string strResult = (string)regKey.GetValue("UserDefineLogoPng", "");

                if (strResult != "")
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(strResult);
                    if (!fi.Exists)
                    {
                        strResult = "";
                    }
                }

                return strResult;
            }
        }
        
        public bool UseUserDefineLogoPng
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // Only the exact text "True" turns this on; the comparison is case-sensitive. The
                // entry must be a string value, because the (string) cast throws on a DWORD.
                string strResult = (string)regKey.GetValue("UseUserDefineLogoPng", "False");
                if (strResult == "True")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        public void property_change(string prop_name)
        {
            NotifyPropertyChanged(prop_name);
        }

        /// <summary>
        /// Picks the main-menu logo by an exact, case-sensitive match on the main window title, and
        /// an unmatched title gives the "WritingSW" resource. When Application.Current exists, its
        /// MainWindow must already be set. Only a missing Application is handled, and it returns
        /// null.
        /// </summary>
        public ImageSource OemLogoMainMenu2013
        {
            get
            {
                string strOemKey = "";

                if (System.Windows.Application.Current != null)
                {
                    switch (System.Windows.Application.Current.MainWindow.Title)
                    {
                        case "MiraclePenLite":
                            strOemKey = "MiraclePenLite";
                            break;
                        case "FreeBoard":
                            strOemKey = "logoLiteFreeBoard";
                            break;
                        case "PowerPen2016":
                            // A user logo replaces the built-in one only when a path is set, the
                            // file exists and UseUserDefineLogoPng is on; MiraclePenLite and
                            // FreeBoard never use it. The file image bypasses the resource cache
                            // and is loaded again on each read. new Uri requires an absolute path.
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b = new BitmapImage();
                                b.BeginInit();
                                b.UriSource = new Uri(UserDefineLogoPng);
                                b.EndInit();
                                return b;
                            }
                            else
                            {
                                strOemKey = "logo2016PowerPen2016";
                            }
                            break;
                        case "Powerclass":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b2 = new BitmapImage();
                                b2.BeginInit();
                                b2.UriSource = new Uri(UserDefineLogoPng);
                                b2.EndInit();
                                return b2;
                            }
                            else
                            {
                                strOemKey = "logoA01PowerClass";
                            }
                            break;
                        case "easy TOUCH":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b2 = new BitmapImage();
                                b2.BeginInit();
                                b2.UriSource = new Uri(UserDefineLogoPng);
                                b2.EndInit();
                                return b2;
                            }
                            else
                            {
                                strOemKey = "logoLiteeasyTOUCH";
                            }
                            break;
                        case "PowerPen2017":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoClPowerPen2017";
                            }
                            break;
                        case "EJPenPlus":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoClEJPenPlus";
                            }
                            break;
                        case "ProSpacePen":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b22 = new BitmapImage();
                                b22.BeginInit();
                                b22.UriSource = new Uri(UserDefineLogoPng);
                                b22.EndInit();
                                return b22;
                            }
                            else
                            {
                                strOemKey = "logoClProspacePen";
                            }
                            break;
                        case "PowerOffice":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoA01PowerOffice";
                            }
                            break;
                        case "PowerConference":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLPowerConferencePen";
                            }
                            break;
                        case "WalnutChalk":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLWalnutChalk";
                            }
                            break;
                        case "Touch Wing":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLTouchWing";
                            }
                            break;
                        case "GoTouchPlus":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLGoTouchPlus";
                            }
                            break;
                        case "Any Pen":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLAnyPen";
                            }
                            break;
                        case "BlueCanvas":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoCLBlueCanvas";
                            }
                            break;
                        case "AFO Pen":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoClAFOPen";
                            }
                            break;
                        case "PowerOfficePen2":
                            if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                            {
                                BitmapImage b3 = new BitmapImage();
                                b3.BeginInit();
                                b3.UriSource = new Uri(UserDefineLogoPng);
                                b3.EndInit();
                                return b3;
                            }
                            else
                            {
                                strOemKey = "logoA03PowerOfficePen2";
                            }
                            break;
                        default:
                            strOemKey = "WritingSW";
                            break;
                    }
                }
                else
                {
                    return null;
                }

                return Bitmap2ImageSource(strOemKey);
            }
        }

        /// <summary>
        /// Palette logo by window title. Unlike the main-menu logo, it never uses the user-defined
        /// file. Several titles share one resource: "PowerPen2016", "Powerclass" and "Powerclass2"
        /// all give the PowerClass palette logo.
        /// </summary>
        public ImageSource OemLogo2013Palette
        {
            get
            {
                string strOemKey = "";

                if (System.Windows.Application.Current != null)
                {
                    switch (System.Windows.Application.Current.MainWindow.Title)
                    {
                        case "MiraclePenLite":
                            strOemKey = "logo2013PaletteMiraclePen";
                            break;
                        case "PowerPen2016":
                            strOemKey = "logoA01PalettePowerClass";
                            break;
                        case "Powerclass2":
                        case "Powerclass":
                            strOemKey = "logoA01PalettePowerClass";
                            break;
                        case "PowerPen2017":
                            strOemKey = "logoClPalettePowerPen2017";
                            break;
                        case "EJPenPlus":
                            strOemKey = "logoClPaletteEJPenPlus";
                            break;
                        case "C2CBoard":
                            strOemKey = "logoedgePaletteC2CBoard";
                            break;
                        case "ProSpacePen":
                            strOemKey = "logoClPaletteProspacePen";
                            break;
                        case "PowerOffice":
                            strOemKey = "logoA01PalettePowerOffice";
                            break;
                        case "PowerConference":
                            strOemKey = "logoCLPalettePowerConferencePen";
                            break;
                        case "WalnutChalk":
                            strOemKey = "logoCLPaletteWalnutChalk";
                            break;
                        case "Touch Wing":
                            strOemKey = "logoCLPaletteTouchWing";
                            break;
                        case "GoTouchPlus":
                            strOemKey = "logoCLPaletteGoTouchPlus";
                            break;
                        case "Any Pen":
                            strOemKey = "logoCLPaletteAnyPen";
                            break;
                        case "BlueCanvas":
                            strOemKey = "logoCLPaletteBlueCanvas";
                            break;
                        case "AFO Pen":
                            strOemKey = "logoClPaletteAFOPen";
                            break;

                        case "PowerOffice2":
                            strOemKey = "logoA03PalettePowerOfficePen2";
                            break;
                        case "e-Writing":
                            strOemKey = "logoA03Palettee_Writing";
                            break;
                        case "PowerIWB":
                            strOemKey = "logoA03PalettePowerIWB";
                            break;
                        default:
                            strOemKey = "WritingSW";
                            break;
                    }
                }
                else
                {
                    return null;
                }

                return Bitmap2ImageSource(strOemKey);
            }
        }

        public static string strPathCBoard;
        public static string strPathEBoard;


        public static Dictionary<string, ImageSource> resourceIcons = null;

        /// <summary>
        /// strKey here is a resource name, and it hides the static registry path of the same name.
        /// Images that are found are cached by name for the life of the process. A name with no
        /// resource returns null and is not cached, so it is looked up again on every call.
        /// </summary>
        public static ImageSource Bitmap2ImageSource(string strKey)
        {
            if (resourceIcons == null)
            {
                resourceIcons = new Dictionary<string,ImageSource>();
            }

            ImageSource imgData;
            resourceIcons.TryGetValue(strKey, out imgData);
            if (imgData != null) return imgData;

            System.Drawing.Bitmap btmap;
            BitmapImage bitmapimage = null;

            btmap = (System.Drawing.Bitmap)PenTouchCommon.Properties.ResourcesLite.ResourceManager.GetObject(strKey);
            if (btmap != null)
            {
                bitmapimage = new BitmapImage();
                MemoryStream ms = new MemoryStream();
                // Re-encoded as PNG so the resource bitmap's alpha channel survives the conversion
                // to a WPF image.
                btmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = ms;
                bitmapimage.EndInit();

                resourceIcons.Add(strKey, bitmapimage);
            }
            return bitmapimage;
        }


        public static string getStrKey()
        {
            return strKey;
        }

        private bool mMainPaletteIsMultiOn = false;

        public bool MainPaletteIsMultiOn
        {
            get
            {
                return mMainPaletteIsMultiOn;
            }
            set
            {
                mMainPaletteIsMultiOn = value;
                NotifyPropertyChanged("MainPaletteIsMultiOn");
            }
        }

        private int mPenThicknessIndex = 0;

        public int getPenthicknessIndex(){
            int result = 0;
            result = mPenThicknessIndex;
            return result;
        }
        public void setPenThicknessIndex(int idx)
        {
            mPenThicknessIndex = idx;
        }

        /////effects
        public static DrawingAttributes MainPaletteDrawingAttributes = null;

        public System.Windows.Media.Effects.Effect dsGrayScaleEffect0 = null;

        private bool mIsFilterGrayscale = false;
        private bool mIsFilterNegative = false;

        public void setIsFilterGrayscale(bool v)
        {
            IsFilterGrayscale = v;
        }

        public bool IsFilterGrayscale
        {
            get { return mIsFilterGrayscale; }
            set 
            { 
                mIsFilterGrayscale = value; 
                NotifyPropertyChanged("IsFilterGrayscale");
            }
        }

        public void setIsFilterNegative(bool v)
        {
            IsFilterNegative = v;
        }
        
        public bool IsFilterNegative
        {
            get { return mIsFilterNegative; }
            set 
            { 
                mIsFilterNegative = value;
                NotifyPropertyChanged("IsFilterNegative");
            }
        }


        public void setEffectButtonOpacity(double v)
        {
            EffectButtonOpacity = v;
        }
        
        private double mEffectButtonOpacity = 1.0;
        public double EffectButtonOpacity
        {
            get { return mEffectButtonOpacity; }

            set
            {
                mEffectButtonOpacity = value;
                NotifyPropertyChanged("EffectButtonOpacity");
            }
        }

        private bool m_IsSpotlightVisible = false;

        public bool IsSpotlightVisible
        {
            get
            {
                return m_IsSpotlightVisible;
            }
            set
            {
                m_IsSpotlightVisible = value;
                NotifyPropertyChanged("IsSpotlightVisible");
            }
        }

        private bool m_IsScreenBlockVisible = false;

        public bool IsScreenBlockVisible
        {
            get
            {
                return m_IsScreenBlockVisible;
            }
            set
            {
                m_IsScreenBlockVisible = value;
                NotifyPropertyChanged("IsScreenBlockVisible");
            }
        }

        //////////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////
        //////////////////////////////////////////////////////////

        private bool? m_UseComPort = null;

        /// <summary>
        /// Cached after the first read, and a missing entry means true. The setter stores the bool
        /// as the text "True" or "False", which Convert.ToBoolean reads back.
        /// </summary>
        public bool UseComPort
        {
            get
            {
                if (m_UseComPort == null)
                {
                    RegistryKey regKey;
                    regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    m_UseComPort = Convert.ToBoolean(regKey.GetValue("UseComPort", true));
                }

                return (bool)m_UseComPort;
            }
            set
            {
                m_UseComPort = value;
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                regKey.SetValue("UseComPort", value);

                NotifyPropertyChanged("UseComPort");
                // UseComPort2 is computed from this property and has no setter, so its
                // notification is raised here.
                NotifyPropertyChanged("UseComPort2");
            }
        }

        public System.Windows.Visibility UseComPort2
        {
            get
            {
                if (UseComPort)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        private string m_ComPortSummary = "";

        public string ComPortSummary
        {
            get { return m_ComPortSummary; }
            set
            {
                m_ComPortSummary = value;
                NotifyPropertyChanged("ComPortSummary");
            }
        }

        private string m_ComPortError = "";

        public string ComPortError
        {
            get { return m_ComPortError; }
            set
            {
                m_ComPortError = value;
                NotifyPropertyChanged("ComPortError");
            }
        }

        public string COMPORTBR_0_9600
        {
            get
            {
                return "9600";
            }
        }
        public string COMPORTBR_1_14400
        {
            get
            {
                return "14400";
            }
        }
        public string COMPORTBR_2_19200
        {
            get
            {
                return "19200";
            }
        }
        public string COMPORTBR_3_38400
        {
            get
            {
                return "38400";
            }
        }
        public string COMPORTBR_4_57600
        {
            get
            {
                return "57600";
            }
        }
        public string COMPORTBR_5_115200
        {
            get
            {
                return "115200";
            }
        }
        public string COMPORTBR_6_230400
        {
            get
            {
                return "230400";
            }
        }

        private int? m_ComBaudRateIndex = null;

        /// <summary>
        /// An index into the COMPORTBR_ properties: 0 is 9600, 1 is 14400, and so on up to 6 for
        /// 230400. A missing entry reads as 6. Neither the getter nor the setter checks the range.
        /// </summary>
        public int ComBaudRateIndex
        {
            get
            {
                if (m_ComBaudRateIndex == null)
                {
                    RegistryKey regKey;
                    regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // The (int) cast needs a DWORD entry. The setter passes an int, which SetValue
                    // stores as a DWORD.
                    int intBaudRateResult = (int)regKey.GetValue("ComBaudRateIndex", -1);
                    if (intBaudRateResult == -1)
                    {
                        intBaudRateResult = 6;
                    }

                    m_ComBaudRateIndex = intBaudRateResult;
                }

                return (int)m_ComBaudRateIndex;
            }

            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }
                m_ComBaudRateIndex = value;

                regKey.SetValue("ComBaudRateIndex", value);

                // Order matters here. The status is cleared after the close attempt and before
                // ComSend_Ready, so anything set during the ready call stays visible.
                Utils.ComSend_CloseTry();

                Instance.ComPortSummary = "";
                Instance.ComPortError = "";
                Utils.ErrorComIndex = null;

                NotifyPropertyChanged("ComBaudRateIndex");

                Utils.ComSend_Ready();


            }
        }

        private Visibility m_IsUseBackgroundImageFilter =
            Visibility.Visible;

        public Visibility IsUseBackgroundImageFilter
        {
            get { return m_IsUseBackgroundImageFilter; }
            set
            {
                m_IsUseBackgroundImageFilter = value;
                // Keeps IsNotUseBackgroundImageFilter as the complement. Visible here gives
                // Collapsed there, while Collapsed or Hidden here gives Visible.
                if (value == Visibility.Visible)
                {
                    IsNotUseBackgroundImageFilter = Visibility.Collapsed;
                }
                else
                {
                    IsNotUseBackgroundImageFilter = Visibility.Visible;
                }
                NotifyPropertyChanged("IsUseBackgroundImageFilter");
            }
        }

        private Visibility m_IsNotUseBackgroundImageFilter =
            Visibility.Visible;

        public Visibility IsNotUseBackgroundImageFilter
        {
            get {

                // PRESENTATION mode forces Visible whatever the stored value is. This is why the
                // CurrentWindowMode setter raises this property's notification.
                if (CurrentWindowMode == MYBOARD_MODE.PRESENTATION)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return m_IsNotUseBackgroundImageFilter; 
                }
            }
            set
            {
                m_IsNotUseBackgroundImageFilter = value;
                NotifyPropertyChanged("IsNotUseBackgroundImageFilter");
            }
        }

        public System.Nullable<bool> mDynamicColorMode = null;

        public bool DynamicColorMode
        {
            get
            {
                // Read once and cached in mDynamicColorMode. While the cache is filled, edits made
                // directly in the registry are not seen.
                if (mDynamicColorMode == null)
                {
                    RegistryKey regKey;
                    regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    // The (string) cast needs a REG_SZ entry. The setter passes a bool to
                    // SetValue, which stores it as the text "True" or "False".
                    string strResult = (string)regKey.GetValue("DynamicColorMode", "");
                    if (strResult == "")
                    {
                        // 디폴트 값. A02,A03는 구버전 소프트웨어 대비하여 false 로 되어 있기는 하나 정식은 초기 생성시 true
                        strResult = "False";
                        // A missing or empty entry is written back as False through the setter.
                        // The first read therefore persists the default, raises PropertyChanged
                        // and fires DynamicColorModeChanged. The setter fills the cache before it
                        // notifies, so a handler that reads this property does not reach this
                        // branch again.
                        DynamicColorMode = Convert.ToBoolean(strResult);
                    }
                    mDynamicColorMode = Convert.ToBoolean(strResult);
                }

                // The stored flag takes effect only for A02 and A03. Every other product mode
                // reads false even when True is stored.
                return (bool)mDynamicColorMode && (ProductMode == enumProductMode.A02 || ProductMode == enumProductMode.A03);
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }
                regKey.SetValue("DynamicColorMode", value);

                mDynamicColorMode = value;

                NotifyPropertyChanged("DynamicColorMode");
                NotifyPropertyChanged("DynamicColorModeDefault");

                if (this.DynamicColorModeChanged != null)
                {
                    this.DynamicColorModeChanged((bool)mDynamicColorMode);
                }
            }
        }

        public bool DynamicColorModeDefault
        {
            get
            {
                return !this.DynamicColorMode;
            }
            set
            {
                // Compares with the raw stored flag, not with the product-gated getter. It writes
                // only when the stored flag equals value, which is when the flag must flip. While
                // the flag has not been read yet it is null, the comparison is false, and nothing
                // is written.
                if (this.mDynamicColorMode == value)
                {
                    this.DynamicColorMode = !value;
                }
            }
        }

        //------------------------ 사용자 지정 색상 ------------------------
        public System.Windows.Media.Color DynamicColor1
        {
            // Stored as hex text: six digits (RRGGBB) mean opaque, eight digits (AARRGGBB) carry
            // alpha. A missing or empty entry is replaced by the default and written back, which
            // is why the key is opened writable inside a getter. Any other length leaves all four
            // bytes at 0, giving fully transparent black. A non-hex digit makes Convert.ToInt32
            // throw FormatException.
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (string)regKey.GetValue("DynamicColor1", "");
                if (cStr == "")
                {
                    cStr = "FF0000";
                    regKey.SetValue("DynamicColor1", cStr);
                }

                byte[] ret = new byte[4];
                if (cStr.Length == 8)
                {
                    ret[0] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(6, 2), 16);
                }
                else if (cStr.Length == 6)
                {
                    ret[0] = (byte)255;
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                }

                // DynamicColor1Text is refreshed only here, as a side effect of reading the color.
                DynamicColor1Text = cStr;

                return System.Windows.Media.Color.FromArgb(ret[0], ret[1], ret[2], ret[3]);
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // Alpha is left out when it is 255, and the hex is lowercase. A=255, R=30, G=144,
                // B=255 gives "1e90ff", and red at A=128 gives "80ff0000"; the getter reads both
                // forms.
                string cStr = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);
                regKey.SetValue("DynamicColor1", cStr);

                // The brush is notified before the text because re-reading the brush runs the
                // color getter, and that getter refreshes DynamicColor1Text before the text's own
                // notification goes out.
                NotifyPropertyChanged("DynamicColor1Brush");
                NotifyPropertyChanged("DynamicColor1Text");

                // Each GrayInv brush checks its color against all lower-numbered colors. A change
                // to color 1 can therefore change the duplicate marking of colors 1 to 5.
                NotifyPropertyChanged("DynamicColor1BrushGrayInv");
                NotifyPropertyChanged("DynamicColor2BrushGrayInv");
                NotifyPropertyChanged("DynamicColor3BrushGrayInv");
                NotifyPropertyChanged("DynamicColor4BrushGrayInv");
                NotifyPropertyChanged("DynamicColor5BrushGrayInv");
            }
        }

        public System.Windows.Media.Color DynamicColor2
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (string)regKey.GetValue("DynamicColor2", "");
                if (cStr == "")
                {
                    cStr = "FFFF00";
                    // Same format, fallbacks and write-back as DynamicColor1.
                    regKey.SetValue("DynamicColor2", cStr);
                }

                byte[] ret = new byte[4];
                if (cStr.Length == 8)
                {
                    ret[0] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(6, 2), 16);
                }
                else if (cStr.Length == 6)
                {
                    ret[0] = (byte)255;
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                }

                DynamicColor2Text = cStr;

                return System.Windows.Media.Color.FromArgb(ret[0], ret[1], ret[2], ret[3]);
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);
                regKey.SetValue("DynamicColor2", cStr);

                NotifyPropertyChanged("DynamicColor2Brush");
                NotifyPropertyChanged("DynamicColor2Text");

                // Colors 3 to 5 compare against color 2, so GrayInv 2 to 5 are raised together.
                NotifyPropertyChanged("DynamicColor2BrushGrayInv");
                NotifyPropertyChanged("DynamicColor3BrushGrayInv");
                NotifyPropertyChanged("DynamicColor4BrushGrayInv");
                NotifyPropertyChanged("DynamicColor5BrushGrayInv");
            }
        }

        public System.Windows.Media.Color DynamicColor3
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (string)regKey.GetValue("DynamicColor3", "");
                if (cStr == "")
                {
                    cStr = "1E90FF";
                    regKey.SetValue("DynamicColor3", cStr);
                }

                byte[] ret = new byte[4];
                if (cStr.Length == 8)
                {
                    ret[0] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(6, 2), 16);
                }
                else if (cStr.Length == 6)
                {
                    ret[0] = (byte)255;
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                }

                DynamicColor3Text = cStr;

                return System.Windows.Media.Color.FromArgb(ret[0], ret[1], ret[2], ret[3]);
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);
                regKey.SetValue("DynamicColor3", cStr);

                NotifyPropertyChanged("DynamicColor3Brush");
                NotifyPropertyChanged("DynamicColor3Text");

                // Colors 4 and 5 compare against color 3.
                NotifyPropertyChanged("DynamicColor3BrushGrayInv");
                NotifyPropertyChanged("DynamicColor4BrushGrayInv");
                NotifyPropertyChanged("DynamicColor5BrushGrayInv");
            }
        }

        public System.Windows.Media.Color DynamicColor4
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (string)regKey.GetValue("DynamicColor4", "");
                if (cStr == "")
                {
                    cStr = "FFFFFF";
                    regKey.SetValue("DynamicColor4", cStr);
                }

                byte[] ret = new byte[4];
                if (cStr.Length == 8)
                {
                    ret[0] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(6, 2), 16);
                }
                else if (cStr.Length == 6)
                {
                    ret[0] = (byte)255;
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                }

                DynamicColor4Text = cStr;

                return System.Windows.Media.Color.FromArgb(ret[0], ret[1], ret[2], ret[3]);
            }

            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);
                regKey.SetValue("DynamicColor4", cStr);

                NotifyPropertyChanged("DynamicColor4Brush");
                NotifyPropertyChanged("DynamicColor4Text");

                // Color 5 compares against color 4.
                NotifyPropertyChanged("DynamicColor4BrushGrayInv");
                NotifyPropertyChanged("DynamicColor5BrushGrayInv");
            }
        }

        public System.Windows.Media.Color DynamicColor5
        {
            get
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (string)regKey.GetValue("DynamicColor5", "");
                if (cStr == "")
                {
                    cStr = "000000";
                    regKey.SetValue("DynamicColor5", cStr);
                }

                byte[] ret = new byte[4];
                if (cStr.Length == 8)
                {
                    ret[0] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(6, 2), 16);
                }
                else if (cStr.Length == 6)
                {
                    ret[0] = (byte)255;
                    ret[1] = (byte)Convert.ToInt32(cStr.Substring(0, 2), 16);
                    ret[2] = (byte)Convert.ToInt32(cStr.Substring(2, 2), 16);
                    ret[3] = (byte)Convert.ToInt32(cStr.Substring(4, 2), 16);
                }

                DynamicColor5Text = cStr;

                return System.Windows.Media.Color.FromArgb(ret[0], ret[1], ret[2], ret[3]);
            }
            set
            {
                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                string cStr = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);
                regKey.SetValue("DynamicColor5", cStr);

                NotifyPropertyChanged("DynamicColor5Brush");
                NotifyPropertyChanged("DynamicColor5Text");

                // No higher-numbered color compares against color 5, so only its own GrayInv brush
                // is raised.
                NotifyPropertyChanged("DynamicColor5BrushGrayInv");
            }
        }

        public System.Windows.Media.SolidColorBrush DynamicColor1Brush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.DynamicColor1 };
            }
            // Assignments are discarded, and the brush always reflects the stored color. Each read
            // builds a new brush from a fresh registry read.
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor2Brush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.DynamicColor2 };
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor3Brush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.DynamicColor3 };
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor4Brush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.DynamicColor4 };
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor5Brush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.DynamicColor5 };
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor1BrushGrayInv
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush() { Color = this.toGrayInv(DynamicColor1, false) };
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor2BrushGrayInv
        {
            get
            {
                System.Windows.Media.SolidColorBrush sb = new System.Windows.Media.SolidColorBrush();
                bool bError = false;
                // Red marks a color that repeats a lower-numbered one. Color equality compares all
                // four channels, so the same RGB with a different alpha does not count as a
                // repeat.
                if (DynamicColor2 == DynamicColor1)
                {
                    bError = true;
                }

                sb.Color = this.toGrayInv(DynamicColor2, bError);

                return sb;
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor3BrushGrayInv
        {
            get
            {
                System.Windows.Media.SolidColorBrush sb = new System.Windows.Media.SolidColorBrush();
                bool bError = false;
                if (DynamicColor3 == DynamicColor2 || DynamicColor3 == DynamicColor1)
                {
                    bError = true;
                }

                sb.Color = this.toGrayInv(DynamicColor3, bError);

                return sb;
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor4BrushGrayInv
        {
            get
            {
                System.Windows.Media.SolidColorBrush sb = new System.Windows.Media.SolidColorBrush();
                bool bError = false;
                if (DynamicColor4 == DynamicColor3 || DynamicColor4 == DynamicColor2 || DynamicColor4 == DynamicColor1)
                {
                    bError = true;
                }

                sb.Color = this.toGrayInv(DynamicColor4, bError);

                return sb;
            }
            set { }
        }
        public System.Windows.Media.SolidColorBrush DynamicColor5BrushGrayInv
        {
            get
            {
                System.Windows.Media.SolidColorBrush sb = new System.Windows.Media.SolidColorBrush();
                bool bError = false;
                if (DynamicColor5 == DynamicColor4 || DynamicColor5 == DynamicColor3 || DynamicColor5 == DynamicColor2 || DynamicColor5 == DynamicColor1)
                {
                    bError = true;
                }

                sb.Color = this.toGrayInv(DynamicColor5, bError);

                return sb;
            }
            set { }
        }

        public string DynamicColor1Text { get; set; }
        public string DynamicColor2Text { get; set; }
        public string DynamicColor3Text { get; set; }
        public string DynamicColor4Text { get; set; }
        public string DynamicColor5Text { get; set; }


        /// <summary>
        /// Returns red when isError. Otherwise the RGB channels are inverted and weighted
        /// 0.3/0.59/0.11: a weight above 128 gives white, and 128 or below gives black. Red FF0000
        /// inverts to (0,255,255), and 150.45 + 28.05 = 178.5 gives white. White FFFFFF inverts to
        /// 0 and gives black. Alpha never affects the result.
        /// </summary>
        private System.Windows.Media.Color toGrayInv(System.Windows.Media.Color c, bool isError)
        {
            if (!isError)
            {
                // bitmask ^ 1111 1111 (255)
                c.R = System.Convert.ToByte(c.R ^ 255);
                c.G = System.Convert.ToByte(c.G ^ 255);
                c.B = System.Convert.ToByte(c.B ^ 255);

                // 흑백 변환
                double weight = c.R * 0.3 + c.G * 0.59 + c.B * 0.11; ;
                if (128 < weight)
                    return System.Windows.Media.Colors.White;
                else
                    return System.Windows.Media.Colors.Black;

            }

            return System.Windows.Media.Colors.Red;
        }
        public void Notify(string p)
        {
            NotifyPropertyChanged(p);
        }
        //---------------------


        public string getUClassAgentExeName()
        {
            // Any title not listed below gives the default name, and so does the case with no
            // Application. The MainWindow requirement of OemLogoMainMenu2013 applies here too.
            string result = "PowerclassTeacher.exe";

            if (System.Windows.Application.Current != null)
            {
                switch (System.Windows.Application.Current.MainWindow.Title)
                {
                    case "PowerOffice":
                        result = "PowerOfficeManager.exe";
                        break;
                    case "PowerOffice2":
                        result = "PowerOfficeManager.exe";
                        break;
                    case "e-Writing":
                        result = "e-WritingManager.exe";
                        break;
                }
            }

            return result;
        }

        public string getUClassAgentName()
        {
            // Removes every ".exe" in the name, so "e-WritingManager.exe" gives
            // "e-WritingManager".
            string result = this.getUClassAgentExeName().Replace(".exe", "");
            return result;
        }

        // 한국어 환경에서 PenTouch.MainMenu.settData.PenAdvancedData.STR_PEN_SENSITIVITY 값이 0.5, 0.02, 1.5 이여도 healthcheck 에서는 0.00005, 0.04, 5.0 처럼 4자리가 나와서 double.parse 로는 제어 할수 없음
        public static double ToDouble(string strValue, double p)
        {
            return CNativeWIN32.ToDouble(strValue, p);
        }

        //------------------------------------------

        //------------------------------------------
        private System.Nullable<bool> m_UseEraseA = null;
        private System.Nullable<bool> m_UseEraseC = null;
        /// <summary>
        /// Read once and cached. A missing entry counts as on, and any stored value other than 0 is
        /// on. The setter writes DWORD 1 or 0, whose text form the getter compares with "0".
        /// </summary>
        public bool UseEraseA
        {
            get
            {
                if (m_UseEraseA == null)
                {
                    RegistryKey regKey;
                    regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    string strValue = regKey.GetValue("UseEraseA", "1").ToString();
                    if (strValue != "0") m_UseEraseA = true;
                    else m_UseEraseA = false;
                }

                return (bool)m_UseEraseA;
            }
            set
            {
                m_UseEraseA = value;

                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                if (value)
                {
                    regKey.SetValue("UseEraseA", 1);
                }
                else
                {
                    regKey.SetValue("UseEraseA", 0);
                }

                // The two A03BottomLeft properties are complements, with exactly one of them
                // Visible, so both are raised.
                NotifyPropertyChanged("A03BottomLeftEraseA");
                NotifyPropertyChanged("A03BottomLeftEraseB");
            }
        }
        public bool UseEraseC
        {
            get
            {
                if (m_UseEraseC == null)
                {
                    RegistryKey regKey;
                    regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    string strValue = regKey.GetValue("UseEraseC", "1").ToString();
                    if (strValue != "0") m_UseEraseC = true;
                    else m_UseEraseC = false;
                }

                return (bool)m_UseEraseC;
            }
            set
            {
                m_UseEraseC = value;

                RegistryKey regKey;
                regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                if (value)
                {
                    regKey.SetValue("UseEraseC", 1); 
                }
                else
                {
                    regKey.SetValue("UseEraseC", 0);
                }

                // The two A03BottomRight properties are complements, so both are raised.
                NotifyPropertyChanged("A03BottomRightEraseC");
                NotifyPropertyChanged("A03BottomRightEraseD");
            }
        }

        public Visibility A03BottomLeftEraseA
        {
            get
            {
                if (UseEraseA)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public Visibility A03BottomLeftEraseB
        {
            get
            {
                if (!UseEraseA)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public Visibility A03BottomRightEraseC
        {
            get
            {
                if (UseEraseC)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public Visibility A03BottomRightEraseD
        {
            get
            {
                if (!UseEraseC)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// CurrentScreen must be set first. Divides the working-area pixels by ratioX, so 1920 at a
        /// ratioX of 1.5 gives 1280. A ratioX of 0 gives positive infinity rather than an
        /// exception, because the division is done in double.
        /// </summary>
        public static double getCurrentScreenWidth()
        {
            return CurrentScreen.WorkingArea.Width / PenTouchCommon.RegHelperCom.ratioX;
        }
        public static double getCurrentScreenHeight()
        {
            return CurrentScreen.WorkingArea.Height / PenTouchCommon.RegHelperCom.ratioX;
        }
        /// <summary>
        /// NaN is the only double that is not equal to itself.
        /// </summary>
        public static bool IsNaN(double d)
        {
            return !(d == d);
        }

    }


}
