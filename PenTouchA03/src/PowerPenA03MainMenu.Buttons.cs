using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;

using PenTouchCommon;

using static PenTouchCommon.RegHelperCom;
using static System.Diagnostics.Debug;


namespace PenTouchA03
{
	/// <summary>
	/// PowerPenA03MainMenu.xaml の相互作用ロジック
	/// </summary>
	public partial class PowerPenA03MainMenu : UserControl
	{
		private void chkUCM03_Click(object sender, RoutedEventArgs e)
		{
			if( !chkUCM03.IsThreeState )
			{
				setUClassMSG( (int)msg100.OPEN_UC_MSG75_FILE_ALL );
			}else
			{
				setUClassMSG( (int)msg100.OPEN_UC_MSG75_FILE_UNCHECKED );
			}
		}

		private void btnUCM04_Click(object sender, RoutedEventArgs e)
		{
			setUClassMSG( (int)msg100.OPEN_UC_MSG100D );
		}

		private void btnUCM06_Click(object sender, RoutedEventArgs e)
		{
			setUClassMSG( (int)msg100.DELETE_ALL_UC_MSG76_WITH_MSG75_OPEN_PAGE );
		}

		private void btnUCC01_Click(object sender, RoutedEventArgs e)
		{
			setUClassMSG( (int)msg100.REMOVE_UC_KEY );
		}

		private void btnUCC02_Click(object sender, RoutedEventArgs e)
		{
			setUClassMSG( (int)msg100.JOIN_UC_KEY );
		}


		private void btnUCC04_Click(object sender, RoutedEventArgs e)
		{
			setUClassMSG( (int)msg100.OPEN_UC_MSG76_FILE_WITH_MSG75_PAGE );
		}

		private void rdoUCMainMenu_Checked(object sender, RoutedEventArgs e)
		{
		}

		private void rdoUCMainMenu_Unchecked(object sender, RoutedEventArgs e)
		{
			SetUCMainLayerdState();
		}

		private void SetUCMainLayerdState()
		{
			bool bUC100ok = false;
			if( RegHelperCom.IsUClassUsed )
			{
				// 旧UCの時
				if( this.stateFlag12 )
				{
					bUC100ok = true;
				}
				if( this.stateFlag14 )
				{
					bUC100ok = true;
				}
				if( this.stateFlag17 )
				{
					bUC100ok = true;
				}
				if( this.stateFlag80 )
				{
					bUC100ok = true;
				}
				if( this.stateFlag82 )
				{
					bUC100ok = true;
				}
			}
		}

		private void btnSaveMode_Click(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			if( null != btn )
			{
				if( null != saveDocumentHandlers )
				{
					saveDocumentHandlers(btn.Tag);
				}
			}
		}

		private void rdoFuncDocument_Click(object sender, RoutedEventArgs e)
		{
			// 拡張表示領域を文書表示モードにします。

			grdDA.Visibility = Visibility.Collapsed;
			grdBB.Visibility = Visibility.Collapsed;
			grdBC.Visibility = Visibility.Collapsed;

			// This toggles the panel. IsVisible is also false while an ancestor is hidden, and
			// that case opens the panel.
			if(!grdBA.IsVisible)
			{
				myStoryboardTmp = (Storyboard)this.Resources["sbLeft10Docu"];
				myStoryboardTmp.Begin(this);
				rdoFuncDocument.IsChecked = true;
				grdBA.Visibility = Visibility.Visible;
				doAlign(0);
			}else
			{
				sbWingOff();
				rdoFuncDocument.IsChecked = false;
			}
		}

		public void setColorIndex( int idx )
		{
			if( RegHelperCom.Instance.DynamicColorMode )
			{
				// Names are set only on the first call. Later changes to the dynamic colours do
				// not rename the buttons.
				if( !colorNameOK )
				{
					// 初回時に色名称を変更する。
					rdoColor1.Content = getColorName(RegHelperCom.Instance.DynamicColor1);
					rdoColor2.Content = getColorName(RegHelperCom.Instance.DynamicColor2);
					rdoColor3.Content = getColorName(RegHelperCom.Instance.DynamicColor3);
					rdoColor4.Content = getColorName(RegHelperCom.Instance.DynamicColor4);
					rdoColor5.Content = getColorName(RegHelperCom.Instance.DynamicColor5);
					colorNameOK = true;
				}
				// Indices 1 to 5 map to the preset buttons. Any other value, including 0 or a
				// negative one, checks the custom-colour button.
				switch( idx )
				{
					case 1:
						this.rdoColor1.IsChecked = true;
						break;
					case 2:
						this.rdoColor2.IsChecked = true;
						break;
					case 3:
						this.rdoColor3.IsChecked = true;
						break;
					case 4:
						this.rdoColor4.IsChecked = true;
						break;
					case 5:
						this.rdoColor5.IsChecked = true;
						break;
					default:
						this.rdoColorSelect.IsChecked = true;
						break;
				}
			}else
			{
				switch( idx )
				{
					case 1:
						this.rdoColorRed.IsChecked = true;
						break;
					case 2:
						this.rdoColorYellow.IsChecked = true;
						break;
					case 3:
						this.rdoColorBlue.IsChecked = true;
						break;
					case 4:
						this.rdoColorWhite.IsChecked = true;
						break;
					case 5:
						this.rdoColorBlack.IsChecked = true;
						break;
					default:
						this.rdoColorSelect.IsChecked = true;
						break;
				}
			}
		}

		private void rdoRunCBoard_Click(object sender, RoutedEventArgs e)
		{
			//PowerConfAgent.exe実在チェックー。
			string confArchName_w;

			if (String.IsNullOrEmpty(confArchName))
			{
				confArchName_w = "PowerConfAgent";
			}
			else
			{
				confArchName_w = confArchName;
			}
			Process[] processes = Process.GetProcessesByName(confArchName_w);

			// A launch is tried only when no process with that name runs. In every case the
			// window-mode handlers still run at the end.
			if (null == processes || 0 >= processes.Count())
			{
				bool isSuccess = false;
				if (null != confMode)
				{
					int iMode = confMode();
					// Bit 1 is tested first, so a mode of 3 takes this branch. The registry branch
					// runs only when the mode is exactly 2.
					if((1 & iMode) == 1)
					{
						cboard_path_full = RegHelperCom.strPathCBoard;
						if (System.IO.File.Exists(cboard_path_full))
						{
							Instance = this;
							// Starting the process on a worker thread keeps Process.Start off the
							// UI thread.
							Thread thread1 = new Thread(ShellExecute);
							thread1.Start();

							isSuccess = true;
						}
					}
					else if (2 == iMode)
					{
						// コマンド欄に値がセットされています
						// この値を編集して起動することになります。
						const String REG = @"curix-powerconf\shell\open\command";
						using (RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(REG))
						{
							if (null != regkey)
							{
								object value = regkey.GetValue("");
								if (null != value)
								{
									cboard_path = value.ToString();
									// This strips the "%1" placeholder and the quotes from the
									// shell command. For example, "\"X:\dir\app.exe\" \"%1\""
									// becomes X:\dir\app.exe.
									cboard_path_full = cboard_path.Replace("%1", "").Replace("\"", "").Trim();
									if (System.IO.File.Exists(cboard_path_full))
									{
										Instance = this;

										FileInfo fi = new FileInfo(cboard_path_full);
										cboard_path = fi.DirectoryName;

										DirectoryInfo di = fi.Directory;
										di = fi.Directory;
										// If an EBoard folder two levels above the registered exe
										// holds confArchName.exe, that exe is launched from its
										// own folder instead. Otherwise the registered exe is
										// launched.
										String cboard_path_full_tmp = Path.Combine(di.Parent.Parent.FullName, "EBoard", confArchName + ".exe");
										if (File.Exists(cboard_path_full_tmp))
										{
											FileInfo fi_tmp = new FileInfo(cboard_path_full_tmp);
											cboard_path_full = cboard_path_full_tmp;
											cboard_path = fi_tmp.DirectoryName;

											Thread thread1 = new Thread(ShellExecute);
											thread1.Start();

											isSuccess = true;
										}
										else
										{
											Thread thread1 = new Thread(ShellExecute);
											thread1.Start();

											isSuccess = true;
										}
									}
								}
							}
						}
					}
				}
				
				// On failure the button is disabled and greyed, so the launch is not offered again
				// in this session.
				if (!isSuccess)
				{
					String strFinish = "";
					strFinish = MsgNotInstallPowerConfAgent;

					System.Windows.MessageBox.Show(strFinish, System.Windows.Application.Current.MainWindow.Title,
						MessageBoxButton.OK, MessageBoxImage.Exclamation);

					rdoRunCBoard.IsEnabled = false;
					rdoRunCBoard.IsChecked = false;
					rdoRunCBoard.Opacity = 0.5;
					rdoRunCBoard.Effect = RegHelperCom.Instance.dsGrayScaleEffect0;
				}
			}

			if (null != doWindowModeHandlers)
			{
				doWindowModeHandlers();
			}
		}

		private void ShellExecute()
		{
			// This checks again whether the program started in the meantime. The handlers get 1
			// and no Process when it was found by name, or 2 and the started Process when the start
			// succeeds. They are called on this worker thread, not the UI thread.
			string confArchName_w = String.IsNullOrEmpty(confArchName) ? "PowerConfAgent" : confArchName;
			if (0 < Process.GetProcessesByName(confArchName_w).Count())
			{
				searchByProcessName = true;
				if (null != Instance.rdoCBoardCheckedHandlers)
				{
					rdoCBoardCheckedHandlers(true, confArchName_w, 1, null);
				}
			}
			else
			{
				searchByProcessName = false;
				try
				{
					cboardProcess = Process.Start(new ProcessStartInfo(cboard_path_full) { UseShellExecute = true, WorkingDirectory = cboard_path });
				}
				catch (Exception)
				{
					return;
				}

				if (null != Instance.rdoCBoardCheckedHandlers)
				{
					Instance.rdoCBoardCheckedHandlers(true, confArchName_w, 2 , cboardProcess);
				}
			}
		}

		public bool CheckF6ShowMode()
		{
			// True only while the menu shows with its hide handle visible. The F6 handling
			// branches on this.
			bool b1 = false;
			// メニューが表示されている、
			// 最少の大きさ（ハンドルが出ている状態）により、
			// F6を押下されたときの処理を変更する。
			if (IsVisible && btnHideThisToLeft.IsVisible)
			{
				b1 = true;
			}
			return b1;
		}

		/// <summary>
		/// 表示メニュー位置合わせ
		/// Align(数値);は与えられたモードで位置あわせを行います。
		/// param arg 代替入力。0を渡すと自動判別します。
		/// </summary>
		public void Align(int? arg)
		{
			// 自分の外側の文脈の変更で呼ばれることがあるため、
			// フォーカスがサブメニューを開いていても、
			// 勝手に呼ばれることがあり、この処理がとても複雑です。
			// 拡張する時には十分に注意が必要でしょう。
			bool bEntered = false;
			try
			{
				// bOnAlign blocks calls that re-enter while hideF6/showF6 and the align methods
				// change the layout. The finally clears it when this call set it.
				if( !bOnAlign )
				{
					bOnAlign = true;
					bEntered = true;
					TranslateTransform tf2 = ShowAutoRange();
					double x = 0d;
					double y = 0d;

					getXY(ref x, ref y);
					// A null arg matches no case and goes straight to MoveTo.
					if( 0 == arg )
					{
						// 0 が自動
						arg = getAlignMode();
					}
					switch (arg)
					{
						case 2:
						case 4:
							// 左に隠すかを計算する。
							getFirstArrangePoint(1);
							double ofsX;
							if( this.btnHideThisToLeft.IsVisible )
							{
								// The hide threshold is the scaled wing width, negated, and only
								// when the hide handle shows. For example, width 200, ratio 1.0
								// and scale 1.5 give -300, so an X left of -300 hides the menu.
								ofsX = -1 * this_WingWidth() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.scaleFactorH;
							}else
							{
								ofsX = 0;
							}
							if(  tf2.X < ofsX )
							{
								if (this.btnHideThisToLeft.IsVisible)
								{
									hideF6();
								}
							}
							else
							{
								if (!this.btnHideThisToLeft.IsVisible)
								{
									showF6();
								}
								else if (AlignMode == 3 && this.IsVisible)
								{
									AlignMode = 4;
									showLeftAlign();
								}
							}
							// Modes 1 to 4 return here and never reach MoveTo. Only other values
							// move the menu to the computed point.
							return;

						case 1:
						case 3:
							// 右側に移動するかを計算する。
							getFirstArrangePoint(2);
							// The right edge is the screen width plus the scaled part of the wing
							// beyond the visible width. For example, 1920 + (300 - 60) * 1 * 1 =
							// 2160.
							if ((PenTouchCommon.RegHelperCom.Instance.SWidth)
								+ (this_WingWidth() - this_ActualWidth()) * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.scaleFactorH
								<= tf2.X)
							{
								// At the right edge, mode 1 hides the menu and mode 3 shows it.
								if (1 == arg)
								{
									hideF6();
								}
								else
								{
									showF6();
								}
							}
							else
							{
								if (!this.btnHideThisToLeft.IsVisible)
								{
									if (AlignMode == 4 && this.IsVisible)
									{
										AlignMode = 2;
										showLeftAlign();
									}
									else
									{
										showF6();
									}
								}
								else if ((AlignMode == 4 || AlignMode == 2) && this.IsVisible)
								{
									AlignMode = 3;
									showRightAlign();
								}
							}
							return;
					}
					getXY(ref x, ref y);
					MoveTo(x, y);
				}
			}finally
			{
				if( bEntered )
				{
					this.bOnAlign = false;
				}
			}
		}

		public void SetConfButtonCheck(bool is_chkeck)
		{
			rdoRunCBoard.IsChecked = is_chkeck;
		}


		/// <summary>
		/// 画面表示変化用の
		/// サービスメソッド
		/// 
		/// ボタン表示、非表示など簡易的な変更が一発で変更さえるように
		/// </summary>
		public void SetVisibility(string obnName, bool bVisible)
		{
			switch (obnName)
			{
				case "rdoUCMainMenu":
					if (bVisible)
					{
						this.rdoUCMainMenu.Visibility = Visibility.Visible;
					}
					else
					{
						this.rdoUCMainMenu.Visibility = Visibility.Collapsed;
					}
					break;
				case "rdoRunCBoard":
					if (bVisible)
					{
						rdoRunCBoard.Visibility = System.Windows.Visibility.Visible;
					}
					else
					{
						rdoRunCBoard.Visibility = System.Windows.Visibility.Collapsed;
					}
					break;
				default:
					// Only the two names above are handled. Any other name throws.
					throw new NotImplementedException("SetVisibility");
			}
		}

		public bool GetIsVisible(string objName)
		{
			bool ret = false;
			switch (objName)
			{
				case "rdoUCMainMenu":
					ret = rdoUCMainMenu.Visibility == Visibility.Visible;
					break;
				default:
					throw new NotImplementedException("SetVisibility");
			}
			return ret;
		}

		/// <summary>
		/// Max状態に強制最大化して、切り替える時に使います。
		/// </summary>
		public void showMinMaxF6()
		{
			// AlignMode 2 or 3 maximises, 4 aligns right, and any other value aligns left.
			if ((2 == AlignMode) || 3 == AlignMode)
			{
				this.showMaxF6();
			}
			else if (4 == AlignMode)
			{
				this.showRightAlign();
			}
			else
			{
				this.showLeftAlign();
			}
		}

		private void btnF6Max_Click(object sender, RoutedEventArgs e)
		{
			// 外部に送り出す、Max状態にします。
			if (null != this.f6MaxClickedCallback)
			{
				this.f6MaxClickedCallback();
			}
		}

		// image ---------------------------------------------------------

		private void imgLeft_ptmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// 反応は[MouseLeftButtonUp]です。
			mouseDownTimePT = TickMillis32();
			doTimerStart("PT", mouseDownTimePT);
		}

		/// <summary>
		/// 機能メニューの通常起動ボタンの押下を取る長押し判定タイマーを起動する
		/// </summary>
		/// <param name="fm">機能構成メニュー略</param>
		/// <param name="t">開始時刻</param>
		private void doTimerStart( string fm , int t )
		{
			if(null == timer_long_click)
			{
				timer_long_click = new DispatcherTimer();
				// TimeSpan(long) counts 100-nanosecond ticks, so this interval is 10 µs and the
				// dispatcher ticks as often as it can. The tick handler's elapsed-time check
				// decides when a hold becomes a long press.
				timer_long_click.Interval = new TimeSpan(100);
				timer_long_click.Tick += timer_long_click_Tick;
			}
			else
			{
				// Stopping the reused timer before the new tag is written makes each press start
				// its own timing.
				timer_long_click.IsEnabled = false;
			}

			// The tag holds "mode|press time". The tick and mouse-up handlers split it on '|' and
			// act only when they get exactly two parts. Writing "-1" marks the press as handled.
			timer_long_click.Tag = fm + "|" + t;
			timer_long_click.Start();
		}

		/// <summary>
		/// 機能選択メニューの通常起動ボタンの押下動作を取る
		/// </summary>
		private void timer_long_click_Tick(object sender, EventArgs e)
		{
			DispatcherTimer timer = sender as DispatcherTimer;
			string tag = timer.Tag.ToString();
			string[] tagParts = tag.Split(new char[] { '|' });
			// This branch is reached when the tag is already "-1" or the menu is hidden, so it
			// stops the timer without acting.
			if ((2 == tagParts.Count()) && this.IsVisible)
			{
				// For example, a press at 1000 and a tick at 1600 give 600. The press counts as
				// long only once this exceeds LongClickMs.
				int elapsed = Math.Abs(Convert.ToInt32(tagParts[1]) - TickMillis32());
				if (LongClickMs < elapsed)
				{
					switch (tagParts[0])
					{
						case "WI":
							// Calling the mouse-up handler with a null sender forces its
							// long-press branch, because the short-press branch needs a non-null
							// sender.
							imgLeft_windowmode_MouseLeftButtonUp(null, null);
							break;
						case "WR":
							imgLeft_writingmode_MouseLeftButtonUp(null, null);
							break;
						case "PT":
							imgLeft_ptmode_MouseLeftButtonUp(null, null);
							break;
						default:
							break;
					}
					
					// Resetting the tag makes the real mouse-up that follows this long press find
					// one part and do nothing. Without it, one press would act twice.
					timer.Tag = "-1";
					this.timer_long_click.Tag = "-1";
					timer.Stop();
					timer_long_click.Stop();
				}
			}
			else
			{
				timer.Stop();
				this.timer_long_click.Stop();
			}
		}

		private void imgLeft_ptmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// A null timer means no press has started on any mode button yet.
			if (null == this.timer_long_click)
			{
				return;
			}

			int mouseUpTime = TickMillis32();
			int elapsed = Math.Abs(mouseUpTime - mouseDownTimePT);
			string tag = this.timer_long_click.Tag.ToString();
			string[] tagParts = tag.Split(new char[] { '|' });

			if (2 == tagParts.Count())
			{
				// A short press (real mouse-up within LongClickMs) picks window mode. A long
				// press, or a call from the timer, picks write mode.
				if(null != sender && elapsed < LongClickMs)
				{
					if (null != this.doWindowModeHandlers)
					{
						this.doWindowModeHandlers();
					}
				}
				else if (null != this.doWriteModeHandlers)
				{
					this.doWriteModeHandlers();
				}
			}

			// Clearing the tag makes a later mouse-up without a fresh mouse-down fall through with
			// no action.
			this.timer_long_click.Tag = "-1";
		}

		private void imgLeft_writingmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.mouseDownTimeWR = TickMillis32();
			doTimerStart("WR", mouseDownTimeWR);
		}

		private void imgLeft_writingmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (null == this.timer_long_click)
			{
				return;
			}
			int mouseUpTime = TickMillis32();
			int elapsed = Math.Abs(mouseUpTime - mouseDownTimeWR);
			string tag = this.timer_long_click.Tag.ToString();
			string[] tagParts = tag.Split(new char[] { '|' });

			if (2 == tagParts.Count())
			{
				if (null != sender && elapsed < LongClickMs)
				{
					if (null != this.doWindowModeHandlers)
					{
						this.doWindowModeHandlers();
					}
				}
				else if (null != this.doPTModeHandlers)
				{
					doPTModeHandlers();
				}
			}

			this.timer_long_click.Tag = "-1";
		}

		private void imgLeft_windowmode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			mouseDownTimeWI = TickMillis32();
			doTimerStart("WI", mouseDownTimeWI);
		}

		private void imgLeft_windowmode_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (null == this.timer_long_click)
			{
				return;
			}
			int mouseUpTime = TickMillis32();
			int elapsed = Math.Abs(mouseUpTime - mouseDownTimeWI);
			string tag = this.timer_long_click.Tag.ToString();
			string[] tagParts = tag.Split(new char[]{ '|' });

			if (2 == tagParts.Count())
			{
				if (null != sender && elapsed < LongClickMs)
				{
					// chkScreenCapture.IsThreeState swaps the targets: short press gives window
					// mode and long press gives write mode, otherwise short gives write mode and
					// long gives PT mode.
					if (this.chkScreenCapture.IsThreeState)
					{
						if (null != this.doWindowModeHandlers)
						{
							this.doWindowModeHandlers();
						}
					}
					else
					{
						if (null != this.doWriteModeHandlers)
						{
							this.doWriteModeHandlers();
						}
					}
				}
				else
				{
					if (this.chkScreenCapture.IsThreeState)
					{
						if (null != this.doWriteModeHandlers)
						{
							this.doWriteModeHandlers();
						}
					}
					else
					{
						if (null != this.doPTModeHandlers)
						{
							this.doPTModeHandlers();
						}
					}
				}
			}

			this.timer_long_click.Tag = "-1";
		}

		private void btnCloseWingPanel1_Click(object sender, RoutedEventArgs e)
		{
			sbWingOff();
		}

		public void sbWingOff2()
		{
			this.grdD.Visibility = Visibility.Collapsed;
			return;
		}

		public void sbWingOff()
		{
			Storyboard sbC = (Storyboard)this.Resources["sbToolbarsClose"];
			sbC.Begin(this);

			rdoFuncDocument.IsChecked = false;
			grdDA.Visibility = Visibility.Collapsed;
			grdDB.Visibility = Visibility.Collapsed;
			grdDC.Visibility = Visibility.Collapsed;

			grdBA.Visibility = Visibility.Collapsed;
			grdBB.Visibility = Visibility.Collapsed;
			grdBC.Visibility = Visibility.Collapsed;

			// In PAGE or KEY mode, closing the wings reselects the pen/erase button so a tool
			// stays chosen.
			if ((MYBOARD_MODE.PAGE == PenTouchCommon.RegHelperCom.Instance.CurrentWindowMode) ||
				(MYBOARD_MODE.KEY == PenTouchCommon.RegHelperCom.Instance.CurrentWindowMode))
			{
				if (false == rdoPenEraseMenu.IsChecked)
				{
					this.rdoPenEraseMenu.IsChecked = true;
				}
			}
		}

		private void rdoPenEraseMenu_Click(object sender, RoutedEventArgs e)
		{
			this.sbWingOff();

			// In DOCUMENT mode the button switches to write mode and the pen panel is not toggled.
			if (PenTouchCommon.RegHelperCom.Instance.CurrentWindowMode == MYBOARD_MODE.DOCUMENT)
			{
				if (null != this.doWriteModeHandlers)
				{
					this.doWriteModeHandlers();
				}
				return;
			}
			if (this.grdD.IsVisible)
			{
				this.grdD.Visibility= Visibility.Collapsed;
				this.grdDA.Visibility = Visibility.Collapsed;
				this.changePenState(false);
			}
			else
			{
				this.grdD.Visibility = Visibility.Visible;
				// Leaving Ink editing unchecks the line-type button, because that panel applies
				// only to ink.
				if(PenTouchCommon.RegHelperCom.Instance.EditingMode != InkCanvasEditingMode.Ink)
				{
					this.rdoFuncLineType.IsChecked = false;
				}
			}
		}

		private void grdBA_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// This keeps the document button unchecked whenever grdBA hides, whichever path hid
			// it.
			if ( !(bool)e.NewValue )
			{
				if (true == rdoFuncDocument.IsChecked)
				{
					rdoFuncDocument.IsChecked = false;
				}
			}
		}

		/// <summary>
		/// 現在の描画色rgbから、
		/// 最も近い色名称を返します。
		/// 全色の配列データをソートして、
		/// 最上位からとってくるという作戦です
		/// </summary>
		/// <returns></returns>
		public string getColorName( System.Windows.Media.Color c)
		{
			// Each table entry becomes "distance|name|r, g, b". After the sort, the name is taken
			// from the second field of the first entry. Names must not contain '|'. The table must
			// not be empty, and logging reads the first five entries.
			int vr = c.R;
			int vg = c.G;
			int vb = c.B;
			ArrayList al = new ArrayList();
			// Any culture other than ko-KR, ja-JP and zh-CN uses the English table.
			string loc = Localization.LocalizationManager.CurrentCulture.ToString();
			if (loc == "ko-KR")
			{
				for (int i = 0; i < arrColor_ko.Count; i++)
				{
					StruColor obj1 = (StruColor)arrColor_ko[i];
					int r1 = obj1.r;
					int g1 = obj1.g;
					int b1 = obj1.b;
					double dRange = getDistance(vr, vg, vb, r1, g1, b1);
					al.Add(dRange + "|" + obj1.colorName + "|" + r1 + ", " + g1 + ", " + b1);
				}
			}
			else if (loc == "ja-JP")
			{
				for (int i = 0; i < arrColor_ja.Count; i++)
				{
					StruColor obj1 = (StruColor)arrColor_ja[i];
					int r1 = obj1.r;
					int g1 = obj1.g;
					int b1 = obj1.b;
					double dRange = getDistance(vr, vg, vb, r1, g1, b1);
					al.Add(dRange + "|" + obj1.colorName + "|" + r1 + ", " + g1 + ", " + b1);
				}
			}
			else if (loc == "zh-CN")
			{
				for (int i = 0; i < arrColor_zh.Count; i++)
				{
					StruColor obj1 = (StruColor)arrColor_zh[i];
					int r1 = obj1.r;
					int g1 = obj1.g;
					int b1 = obj1.b;
					double dRange = getDistance(vr, vg, vb, r1, g1, b1);
					al.Add(dRange + "|" + obj1.colorName + "|" + r1 + ", " + g1 + ", " + b1);
				}
			}
			else
			{
				for (int i = 0; i < arrColor_en.Count; i++)
				{
					StruColor obj1 = (StruColor)arrColor_en[i];
					int r1 = obj1.r;
					int g1 = obj1.g;
					int b1 = obj1.b;
					double dRange = getDistance(vr, vg, vb, r1, g1, b1);
					al.Add(dRange + "|" + obj1.colorName + "|" + r1 + ", " + g1 + ", " + b1);
				}
			}
			SortNumberAsendingHelper SortNumberAsending1 = new SortNumberAsendingHelper();
			if (1 < al.Count)
			{
				al.Sort(0, al.Count, SortNumberAsending1);
			}
			String[] strTmp = al[0].ToString().Split(new char[] { '|' });

			if (Cmd.CmdLog)
			{
				Console.WriteLine("---" + vr + ", " + vg + ", " + vb + "----");
				Console.WriteLine(al[0]);
				Console.WriteLine(al[1]);
				Console.WriteLine(al[2]);
				Console.WriteLine(al[3]);
				Console.WriteLine(al[4]);
				Console.WriteLine("------");
			}
			return strTmp[1];
		}

		/// <summary>
		/// 色転換デバッグ用のメソッドです。
		/// </summary>
		/// <param name="str"></param>
		private void Console_WriteLineUTF8(String str)
		{
			System.Text.Encoding euc = System.Text.Encoding.UTF8;
			byte[] bytes = euc.GetBytes(str);
			for (int i = 0; i < bytes.Length; i++)
			{
				int p = bytes[i];
				if (p < 128)
				{
					Console.Write(Convert.ToChar(p));
				}
				else
				{
					if( (p & (0xc0)) == 0xc0 )
					{
						p = (bytes[i] << 6) | 0xc0 | ((bytes[i + 1] & (0x3f)) | 0x80);
						i++;
					}
					else if ((p & (0xe0)) == 0xe0)
					{
						p = bytes[i] << 12 | 0xe0 | ((bytes[i + 1] & (0x3f)) << 6 | 0x80) | (bytes[i + 2]&0x3f | 0x80);
						i++;
						i++;
					}
					Console.Write("&#" + p + ";");
				}
			}
			Console.WriteLine();
		}


		/// <summary>
		/// This is the straight-line distance in RGB space. For example, (0,0,0) to (3,4,0) is 5.
		/// </summary>
		private static double getDistance(double r1, double g1, double b1, double r2, double g2, double b2)
		{
			double dRed = r2 - r1;
			double dGreen = g2 - g1;
			double dBlue = b2 - b1;
			double dCalc = Math.Pow(Math.Pow(dRed, 2) + Math.Pow(dGreen, 2) + Math.Pow(dBlue, 2), 0.5);
			return dCalc;
		}

		private void rdoFuncLineType_Click(object sender, RoutedEventArgs e)
		{
			if (null != this.penTypeBtnActivateHandlers)
			{
				this.penTypeBtnActivateHandlers(true);
			} if (grdDC.IsVisible)
			{
				myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
				myStoryboardTmp.Begin(this);
				grdDA.Visibility = Visibility.Visible;
				grdDB.Visibility = Visibility.Collapsed;
				grdDC.Visibility = Visibility.Collapsed;
			}
			else
			{
				myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
				myStoryboardTmp.Begin(this);
				grdDA.Visibility = Visibility.Collapsed;
				grdDB.Visibility = Visibility.Collapsed;
				grdDC.Visibility = Visibility.Visible;
			}
		}

		private void rdoFunctionOpen_Click(object sender, RoutedEventArgs e)
		{
			if (grdBC.IsVisible)
			{
				grdBC.Visibility = Visibility.Collapsed;
				rdoFunctionOpen.IsChecked = false;
			}
			else
			{
				grdBC.Visibility = Visibility.Visible;

				grdBA.Visibility = Visibility.Collapsed;
				grdBB.Visibility = Visibility.Collapsed;

				grdD.Visibility = Visibility.Collapsed;
				grdDA.Visibility = Visibility.Collapsed;
				grdDB.Visibility = Visibility.Collapsed;
				grdDC.Visibility = Visibility.Collapsed;

				this.doAlign(0);
			}
		}

		private void btnUCC00_Click(object sender, RoutedEventArgs e)
		{
			btnUCC00.IsEnabled = false;
			btnUCC01.Visibility = System.Windows.Visibility.Visible;
			btnUCC02.Visibility = System.Windows.Visibility.Visible;
			btnUCC04.Visibility = System.Windows.Visibility.Visible;
		}

		private void rdoPrintSave_Click(object sender, RoutedEventArgs e)
		{
			stpBC2BPrintsSave.Visibility = System.Windows.Visibility.Visible;
			stpBC2BPrintsOri.Visibility = System.Windows.Visibility.Collapsed;
			btnPrinters.IsEnabled = false;
		}

		private void rdoPrintOrigin_Click(object sender, RoutedEventArgs e)
		{
			stpBC2BPrintsSave.Visibility = System.Windows.Visibility.Collapsed;
			stpBC2BPrintsOri.Visibility = System.Windows.Visibility.Visible;
			btnPrinters.IsEnabled = false;
		}

		/// <summary>
		/// The printer button is enabled only for single-page printing. The all-pages buttons
		/// disable it.
		/// </summary>
		private void btnPrintPageSaveOne_Click(object sender, RoutedEventArgs e)
		{
			// プリンターの設定は
			// 設定メニュの専用ボタンから。
			btnPrinters.IsEnabled = true;
		}

		private void btnPrintPageSaveAll_Click(object sender, RoutedEventArgs e)
		{
			btnPrinters.IsEnabled = false;
		}

		private void btnPrintPageOriOne_Click(object sender, RoutedEventArgs e)
		{
			btnPrinters.IsEnabled = true;
		}

		private void btnPrintPageOriAll_Click(object sender, RoutedEventArgs e)
		{
			btnPrinters.IsEnabled = false;
		}

		private void rdoFuncBackgroundBoard_Click(object sender, RoutedEventArgs e)
		{
			bool b = this.rdoFuncBackgroundBoard.IsChecked ?? false;
			if(b && this.stpBC2T.IsVisible)
			{
				// 背景設定サブパネルを閉じます。
				this.rdoFuncBackgroundBoard.IsChecked = false;
			}
		}

		public bool isUclassCfgDisabled()
		{
			return !this.btnUCC01.IsEnabled;
		}

		public void doClick(string strCmd)
		{
			switch (strCmd)
			{
				case "rdoUCMainMenu":
					this.rdoUCMainMenu_Click(null, null);
					break;
				default:
					break;
			}
		}

		private void rdoColor1_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Clipboard.SetText can throw while another process holds the clipboard. The failure
			// is ignored and nothing is copied.
			try
			{
				ContentControl cc = sender as ContentControl;
				if (null != cc)
				{
					// 色名称をクリップボードにコピーします。
					Clipboard.SetText(cc.Content.ToString());
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
