using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PenTouchCommon;
using HWPCONTROLLib;
using Microsoft.Win32;
using MyCtrlLib;
using System.Management;
using System.Windows.Resources;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing.Imaging;
using System.Drawing;
using Microsoft.Windows.Controls;
using PowerInkLib;
using System.Procurios.Public;

namespace ValdeFen
{
	/// <summary>
	/// wndConfig.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class wndConfig : Window
	{

		/// <summary>
		/// Builds the usage report as XML with one Data element per row returned by GroupSlotsByPeriod. cboIdx
		/// picks the granularity: 0 is 1Y, 1 is 2M, 2 is 3D and 3 is 4H. Any other index leaves
		/// fileName empty and appends no Data elements, so the result is an empty root.
		/// </summary>
		private StringBuilder doReportByRowDataXML( List<long> lstLongDayFilter, StringBuilder sbReport, int cboIdx, out string fileName)
		{
			StringBuilder sbXml = new StringBuilder();
			sbXml.Append("<?xml version='1.0' encoding='utf-8'?>\n");
			sbXml.Append("<root>\n");
			fileName = "";
			switch ( cboIdx)
			{
				case 0:
					fileName = "1Y" + getMacID();
					break;
				case 1:
					fileName = "2M" + getMacID();
					break;
				case 2:
					fileName = "3D" + getMacID();
					break;
				case 3:
					fileName = "4H" + getMacID();
					break;
			}

			List<long[]> lstLongD = GroupSlotsByPeriod( lstLongDayFilter, cboIdx);

			for (int i = 0; i < lstLongD.Count; i++)
			{
				switch (cboIdx)
				{
					case 0:
						{
							long[] longD = lstLongD[i];
							sbXml.Append("<Data><Type>1Y</Type>");
							sbXml.Append("<MacID>").Append(getMacID()).Append("</MacID>");
							sbXml.Append("<Y>").Append(longD[0]).Append("</Y>");
							sbXml.Append("<UsedMinute>").Append(longD[1]).Append("</UsedMinute>");
							// The hash input is fileName followed by both numbers as decimal text
							// with no separator. For example, a row {123, 45} hashes fileName +
							// "12345". Whoever checks the hash must rebuild the string the same
							// way.
							string strD = fileName + longD[0] + longD[1];
							sbXml.Append("<MD5>").Append(CGUIDMake.GetHash(strD)).Append("</MD5>");
							sbXml.Append("</Data>\n");
						}
						break;
					case 1:
						{
							long[] longD = lstLongD[i];
							sbXml.Append("<Data><Type>2M</Type>");
							sbXml.Append("<MacID>").Append(getMacID()).Append("</MacID>");
							sbXml.Append("<Ym>").Append(longD[0]).Append("</Ym>");
							sbXml.Append("<UsedMinute>").Append(longD[1]).Append("</UsedMinute>");
							string strD = fileName + longD[0] + longD[1];
							sbXml.Append("<MD5>").Append(CGUIDMake.GetHash(strD)).Append("</MD5>");
							sbXml.Append("</Data>\n");
						}
						break;
					case 2:
						{
							long[] longD = lstLongD[i];
							sbXml.Append("<Data><Type>3D</Type>");
							sbXml.Append("<MacID>").Append(getMacID()).Append("</MacID>");
							sbXml.Append("<Ymd>").Append(longD[0]).Append("</Ymd>");
							sbXml.Append("<UsedMinute>").Append(longD[1]).Append("</UsedMinute>");
							string strD = fileName + longD[0] + longD[1];
							sbXml.Append("<MD5>").Append(CGUIDMake.GetHash(strD)).Append("</MD5>");
							sbXml.Append("</Data>\n");
						}
						break;
					case 3:
						{
							long[] longD = lstLongD[i];
							sbXml.Append("<Data><Type>4H</Type>");
							sbXml.Append("<MacID>").Append(getMacID()).Append("</MacID>");
							sbXml.Append("<Ymdh>").Append(longD[0]).Append("</Ymdh>");
							sbXml.Append("<UsedMinute>").Append(longD[1]).Append("</UsedMinute>");
							string strD = fileName + longD[0] + longD[1];
							sbXml.Append("<MD5>").Append(CGUIDMake.GetHash(strD)).Append("</MD5>");
							sbXml.Append("</Data>\n");
						}
						break;
				}
			}
			
			sbXml.Append("</root>");
			return sbXml;
		}

		/// <summary>
		/// Splits a packed value into year, month and day. Each part is the remainder after the
		/// higher parts are removed, divided by GONG8L, GONG6L and GONG4L in turn. Anything below
		/// GONG4L is dropped.
		/// </summary>
		private DateTime ConditionDate( long p)
		{
			// The checked casts throw OverflowException if a part does not fit in an int.
			int iYear = checked((int)(p / GONG8L));
			int iMonth = checked((int)((p - iYear * GONG8L) / GONG6L));
			int iDay = checked((int)((p - iYear * GONG8L - iMonth * GONG6L) / GONG4L));

			// Throws ArgumentOutOfRangeException when the month or day is out of range, such as 0.
			DateTime dtResult = new DateTime(iYear, iMonth, iDay);

			return dtResult;
		}

		private void btnPGMUseReport_Click(object sender, RoutedEventArgs e)
		{
			int cboIdx = cboSearchType.SelectedIndex;
			doReporting(cboIdx);
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			dtFrom.SelectedDate = null;
			dtTo.SelectedDate = null;
		}

		private void chkSolidOtherNoteSaveID_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.SavedSolidOtherNoteID = "";
			RegiHelperSrc.Instance.SavedSolidOtherNoteID2 = "";
		}

		private void chkSolidOtherNoteSavePasswd_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.SavedSolidOtherNotePasswd = "";
			RegiHelperSrc.Instance.SavedSolidOtherNotePasswd2 = "";
		}

		private void chkMailSaveFrom_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.SavedMailFrom = "";
		}

		private void chkMailSavePasswd_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.SavedMailPasswd = "";
		}

		private void chkMailSaveTo_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.SavedMailTo = "";
		}

		private void chkFTP_SaveID_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.FtpSiteID = "";
		}

		private void chkFTP_SavePW_Unchecked(object sender, RoutedEventArgs e)
		{
			RegiHelperSrc.Instance.FtpSitePassword = "";
		}

		/// <summary>
		/// Steps by 0.01 and clamps to 0.1..1 after the step. A stored value outside that range is
		/// pulled back on the next spin.
		/// </summary>
		private void btnPPTControlOpacity_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			double dbl = (double)RegiHelperSrc.Instance.PPTControlOpacity;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 0.01;
			} else if (e.Direction == SpinDirection.Decrease)
			{
				dbl = dbl - 0.01;
			}
			if (dbl < 0.1)
			{
				dbl = 0.1;
			}
			else if (dbl > 1)
			{
				dbl = 1;
			}

			spinner.Content = dbl;

			RegiHelperSrc.Instance.PPTControlOpacity = dbl;
		}

		private void btnPPTModeMaintWindowOpacity_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			double dbl = (double)RegiHelperSrc.Instance.PPTModeMainWindowOpacity;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 0.01;
			}
			else if (e.Direction == SpinDirection.Decrease)
			{
				dbl = dbl - 0.01;
			}
			if (dbl < 0.1)
			{
				dbl = 0.1;
			}
			else if (dbl > 1)
			{
				dbl = 1;
			}

			spinner.Content = dbl;

			RegiHelperSrc.Instance.PPTModeMainWindowOpacity = dbl;
		}

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			// The DataContext guard makes this setup run only once. LayoutRoot's own value is
			// tested: the one it inherits is the menu item leftMenu_SelectionChanged has set.
			if (LayoutRoot.ReadLocalValue(DataContextProperty) == DependencyProperty.UnsetValue)
			{
				LayoutRoot.DataContext = RegiHelperSrc.Instance;
				checkSpinThickness();
				checkSpinEMREraserDiameter();
				if (RegiHelperSrc.ProductMode == (RegHelperCom.enumProductMode.PROD_ZENITH_A01))
				{
					chkPPTMainWindowAutoMin.Visibility = System.Windows.Visibility.Collapsed;
					stpPPTMainWindowOpacity.Visibility = System.Windows.Visibility.Collapsed;
				}
				// Set last, so selection changes raised while bindings fill in are ignored by
				// cbPointerType_SelectionChanged.
				IsContentLoaded = true;
			}

		}

		/// <summary>
		/// May be called before the spinner exists. A size of exactly 1 mm is shown in yellow.
		/// </summary>
		private void checkSpinEMREraserDiameter()
		{
			if (spinEMREraserDiaMM == null)
				return;
			if (RegiHelperSrc.Instance.EMREraserSizeMM == 1)
				spinEMREraserDiaMM.Background = System.Windows.Media.Brushes.Yellow;
			else
				spinEMREraserDiaMM.Background = System.Windows.Media.Brushes.White;
		}

		

		private void btnSetDefault_Click(object sender, RoutedEventArgs e)
		{
			// The defaults must be written before the combo boxes read them back.
			RegiHelperSrc.Instance.SetDefaults();
			comboBox1.SelectedIndex = RegiHelperSrc.ProgramMainArray_Static;

			if (RegiHelperSrc.ProductMode == (RegHelperCom.enumProductMode.PROD_ZENITH_A04))
			{
				comboBox_LiteA03.SelectedIndex = RegiHelperSrc.ProgramMainArray_Static_LiteA03;
			}
			else if (comboBox_Lite.IsVisible)
			{
				comboBox_Lite.SelectedIndex = RegiHelperSrc.ProgramMainArray_Static_Lite;
			}
			PowerInkConfig.LanguageIndex = -1;
			cbLanguage.SelectedIndex = RegiHelperSrc.LanguageIndex;

			PPTMethodProcess();
		}

		

		/// <summary>
		/// Runs only for products allowed PowerPoint use.
		/// </summary>
		private void PPTMethodProcess()
		{
			if (PowerInkWindow.IsAllowPowerPPTUseProduct())
			{
				// A method of 0 means none is set yet. It is then taken from the saved setting:
				// "M1" maps to 1 and anything else maps to 2.
				if (PowerInkWindow.PowerPointPPTMethod == 0)
				{
					if (RegiHelperSrc.Instance.PPT_PresentationMethod == "M1")
					{
						PowerInkWindow.PowerPointPPTMethod = 1;
					}
					else
					{
						PowerInkWindow.PowerPointPPTMethod = 2;
					}
				}

				// These products always show the PowerPoint options, whatever the method. For
				// other products, method 2 hides them.
				if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PROD_ZENITH_A02 || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PROD_ZENITH_A03 || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PROD_ZENITH_A04)
				{
					spPPTEnv.Visibility = System.Windows.Visibility.Visible;
					ckPtPageSave1.IsEnabled = true;
				}
				else if (PowerInkWindow.PowerPointPPTMethod == 2)
				{
					spPPTEnv.Visibility = System.Windows.Visibility.Collapsed;
					ckPtPageSave1.IsEnabled = false;
				}
				else
				{
					spPPTEnv.Visibility = System.Windows.Visibility.Visible;
					ckPtPageSave1.IsEnabled = true;
				}


			}
		}

		private void btnWebBrowser_Click(object sender, RoutedEventArgs e)
		{
			string sUrl = "";
			// Checked in order L, K, J, I, then the generic mode. The first match chooses the
			// page, so the order matters if a product satisfies more than one check.
			if (PowerInkWindow.ckeckSerialMode_L(RegiHelperSrc.ProductMode))
			{
				// The dummy tick count makes every URL unique, so a cached page is not reused.
				sUrl = String.Format("http://serial.example/serial_L1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
										, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks);
			} 
			else if ( PowerInkWindow.ckeckSerialMode_K(RegiHelperSrc.ProductMode))
			{
				sUrl = String.Format("http://serial.example/serial_K1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
										, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks);
			}else if ( PowerInkWindow.ckeckSerialMode_J( RegiHelperSrc.ProductMode))
			{
				sUrl = String.Format("http://serial.example/serial_J1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
										, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks);
			}else if ( PowerInkWindow.ckeckSerialMode_I(RegiHelperSrc.ProductMode))
			{
				sUrl = String.Format( "http://serial.example/serial_I1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
										, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks);
			}else if ( PowerInkWindow.ckeckSerialMode( RegiHelperSrc.ProductMode))
			{
				sUrl = String.Format ( "http://serial.example/serial_G1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
										, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks );
			}
			else
			{
				sUrl = String.Format("http://serial.example/serial_F1.jsp?ser={0:s}&mac={1:s}&dummy={2}"
						, txtAuthSerial.Text, txtMachineGuid.Text, DateTime.Now.Ticks);
			}
			ShellExecute(0, "open", sUrl, null, null,1);

		}

		private void btnOptimizeBGImgSel_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
			ofd.Filter = "Image File | *.jpg;*.png;*.gif;*.jpeg";
			ofd.RestoreDirectory = true;
			// Cancelling the dialog leaves both the path and the flags unchanged.
			if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string sPath = ofd.FileName;
				RegiHelperSrc.Instance.OptimizeBGImgPath = sPath;
				RegiHelperSrc.Instance.UseBGImgOptimze = true;
				RegiHelperSrc.Instance.UseGestureBGImgOptimze = true;
			}
		}

		/// <summary>
		/// Mirrors the method 2 branch of PPTMethodProcess.
		/// </summary>
		private void rdoPPTMethodRemocon_Click(object sender, RoutedEventArgs e)
		{
			if (rdoPPTMethodRemocon.IsChecked == true)
			{
				spPPTEnv.Visibility = System.Windows.Visibility.Collapsed;
				ckPtPageSave1.IsEnabled = false;
			}
			else
			{
				spPPTEnv.Visibility = System.Windows.Visibility.Visible;
				ckPtPageSave1.IsEnabled = true;
			}

		}

		/// <summary>
		/// Clamped to 0.3..1.5, but only in the direction of travel. A value already above 1.5 just
		/// decreases by 0.1.
		/// </summary>
		private void btnPaltSize2016_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			double dbl = 0.0;
			
			dbl = (double)RegiHelperSrc.Instance.MenuSizeRatio2016;
			
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 0.1;
				if (dbl > 1.5)
				{
					dbl = 1.5;
				}
			}
			else
			{
				dbl = dbl - 0.1;
				if (dbl < 0.3)
				{
					dbl = 0.3;
				}
			}
			RegiHelperSrc.Instance.MenuSizeRatio2016 = dbl;
		}

		/// <summary>
		/// Same stepping as the 2016 size, with an upper bound of 1.2.
		/// </summary>
		private void btnPaltSize2018_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			double dbl = 0.0;

			dbl = (double)RegiHelperSrc.Instance.MenuSizeRatio2018;

			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 0.1;
				if (dbl > 1.2 )
				{
					dbl = 1.2;
				}
			}
			else
			{
				dbl = dbl - 0.1;
				if (dbl < 0.3)
				{
					dbl = 0.3;
				}
			}
			RegiHelperSrc.Instance.MenuSizeRatio2018 = dbl;
		}

		private void cbPointerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores changes raised before the window has finished loading its content.
			if (this.IsLoaded && (IsContentLoaded))
			{
				CursorHelper.doRefresh();
				CursorHelper.InValidate();
				Mouse.OverrideCursor = CursorHelper.LatestCursor;
			}
		}

		private void ColorPicker1_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
		{
			RegHelperCom.Instance.DynamicColor1 = e.NewValue;
		}

		private void ColorPicker2_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
		{
			RegHelperCom.Instance.DynamicColor2 = e.NewValue;
		}

		private void ColorPicker3_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
		{
			RegHelperCom.Instance.DynamicColor3 = e.NewValue;
		}

		private void ColorPicker4_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
		{
			RegHelperCom.Instance.DynamicColor4 = e.NewValue;
		}

		private void ColorPicker5_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
		{
			RegHelperCom.Instance.DynamicColor5 = e.NewValue;
		}

		private void chkDynamicColorMode_Click(object sender, RoutedEventArgs e)
		{
			// The colour pickers are shown while the dynamic colour mode is on, as when the window
			// opens. A null state hides them.
			if (chkDynamicColorMode.IsChecked == true)
			{
				stpDynamicColors.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				stpDynamicColors.Visibility = System.Windows.Visibility.Collapsed;
			}
			
		}

		/// <summary>
		/// Content must hold a boxed int, or the unboxing throws InvalidCastException. The range is
		/// 20..60 px.
		/// </summary>
		private void spinPalmEraserPX_Spin(object sender, SpinEventArgs e)
		{
			var spinner = sender as ButtonSpinner;
			int dbl = (int)spinner.Content;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 1;
				if (dbl > 60)
				{
					dbl = 60;
				}
			}
			else
			{
				dbl = dbl - 1;
				if (dbl < 20)
				{
					dbl = 20;
				}
			}
			spinner.Content = dbl;

			RegiHelperSrc.Instance.PalmMinPX = dbl;
		}

		private void ZenithTabItem_GotFocus(object sender, RoutedEventArgs e)
		{
			// GotFocus bubbles up from child controls, so the flag limits the restore to the first
			// time.
			if (isZenithFirstLoaded)
			{
				isZenithFirstLoaded = false;
				EdmsSavedSettingAuto();
			}

		}

		private void EdmsSavedSettingAuto()
		{
			// 글쓰기 서비스 아이디와 패스워드 복구
			if (txtEdmsID.Text == "")
			{
				txtEdmsID.Text = RegiHelperSrc.Instance.SavedEdmsID;
				txtEdmsID.Select(0, txtEdmsID.Text.Length);

				if (txtEdmsPasswd.Password == "")
				{
					if (RegiHelperSrc.Instance.SavedEdmsPasswd != "")
					{
						txtEdmsPasswd.Password = UtilCrypto.DecryptStringAES(RegiHelperSrc.Instance.SavedEdmsPasswd, Data.authCode);
						// If decryption gives an empty password, the stored value is cleared so it
						// is not retried.
						if (txtEdmsPasswd.Password == "")
						{
							RegiHelperSrc.Instance.SavedEdmsPasswd = "";
						}
					}
				}
			}

			// Both save boxes are checked every time, even when nothing was restored.
			chkEdmsSaveID.IsChecked = true;
			chkEdmsSavePasswd.IsChecked = true;

		}

		private void btnEdmsLogin_Click(object sender, RoutedEventArgs e)
		{
			zenithLoginSuccessed_forsave = false;
			// Kept to tell later whether this login changed the saved ID.
			string SavedEdmsID_BEFORE = RegiHelperSrc.Instance.SavedEdmsID;

			// 정보 저장
			if (chkEdmsSaveID.IsChecked == true)
			{
				RegiHelperSrc.Instance.SavedEdmsID = txtEdmsID.Text;
			}
			if (chkEdmsSavePasswd.IsChecked == true)
			{
				RegiHelperSrc.Instance.SavedEdmsPasswd = UtilCrypto.EncryptStringAES(txtEdmsPasswd.Password, Data.authCode);
			}

			if (txtEdmsID.Text == "") {
				return;
			}
			if (txtEdmsPasswd.Password == "") {
				return;
			}
			bool bFormatSuccess = false;
			string reponse = PowerInkWindow.Instance.requestOtherNoteSubmit1(txtEdmsID.Text, txtEdmsPasswd.Password);
			// A reply that is not JSON leaves bFormatSuccess false and goes to the error messages
			// below.
			solidJson = JSON.JsonDecode(reponse, ref bFormatSuccess);
			grdEdmsGroup2.Visibility = System.Windows.Visibility.Hidden;
			if (bFormatSuccess == true)
			{
				solidHashJson = (Hashtable)solidJson;
				object response_flag = solidHashJson["response_flag"];
				if ("SUCCESS".Equals(response_flag))
				{
					solidHashRes = (Hashtable)solidHashJson["res"];
					solidUser_id = (string)solidHashRes["user_id"];
					solidAlbums = (ArrayList)solidHashRes["user_photo"];
					solidToken = solidHashRes["user_token"].ToString();
					solidUser_tokenlife = (string)solidHashRes["user_tokenlife"];
					grdEdmsGroup2.Visibility = System.Windows.Visibility.Visible;
					smartClear(cboEdmsSubject.Items);
					String SavedSolidBookCode = RegiHelperSrc.Instance.SavedSolidBookCode;
					System.Windows.Controls.ComboBoxItem cItem2 = null;
					for (int i = 0; i < solidAlbums.Count; i++)
					{
						Hashtable albulms = (Hashtable)solidAlbums[i];
						System.Windows.Controls.ComboBoxItem cItem = new System.Windows.Controls.ComboBoxItem();
						cItem.Content = albulms["book_name"];
						cItem.Tag = albulms["wr_id"];
						cboEdmsSubject.Items.Add(cItem);
						// If several albums match the saved code, the last match is selected. With
						// no match, the first album is selected. An empty list selects nothing.
						if (SavedSolidBookCode == albulms["wr_id"].ToString())
						{
							cItem2 = cItem;
						}
					}
					if (cItem2 != null)
					{
						cItem2.IsSelected = true;
						txtEdmsBody.Text = RegiHelperSrc.Instance.SavedSolidPostContent;
					}
					else
					{
						if (0 < cboEdmsSubject.Items.Count)
						{
							var cboItem = cboEdmsSubject.Items[0] as System.Windows.Controls.ComboBoxItem;
							cboItem.IsSelected = true;
						}
					}

					if (SavedSolidBookCode != "")
					{
						int SavedSolidUploadType = RegiHelperSrc.Instance.SavedSolidUploadType;

						// Upload types 1..4 map to JPG, all JPGs, PDF and movies. Anything else,
						// or having no saved book code, selects JPG.
						switch (SavedSolidUploadType)
						{
							case 1:
								rdoEdmsLecTypeJPG.IsChecked = true;
								break;
							case 2:
								rdoEdmsLecTypeJPGall.IsChecked = true;
								break;
							case 3:
								rdoEdmsLecTypePDF.IsChecked = true;
								break;
							case 4:
								rdoEdmsLecTypeMovs.IsChecked = true;
								break;
							default:
								rdoEdmsLecTypeJPG.IsChecked = true;
								break;
						}
					}
					else
					{
						rdoEdmsLecTypeJPG.IsChecked = true;
					}

					String strNow = RegiHelperSrc.Instance.SavedEdmsID.Trim();
					// The saved book code is kept only when the saved ID is not empty and either a
					// save box is unchecked or the ID did not change. It is cleared after
					// preselection, so this login still uses it.
					if (strNow != "" && (chkEdmsSaveID.IsChecked != true || chkEdmsSavePasswd.IsChecked != true || SavedEdmsID_BEFORE == RegiHelperSrc.Instance.SavedEdmsID))
					{
						;
					}
					else
					{
						RegiHelperSrc.Instance.SavedSolidBookCode = "";
					}

				}
				else
				{
					solidUser_id = "";
					// A failure reply is expected to carry res.msg.
					solidHashRes = (Hashtable)solidHashJson["res"];
					string msg = solidHashRes["msg"].ToString();
					System.Windows.MessageBox.Show(msg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
				}

				// Set and stored for any reply that parses, including a failure reply.
				zenithLoginSuccessed_forsave = true;
				RegiHelperSrc.Instance.SavedEdmsID2 = txtEdmsID.Text;
				RegiHelperSrc.Instance.SavedEdmsPasswd2 = UtilCrypto.EncryptStringAES(txtEdmsPasswd.Password, Data.authCode);
			}
			else
			{
				// An empty reply and an unparsable one get different messages. The unparsable text
				// is appended to the second message.
				if (reponse == "")
				{
					String str = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteErr1");
					System.Windows.MessageBox.Show(str, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				else
				{
					String str = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteErr2");
					System.Windows.MessageBox.Show(str + reponse, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
				}
			}

		}


		private void btnEdmsMovUploadFileSearch1_Click(object sender, RoutedEventArgs e)
		{
		}

		private void btnEdmsSend_Click(object sender, RoutedEventArgs e)
		{
		}

		private void lblGoToEdms_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		private void rdoEdmsLecTypePDF_Checked(object sender, RoutedEventArgs e)
		{
		}

		private void rdoEdmsLecTypeMovs_Checked(object sender, RoutedEventArgs e)
		{
		}

		private void txtAnything_StylusButtonDown(object sender, StylusButtonEventArgs e)
		{
			// Runs only on Windows 8 and only when a stylus device is reported.
			if (CNativeWIN32.isWindows8)
			{
				if (e.Device != null)
				{
					PowerInkWindow.Instance.CtrlAltG();
				}
			}
		}

		internal void setInputSerial(string p)
		{
			// Serials of 6 characters or fewer are ignored. The real serial is kept while the box
			// shows the mask.
			if (p != null && 6 < p.Length)
			{
				fakeSerial = doMakeFakeSerial(p);
				originSerial = p;
				txtAuthSerial.Text = fakeSerial;
			}
		}

		/// <summary>
		/// The input must contain '-'. Otherwise LastIndexOf returns -1 and Substring throws.
		/// Everything after the last dash becomes 8 asterisks, or 9 when the serial has 24 or more
		/// characters. For example, "AB-CD-1234" becomes "AB-CD-********".
		/// </summary>
		private string doMakeFakeSerial(string p)
		{
			int pos1 = p.LastIndexOf('-');
			string mask = p.Substring(0, pos1) + "-********";
			int l = p.Length;
			if (24 <= l)
				mask = mask + "*";
			return mask;
		}
		private void btnShowFrameworkInfo_Click(object sender, RoutedEventArgs e)
		{
			String version = Utils.GetNetFrameVersionFromRegistry();
			System.Windows.Forms.MessageBox.Show(version, System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Range 2..1000, step 1.
		/// </summary>
		private void spinEMREraserPX_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			int dbl = (int)spinner.Content;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 1;
				if (dbl > 1000)
				{
					dbl = 1000;
				}
			}
			else
			{
				dbl = dbl - 1;
				if (dbl < 2)
				{
					dbl = 2;
				}
			}
			spinner.Content = dbl;

			RegiHelperSrc.Instance.emr_eraser_size = (int)dbl;
		}

		private void spinEMREraserMM_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			int dbl = (int)spinner.Content;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 1;
				// Increasing also lifts anything below EMR_MIN_MM2 + 1 up to that value.
				if (dbl > RegiHelperSrc.EMR_MAX_MM200)
				{
					dbl = RegiHelperSrc.EMR_MAX_MM200;
				}
				else if (dbl < RegiHelperSrc.EMR_MIN_MM2 +1 )
				{
					dbl = RegiHelperSrc.EMR_MIN_MM2 +1;
				}
			}
			else
			{
				dbl = dbl - 1;
				// Decreasing floors at EMR_MIN_MM2 itself, so stepping down from EMR_MIN_MM2 + 1
				// gives EMR_MIN_MM2.
				if (dbl < RegiHelperSrc.EMR_MIN_MM2 +1)
				{
					dbl = RegiHelperSrc.EMR_MIN_MM2;
				}
			}
			spinner.Content = dbl;

			RegiHelperSrc.Instance.EMREraserSizeMM = (int)dbl;
			// Refreshes the 1 mm highlight to match the new value.
			checkSpinEMREraserDiameter();
		}

		private void sliderScreenNaviArea_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
		}

		private void btnScreenNaviArea_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			// Convert.ToInt32 accepts any convertible content, unlike the direct unboxing in the
			// other spinners.
			int dbl = System.Convert.ToInt32(spinner.Content);
			if (e.Direction == SpinDirection.Increase)
			{
				// SmallChange is truncated to int, so a SmallChange below 1 gives a step of 0.
				dbl = dbl + (int)sliderScreenNaviArea.SmallChange;
				if (dbl > sliderScreenNaviArea.Maximum)
				{
					dbl = (int)sliderScreenNaviArea.Maximum;
				}
			}
			else
			{
				dbl = dbl - (int)sliderScreenNaviArea.SmallChange;
				if (dbl < sliderScreenNaviArea.Minimum)
				{
					dbl = (int)sliderScreenNaviArea.Minimum;
				}
			}
			spinner.Content = dbl;

			RegiHelperSrc.Instance.AreaExpantionInitScale250 = dbl;
		}

		private void lblRecParams_MouseDown(object sender, MouseButtonEventArgs e)
		{
			long now = CNativeWIN32.GetTickCount64();
			// Two clicks within 900 ms fill in default parameters, but only when the box is empty.
			// The time is updated on every click, so each click is measured from the one before
			// it.
			if ((now < n_lblRecParams_MouseDownBefore + 900) && txtRecParams.Text == "")
			{
				txtRecParams.Text = "/cursorrec:true /autostart:true /tillmin:60 /ready:5500";
			}
			n_lblRecParams_MouseDownBefore = now;
		}

		/// <summary>
		/// Step 10 ms, range 1500..3000.
		/// </summary>
		private void spinEMRResponseMiliSec_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			int dbl = (int)spinner.Content;
			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 10;
				if (dbl > 3000)
				{
					dbl = 3000;
				}
			}
			else
			{
				dbl = dbl - 10;
				if (dbl < 1500)
				{
					dbl = 1500;
				}
			}
			spinner.Content = dbl;

			RegiHelperSrc.Instance.LongClickInterval = dbl;
		}

		

		private void cbComNameList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected. The setting is written only on a real
			// change.
			if (-1 < cbComNameList.SelectedIndex)
			{
				if (RegiHelperSrc.Instance.ComNameIndex != cbComNameList.SelectedIndex)
				{
					RegiHelperSrc.Instance.ComNameIndex = cbComNameList.SelectedIndex;
				}
			}
		}

		private void cbComBausRateList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (-1 < cbComBausRateList.SelectedIndex)
			{
				if (RegHelperCom.Instance.ComBaudRateIndex != cbComBausRateList.SelectedIndex)
				{
					RegHelperCom.Instance.ComBaudRateIndex = cbComBausRateList.SelectedIndex;
				}
			}
		}

		/// <summary>
		/// Same stepping and range as the 2018 size.
		/// </summary>
		private void btnPaltSize2018Sft_Spin(object sender, SpinEventArgs e)
		{
			var spinner = (ButtonSpinner)sender;
			double dbl = 0.0;

			dbl = (double)RegiHelperSrc.Instance.MenuSizeRatio2018Sft;

			if (e.Direction == SpinDirection.Increase)
			{
				dbl = dbl + 0.1;
				if (dbl > 1.2)
				{
					dbl = 1.2;
				}
			}
			else
			{
				dbl = dbl - 0.1;
				if (dbl < 0.3)
				{
					dbl = 0.3;
				}
			}
			RegiHelperSrc.Instance.MenuSizeRatio2018Sft = dbl;
		}
	}
}
