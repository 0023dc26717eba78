/*
 * Persists per-user settings as named values under the strKey subkey of HKEY_CURRENT_USER and
 * exposes them as bindable properties. It also exposes image properties whose resource name
 * depends on the program selection or the window mode. Most getters load once and then serve a
 * cached field, using a read flag, a nullable field or an out-of-range sentinel to mark the
 * unloaded state. The subkey is created when it is missing, and some absent values are written
 * back with a default. Setters write the registry and then update the cache and raise a change
 * notification. ModeChanged makes bindings re-read the mode-dependent icons.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;
using System.Windows;

using System.ComponentModel;

using PenTouchCommon;
using System.Windows.Media;

namespace ValdeFen
{
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        #region source

        #region Core Core RegHelperCom

        /// <summary>
        /// Read-once string setting. The first get reads the registry and sets readmFtpSitePort, so
        /// later gets return mFtpSitePort without opening the key.
        /// </summary>
        public string FtpSitePort
        {
            get
            {
                // Once readmFtpSitePort is true, changes made to the registry value outside this
                // instance are no longer seen by the getter.
                if (readmFtpSitePort) return mFtpSitePort;
                else
                {
                    // Opened read-only because this path only reads. When the subkey does not
                    // exist yet, CreateSubKey makes it.
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSitePort = true;
                    // When FtpSitePort is absent, GetValue returns the current field as the
                    // default, so the field keeps the value it already held. The cast needs a
                    // string-typed registry value, which is what the setter writes through
                    // ToString.
                    mFtpSitePort = (string)key.GetValue("FtpSitePort", mFtpSitePort);
                    key.Close();

                    return mFtpSitePort;
                }
            }

            set
            {
                // The second argument opens the key writable; SetValue on a handle opened
                // read-only throws UnauthorizedAccessException.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                // Because ToString is called on value, a null value throws at this point and
                // nothing is stored. The registry write comes before the cache update.
                key.SetValue("FtpSitePort", value.ToString());
                key.Close();
                // Only the field is refreshed, not readmFtpSitePort. A first get after a set
                // therefore still reads the registry, which by then holds the same text.
                mFtpSitePort = value.ToString();
                NotifyPropertyChanged("FtpSitePort");
            }
        }

        /// <summary>
        /// Read-once bool with the same flag scheme as FtpSitePort; on the first read the current
        /// mFtpSitePassive is the default for an absent value.
        /// </summary>
        public bool FtpSitePassive
        {
            get
            {
                if (readmFtpSitePassive) return mFtpSitePassive;
                else
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSitePassive = true;
                    // SetValue with a bool stores its text form, True or False, as a string value,
                    // and Convert.ToBoolean parses that text back. Any other text throws
                    // FormatException after the read flag is already set.
                    mFtpSitePassive = Convert.ToBoolean(key.GetValue("FtpSitePassive", mFtpSitePassive));
                    key.Close();

                    return mFtpSitePassive;
                }
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                // The field is assigned first and the registry receives the value taken from it,
                // so the cache and the stored text come from the same bool.
                this.mFtpSitePassive = value;
                key.SetValue("FtpSitePassive", mFtpSitePassive);
                key.Close();
                NotifyPropertyChanged("FtpSitePassive");
            }
        }

        /// <summary>
        /// Read-once string setting with the same flag, default and write-then-cache order as
        /// FtpSitePort.
        /// </summary>
        public string FtpSiteID
        {
            get
            {
                if (readmFtpSiteID) return mFtpSiteID;
                else
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSiteID = true;
                    // An absent FtpSiteID leaves mFtpSiteID at whatever value it held before this
                    // first read.
                    mFtpSiteID = (string)key.GetValue("FtpSiteID", mFtpSiteID);
                    key.Close();

                    return mFtpSiteID;
                }
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("FtpSiteID", value.ToString());
                key.Close();
                mFtpSiteID = value.ToString();
                NotifyPropertyChanged("FtpSiteID");
            }
        }

        /// <summary>
        /// Read-once bool stored as the text of a bool, loaded and written in the same order as
        /// FtpSitePassive.
        /// </summary>
        public bool FtpSiteIDSave
        {
            get
            {
                if (readmFtpSiteIDSave) return mFtpSiteIDSave;
                else
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSiteIDSave = true;
                    mFtpSiteIDSave = Convert.ToBoolean(key.GetValue("FtpSiteIDSave", mFtpSiteIDSave));
                    key.Close();

                    return mFtpSiteIDSave;
                }
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                this.mFtpSiteIDSave = value;
                key.SetValue("FtpSiteIDSave", mFtpSiteIDSave);
                key.Close();
                NotifyPropertyChanged("FtpSiteIDSave");
            }
        }

        /// <summary>
        /// Read-once string setting; the setter stores the text exactly as given through ToString
        /// and caches it after the write.
        /// </summary>
        public string FtpSitePassword
        {
            get
            {
                if (readmFtpSitePassword) return mFtpSitePassword;
                else
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSitePassword = true;
                    // As with the other string settings, the cast requires a string-typed registry
                    // value.
                    mFtpSitePassword = (string)key.GetValue("FtpSitePassword", mFtpSitePassword);
                    key.Close();

                    return mFtpSitePassword;
                }
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("FtpSitePassword", value.ToString());
                key.Close();
                mFtpSitePassword = value.ToString();
                NotifyPropertyChanged("FtpSitePassword");
            }
        }

        /// <summary>
        /// Read-once bool, stored and parsed the same way as FtpSitePassive.
        /// </summary>
        public bool FtpSitePasswordSave
        {
            get
            {
                if (readmFtpSitePasswordSave) return mFtpSitePasswordSave;
                else
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    readmFtpSitePasswordSave = true;
                    mFtpSitePasswordSave = Convert.ToBoolean(key.GetValue("FtpSitePasswordSave", mFtpSitePasswordSave));
                    key.Close();

                    return mFtpSitePasswordSave;
                }
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                this.mFtpSitePasswordSave = value;
                key.SetValue("FtpSitePasswordSave", mFtpSitePasswordSave);
                key.Close();
                NotifyPropertyChanged("FtpSitePasswordSave");
            }
        }

        /// <summary>
        /// Uncached: every get opens the subkey and reads the value again, returning 1 when it is
        /// absent. Nothing is written back on a miss.
        /// </summary>
        public int CanvasGridBGAlpha
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                // The setter passes an int, which SetValue stores as a DWORD, so this cast
                // succeeds; a value stored with another registry type makes the cast throw
                // InvalidCastException.
                int result = (int)key.GetValue("CanvasGridBGAlpha", 1);
                key.Close();
                return result;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                // No cache is kept, so the next get reads back exactly this value.
                key.SetValue("CanvasGridBGAlpha", value);
                key.Close();
                NotifyPropertyChanged("CanvasGridBGAlpha");
            }
        }




        /// <summary>
        /// Builds a resource name from RGProgramSelect on every get and converts it with
        /// PowerInkWindow.Bitmap2ImageSource; nothing is cached, so a change of selection shows up
        /// on the next read.
        /// </summary>
        public ImageSource Func13IconActive
        {
            get
            {
                // Default name, kept when PowerInkWindow.Instance is null or when RGProgramSelect
                // matches none of the three enum names.
                string name = "_13_11A";
                if (PowerInkWindow.Instance != null)
                {
                    // RGProgramSelect is compared with enum member names as strings, and the
                    // comparison is case-sensitive. For example, a setting holding ScreenKeyboard
                    // selects _13_22A.
                    if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.WebBrowser.ToString())
                    {
                        name = "_13_11A";
                    }
                    else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.ScreenKeyboard.ToString())
                    {
                        name = "_13_22A";
                    }
                    else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.CustomProgram.ToString())
                    {
                        name = "_13_33A";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }

        /// <summary>
        /// Deactive counterpart of Func13IconActive, with the same selection rules and the same
        /// default when no window instance exists.
        /// </summary>
        public ImageSource Func13IconDeactive
        {
            get
            {
                string name = "_13_11D";
                if (PowerInkWindow.Instance != null)
                {
                    if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.WebBrowser.ToString())
                    {
                        name = "_13_11D";
                    }
                    else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.ScreenKeyboard.ToString())
                    {
                        name = "_13_22D";
                    }
                    else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.CustomProgram.ToString())
                    {
                        name = "_13_33D";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }

        /// <summary>
        /// Loads the user logo from the path in UserDefineLogoPng, and falls back to the blankWhite
        /// resource when that path is the empty string.
        /// </summary>
        public ImageSource ImgUserDefineLogoPng
        {
            get
            {
                // Only the empty string selects the fallback. A null or relative path passes this
                // check, and the Uri constructor then throws.
                if (this.UserDefineLogoPng != "")
                {
                    System.Windows.Media.Imaging.BitmapImage img = new System.Windows.Media.Imaging.BitmapImage();
                    // BitmapImage properties can only be set between BeginInit and EndInit. A new
                    // image is built on each get, so callers never share one instance.
                    img.BeginInit();
                    img.UriSource = new Uri(this.UserDefineLogoPng);
                    img.EndInit();
                    return img;
                }
                return PowerInkWindow.Bitmap2ImageSource("blankWhite");
            }
        }

        /// <summary>
        /// Same choice as Func13IconActive with the SM names, except that PowerInkWindow.Instance
        /// is not consulted, so RGProgramSelect alone decides the name.
        /// </summary>
        public ImageSource Func13IconSmartEboard
        {
            get
            {
                string name = "_13_11SM";
                if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.WebBrowser.ToString())
                {
                    name = "_13_11SM";
                }
                else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.ScreenKeyboard.ToString())
                {
                    name = "_13_22SM";
                }
                else if (RegiHelperSrc.Instance.RGProgramSelect == enumRGProgramSelect.CustomProgram.ToString())
                {
                    name = "_13_33SM";
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }

        /// <summary>
        /// Picks one of two images by window mode. MODE_NEXT_CLASS gives _09_11A and any other mode
        /// gives _09_22A; a null PowerInkWindow.Instance also gives _09_11A.
        /// </summary>
        public ImageSource Func09IconActive
        {
            get
            {
                string name = "_09_11A";
                if (PowerInkWindow.Instance != null)
                {
                    if (PowerInkWindow.Instance.CurrentWindowMode == MYBOARD_MODE.MODE_NEXT_CLASS)
                    {
                        name = "_09_11A";
                    }
                    else
                    {
                        name = "_09_22A";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }
        /// <summary>
        /// Deactive counterpart of Func09IconActive, using the same MODE_NEXT_CLASS test.
        /// </summary>
        public ImageSource Func09IconDeactive
        {
            get
            {
                string name = "_09_11D";
                if (PowerInkWindow.Instance != null)
                {
                    if (PowerInkWindow.Instance.CurrentWindowMode == MYBOARD_MODE.MODE_NEXT_CLASS)
                    {
                        name = "_09_11D";
                    }
                    else
                    {
                        name = "_09_22D";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }
        /// <summary>
        /// Palette image chosen by the same MODE_NEXT_CLASS test as the _09 icons; a null window
        /// instance keeps the _11 name.
        /// </summary>
        public ImageSource FuncPaletteIcon12thA
        {
            get
            {
                string name = "_P12_11A";
                if (PowerInkWindow.Instance != null)
                {
                    if (PowerInkWindow.Instance.CurrentWindowMode == MYBOARD_MODE.MODE_NEXT_CLASS)
                    {
                        name = "_P12_11A";
                    }
                    else
                    {
                        name = "_P12_22A";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }
        /// <summary>
        /// Deactive palette counterpart, with the same mode test and default.
        /// </summary>
        public ImageSource FuncPaletteIcon12thD
        {
            get
            {
                string name = "_P12_11D";
                if (PowerInkWindow.Instance != null)
                {
                    if (PowerInkWindow.Instance.CurrentWindowMode == MYBOARD_MODE.MODE_NEXT_CLASS)
                    {
                        name = "_P12_11D";
                    }
                    else
                    {
                        name = "_P12_22D";
                    }
                }

                return PowerInkWindow.Bitmap2ImageSource(name);
            }
        }
        /// <summary>
        /// Call after the window mode changes. The four mode-dependent images compute their names
        /// on each get, so raising these notifications makes bindings fetch the new images.
        /// PowerInkWindow.Instance must be non-null, because it is dereferenced below without a
        /// check.
        /// </summary>
        public void ModeChanged()
        {
            NotifyPropertyChanged("Func09IconActive");
            NotifyPropertyChanged("Func09IconDeactive");
            NotifyPropertyChanged("FuncPaletteIcon12thA");
            NotifyPropertyChanged("FuncPaletteIcon12thD");

            // Only MODE_FREE_STYLE shows the WheneverVisibleIfWindowMode elements. Every other
            // mode uses Hidden, which keeps their layout space, unlike Collapsed.
            if (PowerInkWindow.Instance.CurrentWindowMode == MYBOARD_MODE.MODE_FREE_STYLE)
            {
                WheneverVisibleIfWindowMode = System.Windows.Visibility.Visible;
            }
            else
            {
                WheneverVisibleIfWindowMode = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Not cached: each get either forces 1 or reads the registry again, and
        /// mCaptureTypeWindows8 only mirrors the last result.
        /// </summary>
        public int CaptureTypeWindows8
        {
            get
            {
                // IndexOf above -1 means the OEM executable name contains that text anywhere, so
                // either test alone forces 1, and the registry is neither read nor written.
                // mOemExecuteFileName must be non-null when ProductMode is not ConferencePen.
                if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ConferencePen ||
                    RegiHelperSrc.mOemExecuteFileName.IndexOf("PowerConferencePen") > -1)
                {
                    //ConferencePen은 CaptureTypeWindows8무조건 1
                    this.mCaptureTypeWindows8 = 1;
                }
                else
                {
                    // Opened writable because a missing value is filled in below.
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                    // -1 marks an absent value. The cast expects a DWORD, which is what the
                    // setter's int argument and the defaults below produce.
                    this.mCaptureTypeWindows8 = (int)key.GetValue("CaptureTypeWindows8", -1);
                    // On first run the default follows the OS check. For example, where
                    // CNativeWIN32.isWindows8 is true, 1 is stored, so later gets read it back
                    // instead of deciding again.
                    if (this.mCaptureTypeWindows8 == -1)
                    {
                        if (CNativeWIN32.isWindows8)
                        {
                            this.mCaptureTypeWindows8 = 1;
                            key.SetValue("CaptureTypeWindows8", 1);
                        }
                        else
                        {
                            this.mCaptureTypeWindows8 = 0;
                            key.SetValue("CaptureTypeWindows8", 0);
                        }
                    }
                    key.Close();
                }
                return this.mCaptureTypeWindows8;
            }

            // Stores the raw int without a range check or a cache update. Outside the forced case
            // the next get reads it back; in the forced case the getter still returns 1.
            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("CaptureTypeWindows8", value);
                key.Close();
                NotifyPropertyChanged("CaptureTypeWindows8");
            }
        }

        /// <summary>
        /// Boolean view over CaptureTypeWindows8 that is true only when the value equals 1, so a
        /// stored 0 or 2 reads as false. The setter maps true to 1 and false to 0 and writes
        /// through CaptureTypeWindows8, which raises its own notification before this one.
        /// </summary>
        public bool UseCaptureTypeWindows8
        {
            get
            {
                return this.CaptureTypeWindows8 == 1;
            }

            set
            {
                if(value)
                {
                    this.CaptureTypeWindows8 = 1;
                }
                else
                {
                    this.CaptureTypeWindows8 = 0;
                }
                NotifyPropertyChanged("UseCaptureTypeWindows8");
            }
        }

        /// <summary>
        /// Loaded only while mTouchIdleMiliSec is below -1, which marks the unloaded state. Every
        /// value this getter loads lies in -1 through 9, so a reload happens again only if the
        /// setter stores something below -1.
        /// </summary>
        public int TouchIdleMiliSec
        {
            get
            {
                if (this.mTouchIdleMiliSec < -1)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    // Convert.ToString accepts both forms the value can take: the string written
                    // by this getter and the DWORD written by the setter's int. An absent value
                    // becomes the empty string.
                    string value = Convert.ToString(key.GetValue("TouchIdleMiliSec", ""));
                    if (value == "")
                    {
                        // An absent value is stored as the text -1, so the registry holds an
                        // explicit default from then on.
                        value = "-1";
                        key.SetValue("TouchIdleMiliSec", value);
                    }
                    else
                    {
                        int val = -1;
                        try
                        {
                            val = Convert.ToInt32(value);
                        }
                        catch (FormatException)
                        {
                            // -2 lies outside the accepted range, so unparsable text falls into
                            // the reset below. A number too large for Int32 raises
                            // OverflowException, which this catch does not handle.
                            val = -2;
                        }
                        // The accepted range is -1 to 9. For example, stored 15 fails the test and
                        // is rewritten as -1, while stored 3 passes and is used as is.
                        if (val > 9 || val < -1)
                        {
                            value = "-1";
                            key.SetValue("TouchIdleMiliSec", value);
                        }
                    }

                    // value now holds either text that already parsed in range or -1, so this
                    // conversion succeeds.
                    this.mTouchIdleMiliSec = Convert.ToInt32(value);
                    key.Close();
                }
                return this.mTouchIdleMiliSec;
            }

            // Writes the int as a DWORD without a range check and caches it. A value outside -1 to
            // 9 is used until it is next loaded from the registry, when the getter resets it to
            // -1.
            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("TouchIdleMiliSec", value);
                key.Close();
                this.mTouchIdleMiliSec = value;
                NotifyPropertyChanged("TouchIdleMiliSec");
            }
        }

        /// <summary>
        /// Same load, validate and reset scheme as TouchIdleMiliSec. Here a value below 1 marks the
        /// unloaded state, the accepted range is 1 to 100, and the default is 2.
        /// </summary>
        public int TouchLoadMiliSec1To100
        {
            get
            {
                if (this.mTouchLoadMiliSec1To100 < 1)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    // As with TouchIdleMiliSec, both the string default and the setter's DWORD
                    // reach here as text.
                    string value = Convert.ToString(key.GetValue("TouchLoadMiliSec1To100", ""));
                    if (value == "")
                    {
                        value = "2";
                        key.SetValue("TouchLoadMiliSec1To100", value);
                    }
                    else
                    {
                        int val = 2;
                        try
                        {
                            val = Convert.ToInt32(value);
                        }
                        catch (FormatException)
                        {
                            // -2 fails the range test, so unparsable text is replaced by 2.
                            val = -2;
                        }
                        // For example, 0 or 250 is rewritten as 2, while 40 is kept.
                        if (val > 100 || val < 1)
                        {
                            value = "2";
                            key.SetValue("TouchLoadMiliSec1To100", value);
                        }
                    }

                    this.mTouchLoadMiliSec1To100 = Convert.ToInt32(value);
                    key.Close();
                }
                return this.mTouchLoadMiliSec1To100;
            }

            // Stores the int as given. A value below 1 leaves the cache unloaded: setting 0 writes
            // 0, and the next get reloads 0, finds it out of range, stores 2 and returns 2.
            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("TouchLoadMiliSec1To100", value);
                key.Close();
                this.mTouchLoadMiliSec1To100 = value;
                NotifyPropertyChanged("TouchLoadMiliSec1To100");
            }
        }

        /// <summary>
        /// Nullable-cached bool. The first get loads from the registry, and an absent value
        /// defaults to true and is persisted through the setter.
        /// </summary>
        public bool RealTimeFitToCurve
        {
            get
            {
                if (!this.mRealTimeFitToCurve.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    // The cast expects a string value, which is what SetValue produces for the
                    // bool the setter writes.
                    string val = (string)key.GetValue("RealTimeFitToCurve", "");
                    if (val == "")
                    {
                        val = "True";
                        // Going through the setter writes the default and raises a notification.
                        // The setter assigns the field before notifying, so a listener that reads
                        // the property during that notification finds a cached value instead of
                        // reloading.
                        RealTimeFitToCurve = Convert.ToBoolean(val);
                    }

                    this.mRealTimeFitToCurve = Convert.ToBoolean(val);
                    key.Close();
                }

                // The result is true only when the cached value is true; a false cache gives
                // false.
                if (this.mRealTimeFitToCurve.GetValueOrDefault() && this.mRealTimeFitToCurve != null && mRealTimeFitToCurve.HasValue)
                    return true;
                else
                    return false;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("RealTimeFitToCurve", value);
                key.Close();
                this.mRealTimeFitToCurve = value;
                NotifyPropertyChanged("RealTimeFitToCurve");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme as RealTimeFitToCurve, except that an absent value defaults
        /// to false, which is written back through the setter.
        /// </summary>
        public bool IsCheckedUnipen
        {
            get
            {
                if (!this.mIsCheckedUnipen.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    // Stored text other than True or False makes Convert.ToBoolean below throw
                    // FormatException, and the cache stays unset, so the next get tries again.
                    string val = (string)key.GetValue("IsCheckedUnipen", "");
                    if (val == "")
                    {
                        val = "False";
                        IsCheckedUnipen = Convert.ToBoolean(val);
                    }

                    this.mIsCheckedUnipen = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mIsCheckedUnipen.GetValueOrDefault() && this.mIsCheckedUnipen != null && mIsCheckedUnipen.HasValue)
                    return true;
                else
                    return false;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("IsCheckedUnipen", value);
                key.Close();
                this.mIsCheckedUnipen = value;
                NotifyPropertyChanged("IsCheckedUnipen");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme as RealTimeFitToCurve, with an absent value defaulting to
        /// true and written back through the setter.
        /// </summary>
        public bool RealTimeAfterFitToCurve
        {
            get
            {
                if (!this.mRealTimeAfterFitToCurve.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("RealTimeAfterFitToCurve", "");
                    if (val == "")
                    {
                        val = "True";
                        RealTimeAfterFitToCurve = Convert.ToBoolean(val);
                    }

                    this.mRealTimeAfterFitToCurve = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mRealTimeAfterFitToCurve.GetValueOrDefault() && this.mRealTimeAfterFitToCurve != null && mRealTimeAfterFitToCurve.HasValue)
                    return true;
                else
                    return false;

            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("RealTimeAfterFitToCurve", value);
                key.Close();
                this.mRealTimeAfterFitToCurve = value;
                NotifyPropertyChanged("RealTimeAfterFitToCurve");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme, with an absent value defaulting to false and written back.
        /// </summary>
        public bool PressurePenRetouching
        {
            get
            {
                if (!this.mPressurePenRetouching.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("PressurePenRetouching", "");
                    if (val == "")
                    {
                        val = "False";
                        PressurePenRetouching = Convert.ToBoolean(val);
                    }

                    this.mPressurePenRetouching = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mPressurePenRetouching.GetValueOrDefault() && this.mPressurePenRetouching != null && mPressurePenRetouching.HasValue)
                    return true;
                else
                    return false;

            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("PressurePenRetouching", value);
                key.Close();
                this.mPressurePenRetouching = value;
                NotifyPropertyChanged("PressurePenRetouching");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme, with an absent value defaulting to false and written back
        /// through the setter before it is cached.
        /// </summary>
        public bool AllowStylusLongClick
        {
            get
            {
                if (!this.mAllowStylusLongClick.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("AllowStylusLongClick", "");
                    if (val == "")
                    {
                        val = "False";
                        AllowStylusLongClick = Convert.ToBoolean(val);
                    }

                    this.mAllowStylusLongClick = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mAllowStylusLongClick.GetValueOrDefault() && this.mAllowStylusLongClick != null && mAllowStylusLongClick.HasValue)
                    return true;
                else
                    return false;

            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("AllowStylusLongClick", value);
                key.Close();
                this.mAllowStylusLongClick = value;
                NotifyPropertyChanged("AllowStylusLongClick");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme, with an absent value defaulting to false and written back.
        /// </summary>
        public bool StartAutoBoardMode
        {
            get
            {
                if (!this.mStartAutoBoardMode.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("StartAutoBoardMode", "");
                    if (val == "")
                    {
                        val = "False";
                        StartAutoBoardMode = Convert.ToBoolean(val);
                    }

                    this.mStartAutoBoardMode = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mStartAutoBoardMode.GetValueOrDefault() && this.mStartAutoBoardMode != null && mStartAutoBoardMode.HasValue)
                    return true;
                else
                    return false;

            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("StartAutoBoardMode", value);
                key.Close();
                this.mStartAutoBoardMode = value;
                NotifyPropertyChanged("StartAutoBoardMode");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme, with an absent value defaulting to false and written back
        /// through the setter.
        /// </summary>
        public bool UseBGImgOptimze
        {
            get
            {
                if (!this.mUseBGImgOptimze.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("UseBGImgOptimze", "");
                    if (val == "")
                    {
                        val = "False";
                        UseBGImgOptimze = Convert.ToBoolean(val);
                    }

                    this.mUseBGImgOptimze = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mUseBGImgOptimze.GetValueOrDefault() && this.mUseBGImgOptimze != null && mUseBGImgOptimze.HasValue)
                    return true;
                else
                    return false;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("UseBGImgOptimze", value);
                key.Close();
                this.mUseBGImgOptimze = value;
                NotifyPropertyChanged("UseBGImgOptimze");
            }
        }

        /// <summary>
        /// Same nullable-cache scheme, with an absent value defaulting to false and written back.
        /// </summary>
        public bool UseGestureBGImgOptimze
        {
            get
            {
                if (!this.mUseGestureBGImgOptimze.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("UseGestureBGImgOptimze", "");
                    if (val == "")
                    {
                        val = "False";
                        UseGestureBGImgOptimze = Convert.ToBoolean(val);
                    }

                    this.mUseGestureBGImgOptimze = Convert.ToBoolean(val);
                    key.Close();
                }

                if (this.mUseGestureBGImgOptimze.GetValueOrDefault() && this.mUseGestureBGImgOptimze != null && mUseGestureBGImgOptimze.HasValue)
                    return true;
                else
                    return false;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("UseGestureBGImgOptimze", value);
                key.Close();
                this.mUseGestureBGImgOptimze = value;
                NotifyPropertyChanged("UseGestureBGImgOptimze");
            }
        }


        /// <summary>
        /// Nullable-cached int whose registry value name depends on ProductMode, so each product
        /// family keeps its own monitor choice. The getter and the setter must map modes to names
        /// in the same way.
        /// </summary>
        public int MonitorIndex
        {
            get
            {
                if (!mMonitorIndex.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = "";
                    object value = "";
                    // Lite uses MonitorIndex_Lite; Office, ConferencePen, Smart and Free share
                    // MonitorIndex_2016; any other mode uses MonitorIndex. For example, in Smart
                    // mode a value stored under MonitorIndex is not read.
                    if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Lite)
                    {
                        value = key.GetValue("MonitorIndex_Lite", "");
                    }
                    else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Office || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ConferencePen || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Smart || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Free)
                    {
                        value = key.GetValue("MonitorIndex_2016", "");
                    }
                    else
                    {
                        value = key.GetValue("MonitorIndex", "");
                    }

                    // ToString covers both the DWORD written by the setter and a string value; an
                    // absent value yields the empty string.
                    val = value.ToString();
                    if (val == "")
                    {
                        val = "1";
                        // An absent value defaults to 1 and is written through the setter, which
                        // already caches 1 before the next line assigns it again.
                        MonitorIndex = Convert.ToInt32(val);
                    }

                    // Text that is not an integer throws FormatException here and the cache stays
                    // empty, so the next get reads the registry again.
                    mMonitorIndex = Convert.ToInt32(val);
                    key.Close();
                }

                return mMonitorIndex.Value;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                // Uses the same mode-to-name mapping as the getter, so a value written in one
                // product mode is read back only in the modes that share its name.
                if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Lite)
                {
                    key.SetValue("MonitorIndex_Lite", value);
                }
                else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Office || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ConferencePen || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Smart || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.Free)
                {
                    key.SetValue("MonitorIndex_2016", value);
                }
                else
                {
                    key.SetValue("MonitorIndex", value);
                }

                key.Close();
                mMonitorIndex = value;
                NotifyPropertyChanged("MonitorIndex");
            }
        }

        /// <summary>
        /// Static setting cached in the static mScrollbarsUse, so all instances share one value.
        /// Because the property is static, the setter raises no change notification.
        /// </summary>
        public static int ScrollbarsUse
        {
            get
            {
                if (!mScrollbarsUse.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = "";
                    object value = "";
                    value = key.GetValue("ScrollbarsUse", "");

                    val = value.ToString();
                    if (val == "")
                    {
                        // An absent value defaults to 0 and is stored through the setter, which
                        // also fills the cache.
                        val = "0";
                        ScrollbarsUse = Convert.ToInt32(val);
                    }
                    mScrollbarsUse = Convert.ToInt32(val);
                    key.Close();
                }
                return mScrollbarsUse.Value;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                key.SetValue("ScrollbarsUse", value);
                key.Close();
                mScrollbarsUse = value;
            }
        }

        /// <summary>
        /// Nullable-cached bool that defaults to false when absent. Unlike the similar properties
        /// it does not write the default back, so the value stays absent in the registry until the
        /// setter is used.
        /// </summary>
        public bool TestMode
        {
            get
            {
                if (!this.mTestMode.HasValue)
                {
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey);
                    if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);

                    string val = (string)key.GetValue("TestMode", "");
                    if (val == "")
                    {
                        val = "False";
                    }

                    this.mTestMode = Convert.ToBoolean(val);
                    key.Close();
                }

                // Returns true only when the loaded or assigned value is true.
                if (this.mTestMode.GetValueOrDefault() && this.mTestMode != null && mTestMode.HasValue)
                    return true;
                else
                    return false;
            }

            set
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);// ? CreateSubKey  method for writing
                if (key == null) key = Registry.CurrentUser.CreateSubKey(strKey);
                key.SetValue("TestMode", value);
                key.Close();
                this.mTestMode = value;
                NotifyPropertyChanged("TestMode");
            }
        }

        #endregion

        #endregion
    }
}
