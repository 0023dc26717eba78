/*
 * Reads and writes per-user application settings, most of them as named values under the registry
 * key strKey in the current user hive, with RunAsAdmin kept in an INI file instead. Many
 * properties cache their value in a nullable field after the first read. When the stored value is
 * empty they fill in a product-dependent default and write it back, and they raise
 * NotifyPropertyChanged so bound UI refreshes. SetDefaults resets settings by passing value names
 * to removeReg, nulling the matching cache fields so the next getter read goes back to storage,
 * and raising change notifications. Several value names depend on ProductMode or on OEM product
 * properties.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.IO;
using MyCtrlLib;
using System.Windows.Controls;
using PowerInkLib;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Management;
using PenTouchCommon;

namespace ValdeFen
{
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        /////////////////////////////////////////////////////////////////////////

        internal void SetDefaults()
        {
            // Each reset nulls the cache field and calls removeReg for the same name, so the
            // property's lazy getter reads from storage again instead of returning the old cached
            // value. The NotifyPropertyChanged that follows makes bindings fetch that fresh value.
            this.m_RGInfiniteBlackBoardDistanceSet = null;
            removeReg("RGInfiniteBlackBoardDistanceSet");
            NotifyPropertyChanged("RGInfiniteBlackBoardDistanceSet");
            mLanguageIndex = null;
            removeReg("LanguageIndex");
            // CheckedWndStarted and AlwaysTopMost are assigned through their properties rather
            // than their fields, so whatever their setters do also runs here.
            this.CheckedWndStarted = false;
            this.AlwaysTopMost = true;
            this.mCheckedPaletteAutoHide = false;
            this.readCheckedPaletteAutoHide = false;
            removeReg("CheckedPaletteAutoHide");
            this.m_IsMainMenuAutoHide = null;
            removeReg("IsMainMenuAutoHide");
            NotifyPropertyChanged("IsMainMenuAutoHide");
            removeReg("CheckedDivisonBorder");
            // Only the border visibility property for the current window mode is notified; in any
            // other mode neither notification is raised.
            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.ELECTRONIC_BOARD)
            {
                NotifyPropertyChanged("VisibilityBorderBoardMode");
            }
            else if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.PENTOUCH)
            {
                NotifyPropertyChanged("VisibilityBorderPTMode");
            }
            // Both BottomColorBarDisplay and VisibilityBottomColorBarDisplay are notified, so each
            // binding that uses either name re-reads.
            removeReg("BottomColorBarDisplay");
            NotifyPropertyChanged("BottomColorBarDisplay");
            NotifyPropertyChanged("VisibilityBottomColorBarDisplay");
            this.mUseTooltipInfo = false;
            this.readUseTooltipInfo = false;
            removeReg("UseTooltipInfo");
            removeReg("UsePaletteFloat");
            this.mIsUserCursorUse = null;
            removeReg("IsUserCursorUse");
            this.mIsCursorAutoHide = null;
            removeReg("IsCursorAutoHide");
            this.m_IsHColorMemoryUse = null;
            removeReg("IsHColorMemoryUse");
            removeReg("IsHColorMemoryUseInv");
            // UndoEffectGroup_Mode is set to 2 through its property, and the related properties
            // named after it are notified so their bound controls re-evaluate.
            this.UndoEffectGroup_Mode = 2;
            NotifyPropertyChanged("UndoEffectGroup_Mode");
            NotifyPropertyChanged("IsUseBackgroundImageFilter");
            NotifyPropertyChanged("UndoEffectGroup_UndoRedoGroup");
            NotifyPropertyChanged("UndoEffectGroup_EffectGroup");
            this.mIsCursorAutoHide = null;
            removeReg("IsCursorAutoHide");
            this.m_CursorType = null;
            removeReg("CursorType");
            NotifyPropertyChanged("CursorType");
            // Cursor size and opacity get the fixed values 0.3 and 1.0 written straight to their
            // fields, and the notifications go to the Pro variants of those properties rather than
            // to the fields' own names.
            this.m_PointerCursorSize = 0.3;
            removeReg("PointerCursorSize");
            NotifyPropertyChanged("PointerCursorSizePro");
            this.m_CursorOpacity = 1.0;
            removeReg("CursorOpacity");
            NotifyPropertyChanged("CursorOpacityPro");
            removeReg("CheckedMainLeftToRight");

            // The Lite product stores its menu layout under separate value names, so only the set
            // matching ProductMode is removed. The PENTOUCH2016/A01–A03 branch and the final else
            // remove the same names.
            if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENLITE)
            {
                removeReg("ProgramMainArray_Lite");
                removeReg("MenuSizeRatio_Lite");
            }
            else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCH2016 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA01 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA02 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA03)
            {
                removeReg("ProgramMainArray");
                removeReg("MenuSizeRatio");
            }
            else
            {
                removeReg("ProgramMainArray");
                removeReg("MenuSizeRatio");
            }

            // Notifications follow a separate product split: PENTOUCHPENMINI gets MenuSizeRatioUD,
            // PENLITE gets MenuSizeRatio_Lite, and every other mode gets MenuSizeRatio.
            if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHPENMINI)
            {
                NotifyPropertyChanged("MenuSizeRatioUD");
            }
            else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENLITE)
            {
                NotifyPropertyChanged("MenuSizeRatio_Lite");
            }
            else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCH2016 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA01 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA02 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA03)
            {
                NotifyPropertyChanged("MenuSizeRatio");
            }
            else
            {
                NotifyPropertyChanged("MenuSizeRatio");
            }

            // The Pro ratio property to notify is also chosen per product: MenuSizeRatioPro_Lite
            // for PENLITE, MenuSizeRatioPro2016 for PENTOUCH2016 and A01–A03, and MenuSizeRatioPro
            // otherwise.
            if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENLITE)
                {
                    NotifyPropertyChanged("MenuSizeRatioPro_Lite");
                }
                else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCH2016 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA01 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA02 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PENTOUCHA03)
                {
                    NotifyPropertyChanged("MenuSizeRatioPro2016");
                }
                else
                {
                    NotifyPropertyChanged("MenuSizeRatioPro");
                }

            // Reads MenuSizeRatio and assigns the same value back, so the property's setter runs
            // once after the stored names have been removed.
            this.MenuSizeRatio += 0;
            removeReg("ScreenNaviSpeed");
            this.mPPTControlHide = false;
            removeReg("PPTControlHide");
            NotifyPropertyChanged("PPTControlHideVisibility");
            NotifyPropertyChanged("PPTControlHideVisibility2");
            removeReg("PPTControlOpacity");
            NotifyPropertyChanged("PPTControlOpacityPro");
            this.mPPTSlideAutoMin = null;
            removeReg("PPTSlideAutoMin");
            this.mPPTMainWindowAutoMin = null;
            removeReg("PPTMainWindowAutoMin");
            removeReg("PPTModeMainWindowOpacity");
            NotifyPropertyChanged("PPTModeMainWindowOpacity2");
            NotifyPropertyChanged("PPTModeMainWindowOpacityPro");

            // PTModeAutoSave is cached as -1 rather than null, and the five numbered variants are
            // notified so each bound option re-reads its state.
            removeReg("PTModeAutoSave");
            this.mPTModeAutoSave = -1;
            NotifyPropertyChanged("PTModeAutoSave1");
            NotifyPropertyChanged("PTModeAutoSave2");
            NotifyPropertyChanged("PTModeAutoSave4");
            NotifyPropertyChanged("PTModeAutoSave6");
            NotifyPropertyChanged("PTModeAutoSave7");

            removeReg("AlwaysShowDesktopPTMODE");
            this.m_AlwaysShowDesktopPTMODE = null;
            NotifyPropertyChanged("AlwaysShowDesktopPTMODE");

            // Once these two caches are nulled, the next UsingTrayMode and UsingTrayAlways reads
            // find no stored value and write their product defaults back through their setters.
            removeReg("UsingTrayMode");
            this.mUsingTrayMode = null;
            NotifyPropertyChanged("UsingTrayMode");

            removeReg("UsingTrayAlways");
            this.mUsingTrayAlways = null;
            NotifyPropertyChanged("UsingTrayAlways");

            // PowerPointPPTMethod is a static member of PowerInkWindow and is reset to 0 here,
            // alongside removing the stored value.
            removeReg("PPT_PresentationMethod");
            PowerInkWindow.PowerPointPPTMethod = 0;
            NotifyPropertyChanged("PPT_PresentationMethod");

            // RunAsAdmin lives in the INI file rather than the registry, so it is reset by writing
            // an empty string. The RunAsAdmin getter treats an empty entry as missing and falls
            // back to RunAsAdmin_Static_Default. The directory is created first, as the RunAsAdmin
            // setter also does.
            mRunAsAdmin = null;
            if (!System.IO.Directory.Exists(App.DIR_PUBLIC_APP_CERTIFICATION))
            {
                System.IO.Directory.CreateDirectory(App.DIR_PUBLIC_APP_CERTIFICATION);
            }
            App.inifile.WriteValue(App.DEFAULT_SECTION, "RunAsAdmin", ""); // default 값 강제로 넣기
            NotifyPropertyChanged("RunAsAdmin");

            removeReg("NormalPenPenTipType");
            NotifyPropertyChanged("NormalPenPenTipType");
            this.m_UseTouchInterpolation = null;
            removeReg("UseTouchInterpolation");
            NotifyPropertyChanged("UseTouchInterpolation");
            removeReg("DynamicColorMode");
            // DynamicColorMode is cached on the shared RegHelperCom instance, so that field is
            // cleared and the notification is raised through that object rather than this one.
            RegHelperCom.Instance.mDynamicColorMode = null;
            RegHelperCom.Instance.Notify("DynamicColorMode");
            removeReg("UsingSoftkey");
            NotifyPropertyChanged("UsingSoftkey");
            removeReg("IsCheckedUnipen");
            NotifyPropertyChanged("IsCheckedUnipen");
            ///////////////////////////////////////////////////////////////////////

            removeReg("FlickModeAutoDisable");
            NotifyPropertyChanged("FlickModeAutoDisable");

            // The web camera resolution cache is set directly to DEFWEBCAMRESOL640x480 instead of
            // being nulled.
            removeReg("WebCameraResolution");
            this.mWebCameraResolution = DEFWEBCAMRESOL640x480;
            NotifyPropertyChanged("WebCameraResolution");

            removeReg("UseWebCam2017");
            NotifyPropertyChanged("UseWebCam2017");

            this.m_UseMultiWebCam = null;
            removeReg("UseMultiWebCam");
            NotifyPropertyChanged("UseMultiWebCam");

            removeReg("DocConvertQuility789Pro");
            NotifyPropertyChanged("DocConvertQuility789Pro");

            removeReg("RecentRecycleDate");
            NotifyPropertyChanged("RecentRecycleDate");
            removeReg("RecycleWarningGB");
            NotifyPropertyChanged("RecycleWarningGB");

            removeReg("emr_eraser_size");       // 전자펜 지우개 크기
            this.m_emr_eraser_size = null;
            NotifyPropertyChanged("emr_eraser_size");

            removeReg("emr_eraser_fix_size_mode");
            this.m_emr_eraser_fix_size_mode = null;
            NotifyPropertyChanged("emr_eraser_fix_size_mode");

            removeReg("SysDrvFreeWarningLimitMB");
            this.m_SysDrvFreeWarningLimitMB = null;
            NotifyPropertyChanged("SysDrvFreeWarningLimitMB");

            removeReg("UseMultiWebCamFirstCheck");
            NotifyPropertyChanged("UseMultiWebCamFirstCheck");

            removeReg("UseScreenFitControl");
            this.m_UseScreenFitControl = null;
            NotifyPropertyChanged("UseScreenFitControl");

            removeReg("AreaExpantionInitScale250");
            this.m_AreaExpantionInitScale250 = null;
            NotifyPropertyChanged("AreaExpantionInitScale250");

            // m_GetBeginnerMode is only uncached; no stored value is removed and no notification
            // is raised for it.
            this.m_GetBeginnerMode = null;

            removeReg("UseTwoFingerGesture");
            NotifyPropertyChanged("UseTwoFingerGesture");

            removeReg("AllowStylusLongClick");
            NotifyPropertyChanged("AllowStylusLongClick");

            removeReg("EMREraserOpacity100");
            NotifyPropertyChanged("EMREraserOpacity100");
            NotifyPropertyChanged("EMREraserOpacity");

            // The long-click cache is cleared, and EMRResponseTimeAreaVisible is notified
            // alongside UseEMRLongClick.
            this.m_UseEMRLongClick = null;
            removeReg("UseEMRLongClick");
            NotifyPropertyChanged("UseEMRLongClick");
            NotifyPropertyChanged("EMRResponseTimeAreaVisible");

            // The cache cleared is m_LongClickSafeCoeff while the stored value removed is
            // LongClickInterval; both property names are notified.
            this.m_LongClickSafeCoeff = null;
            removeReg("LongClickInterval");
            NotifyPropertyChanged("LongClickInterval");
            NotifyPropertyChanged("LongClickSafeCoeff");

            this.m_RGLatestBoardDataGesture = null;
            removeReg("RGLatestBoardDataGesture");
            NotifyPropertyChanged("RGLatestBoardDataGesture");

            this.m_UseMouseLongClick = null;
            removeReg("UseMouseLongClick");
            NotifyPropertyChanged("UseMouseLongClick");
            NotifyPropertyChanged("MouseResponseTimeAreaVisible");

            // GrayscaleLevel is reset through its property, so its setter runs last, after every
            // other reset.
            this.GrayscaleLevel = 0;
        }

        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 해당 레지스터리가 존재하는지 확인
        /// </summary>
        /// <param name="p">항목명</param>
        /// <returns>존재하면 true</returns>
        internal static bool RegKeyExists(string p)
        {
            // Returns true only when strKey plus Utils.SEPA plus p opens as a subkey, so p names a
            // subkey, not a value under strKey.
            RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey + Utils.SEPA + p, true);
            if (k == null)
                return false;
            return true;
        }

        /// <summary>
        /// Plain wrapper over m_UseMouseElecBoard with no registry access and no change
        /// notification.
        /// </summary>
        public bool UseMouseElecBoard
        {
            set { m_UseMouseElecBoard = value; }
            get { return m_UseMouseElecBoard; }
        }

        public int ProcessState
        {
            // Read on each access with no cache. PENLITE uses ProcessState_Lite and every other
            // product uses ProcessState, and a missing value yields 1. The (int) cast expects a
            // DWORD, which is what the setter stores.
            get
            {
                //레지스터리 확인
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                // A missing strKey is created, so the key is never null past this point.
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                if(ProductMode == RegHelperCom.enumProductMode.PENLITE)
                {
                    return (int)k.GetValue("ProcessState_Lite", 1);
                }
                else if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH2016 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA01 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA02 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA03)
                {
                    return (int)k.GetValue("ProcessState", 1);
                }
                else
                {
                    return (int)k.GetValue("ProcessState", 1);
                }


            }
            // SetValue with an int writes a DWORD, matching the getter's cast. For example,
            // setting 3 under PENLITE writes ProcessState_Lite = 3 and leaves ProcessState
            // untouched.
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                if (ProductMode == RegHelperCom.enumProductMode.PENLITE)
                {
                    k.SetValue("ProcessState_Lite", value);
                }
                else if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH2016 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA01 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA02 ||
                    ProductMode == RegHelperCom.enumProductMode.PENTOUCHA03)
                {
                    k.SetValue("ProcessState", value);
                }
                else
                {
                    k.SetValue("ProcessState", value);
                }
                NotifyPropertyChanged("ProcessState");
            }
        }

        /// <summary>
        /// Cached in mUsingTrayMode after the first read. SetDefaults clears the cache and deletes
        /// the registry value, so the next read falls back to the product default.
        /// </summary>
        public bool UsingTrayMode
        {
            get
            {
                if (mUsingTrayMode == null)
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                    if (k == null)
                    {
                        k = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    string value = (string)k.GetValue("UsingTrayMode", "");
                    // PENTOUCH2016 always reads as false, whatever is stored. Because the value is
                    // then non-empty, it is cached but not written back.
                    if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH2016)
                    {
                        value = "False";
                    }
                    // An empty value means nothing is stored. PENTOUCHPENMINI defaults to true and
                    // other products to false, and the default is persisted through the setter,
                    // which also raises the change notification.
                    if (value == "")
                    {
                        if (ProductMode == RegHelperCom.enumProductMode.PENTOUCHPENMINI)
                        {
                            value = "True";
                        }
                        else
                        {
                            value = "False";
                        }
                        this.UsingTrayMode = Convert.ToBoolean(value);
                    }

                    this.mUsingTrayMode = Convert.ToBoolean(value);
                }

                if (mUsingTrayMode == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // SetValue with a bool stores its string form, "True" or "False", which is why the
                // getter casts to string and converts with Convert.ToBoolean.
                k.SetValue("UsingTrayMode", value);
                mUsingTrayMode = value;
                NotifyPropertyChanged("UsingTrayMode");
            }
        }

        public bool UsingTrayAlways
        {
            get
            {
                // PENLITE always reports false without reading or caching the registry.
                if (ProductMode == RegHelperCom.enumProductMode.PENLITE)
                {
                    return false;
                }
                if (mUsingTrayAlways == null)
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                    if (k == null)
                    {
                        k = Registry.CurrentUser.CreateSubKey(strKey);
                    }


                    string value = (string)k.GetValue("UsingTrayAlways", "");
                    // A missing value defaults to false and is written back through the setter,
                    // which raises UsingTrayAlways before the cache is filled.
                    if (value == "")
                    {
                        value = "False";
                        this.UsingTrayAlways = Convert.ToBoolean(value);
                    }

                    this.mUsingTrayAlways = Convert.ToBoolean(value);
                }

                if (mUsingTrayAlways == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                k.SetValue("UsingTrayAlways", value);
                mUsingTrayAlways = value;
                NotifyPropertyChanged("UsingTrayAlways");
            }
        }

        // ProcessHWND는 App.cs에서도 별도로 부르고 있습니다.
        public Int32 ProcessHWND
        {
            get
            {
                // The value name comes from PROCESSHWND_OR2. GetValue's result goes through
                // ToString, so it reads the same whether stored as a DWORD by the setter or as
                // text. A missing value becomes 0, which is stored through the setter before being
                // cached.
                if (mProcessHWND == null)
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                    if (k == null)
                    {
                        k = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    String value = "";
                    Object o = k.GetValue(this.PROCESSHWND_OR2, "");
                    value = o.ToString();
                    if (value == "")
                    {
                        value = "0";
                        this.ProcessHWND = Convert.ToInt32(value);
                    }

                    this.mProcessHWND = Convert.ToInt32(value);
                }
                return mProcessHWND.Value;
            }
            set
            {
                // The cache is updated first. The value is then written as a DWORD under
                // PROCESSHWND_OR2, and for one specific OemProductCode it is also written under
                // ProcessHWND. No change notification is raised.
                this.mProcessHWND = value;

                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                k.SetValue(this.PROCESSHWND_OR2, value);
                if (this.OemProductCode == "{157BA90D-5682-486E-8CED-BA3374BCC2DD}")
                {
                    k.SetValue("ProcessHWND", value);
                }
            }
        }

        /// <summary>
        /// Write-only: each assignment stores the int as a DWORD named ProcessWithUClass, with no
        /// getter and no notification.
        /// </summary>
        public Int32 ProcessWithUClass
        {
            set
            {
                
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                k.SetValue("ProcessWithUClass", value);
            }
        }

        public bool isMultiTouchReady
        {
            get { return m_isMultiTouchReady; }
            set
            {
                this.m_isMultiTouchReady = value;
                NotifyPropertyChanged("isMultiTouchReady");
            }
        }

        public static bool RunAsAdmin_Static_Default
        {
            // value starts as an empty string, so the default branch always runs: PENTOUCH2016
            // gives true and every other product false. The result goes into the static
            // mRunAsAdmin, shared with the instance RunAsAdmin property, and is computed only
            // while that cache is null.
            get
            {
                if (mRunAsAdmin == null)
                {
                    String value;
                    value = "";
                    if (value == "")
                    {
                        if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH2016)
                        {
                            value = "True";
                        }
                        else
                        {
                            value = "False";
                        }
                    }

                    if (Convert.ToBoolean(value))
                    {
                        mRunAsAdmin = Convert.ToBoolean(value);
                    }
                    else
                    {
                        mRunAsAdmin = Convert.ToBoolean(value);
                    }
                }
                if (mRunAsAdmin == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool RunAsAdmin
        {
            get
            {
                // Reads RunAsAdmin from DEFAULT_SECTION of App.inifile, but only when the file at
                // DIR_PUBLIC_APP_CERTIFICATION_ENV_INI exists. A missing file or empty entry falls
                // back to the product default. For example, PENTOUCH2016 with an empty entry gets
                // "True" from Convert.ToString and caches true.
                if (mRunAsAdmin == null)
                {
                    String value;

                    value = "";
                    if (File.Exists(App.DIR_PUBLIC_APP_CERTIFICATION_ENV_INI))
                    {
                        value = App.inifile.ReadValue(App.DEFAULT_SECTION, "RunAsAdmin");
                    }
                    if (value == "")
                    {
                        value = Convert.ToString(RunAsAdmin_Static_Default);
                    }

                    mRunAsAdmin = Convert.ToBoolean(value);
                }

                if (mRunAsAdmin == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Caches the value in the static field, so every instance sees it. It then makes sure
            // DIR_PUBLIC_APP_CERTIFICATION exists and writes "True" or "False" into the INI file
            // before notifying.
            set
            {
                mRunAsAdmin = value;

                if (!System.IO.Directory.Exists(App.DIR_PUBLIC_APP_CERTIFICATION))
                {
                    System.IO.Directory.CreateDirectory(App.DIR_PUBLIC_APP_CERTIFICATION);
                }

                App.inifile.WriteValue(App.DEFAULT_SECTION, "RunAsAdmin", mRunAsAdmin.ToString());
                NotifyPropertyChanged("RunAsAdmin");
            }
        }

        public Int32 PageExplorer_total_fade_milisec
        {
            get
            {
                // Opened writable because the getter may seed a missing value or write a clamped
                // one back. Nothing is cached, so each read parses the stored text again.
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                String value = (string)k.GetValue("PageExplorer_total_fade_milisec", "");
                if (value == "")
                {
                    // A missing value is seeded with "3", the lower bound of the accepted range.
                    value = "3"; // 기본값
                    k.SetValue("PageExplorer_total_fade_milisec", value);
                }
                // Convert.ToInt32 throws on non-numeric text.
                int r = Convert.ToInt32(value);

                // Clamps to 3..6000 and writes back through the setter, which also notifies, only
                // when clamping changed the value. For example, a stored "10000" returns 6000 and
                // rewrites the value as "6000"; a stored "500" is returned with no write.
                bool isCorrect = false;
                if (r < 3)
                {
                    r = 3;
                    isCorrect = true;
                }
                else if (6000 < r)
                {
                    r = 6000;
                    isCorrect = true;
                }
                if (isCorrect)
                {
                    PageExplorer_total_fade_milisec = r;
                }
                return r;
            }
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // Stores the number as text, matching the getter's string cast; a DWORD here would
                // make that cast throw InvalidCastException.
                k.SetValue("PageExplorer_total_fade_milisec", value.ToString());
                NotifyPropertyChanged("PageExplorer_total_fade_milisec");
            }
        }

        public int UClassHWND
        {
            // Read-only and uncached: the stored UClassHWND value is converted with
            // Convert.ToInt32, giving 0 when missing.
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                int r = Convert.ToInt32(k.GetValue("UClassHWND", 0));
                return r;
            }
        }

        public int AgentHWND
        {
            // The source is chosen by PowerInkWindow.Instance.confirmedConfMode. Mode 0 returns 0
            // without reading anything. Modes 1 and 2 read AgentHWND from one of two fixed agent
            // config keys, returning -1 if that key does not exist and 0 if the key exists without
            // the value. Any other mode throws NotImplementedException.
            get
            {
                int retval = -1;
                if (PowerInkWindow.Instance.confirmedConfMode == 0)
                {
                    return 0;
                }
                else if (PowerInkWindow.Instance.confirmedConfMode == 1 )
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(
                        "Software\\DrariBex\\PowerConfAgent\\Config", true);
                    if (null != k)
                    {
                        retval = Convert.ToInt32(k.GetValue("AgentHWND", 0));
                    }
                    return retval;
                }
                else if (PowerInkWindow.Instance.confirmedConfMode == 2)
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(
                        "Software\\www.caltetec.com\\PowerConfAgent\\Config", true);
                    if (null != k)
                    {
                        retval = Convert.ToInt32(k.GetValue("AgentHWND", 0));
                    }
                    return retval;
                }
                throw new NotImplementedException("AgentHWND?");
            }
        }

        public string RunAsAdminFailDate
        {
            // When RunAsAdminFailDate is missing, an empty string is written so the value exists
            // afterwards, and empty is returned.
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                String value = (string)k.GetValue("RunAsAdminFailDate", "");

                if (value == "")
                {
                    value = "";
                    k.SetValue("RunAsAdminFailDate", value);
                }

                return value;
            }
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // A null assignment is ignored and leaves the stored value unchanged; no change
                // notification is raised for any assignment.
                if (value != null)
                {
                    k.SetValue("RunAsAdminFailDate", value);
                }
            }
        }

        public bool UseTouchInterpolation
        {
            get
            {
                // Cached in m_UseTouchInterpolation after the first read, and a missing value is
                // seeded with "False". The key is disposed once read, and SetDefaults clears the
                // cache so the next read goes back to the registry.
                if (m_UseTouchInterpolation == null)
                {
                    RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (k == null)
                    {
                        k = Registry.CurrentUser.CreateSubKey(strKey);
                    }

                    String value = (string)k.GetValue("UseTouchInterpolation", "");

                    if (value == "")
                    {
                        value = Convert.ToString(false);
                        k.SetValue("UseTouchInterpolation", value);
                    }
                    k.Dispose();
                    m_UseTouchInterpolation = Convert.ToBoolean(value);
                }
                return (bool)m_UseTouchInterpolation;
            }
            set
            {
                // Stores the "True"/"False" text, disposes the key, then updates the cache and
                // notifies.
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                k.SetValue("UseTouchInterpolation", value.ToString());
                k.Dispose();
                m_UseTouchInterpolation = value;
                NotifyPropertyChanged("UseTouchInterpolation");
            }
        }

        public int RunAsAdminFailCount
        {
            get
            {
                // The setter stores a DWORD, read back here with an (int) cast, giving 0 when
                // missing. Nothing is cached.
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                return (int)k.GetValue("RunAsAdminFailCount", 0);
            }
            set
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                k.SetValue("RunAsAdminFailCount", value);
                NotifyPropertyChanged("RunAsAdminFailCount");
            }
        }

        public float NoticeLine40
        {
            get
            {
                return m_NoticeLine40;

            }
            set
            {
                m_NoticeLine40 = value;
                NotifyPropertyChanged("NoticeLine40");
            }
        }

        public Visibility NoticeLineUnitLabelVisiblility
        {
            get
            {
                return m_NoticeLineUnitLabelVisiblility;

            }
            set
            {
                m_NoticeLineUnitLabelVisiblility = value;
                NotifyPropertyChanged("NoticeLineUnitLabelVisiblility");
            }
        }

        public bool IsScreenBlockVisible
        {
            get
            {
                return m_IsScreenBlockVisible;
            }
            set
            {
                // The value is also copied to RegHelperCom.Instance, so the shared settings object
                // holds the same flag as this one.
                m_IsScreenBlockVisible = value;
                RegHelperCom.Instance.IsScreenBlockVisible = value;
                NotifyPropertyChanged("IsScreenBlockVisible");
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /////////////////////////////////////////////////////////////////////////

        internal void doNofityRunAsAdmin(string p)
        {
            // Clears the static RunAsAdmin cache so the next RunAsAdmin read returns to the INI
            // file, then raises a notification under the caller-supplied name p.
            mRunAsAdmin = null;
            NotifyPropertyChanged(p);
        }

        internal string getRegFile(string regstree_path)
        {
            // Returns the text stored under the value name regstree_path, or "" when missing. In
            // that case an empty value is created, so the name exists after the first call. The
            // (string) cast expects a text value.
            RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
            if (k == null)
            {
                k = Registry.CurrentUser.CreateSubKey(strKey);
            }

            String value = (string)k.GetValue(regstree_path, "");

            if (value == "")
            {
                value = "";
                k.SetValue(regstree_path, value);
            }
            return value;
        }

        //메뉴크기비율 
        public double MenuSizeRatio2016
        {
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // result keeps 1.0 if reading or parsing throws, because the empty catch leaves it
                // unchanged. All three product branches below read the same name with the same
                // default "1".
                double result = 1.0; // 기본값
                if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH)
                {
                    result = 1.0; // 기본값
                }

                try
                {
                    String value;
                    if (ProductMode == RegHelperCom.enumProductMode.PENTOUCH)
                    {
                        value = (string)k.GetValue("MenuSizeRatio2016", "1");
                    }
                    else if (ProductMode == RegHelperCom.enumProductMode.PENTOUCHPENMINI)
                    {
                        value = (string)k.GetValue("MenuSizeRatio2016", "1");
                    }
                    else
                    {
                        value = (string)k.GetValue("MenuSizeRatio2016", "1");
                    }

                    result = Utils.ToDouble(value, 0d);
                }
                catch (Exception)
                {
                }

                // Every read copies the result to RegHelperCom.Instance.MenuSizeRatio2016, so
                // reading also keeps the shared object in step.
                RegHelperCom.Instance.MenuSizeRatio2016 = result;

                return result;
            }
            set
            {
                // Any value of 7 or more is replaced by 0.7. The double is rounded to three
                // decimals and stored as its string form, which the getter's string cast reads
                // back, while the shared object gets the unrounded value. For example, 1.23456 is
                // stored as 1.235 while RegHelperCom receives 1.23456.
                if (value >= 7)
                {
                    value = 0.7;
                }
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                k.SetValue("MenuSizeRatio2016", Math.Round(value, 3));
                RegHelperCom.Instance.MenuSizeRatio2016 = value;

                NotifyPropertyChanged("MenuSizeRatio2016");
                NotifyPropertyChanged("MenuSizeRatioPro2016");
            }
        }

        public double MenuSizeRatio2018
        {
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Follows the MenuSizeRatio2016 pattern, with 0.7 as both the missing-value text
                // and the fallback when reading throws.
                double result = 0.7;
                try
                {
                    String value;
                    value = (string)k.GetValue("MenuSizeRatio2018", "0.7");

                    result = Utils.ToDouble(value, 0d);
                }
                catch (Exception)
                {
                }

                RegHelperCom.Instance.MenuSizeRatio2018 = result;

                return result;
            }
            set
            {
                // The same cap applies: assigning 8 stores 0.7, while 6.5 is kept and stored
                // rounded to three decimals.
                if (value >= 7)
                {
                    value = 0.7;
                }
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                k.SetValue("MenuSizeRatio2018", Math.Round(value, 3));
                RegHelperCom.Instance.MenuSizeRatio2018 = value;

                NotifyPropertyChanged("MenuSizeRatio2018");
                NotifyPropertyChanged("MenuSizeRatioPro2018");
            }
        }

        public double MenuSizeRatio2018Sft
        {
            get
            {
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Same pattern under its own name MenuSizeRatio2018Sft, with 0.7 as default and
                // fallback, mirrored to RegHelperCom.Instance on each read.
                double result = 0.7;
                try
                {
                    String value;
                    value = (string)k.GetValue("MenuSizeRatio2018Sft", "0.7");

                    result = Utils.ToDouble(value, 0d);
                }
                catch (Exception)
                {
                }

                RegHelperCom.Instance.MenuSizeRatio2018Sft = result;

                return result;
            }
            set
            {
                // Values of 7 or more become 0.7 before being rounded, stored and copied to the
                // shared object, and both the plain and Pro names are notified.
                if (value >= 7)
                {
                    value = 0.7;
                }
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }
                k.SetValue("MenuSizeRatio2018Sft", Math.Round(value, 3));
                RegHelperCom.Instance.MenuSizeRatio2018Sft = value;

                NotifyPropertyChanged("MenuSizeRatio2018Sft");
                NotifyPropertyChanged("MenuSizeRatioPro2018Sft");
            }
        }

        public bool PPT_Auto_Size
        {
            get
            {

                // Read-only flag, true only when PPT_Auto_Size holds the DWORD 1; a missing value
                // reads as 0 and any other number gives false. The (int) cast expects a DWORD, so
                // a text value throws.
                RegistryKey k = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (k == null)
                {
                    k = Registry.CurrentUser.CreateSubKey(strKey);
                }

                int value = (int)k.GetValue("PPT_Auto_Size", 0);

                return value == 1 ? true : false;

            }
        }

        public string PROCESSPATH_OR2
        {
            get
            {
                // Returns the registry value name that holds the process path, chosen by
                // OemProductTitle. Two titles map to "confPath" and "ProcessPath2", and any other
                // title, including null, maps to "ProcessPath".
                switch (OemProductTitle)
                {
                    case "PowerConference":
                        return "confPath";
                    case "C2CBoard":
                        return "ProcessPath2";
                    default:
                        return "ProcessPath";
                }
            }
        }
    }
}
