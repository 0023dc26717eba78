/*
 * Exposes cursor, pen-tip, filter, undo/effect-group and PowerPoint-mode settings as
 * change-notifying properties, most of them persisted as values under the current-user registry
 * key strKey. Each registry accessor opens that key, or creates it when it is absent, before
 * reading or writing. Getters supply a default when the value is missing, and some write that
 * default back. Some getters cache the result in a nullable or sentinel field, while others
 * re-read the registry on every call. Setters write the registry, push the value into
 * PowerInkWindow, CursorHelper or RegHelperCom, and then raise notifications for the property and
 * for any display or Visibility properties computed from it.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using PenTouchCommon;

namespace ValdeFen
{
    public partial class RegiHelperSrc : System.ComponentModel.INotifyPropertyChanged
    {
        #region 수식입력기 기본 길이 단위
        /// <summary>
        /// Three bool properties act as a radio-button group over one numeric code. Each getter is
        /// true only when m_MathToolLengthUnit holds its own code (1, 2 or 3). Each setter ignores
        /// false, so unchecking an option never changes the stored code. Only a true write assigns
        /// MathToolLengthUnit.
        /// </summary>
        public bool MathToolLengthUnit_mm
        {
            get
            {
                return m_MathToolLengthUnit == 1;
            }
            set
            {
                if (value == true)
                {
                    MathToolLengthUnit = 1;
                }
            }
        }
        public bool MathToolLengthUnit_cm
        {
            get
            {
                return m_MathToolLengthUnit == 2;
            }
            set
            {
                if (value == true)
                {
                    MathToolLengthUnit = 2;
                }
            }
        }
        public bool MathToolLengthUnit_in
        {
            get
            {
                return m_MathToolLengthUnit == 3;
            }
            set
            {
                if (value == true)
                {
                    MathToolLengthUnit = 3;
                }
            }
        }
        #endregion

        #region x10
        /// <summary>
        /// Plain field-backed bindable value: it stores the number and raises its own notification,
        /// and nothing is written to the registry. The next two properties follow the same shape.
        /// </summary>
        public double MathToolCappedLineWidth
        {
            get
            {
                return m_MathToolCappedLineWidth;
            }
            set
            {
                m_MathToolCappedLineWidth = value;
                NotifyPropertyChanged("MathToolCappedLineWidth");
            }
        }
        #endregion x10
        #region x11
        public double D3boardCustomColorPickerWidth115
        {
            get
            {
                return m_D3boardCustomColorPickerWidth115;
            }
            set
            {
                m_D3boardCustomColorPickerWidth115 = value;
                NotifyPropertyChanged("D3boardCustomColorPickerWidth115");
            }
        }
        #endregion x11
        #region x13
        /// <summary>
        /// The CursorOpacity getter also assigns m_Cursor2 directly, which bypasses this setter, so
        /// that assignment raises no Cursor2 notification.
        /// </summary>
        public System.Windows.Input.Cursor Cursor2
        {
            get
            {
                return m_Cursor2;
            }
            set
            {
                m_Cursor2 = value;
                NotifyPropertyChanged("Cursor2");
            }
        }
        #endregion x13

        /// <summary>
        /// Re-read from the registry on every get, and m_PointerCursorSize is overwritten each
        /// time, so the result reflects the stored string rather than any earlier field value.
        /// </summary>
        public double PointerCursorSize
        {
            get
            {
                // Opened read-only for reading. If strKey doesn't exist yet, it is created so that
                // GetValue below has a key to read from.
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                // A missing value comes back as the empty default and is replaced by "0.3" in
                // memory only. Nothing is written back, so the registry stays empty until the
                // setter runs.
                string buf = (string)keyObject.GetValue("PointerCursorSize", "");
                if (buf == "")
                {
                    buf = "0.3";
                }
                m_PointerCursorSize = CNativeWIN32.ToDouble(buf, 0);
                if (m_PointerCursorSize == 3)
                {
                    m_PointerCursorSize = 3;
                }
                // Clamping to 0.1..1 happens only on read. For example, a stored "1.5" yields 1
                // and "0.05" yields 0.1, while the setter stores whatever number it is given.
                if (m_PointerCursorSize < 0.1)
                {
                    m_PointerCursorSize = 0.1;
                }
                else if (1 < m_PointerCursorSize)
                {
                    m_PointerCursorSize = 1;
                }
                return m_PointerCursorSize;
            }
            set
            {
                // Unlike the getter, the setter opens the key writable, because SetValue needs
                // write access.
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                m_PointerCursorSize = value;
                // Stored as a string through double.ToString(), matching the string cast the
                // getter uses to read it back.
                keyObject.SetValue("PointerCursorSize", m_PointerCursorSize.ToString());
                // CursorHelper receives the value exactly as passed to the setter, before the
                // clamping the getter applies.
                CursorHelper.Scale = value;
                NotifyPropertyChanged("PointerCursorSize");
                // PointerCursorSizePro is computed from this property, so its display string is
                // refreshed here as well.
                NotifyPropertyChanged("PointerCursorSizePro");
            }
        }

        /// <summary>
        /// Uses the same read-every-time, clamp-on-read scheme as PointerCursorSize, with "1" as
        /// the missing-value default and 1 passed as the parser's second argument.
        /// </summary>
        public double CursorOpacity
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                string buf = (string)keyObject.GetValue("CursorOpacity", "");
                if (buf == "")
                {
                    buf = "1";
                }
                m_CursorOpacity = CNativeWIN32.ToDouble(buf, 1);
                // Below the 0.1 floor, the getter also sets m_Cursor2 to the Hand cursor by
                // writing the backing field, so Cursor2 bindings are not notified of that change.
                if (m_CursorOpacity < 0.1)
                {
                    m_CursorOpacity = 0.1;
                    m_Cursor2 = System.Windows.Input.Cursors.Hand;
                }
                else if (1 < m_CursorOpacity)
                {
                    m_CursorOpacity = 1;
                }
                return m_CursorOpacity;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                m_CursorOpacity = value;
                keyObject.SetValue("CursorOpacity", m_CursorOpacity.ToString());
                // CursorHelper.Opacity gets the raw setter value. The registry copy is what later
                // gets re-clamped on read.
                CursorHelper.Opacity = value;
                NotifyPropertyChanged("CursorOpacity");
                // CursorOpacityPro is computed from this property, so its percent text is
                // refreshed together with it.
                NotifyPropertyChanged("CursorOpacityPro");
            }
        }
        /// <summary>
        /// m_CursorType is a cache in which null means not loaded yet. The registry is read only on
        /// the first get, and later gets return the cached string.
        /// </summary>
        public string CursorType
        {
            get
            {
                if (m_CursorType == null)
                {
                    RegistryKey keyObject = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (keyObject == null)
                    {
                        keyObject = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string buf = (string)keyObject.GetValue("CursorType", "");
                    if (buf == "")
                    {
                        // With no stored value, the default follows IsUserCursorUse: true gives
                        // "CursorType2" and false gives "CursorType1". The choice is written back,
                        // so the next read finds it in the registry.
                        if (IsUserCursorUse)
                        {
                            buf = "CursorType2";
                        }
                        else
                        {
                            buf = "CursorType1";
                        }
                        keyObject.SetValue("CursorType", buf);
                    }
                    m_CursorType = buf;
                }
                return m_CursorType;
            }
            set
            {
                RegistryKey keyObject = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Null writes are ignored entirely: nothing is stored, the cache keeps its old
                // value and no notification is raised.
                if (value != null)
                {
                    keyObject.SetValue("CursorType", value);
                    // Keeps IsUserCursorUse consistent with the chosen type: "CursorType2" sets it
                    // true, and "CursorType1" and "CursorType3" set it false. Any other string is
                    // stored and cached without touching IsUserCursorUse.
                    if (value == "CursorType1")
                    {
                        IsUserCursorUse = false;
                    }
                    if (value == "CursorType2")
                    {
                        IsUserCursorUse = true;
                    }
                    else if (value == "CursorType3")
                    {
                        IsUserCursorUse = false;
                    }
                    m_CursorType = value;
                    NotifyPropertyChanged("CursorType");
                }
            }
        }

        /// <summary>
        /// Unlike CursorType, nothing is cached here: each get reads the registry again.
        /// </summary>
        public string NormalPenPenTipType
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                string data = (string)keyObject.GetValue("NormalPenPenTipType", "");
                // When no tip type is stored, "NPT5" is assigned through the setter, which both
                // persists it and configures PowerInkWindow. A value already in the registry is
                // returned without configuring anything, so the static pen settings are changed
                // only by setter calls.
                if (data == "")
                {
                    data = "NPT5";
                    NormalPenPenTipType = data;
                }
                return data;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Null is ignored. Any other string is persisted, even if it isn't one of the tip
                // codes handled below.
                if (value != null)
                {
                    keyObject.SetValue("NormalPenPenTipType", value);

                    // Each code sets three PowerInkWindow statics together. NPT2 gives 3, -45 and
                    // Ellipse; NPT3 gives 3, 45 and Ellipse; NPT4 gives 4, -45 and Rectangle; NPT5
                    // gives 4, 45 and Rectangle.
                    if (value == "NPT2")
                    {
                        PowerInkWindow.NORMAL_X14 = 3;
                        PowerInkWindow.PENTIP_ANGLE_45 = -45;
                        PowerInkWindow.NORMAL_STYLUSTIP = System.Windows.Ink.StylusTip.Ellipse;
                    }
                    else if (value == "NPT3")
                    {
                        PowerInkWindow.NORMAL_X14 = 3;
                        PowerInkWindow.PENTIP_ANGLE_45 = 45;
                        PowerInkWindow.NORMAL_STYLUSTIP = System.Windows.Ink.StylusTip.Ellipse;
                    }
                    else if (value == "NPT4")
                    {
                        PowerInkWindow.NORMAL_X14 = 4;
                        PowerInkWindow.PENTIP_ANGLE_45 = -45;
                        PowerInkWindow.NORMAL_STYLUSTIP = System.Windows.Ink.StylusTip.Rectangle;
                    }
                    else if (value == "NPT5")
                    {
                        PowerInkWindow.NORMAL_X14 = 4;
                        PowerInkWindow.PENTIP_ANGLE_45 = 45;
                        PowerInkWindow.NORMAL_STYLUSTIP = System.Windows.Ink.StylusTip.Rectangle;
                    }
                    else
                    {
                        // Any other string falls back to 1.4, angle 0 and an Ellipse tip.
                        PowerInkWindow.NORMAL_X14 = 1.4;
                        PowerInkWindow.PENTIP_ANGLE_45 = 0;
                        PowerInkWindow.NORMAL_STYLUSTIP = System.Windows.Ink.StylusTip.Ellipse;
                    }

                    // PowerInkWindow.Instance is dereferenced without a check, so this setter, and
                    // the getter's first-run default, need the window instance to exist already.
                    PowerInkWindow.Instance.saved_normalpen_pentip_type = value; //필기 도중에 타입변경하지 말 것. 필기중인 것에는 적용되지 않음. 필기 완료 후 타입변경할 것.
                    NotifyPropertyChanged("NormalPenPenTipType");
                }
            }
        }

        /// <summary>
        /// Read on each get. A missing value defaults to "M1", which is written straight to the
        /// registry rather than through the setter, so reading never changes
        /// PowerInkWindow.PowerPointPPTMethod.
        /// </summary>
        public string PPT_PresentationMethod
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                string data = (string)keyObject.GetValue("PPT_PresentationMethod", "");
                if (data == "")
                {
                    data = "M1";
                    keyObject.SetValue("PPT_PresentationMethod", data);
                }
                return data;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                if (value != null)
                {
                    keyObject.SetValue("PPT_PresentationMethod", value);

                    // "M1" maps to method 1 and "M2" to method 2. Any other non-null string is
                    // still stored, but PowerPointPPTMethod keeps its previous value.
                    if (value == "M1")
                    {
                        PowerInkWindow.PowerPointPPTMethod = 1;
                    }
                    else if (value == "M2")
                    {
                        PowerInkWindow.PowerPointPPTMethod = 2;
                    }

                    NotifyPropertyChanged("PPT_PresentationMethod");
                }
            }
        }

        /// <summary>
        /// Display text computed from CursorOpacity; for example, 0.5 becomes "50%". Each get goes
        /// back to the registry through CursorOpacity. The setter ignores the value and only raises
        /// the notification, so a binding write merely refreshes the text.
        /// </summary>
        public string CursorOpacityPro
        {
            get
            {
                return (CursorOpacity * 100) + "%";
            }
            set
            {
                NotifyPropertyChanged("CursorOpacityPro");
            }
        }
        /// <summary>
        /// Same as CursorOpacityPro, computed over PointerCursorSize and therefore clamped to
        /// 0.1..1 before scaling by 100.
        /// </summary>
        public string PointerCursorSizePro
        {
            get
            {
                return (PointerCursorSize * 100) + "%";
            }
            set
            {
                NotifyPropertyChanged("PointerCursorSizePro");
            }
        }

        #region x6
        /// <summary>
        /// Keeps the flag locally, mirrors it into RegHelperCom, notifies, and then asks
        /// PowerInkWindow to reapply effects. The instance check lets this run before the window
        /// exists.
        /// </summary>
        public bool IsFilterGrayscale
        {
            get
            {
                return m_IsFilterGrayscale;
            }
            set
            {
                m_IsFilterGrayscale = value;
                PenTouchCommon.RegHelperCom.Instance.setIsFilterGrayscale(value);
                NotifyPropertyChanged("IsFilterGrayscale");
                // Turning grayscale on also refreshes the WhiteFactor and WhiteFactor2 bindings;
                // turning it off does not.
                if (value == true)
                {
                    NotifyPropertyChanged("WhiteFactor");
                    NotifyPropertyChanged("WhiteFactor2");
                }
                if (PowerInkWindow.Instance != null)
                {
                    PowerInkWindow.Instance.ApplyEffectAll();
                }
            }
        }
        #endregion x6
        #region x6
        /// <summary>
        /// Same flow as IsFilterGrayscale, without the WhiteFactor notifications.
        /// </summary>
        public bool IsFilterNegative
        {
            get
            {
                return m_IsFilterNegative;
            }
            set
            {
                m_IsFilterNegative = value;
                PenTouchCommon.RegHelperCom.Instance.setIsFilterNegative(value);
                NotifyPropertyChanged("IsFilterNegative");
                if (PowerInkWindow.Instance != null)
                {
                    PowerInkWindow.Instance.ApplyEffectAll();
                }
            }
        }
        #endregion x6

        #region x6
        /// <summary>
        /// 0 is the not-loaded sentinel, so the registry is consulted only while the field is 0. A
        /// stored 0 would therefore be re-read on every get.
        /// </summary>
        public int UndoEffectGroup_Mode
        {
            get
            {
                if (m_UndoEffectGroup_Mode == 0)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // The registry value is turned into a string before parsing, so both the
                    // integer this class writes and a string form are accepted. Convert.ToInt32
                    // throws on text that isn't a number.
                    string buf = keyObject.GetValue("UndoEffectGroup_Mode", "").ToString();
                    if (buf == "")
                    {
                        // Default mode 2 is cached and written back as an integer registry value.
                        buf = "2";
                        m_UndoEffectGroup_Mode = Convert.ToInt32(buf);
                        keyObject.SetValue("UndoEffectGroup_Mode", m_UndoEffectGroup_Mode);
                    }
                    else
                    {
                        m_UndoEffectGroup_Mode = Convert.ToInt32(buf);
                    }
                }
                return m_UndoEffectGroup_Mode;
            }
            set
            {
                // The field is updated before the registry write and notifications, so the
                // dependent getters raised below see the new mode.
                m_UndoEffectGroup_Mode = value;
                RegistryKey keyObject = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Registry.CurrentUser.CreateSubKey(strKey);
                }
                keyObject.SetValue("UndoEffectGroup_Mode", value);
                NotifyPropertyChanged("UndoEffectGroup_Mode");

                // These three properties are computed from the mode, and their own code raises no
                // notification for them, so this is where their bindings get refreshed.
                NotifyPropertyChanged("IsUseBackgroundImageFilter");
                NotifyPropertyChanged("UndoEffectGroup_UndoRedoGroup");
                NotifyPropertyChanged("UndoEffectGroup_EffectGroup");
            }
        }
        /// <summary>
        /// True exactly when the mode is 2. The setter maps true to mode 2 and false to mode 1, and
        /// pushes the matching Visibility to RegHelperCom. The change notification comes from the
        /// mode setter.
        /// </summary>
        public bool IsUseBackgroundImageFilter
        {
            get
            {
                if (UndoEffectGroup_Mode == 2)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value == true)
                {
                    UndoEffectGroup_Mode = 2;
                    PenTouchCommon.RegHelperCom.Instance.IsUseBackgroundImageFilter = System.Windows.Visibility.Visible;
                }
                else
                {
                    UndoEffectGroup_Mode = 1;
                    PenTouchCommon.RegHelperCom.Instance.IsUseBackgroundImageFilter = System.Windows.Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Visible only in mode 1, while UndoEffectGroup_EffectGroup is visible only in mode 2, so
        /// at most one group shows. Any other mode, such as 3, collapses both.
        /// </summary>
        public System.Windows.Visibility UndoEffectGroup_UndoRedoGroup
        {
            get
            {
                if (UndoEffectGroup_Mode == 1)
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        public System.Windows.Visibility UndoEffectGroup_EffectGroup
        {
            get
            {
                if (UndoEffectGroup_Mode == 2)
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        #endregion x6

        #region x6
        /// <summary>
        /// Kept locally and forwarded to RegHelperCom before notifying. This class writes nothing
        /// to the registry for it.
        /// </summary>
        public double EffectButtonOpacity
        {
            get
            {
                return m_EffectButtonOpacity;
            }
            set
            {
                m_EffectButtonOpacity = value;
                PenTouchCommon.RegHelperCom.Instance.setEffectButtonOpacity(value);
                NotifyPropertyChanged("EffectButtonOpacity");
            }
        }
        #endregion x6

        #region x7
        /// <summary>
        /// Field-backed visibility with no persistence here. NMouseBtnVisibility and
        /// Powerclass2BtnVisibility below have the same shape.
        /// </summary>
        public System.Windows.Visibility OtherNoteButtonVisibility
        {
            get
            {
                return m_OtherNoteButtonVisibility;
            }
            set
            {
                m_OtherNoteButtonVisibility = value;
                NotifyPropertyChanged("OtherNoteButtonVisibility"); //저장된 필기지 버튼에 적용
            }
        }
        #endregion x7

        #region x8
        public System.Windows.Visibility NMouseBtnVisibility
        {
            get
            {
                return m_NMouseBtnVisibility;
            }
            set
            {
                m_NMouseBtnVisibility = value;

                NotifyPropertyChanged("NMouseBtnVisibility");
            }
        }
        #endregion x8
        #region barcode
        public System.Windows.Visibility Powerclass2BtnVisibility
        {
            get
            {
                return m_Powerclass2BtnVisibility;
            }
            set
            {
                m_Powerclass2BtnVisibility = value;

                NotifyPropertyChanged("Powerclass2BtnVisibility");
            }
        }

        #region PPT MODE
        /// <summary>
        /// Read on each get. A missing value is created as an empty string, so the value exists
        /// after the first read, and the result is "" in both cases.
        /// </summary>
        public string SavedSolidBookCode
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                string data = (string)keyObject.GetValue("SavedSolidBookCode", "");
                if (data == "")
                {
                    data = "";
                    keyObject.SetValue("SavedSolidBookCode", data);
                }
                return data;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                // Null is ignored. This setter raises no change notification, so bindings don't
                // see a new code until they re-read.
                if (value != null)
                {
                    keyObject.SetValue("SavedSolidBookCode", value);
                }
            }
        }
        /// <summary>
        /// Visible whenever m_SavedSolidOtherNoteID2 is anything other than the empty string, null
        /// included. Hidden keeps the grid's layout space, unlike Collapsed.
        /// </summary>
        public System.Windows.Visibility OtherNoteUserIDGridVisibility
        {
            get
            {
                if (m_SavedSolidOtherNoteID2 != "")
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// Uses the same read-or-create-empty getter and null-ignoring, non-notifying setter as
        /// SavedSolidBookCode.
        /// </summary>
        public string SavedSolidPostContent
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                string data = (string)keyObject.GetValue("SavedSolidPostContent", "");
                if (data == "")
                {
                    data = "";
                    keyObject.SetValue("SavedSolidPostContent", data);
                }
                return data;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                if (value != null)
                {
                    keyObject.SetValue("SavedSolidPostContent", value);
                }
            }
        }
        /// <summary>
        /// Stored as an integer registry value, and an absent value returns the 0 default passed to
        /// GetValue. The cast expects an integer, which is what the setter writes.
        /// </summary>
        public int SavedSolidUploadType
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                int result = (int)keyObject.GetValue("SavedSolidUploadType", 0);
                return result;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                keyObject.SetValue("SavedSolidUploadType", value);
                NotifyPropertyChanged("SavedSolidUploadType");
            }
        }

        /// <summary>
        /// Read on every get, without caching. Any exception while reading or converting is caught,
        /// and the getter then returns 1.0, as it also does by default when the value is absent.
        /// </summary>
        public double PPTModeMainWindowOpacity
        {
            get
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                double temp1 = 1.0d;
                try
                {
                    // The setter passes a double, which RegistryKey.SetValue stores in string
                    // form, so the string cast here matches what is written.
                    string content = (string)keyObject.GetValue("PPTModeMainWindowOpacity", "1");                
                    temp1 = Utils.ToDouble(content, 1.0d);

                }
                catch (Exception)        
                {
                }
                return temp1;
            }
            set
            {
                // Clamped to 0.1..1 before storing and then rounded to three places. For example,
                // 1.25 becomes 1, 0.05 becomes 0.1, and 0.33333 is stored as 0.333.
                if (value >= 1)
                {
                    value = 1;
                }
                else if (value < 0.1)
                {
                    value = 0.1;
                }

                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }
                keyObject.SetValue("PPTModeMainWindowOpacity", Math.Round(value, 3));
                // Refreshes the raw value, the mode-dependent PPTModeMainWindowOpacity2 and the
                // percent string, since all three come from the same stored number.
                NotifyPropertyChanged("PPTModeMainWindowOpacity");
                NotifyPropertyChanged("PPTModeMainWindowOpacity2");
                NotifyPropertyChanged("PPTModeMainWindowOpacityPro");
            }
        }
        /// <summary>
        /// Applies the stored opacity only while a PowerPoint application object exists and the
        /// main window is in PPT mode; otherwise it returns 1. Its notifications come from the
        /// opacity setter and from CurrentWindowModeUpdated.
        /// </summary>
        public double PPTModeMainWindowOpacity2
        {
            get
            {                
                // The CPPTMake.objApp check is evaluated first, so PowerInkWindow.Instance is
                // dereferenced only when that object is non-null.
                if (CPPTMake.objApp != null && PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.PPT)
                {
                    return PPTModeMainWindowOpacity;
                }
                return 1;
            }
        }
        /// <summary>
        /// Call this after the main window's mode changes, so bindings re-evaluate
        /// PPTModeMainWindowOpacity2, which has no setter of its own.
        /// </summary>
        public void CurrentWindowModeUpdated()
        {
            NotifyPropertyChanged("PPTModeMainWindowOpacity2");
        }
        /// <summary>
        /// Percent text for PPTControlOpacity. As with the other Pro properties, the setter ignores
        /// the value and only notifies.
        /// </summary>
        public string PPTControlOpacityPro
        {
            get
            {
                return ((PPTControlOpacity) * 100) + "%";
            }
            set
            {
                NotifyPropertyChanged("PPTControlOpacityPro");
            }
        }
        public string PPTModeMainWindowOpacityPro
        {
            get
            {
                return (PPTModeMainWindowOpacity * 100) + "%";
            }
            set
            {
                NotifyPropertyChanged("PPTModeMainWindowOpacityPro");
            }
        }

        #region x14
        /// <summary>
        /// mPPTControlHide is a nullable cache in which null means not loaded. The registry is read
        /// once, and later gets use the field.
        /// </summary>
        public bool PPTControlHide
        {
            get
            {
                if (mPPTControlHide == null)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string data = (string)keyObject.GetValue("PPTControlHide", "");
                    // With no stored value, the default false goes through the setter, which
                    // persists it and raises the three notifications before the cache is assigned
                    // below.
                    if (data == "")
                    {
                        data = "False";
                        PPTControlHide = Convert.ToBoolean(data);
                    }
                    // SetValue stores a bool as its "True" or "False" string, which
                    // Convert.ToBoolean parses back. Any other text makes it throw
                    // FormatException.
                    mPPTControlHide = Convert.ToBoolean(data);
                }
                // Comparing the nullable field to true yields a plain bool.
                return mPPTControlHide == true;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                // The registry and the cache are both updated before the notifications fire, so
                // re-reading getters see the new value.
                keyObject.SetValue("PPTControlHide", value);
                mPPTControlHide = value;

                NotifyPropertyChanged("PPTControlHide");
                NotifyPropertyChanged("PPTControlHideVisibility");
                NotifyPropertyChanged("PPTControlHideVisibility2");

            }
        }
        /// <summary>
        /// The setter refreshes PPTControlHideVisibility, which combines this value with
        /// PPTControlHide, rather than raising its own name.
        /// </summary>
        public System.Windows.Visibility pptNaviAniPopup_Visibility
        {
            get
            {
                return m_pptNaviAniPopup_Visibility;
            }
            set
            {  
                m_pptNaviAniPopup_Visibility = value;

                NotifyPropertyChanged("PPTControlHideVisibility");                
            }
        }
        /// <summary>
        /// Collapsed whenever PPTControlHide is true. Otherwise it returns
        /// pptNaviAniPopup_Visibility unchanged.
        /// </summary>
        public System.Windows.Visibility PPTControlHideVisibility
        {
            get
            {
                if (PPTControlHide == true)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                
                return pptNaviAniPopup_Visibility;
            }
        }
        /// <summary>
        /// Reads the cache field directly instead of PPTControlHide. Before the first
        /// PPTControlHide get the field is null, so this returns Visible without touching the
        /// registry.
        /// </summary>
        public System.Windows.Visibility PPTControlHideVisibility2
        {
            get
            {
                if (mPPTControlHide == true)
                {
                    return System.Windows.Visibility.Collapsed;
                }

                return System.Windows.Visibility.Visible;
            }
        }
        #endregion x14

        #region x15
        /// <summary>
        /// Same cached, read-once pattern as PPTControlHide, with True as the default that is
        /// persisted on first read.
        /// </summary>
        public bool PPTSlideAutoMin
        {
            get
            {
                if (mPPTSlideAutoMin == null)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string data = (string)keyObject.GetValue("PPTSlideAutoMin", "");
                    if (data == "")
                    {
                        data = "True";
                        PPTSlideAutoMin = Convert.ToBoolean(data);
                    }
                    mPPTSlideAutoMin = Convert.ToBoolean(data);
                }
                return mPPTSlideAutoMin == true;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }


                keyObject.SetValue("PPTSlideAutoMin", value);
                mPPTSlideAutoMin = value;

                NotifyPropertyChanged("PPTSlideAutoMin");
            }
        }
        #endregion x15

        #region x17
        /// <summary>
        /// Same cached, read-once pattern as PPTControlHide, with False as the persisted default.
        /// </summary>
        public bool AlwaysShowDesktopPTMODE
        {
            get
            {
                if (m_AlwaysShowDesktopPTMODE == null)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string data = (string)keyObject.GetValue("AlwaysShowDesktopPTMODE", "");
                    if (data == "")
                    {
                        data = "False";
                        AlwaysShowDesktopPTMODE = Convert.ToBoolean(data);
                    }
                    m_AlwaysShowDesktopPTMODE = Convert.ToBoolean(data);
                }
                return m_AlwaysShowDesktopPTMODE == true;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                keyObject.SetValue("AlwaysShowDesktopPTMODE", value);
                m_AlwaysShowDesktopPTMODE = value;

                NotifyPropertyChanged("AlwaysShowDesktopPTMODE");
            }
        }
        #endregion x17

        #region x17
        public double spinPage_Maximum
        {
            get
            {
                return m_spinPage_Maximum;
            }
            set
            {
                m_spinPage_Maximum = value;
                NotifyPropertyChanged("spinPage_Maximum");
            }
        }
        #endregion x17
        #endregion PPT MODE

        #region x20
        /// <summary>
        /// Same cached, read-once pattern as PPTControlHide, with False as the persisted default.
        /// </summary>
        public bool PPTMainWindowAutoMin
        {
            get
            {
                if (mPPTMainWindowAutoMin == null)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string data = (string)keyObject.GetValue("PPTMainWindowAutoMin", "");
                    if (data == "")
                    {
                        data = "False";
                        PPTMainWindowAutoMin = Convert.ToBoolean(data);
                    }
                    mPPTMainWindowAutoMin = Convert.ToBoolean(data);
                }
                return mPPTMainWindowAutoMin == true;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }


                keyObject.SetValue("PPTMainWindowAutoMin", value);
                mPPTMainWindowAutoMin = value;

                NotifyPropertyChanged("PPTMainWindowAutoMin");
            }
        }
        #endregion x20
        #endregion barcode

        #region x13
        public System.Windows.Visibility MouseCursorFinder_Visibility
        {
            get
            {
                return mMouseCursorFinder_Visibility;
            }
            set
            {
                mMouseCursorFinder_Visibility = value;
                NotifyPropertyChanged("MouseCursorFinder_Visibility");
            }
        }
        #endregion x13
        public System.Windows.Visibility PalmEraser_Visibility
        {
            get
            {
                return mPalmEraser_Visibility;
            }
            set
            {
                mPalmEraser_Visibility = value;
                NotifyPropertyChanged("PalmEraser_Visibility");
            }
        }

        #region x20
        /// <summary>
        /// Same cached, read-once pattern as PPTControlHide, with True as the persisted default.
        /// </summary>
        public bool DoFocusAfterPPTAnimation
        {
            get
            {
                if (mDoFocusAfterPPTAnimation == null)
                {
                    Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if (keyObject == null)
                    {
                        keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    string data = (string)keyObject.GetValue("DoFocusAfterPPTAnimation", "");
                    if (data == "")
                    {
                        data = "True";
                        DoFocusAfterPPTAnimation = Convert.ToBoolean(data);
                    }
                    mDoFocusAfterPPTAnimation = Convert.ToBoolean(data);
                }
                return mDoFocusAfterPPTAnimation == true;
            }
            set
            {
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }


                keyObject.SetValue("DoFocusAfterPPTAnimation", value);
                mDoFocusAfterPPTAnimation = value;

                NotifyPropertyChanged("DoFocusAfterPPTAnimation");
            }
        }
        #endregion x20
        /// <summary>
        /// power_ink 의 하위 키 값을 지운다.
        /// </summary>
        /// <param name="subkey"></param>
        private void removeReg(String subkey)
        {
            try
            {
                // Opening or creating the key is inside the try, so failures there are swallowed
                // as well.
                Microsoft.Win32.RegistryKey keyObject = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey, true);
                if (keyObject == null)
                {
                    keyObject = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                }

                // DeleteValue throws when the named value doesn't exist. The empty catch turns
                // that into a no-op, so deleting the same value twice is harmless.
                keyObject.DeleteValue(subkey);
            }
            catch (Exception)
            {
            }

            // The value name is raised as a property name, so it refreshes bindings only where the
            // two match. Getters that read the registry each time, such as PointerCursorSize, then
            // return their defaults, but cached ones such as PPTControlHide keep returning their
            // field.
            NotifyPropertyChanged(subkey);
        }
    }
}
