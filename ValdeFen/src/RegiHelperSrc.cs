/*
 * Exposes application settings and UI state as bindable properties and raises
 * INotifyPropertyChanged so WPF bindings refresh when they change. Persistent settings are stored
 * as values under strKey in HKEY_CURRENT_USER. Their accessors open that key when used and create
 * it if it is missing. Some values are read once and then cached in fields, and several setters
 * also copy the value into PenTouchCommon.RegHelperCom.Instance. Branding images pass through
 * PowerInkWindow.Bitmap2ImageSource. Launch at sign-in is handled either by a Startup-folder
 * shortcut or by a value under the Run key, depending on the Windows version.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.IO;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Net.Sockets;
using PenTouchCommon;
using System.Windows.Media.Animation;

namespace ValdeFen
{
	/// <summary>
	/// REGISTRY HELPER CLASS
	/// </summary>
	public partial class RegiHelperSrc : INotifyPropertyChanged
	{
		#region UI Size
		/// <summary>
		/// Scales MenuSizeRatio down when the canvas is narrower than 2048. For example, a ratio of
		/// 1.0 on a 1920-wide canvas gives 1.0 * 1920 / 3840 = 0.5. From 2048 upward, or when no
		/// PowerInkWindow instance exists yet, the stored ratio is returned unchanged.
		/// </summary>
		public double MenuSizeRatioUD
        {
            get
            {
                if (PowerInkWindow.Instance != null)
                {
                    double nCanvasWidth = PowerInkWindow.CWidth();
                    if (nCanvasWidth < 2048)
                    {
                        return MenuSizeRatio * PowerInkWindow.CWidth() / 3840;
                    }
                    else
                    {
                        return MenuSizeRatio;
                    }
                }

                return MenuSizeRatio;
            }
        }
		#endregion

		#region UpdateSiteInfo
		/// <summary>
		/// Replaces the static updateSiteInfo with a new UpdateSiteInfo built from the current
		/// UpdateSiteUri and the updater executable name. The singleton Instance must already
		/// exist, because its UpdateSiteUri is read here.
		/// </summary>
		static internal void updateSiteInfoAction()
        {
            updateSiteInfo = new UpdateSiteInfo(true, Instance.UpdateSiteUri, "PowerclassPenUpdater.exe", false);
        }

        #endregion

		#region OEM

        /// <summary>
        /// Builds a new ImageSource from the named bitmap on every read. Bindings that re-read this
        /// property get a separate object each time.
        /// </summary>
        public ImageSource FolderIcon
        {
            get
            {
				return PowerInkWindow.Bitmap2ImageSource("folder", "");                
            }
        }
		public ImageSource OemLogo_png
		{
			get
			{
				return PowerInkWindow.Bitmap2ImageSource(mOemLogo_png);
			}
		}

		public ImageSource OemIcon
		{
			get
			{
				return PowerInkWindow.Bitmap2ImageSource(mOemIcon);
			}
		}
		public ImageSource OemLogoBig
		{
			get
			{
				return PowerInkWindow.Bitmap2ImageSource(mOemLogoBig);
			}
		}
        /// <summary>
        /// A user-chosen logo file is used only when its path is non-empty and UseUserDefineLogoPng
        /// is set. Otherwise the built-in OEM bitmap is converted. The path goes straight into a
        /// Uri, so a string the Uri constructor rejects throws out of this getter.
        /// </summary>
        public ImageSource OemLogoMainMenu2013
        {
            get
            {
                if (UserDefineLogoPng != "" && UseUserDefineLogoPng)
                {
                    // BeginInit/EndInit bracket the UriSource assignment so the BitmapImage loads
                    // only after its source is set.
                    BitmapImage b = new BitmapImage();
                    b.BeginInit();
                    b.UriSource = new Uri(UserDefineLogoPng);
                    b.EndInit();
                    return b;
                }
                return PowerInkWindow.Bitmap2ImageSource(mOemLogoMainMenu2013);
            }
        }
        public ImageSource OemLogo2013Palette
        {
            get
            {
                return PowerInkWindow.Bitmap2ImageSource(mOemLogo2013Palette);
            }
        }
		public string OemVersion
		{
			get
			{
				return mOemVersion;
			}
		}
		public string OemBuildNumber
		{
			get
			{
				return mOemBuildNumber;
			}
		}

		public string OemCopyright
		{
			get
			{
				return mOemCopyright;
			}
		}

		public string OemCompany
		{
			get
			{
				return mOemCompany;
			}
		}

		public string OemExecuteFileName
		{
			get
			{
				return mOemExecuteFileName;
			}
		}

		public string OemProductName
		{
			get
			{
				return mOemProductName;
			}
		}

		public string OemProductTitle
		{
			get
			{
				return mOemProductTitle;
			}
		}

		/// <summary>
		/// Gives the name used for the startup shortcut file and the Run value in
		/// CheckedWndStarted. Two product titles map to different names, and every other title is
		/// returned unchanged.
		/// </summary>
		public string OemShortcutName
		{
			get
			{
				string name = mOemProductTitle;
				if (name == "MiraclePenLite")
				{
					name = "MiracleLite";
				}				
				else if (name == "e-Writing")
                {
					name = "SANTI";
				}

				return name;
			}
		}

        #endregion
        #region 메뉴 사이즈 배율 
		/// <summary>
		/// Shows the ratio as a percentage string, for example 1.25 becomes "125%". The setter
		/// ignores the incoming value and only raises the notification, so callers use it to make
		/// bindings re-read the text after MenuSizeRatio changes.
		/// </summary>
		public string MenuSizeRatioPro
        {
            get
            {
                return (MenuSizeRatio * 100) + "%";              
            }
            set
            {
				NotifyPropertyChanged("MenuSizeRatioPro");				
            }
        }

        /// <summary>
        /// Percentage text for MenuSizeRatio2016. Like the other Pro properties, its setter only
        /// raises a change notification.
        /// </summary>
        public string MenuSizeRatioPro2016
		{
			get
			{
				return (MenuSizeRatio2016 * 100) + "%";
			}
			set
			{
				NotifyPropertyChanged("MenuSizeRatioPro2016");
			}
		}


		/// <summary>
		/// Percentage text for MenuSizeRatio2018. Setting it stores nothing.
		/// </summary>
		public string MenuSizeRatioPro2018
		{
			get
			{
				return (MenuSizeRatio2018 * 100) + "%";
			}
			set
			{
				NotifyPropertyChanged("MenuSizeRatioPro2018");
			}
		}

		/// <summary>
		/// Percentage text for MenuSizeRatio2018Sft. Setting it stores nothing.
		/// </summary>
		public string MenuSizeRatioPro2018Sft
		{
			get
			{
				return (MenuSizeRatio2018Sft * 100) + "%";
			}
			set
			{
				NotifyPropertyChanged("MenuSizeRatioPro2018Sft");
			}
		}

		/// <summary>
		/// Percentage text for MenuSizeRatio_Lite. Setting it only raises a change notification.
		/// </summary>
		public string MenuSizeRatioPro_Lite
        {
            get
            {
                return (MenuSizeRatio_Lite * 100) + "%";
            }
            set
            {
				NotifyPropertyChanged("MenuSizeRatioPro_Lite");
            }
        }

		#endregion 메뉴 사이즈 배율 

        #region 지우개 강도 설정 Get 

		/// <summary>
		/// Reads and writes the eraser ratio held by RegiHelperCtrl.Instance. When the ratio
		/// changes, the eraser visual on the main window is also moved so its position scales with
		/// the change.
		/// </summary>
		public double RealEraserSizeRatio
		{
			get
			{
				return RegiHelperCtrl.Instance.RealEraserSizeRatio;
			}
			set
			{
				// Any value of 7 or more is replaced by 0.7 before it is used.
				if (value >= 7)
				{
					value = 0.7;
				}

				// Computed before the new value is stored, so it compares old to new. For example,
				// going from 0.5 to 0.25 gives a ratio of 2, and the cursor's translate offset is
				// doubled.
				var ratio = RegiHelperCtrl.Instance.RealEraserSizeRatio / value;

                // 기존 지우개 커서의 위치를 변경
                var rootGrid = (TransformGroup)PowerInkWindow.Instance.visualEraser.
                    RenderTransform;
                // Assumes the eraser's RenderTransform is a TransformGroup whose first child is a
                // TranslateTransform. Any other layout makes these casts throw.
                var trans = (TranslateTransform)rootGrid.Children[0];
                // The eraser cursor is moved in every product mode except SaleFrontMode and
                // FrontMode. The ratio itself is stored and announced in all modes.
                if ((PenTouchCommon.RegHelperCom.enumProductMode)ProductMode != RegHelperCom.enumProductMode.SaleFrontMode &&
                    (PenTouchCommon.RegHelperCom.enumProductMode)ProductMode != RegHelperCom.enumProductMode.FrontMode)
                {
                    PowerInkWindow.Instance.visualEraser.Locate(trans.X * ratio, trans.Y * ratio, @"images/EraserWnd.png");
                }

                RegiHelperCtrl.Instance.RealEraserSizeRatio = value;
				// Both the numeric and the text forms are announced, because
				// RealEraserSizeRatioPro reads the same underlying value.
				NotifyPropertyChanged("RealEraserSizeRatioPro");
				NotifyPropertyChanged("RealEraserSizeRatio");


            }
		}

		/// <summary>
		/// Text form of the eraser ratio, taken from RegiHelperCtrl.Instance. Its setter stores
		/// nothing and only raises a change notification for RealEraserSizeRatio.
		/// </summary>
		public string RealEraserSizeRatioPro
		{
			get
			{
				return RegiHelperCtrl.Instance.RealEraserSizeRatioPro;				
			}
			set
			{

				NotifyPropertyChanged("RealEraserSizeRatio");
			}
		}
		#endregion 지우개 강도 설정 Get 

        #region MenuSizeRatio
		public double MenuSizeRatio2
		{
			get
			{
				// Opened read-only for the getter. If the key is absent it is created, so later
				// reads and writes find it.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				double retVal = 0.366;
				try
				{
					// RegistryKey.SetValue stores a double as a string value, which is why the
					// read is cast to string. If the cast or the parse throws, the catch keeps the
					// default already in retVal.
					string res = (string)rk.GetValue("MenuSizeRatio2", (0.366).ToString());
					retVal = Utils.ToDouble(res, 0);
				}
				catch (Exception)
				{
				}

				return retVal;

			}
			set
			{
				// Opened writable, because a read-only handle cannot take SetValue.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				// Rounded to three decimals before storing, for example 0.36649 is written as
				// 0.366.
				rk.SetValue("MenuSizeRatio2", Math.Round(value, 3));
				NotifyPropertyChanged("MenuSizeRatio2");
			}
		}

		/// <summary>
		/// Same read and write pattern as MenuSizeRatio2, with its own value name and a default of
		/// 120.414.
		/// </summary>
		public double MenuSizeRatio3
		{
			get
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				double retVal = 120.414;
				try
				{
					string res = (string)rk.GetValue("MenuSizeRatio3", retVal.ToString());
					retVal = Utils.ToDouble(res, 0);
				}
				catch (Exception)
				{
				}

				return retVal;

			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}
				rk.SetValue("MenuSizeRatio3", Math.Round(value, 3));
				NotifyPropertyChanged("MenuSizeRatio3");
			}
		}

		/// <summary>
		/// Same pattern as MenuSizeRatio2, with a default of 171.654.
		/// </summary>
		public double MenuSizeRatio4
		{
			get
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				double retVal = 171.654;
				try
				{
					string res = (string)rk.GetValue("MenuSizeRatio4", retVal.ToString());
					retVal = Utils.ToDouble(res, 0);
				}
				catch (Exception)
				{
				}

				return retVal;

			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}
				rk.SetValue("MenuSizeRatio4", Math.Round(value, 3));
				NotifyPropertyChanged("MenuSizeRatio4");
			}
		}

		/// <summary>
		/// Same pattern as MenuSizeRatio2, with a default of 0.8.
		/// </summary>
		public double MenuSizeRatio5
		{
			get
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				double retVal = 0.8;
				try
				{
					string res = (string)rk.GetValue("MenuSizeRatio5", retVal.ToString());
					retVal = Utils.ToDouble(res, 0);
				}
				catch (Exception)
				{
				}

				return retVal;
			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				rk.SetValue("MenuSizeRatio5", Math.Round(value, 3));
				NotifyPropertyChanged("MenuSizeRatio5");
			}
		}

		/// <summary>
		/// Same pattern as MenuSizeRatio2, with a default of 0.7.
		/// </summary>
		public double MenuSizeRatio6
		{
			get
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				double retVal = 0.7;
				try
				{
					string res = (string)rk.GetValue("MenuSizeRatio6", retVal.ToString());
					retVal = Utils.ToDouble(res, 0);
				}
				catch (Exception)
				{ 
				}

				return retVal;

			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				rk.SetValue("MenuSizeRatio6", Math.Round(value, 3));
				NotifyPropertyChanged("MenuSizeRatio6");
			}
		}
		#endregion

        /// <summary>
        /// Persisted speed with a default of 10. The getter swallows read and parse exceptions and
        /// returns the default instead.
        /// </summary>
        public double ScreenNaviSpeed
        {
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                double ScreenNaviSpeed = 10;
                try
                {
                    string p = (string)rk.GetValue("ScreenNaviSpeed", ScreenNaviSpeed.ToString());
                    ScreenNaviSpeed = Utils.ToDouble(p, 0);
                }
                catch (Exception)
                {
                }
                return ScreenNaviSpeed;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                // Rounded to ten decimals, so ordinary settings values keep all their digits.
                rk.SetValue("ScreenNaviSpeed", Math.Round(value, 10));

                NotifyPropertyChanged("ScreenNaviSpeed");
            }
        }


        /// <summary>
        /// Restores the saved main menu position. A missing or empty value, or one that
        /// Utils.toPoint cannot parse, falls back to (nDefaultPos100, nDefaultPos100).
        /// </summary>
        public Point MainMenuLocation
        {
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                Point editorCenter = new Point(nDefaultPos100, nDefaultPos100);

                var loc = (string)rk.GetValue("MainMenuLocation", "");

                if (string.IsNullOrEmpty(loc))
                {
                    return editorCenter;
                }

                try
                {
                    editorCenter = Utils.toPoint(loc);
                }
                catch (Exception ex)
                {
                    editorCenter = new Point(nDefaultPos100, nDefaultPos100);
                }

                return editorCenter;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                // Each coordinate is rounded to two decimals and written as "X;Y". For example,
                // (12.3456, 7.891) is stored as "12.35;7.89".
                Point valPoint = new Point(Math.Round(value.X, 2), Math.Round(value.Y, 2));

                rk.SetValue("MainMenuLocation", valPoint.X + ";" + valPoint.Y);


                NotifyPropertyChanged("MainMenuLocation");
            }
        }

        /// <summary>
        /// Same restore pattern as MainMenuLocation, but the fallback is (100, 100).
        /// </summary>
        public Point ShowCamLocation
        {
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                Point editorCenter = new Point(100, 100);

                var loc = (string)rk.GetValue("ShowCamLocation", "");

                if (string.IsNullOrEmpty(loc))
                {
                    return editorCenter;
                }

                try
                {
                    editorCenter = Utils.toPoint(loc);
                }
                catch (Exception ex)
                {
                    editorCenter = new Point(100, 100);
                }

                return editorCenter;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);
                // Stored with Point.ToString, unlike MainMenuLocation's "X;Y" text. Utils.toPoint
                // must accept this format when the value is read back.
                rk.SetValue("ShowCamLocation", value.ToString());

                NotifyPropertyChanged("ShowCamLocation");
            }
        }

        /// <summary>
        /// Saved page navigator position. It falls back to (100, 100) when the value is missing or
        /// cannot be parsed.
        /// </summary>
        public Point PageNaviLocation
        {
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                Point editorCenter = new Point(100, 100);

                var loc = (string)rk.GetValue("PageNaviLocation", "");

                if (string.IsNullOrEmpty(loc))
                {
                    return editorCenter;
                }

                try
                {
                    editorCenter = Utils.toPoint(loc);
                }
                catch (Exception ex)
                {
                    editorCenter = new Point(100, 100);
                }

                return editorCenter;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                // Written in Point.ToString format and read back through Utils.toPoint.
                rk.SetValue("PageNaviLocation", value.ToString());

                NotifyPropertyChanged("PageNaviLocation");
            }
        }
		
		/// <summary>
		/// Saved PPT popup position, with the same (100, 100) fallback used by the other popups.
		/// </summary>
		public Point PPTPopupLocation
		{
			get
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

				Point editorCenter = new Point(100, 100);

				var loc = (string)rk.GetValue("PPTPopupLocation", "");

                if (string.IsNullOrEmpty(loc))
                {
                    return editorCenter;
                }

                try
                {
				    editorCenter = Utils.toPoint(loc);
                }
                catch (Exception ex)
                {
				    editorCenter = new Point(100, 100);
                }

				return editorCenter;
			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

				rk.SetValue("PPTPopupLocation", value.ToString());

				NotifyPropertyChanged("PPTPopupLocation");
			}
		}

        /// <summary>
        /// Saved screen recording popup position, falling back to (100, 100).
        /// </summary>
        public Point ScreenRecPopupLocation
        {
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                Point editorCenter = new Point(100, 100);

                // This position is stored under "ScreenRecPopup" rather than the property name.
                // The setter raises the property name, so bindings on ScreenRecPopupLocation are
                // notified.
                var loc = (string)rk.GetValue("ScreenRecPopup", "");

                if (string.IsNullOrEmpty(loc))
                {
                    return editorCenter;
                }

                try
                {
                    editorCenter = Utils.toPoint(loc);
                }
                catch (Exception ex)
                {
                    editorCenter = new Point(100, 100);
                }

                return editorCenter;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);
                rk.SetValue("ScreenRecPopup", value.ToString());

                NotifyPropertyChanged("ScreenRecPopupLocation");
            }
		}

		/// <summary>
		/// 시작 시작 프로그램 등록 
		/// </summary>
		public string WndStartedRun
		{
			// CreateSubKey opens the key if it exists and creates it otherwise. The getter returns
			// an empty string when no "PentouchPen" value is present.
			get
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(strRun);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strRun);
				}

				return (string)rk.GetValue("PentouchPen", @"");
			}
			set
			{
				// The stored text is value.ToString(), so a null value throws here before anything
				// is written.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strRun, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strRun);
				}
				rk.SetValue("PentouchPen", value.ToString());
				NotifyPropertyChanged("WndStartedRun");
			}
		}
		/// <summary>
		/// 시작 시작 프로그램 해제 
		/// </summary>
		public bool WndStartedDelete
		{
			get
			{
				// Reading this property deletes the startup value and always returns true.
				// A missing value is ignored.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strRun, true);
				if (rk != null)
				{
					rk.DeleteValue("PentouchPen", false);
				}
				return true;
			}
		}

		/// <summary>
		/// 시작 시작 프로그램 실행 여부
		/// </summary>
		public bool CheckedWndStarted
		{
			// Reports whether the application launches at sign-in. On Windows 7 and later the
			// Startup-folder shortcut is checked. On older systems the Run-key value is checked
			// instead.
			get
			{
				bool retVal = false;

				if (CNativeWIN32.isWindows7over)
				{
					string app_data = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
					string startup_link = Path.Combine(app_data, @"Microsoft\Windows\Start Menu\Programs\Startup", RegiHelperSrc.Instance.OemShortcutName + ".lnk");
					FileInfo link_file = new FileInfo(startup_link);
					retVal = link_file.Exists;
					// On non-Windows 8 systems that have no shortcut, a Run-key entry under the
					// shortcut name counts as enabled. It is turned into a shortcut through this
					// property's setter and the Run value is then removed, so reading this
					// property can change startup state.
					if (!retVal && !CNativeWIN32.isWindows8)
					{
						RegistryKey startKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
						if(startKey != null)
						{
							string values = startKey.GetValue(RegiHelperSrc.Instance.OemShortcutName) as string;
							if (values != null)
							{
								CheckedWndStarted = true;
								retVal = true;

								startKey.DeleteValue(RegiHelperSrc.Instance.OemShortcutName, false);
							}
						}
					}
				}
				else
				{
					RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);

					if (rk != null)
					{
						string values = (rk.GetValue(RegiHelperSrc.Instance.OemShortcutName) as string);

						if(values == null)
						{
							retVal = false;
						}
						else if(values.IndexOf(Application.ResourceAssembly.Location) > -1)
						{
							retVal = true;
						}
						else
						{
							retVal = false;
						}
					}
				}

				return retVal;
			}
			set
			{
				// For true, a prepared shortcut is copied from the shortscut folder under the
				// application root into the Startup folder, overwriting any existing one. If that
				// prepared shortcut does not exist, nothing is copied. For false, the Startup
				// shortcut is deleted.
				if (CNativeWIN32.isWindows7over)
				{
					string name = RegiHelperSrc.Instance.OemShortcutName;
					string app_data = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
					string startup_link = Path.Combine(app_data, @"Microsoft\Windows\Start Menu\Programs\Startup", name + ".lnk");
					string appS_link = Path.Combine(PowerInkConfig.AppRootPath, "shortscut", name + ".lnk");
					FileInfo link_file = new FileInfo(startup_link);

					if (value)
					{
						FileInfo hh_file = new FileInfo(appS_link);
						if (hh_file.Exists)
						{
							File.Copy(appS_link, startup_link, true);
						}
					}
					else
					{
						if (link_file.Exists)
						{
							link_file.Delete();
						}
					}

					// Outside Windows 8, a Run value with the same name is removed in both cases,
					// so the shortcut is the only startup entry left.
					if (!CNativeWIN32.isWindows8)
					{
						RegistryKey startKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
						if (startKey.GetValue(RegiHelperSrc.Instance.OemShortcutName) != null)
						{
							RegistryKey startKey1 = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
							startKey1.DeleteValue(RegiHelperSrc.Instance.OemShortcutName, false);
						}
					}
				}
				else
				{
					// Before Windows 7, startup is recorded only as a Run value that holds the
					// assembly path. Turning it off deletes that value if present.
					RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
					if (value)
					{					
						rk.SetValue(RegiHelperSrc.Instance.OemShortcutName, Application.ResourceAssembly.Location);
					}
					else
					{
						if (rk.GetValue(RegiHelperSrc.Instance.OemShortcutName) != null)
						{
							rk.DeleteValue(RegiHelperSrc.Instance.OemShortcutName, false);
						}
					}
				}

				NotifyPropertyChanged("CheckedWndStarted");
			}
		}

        /// <summary>
        /// 메인메뉴 자동 숨기기 기능
        /// 
        /// </summary>
        public bool IsMainMenuAutoHide
        {
            // FrontMode always reports false without reading the registry or the cache.
            get 
            {
                if ((PenTouchCommon.RegHelperCom.enumProductMode)ProductMode == RegHelperCom.enumProductMode.FrontMode)
                {
                    return false;
                }

                // The nullable field caches the registry value after the first read. Later changes
                // made directly in the registry are not seen until the setter replaces the cached
                // value.
                if (m_IsMainMenuAutoHide == null)
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                    if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                    // SetValue writes the bool as the text "True" or "False", which
                    // Convert.ToBoolean turns back into a bool. The default is false.
                    m_IsMainMenuAutoHide = System.Convert.ToBoolean(rk.GetValue("IsMainMenuAutoHide", false));
                }

                return m_IsMainMenuAutoHide.Value;
            }
            set
            {
				// Mirrors the value into RegHelperCom, then updates the cache and the registry.
				PenTouchCommon.RegHelperCom.Instance.IsMainMenuAutoHide = value;//old DLL 위해

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                m_IsMainMenuAutoHide = value;

                rk.SetValue("IsMainMenuAutoHide", value);
                NotifyPropertyChanged("IsMainMenuAutoHide");
            }
		}

		/// <summary>
		/// Cached the same way as IsMainMenuAutoHide, but its default is true and there is no
		/// FrontMode override.
		/// </summary>
		public bool IsMainMenuAutoHideA03
		{
			get
			{
				if (m_IsMainMenuAutoHideA03 == null)
				{
					RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
					if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

					m_IsMainMenuAutoHideA03 = System.Convert.ToBoolean(rk.GetValue("IsMainMenuAutoHideA03", true));
				}

				return m_IsMainMenuAutoHideA03.Value;
			}
            set
            {
				// Copied to the shared RegHelperCom instance before being stored locally.
				PenTouchCommon.RegHelperCom.Instance.IsMainMenuAutoHideA03 = value;

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                m_IsMainMenuAutoHideA03 = value;

                rk.SetValue("IsMainMenuAutoHideA03", value);
                NotifyPropertyChanged("IsMainMenuAutoHideA03");
            }
        }


        /// <summary>
        /// PT모드 설정
        /// 
        /// true - PT버튼을 클릭하면 PTmode로 갑니다.
        /// false - PT버튼을 클릭하면 대기하고 다시 PT를 클릭해 PT 모드로 들어갑니다.
        /// </summary>
        public bool CheckedPtMode
        {
            // Not cached, so every read goes to the registry. The default is true.
            get
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                return System.Convert.ToBoolean(rk.GetValue("CheckedPtMode", true));
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null) rk = Registry.CurrentUser.CreateSubKey(strKey);

                rk.SetValue("CheckedPtMode", value);
                NotifyPropertyChanged("CheckedPtMode");
            }
        }

        private bool mIsContentsLibVisible = false;
        /// <summary>
        /// In-memory only and not persisted. ContentsLibVisible also sets this property.
        /// </summary>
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

        Visibility m_ContentsLibVisible = Visibility.Hidden;
        /// <summary>
        /// Setting this also updates IsContentsLibVisible and the shared RegHelperCom flag. Visible
        /// maps to true, and Hidden or Collapsed maps to false.
        /// </summary>
        public Visibility ContentsLibVisible
        {
            get
            {
                return m_ContentsLibVisible;
            }
            set
            {
                m_ContentsLibVisible = value;
                NotifyPropertyChanged("ContentsLibVisible");

                if (value == Visibility.Visible)
                {
                    this.IsContentsLibVisible = true;

                    PenTouchCommon.RegHelperCom.Instance.IsContentsLibVisible = true;//ContentsLib Program사용하기 위해
                }
                else
                {
                    this.IsContentsLibVisible = false;

                    PenTouchCommon.RegHelperCom.Instance.IsContentsLibVisible = false;//ContentsLib Program사용하기 위해
                }               
			}
        }
		#region BtnPptNext 버튼

		Visibility m_btnPptNext = Visibility.Hidden;
		/// <summary>
		/// In-memory visibility of the PPT next button, Hidden until it is set.
		/// </summary>
		public Visibility btnPptNextVisibility
		{
			get
			{
				return m_btnPptNext;
			}
			set
			{
				m_btnPptNext = value;

				NotifyPropertyChanged("btnPptNextVisibility");
			}
		}
		#endregion BtnPptNext 버튼 
		Visibility m_WheneverVisibleIfWindowMode;
		/// <summary>
		/// Any value other than Visible is stored as Hidden, so Collapsed never reaches the
		/// bindings. Both this property and its inverse are announced.
		/// </summary>
		public Visibility WheneverVisibleIfWindowMode
        {
            get
            {
                return m_WheneverVisibleIfWindowMode;
            }
            set
            {
                m_WheneverVisibleIfWindowMode = value;

                if (value == Visibility.Visible)
                {
                    m_WheneverVisibleIfWindowMode = Visibility.Visible;
                }
                else
                {
                    m_WheneverVisibleIfWindowMode = Visibility.Hidden;
                }

                NotifyPropertyChanged("WheneverVisibleIfWindowMode");
                NotifyPropertyChanged("NotWheneverVisibleIfWindowMode");
            }
        }

        /// <summary>
        /// Derived from the same field as WheneverVisibleIfWindowMode, so it has no setter of its
        /// own. It is Hidden when that property is Visible, and Visible otherwise.
        /// </summary>
        public Visibility NotWheneverVisibleIfWindowMode
        {
            get
            {
                if (m_WheneverVisibleIfWindowMode == Visibility.Visible)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }            
        }

        bool mIsPalette2013Visible = false;
        /// <summary>
        /// Palette visibility flag held in memory and never written to the registry.
        /// </summary>
        public bool IsPalette2013Visible
        {
            get
            {
                return mIsPalette2013Visible;
            }
            set
            {
                mIsPalette2013Visible = value;

                NotifyPropertyChanged("IsPalette2013Visible");
            }
		}

		bool mIsPaletteUDVisible = false;
		/// <summary>
		/// In-memory visibility flag for the UD palette, false at start.
		/// </summary>
		public bool IsPaletteUDVisible
		{
			get
			{
				return mIsPaletteUDVisible;
			}
			set
			{
                mIsPaletteUDVisible = value;
				NotifyPropertyChanged("IsPaletteUDVisible");
			
			}
		}

		private bool mIsScreenRecVisible = false;
        /// <summary>
        /// In-memory screen recording visibility, false at start.
        /// </summary>
        public bool IsScreenRecVisible
        {
            get
            {
                return mIsScreenRecVisible;
            }
            set
            {
                mIsScreenRecVisible = value;

                NotifyPropertyChanged("IsScreenRecVisible");
            }
        }

        private bool mIsMagnifyVisible = false;
        /// <summary>
        /// In-memory magnifier visibility, false at start.
        /// </summary>
        public bool IsMagnifyVisible
        {
            get
            {
                return mIsMagnifyVisible;
            }
            set
            {
                mIsMagnifyVisible = value;
                NotifyPropertyChanged("IsMagnifyVisible");
            }
        }

        private bool mIsSpotlightVisible = false;
        /// <summary>
        /// Copied into RegHelperCom so that code reading the shared instance sees the same state.
        /// </summary>
        public bool IsSpotlightVisible
        {
            get
            {
                return mIsSpotlightVisible;
            }
            set
            {
                mIsSpotlightVisible = value;
                PenTouchCommon.RegHelperCom.Instance.IsSpotlightVisible = value;//old DLL 위해

                NotifyPropertyChanged("IsSpotlightVisible");
            }
		}


		#region CheckedPaletteAutoHide
		/// <summary>
		/// Set after the first registry read, so later reads return mCheckedPaletteAutoHide without
		/// touching the registry.
		/// </summary>
		bool readCheckedPaletteAutoHide = false;
		bool mCheckedPaletteAutoHide = true;
		/// <summary>
		/// 팔레트 자동 숨김 유/무
		/// </summary>
		public bool CheckedPaletteAutoHide
		{
			get
			{
				if (readCheckedPaletteAutoHide)
				{
					return mCheckedPaletteAutoHide;
				}
				
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}

				readCheckedPaletteAutoHide = true;
				// The current field value, true by default, is used as the registry default. The
				// flag is set before the read so the lookup happens only once.
				mCheckedPaletteAutoHide = System.Convert.ToBoolean(rk.GetValue("CheckedPaletteAutoHide", mCheckedPaletteAutoHide));

				return mCheckedPaletteAutoHide;
			}
			set
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
				if (rk == null)
				{
					rk = Registry.CurrentUser.CreateSubKey(strKey);
				}
				// Updates the cache along with the registry. If the getter has already run, later
				// reads return this value.
				mCheckedPaletteAutoHide = value;

				rk.SetValue("CheckedPaletteAutoHide", value);
				NotifyPropertyChanged("CheckedPaletteAutoHide");
			}

		}
		#endregion
		#region CheckedAutoRunPowerOfficeManager
        /// <summary>
        /// Same read-once caching as CheckedPaletteAutoHide, but the default is false.
        /// </summary>
        bool readCheckedAutoRunPowerOfficeManager = false;
        bool mCheckedAutoRunPowerOfficeManager = false;
        /// <summary>
        /// 오피스 메니져 자동 실행
        /// </summary>
        public bool CheckedAutoRunPowerOfficeManager
        {
            get
            {
                if (readCheckedAutoRunPowerOfficeManager)
                {
                    return mCheckedAutoRunPowerOfficeManager;
                }

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(strKey);
                }

                readCheckedAutoRunPowerOfficeManager = true;
                // The registry is read only on the first call. Later values come from the setter
                // through the field.
                mCheckedAutoRunPowerOfficeManager = System.Convert.ToBoolean(rk.GetValue("CheckedAutoRunPowerOfficeManager", mCheckedAutoRunPowerOfficeManager));

                return mCheckedAutoRunPowerOfficeManager;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(strKey);
                }
                mCheckedAutoRunPowerOfficeManager = value;

                rk.SetValue("CheckedAutoRunPowerOfficeManager", value);
                NotifyPropertyChanged("CheckedAutoRunPowerOfficeManager");
            }

        }
		#endregion
		#region ApplicationFlowDirection
		FlowDirection m_ApplicationFlowDirection;
		System.Windows.Markup.XmlLanguage m_ApplicationFlowDirectionLang;
		public System.Windows.Markup.XmlLanguage ApplicationFlowDirectionLang
		{
			get
			{
				return this.m_ApplicationFlowDirectionLang;
			}
			set
			{
				m_ApplicationFlowDirectionLang = value;

				NotifyPropertyChanged("ApplicationFlowDirectionLang");
			}
		}


		/// <summary>
		/// Recomputed from m_ApplicationFlowDirection on every read. A value given to the setter is
		/// overwritten by the next read: LeftToRight gives Right, and RightToLeft gives Left.
		/// </summary>
		HorizontalAlignment m_FlowDirectionHorizontalAlignmentRight;
		public HorizontalAlignment FlowDirectionHorizontalAlignmentRight
		{
			get
			{
				if (m_ApplicationFlowDirection == FlowDirection.LeftToRight)
				{
					m_FlowDirectionHorizontalAlignmentRight = HorizontalAlignment.Right;
				}
				else
				{
					m_FlowDirectionHorizontalAlignmentRight = HorizontalAlignment.Left;
				}

				return m_FlowDirectionHorizontalAlignmentRight;
			}
			set
			{
				m_FlowDirectionHorizontalAlignmentRight = value;
			}
		}

		System.Windows.Input.Cursor m_ApplicaitonFlowDirectionCursorEast = null;
		/// <summary>
		/// Cursor supplied from outside for the east side in the current flow direction. It is null
		/// until set.
		/// </summary>
		public System.Windows.Input.Cursor ApplicaitonFlowDirectionCursorEast
		{
			get
			{
				return m_ApplicaitonFlowDirectionCursorEast;
			}
			set
			{
				m_ApplicaitonFlowDirectionCursorEast = value;
				NotifyPropertyChanged("ApplicaitonFlowDirectionCursorEast");
			}
		}

		System.Windows.Input.Cursor m_ApplicaitonFlowDirectionCursorWest = null;
		/// <summary>
		/// Cursor for the west side, null until set, and announced to bindings whenever it changes.
		/// </summary>
		public System.Windows.Input.Cursor ApplicaitonFlowDirectionCursorWest
		{
			get
			{
				return m_ApplicaitonFlowDirectionCursorWest;
			}
			set
			{
				m_ApplicaitonFlowDirectionCursorWest = value;
				NotifyPropertyChanged("ApplicaitonFlowDirectionCursorWest");
			}
		}


		public FlowDirection ApplicationFlowDirection
		{
			get
			{
				return m_ApplicationFlowDirection;
			}
			set
			{
				m_ApplicationFlowDirection = value;

				NotifyPropertyChanged("ApplicationFlowDirection");
				// The derived horizontal alignment depends on this field, so it is announced here
				// too and bindings re-read it.
				NotifyPropertyChanged("FlowDirectionHorizontalAlignmentRight");
			}
		}
		#endregion ApplicationFlowDirection
	}
}
