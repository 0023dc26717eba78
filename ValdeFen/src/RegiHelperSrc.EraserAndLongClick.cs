/*
 * Exposes per-user program settings as bindable properties of the partial RegiHelperSrc class,
 * each backed by a named value under HKEY_CURRENT_USER at RegiHelperSrc.strKey or, for the
 * connection settings, strKey_tso. A typical getter opens the key (creating it if absent), reads
 * the value with a -1 or 0 fallback, and repairs a missing or out-of-range value. Many getters
 * then cache the result in a nullable m_ field so later reads skip the registry. Setters write the
 * registry first, update the cache, then raise PropertyChanged for the property and for each
 * derived property that depends on it. Derived read-only properties such as visibilities, opacity
 * fractions and the gray background brush have no storage and are refreshed only through those
 * extra notifications. Because cached properties load once, later registry changes made outside
 * this instance are not seen by them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using PenTouchCommon;
using System.Windows.Controls;
using MyCtrlLib;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Resources;
using ValdeFen;

namespace ValdeFen
{
	public partial class RegiHelperSrc : INotifyPropertyChanged
	{
		#region 'EMREraserSize item value key'
        /// <summary>
        /// Eraser size in millimetres, read from the EMREraserSizeMM value once and then served
        /// from m_EMREraserSizeMM. A missing value reads as -1 and is replaced by
        /// EMR_ERASER_SIZE50MM, which is written back through the setter. The (int) unboxing throws
        /// InvalidCastException if the value was stored as anything other than a DWORD.
        /// </summary>
        public int EMREraserSizeMM {
            get {
				int nValue;
				if (m_EMREraserSizeMM == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					nValue = (int)hKey.GetValue("EMREraserSizeMM", -1);
					if (nValue == -1)
					{
						nValue = EMR_ERASER_SIZE50MM;
						this.EMREraserSizeMM = nValue;
					}
					// Range check against EMR_MIN_MM2..EMR_MAX_MM200. Under Utils.isDebugMode an
					// out-of-range size throws NotImplementedException. Otherwise the default
					// replaces it and is persisted, so the next start reads a valid value.
					if (Utils.isDebugMode())
					{
						if (nValue < EMR_MIN_MM2 || EMR_MAX_MM200 < nValue)
						{
							throw new System.NotImplementedException("EMREraserSizeMMError");
						}
					}
					else
					{
						if (nValue < EMR_MIN_MM2 || EMR_MAX_MM200 < nValue)
						{
							nValue = EMR_ERASER_SIZE50MM;
							this.EMREraserSizeMM = nValue;
						}
					}
					m_EMREraserSizeMM = nValue;
				}
				else
					nValue = (int)m_EMREraserSizeMM;
				return (nValue);
            }
            // The setter stores the value without a range check, and the getter's check runs only
            // on the first load, since later reads return the cache. It also notifies
            // EMREraserSizePX so bindings to that property re-read.
            set{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("EMREraserSizeMM", value);
				m_EMREraserSizeMM = value;
				NotifyPropertyChanged("EMREraserSizeMM");
				NotifyPropertyChanged("EMREraserSizePX");
            }
        }
		#endregion

		#region 'churchmode item value key'
		/// <summary>
		/// Read-only flag taken from the process environment variable ChurchMode on first access
		/// and then cached. Only the exact string "1" turns it on, so "true", " 1" or an unset
		/// variable all give false. Changing the variable after the first read has no effect.
		/// </summary>
		public bool ChurchMode
		{
			get
			{
				if (m_ChurchMode == null)
				{
					string strChurchMode = System.Environment.GetEnvironmentVariable("ChurchMode");
					if(strChurchMode == "1")
						m_ChurchMode = true;
					else
						m_ChurchMode = false;
				}
				return (bool)m_ChurchMode && (bool)m_ChurchMode;
			}
		}
		#endregion

		#region 'sysdrv free warning item value key'
		/// <summary>
		/// Free-space warning threshold for the system drive in MB, cached after the first read. A
		/// missing value is replaced with SysDrvFreeWarningLimitMB10240 and written back. Any other
		/// stored number, including zero or a negative other than -1, is returned unchanged.
		/// </summary>
		public int SysDrvFreeWarningLimitMB
        {
            get {
				int nValue;
				if (m_SysDrvFreeWarningLimitMB == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					nValue = (int)hKey.GetValue("SysDrvFreeWarningLimitMB", -1);
					if (nValue == -1)
					{
						nValue = SysDrvFreeWarningLimitMB10240;
						this.SysDrvFreeWarningLimitMB = nValue;
					}
					m_SysDrvFreeWarningLimitMB = nValue;
				}
				else
					nValue = (int)m_SysDrvFreeWarningLimitMB;
				return (nValue);
			}
            set{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("SysDrvFreeWarningLimitMB", value);
				m_SysDrvFreeWarningLimitMB = value;
				NotifyPropertyChanged("SysDrvFreeWarningLimitMB");
            }
        }
		#endregion

		#region 'cavas area expantion item value key'
		/// <summary>
		/// Initial scale for canvas area expansion, cached after the first read. A missing value
		/// defaults to 235, which is written back so the registry holds it from then on. No range
		/// is enforced on read or write.
		/// </summary>
		public int AreaExpantionInitScale250
		{
			get
			{
				int nValue;
				if (m_AreaExpantionInitScale250 == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					nValue = (int)hKey.GetValue("AreaExpantionInitScale250", -1);
					if (nValue == -1)
					{
						nValue = 235;
						this.AreaExpantionInitScale250 = nValue;
					}
					m_AreaExpantionInitScale250 = nValue;
				}
				else
					nValue = (int)m_AreaExpantionInitScale250;
				return (nValue);
			}
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("AreaExpantionInitScale250", value);
				m_AreaExpantionInitScale250 = value;
				NotifyPropertyChanged("AreaExpantionInitScale250");
			}
		}
		#endregion

		#region 'multiwebcam start mode self check value key'
		/// <summary>
		/// Not cached: every read opens the key and converts the stored value with ToBoolean. The
		/// fallback of 1 makes a missing value read as enabled. The setter stores 1 or 0.
		/// </summary>
		public bool UseMultiWebCamFirstCheck
        {
            get{
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
                }
                object nValue = hKey.GetValue("UseMultiWebCamFirstCheck", 1);
                return ToBoolean(nValue, 1);
            }
            set{
                int nValue = value ? 1 : 0;
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
                }
                hKey.SetValue("UseMultiWebCamFirstCheck", nValue);
                NotifyPropertyChanged("UseMultiWebCamFirstCheck");
            }
        }
		#endregion

		#region 'screen keypad with window screen control fitness item value key'
		/// <summary>
		/// Cached after the first read, with a fallback of 0 so a missing value means off. The
		/// setter stores 1 or 0 and sets the cache from that same integer, keeping cache and
		/// registry in step.
		/// </summary>
		public bool UseScreenFitControl
        {
            get {
				if (m_UseScreenFitControl == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					object nValue = hKey.GetValue("UseScreenFitControl", 0);
					m_UseScreenFitControl = ToBoolean(nValue, 0);
				}
				return (bool)m_UseScreenFitControl;
            }
            set{
				int nValue = value ? 1 : 0;
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("UseScreenFitControl", nValue);
				m_UseScreenFitControl = (nValue == 1) ? true : false;
				NotifyPropertyChanged("UseScreenFitControl");
            }
        }
		#endregion

		#region 'gestures item value key'
		/// <summary>
		/// Raw horizontal grid scale, where 1.0 shows as 100. Setting it raises a change only for
		/// CanvasGridScaleXPro, so the percentage getter, which carries the side effects, runs when
		/// a binding re-reads that property.
		/// </summary>
		public double CanvasGridScaleX
        {
            set{
                m_CanvasGridScaleX = value;
                NotifyPropertyChanged("CanvasGridScaleXPro");
            }
			get
			{
				return (m_CanvasGridScaleX);
			}
		}
		/// <summary>
		/// Percentage text of CanvasGridScaleX, with side effects. NaN is replaced by 0 and the
		/// rounded percentage is kept in m_CanvasGridScaleXPro. When the value moves to or from
		/// exactly 100, the getter refreshes CanvasGridScaleVisibility and copies the percentage
		/// into m_PageScale. For example, a scale of 1.254 gives 125; going from 100 to 125
		/// triggers the refresh, but 125 to 130 does not.
		/// </summary>
		public string CanvasGridScaleXPro
		{
			get {
				int nOldScale = m_CanvasGridScaleXPro;
				if (double.IsNaN(m_CanvasGridScaleX))
				{
					m_CanvasGridScaleX = 0;
				}
				m_CanvasGridScaleXPro = Convert.ToInt32(m_CanvasGridScaleX * 100);
                if ((nOldScale == 100) || (m_CanvasGridScaleXPro == 100))
                {
                    NotifyPropertyChanged("CanvasGridScaleVisibility");
                    m_PageScale = m_CanvasGridScaleXPro / 100.0;
                    // In scale fix mode m_PageScale is still updated, but the page-scale
                    // properties are not notified, so their bound views keep their current state.
                    if (!this.isScaleFixMode) {
                        NotifyPropertyChanged("PageScalePro");
                        NotifyPropertyChanged("PageScaleColor");
                        NotifyPropertyChanged("PageScaleEnable");
                        NotifyPropertyChanged("PageScalePlusOpacity");
                    }
				}
                // Concatenating an empty string turns the integer into its decimal text.
                return (m_CanvasGridScaleXPro + "");
            }
        }
		#endregion

		/// <summary>
		/// Free-form string read on every access, with an empty string as the fallback. The
		/// (string) cast throws if the value was stored with a non-string registry type.
		/// </summary>
		public String RecParams
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				string strVal = (string)hKey.GetValue("RecParams", "");
				return strVal;
			}
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("RecParams", value);
				NotifyPropertyChanged("RecParams");
			}
		}


		/// <summary>
		/// Collapsed only at exactly 100, so any other percentage, including 0 after a NaN scale,
		/// shows it. It is re-evaluated when CanvasGridScaleXPro raises its change on crossing 100.
		/// </summary>
		public Visibility CanvasGridScaleVisibility
        {
            get
            {
                if (m_CanvasGridScaleXPro == 100)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
		#region 'gestures item value key'
		/// <summary>
		/// Not cached; a missing value reads as enabled because 1 is the fallback.
		/// </summary>
		public bool UseTwoFingerGesture
        {
            get{
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
                }
                object nValue = hKey.GetValue("UseTwoFingerGesture", 1);
                return ToBoolean(nValue, 1);
            }
            set{
                int nValue = value ? 1 : 0;
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
                }
                hKey.SetValue("UseTwoFingerGesture", nValue);
                NotifyPropertyChanged("UseTwoFingerGesture");
            }
        }
		/// <summary>
		/// Cached after the first read, with 0 as the fallback. On that first read the value is
		/// also assigned back through the setter. The setter normalises the registry value to 1 or
		/// 0 and raises change events for this property and EMRResponseTimeAreaVisible. The cache
		/// is filled before that call, so nested reads from those notifications return the cached
		/// value instead of loading again.
		/// </summary>
		public bool UseEMRLongClick
		{
			get
			{
				if (m_UseEMRLongClick == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					int nBaseValue = 0;
					object nValue = hKey.GetValue("UseEMRLongClick", nBaseValue);
					m_UseEMRLongClick = ToBoolean(nValue, nBaseValue);
					UseEMRLongClick = ((bool)m_UseEMRLongClick);					
				}
				return (bool)m_UseEMRLongClick;
			}
			// Writes the registry before updating the cache. It also notifies
			// EMRResponseTimeAreaVisible, which is computed from this flag and has no storage of
			// its own.
			set
			{
				int nValue = value ? 1 : 0;
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("UseEMRLongClick", nValue);
				m_UseEMRLongClick = value;
				NotifyPropertyChanged("UseEMRLongClick");
				NotifyPropertyChanged("EMRResponseTimeAreaVisible");
			}
		}
		/// <summary>
		/// Same pattern as UseEMRLongClick, for the mouse: the first read loads, caches and
		/// rewrites through the setter. Changes also refresh MouseResponseTimeAreaVisible.
		/// </summary>
		public bool UseMouseLongClick
		{
			get
			{
				if (m_UseMouseLongClick == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					int nBaseValue = 0;
					object nValue = hKey.GetValue("UseMouseLongClick", nBaseValue);
					m_UseMouseLongClick = ToBoolean(nValue, nBaseValue);
					UseMouseLongClick = ((bool)m_UseMouseLongClick);
				}
				return (bool)m_UseMouseLongClick;
			}
			set{
				int nValue = value ? 1 : 0;
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("UseMouseLongClick", nValue);
				m_UseMouseLongClick = value;
				NotifyPropertyChanged("UseMouseLongClick");
				NotifyPropertyChanged("MouseResponseTimeAreaVisible");
			}
		}
		/// <summary>
		/// Not cached; a missing value reads as false because 0 is the fallback.
		/// </summary>
		public bool NoUseSplash
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				object nValue = hKey.GetValue("NoUseSplash", 0);
				return ToBoolean(nValue, 0);
			}
			set{
				int nValue = value ? 1 : 0;
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("NoUseSplash", nValue);
				NotifyPropertyChanged("NoUseSplash");
			}
		}
		/// <summary>
		/// Cached after the first read; a missing value reads as false. The setter updates cache
		/// and registry together.
		/// </summary>
		public bool SupportRightClick
		{
			get
			{
				if (m_SupportRightClick == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					object nValue = hKey.GetValue("SupportRightClick", 0);
					m_SupportRightClick = ToBoolean(nValue, 0);
				}
				return (bool)m_SupportRightClick;
			}
			set{
				int nValue = value ? 1 : 0;
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("SupportRightClick", nValue);
				m_SupportRightClick = value;
				NotifyPropertyChanged("SupportRightClick");
			}
		}
        /// <summary>
        /// Visible when UseMouseLongClick is on, Collapsed otherwise. The empty setter discards
        /// assignments, so only the UseMouseLongClick setter's notification changes what bindings
        /// show.
        /// </summary>
        public Visibility MouseResponseTimeAreaVisible
        {
			get
			{
				Visibility vis;
				if (UseMouseLongClick)
				{
					vis = Visibility.Visible;
				}
				else
				{
					vis = Visibility.Collapsed;
				}
				return vis;
			}
            set{}
        }
        /// <summary>
        /// Same derivation from UseEMRLongClick. Reading it may trigger the first load, and
        /// write-back, of that flag.
        /// </summary>
        public Visibility EMRResponseTimeAreaVisible
        {
            get {
				Visibility vis;
				if (UseEMRLongClick)
				{
					vis = Visibility.Visible;
				}
				else
				{
					vis = Visibility.Collapsed;
				}
				return vis;
			}
            set{}
        }
		#endregion

		#region 'EMREraserOpacity'
		/// <summary>
		/// Eraser opacity as a whole percent, cached after the first read. A missing value (-1) is
		/// replaced by EMRERASEROPACITY0 and persisted through the setter; the inner check skips
		/// that write if the default itself equals -1. Values outside 0..100 are clamped. Any
		/// exception while reading or converting, such as a value of the wrong registry type,
		/// leaves the default in the cache.
		/// </summary>
		public int EMREraserOpacity100
		{
			get
			{
				if (m_EMREraserOpacity100 == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					int tempInt = 0;
					try
					{
						tempInt = (int)hKey.GetValue("EMREraserOpacity100", -1);
						if (tempInt == -1)
						{
							if (tempInt != EMRERASEROPACITY0)
							{
								EMREraserOpacity100 = EMRERASEROPACITY0;
							}
							tempInt = EMRERASEROPACITY0;
						}
						if (tempInt < 0)
						{
							tempInt = 0;
						}
						else if (100 < tempInt)
						{
							tempInt = 100;
						}
						m_EMREraserOpacity100 = tempInt;
					}
					catch (Exception)
					{
						m_EMREraserOpacity100 = EMRERASEROPACITY0;
					}
				}
				return (int)m_EMREraserOpacity100;
			}
			// The raw value reaches the registry before clamping, and only the cache is clamped.
			// Setting 150 stores 150, the property then reads 100, and the next load clamps it
			// again. EMREraserOpacity is notified because it divides this percentage by 100.
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("EMREraserOpacity100", value);
				m_EMREraserOpacity100 = value;

				if (m_EMREraserOpacity100 < 0)
				{
					m_EMREraserOpacity100 = 0;
				}
				else if (100 < m_EMREraserOpacity100)
				{
					m_EMREraserOpacity100 = 100;
				}
				NotifyPropertyChanged("EMREraserOpacity100");
				NotifyPropertyChanged("EMREraserOpacity");
			}
		}
		#endregion

		#region 'longclick value options'
		/// <summary>
		/// Long-click time, loaded like EMREraserOpacity100. A missing value (-1) is replaced by
		/// LONGCLICKINTERVAL_DEF1500 and persisted. The value is then clamped to
		/// LONGCLICKINTERVAL_MIN1500..LONGCLICKINTERVAL_MAX3000. A read or conversion failure falls
		/// back to the default without writing.
		/// </summary>
		public int LongClickInterval
        {
            get {
				if (m_LongClickInterval == null)
				{
                    RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
                    if (hKey == null)
					{
                        hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					try
                    {
                        int nTempInt = (int)hKey.GetValue("LongClickInterval", -1);
                        if (nTempInt == -1)
						{
							if (nTempInt != LONGCLICKINTERVAL_DEF1500)
							{
								LongClickInterval = LONGCLICKINTERVAL_DEF1500;
							}
							nTempInt = LONGCLICKINTERVAL_DEF1500;
						}
						if (nTempInt < LONGCLICKINTERVAL_MIN1500)
						{
							nTempInt = LONGCLICKINTERVAL_MIN1500;
						}
						else if (LONGCLICKINTERVAL_MAX3000 < nTempInt)
						{
							nTempInt = LONGCLICKINTERVAL_MAX3000;
						}
						m_LongClickInterval = nTempInt;
					}
					catch(Exception)
					{
						m_LongClickInterval = LONGCLICKINTERVAL_DEF1500;
					}
				}
				return (int)m_LongClickInterval;
            }
			// As with the opacity, the unclamped value goes to the registry and only the cache is
			// clamped. LongClickSafeCoeff is notified because it is computed from this interval.
			set
			{
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
                }
				hKey.SetValue("LongClickInterval", value);
				m_LongClickInterval = value;

				if (m_LongClickInterval < LONGCLICKINTERVAL_MIN1500)
				{
					m_LongClickInterval = LONGCLICKINTERVAL_MIN1500;
				}
				else if (LONGCLICKINTERVAL_MAX3000 < m_LongClickInterval)
				{
					m_LongClickInterval = LONGCLICKINTERVAL_MAX3000;
				}
				NotifyPropertyChanged("LongClickInterval");
				NotifyPropertyChanged("LongClickSafeCoeff");
			}
		}
		/// <summary>
		/// Remainder of LongClickInterval divided by 10, worked out on the first read and cached.
		/// For example, 1500 gives 0 and 2345 gives 5.
		/// </summary>
		public int LongClickSafeCoeff
		{
			get
			{
				if (m_LongClickSafeCoeff == null)
				{
					m_LongClickSafeCoeff = LongClickInterval % 10;
				}
				return (int)m_LongClickSafeCoeff;
			}
		}
		#endregion

		#region '웹캠 임시폴더 점검시간 (매일, 매시간, 매10분 단위, 단위: minute)'
		/// <summary>
		/// Read on every access. A missing value gives 10, which is returned but not written back,
		/// and no range is applied.
		/// </summary>
		public int TmpPathCheckDate
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				int nValue = (int)hKey.GetValue("TmpPathCheckDate", -1);
				if (nValue == -1)
				{
					nValue = 10;
				}
				return (nValue);
			}
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("TmpPathCheckDate", value);
				NotifyPropertyChanged("TmpPathCheckDate");
			}
		}
		#endregion
		#region '웹캠 임시폴더 파일 점검갯수 (100 ~ 10000)'
		/// <summary>
		/// Read on every access. A missing value gives 500, which is not persisted, and the result
		/// is clamped to 100..10000, so a stored 50 reads as 100 and 20000 as 10000. The setter
		/// stores whatever it is given.
		/// </summary>
		public int TmpPathCheckCount
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				int nValue = (int)hKey.GetValue("TmpPathCheckCount", -1);
				if (nValue == -1)
				{
					nValue = 500;
				}
				if (nValue < 100)
				{
					nValue = 100;
				}
				else if (10000 < nValue)
				{
					nValue = 10000;
				}
				return (nValue);
			}
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("TmpPathCheckCount", value);
				NotifyPropertyChanged("TmpPathCheckCount");
			}
		}
		#endregion

		#region 'EMReraser size & music tpos hardware polling sync data'
		/// <summary>
		/// Cached after the first read; a missing value gives 0 and is not written back.
		/// </summary>
		public int ComNameIndex
		{
			get
			{
				if (m_ComNameIndex == null)
				{
					RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey);
					if (hKey == null)
					{
						hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
					}
					int nValue = (int)hKey.GetValue("ComNameIndex", -1);
					if (nValue == -1)
					{
						nValue = 0;
					}
					m_ComNameIndex = nValue;
				}
				return (int)m_ComNameIndex;
			}
			// Changing the index restarts the serial link in a fixed order. The new index is
			// cached and stored, and the current port is closed. The shared summary, error text
			// and error index are then cleared and listeners are notified. Only after that is
			// ComSend_Ready called with the new index, so status from the old port is gone before
			// the new one opens.
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				m_ComNameIndex = value;
				hKey.SetValue("ComNameIndex", value);

				PenTouchCommon.Utils.ComSend_CloseTry();
				RegHelperCom.Instance.ComPortSummary = "";
				RegHelperCom.Instance.ComPortError = "";
				PenTouchCommon.Utils.ErrorComIndex = null;
				NotifyPropertyChanged("ComNameIndex");
				PenTouchCommon.Utils.ComSend_Ready(value);
			}
		}
		#endregion

		#region 'started time
		/// <summary>
		/// Opened with CreateSubKey, which opens the existing key or makes it; a missing value
		/// reads as 0. The setter stores the value without raising a change notification.
		/// </summary>
		public int StartedTime
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				return (int)hKey.GetValue("StartedTime", (int)0);
			}
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("StartedTime", value);
			}
		}
		#endregion

		#region 'gray screen & multi screen grayscale'
		#region general
		/// <summary>
		/// Read on every access, 0 if missing. Dependent properties divide it by 100, and in
		/// BackgroundGrayscale values above 100 or below 0 take separate branches.
		/// </summary>
		public int GrayscaleLevel
		{
			get
			{
				RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				return (int)hKey.GetValue("GrayscaleLevel", (int)0);
			}
			// A change refreshes each property derived from the level: both white factors and the
			// background brush.
			set
			{
				RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey, true);
				if (hKey == null)
				{
					hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey);
				}
				hKey.SetValue("GrayscaleLevel", value);
				NotifyPropertyChanged("GrayscaleLevel");
				NotifyPropertyChanged("WhiteFactor");
				NotifyPropertyChanged("WhiteFactor2");
				NotifyPropertyChanged("BackgroundGrayscale");
			}
		}
		#endregion

		#region detail of brush
		/// <summary>
		/// Fraction form of EMREraserOpacity100, so 35 gives 0.35. It has no notification of its
		/// own and is refreshed by the EMREraserOpacity100 setter.
		/// </summary>
		public double EMREraserOpacity
		{
			get
			{
				return EMREraserOpacity100 / 100.0;
			}
		}

        #endregion

        #region 'TSO Site domain'
        /// <summary>
        /// Connection domain read from con_domain under strKey_tso on every access. Unless the
        /// stored text is one of the five domain constants, checkStrConDomain writes
        /// TSO_DEFAULT_DOMAIN to the registry and returns it in arr, so an empty or unknown value
        /// reads as the default. After that, TSO_DEFAULT_DOMAIN4 and one literal host string are
        /// also rewritten to TSO_DEFAULT_DOMAIN in the registry and returned as that.
        /// </summary>
        public string TSO_con_domain
        {
            get
            {
                RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                string sdom = (string)hKey.GetValue("con_domain", "");

                // 2017/09/01 문자열 도메인 체크하기
                string[] arr = new string[1];
                if (!checkStrConDomain(sdom, arr))
                {
                    sdom = arr[0];
                }
               

                // 2017/09/01 입력한 아이피가 있다면 변경함 새로 변경함
                if (sdom == TSO_DEFAULT_DOMAIN4)
                {
                    TSO_con_domain = TSO_DEFAULT_DOMAIN;
                    sdom = TSO_DEFAULT_DOMAIN;
                }
                // 이전 클라우드 도메인 to 현재 클라우드 도메인으로 변경함
                else if (sdom == "old-cloud.example")
                {
                    TSO_con_domain = TSO_DEFAULT_DOMAIN;
                    sdom = TSO_DEFAULT_DOMAIN;
                }
                
                return sdom;
            }
            set
            {
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey_tso, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                hKey.SetValue("con_domain", value);
                NotifyPropertyChanged("TSO_con_domain");
            }
        }

        /// <summary>
        /// Returns true when sdom matches one of the five TSO_DEFAULT_DOMAIN constants, leaving
        /// arr_dom untouched. For any other value, including null or an empty string, it puts
        /// TSO_DEFAULT_DOMAIN in arr_dom[0], persists it through the TSO_con_domain setter, and
        /// returns false. arr_dom must have at least one element.
        /// </summary>
        private bool checkStrConDomain(string sdom, string[] arr_dom)
        {
            bool isChange = false;
            switch (sdom)
            {
                case TSO_DEFAULT_DOMAIN:
                case TSO_DEFAULT_DOMAIN2:
                case TSO_DEFAULT_DOMAIN3:
                case TSO_DEFAULT_DOMAIN4:
                case TSO_DEFAULT_DOMAIN5:
                    {
                        isChange = true;
                    }
                    break;
                default:
                    {
                        arr_dom[0] = TSO_DEFAULT_DOMAIN;
                        TSO_con_domain = TSO_DEFAULT_DOMAIN;
                    }
                    break;
            }
            return isChange;
        }

        #endregion

        #region 'TSO key domain'
        /// <summary>
        /// Stored connection key text, read on every access with an empty-string fallback and no
        /// validation.
        /// </summary>
        public string TSO_con_key
        {
            get
            {
                RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                return (string)hKey.GetValue("con_key", "");
            }
            set
            {
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey_tso, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                hKey.SetValue("con_key", value);
                NotifyPropertyChanged("TSO_con_key");
            }
        }
        #endregion

        #region 'TSO port domain'
        /// <summary>
        /// Port kept as text, not a number, so no range or format is checked on read or write.
        /// </summary>
        public string TSO_con_port
        {
            get
            {
                RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                return (string)hKey.GetValue("con_port", "");
            }
            set
            {
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey_tso, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                hKey.SetValue("con_port", value);
                NotifyPropertyChanged("TSO_con_port");
            }
        }
        #endregion

        #region 'TSO schema domain'
        /// <summary>
        /// Read on every access; a missing value gives an empty string.
        /// </summary>
        public string TSO_con_schema
        {
            get
            {
                RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                return (string)hKey.GetValue("con_schema", "");
            }
            set
            {
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey_tso, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                hKey.SetValue("con_schema", value);
                NotifyPropertyChanged("TSO_con_schema");
            }
        }
        #endregion

        #region 'TSO zone domain'
        /// <summary>
        /// Read on every access; a missing value gives an empty string.
        /// </summary>
        public string TSO_con_zone
        {
            get
            {
                RegistryKey hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                return (string)hKey.GetValue("con_zone", "");
            }
            set
            {
                RegistryKey hKey = Registry.CurrentUser.OpenSubKey(RegiHelperSrc.strKey_tso, true);
                if (hKey == null)
                {
                    hKey = Registry.CurrentUser.CreateSubKey(RegiHelperSrc.strKey_tso);
                }
                hKey.SetValue("con_zone", value);
                NotifyPropertyChanged("TSO_con_zone");
            }
        }
        #endregion

        #region 'unknown type value : grayscale level'

        /// <summary>
        /// Level as a fraction, so a GrayscaleLevel of 40 gives 0.4. WhiteFactor2 computes the same
        /// value under a second name.
        /// </summary>
        public double WhiteFactor
        {
            get
            {
                return GrayscaleLevel / 100.0;
            }
        }
        public double WhiteFactor2
        {
            get
            {
                return GrayscaleLevel / 100.0;
            }
        }
        #endregion

        #region 'gray screen'
        /// <summary>
        /// Builds an opaque gray brush by blending BgInputGrayedLevel, divided by 255, with
        /// GrayscaleLevel/100. From 0 to 1 the gray moves toward white by that fraction: base 100
        /// with level 20 gives 100 + 0.2 × 155 = 131. Above 1 the strength is 2 minus the fraction,
        /// and the gray moves toward the nearer end, white above 0.5 and black otherwise; level 150
        /// on base 100 gives 50. Below 0 it darkens by the negated fraction, so level -50 on base
        /// 100 also gives 50. A new brush is made on each read.
        /// </summary>
        public SolidColorBrush BackgroundGrayscale
        {
            get
            {
                float fOldLevel = this.BgInputGrayedLevel / 255.0f;
                float fGrayScale = this.GrayscaleLevel / 100.0f;
                float fAlpha;
                if ((0.0f <= fGrayScale) && (fGrayScale <= 1.0f))
                {
                    fOldLevel += fGrayScale * (1.0f - fOldLevel);
                }
                else if (1.0f < fGrayScale)
                {
                    // At level 200 the strength is 0 and the base gray is kept. Above 200 the
                    // strength turns negative and pushes the gray away from that end, and the
                    // clamp below bounds the result.
                    fAlpha = 2.0f - fGrayScale;
                    if (0.5f < fOldLevel)
                    {
                        fOldLevel += fAlpha * (1 - fOldLevel);
                    }
                    else
                    {
                        fOldLevel -= fAlpha * fOldLevel;
                    }
                }
                else
                {
                    fAlpha = - fGrayScale;
                    fOldLevel -= fAlpha * fOldLevel;
                }
                // The level is a 0..1 fraction here; the multiply below turns it into a byte value.
                if (fOldLevel < 0)
                {
                    fOldLevel = 0;
                }
                else if (1.0f < fOldLevel)
                {
                    fOldLevel = 1.0f;
                }
                // Convert.ToByte rounds to the nearest integer, and the clamp above keeps the
                // product within 0..255, so the conversion cannot overflow.
                byte bColor = Convert.ToByte(fOldLevel * 255);
                Color t = Color.FromArgb(255, bColor, bColor, bColor);
                return new SolidColorBrush(t);
            }
        }
        #endregion
        #endregion

        #region 'sub classes'
        public struct UpdateSiteInfo
        {
            public bool isUse;
            private string m_siteUri;
            public string siteUri
            {
                get
                {
                    return m_siteUri;
                }
                set
                {
                    m_siteUri = value;
                }
            }

            public string updaterApp;
            public bool firstUpdate;
            /// <summary>
            /// Order matters here. The raw p_2 is passed to CNativeWIN32.AddSiteToZoneTrust before
            /// any "$$$" in it is replaced by RegiHelperSrc.Instance.TSO_con_domain, and failures
            /// of that call are ignored. p_2 and p_3 must not be null because IndexOf is called on
            /// them. A non-empty p_3 without the case-sensitive text "Updater" throws
            /// NotImplementedException after the fields are set.
            /// </summary>
            public UpdateSiteInfo(bool p, string p_2, string p_3, bool v = false)
            {
                if (p_2 != "")
                {
                    try
                    {
                        CNativeWIN32.AddSiteToZoneTrust(p_2);
                    }
                    catch (Exception)
                    {
                    }
                }

                this.isUse = p;
                if (-1 < p_2.IndexOf("$$$"))
                {
                    // Reading TSO_con_domain here runs its getter, which can also rewrite the
                    // stored domain to the default.
                    p_2 = p_2.Replace("$$$", RegiHelperSrc.Instance.TSO_con_domain);
                }
                m_siteUri = p_2;
                this.updaterApp = p_3;
                this.firstUpdate = v;
                if ((updaterApp != "") && (updaterApp.IndexOf("Updater") == -1))
                {
                    throw new System.NotImplementedException("Must 'Updater' string include Needed!");
                }
            }
        }
		#endregion

		#region 'comboBox property'
		/// <summary>
		/// Holder with one settable Value string; the empty constructor leaves Value null.
		/// </summary>
		public class ComboData
        {
            public string Value { get;set; }
            public ComboData()
            {
            }
        }
		#endregion

		#region 'webbrowser screenkeyboard customprogram'
		/// <summary>
		/// Implicit numbering: WebBrowser is 0, ScreenKeyboard 1 and CustomProgram 2. Reordering
		/// the members would change those numbers.
		/// </summary>
		public enum enumRGProgramSelect
		{
			WebBrowser = 0,
			ScreenKeyboard,
			CustomProgram
		};
		#endregion
	}
}
