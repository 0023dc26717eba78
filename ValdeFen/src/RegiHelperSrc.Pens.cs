/*
 * Stores user settings as named values under the strKey subkey of HKEY_CURRENT_USER and exposes
 * them as properties that bindings follow through NotifyPropertyChanged. Getters mostly open the
 * key read-only, create it if it is absent, read one value with a fallback and close it. Setters
 * reopen it writable, write, close and raise notification, also for Visibility properties derived
 * from the setting. Some getters cache what they read, and several write a default back when a
 * value is missing. Menu position is kept as a word such as "Left" and mapped to an integer, with
 * separate values chosen by ProductMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Windows.Interop;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;

namespace ValdeFen
{
    /// <summary>
    /// 레지스트리 헬퍼
    /// 큰 틀에서 파워큐에서는 START_IN_WHITEBOARD 을 정의해서 각모드를 만듬 
    /// 파워보드에서[TOOLBOX_MONITORED + TOOLBOX_MANUALTABLET + EXESELECTIVEDLG + TOOLBOX_MINIC_TOP] 을 정의함.
    /// 이는 각빌드에서 다른모드 상태를 피하기 위함임.
    /// </summary>
    public partial class RegiHelperSrc : System.ComponentModel.INotifyPropertyChanged
    {
        #region 툴팁 도움말
        /// <summary>
        /// 도움말 읽기(풍선)을 표시 할 것인가 ? 
        /// 2013-07-26 처음에만 읽도록 수정
        /// 2013-02-05
        /// </summary>
        public bool UseTooltipInfo
        {
            get
            {
                // The registry is read only on the first get. After that readUseTooltipInfo stays
                // true and later reads return the cached mUseTooltipInfo, so a change made to the
                // registry from elsewhere is not seen by this instance.
                if (readUseTooltipInfo == true)
                {
                    // 2013-07-26 처음에만 읽도록 수정
                    return mUseTooltipInfo;
                }

                // OpenSubKey without the writable flag gives a read-only handle. When the subkey
                // does not exist yet it returns null, and CreateSubKey makes it and returns a
                // writable handle instead. The other registry getters below repeat this pattern.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // 기본값을 기입하고 값을 가져오자 	
                readUseTooltipInfo = true;
                // The current field value acts as the default, so when nothing is stored the
                // result is whatever mUseTooltipInfo already holds. The flag is set before the
                // read, so a key with no value still counts as read.
                object tooltipValue = reg.GetValue("UseTooltipInfo", mUseTooltipInfo);
                reg.Close();
                // Convert.ToBoolean accepts both the bool default and the "True" or "False" string
                // that RegistryKey.SetValue stores when it is given a bool, since non-integer
                // values are written as their string form.
                mUseTooltipInfo = System.Convert.ToBoolean(tooltipValue);

                return mUseTooltipInfo;
            }
            set
            {
                // Setters open the key with writable true. The field is updated as well, so a
                // cached read after this set returns the new value without touching the registry.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                mUseTooltipInfo = value;
                reg.SetValue("UseTooltipInfo", value);
                reg.Close();
                // Only this property is notified. Bindings on it re-read the getter, which returns
                // the cache once the first read has happened.
                NotifyPropertyChanged("UseTooltipInfo");


            }
        }
        #endregion // 툴팁 도움말끝

        #region 화이트보드경계선 표시 on/off
        /// <summary>
        /// 화면경계선 보기 체크 여부
        /// </summary>
        public bool CheckedDivisonBorder
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Unlike the tooltip flag this value is not cached. Every get reads the registry,
                // and VisibilityBorderBoardMode and VisibilityBorderPTMode call it on each of
                // their own reads.
                object stored = reg.GetValue("CheckedDivisonBorder", CheckedDivisonBorder_default);
                reg.Close();
                return Convert.ToBoolean(stored);
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                    reg.SetValue("CheckedDivisonBorder", value);
                reg.Close();
                // After the value is stored, both border Visibility fields are forced to match it.
                // Change notification then goes only to the Visibility property of the current
                // PowerInkWindow mode, WhiteBoard or PenTouch; in any other mode neither is
                // raised. This path needs PowerInkWindow.Instance to exist when the setter runs.
                NotifyPropertyChanged("CheckedDivisonBorder");

                //2012-01-23 강제로, 가시성을 바꿈.
                if (value == true) //체크할때는 모든 board모드에서 화이트보드경계선를 보여야 한다.
                {
                    // Checking forces both mode fields to Visible, so a border hidden earlier for
                    // one mode reappears in both.
                    m_VisibilityBorderBoardMode = Visibility.Visible;
                    m_VisibilityBorderPTMode = Visibility.Visible;
                }
                else 
                {
                    //모드에 따라 바뀌어야하므로,
                    //StartInMode의 값에 맞게 강제로 바꿈.
                    m_VisibilityBorderBoardMode = Visibility.Hidden;
                    // Unchecking sets both fields to Hidden. The getters below return Hidden in
                    // this state anyway, because they test CheckedDivisonBorder first.
                    m_VisibilityBorderPTMode = Visibility.Hidden;

                }


                //현재 모드에 따라 화이트보드전체경계선의 가시성채크 
                //강제로 가시성을 바꾸고
                if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.WhiteBoard)
                    NotifyPropertyChanged("VisibilityBorderBoardMode");
                else if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.PenTouch)
                    NotifyPropertyChanged("VisibilityBorderPTMode");



            } //set
        }


        /// <summary>
        /// PowerBoard모드시에만 적용되는 화면경계선(파워보드모드의)
        /// </summary>
        public Visibility VisibilityBorderBoardMode
        {
            get 
            {
                // The stored checkbox overrides the field: when it is off the result is Hidden
                // whatever m_VisibilityBorderBoardMode holds, and when it is on the field decides.
                // The registry is read on every get through CheckedDivisonBorder.
                if (this.CheckedDivisonBorder == false)
                    return Visibility.Hidden;
                else
                    return this.m_VisibilityBorderBoardMode; 
            }
            set 
            { 
                // Writes only the field. Nothing goes to the registry and no notification is
                // raised, so a bound view sees the change only after another notification for this
                // property.
                m_VisibilityBorderBoardMode = value; 
            }
        }

        /// <summary>
        /// PenTouch모드시에만 적용되는 화면경계선(펜터치모드의)
        /// </summary>
        public Visibility VisibilityBorderPTMode
        {
            get 
            {
                // Same rule as VisibilityBorderBoardMode, with m_VisibilityBorderPTMode as the
                // field consulted when the border checkbox is on.
                if (this.CheckedDivisonBorder == false)
                    return Visibility.Hidden;
                else
                    return this.m_VisibilityBorderPTMode; 
            }
            set 
            { 
                // Like the board-mode setter, this changes only the field, with no registry write
                // and no notification.
                m_VisibilityBorderPTMode = value; 
            }
        }
        #endregion // 화이트보드경계선 표시 on/off



        #region PenTouchCommon, PowerInkWindow 에서 사용하던 함수
        /// <summary>
        /// Whether the bottom color bar is shown. The stored bool is read fresh on each get,
        /// falling back to BottomColorBarDisplay_default.
        /// </summary>
        public bool BottomColorBarDisplay
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("BottomColorBarDisplay", BottomColorBarDisplay_default);
                reg.Close();
                return Convert.ToBoolean(stored);
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("BottomColorBarDisplay", value);
                reg.Close();
                NotifyPropertyChanged("BottomColorBarDisplay");
                // The derived Visibility property has no setter or storage of its own. It is
                // notified here so bindings on it re-evaluate after the bool changes.
                NotifyPropertyChanged("VisibilityBottomColorBarDisplay");
            }
        }


        /// <summary>
        /// Stored and read the same way as BottomColorBarDisplay, with BottomRecTimeDisplay_default
        /// as the fallback.
        /// </summary>
        public bool BottomRecTimeDisplay
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("BottomRecTimeDisplay", BottomRecTimeDisplay_default);
                reg.Close();
                return Convert.ToBoolean(stored);
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("BottomRecTimeDisplay", value);
                reg.Close();
                NotifyPropertyChanged("BottomRecTimeDisplay");
                // Raised so bindings on the derived Visibility re-read it after the bool changes.
                NotifyPropertyChanged("VisibilityBottomRecTimeDisplay");
            }
        }
      

        /// <summary>
        /// Maps the bool to Visible or Collapsed. Collapsed, unlike the Hidden used by the border
        /// properties, also gives up the layout space of the bound element.
        /// </summary>
        public System.Windows.Visibility VisibilityBottomColorBarDisplay
        {
            get
            {
                if (BottomColorBarDisplay == true)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility VisibilityBottomRecTimeDisplay
        {
            get
            {
                // Visible needs all three conditions: the setting is on, PowerInkWindow.Instance
                // exists, and its ScreenRecPopup is currently visible. The && operator
                // short-circuits, so before the window exists the null check stops evaluation and
                // the result is Collapsed.
                if ((BottomRecTimeDisplay == true) && (PowerInkWindow.Instance != null) &&
                    (PowerInkWindow.Instance.ScreenRecPopup.IsVisible == true))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 파워펜 메인메뉴를 좌우 변환할것인가 ?
        /// </summary>
        public bool CheckedMainLeftToRight
        {
            // Whether the main menu is mirrored left to right. A missing value reads as false.
            get
            {
                bool bRet;
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Convert.ToBoolean handles either the default false or the "True"/"False" string
                // that the setter's bool is stored as.
                bRet = Convert.ToBoolean(reg.GetValue("CheckedMainLeftToRight", false));
                reg.Close();
                return bRet;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("CheckedMainLeftToRight", value);
                reg.Close();
                NotifyPropertyChanged("CheckedMainLeftToRight");
            }
        }

        /// <summary>
        /// 현재 실행되는 인스턴스의 모드값에 따라 ProgramMainArray_Static, ProgramMainArray_Static_Lite 또는
        /// ProgramMainArray_Static_LiteA03를 선택하여 읽고 리턴합니다.
        /// 처음에는 5(=없음)
        /// 2013-05-31 A01: Lite모드 추가하여 Lite모드에서는 ProgramMainArray_Lite에서 값을 읽는 기능 추가
        /// </summary>
        public static int ProgramMainArray_instance
        {
            get
            {
                // On the first read while the cache holds 5, ProductMode picks the source.
                // PenTouchLite and the A01, A02 and A03 modes read ProgramMainArray_Static_Lite,
                // PenTouchLiteA03 reads ProgramMainArray_Static_LiteA03, and every other mode
                // reads ProgramMainArray_Static. The result is kept, so later registry changes are
                // not picked up until the field is set back to 5.
                if (m_ProgramMainArray_instance == 5)
                {
                    //2013-09-24 PenTouchLite 처리 추가
                    if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchLite) //2013-09-24
                        m_ProgramMainArray_instance = ProgramMainArray_Static_Lite;
                    else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA01  || //2013-05-31
                        ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA02 || //2013-07-01 PenTouch A02 MyPowerPen로
                        ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA03     ) //2013-06-28
                        m_ProgramMainArray_instance = ProgramMainArray_Static_Lite;
                    else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchLiteA03)
                        m_ProgramMainArray_instance = ProgramMainArray_Static_LiteA03;
                    else
                        m_ProgramMainArray_instance = ProgramMainArray_Static;
                }
                return m_ProgramMainArray_instance;
            }
            set
            {
                // Sets the cached index directly without writing the registry. Any value other
                // than 5 is returned as is on later reads, and 5 makes the next read resolve again
                // from ProductMode.
                m_ProgramMainArray_instance = value;
            }
        }

        /// <summary>
        /// 사용할 모니터 번호..
        /// </summary>
        public int MonitorCount
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("MonitorCount", 1);
                reg.Close();
                // The stored object is unboxed with (int), so the value must be held as a DWORD.
                // The fallback 1 is used when nothing is stored.
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("MonitorCount", value);
                reg.Close();
                NotifyPropertyChanged("MonitorCount");
            }
        }
        #endregion // PenTouchCommon, PowerInkWindow 에서 사용하던 함수 끝

        #region 프로그램 언너좌표, 가로길이, 세로길이
        // 문자열로부터 값을 읽고 그 값으로 integer형을 리턴합니다.
        public static int ProgramMainArray_Static
        {
            get
            {
                int ret;
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // The value is cast to string, so it must be stored as REG_SZ. mProgramMainArray
                // supplies the word when none is stored.
                string value = (string)reg.GetValue("ProgramMainArray", mProgramMainArray);
                reg.Close();
                // Maps the stored word to an index: Left 0, Right 1, Top 2, Bottom 3, Center 4.
                // The comparison is exact and case-sensitive, so any other text gives 1, the same
                // as Right. For example, "Bottom" returns 3 and "bottom" returns 1.
                if (value == "Left")
                    ret = 0;
                else if (value == "Right")
                    ret = 1;
                else if (value == "Top")
                    ret = 2;
                else if (value == "Bottom")
                    ret = 3;
                else if (value == "Center")
                    ret = 4;
                else
                    ret = 1;
                return ret;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                string value2 = "";

                // The inverse of the getter's mapping, so 0 to 4 round-trip exactly. Any other
                // index, such as -1 or 7, is written as "Right", which the getter reads back as 1.
                // Being static, the setter raises no change notification.
                int setValue = value;
                switch (setValue)
                {
                    case 0:
                        value2 = "Left";
                        break;
                    case 1:
                        value2 = "Right";
                        break;
                    case 2:
                        value2 = "Top";
                        break;
                    case 3:
                        value2 = "Bottom";
                        break;
                    case 4:
                        value2 = "Center";
                        break;
                    default:
                        value2 = "Right";
                        break;
                }

                reg.SetValue("ProgramMainArray", value2);
                reg.Close();

            }
        } // ProgramMainArray_Static


        /// <summary>
        /// PenTouchLite의 프로그램메인메뉴 위치(Right|Bottom|Left)
        /// PenTouch Lite는 라이트보드를 대체.
        /// PenTouch Lite는 좌하단에서 쓰다가 우하단에서 Slide Show하므로 이를 변수화해야함.
        /// 2013-05-31 A01
        /// </summary>
        public string ProgramMainArray_Lite
        {
            // Stores the Lite-mode position as the raw string it is given, with no mapping or
            // check. ProgramMainArray_Static_Lite later maps that word to an index.
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                        reg.SetValue("ProgramMainArray_Lite", value);
                reg.Close();
                 NotifyPropertyChanged("ProgramMainArray_Lite");
            }
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Falls back to mProgramMainArray_Lite when no Lite value is stored.
                string v = (string)reg.GetValue("ProgramMainArray_Lite", mProgramMainArray_Lite);
                reg.Close();
                return v;
            }
        } // ProgramMainArray_Lite

        /// <summary>
        /// A string position read and written through the value name that belongs to the current
        /// ProductMode. For the A01, A02, A03 and LiteA03 modes this is the same value that
        /// ProgramMainArray_Lite exposes.
        /// </summary>
        public string ProgramMainArray
        {
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                
                //2013-05-31 A01 추가: Lite일때는 Lite모드에서 사용하면서 저장.
                if (
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA01 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA02 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA03 ||
                   ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchLiteA03 
                    )
                {
                    // In these product modes the position goes to the Lite key, which the getter
                    // below reads back in the same modes. Both names are raised so bindings on
                    // either one re-read.
                    reg.SetValue("ProgramMainArray_Lite", value);
                    reg.Close();
                    NotifyPropertyChanged("ProgramMainArray_Lite"); //S.B.
                    NotifyPropertyChanged("ProgramMainArray"); // S.B. Lite일때는 Lite모드에서 값이 바뀌는 걸 알림.
                }
                else
                {
                    // In all other modes the plain ProgramMainArray value is written, which
                    // ProgramMainArray_Static maps to an index.
                    reg.SetValue("ProgramMainArray", value);
                    reg.Close();
                    NotifyPropertyChanged("ProgramMainArray");
                }
            }
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.

                // The key the setter writes in the current product mode.
                string v = (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA01 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA02 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchA03 ||
                    ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenTouchLiteA03)
                    ? (string)reg.GetValue("ProgramMainArray_Lite", mProgramMainArray_Lite)
                    : (string)reg.GetValue("ProgramMainArray", mProgramMainArray);
                reg.Close();
                return v;
            }
        } // ProgramMainArray


        /// <summary>
        /// 언어별 문자열에서 작성할 수 있는 언어순서의 인덱스 값이며 중앙집중을 위해 리턴하기 전에 읽어옴. Static멤버임.
        /// </summary>
        public static int LanguageIndex
        {
            // Writes the index and updates the cached field in the same step, so later gets return
            // it without reading the registry again.
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);
                reg.SetValue("LanguageIndex", value);
                reg.Close();
                mLanguageIndex = value;
            }
            get
            {
                // mLanguageIndex is null until the first read. It is compared with null and then
                // cast to int, so it acts as a nullable cache that is filled once.
                if (mLanguageIndex == null)
                {
                    RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                    if (reg == null)
                        reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                    string v = "";//  -1 : 언어설정을 물어보는 다이얼로그를 1회 표시한다.(RegiHelper에서 [Local]/LanguageIndex=-1로 키를 보유하고 있어야 함)
                    // The empty string is the fallback when nothing is stored. obj.ToString()
                    // turns a stored DWORD such as 2 into "2" for the conversion below.
                    object obj = reg.GetValue("LanguageIndex", ""); // 레지스트리에서 값을 가져오기 위해 사용되는 객체 변수 정의
                    reg.Close();
                    v = obj.ToString();
                    if (v == "")//-1 : 언어설정을 물어보는 다이얼로그를 1회 표시한다.(RegiHelper에서 [Local]/LanguageIndex=-1로 키를 보유하고 있어야 함)
                    {
                        v = "-1";
                        // Assigning through the property writes -1 to the registry and fills the
                        // cache, so the missing case is stored once and later starts find a value.
                        // Example: with no stored value, v becomes "-1", the setter stores -1, and
                        // the getter returns -1.
                        LanguageIndex = Convert.ToInt32(v);//바로 레지스트리에 키를 넣는다.
                    }
                    // Convert.ToInt32 needs a numeric string here. A stored string that is not a
                    // number makes it throw FormatException.
                    mLanguageIndex = Convert.ToInt32(v);
                }
                return (int)mLanguageIndex;
            }
        } // LanguageIndex
        #endregion // 프로그램 언너좌표, 가로길이, 세로길이 끝

        #region 해상도

        ///<summary>
        ///해상도 목록
        ///</summary>
        public CollectionView ResolutionList
        {
            get
            {
                // Built on the first get only. Fourteen fixed ResolutionItem entries go into
                // listResolution and are wrapped in a CollectionView, and later gets return that
                // same view.
                if (m_ResolutionList == null)
                {
                    listResolution = new List<ResolutionItem>();
                    listResolution.Add(new ResolutionItem("320x240"));
                    listResolution.Add(new ResolutionItem(DEFWEBCAMRESOL640x480));
                    listResolution.Add(new ResolutionItem("720x480"));
                    listResolution.Add(new ResolutionItem("800x600"));
                    listResolution.Add(new ResolutionItem("1024x768"));
                    listResolution.Add(new ResolutionItem("1280x720"));
                    listResolution.Add(new ResolutionItem("1280x1024"));
                    listResolution.Add(new ResolutionItem("1366x768"));
                    listResolution.Add(new ResolutionItem("1600x900"));
                    listResolution.Add(new ResolutionItem("1920x1080"));
                    listResolution.Add(new ResolutionItem("2048x1536"));
                    listResolution.Add(new ResolutionItem("2592x1944"));
                    listResolution.Add(new ResolutionItem("3840x2160"));
                    listResolution.Add(new ResolutionItem("7680x4320"));

                    // The view is created over listResolution, which WebCameraResolution later
                    // adds to, so the list and the view stay one object pair for the life of this
                    // instance.
                    this.m_ResolutionList = new CollectionView(listResolution);
                }
                return m_ResolutionList;
            }
        }


        /// <summary>
        /// 윈캠해상도
        /// </summary>
        public string WebCameraResolution
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // mWebCameraResolution supplies the fallback when nothing is stored, and then
                // takes the value read, so the field mirrors the registry.
                string value = (string)reg.GetValue("WebCameraResolution", mWebCameraResolution);
                reg.Close();
                // Reading ResolutionList in the check below also builds the list on first use, so
                // listResolution exists before anything is added to it.
                mWebCameraResolution = value;
                //해상도 목록에 없는 경우 추가
                if (!ResolutionList.Contains(mWebCameraResolution))
                {
                    // A value the view does not report as contained is added only when it has an
                    // "x" in either case, as in "1440x900" or "1440X900". A value such as "auto"
                    // is not added but is still returned.
                    if (mWebCameraResolution.ToLower().IndexOf("x") > -1)//"320x240" 형태이면
                    {
                        ResolutionItem ri = new ResolutionItem(mWebCameraResolution);

                        listResolution.Add(ri);
                        // Raised so bindings on the list re-read it after an item has been
                        // appended.
                        NotifyPropertyChanged("ResolutionList");
                    }

                }
                return mWebCameraResolution;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Stores the string unchanged and updates the field. It does not add the value to
                // the resolution list; that happens on the next get.
                string writeVal = "";
                writeVal = value;
                reg.SetValue("WebCameraResolution", writeVal);
                reg.Close();
                mWebCameraResolution = writeVal;
                NotifyPropertyChanged("WebCameraResolution");

            }
        }

        #endregion // 해상도 끝

        #region 라이트모드 메인메뉴 위치
        /// <summary>
        /// 라이트모드용
        /// 처음에 Center2인데 나중에 Left로 할 수 있음.
        /// </summary>
        public static int ProgramMainArray_Static_Lite
        {
            get
            {
                int ret;
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                string value = (string)reg.GetValue("ProgramMainArray_Lite", mProgramMainArray_Lite);
                reg.Close();
                // Maps Left to 0, Right to 1 and Center to 2, so these indexes differ from
                // ProgramMainArray_Static, where 2 means Top. Any other word gives
                // N_LITEDEFAULT_ARRAY_CENTER2.
                if (value == "Left")
                    ret = 0;
                else if (value == "Right")
                    ret = 1;
                else if (value == "Center")
                    ret = 2;
                else
                    ret = PenTouchCommon.RegHelperCom.N_LITEDEFAULT_ARRAY_CENTER2;
                return ret;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                string value2 = "";

                // Writes 0, 1 and 2 as Left, Right and Center. Any other index is stored as
                // STR_LITEDEFAULT_ARRAY_CENTER.
                int setValue = value;
                switch (setValue)
                {
                    case 0:
                        value2 = "Left";
                        break;
                    case 1:
                        value2 = "Right";
                        break;
                    case 2:
                        value2 = "Center";
                        break;
                    default:
                        value2 = PenTouchCommon.RegHelperCom.STR_LITEDEFAULT_ARRAY_CENTER;
                        break;
                }

                reg.SetValue("ProgramMainArray_Lite", value2);
                reg.Close();

            }
        } // ProgramMainArray_Static_Lite

        /// <summary>
        /// PenTouch Lite A03모드에서 Left로 고정이라서 b<array요소>를 사용함.
        /// 설치시 b.Left는 기본으로 등록이 됨.
        /// </summary>
        public static int ProgramMainArray_Static_LiteA03
        {
            get
            {
                int ret;
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Reads its own value name, ProgramMainArray_LiteA03, with mProgramMainArray_Lite
                // as the fallback word.
                string value = (string)reg.GetValue("ProgramMainArray_LiteA03", mProgramMainArray_Lite);
                reg.Close();
                // Only "Right" gives 1; "Left" and every other word give 0, so this position has
                // just two possible results.
                if (value == "Left")
                    ret = 0;
                else if (value == "Right")
                    ret = 1;
                else
                    ret = 0;
                return ret;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                string value2 = "";

                // 1 is written as "Right" and 0 as "Left". Any other index is stored as
                // STR_LITEDEFAULT_ARRAY_LEFT, so no Center word can be stored here.
                int setValue = value;
                switch (setValue)
                {
                    case 0:
                        value2 = "Left";
                        break;
                    case 1:
                        value2 = "Right";
                        break;
                    default:
                        value2 = PenTouchCommon.RegHelperCom.STR_LITEDEFAULT_ARRAY_LEFT;
                        break;
                }

                reg.SetValue("ProgramMainArray_LiteA03", value2);
                reg.Close();

            }
        } // ProgramMainArray_Static_LiteA03

        #endregion // 라이트모드 메인메뉴 위치 끝

        #region 펜 굵기 관련

        /// <summary>
        ///펜몵터치 1단계
        /// </summary>
        public int PenWidth1
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.

                // -1 marks an absent value, and the (int) unbox needs the stored value to be a
                // DWORD.
                int width1 = (int)reg.GetValue("PenWidth1", -1);
                if (width1 == -1)
                {//1, 2, 3, 5, 7, 11, 3, 3
                    // On the first read with no stored value, all eight width settings are seeded
                    // through their setters with 1, 2, 3, 5, 7, 11, 3 and 3, and each write raises
                    // its own notification. The other width getters have their own fallbacks.
                    // Before this seeding PenWidth4 and PenWidth5 read 4 and 5; afterwards they
                    // read 5 and 7.
                    PenWidth1 = 1;
                    PenWidth2 = 2;
                    PenWidth3 = 3;
                    PenWidth4 = 5;
                    PenWidth5 = 7;
                    PenWidth6 = 11;
                    PenWidthS = 3; //형광펜...
                    PenWidthV = 3;
                }


                // Read again after the possible seeding. The still-open read-only handle sees the
                // value written through the setter's own handle, so the result is 1 on a first
                // run.
                object stored = reg.GetValue("PenWidth1", 1);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth1", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth1");
            }
        }

        /// <summary>
        ///펜몵터치 2단계
        /// </summary>
        public int PenWidth2
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Fallback 2 applies only while nothing is stored, which on a fresh machine lasts
                // until PenWidth1 has been read once.
                object stored = reg.GetValue("PenWidth2", 2);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth2", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth2");
            }
        }
        /// <summary>
        ///펜몵터치 3단계
        /// </summary>
        public int PenWidth3
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("PenWidth3", 3);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth3", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth3");
            }
        }
        /// <summary>
        ///펜몵터치 4단계
        /// </summary>
        public int PenWidth4
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("PenWidth4", 4);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth4", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth4");
            }
        }

        /// <summary>
        ///펜몵터치 5단계
        /// </summary>
        public int PenWidth5
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                object stored = reg.GetValue("PenWidth5", 5);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth5", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth5");
            }
        }

        /// <summary>
        ///펜몵터치 기본굵기
        /// </summary>
        public int PenWidth6
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Fallback 11, the same value PenWidth1 seeds for this setting.
                object stored = reg.GetValue("PenWidth6", 11);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidth6", value);
                reg.Close();
                NotifyPropertyChanged("PenWidth6");
            }
        }

        /// <summary>
        ///형광펜 && 파일펜 펜 굵기 2012-12-20 추가
        /// </summary>
        public int PenWidthS
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Fallback 3, which is also the value PenWidth1 seeds.
                object stored = reg.GetValue("PenWidthS", 3);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidthS", value);
                reg.Close();
                NotifyPropertyChanged("PenWidthS");
            }
        }

        /// <summary>
        ///전문가용에 추가된 별도의 펜굵기 - 30이 손바닥지우기 값임.
        /// </summary>
        public int PenWidthV
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // Fallback 5 when the value is absent, while PenWidth1's seeding stores 3.
                int n = (int)reg.GetValue("PenWidthV", 5);
                reg.Close();
                // Clamped on read only: anything below 2 becomes 1, and anything above
                // PALM_DEFAULT_PX27 becomes that constant, so 0 or -4 read as 1. The setter stores
                // values unclamped, so the registry may hold a number the getter never returns.
                if (n < 2)
                    n = 1;
                else if (n > PALM_DEFAULT_PX27)
                    n = PALM_DEFAULT_PX27;
                return n;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PenWidthV", value);
                reg.Close();
                NotifyPropertyChanged("PenWidthV");
            }
        }

        /// <summary>
        ///찌르기 펜굵기 
        /// </summary>
        public int PointLineSize
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // -1 marks an absent value. The unbox needs a DWORD.
                int n = (int)reg.GetValue("PointLineSize", -1);
                reg.Close();
                if (n == -1)
                {
                    // A missing value is replaced by 800 and written back through the setter, so
                    // the next read finds it stored.
                    n = 800;//포인터 기본 엣지 사이즈
                    PointLineSize = n;
                }
                // The first time a size of EMR_MAX_PX1000 or more is seen, through either this
                // getter or the setter, NoticeLine40 is set to 55 and the unit label is collapsed.
                // PointLineSize_biggered then stays true, so this runs once per instance and is
                // not undone if the size drops later.
                if (PointLineSize_biggered == false && n >= EMR_MAX_PX1000)
                {
                    NoticeLine40 = 55;
                    NoticeLineUnitLabelVisiblility = System.Windows.Visibility.Collapsed;
                    PointLineSize_biggered = true;
                }

                return n;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("PointLineSize", value);
                reg.Close();
                // The same one-time step as in the getter, so a large value assigned before any
                // read still triggers it.
                if (PointLineSize_biggered == false && value >= EMR_MAX_PX1000)
                {
                    NoticeLine40 = 55;
                    NoticeLineUnitLabelVisiblility = System.Windows.Visibility.Collapsed;
                    PointLineSize_biggered = true;
                }
                NotifyPropertyChanged("PointLineSize");
            }
        }


        /// <summary>
        ///지우개 굵기
        /// </summary>
        public int EraserSize
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                int n = (int)reg.GetValue("EraserSize", -1);
                // When the value is absent, PALM_DEFAULT_PX27 is written through the setter, which
                // raises the EraserSize notification from inside this getter. The second GetValue
                // then reads the stored value.
                if (n == -1)
                {
                    EraserSize = PALM_DEFAULT_PX27; //포인터 기본 엣지 사이즈 30x30
                }

                object stored = reg.GetValue("EraserSize", PALM_DEFAULT_PX27);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("EraserSize", value);
                reg.Close();
                NotifyPropertyChanged("EraserSize");
            }
        }

        /// <summary>
        ///최근사용 펜 종류
        /// </summary>
        public int OptPenKind
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                int n = (int)reg.GetValue("OptPenKind", -1);
                // An absent kind is stored as 0 before the value is read again, so the result is 0
                // on first use.
                if (n == -1)
                {
                    OptPenKind = 0;
                }
                object stored = reg.GetValue("OptPenKind", 0);
                reg.Close();
                return (int)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("OptPenKind", value);
                reg.Close();
                NotifyPropertyChanged("OptPenKind");
            }
        }
        /// <summary>
        ///최근사용 펜 
        /// </summary>
        public int OptPenThick
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                int n = (int)reg.GetValue("OptPenThick", -1);
                // Out-of-range values are corrected in the registry before the second read. Below
                // 1, including the missing case -1, becomes 3, and above 99 becomes 99. Example: a
                // stored 150 is overwritten with 99 and 99 is returned; a stored 0 becomes 3.
                if (n < 1)
                {
                    OptPenThick = 3;
                }
                else if (n > 99)
                {
                    OptPenThick = 99;
                }
                object stored = reg.GetValue("OptPenThick", 3);
                reg.Close();
                return (int)stored;
            }
            set
            {
                // Stores any int as given. The 1 to 99 range is only enforced on the next get.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("OptPenThick", value);
                reg.Close();
                NotifyPropertyChanged("OptPenThick");
            }
        }
        /// <summary>
        ///최근사용 펜 색
        /// </summary>
        public string OptPenColor
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // GetValue with no default returns null for an absent value, and the cast to
                // string needs a REG_SZ value.
                string n = (string)reg.GetValue("OptPenColor");
                if (n == null)
                {
                    // A missing color is written as the ARGB hex string "#FF1E90FF", so later
                    // reads find it stored.
                    OptPenColor = "#FF1E90FF";
                }
                object stored = reg.GetValue("OptPenColor", "#FF1E90FF");
                reg.Close();
                return (string)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("OptPenColor", value);
                reg.Close();
                NotifyPropertyChanged("OptPenColor");
            }
        }
        /// <summary>
        ///최근 판서판 바탕색
        /// </summary>
        public string OptBoardColor
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                string n = (string)reg.GetValue("OptBoardColor");
                if (n == null)
                {
                    // Same pattern as OptPenColor, with "#ff006864" stored as the board color when
                    // none exists.
                    OptBoardColor = "#ff006864";
                }
                object stored = reg.GetValue("OptBoardColor", "#ff006864");
                reg.Close();
                return (string)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                reg.SetValue("OptBoardColor", value);
                reg.Close();
                NotifyPropertyChanged("OptBoardColor");
            }
        }


        #endregion // 펜 굵기 관련 끝

        #region 보드데이터-폴더
        /// <summary>
        /// 판서파일 폴더 app.config의 <appsettings>와 PowerInkWindow.strContentsLibDirectory, ContentsPlayer.strContentsFileDirectory에 연동됨
        /// </summary>
        /// <remarks>2011-08-12 현재 판서파일 폴더를 app.config, PowerInkWindow.strContentsLibDirectory, ContentsPlayer.strContentsFileDirectory 에 설정해 주고 있음</remarks>
        public string BoardDataDirectory
        {
            get
            {
                // Not kept in the registry: the folder lives in PowerInkConfig.DataRootPath.
                return PowerInkConfig.DataRootPath;
            }
            set
            {
                // The clip-art folder is set first, as the "@ClipArt" subfolder joined with
                // Path.Combine; for example, D:\Board gives D:\Board\@ClipArt.
                // BoardDataDirectoryColor is notified as well, so bindings on it re-read.
                PowerInkWindow.strContentsLibDirectory_Clip = System.IO.Path.Combine(value, "@ClipArt");
                PowerInkConfig.DataRootPath = value;
                NotifyPropertyChanged("BoardDataDirectory");
                NotifyPropertyChanged("BoardDataDirectoryColor");
            }
        }
          #endregion

        #region PowerContents Lib (교사용:리스트) URL
        /// <remarks> 오프라인 -> 온라인 PowerContents Lib(교사용:리스트) URL로 전환시 필요. </remarks>
        /// <remarks> 전문가용 옵션 > [오프라인 사용자]PowerContents Lib URL주소(Browser Control 다시시작하면 적용됨) 와 연관됨. </remarks>
        /// <remarks>Lib(교사용:리스트)를 개인사용자 컨텐츠와 같이 사용하는 것을 막기위해 오프라인상태에서는 저장하지 못하게 함.(10-10-28 PowerBoard 1.5.8설치프로그램에서는 적용 안함.)</remarks>
        /// <remarks>2011-08-12 pptmain.axaml에 온라인상태에서만 보여지는 판서소스 관련 컨트롤에 IsPowerContentsLibOnline 데이터를 바인딩하고 있음.</remarks>
        /// <history> 2010-10-28 PowerContents Lib 온라인 사용자용 변경 </history>
        public string ContentsLibURL
        {
            get
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // The built-in address is used only while no value is stored.
                object stored = reg.GetValue("ContentsLibURL", "http://contentslib.example/prosw/index.jsp");
                reg.Close();
                return (string)stored;
            }
            set
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (reg == null) reg = Registry.CurrentUser.CreateSubKey(strKey);//레지스트리 키생성.
                // value.ToString() needs a non-null value. A null assignment throws
                // NullReferenceException before anything is written.
                reg.SetValue("ContentsLibURL", value.ToString());
                reg.Close();
                NotifyPropertyChanged("ContentsLibURL");
            }
        }


        #endregion // PowerContents Lib (교사용:리스트) URL 끝

    } // RegiHelperSrc

} // ValdeFen
