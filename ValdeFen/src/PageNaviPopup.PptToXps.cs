/*
 * Converts a PowerPoint document into an XPS file under the data root's "Office" folder through
 * PowerPoint COM automation, and returns the new file's path, or "" when the user cancels or a
 * step fails. PptToXps shows a wait animation, on Windows 8 deals with a PowerPoint that is
 * already open, then starts the application, opens the presentation and exports it, falling back
 * to PDF on one export error code. It sets the shared fields baseTime and baseName, and may set
 * bSkipPopupForPDF, for the rest of the class. Cleanup depends on CPPTMake.objApp: with no running
 * CPPTMake session this call quits PowerPoint, otherwise it only closes its presentation.
 * Kill_Presentation2 ends a POWERPNT process that this conversion itself started.
 */
#define SVN_REVISION_CUSTOMER

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Microsoft.Office.Interop.PowerPoint;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using PDFLibNet;
using System.Linq;
using Microsoft.Win32;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Threading;
using PptToNormalXps;
using PenTouchCommon;
using Localization;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace ValdeFen {
	/// <summary>
	/// PageNaviPopup.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup {

		/**abstract
		 * For PPT
		 */
		public string PptToXps(string docPath) {
			string sTargetPath = docPath;
			// Process of the wait animation; every exit path stops it, and the finally block stops
			// it again if it is still set.
			Process myGifPlay = null;
			// Whether PowerPoint was already running (the user's own) when this conversion began.
			bool pptWasRunning = false;
			try {
				myGifPlay = PowerInkWindow.playAniGif(myGifPlay);
				// Example, with SEPA as '\\': for "C:\a\b.c.pptx" nFileExt is 8 and nPath is 4, so
				// baseName becomes "bc". A name with no dot gives a negative length, and Substring
				// throws, which the COM catch below does not handle.
				int nFileExt = docPath.LastIndexOf('.');
				int nPath = docPath.LastIndexOf(Utils.SEPA);
				DateTime myNow = DateTime.Now;
				string xpsRootPath = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder + Utils.SEPA + "Office";
				if (!Directory.Exists(xpsRootPath)) {
					Directory.CreateDirectory(xpsRootPath);
				}
				// Tick count of the current time, which makes each temporary file name distinct.
				baseTime = string.Format("{0}", myNow.Ticks);
				baseName = docPath.Substring(nPath + 1, nFileExt - nPath - 1).Replace(".","");
				// Example: "<root>\\Office\\xps_638…" with no extension; ".xps" is appended just
				// before the export.
				string xpsTempFile = string.Format(@"{0}{1}{2}_{3}", xpsRootPath, Utils.SEPA, "xps", baseTime);

				if ((CNativeWIN32.isWindows8)) {
					double nPowerPntVersion = 0;
					// The version is inferred only from whether the current user's Office 15.0 key
					// exists; when it is absent, 14 is assumed.
					RegistryKey rgkPPT15 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0", false);
					if (rgkPPT15 != null) {
						nPowerPntVersion = 15;// 2013
						rgkPPT15.Close();
					} else {
						nPowerPntVersion = 14;// 2010
					}

					//powerpoint 체크
					Process[] Proc_POWERPNT = Process.GetProcessesByName("POWERPNT");
					//팝업처리
					if (Proc_POWERPNT.Count() > 0) {
						// The animation is stopped first so the dialog below is not hidden behind
						// it.
						if (myGifPlay != null) {
							myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
						}
						try {
							// With version 14 or lower the user may agree to have PowerPoint
							// force-closed, and "No" aborts the conversion. With version 15 a
							// message is shown and the conversion aborts.
							if (nPowerPntVersion <= 14) {
								var MsgPowerPntForceQuitQuestion = LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPntForceQuitQuestionWin8");
								if (Utils.MessageBoxShowYN(MsgPowerPntForceQuitQuestion + "[Windows8]") == MessageBoxResult.Yes) {
									// The list is read again because processes may have exited
									// while the dialog was open.
									Proc_POWERPNT = Process.GetProcessesByName("POWERPNT");
									//강제종료
									try {
										for (var i = 0; i < Proc_POWERPNT.Count(); i++) {
											try {
												Proc_POWERPNT[i].Kill();
											} catch (Exception killEx) {
												System.Console.Error.WriteLine(killEx.Message);
											}
											// Waits one second after each kill, even when the kill
											// failed, before moving to the next process.
											Thread.Sleep(1000);
										}
									} catch (Exception e) {
									}
								} else {
									return "";
								}
							} else {
								var MsgPowerPntForceQuitQuestion = LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint15_windows8Error");
								Utils.MessageBoxShow((string)MsgPowerPntForceQuitQuestion + "[Windows8]");
								return "";
							}
						} catch (Exception ex) {
						}
					}
				}

				// Taken after the Windows 8 handling, so processes killed there count as not
				// running, and this call will later kill the instance it starts.
				pptWasRunning = Process.GetProcessesByName("POWERPNT").Count() > 0;
				PowerPoint.Application ppApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
				PowerPoint.Presentations ppPres = null;
				try {
					// First COM call on the new instance; any failure here quits and releases it
					// and returns "".
					ppPres = ppApp.Presentations;
				} catch (COMException ComEx) {
					if (myGifPlay != null) {
						myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
					}
					System.Console.Error.Write(ComEx.Message + "\n" + ComEx.StackTrace);
					// These two error codes get specific messages, and the second also switches
					// the main window back to IDLE mode; any other COMException is only logged.
					if (unchecked((uint)ComEx.ErrorCode) == 0x80010001) {  //2147549185 코드
						Utils.MessageBoxShow(ComEx.Message + "\nPlease Check PowerPoint Add-In Program Now Running is Prevent This Job.");
					} else if (unchecked((uint)ComEx.ErrorCode) == 0x80029C4A) {  //2147654730 코드
						Utils.MessageBoxShow("[Error 0x80029C4A]\nThe part of the Office files have been deleted. Reinstall.");
						PowerInkWindow.Instance.ToBeWindowMode = MYBOARD_MODE.IDLE;
						PowerInkWindow.Instance.cmdbGotoMode_Executed(null, null);
					}
					try {
						ppApp.Quit();
					} catch (Exception) {
					}
					Marshal.ReleaseComObject(ppApp);
					return "";
				} catch (Exception Ex) {
					if (myGifPlay != null) {
						myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
					}
					// A "Class not registered" failure retries registration and then restarts the
					// conversion through importPptToXpsHandlers; this call then quits its office instance and returns "".
					if (-1 < Ex.Message.IndexOf("8002801D")) {	// Class not registered
						// Class not registered 되어 있는 dll 들 전체 다시 등록하기.
						if (CPPTMake.repair8002801d(0) == false) {
							office2XpsErrorProcess(Ex.Message);
						} else {
							if (importPptToXpsHandlers != null) {
								importPptToXpsHandlers.Invoke(docPath);
							}
						}
					} else {
						Utils.MessageBoxShow(Ex.Message);
					}
					try {
						ppApp.Quit();
					} catch (Exception) {
					}
					Marshal.ReleaseComObject(ppApp);
					return "";
				}
				try {
					// Minimizing is best effort; a failure is only logged.
					ppApp.WindowState = PpWindowState.ppWindowMinimized;
				} catch (Exception Ex) {
					System.Console.Error.Write(Ex.Message + "\n" + Ex.StackTrace);
				}
				try {
					// this must be done, otherwise Open would fail, one reason the error happened
					//		C:\Program Files (x86)\Microsoft Office\Office12\POWERPNT.exe --> C:\Program Files (x86)\Microsoft Office\Office12\msoadfsb.exe로 링크가 연결된 경우
					//			Instance.Presentations -> Open에서 에러 발생
					//				-> 링크 파일이 수정되면서 dll등록이나 OCX수행을 하지 않아서 발생하는 문제 --> 하지만, 혹시 모르니 항상 수행하도록 수정" 
					ppApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
				} catch (Exception ex) {}
				Presentation ppTargetPres = null;
				try {
					// this must be donem otherwise Open would fail, one reason the error happened
					ppTargetPres = ppPres.Open(docPath, Microsoft.Office.Core.MsoTriState.msoFalse,
						Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
				} catch (Exception e) {
					// The message shown depends on the same registry-based version check used
					// above.
					string strErrorMsg = e.Message + "\n" + e.StackTrace;
					Console.Error.WriteLine(strErrorMsg);
					string MsgPPTOpenError = "";
					//-----------------------------------------
					double nPowerPntVersion = 0;
					RegistryKey rgkPPT15 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0", false);
					if (rgkPPT15 != null) {
						nPowerPntVersion = 15;// 2013
					} else {
						nPowerPntVersion = 14;// 2010
					}
					if (nPowerPntVersion <= 14) {
					// Office 2010
						MsgPPTOpenError = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint14OpenError");
						// For version 14, every connected COM add-in is appended to the message as
						// a numbered line starting at 1, with its description and GUID.
						COMAddIns myPpAddIns = ppApp.COMAddIns;
						int i = 1;
						foreach (COMAddIn myPpAddIn in myPpAddIns) {
							if (myPpAddIn.Connect) {	// 활성화
								string strCurrAddIn = myPpAddIn.Description + "[" + myPpAddIn.Guid.ToString() + "]";
								MsgPPTOpenError = MsgPPTOpenError + (i++) + ". " + strCurrAddIn + "\n";
							}
						}
						// 오피스 종료
						if (ppTargetPres != null) {
							ppTargetPres.Close();
							Marshal.ReleaseComObject(ppTargetPres);
						}
						ppApp.Quit();
						Marshal.ReleaseComObject(ppApp);
					} else {
						// Office 2013
						if (ppTargetPres != null) {
							ppTargetPres.Close();
							Marshal.ReleaseComObject(ppTargetPres);
						}
						ppApp.Quit();
						Marshal.ReleaseComObject(ppApp);

						MsgPPTOpenError = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint15OpenError");
					}
					Console.Error.WriteLine(MsgPPTOpenError);
					
					// The instance was already quit and released in both branches, so only the
					// message remains before returning "".
					Utils.MessageBoxShow(MsgPPTOpenError);
					return "";
				}

				// 속도 개선 20140604 : gif 종료
				if (myGifPlay != null) {
					myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
				}
				//20140915 시작.===============================================
				sTargetPath = xpsTempFile + ".xps";
				try {
					// PowerPoint is minimized again because Visible was set to true before Open.
					ppApp.WindowState = PpWindowState.ppWindowMinimized;
				} catch (Exception) {
				}
				try {
					// NOTE: Sometimes it fails in win8
					ppTargetPres.ExportAsFixedFormat(sTargetPath, PpFixedFormatType.ppFixedFormatTypeXPS, PpFixedFormatIntent.ppFixedFormatIntentScreen, Microsoft.Office.Core.MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, Microsoft.Office.Core.MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, "", false, true, true, true, false, System.Reflection.Missing.Value);
				} catch (COMException e) {
					// Only this error code switches to a PDF export at "<temp>.xps.pdf" and sets
					// bSkipPopupForPDF for later handling. Other COMExceptions, and a failing PDF
					// export, reach the outer catch.
					if (e.ErrorCode == -2147467259) {
						//PDF로 변환해서 넘겨보기(넘겨 받아서 pdf->xps로 변환하는 나쪽의 로직이 포함되어야 함)
						System.Console.Error.WriteLine(sTargetPath + e.Message + "\n" + e.StackTrace);
						sTargetPath = sTargetPath + ".pdf";
						bSkipPopupForPDF = true;

						ppTargetPres.ExportAsFixedFormat(sTargetPath, PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentScreen, Microsoft.Office.Core.MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, Microsoft.Office.Core.MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, "", false, true, true, true, false, System.Reflection.Missing.Value);
					} else {
						throw e;
					}
				}

				// With no presentation of CPPTMake running, this call owns the office instance and
				// quits it when no windows remain, then kills the first POWERPNT process unless
				// PowerPoint was running before, as the user's own.
				if (CPPTMake.objApp == null) {  //1개짜리 시작할 때의 로직.
					ppTargetPres.Close();
					Marshal.ReleaseComObject(ppTargetPres);
					// PowerPoint is quit only when no windows remain open in it.
					if (ppApp.Windows.Count == 0) {
						// 오피스 종료
						ppApp.Quit();
						Marshal.ReleaseComObject(ppApp);
						if (!pptWasRunning) Kill_Presentation2();
					}
				} else
				{
					// A CPPTMake session is using PowerPoint, so only this presentation is closed.
					// The animation popup is hidden on the UI thread, and strokes for
					// CPPTMake.nLatestPage are saved with false.
					ppTargetPres.Close();
					Action del = delegate() {
						RegiHelperSrc.Instance.pptNaviAniPopup_Visibility = Visibility.Collapsed;
						return;
					};
					// Invoke is synchronous, so the popup is hidden before the strokes are saved.
					PowerInkWindow.Instance.Dispatcher.Invoke(del, new object[0]);
					PowerInkWindow.Instance.savePPTPageStroke(CPPTMake.nLatestPage, false);	//강제 false
					Marshal.ReleaseComObject(ppTargetPres);
				}
				// Collects and finalizes the released COM wrappers so PowerPoint can exit.
				GC.Collect();
				GC.WaitForPendingFinalizers();
					//20140915 끝 ============================================
			}
			catch (COMException e) {
			
				string strErrorMsg = e.Message + "\n" + e.StackTrace + "\n" + "-------";
				Console.Error.WriteLine(strErrorMsg);
				// The main window leaves topmost before the error messages are shown.
				System.Windows.Application.Current.MainWindow.Topmost = false;
				// 두번 종료하면 예외 발생하므로 방어 코드 추가 20140707
				if (myGifPlay != null) {
					myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
				}
				// A message containing "unknown member" gets the font-related message; any other
				// text goes to office2XpsErrorProcess.
				if (strErrorMsg.IndexOf("unknown member") > -1) {
					string MsgAlertFontError = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.OpenErrorCauseFontError");
					Utils.MessageBoxShow(MsgAlertFontError + "\n" + e.Message);
				} else {
					office2XpsErrorProcess(e.Message);
				}
				
				// PowerPoint is killed only when this call started it.
				if (!pptWasRunning) Kill_Presentation2();
				
				// An empty result tells the caller that the conversion failed.
				sTargetPath = "";
			}
			finally	{
				if (myGifPlay != null) {
					myGifPlay = PowerInkWindow.gifPlay_Program_Kill(myGifPlay);
				}
			}
			return sTargetPath;
		}

		/// <summary>
		/// Kills only the first POWERPNT process the system returns, if there is one; any other
		/// PowerPoint processes keep running.
		/// </summary>
		private void Kill_Presentation2()
		{
			Process[] Proc_POWERPNT = Process.GetProcessesByName("POWERPNT");
			if (Proc_POWERPNT.Count() > 0) {
				Proc_POWERPNT[0].Kill();
			}
		}

	}
}
