/*
 * Exposes user preferences as bindable properties. Most of them are stored as values under the
 * current-user registry key strKey, and some are derived from those values or kept only in memory.
 * Several getters load a registry value once into a nullable cache field and then return the
 * cache. Others read the registry on every call and write a default back when the value is missing
 * or out of range. Setters usually write the registry, refresh the cache and raise PropertyChanged
 * for their own name and for properties computed from them, such as the pixel sizes derived from
 * spnEboardSizeInch and spnSizeCm. The update section maps the frequency index to stored day
 * counts and queries the update site to set the version visibility flags.
 */
namespace ValdeFen
{
  using System;
  using System.Windows.Media;
  using System.ComponentModel;
  using System.Windows;
  using Microsoft.Win32;
  using PenTouchCommon;

  /// <summary>
  /// 사용자 기본 설정 정보
  /// </summary>
  public partial class RegiHelperSrc : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Only product modes MODE2 through MODE8 can enable this gesture, and any other mode reports
    /// false whatever the cached value is. The cache is kept in memory only; neither accessor
    /// touches the registry.
    /// </summary>
    public bool IsUseStrokeObjectMoveGesture
    {
      get
      {
        if (ProductMode == RegHelperCom.enumProductMode.MODE2 ||
            ProductMode == RegHelperCom.enumProductMode.MODE3 || ProductMode == RegHelperCom.enumProductMode.MODE4 ||
            ProductMode == RegHelperCom.enumProductMode.MODE5 ||
            ProductMode == RegHelperCom.enumProductMode.MODE6 || ProductMode == RegHelperCom.enumProductMode.MODE7 ||
            ProductMode == RegHelperCom.enumProductMode.MODE8)
        {
          // 필기내용 잡아서 끌고가기 이용 여부
          if (mIsUseStrokeObjectMoveGesture == null)
            mIsUseStrokeObjectMoveGesture = (RGBoardDataMoveGestureSet == "Use");

          return (bool)mIsUseStrokeObjectMoveGesture && (mIsUseStrokeObjectMoveGesture != null);
        }
        else
        {
          return false;
        }
      }

      set
      {
        // The value is cached even in product modes where the getter ignores it, so it takes
        // effect if the mode check would pass.
        mIsUseStrokeObjectMoveGesture = value;
        NotifyPropertyChanged("IsUseStrokeObjectMoveGesture");
      }
    }
    // 필기장 영역x멀티터치보드 여부 체크x Windows Touch Input 사용 가능 여부 체크 후 Visible 여부 판단
    public Visibility MainPaletteIsMultiOnVisibility
    {
      get
      {
        // The palette needs three things to be visible: the multi-board writing option, the
        // in-memory flag, and a touch device that either reports more than one contact point or
        // says multi-touch is ready.
        if (RGMultiWrittingOption == "MultiBoard" && mMainPaletteIsMultiOn == true)
        {
          // 판서면 여러개 사용 && (다중 터치 가능 || 다중 터치 준비됨)
          if (CNativeWIN32.MaxumumTouches() > 1 || CNativeWIN32.IsMultiTouchReady())
          {
            return Visibility.Visible;
          }
        }

        return Visibility.Hidden;
      }
    }
    // 무한칠판 너비(기본가로기준)
    public double InifiniteBlackBoardStandardWidth
    {
      // Converts spnSizeCm to pixels using the screen diagonal in pixels and the board diagonal in
      // inches. For example, on a 1920x1080 screen the diagonal is about 2202.9 px. A 75-inch
      // board is 190.5 cm, which gives about 11.56 px/cm, so 30 cm becomes about 346.9 px.
      get
      {
        double kWidth = PowerInkWindow.SWidth();
        double kHeight = PowerInkWindow.SHeight();

        // 기본 가로 cm를 픽셀로 변경
        double wcm2 = ((double)(System.Math.Pow((System.Math.Pow(kWidth, 2) + System.Math.Pow(kHeight, 2)), 0.5) / (spnEboardSizeInch * 2.54)));
        double movesizecm = spnSizeCm * wcm2;

        // Side effect: cm2toPixel is set to twice the per-cm ratio, and it is refreshed only when
        // this getter runs.
        cm2toPixel = wcm2 * 2;

        // Both halves are a quarter of the width, so WindowSizeMin works out to kWidth / 4, which
        // is 480 px for a 1920-wide screen.
        double WindowWidthHalf = kWidth / 4;
        double WindowWidthHalf2 = kWidth / 4;

        double WindowSizeMin = (WindowWidthHalf + WindowWidthHalf2) / 2;

        // Caps the width, so in the 1920x1080 example any spnSizeCm that converts to more than 480
        // px returns 480.
        if (WindowSizeMin < movesizecm)
        {
          movesizecm = WindowSizeMin; // 전체를 벗어나는 사이즈는 무시~~                   
        }

        return movesizecm;
      }
    }

    // 지우개 크기(mm)를 픽셀로 변환
    public int EMREraserSizePX
    {
      // Uses the same diagonal ratio as above but per millimetre, dividing by 25.4. With 1920x1080
      // and a 75-inch board (1905 mm) the ratio is about 1.156 px/mm, so 10 mm gives 11.56, which
      // Convert.ToInt32 rounds to 12. Halves round to even, so 12.5 would become 12.
      get
      {
        double kWidth = PowerInkWindow.SWidth();
        double kHeight = PowerInkWindow.SHeight();

        // 기본 가로 MM를 픽셀로 변경
        double wcm2 = ((double)(Math.Pow((Math.Pow(kWidth, 2) + Math.Pow(kHeight, 2)), 0.5) / (spnEboardSizeInch * 25.4)));
        int EMREraserPX = Convert.ToInt32(EMREraserSizeMM * wcm2);

        // Side effect: onemmtoPixel is refreshed only when this getter is read.
        onemmtoPixel = wcm2;

        // The result is clamped to the range 2..300 px, so a very small size or board ratio still
        // yields a usable eraser.
        if (EMREraserPX < 2)
        {
          EMREraserPX = 2;
        }
        else if (EMREraserPX > 300)
        {
          EMREraserPX = 300;
        }

        return EMREraserPX;
      }
    }
    // 전자칠판 크기(인치)
    public double spnEboardSizeInch
    {
      // The first read loads the value from the registry, creating the key if it is missing, and
      // caches it. If reading or parsing throws, BOARD_INCH75 is returned and the cache stays
      // null, so the next get tries the registry again.
      get
      {
        double ret = BOARD_INCH75;

        if (m_spnEboardSizeInch == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          try
          {
            // RegistryKey.SetValue stores a double as a string, which is why the value written by
            // the setter can be read back with a string cast.
            string ret2 = (string)winKey.GetValue("spnEboardSizeInch", BOARD_INCH75.ToString());

            ret = Utils.ToDouble(ret2, 0.0);

            m_spnEboardSizeInch = ret;
          }
          catch (Exception)
          {
          }
          // The key is closed whether or not the read succeeded.
          winKey.Close();
        }
        else
        {
          ret = (double)m_spnEboardSizeInch;
        }

        return ret;
      }

      set
      {
        // The setter persists the size rounded to a whole inch but caches the exact value. For
        // example, 65.4 is stored as 65: this session keeps returning 65.4, and after a restart
        // the getter returns 65.
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        winKey.SetValue("spnEboardSizeInch", Math.Round((double)value, 0));
        winKey.Close();

        m_spnEboardSizeInch = value;

        NotifyPropertyChanged("spnEboardSizeInch");
        NotifyPropertyChanged("spnEboardSizeInchString");
        // 영향 받는곳에 변경 의뢰(binding X)
        NotifyPropertyChanged("InifiniteBlackBoardStandardWidth");
        NotifyPropertyChanged("EMREraserSizePX");
      }
    }
    // 무한칠판 너비
    public double spnSizeCm
    {
      get
      {
        // The default is 30 cm, both when the registry has no value and when the read throws; in
        // the throwing case the cache stays null.
        double ret = 30;

        if (m_spnSizeCm == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          try
          {
            string ret2 = (string)winKey.GetValue("spnSizeCm", "30");

            ret = Utils.ToDouble(ret2, 0.0);

            m_spnSizeCm = ret;
          }
          catch (Exception)
          {
          }
          winKey.Close();
        }
        else
        {
          ret = (double)m_spnSizeCm;
        }

        return ret;
      }

      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // The value is rounded to whole centimetres in the registry only; the cache keeps the
        // exact value, so the derived width reflects it until restart.
        winKey.SetValue("spnSizeCm", Math.Round((double)value, 0));
        winKey.Close();

        m_spnSizeCm = value;

        NotifyPropertyChanged("spnSizeCm");
        NotifyPropertyChanged("spnSizeCmString");
        // 영향 받는곳에 변경 의뢰(binding X)
        NotifyPropertyChanged("InifiniteBlackBoardStandardWidth");
      }
    }
    /// <summary>
    /// These string wrappers go through the cached getter, and the setter raises their change
    /// notifications.
    /// </summary>
    public string spnEboardSizeInchString
    {
      get
      {
        return spnEboardSizeInch.ToString();
      }
    }
    public string spnSizeCmString
    {
      get
      {
        return spnSizeCm.ToString();
      }
    }

    /// <summary>
    /// Same lazy-cache pattern as above, with 0.9 as the default when the value is missing or the
    /// read fails.
    /// </summary>
    public double spnWriteingDataObjectify
    {
      get
      {
        double ret = 0.9;

        if (m_spnWriteingDataObjectify == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          try
          {
            string ret2 = (string)winKey.GetValue("spnWriteingDataObjectify", (0.9).ToString());

            ret = Utils.ToDouble(ret2, 0.0);

            m_spnWriteingDataObjectify = ret;
          }
          catch (Exception)
          {
          }
          winKey.Close();
        }
        else
        {
          ret = (double)m_spnWriteingDataObjectify;
        }

        return ret;
      }

      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // The value is stored with one decimal place while the cache keeps the exact value; for
        // example, 0.94 is written as 0.9.
        winKey.SetValue("spnWriteingDataObjectify", Math.Round((double)value, 1));
        winKey.Close();

        m_spnWriteingDataObjectify = value;

        NotifyPropertyChanged("spnWriteingDataObjectify");
        NotifyPropertyChanged("spnWriteingDataObjectifyString");
      }
    }
    /// <summary>
    /// Same pattern, with a default of 1.4, and one decimal place is kept when storing.
    /// </summary>
    public double spnWriteingObjectInitilize
    {
      get
      {
        double ret = 1.4;

        if (m_spnWriteingObjectInitilize == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          try
          {
            string ret2 = (string)winKey.GetValue("spnWriteingObjectInitilize", (1.4).ToString());

            ret = Utils.ToDouble(ret2, 0.0);

            m_spnWriteingObjectInitilize = ret;
          }
          catch (Exception)
          {
          }
          winKey.Close();
        }
        else
        {
          ret = (double)m_spnWriteingObjectInitilize;
        }

        return ret;
      }

      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        winKey.SetValue("spnWriteingObjectInitilize", Math.Round((double)value, 1));
        winKey.Close();

        m_spnWriteingObjectInitilize = value;

        NotifyPropertyChanged("spnWriteingObjectInitilize");
        NotifyPropertyChanged("spnWriteingObjectInitilizeString");
      }
    }

    public string spnWriteingDataObjectifyString
    {
      get
      {
        return spnWriteingDataObjectify.ToString();
      }
    }
    public string spnWriteingObjectInitilizeString
    {
      get
      {
        return spnWriteingObjectInitilize.ToString();
      }
    }

    /// <summary>
    /// The setter ignores null: nothing is written, cached or notified, but the key is still
    /// closed.
    /// </summary>
    public string GestureSetSelectedAreaShow
    {
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        if (value != null)
        {
          winKey.SetValue("GestureSetSelectedAreaShow", value);
          m_GestureSetSelectedAreaShow = value;

          NotifyPropertyChanged("GestureSetSelectedAreaShow");
        }
        winKey.Close();
      }
      get
      {
        string ret;

        // A non-empty cache short-circuits the registry read.
        if (m_GestureSetSelectedAreaShow != "")
        {
          ret = m_GestureSetSelectedAreaShow;
        }
        else
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          // The cached value is passed as the default. When the result is empty, "False" is
          // written back so later reads find a stored value.
          ret = (string)winKey.GetValue("GestureSetSelectedAreaShow", m_GestureSetSelectedAreaShow);
          if (ret == "")
          {
            ret = "False";

            m_GestureSetSelectedAreaShow = ret;
            winKey.SetValue("GestureSetSelectedAreaShow", ret);
          }
          winKey.Close();
        }

        return ret;
      }
    }
    // 도구함 노출 여부
    public bool PenTypeBtnActivate
    {
      get
      {
        // Kept in memory only; this property has no registry backing.
        return m_PenTypeBtnActivate;
      }

      set
      {
        m_PenTypeBtnActivate = value;

        NotifyPropertyChanged("PenTypeBtnActivate");
      }
    }
    // 판서화면 확대 비율
    public double UDScale100to200pro /* NumericUpDown 직접 조정 요구 */
    {
      // Not cached: every get reads the registry and validates that the percentage is in 100..200.
      // If the value is missing, the default "0" falls outside that range, so the first read
      // stores and returns 100. Any other out-of-range value is reset the same way.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        double ret = 100;

        try
        {
          string ret2 = (string)winKey.GetValue("UDScale100to200pro", (0).ToString());
          // The read-only key is closed at once, which is why the reset branch reopens it with
          // write access.
          winKey.Close();

          ret = Utils.ToDouble(ret2, 0.0);

          // 100~200
          if (ret >= 100 && ret <= 200)
          {
            // ok
          }
          else
          {
            ret = 100.0;

            winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
            if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

            winKey.SetValue("UDScale100to200pro", Math.Round((double)ret, 0));
            winKey.Close();
          }
        }
        catch (Exception)
        {
        }

        return ret;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // The value is stored rounded to a whole percent with no range check; an out-of-range
        // value is corrected on the next get.
        winKey.SetValue("UDScale100to200pro", Math.Round((double)value, 0));
        winKey.Close();

        NotifyPropertyChanged("UDScale100to200pro");
      }
    }
    // 프로 화면 이동, margin top 방향
    public double UDMarginTop200Range /* NumericUpDown 직접 조정 요구 */
    {
      // Same validate-and-reset pattern for the range -200..200. The default for a missing value,
      // 50000, lies outside that range, so the first read stores and returns 0.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        double ret = 0;

        try
        {
          string ret2 = (string)winKey.GetValue("UDMarginTop200Range", (50000).ToString());
          winKey.Close();

          ret = Utils.ToDouble(ret2, 0.0);

          // min : -200, MAX : 200
          if (ret >= -200 && ret <= 200)
          {
            // ok
          }
          else
          {
            ret = 0; // 미사용값

            winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
            if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

            winKey.SetValue("UDMarginTop200Range", Math.Round((double)ret, 0));
            winKey.Close();
          }
        }
        catch (Exception)
        {
        }

        return ret;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        winKey.SetValue("UDMarginTop200Range", Math.Round((double)value, 0));
        winKey.Close();

        NotifyPropertyChanged("UDMarginTop200Range");
      }
    }
    // 프로 화면 이동, margin left 방향
    public double UDMarginLeft200Range /* NumericUpDown 직접 조정 요구 */
    {
      // Same as the top margin, but for the left margin under its own registry name.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        double ret = 0;

        try
        {
          string ret2 = (string)winKey.GetValue("UDMarginLeft200Range", (50000).ToString());
          winKey.Close();

          ret = Utils.ToDouble(ret2, 0.0);

          // min : -200, MAX : 200
          if (ret >= -200 && ret <= 200)
          {
            // ok
          }
          else
          {
            ret = 0; // 미사용값

            winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
            if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

            winKey.SetValue("UDMarginLeft200Range", Math.Round((double)ret, 0));
            winKey.Close();
          }
        }
        catch (Exception)
        {
        }

        return ret;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        winKey.SetValue("UDMarginLeft200Range", Math.Round((double)value, 0));
        winKey.Close();

        NotifyPropertyChanged("UDMarginLeft200Range");
      }
    }
    // 형광펜 미사용 여부
    public bool IsHColorMemoryUse
    {
      // The first get picks a default by product mode: MODE3 uses false and every other mode uses
      // true. A stored value that bool.Parse cannot read as True or False throws out of the
      // getter.
      get
      {
        if (m_IsHColorMemoryUse == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          // 특정 제품 모드에서는 기본값을 false로 한다
          if (ProductMode == RegHelperCom.enumProductMode.MODE3)
          {
            m_IsHColorMemoryUse = bool.Parse((string)winKey.GetValue("IsHColorMemoryUse", false.ToString()));
          }
          else
          {
            m_IsHColorMemoryUse = bool.Parse((string)winKey.GetValue("IsHColorMemoryUse", true.ToString()));
          }
          winKey.Close();

          // Assigning through the setter writes the loaded or default value to the registry and
          // raises the related notifications, so a default is persisted from the first read.
          IsHColorMemoryUse = (bool)m_IsHColorMemoryUse;
        }

        return (bool)m_IsHColorMemoryUse;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // The cache is set before the registry write, so an exception from SetValue still leaves
        // the new value cached.
        m_IsHColorMemoryUse = value;

        winKey.SetValue("IsHColorMemoryUse", value);
        winKey.Close();

        NotifyPropertyChanged("IsHColorMemoryUse");
        // These dependent properties are derived from this flag, so bound views are told to
        // re-evaluate them.
        NotifyPropertyChanged("OptPenColorOpacity");
        NotifyPropertyChanged("IsHColorMemoryUseInv");
      }
    }
    // 판서툴바나오면 굵기조정먼저 사용(버튼형태로 바뀔때 체크버튼 표시 여부)
    public bool IsThickFirstUse
    {
      // Loads the flag lazily with a default of false, then persists it through the setter, the
      // same way IsHColorMemoryUse does.
      get
      {
        if (m_IsThickFirstUse == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          m_IsThickFirstUse = bool.Parse((string)winKey.GetValue("IsThickFirstUse", false.ToString()));
          winKey.Close();

          IsThickFirstUse = (bool)m_IsThickFirstUse;
        }

        return (bool)m_IsThickFirstUse;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        m_IsThickFirstUse = value;

        winKey.SetValue("IsThickFirstUse", value);
        winKey.Close();

        NotifyPropertyChanged("IsThickFirstUse");
        NotifyPropertyChanged("OptPenThickOpacity");
      }
    }
    // 형광펜 사용 여부
    public bool IsHColorMemoryUseInv
    {
      // This is the inverse view of IsHColorMemoryUse. Its setter routes through that property,
      // which persists the value and also raises the notification for this property.
      get
      {
        return (!(bool)IsHColorMemoryUse);
      }
      set
      {
        IsHColorMemoryUse = (!value);
      }
    }
    // 업데이트 알림 및 실행 방식
    public string RGUpdateManAutoOption
    {
      // Read on every get, with no cache. A missing or empty value becomes "Auto" and is written
      // back.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value = (string)winKey.GetValue("RGUpdateManAutoOption", "");

        if (string.IsNullOrEmpty(value))
        {
          value = "Auto";

          winKey.SetValue("RGUpdateManAutoOption", value);
        }
        winKey.Close();

        return value;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // A null value is ignored, and the key is still closed.
        if (value != null)
        {
          winKey.SetValue("RGUpdateManAutoOption", value);

          NotifyPropertyChanged("RGUpdateManAutoOption");
        }
        winKey.Close();
      }
    }
    // 레지스트리에 저장된 값
    public int UpdateFrequency_REG
    {
      // Returns the raw stored day count (default "7") rather than the UI index. A non-numeric
      // stored string makes int.Parse throw.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value = (string)winKey.GetValue("UpdateFrequency", "7");
        winKey.Close();

        return int.Parse(value);
      }
    }
    // 업데이트 빈도 체크 : 0.월 1회, 1.주간 1회, 2.주간2회, 3.주간 3회, 4.주간4회, 5.주간 5회, 6.주간 6회, =>7.일 1회 default, 8.2주간 1회,9.3주간 1회, 10.4주간 1회
    public int UpdateFrequency
    {
      // Maps the stored day-count string to a UI index. "0" through "7" map to the same index, and
      // "14", "21" and "28" map to 8, 9 and 10.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value = (string)winKey.GetValue("UpdateFrequency", "7");
        winKey.Close();

        int Frequency;
        if (value == "0")
        {
          Frequency = 0; //월1회
        }
        else if (value == "1")
        {
          Frequency = 1; //주간1회
        }
        else if (value == "2")
        {
          Frequency = 2; //주간2회
        }
        else if (value == "3")
        {
          Frequency = 3; //주간3회
        }
        else if (value == "4")
        {
          Frequency = 4; //주간4회
        }
        else if (value == "5")
        {
          Frequency = 5; //주간5회
        }
        else if (value == "6")
        {
          Frequency = 6; //주간6회
        }
        else if (value == "7")
        {
          Frequency = 7; //일1회
        }
        else if (value == "14")
        {
          Frequency = 8; //2주간1회
        }
        else if (value == "21")
        {
          Frequency = 9; //3주간1회
        }
        else if (value == "28")
        {
          Frequency = 10; //4주간1회
        }
        else
        {
          int j;
          // A stored value matching none of the exact strings is bucketed when IsNumeric reports a
          // number in j. For example, "10" gives 7, "17" gives 8 and "40" gives 10. Text that is
          // not numeric falls back to 7.
          if (IsNumeric(value, out j))
          {
            if (j < 7) Frequency = 1;      //주간1회
            else if (j < 14) Frequency = 7;//일1회
            else if (j < 21) Frequency = 8;//2주간1회
            else if (j < 28) Frequency = 9;//3주간1회
            else Frequency = 10;           //4주간1회
          }
          else
            Frequency = 7;
        }

        return Frequency;
      }
      // Inverse of the getter: indices 8, 9 and 10 are stored as the day counts "14", "21" and
      // "28", so setting 9 stores "21", which the getter reads back as 9. Any index outside 0..10
      // is stored as "1".
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value2 = "";

        switch ((int)value)
        {
          case 0:
            value2 = "0"; //월1회
            break;
          case 1:
            value2 = "1"; //주1회
            break;
          case 2:
            value2 = "2"; //주간2회
            break;
          case 3:
            value2 = "3"; //주간3회
            break;
          case 4:
            value2 = "4"; //주간4회
            break;
          case 5:
            value2 = "5"; //주간5회
            break;
          case 6:
            value2 = "6"; //주간6회
            break;
          case 7:
            value2 = "7"; //일1회
            break;
          case 8:
            value2 = "14"; //2주간1회
            break;
          case 9:
            value2 = "21"; //3주간1회
            break;
          case 10:
            value2 = "28"; //4주간1회
            break;
          default:
            value2 = "1"; //주1회
            break;
        }
        winKey.SetValue("UpdateFrequency", value2);
        winKey.Close();

        NotifyPropertyChanged("UpdateFrequency");
      }
    }
    // 마지막 업데이트 날짜 조회(특정 format 없음)
    public string UpdatedDate
    {
      // A missing or empty value is replaced by the placeholder "---" and written back. The text
      // is returned as stored, without any date parsing.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value = (string)winKey.GetValue("UpdatedDate", "");

        if (value == "")
        {
          value = "---";

          winKey.SetValue("UpdatedDate", value);
        }
        winKey.Close();

        return value;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // A null value is ignored, and the key is still closed.
        if (value != null)
        {
          winKey.SetValue("UpdatedDate", value);

          NotifyPropertyChanged("UpdatedDate");
        }
        winKey.Close();
      }
    }
    // 다음 업데이트 예정 날짜
    public string UpdateScheduleDate
    {
      // Uses the same placeholder-and-write-back behaviour as UpdatedDate, under its own registry
      // name.
      get
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        string value = (string)winKey.GetValue("UpdateScheduleDate", "");

        if (value == "")
        {
          value = "---";

          winKey.SetValue("UpdateScheduleDate", value);
        }
        winKey.Close();

        return value;
      }
      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        if (value != null)
        {
          winKey.SetValue("UpdateScheduleDate", value);

          NotifyPropertyChanged("UpdateScheduleDate");
        }
        winKey.Close();
      }
    }
    // 업데이트 version string(read only)
    public string UpdateNowVersion
    {
      get
      {
        // Builds the text from the current version and the local build number; for example, "2.1"
        // and "305" give "V2.1.305".
        string version = "V" + (CurrentVersion() + "." + mOemBuildNumber);

        return version;
      }
    }
    // 서버상의 최신 버전(read only)
    public string UpdateLatestVersion
    {
      // This getter has side effects and may block on the network. It clears LastError, presets
      // UpdateServerVersion to the local build, and when the update site is in use, downloads the
      // server build from index.jsp. It then sets UpdateIsLatestVer and UpdateIsNeededVer. When no
      // site info is available, or its isUse flag is false, it returns an empty string.
      get
      {
        string version = "";
        this.LastError = false;

        this.UpdateServerVersion = mOemBuildNumber;

        // 업데이트 설치 가능한지 체크
        if (updateSiteInfo != null && ((UpdateSiteInfo)updateSiteInfo).isUse == true)
        {
          Uri siteUri = new Uri(((UpdateSiteInfo)updateSiteInfo).siteUri + "/index.jsp");

          MyWebClient wc = new MyWebClient(5000);

          try
          {
            // Pumps pending Windows Forms messages before the blocking download starts.
            System.Windows.Forms.Application.DoEvents();

            // Trim strips any surrounding whitespace or line breaks from the response before it is
            // compared with the local build.
            this.UpdateServerVersion = wc.DownloadString(siteUri.ToString()).Trim();  // 서버에서 가져옴
          }
          catch (System.Net.WebException)
          {
            // Only WebException is handled. After one, UpdateServerVersion keeps the preset local
            // build, so the later comparison uses the local value.
            this.LastError = true;  // 서버 조회 불가능
          }

          try
          {
            // There are three outcomes. No update possible with a successful query shows "latest".
            // No update possible after a failed query hides both flags. An update possible shows
            // "needed". If the check throws, both flags keep their previous values.
            if (PowerInkWindow.updatePossibleCondition(this.mOemBuildNumber, this.UpdateServerVersion) == false)
            {
              if (this.LastError == false)
                UpdateIsLatestVer = System.Windows.Visibility.Visible;
              else
                UpdateIsLatestVer = System.Windows.Visibility.Hidden;

              UpdateIsNeededVer = System.Windows.Visibility.Hidden;
            }
            else
            {
              UpdateIsLatestVer = System.Windows.Visibility.Hidden;
              UpdateIsNeededVer = System.Windows.Visibility.Visible;
            }
          }
          catch (Exception)
          { }

          // After a failed query this shows the local build number, because UpdateServerVersion
          // was preset to it.
          version = ("V" + (CurrentVersion() + "." + this.UpdateServerVersion));  // 서버상의 버젼
        }

        // The result is cached in the field without any notification; the getter never reads this
        // field back.
        mUpdateLatestVersion = version;

        return version;
      }
      // Because the getter ignores mUpdateLatestVersion, the notification makes bound views re-run
      // the getter, including the server query.
      set
      {
        mUpdateLatestVersion = value;

        NotifyPropertyChanged("UpdateLatestVersion");
      }
    }
    // 최신 버전이면 visible
    public Visibility UpdateIsLatestVer
    {
      get
      {
        return m_UpdateIsLatestVer;
      }
      set
      {
        m_UpdateIsLatestVer = value;

        NotifyPropertyChanged("UpdateIsLatestVer");
      }
    }
    // 업데이트가 필요한 상황이면 visible
    public Visibility UpdateIsNeededVer
    {
      get
      {
        return m_UpdateIsNeededVer;
      }
      set
      {
        m_UpdateIsNeededVer = value;

        NotifyPropertyChanged("UpdateIsNeededVer");
      }
    }
    // 업데이트 실행 여부
    public bool UpdateRun
    {
      get
      {
        return m_UpdateRun;
      }
      // Each assignment sets UpdateRunColorBrush exactly once, so every UpdateRun change counts
      // toward that property's ten-change limit.
      set
      {
        m_UpdateRun = value;
        if (value == true)
        {
          UpdateRunColorBrush = Brushes.Blue;
          UpdateRunColorBrush2 = Brushes.Green;
        }
        else
        {
          UpdateRunColorBrush = Brushes.Black;
          UpdateRunColorBrush2 = Brushes.DarkGray;
        }

        NotifyPropertyChanged("UpdateRun");
      }
    }
    // 업데이트 실행 버튼 컬러 브러시
    public Brush UpdateRunColorBrush
    {
      get
      {
        return m_UpdateRunColorBrush;
      }

      set
      {
        // The counter increases on every assignment, including repeats of the same brush, and this
        // code never resets it. From the tenth assignment on, each set turns on CmdCheckMode and
        // collapses UpdateRunVisible.
        m_UpdateRunColorBrush = value;
        // 10번째 변경부터는 체크 모드로 전환하고 실행 화면을 숨긴다
        if (++cnt_changed_of_UpdateRunColorBrush >= 10)
        {
          PenTouchCommon.Cmd.CmdCheckMode = true;
          UpdateRunVisible = Visibility.Collapsed;//최대 10번만 표시 하자.
        }

        NotifyPropertyChanged("UpdateRunColorBrush");
      }
    }
    // 업데이트 실행 화면 표시 
    public Visibility UpdateRunVisible
    {
      get
      {
        return mUpdateRunVisible;
      }

      set
      {
        mUpdateRunVisible = value;

        NotifyPropertyChanged("UpdateRunVisible");
      }
    }

    // 문자판서 펜색상 메모리
    public Color NColorMemory
    {
      // The colour is stored as hex text: 8 characters are read as AARRGGBB, and 6 characters as
      // RRGGBB with alpha 255. For example, "80FF0000" gives A=128, R=255, G=0, B=0. Any other
      // length leaves the zero-filled array, which gives fully transparent black. Non-hex
      // characters make Convert.ToInt32 throw.
      get
      {
        if (m_NColorMemory == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          string value = (string)winKey.GetValue("NColorMemory", "");

          if (value == "")
          {
            // When empty, the default is dark blue, and it is written back so later reads find a
            // stored value.
            value = "00008B";   //darkblue

            winKey.SetValue("NColorMemory", value);
          }
          winKey.Close();

          byte[] rgbColor = new byte[4];

          if (value.Length == 8)
          {
            rgbColor[0] = (byte)Convert.ToInt32(value.Substring(0, 2), 16); // A
            rgbColor[1] = (byte)Convert.ToInt32(value.Substring(2, 2), 16); // R
            rgbColor[2] = (byte)Convert.ToInt32(value.Substring(4, 2), 16); // G
            rgbColor[3] = (byte)Convert.ToInt32(value.Substring(6, 2), 16); // B
          }
          else if (value.Length == 6)
          {
            rgbColor[0] = (byte)255; // A
            rgbColor[1] = (byte)Convert.ToInt32(value.Substring(0, 2), 16); // R
            rgbColor[2] = (byte)Convert.ToInt32(value.Substring(2, 2), 16); // G
            rgbColor[3] = (byte)Convert.ToInt32(value.Substring(4, 2), 16); // B                        
          }

          m_NColorMemory = Color.FromArgb(rgbColor[0], rgbColor[1], rgbColor[2], rgbColor[3]);
        }

        return (Color)m_NColorMemory;
      }

      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // The alpha prefix is written only for a colour that is not opaque, in lowercase hex. For
        // example, A=128 red becomes "80ff0000", while opaque red becomes "ff0000".
        string value2 = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);

        winKey.SetValue("NColorMemory", value2);
        winKey.Close();

        // Color is a struct, so this changes only the local copy. The cache becomes opaque while
        // the registry keeps the alpha, so after a restart the getter returns the stored alpha.
        value.A = 255;

        m_NColorMemory = value;

        NotifyPropertyChanged("NColorMemory");
      }
    }
    // 형광펜 펜색상 메모리
    public Color HColorMemory
    {
      // Parses the value the same way as NColorMemory, with yellow as the default that is written
      // back. An 8-character value in the registry still keeps its alpha when read.
      get
      {
        if (m_HColorMemory == null)
        {
          RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
          if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

          string value = (string)winKey.GetValue("HColorMemory", "");

          if (value == "")
          {
            value = "FFFF00"; // yellow

            winKey.SetValue("HColorMemory", value);
          }
          winKey.Close();

          byte[] rgbColor = new byte[4];

          if (value.Length == 8)
          {
            rgbColor[0] = (byte)Convert.ToInt32(value.Substring(0, 2), 16); // A
            rgbColor[1] = (byte)Convert.ToInt32(value.Substring(2, 2), 16); // R
            rgbColor[2] = (byte)Convert.ToInt32(value.Substring(4, 2), 16); // G
            rgbColor[3] = (byte)Convert.ToInt32(value.Substring(6, 2), 16); // B
          }
          else if (value.Length == 6)
          {
            rgbColor[0] = (byte)255; // A
            rgbColor[1] = (byte)Convert.ToInt32(value.Substring(0, 2), 16); // R
            rgbColor[2] = (byte)Convert.ToInt32(value.Substring(2, 2), 16); // G
            rgbColor[3] = (byte)Convert.ToInt32(value.Substring(4, 2), 16); // B                        
          }

          m_HColorMemory = Color.FromArgb(rgbColor[0], rgbColor[1], rgbColor[2], rgbColor[3]);
        }

        return (Color)m_HColorMemory;
      }

      set
      {
        RegistryKey winKey = Registry.CurrentUser.OpenSubKey(strKey, true);
        if (winKey == null) winKey = Registry.CurrentUser.CreateSubKey(strKey);

        // Both the stored value and the cached copy are opaque.
        value.A = 255;

        // Alpha was forced to 255 above, so no prefix is produced; for example, yellow is stored
        // as "ffff00".
        string value2 = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);

        winKey.SetValue("HColorMemory", value2);
        winKey.Close();

        m_HColorMemory = value;

        NotifyPropertyChanged("HColorMemory");
      }
    }
  }
}
