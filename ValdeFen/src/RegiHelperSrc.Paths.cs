using System;
using System.ComponentModel;
using Microsoft.Win32;
using PenTouchCommon;
using System.IO;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Input;
using PowerInkLib;
using ValdeFen.Properties;

namespace ValdeFen
{
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        #region 사용자 로고
        /// <summary>
        /// Returns the stored logo path only while that file still exists. A missing file reads as
        /// "" but stays in the registry unless the user clears it from the warning.
        /// </summary>
        public string UserDefineLogoPng
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // An unset value and a cleared value both read as "", which skips the file check
                // entirely.
                string user_logo = (string)lk.GetValue("UserDefineLogoPng", "");
                lk.Close();
                if (user_logo != "")        // 사용자로고를 검색했는데
                {
                    FileInfo ff = new FileInfo(user_logo);
                    if (!ff.Exists)        // 사용자 로고가 원래 있었는데 없어졌네요?
                    {
                        // The flag allows the missing-file warning only once while it stays set,
                        // because this getter runs on every binding refresh.
                        if (MSGNOTIFY_UserDefineLogoPng == false)
                        {
                            MSGNOTIFY_UserDefineLogoPng = true;
                            // 해당 내 선택한 이미지파일이 경로변경 또는 이름변경 또는 삭제되어 이미지 파일을 찾지 못하였습니다. 파일경로에 대한 확인을 하시거나 유무확인 또는 이름 변경여부를 확인하시기 바랍니다.  [대학교 사용자 로고를 찾을 수 없음]
                            string str_cancel = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.CancelIgnoreLogoMessage");
                            string str_show = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.ShowThisMessageNextTime");
                            string str_user_logo = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.UserLogoFileNotExist");
                            // OK keeps the stale path, so it is checked again on later reads.
                            // Cancel erases it below so the check stops.
                            if (MessageBox.Show(str_user_logo + user_logo + "\n\n" + str_show + "\n" + str_cancel, OemProductTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                            {
                                // This goes through the setter, so the registry is rewritten and
                                // every logo binding is notified from inside this getter.
                                UserDefineLogoPng = "";
                            }
                        }
                        // Callers get "" for a missing file whichever button was pressed, so
                        // nothing tries to load an absent image.
                        user_logo = "";
                    }
                }
                return user_logo;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Both the shared helper and this object's bindings are told, because the main
                // menu and palette logos are derived from this path.
                lk.SetValue("UserDefineLogoPng", value.ToString());
                RegHelperCom.Instance.property_change("UserDefineLogoPng");
                RegHelperCom.Instance.property_change("OemLogoMainMenu2013");
                RegHelperCom.Instance.property_change("OemLogo2013Palette");

                NotifyPropertyChanged("UserDefineLogoPng");
                NotifyPropertyChanged("ImgUserDefineLogoPng");
                NotifyPropertyChanged("OemLogoMainMenu2013");
            }
        }

        /// <summary>
        /// The flag is stored as the text "True" or "False". Any other stored text reads as false.
        /// </summary>
        public bool UseUserDefineLogoPng
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // The setter writes bool.ToString(), which matches the "True" compared on the next
                // line.
                string user_logo = (string)lk.GetValue("UseUserDefineLogoPng", "False");
                if (user_logo == "True")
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
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // The palette logo is notified only through the shared helper, not through this
                // object.
                lk.SetValue("UseUserDefineLogoPng", value.ToString());
                RegHelperCom.Instance.property_change("UseUserDefineLogoPng");
                RegHelperCom.Instance.property_change("OemLogoMainMenu2013");
                RegHelperCom.Instance.property_change("OemLogo2013Palette");

                NotifyPropertyChanged("UseUserDefineLogoPng");
                NotifyPropertyChanged("OemLogoMainMenu2013");
            }
        }
        #endregion

        /// <summary>
        /// The path is returned as stored. Nothing here checks that it exists.
        /// </summary>
        public string CustomProgramPath
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("CustomProgramPath", "");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("CustomProgramPath", value.ToString());
                NotifyPropertyChanged("CustomProgramPath");
                // The colour binding is notified too, since it is computed from this path.
                NotifyPropertyChanged("CustomProgramPathColor");

            }
        }

        public string ContentsLibDirectory
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // With no stored value this becomes "C:" joined to "ContentsLib" by Utils.SEPA,
                // for example C:\ContentsLib.
                return (string)lk.GetValue("ContentsLibDirectory", "C:" + Utils.SEPA + "ContentsLib");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ContentsLibDirectory", value.ToString());

                NotifyPropertyChanged("ContentsLibDirectory");
                // The colour binding is computed from this directory and must be refreshed with
                // it.
                NotifyPropertyChanged("ContentsLibDirectoryColor");
            }
        }

        public string OptimizeBGImgPath
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("OptimizeBGImgPath", "");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("OptimizeBGImgPath", value.ToString());
                NotifyPropertyChanged("OptimizeBGImgPath");
            }
        }


        public string ScreenBoardOrange
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Each board colour falls back to the same placeholder image path until the user
                // picks one.
                return (string)lk.GetValue("ScreenBoardOrange", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardOrange", value.ToString());
                NotifyPropertyChanged("ScreenBoardOrange");
            }
        }
        public string ScreenBoardYellow
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("ScreenBoardYellow", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardYellow", value.ToString());
                NotifyPropertyChanged("ScreenBoardYellow");
            }
        }
        public string ScreenBoardGreen
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("ScreenBoardGreen", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardGreen", value.ToString());
                NotifyPropertyChanged("ScreenBoardGreen");
            }
        }
        public string ScreenBoardBlue
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("ScreenBoardBlue", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardBlue", value.ToString());
                NotifyPropertyChanged("ScreenBoardBlue");
            }
        }
        public string ScreenBoardCobaltBlue
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("ScreenBoardCobaltBlue", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardCobaltBlue", value.ToString());
                NotifyPropertyChanged("ScreenBoardCobaltBlue");
            }
        }
        public string ScreenBoardPurple
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                return (string)lk.GetValue("ScreenBoardPurple", "images/NoImage.png");
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("ScreenBoardPurple", value.ToString());
                NotifyPropertyChanged("ScreenBoardPurple");
            }
        }

        /// <summary>
        /// The registry name is "PenWidth" followed by the index, for example PenWidth2 for index
        /// 2. A missing value gives width 3.
        /// </summary>
        public int GetPenWidth(int index)
        {
            string keyname = string.Format("PenWidth{0}", index);
            RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
            if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
            {
                lk = Registry.CurrentUser.CreateSubKey(strKey);
            }
            // The cast needs a DWORD value. A value stored as text would fail here.
            return (int)lk.GetValue(keyname, 3);
        }

        public int IsLandscape
        {
            get 
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // A missing value reads as 1. It is stored as a DWORD and read back as an int.
                return (int)lk.GetValue("IsLandscape", 1);
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("IsLandscape", value);
                NotifyPropertyChanged("IsLandscape");
            }
        }
        /// <summary>
        /// The flag reads false, whatever is stored, while sndForm is absent or its title contains
        /// "---".
        /// </summary>
        public bool bMovieMakerFlag
        {
            get 
            {
                if ((PowerInkWindow.Instance.sndForm == null) || PowerInkWindow.Instance.sndForm.Text.LastIndexOf("---") > -1)
                {
                    return false;
                }
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Convert.ToBoolean accepts both the bool text that SetValue stores and a numeric
                // value.
                return Convert.ToBoolean(lk.GetValue("bMovieMakerFlag", false));
            }
            set
            {

                // Clearing is always written. Setting to true is written only while
                // bMovieMakerFlagLock is off. No change notification is raised.
                if (!value || (value && !bMovieMakerFlagLock))
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    lk.SetValue("bMovieMakerFlag", value);
                }
            }
        }

        /// <summary>
        /// The first read is cached for the life of the object. Later writes through
        /// bMovieMakerFlag do not change what this returns.
        /// </summary>
        public bool bMovieMakerFlagRegistree
        {
            get
            {
                // Unlike bMovieMakerFlag, this reads the stored value directly, without the
                // sndForm title check.
                if (m_bMovieMakerFlagRegistree == null)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    m_bMovieMakerFlagRegistree = Convert.ToBoolean(lk.GetValue("bMovieMakerFlag", false));
                }
                return m_bMovieMakerFlagRegistree.Value;
            }
        }

        /// <summary>
        /// -1 marks the cache as not yet loaded. A missing registry value reads as 0.
        /// </summary>
        public int EnableLgMultiTouchInput
        {
            get
            {
                if (mEnableLgMultiTouchInput == -1)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    mEnableLgMultiTouchInput = (int)lk.GetValue("EnableLgMultiTouchInput", 0);
                }
                return mEnableLgMultiTouchInput;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // The registry and the cache are updated together, so the getter does not read the
                // registry again.
                lk.SetValue("EnableLgMultiTouchInput", value);
                mEnableLgMultiTouchInput = value;
                // At 1 the shader's mouse enter and leave handlers are detached. Any other value
                // attaches them.
                if (value == 1)
                {
                    PowerInkWindow.Instance.shader.MouseEnter -= PowerInkWindow.Instance.shader_ShaderMouseEnter;
                    PowerInkWindow.Instance.shader.MouseLeave -= PowerInkWindow.Instance.shader_ShaderMouseLeave;
                }
                else
                {
                    PowerInkWindow.Instance.shader.MouseEnter -= PowerInkWindow.Instance.shader_ShaderMouseEnter;
                    PowerInkWindow.Instance.shader.MouseLeave -= PowerInkWindow.Instance.shader_ShaderMouseLeave;
                    PowerInkWindow.Instance.shader.MouseEnter += PowerInkWindow.Instance.shader_ShaderMouseEnter;
                    PowerInkWindow.Instance.shader.MouseLeave += PowerInkWindow.Instance.shader_ShaderMouseLeave;
                }
                NotifyPropertyChanged("EnableLgMultiTouchInput");
            }
        }

        /// <summary>
        /// This is static and sends no change notification, so bindings do not see changes made
        /// through it.
        /// </summary>
        public static bool UsePaletteFloat
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // SetValue with a bool stores its text form, which is what bool.Parse expects
                // here. Other text would throw.
                return bool.Parse((string)lk.GetValue("UsePaletteFloat", false.ToString()));
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("UsePaletteFloat", value);
            }
        }

        /// <summary>
        /// The value is cached after the first read. A missing value defaults to true.
        /// </summary>
        public bool IsUserCursorUse
        {
            get 
            {
                if (!mIsUserCursorUse.HasValue)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string sT = (string)lk.GetValue("IsUserCursorUse", "");
                    if (sT == "")
                    {
                        sT = "True";
                        // The default is written back through the setter, which also raises the
                        // change notification during this first read.
                        IsUserCursorUse = Convert.ToBoolean(sT);
                    }
                    mIsUserCursorUse = Convert.ToBoolean(sT);
                }
                // The HasValue check above has already filled the cache, so this is simply its
                // value.
                return mIsUserCursorUse == true && mIsUserCursorUse != null;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("IsUserCursorUse", value);
                mIsUserCursorUse = value;
                NotifyPropertyChanged("IsUserCursorUse");
            }
        }

        /// <summary>
        /// This is the same pattern as IsUserCursorUse, but a missing value defaults to false and
        /// is written back.
        /// </summary>
        public bool IsUserCursorUse2
        {
            get
            {
                if (!mIsUserCursorUse2.HasValue)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string sT = (string)lk.GetValue("IsUserCursorUse2", "");
                    if (sT == "")
                    {
                        sT = "False";
                        IsUserCursorUse2 = Convert.ToBoolean(sT);
                    }
                    mIsUserCursorUse2 = Convert.ToBoolean(sT);
                }
                return mIsUserCursorUse2 == true && mIsUserCursorUse2 != null;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("IsUserCursorUse2", value);
                mIsUserCursorUse2 = value;
                NotifyPropertyChanged("IsUserCursorUse2");
            }
        }

        /// <summary>
        /// The value is cached after the first read. A missing value defaults to false and is
        /// written back through the setter.
        /// </summary>
        public bool IsCursorAutoHide
        {
            get
            {
                if (!mIsCursorAutoHide.HasValue)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string sT = (string)lk.GetValue("IsCursorAutoHide", "");
                    if (sT == "")
                    {
                        sT = "False";
                        IsCursorAutoHide = Convert.ToBoolean(sT);
                    }
                    mIsCursorAutoHide = Convert.ToBoolean(sT);
                }
                return mIsCursorAutoHide == true && mIsCursorAutoHide != null;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("IsCursorAutoHide", value);
                mIsCursorAutoHide = value;
                NotifyPropertyChanged("IsCursorAutoHide");
            }
        }

        /// <summary>
        /// Reads always return false, whatever was stored. Only the setter has an effect.
        /// </summary>
        public bool IsUseMultiTouch
        {
            get
            {
                return false ;
                
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("IsUseMultiTouch", value);
                // Turning this on gives the designer grid the cross pointer from the embedded
                // resources. Turning it off clears the grid cursor back to null.
                if (value)
                {
                    Stream crossCursorStream = new MemoryStream(ValdeFen.Properties.Resources.cross_pointer);
                    using (crossCursorStream)
                    {
                        System.Windows.Input.Cursor for_cursor = new Cursor(crossCursorStream);
                        PowerInkWindow.Instance.gridDesigner.Cursor = for_cursor;
                    }
                }
                else
                {
                    PowerInkWindow.Instance.gridDesigner.Cursor = null;
                }
                NotifyPropertyChanged("IsUseMultiTouch");

            }
        }

        /// <summary>
        /// The value is cached after the first read. Outside TiZen mode a missing value defaults to
        /// true.
        /// </summary>
        public bool AlwaysTopMost
        {
            get
            {
                if (m_AlwaysTopMost == null)
                {

                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // TiZen mode always stays on top and ignores the stored choice.
                    if (ProductMode == RegHelperCom.enumProductMode.TiZen)
                        m_AlwaysTopMost = true;
                    else
                        m_AlwaysTopMost = bool.Parse((string)lk.GetValue("AlwaysTopMost", true.ToString()));
                }
                return m_AlwaysTopMost.Value;
            }
            set
            {
                RegistryKey lk;
                // The old value is read before the cache is overwritten, so the notification below
                // fires only on a real change. This read may itself load the cache first.
                bool oldValue = AlwaysTopMost;
                lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("AlwaysTopMost", value);

                m_AlwaysTopMost = value;

                // Topmost is set on the owner's dispatcher when an owner exists, otherwise on the
                // window's own dispatcher. Invoke blocks until it is done.
                Action r = () =>
                {
                    PowerInkWindow.Instance.Topmost = value;
                };
                if (PowerInkWindow.Instance.Owner != null)
                {
                    PowerInkWindow.Instance.Owner.Dispatcher.Invoke(r);
                }
                else
                {
                    PowerInkWindow.Instance.Dispatcher.Invoke(r);
                }
                if (value)
                {
                    Action now_r = () =>
                    {
                        // A visible popup is hidden and shown again after the window goes topmost,
                        // and any top camera is shown again.
                        if (Instance.pptNaviAniPopup_Visibility == System.Windows.Visibility.Visible)
                        {
                            Instance.pptNaviAniPopup_Visibility = System.Windows.Visibility.Hidden;
                            Instance.pptNaviAniPopup_Visibility = System.Windows.Visibility.Visible;
                        }
                        CExpendAppLink.Instance.ShowTopCamIfExists();
                    };
                    if (PowerInkWindow.Instance.Owner != null)
                    {
                        PowerInkWindow.Instance.Owner.Dispatcher.Invoke(now_r);
                    }
                    else
                    {
                        PowerInkWindow.Instance.Dispatcher.Invoke(now_r);
                    }
                }
                // Bindings hear about the change only when the value actually changed. The
                // registry and the window are updated either way.
                if (oldValue != value)
                {
                    NotifyPropertyChanged("AlwaysTopMost");
                }
                if (PowerInkWindow.Instance != null)
                {
                    // The window's own this_Topmost is reset to null after every set.
                    PowerInkWindow.Instance.this_Topmost = null;
                }
            }
        }

        /// <summary>
        /// The value is read from the registry once. Later reads use the cached field, and the
        /// setter keeps that field current.
        /// </summary>
        public string FtpSiteIP
        {
            get
            {
                string result;
                if (readmFtpSiteIP)
                {
                    result = mFtpSiteIP;
                }
                else
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    readmFtpSiteIP = true;
                    // The field's current value is the default used when the registry value is
                    // missing.
                    mFtpSiteIP = (string)lk.GetValue("FtpSiteIP", mFtpSiteIP);
                    result = mFtpSiteIP;
                }
                return result;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                lk.SetValue("FtpSiteIP", value.ToString());
                mFtpSiteIP = value.ToString();
                NotifyPropertyChanged("FtpSiteIP");

            }
        }

        /// <summary>
        /// An empty or missing value is replaced by "WebBrowser" and written back, so this getter
        /// can write to the registry.
        /// </summary>
        public string RGProgramSelect
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                string t_value = (string)lk.GetValue("RGProgramSelect", "");
                if (t_value == "")
                {
                    t_value = "WebBrowser";
                    lk.SetValue("RGProgramSelect", t_value);

                }
                return t_value;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // A null value is ignored, with no write and no notification. Any other value also
                // refreshes the three Func13 icon bindings.
                if (value != null)
                {
                    lk.SetValue("RGProgramSelect", value);
                    NotifyPropertyChanged("RGProgramSelect");
                    NotifyPropertyChanged("Func13IconActive");
                    NotifyPropertyChanged("Func13IconDeactive");
                    NotifyPropertyChanged("Func13IconSmartEboard");
                }
            }
        }

        /// <summary>
        /// 보드데이터 이동 제스처 사용안함 사용
        /// </summary>
        public string RGBoardDataMoveGestureSet
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Every read also sets IsUseStrokeObjectMoveGesture from the value, so reading
                // this property changes that flag.
                string t_value = (string)lk.GetValue("RGBoardDataMoveGestureSet", "");
                if (String.IsNullOrEmpty(t_value))
                {
                    // The default is "NotUse", so the flag below always ends up false on this
                    // path. The default is then stored.
                    t_value = "NotUse";
                    if (t_value == "Use")
                    {
                        IsUseStrokeObjectMoveGesture = true;
                    }
                    else
                    {
                        IsUseStrokeObjectMoveGesture = false;
                    }
                    lk.SetValue("RGBoardDataMoveGestureSet", t_value);

                }
                else
                {
                    // Only the exact text "Use" turns the gesture on. Anything else reads as off.
                    IsUseStrokeObjectMoveGesture = (t_value == "Use");
                }
                return t_value;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                if (value != null)
                {
                    lk.SetValue("RGBoardDataMoveGestureSet", value);
                    // Turning move gestures on also forces the infinite blackboard distance
                    // setting to "Use". Turning them off leaves that setting as it is.
                    if (value == "Use")
                    {
                        IsUseStrokeObjectMoveGesture = true;
                        RGInfiniteBlackBoardDistanceSet = "Use";
                    }
                    else
                    {
                        IsUseStrokeObjectMoveGesture = false;
                    }
                    NotifyPropertyChanged("RGBoardDataMoveGestureSet");
                }
            }
        }

        /// <summary>
        /// The value is cached after the first read. A missing value becomes "Use", is stored, and
        /// sets the derived flag.
        /// </summary>
        public string RGInfiniteBlackBoardDistanceSet
        {
            get
            {
                if (m_RGInfiniteBlackBoardDistanceSet == null)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string t_value = (string)lk.GetValue("RGInfiniteBlackBoardDistanceSet", "");
                    if (t_value == "")
                    {
                        t_value = "Use";
                        IsUseRGInfiniteBlackBoardDistanceSet = true;
                        lk.SetValue("RGInfiniteBlackBoardDistanceSet", t_value);

                    }

                    m_RGInfiniteBlackBoardDistanceSet = t_value;
                }
                return m_RGInfiniteBlackBoardDistanceSet;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // A null value is ignored. Otherwise the derived flag is updated before the value
                // is written and cached.
                if (value != null)
                {
                    if (value == "Use")
                    {
                        IsUseRGInfiniteBlackBoardDistanceSet = true;
                    }
                    else
                    {
                        IsUseRGInfiniteBlackBoardDistanceSet = false;
                    }
                    lk.SetValue("RGInfiniteBlackBoardDistanceSet", value);
                    m_RGInfiniteBlackBoardDistanceSet = value;
                    NotifyPropertyChanged("RGInfiniteBlackBoardDistanceSet");
                }
            }
        }

        /// <summary>
        /// This flag is derived from RGInfiniteBlackBoardDistanceSet and is true only for "Use". It
        /// can be changed only inside this class.
        /// </summary>
        public bool IsUseRGInfiniteBlackBoardDistanceSet
        {
            get
            {
                if (m_IsUseRGInfiniteBlackBoardDistanceSet == null)
                {
                    // Reading the string property may itself set this flag on first load, and that
                    // raises its notification before this assignment.
                    if (RGInfiniteBlackBoardDistanceSet == "Use")
                    {
                        m_IsUseRGInfiniteBlackBoardDistanceSet = true;

                    }
                    else
                    {
                        m_IsUseRGInfiniteBlackBoardDistanceSet = false;
                    }
                }
                return m_IsUseRGInfiniteBlackBoardDistanceSet.Value;
            }
            private set
            {
                m_IsUseRGInfiniteBlackBoardDistanceSet = value;
                NotifyPropertyChanged("IsUseRGInfiniteBlackBoardDistanceSet");
            }
        }

        /// <summary>
        /// The value is cached after the first read. A missing value becomes "Select" and is
        /// stored.
        /// </summary>
        public string RGLatestBoardDataGesture
        {
            get
            {
                if (m_RGLatestBoardDataGesture == null)
                {
                    RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                    {
                        lk = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string t_value = (string)lk.GetValue("RGLatestBoardDataGesture", "");
                    if (t_value == "")
                    {
                        t_value = "Select";
                        lk.SetValue("RGLatestBoardDataGesture", t_value);
                    }
                    m_RGLatestBoardDataGesture = t_value;
                }
                return m_RGLatestBoardDataGesture;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // A null value is ignored, so neither the registry nor the cache changes.
                if (value != null)
                {
                    lk.SetValue("RGLatestBoardDataGesture", value);
                    m_RGLatestBoardDataGesture = value;
                    NotifyPropertyChanged("RGLatestBoardDataGesture");
                }
            }
        }

        /// <summary>
        /// 다중 필기 처리방식은 사용하지 않습니다.
        /// </summary>
        public string RGMultiWrittingOption
        {
            get
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                string t_value = (string)lk.GetValue("RGMultiWrittingOption", "");
                // A missing value becomes "Man2Board" and is written back. The value is read again
                // on every get, with no caching.
                if (t_value == "")
                {
                    t_value = "Man2Board";
                    lk.SetValue("RGMultiWrittingOption", t_value);

                }
                return t_value;
            }
            set
            {
                RegistryKey lk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (lk == null)//This key will be made by installer, if it does not exist can malfunction.
                {
                    lk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                if (value != null)
                {
                    lk.SetValue("RGMultiWrittingOption", value);
                    NotifyPropertyChanged("RGMultiWrittingOption");
                }
            }
        }
    }
}
