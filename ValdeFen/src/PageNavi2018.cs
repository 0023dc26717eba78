/*
 * Converts a PowerPoint document to an XPS file, or to PDF when XPS export fails, by driving
 * PowerPoint through COM interop, and returns the written path or "" when the conversion is
 * abandoned. PptToXps starts an animated progress process, builds a tick-based output name under
 * the data folder, and on Windows 8 may end a running PowerPoint after asking the user. It then
 * creates a PowerPoint application, opens and exports the presentation, and either quits
 * PowerPoint or keeps it, depending on CPPTMake.objApp. Kill_Presentation2 ends a leftover
 * POWERPNT process, and PptToXps calls it only when PowerPoint was not running before the
 * conversion. The finally block stops the progress process if it is still set, whichever path
 * leaves the method.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using PowerPointApi = Microsoft.Office.Interop.PowerPoint;
using System.Windows.Resources;
using System.ComponentModel;
using System.Runtime.InteropServices;
using PowerInkLib;
using PenTouchCommon;


namespace ValdeFen
{
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        /// <summary>
        /// PPT를 XPS로 내보낸다
        /// </summary>
        /// <param name="docPath">내보낼 PPT의 경로</param>
        /// <returns>내보내진 XPS의 경로</returns>
        public string PptToXps(string docPath)
        {
            string retPath = docPath;
            // Holds the progress animation process from playAniGif; each exit path hands it to
            // gifPlay_Program_Kill and stores the returned value, so the later null checks reflect
            // whether it still needs stopping.
            System.Diagnostics.Process process = null;
            // Whether PowerPoint was already running (the user's own) when this conversion began.
            bool pptWasRunning = false;
            try
            {
                // 프로세스 플레이.
                process = PowerInkWindow.playAniGif( process );

                // 확장자 추출.
                int nExtasiPoDotPos = docPath.LastIndexOf('.');
                // Taking the separator as a backslash, "C:\a\deck.v2.pptx" gives a separator
                // position of 4 and a last-dot position of 12; docPath needs a dot after its last
                // separator, or the Substring length below goes negative and throws.
                int nExtasiPoDirPos = docPath.LastIndexOf(Utils.SEPA);

                // 날짜와 확장자 별로  Xps 파일을 생성.
                DateTime today_time = DateTime.Now;
                // Output goes to <DataRootPath>\<PageDocuFileSubFolder>\Office, and the folder is
                // created on first use.
                string targetPath = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder + Utils.SEPA + "Office";

                if (!System.IO.Directory.Exists(targetPath))
                    System.IO.Directory.CreateDirectory(targetPath);

                //파일이 같으면 다른 이름으로 생성되도록
                baseTime = string.Format("{0}", today_time.Ticks);
                // These fields are shared with the rest of the class; with the example above, the
                // base name is Substring(5, 7) = "deck.v2", which becomes "deckv2" once its dots
                // are removed.
                baseName = docPath.Substring(nExtasiPoDirPos + 1, nExtasiPoDotPos - nExtasiPoDirPos - 1).Replace(".", "");

                // Gives "<targetPath>\xps_<ticks>"; because the tick count differs for each call,
                // converting the same source twice does not overwrite the earlier output. ".xps"
                // is appended later.
                string FilePath = string.Format("{0}" + Utils.SEPA + "{1}_{2}", targetPath, "xps", baseTime);

                // 여기서 Managed 에러 또는 크래시가 발생하고 있다.
                // 이를 이용해서 PowerPoint가 설치된 버전을 체크하도록 한다.

                // w8 64비트 워드 2013 오류.
                if (CNativeWIN32.isWindows8)
                {
                    // The Office version is judged only by whether the current user's Office 15.0
                    // registry key exists: present means 15, absent means 14.
                    double nPPVersion = 0;
                    Microsoft.Win32.RegistryKey SubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0", false);
                    if (SubKey != null)
                    {
                        nPPVersion = 15; // win
                        SubKey.Close();
                    }
                    else
                    {
                        nPPVersion = 14;
                    }

                    System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName("POWERPNT");
                    // Acts only when a POWERPNT process already exists; the progress animation is
                    // stopped first, before any dialog appears.
                    if (Processes.Count() > 0)
                    {
                        if (process != null)
                        {
                            process = PowerInkWindow.gifPlay_Program_Kill( process );
                        }
                        try
                        {
                            // For version 14 the user chooses between ending PowerPoint and
                            // cancelling, where cancelling returns "" with no conversion; for
                            // version 15 an error is shown and "" is returned.
                            if (nPPVersion <= 14)
                            {
                                string PowerpntwillbeforceQuit = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPntForceQuitQuestionWin8");
                                if (Utils.MessageBoxShowYN(PowerpntwillbeforceQuit + "[Windows8]") == MessageBoxResult.Yes)
                                {
                                    // The process list is read again after the dialog, so the kill
                                    // loop covers the processes that exist when the user answers.
                                    Processes = System.Diagnostics.Process.GetProcessesByName("POWERPNT");
                                    try
                                    {
                                        for (int i = 0; i < Processes.Count(); i++)
                                        {
                                            try
                                            {
                                                Processes[i].Kill();
                                            }
                                            catch (System.Exception) { }
                                            // Each kill is followed by a one-second pause before
                                            // the next one. A failed kill is skipped silently.
                                            System.Threading.Thread.Sleep(1000);
                                        }
                                    }
                                    catch (System.Exception) { }
                                }
                                else
                                    return "";
                            }
                            else
                            {
                                // When version 15 is detected and PowerPoint is running on Windows
                                // 8, the conversion is always refused.
                                string wndErr = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint15_windows8Error");
                                Utils.MessageBoxShow(wndErr + "[Windows8]");
                                return "";
                            }

                        }
                        catch (System.Exception) { }

                    }
                }

                //64비트 오피스 워드 2013 버젼에서 아래와 같이 해결.
                pptWasRunning = System.Diagnostics.Process.GetProcessesByName("POWERPNT").Count() > 0;
                // Reading Presentations is the first call on the new application, so failures to
                // reach PowerPoint surface in the two catch blocks below.
                PowerPointApi.Application objPPT = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                Presentations objPresSet = null;
                try
                {
                    objPresSet = objPPT.Presentations;
                }
                catch (COMException exCOM)
                {
                    // 팝업을 종료한다.
                    if (process != null)
                    {
                        process = PowerInkWindow.gifPlay_Program_Kill( process );
                    }

                    // Each COM failure here is logged to stderr, then the specific HRESULT values
                    // select a user message; for any other code, only the quit and release below
                    // happen.
                    Console.Error.Write(exCOM.Message + "\n" + exCOM.StackTrace);

                    // COM 에러나면 PowerPoint Add-in이 PPT를 핸들링하기 때문에 발생하는 것이므로 
                    if ((uint)exCOM.ErrorCode == 0x80010001)
                    {
                        Utils.MessageBoxShow(exCOM.Message + "\nPlease Check PowerPoint Add-In Program Now Running is Prevent This Job.");
                    }
                    else if ((uint)exCOM.ErrorCode == 0x80029C4A)   // [엑셀] 파일을 열 때 오류가 발생했습니다. 해당 파일입니다. Office 프로그램을 다시 설치하십시오.
                    {
                        Utils.MessageBoxShow("[Error 0x80029C4A]\nThe part of the Office files have been deleted. Reinstall.");
                        // For this error code the board is also switched to NOPENTOUCH mode
                        // through the same command handler the UI uses.
                        PowerInkWindow.Instance.ToBeWindowMode = MYBOARD_MODE.NOPENTOUCH;
                        PowerInkWindow.Instance.cmdbGotoMode_Executed(null, null);
                    }

                    try
                    {
                        objPPT.Quit();
                    }
                    catch (Exception) { }
                    // Whatever the error, the application is quit, with a failing Quit ignored,
                    // and its COM object released before "" is returned.
                    if (Marshal.IsComObject(objPPT)) Marshal.ReleaseComObject(objPPT);
                    return "";
                }
                catch (Exception exCOM)
                {
                    // 팝업을 종료한다.
                    if (process != null)
                    {
                        process = PowerInkWindow.gifPlay_Program_Kill( process );
                    }

                    // Error $01: Error 80004005 Microsoft PowerPoint은(는) 완료했습니다.
                    // Error $01: Method 'Presentation' in type '_Application' from assembly 'Microsoft.Office.Interop.PowerPoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c' threw an exception. 

                    if (-1 < exCOM.Message.IndexOf("8002801D"))
                    {
                        // When repair succeeds, the importPptToXpsHandlers callback receives the document path.
                        if (!CPPTMake.repair8002801d())
                        {
                            // If repair fails, the error goes to office2XpsErrorProcess; if it
                            // succeeds, the caller's handler is invoked. This call still returns
                            // "" in both cases.
                            office2XpsErrorProcess(exCOM.Message);
                        }
                        else if (importPptToXpsHandlers != null)
                            importPptToXpsHandlers(docPath);
                    }
                    else
                    {
                        Utils.MessageBoxShow(exCOM.Message);
                    }
                    return "";
                }


                try
                {
                    // Minimizing and showing are wrapped separately, so a failure in either one
                    // does not stop the presentation from being opened.
                    objPPT.WindowState = PpWindowState.ppWindowMinimized;
                }
                catch (Exception exCOM)
                {
                    Console.Error.Write(exCOM.Message + "\n" + exCOM.StackTrace);
                }

                try
                {
                    objPPT.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                }
                catch (Exception ex)
                {

                }

                Presentation objPres = null;
                try
                {
                    // Opened with ReadOnly = msoFalse, Untitled = msoFalse and WithWindow =
                    // msoTrue.
                    objPres = objPresSet.Open(docPath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                }
                catch (Exception ex)
                {
                    string strErr = ex.Message + "\n" + ex.StackTrace;
                    Console.Error.WriteLine(strErr);

                    string str_show = "";
                    // The same registry test as the Windows 8 branch picks which localized
                    // open-error message is shown.
                    double nPPVersion = 0;

                    Microsoft.Win32.RegistryKey SubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0", false);
                    if (SubKey != null)
                    {
                        nPPVersion = 15; // win
                    }
                    else
                    {
                        nPPVersion = 14;
                    }

                    if (nPPVersion <= 14)   // win7
                    {
                        str_show = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint14OpenError");

                        // For version 14, the message is extended with each connected COM add-in,
                        // e.g. "1. Name[guid]" on its own line. Disconnected add-ins are skipped
                        // and do not advance the numbering.
                        COMAddIns ccAddin = objPPT.COMAddIns;
                        int i = 1;
                        foreach (COMAddIn ctmp in ccAddin)
                        {
                            if (ctmp.Connect)
                            {
                                string strAdd = ctmp.Description + "[" + ctmp.Guid.ToString() + "]";
                                str_show += i++ + ". " + strAdd + "\n";
                            }
                        }
                        // Open threw, so objPres is still null here; only the application is quit
                        // and released before "" is returned.
                        if (objPres != null)
                        {
                            objPres.Close();

                            Marshal.ReleaseComObject(objPres);
                        }
                        objPPT.Quit();
                        // COM개체 해제.
                        Marshal.ReleaseComObject(objPPT);
                    }
                    else
                    {
                        str_show = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.PowerPoint15OpenError");

                        if (objPres != null)
                        {
                            objPres.Close();
                            Marshal.ReleaseComObject(objPres);
                        }
                        objPPT.Quit();
                        // COM개체 해제.
                        Marshal.ReleaseComObject(objPPT);
                    }

                    Console.Error.WriteLine(str_show);
                    Utils.MessageBoxShow(str_show);
                    return "";
                }

                // 프로그레스 바를 꺼준다.
                if (process != null)
                {
                    // The animation is stopped once the document is open, before the export
                    // starts.
                    process = PowerInkWindow.gifPlay_Program_Kill( process );
                }

                // 내보낸 XPS의 경로.
                retPath = FilePath + ".xps";

                try
                {
                    objPPT.WindowState = PpWindowState.ppWindowMinimized;
                }
                catch (Exception ex)
                {
                }

                // XPS로 내보내기를 한다.
                try
                {
                    // Exports all slides for screen use, without frames or hidden slides and
                    // without document properties; it keeps IRM settings and structure tags,
                    // bitmaps missing fonts, and does not use ISO 19005-1.
                    objPres.ExportAsFixedFormat(retPath, PpFixedFormatType.ppFixedFormatTypeXPS, PpFixedFormatIntent.ppFixedFormatIntentScreen, Microsoft.Office.Core.MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, Microsoft.Office.Core.MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, string.Empty, false, true, true, true, false, Missing.Value);
                }
                catch (COMException ce)
                {
                    // 에러 처리: PPT를 열었는데 sld로 저장해놓으면 해당 파일 포맷 지원 못한다는 에러 뜸. pdf로 클릭 저장하면 PDF로 추가 출력.
                    if (ce.ErrorCode == unchecked((int)0x80004005))
                    {
                        Console.Error.WriteLine(retPath + ce.Message + "\n" + ce.StackTrace);
                        // The returned path then ends in ".xps.pdf", e.g. "xps_<ticks>.xps.pdf",
                        // so the last extension shows the format actually written.
                        retPath += ".pdf";

                        // PDF의 경우는 PowerPoint 2013에서 시간이 오래 걸리는데, 지금 Stoppoing 창 나타나는걸 원천 차단 할 수 없으니 그냥 Ppt to Xps 경우대로만 팝업을 분기해서 보이지 않도록 한다. 2015.04.08
                        bSkipPopupForPDF = true;

                        // Any COM failure of this PDF export also propagates to the outer catch,
                        // which clears the result.
                        objPres.ExportAsFixedFormat(retPath, PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentScreen, Microsoft.Office.Core.MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, Microsoft.Office.Core.MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, string.Empty, false, true, true, true, false, Missing.Value);
                    }
                    else
                        throw ce;
                }

                // PPSX화일도 pps와 마찬가지로 PPT를 XPS로 변환시키지만, 문서를 닫는 시기는 PPT나 PPTX와 다르다.
                if (CPPTMake.objApp == null)
                {
                    // 문서를 닫는다.
                    objPres.Close();
                    if (Marshal.IsComObject(objPres)) Marshal.ReleaseComObject(objPres);

                    // PowerPoint is quit only when it has no document windows left, so other
                    // presentations open in it keep it alive.
                    if (objPPT.Windows.Count == 0)
                    {
                        objPPT.Quit();
                        if (Marshal.IsComObject(objPPT)) Marshal.ReleaseComObject(objPPT);

                        // Quit can leave a POWERPNT process behind. This ends the first one found,
                        // unless PowerPoint was running before, as the user's own.
                        if (!pptWasRunning) Kill_Presentation2();
                    }
                }
                else
                {
                    // 문서만 닫는다.
                    objPres.Close();
                    // When CPPTMake.objApp is set, PowerPoint itself stays open, and only the
                    // document is closed and released.
                    Action ac = delegate()
                    {
                        // PPT 오른쪽 창을 사라지게 함.
                        RegiHelperSrc.Instance.pptNaviAniPopup_Visibility = Visibility.Collapsed;
                    };
                    // Invoke blocks until the UI thread has collapsed the popup, so the popup is
                    // hidden before the page strokes are saved.
                    PowerInkWindow.Instance.Dispatcher.Invoke(ac, null);

                    // Stroke saving uses the page index last recorded in CPPTMake.nLatestPage.
                    PowerInkWindow.Instance.savePPTPageStroke(CPPTMake.nLatestPage);
                    if (Marshal.IsComObject(objPres)) Marshal.ReleaseComObject(objPres);
                }

                // GC.Collect 안해주면 Application 인스턴스가 남아있어 파일 삭제 못함.
                GC.Collect();
                // Waiting for pending finalizers lets released COM wrappers finish after the
                // collection, before the method returns.
                GC.WaitForPendingFinalizers();
            }
            catch (COMException exCOM)
            {
                // This catch also receives COM errors rethrown from the export; the message gets a
                // dashed trailer in the log.
                string strErr = exCOM.Message + "\n" + exCOM.StackTrace + "\n-------";
                Console.Error.WriteLine(strErr);

                // The main window is taken out of topmost mode before the error dialogs are shown.
                System.Windows.Application.Current.MainWindow.Topmost = false;

                // 프로그레스 바를 꺼준다.
                if (process != null)
                {
                    process = PowerInkWindow.gifPlay_Program_Kill( process );
                }

                // An "unknown member" COM message is reported as a font-related open error; every
                // other COM error goes to office2XpsErrorProcess.
                if (strErr.IndexOf("unknown member") > -1)
                {
                    string strFontError = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.OpenErrorCauseFontError");
                    Utils.MessageBoxShow(strFontError + "\n" + exCOM.Message);
                }
                else
                {
                    office2XpsErrorProcess(exCOM.Message);
                }

                // After a COM failure, a leftover PowerPoint process is ended so the next attempt
                // starts fresh, unless it is the user's own, which holds their presentations.
                if (!pptWasRunning) Kill_Presentation2();

                retPath = ""; //내보내기 실패
            }
            finally
            {
                // 프로그레스 바를 꺼준다.
                if (process != null)
                {
                    process = PowerInkWindow.gifPlay_Program_Kill( process );
                }
            }

            // Exceptions other than COMException thrown inside the outer try are not caught here;
            // they reach the caller after the finally block runs.
            return retPath; //내보내기 성공
        }

        /// <summary>
        /// Ends only the first POWERPNT process the system lists and does nothing when none exist,
        /// so any other PowerPoint processes keep running.
        /// </summary>
        private void Kill_Presentation2()
        {
            System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName("POWERPNT");

            if (Processes.Count() > 0)
            {
                Processes[0].Kill();
            }
        }
    }
}
