/*
 * Registers this window's copy of the software against a serial number and handles the window's
 * buttons, help and closing. btnGetCode_Click normalises the typed serial and checks it with the
 * PowerInkWindow validator chosen by RegiHelperSrc.ProductMode. If the serial fails and a local
 * auth server window is found, it tries that server. Otherwise it asks CAuthServer, then compares
 * the reply with CGUIDMake.MakeAuthCode or the tso_auth hash list. btnSetCode_Click accepts a code
 * typed by hand instead. Success on either path saves the pair with Save_AuthInfo and sets
 * Data.bAuth, Cmd.CmdSer, PowerInkWindow.strFileLine[0] and Data.authCode, and the close and help
 * handlers read Data.bAuth to decide between saving settings and shutting the application down.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PowerInkLib;
using System.IO;
using System.Diagnostics;
using PenTouchCommon;
using System.Security.Cryptography;
using Microsoft.Win32;

// 회원등록창

namespace ValdeFen
{
    /// <summary>
    /// 등록/도움말 창.
    /// </summary>
    public partial class wndConfig : Window
    {
        /// <summary>
        /// Runs the whole registration attempt and reports its result only through UI changes,
        /// message boxes and the shared Data/Cmd fields. Every failure leaves by an early return
        /// with Data.bAuth untouched. btnOK_Click also calls it, passing its own sender and event
        /// arguments.
        /// </summary>
        internal void btnGetCode_Click(object sender, RoutedEventArgs e)
        {
            string code;
            bool chkSerial;
            // Slot 0 receives an auth code, taken from the local server reply or filled by
            // ConnectAuthSvr. Slot 1 holds a message. Step c treats a null slot 0 as a missing
            // network adapter and shows slot 1.
            string [] strArrayResult = new string[2];
            bool authServerReady = false;
            IntPtr authServerWndHwnd = IntPtr.Zero;

            // The machine code feeds the server request and MakeAuthCode. An empty result stops
            // the handler before the serial box is touched.
            code = CGUIDMake.Instance.MakeMachineode();

            if(0 >= code.Length)
            {
                MessageBox.Show("MachineGUID generation failed. Please ask to software engineer."
                    , Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return; // direct exit while.
            }

            // Swaps capital letter O for digit zero and lowercase l for digit one before checking,
            // so a typed "ABO1l" becomes "AB011".
            txtAuthSerial.Text = txtAuthSerial.Text.Replace('O', '0').Replace('l', '1');
            string strSer = txtAuthSerial.Text;

            // a. authen new serial.
            if(-1 < strSer.IndexOf('*') && null != originSerial)
            {
                // A serial containing '*' is taken as a masked display, so the stored originSerial
                // is checked in its place when one is set.
                strSer = originSerial;
            }

            strSer = strSer.Trim().ToUpper();
            // Written back so the box shows exactly the trimmed, upper-case value that is
            // validated and sent.
            txtAuthSerial.Text = strSer;

            chkSerial = false;
            // The first ckeckSerialMode predicate that accepts the current product mode picks the
            // validator. confirmSerialF is used when none of them does.
            if (PowerInkWindow.ckeckSerialMode_L(RegiHelperSrc.ProductMode))
            {
                chkSerial = PowerInkWindow.confirmSerialL(strSer);
            }
            else if (PowerInkWindow.ckeckSerialMode_K(RegiHelperSrc.ProductMode))
            {
                chkSerial = PowerInkWindow.confirmSerialK(strSer);
            }
            else if (PowerInkWindow.ckeckSerialMode_J(RegiHelperSrc.ProductMode))
            {
                chkSerial = PowerInkWindow.confirmSerialJ(strSer);
            }
            else if (PowerInkWindow.ckeckSerialMode_I(RegiHelperSrc.ProductMode))
            {
                chkSerial = PowerInkWindow.confirmSerialI(strSer);
            }
            else if (PowerInkWindow.ckeckSerialMode(RegiHelperSrc.ProductMode))
            {
                chkSerial = PowerInkWindow.confirmSerialG(strSer);
            }
            else
            {
                chkSerial = PowerInkWindow.confirmSerialF(strSer);
            }

            // The local auth server is tried only when the serial failed local validation and a
            // matching message window exists. Its handle comes back through authServerWndHwnd.
            if (false == chkSerial && IsLocalSerialAuthServerReady(ref authServerWndHwnd))
            {
                // An 11-character random value is stored together with the machine code under
                // ComTypeName(). The same value is the key passed to GetAuthSvrValue when the
                // reply is read, so it must not change between the two calls.
                AuthSvrRandomVal = CNativeWIN32.RandomString(11);

                // https://msdn.microsoft.com/ko-kr/library/system.threading.cancellationtokensource(v=vs.110).aspx
                RegiHelperSrc.Instance.SetCodeAndRandomVal(AppComType.ComTypeName(), AuthSvrRandomVal, code);

                // Any exception in this block is swallowed. chkSerial keeps its last value, so a
                // failed exchange ends at the invalid-serial message below.
                try
                {
                    bool isTimeout = false;

                    // d.1. dlg_show
                    System.Threading.CancellationTokenSource _source = new CancellationTokenSource();

                    // Sends the wake-up message to the auth server window on a task and waits at
                    // most 30 seconds. On timeout it cancels the token and sets isTimeout. It runs
                    // only when Dispatcher.Invoke calls it further down.
                    Action actShowMsgBox = () =>
                    {
                        // The previous token source is cancelled and disposed before a fresh one
                        // is made, so the task below starts with a token that has not been
                        // cancelled.
                        _source.Cancel();
                        _source.Dispose();
                        _source = new CancellationTokenSource();

                        CancellationToken _toke = _source.Token;

                        Action actSendWakeupMessage = () =>
                        {
                            // SendMessage does not return until the target window has handled the
                            // message, which is why it runs on a separate task with a timed wait.
                            CNativeWIN32.SendMessage(authServerWndHwnd, CNativeWIN32.WM_Message.WM_WAKEUP_AUTHSVR, 0, IntPtr.Zero);
                        };

                        System.Threading.Tasks.Task taskWakeup = System.Threading.Tasks.Task.Factory.StartNew(actSendWakeupMessage, _source.Token);
                        if (taskWakeup.Wait(TimeSpan.FromSeconds(30)) == false)
                        {
                            _source.Cancel();
                            isTimeout = true;
                        }
                    };

                    if (isTimeout == false)
                    {
                        // d.2. show msgbox.
                        MessageBox.Show(this, "Is USB Ready?", Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(this, "Timeout Error.", Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);

                        // When the process is not elevated, relaunches PowerclassPen.exe from
                        // AppRootPath through the shell with /runas:true and shuts this instance
                        // down. The return keeps the rest of the handler from running during
                        // shutdown.
                        if (!App.IsAdminRunAs)
                        {
                            ProcessStartInfo process_info = new ProcessStartInfo()
                            {
                                UseShellExecute = true,
                                FileName = "PowerclassPen.exe",
                                WorkingDirectory = RegiHelperSrc.Instance.AppRootPath,
                                Arguments = "/runas:true"
                            };

                            Process.Start(process_info);

                            Application.Current.Shutdown();

                            return; // direct exit while.
                        }
                    }

                    // Runs the wake-up action on this window's dispatcher. The call blocks the
                    // handler until the wait ends, for up to 30 seconds.
                    Dispatcher.Invoke(actShowMsgBox);
                   
                    // d.3. response_parse
                    string strResponse = "";
                    // Reads the server's reply stored under the same type name and random value.
                    // An empty string means no reply, leaving chkSerial false.
                    strResponse = RegiHelperSrc.Instance.GetAuthSvrValue(AppComType.ComTypeName(), AuthSvrRandomVal); //ok

                    if (0 < strResponse.Length)
                    {
                        // The reply's first line is the serial and its second line is the auth
                        // code, so "ABC\nXYZ" gives strSer "ABC" and slot 0 "XYZ". A reply without
                        // a newline makes temp[1] throw, which the catch below absorbs.
                        string[] temp = strResponse.Split(new char[] { '\n' });
                        strSer = temp[0];
                        strArrayResult[0] = temp[1];

                        // d.4. confirm_serial_number
                        if (PowerInkWindow.ckeckSerialMode_K(RegiHelperSrc.ProductMode))
                        {
                            // Repeats the validator choice on the serial the local server
                            // returned. This chain starts at the K-mode check.
                            chkSerial = PowerInkWindow.confirmSerialK(strSer);
                        }
                        else if (PowerInkWindow.ckeckSerialMode_J(RegiHelperSrc.ProductMode))
                        {
                            chkSerial = PowerInkWindow.confirmSerialJ(strSer);
                        }
                        else if (PowerInkWindow.ckeckSerialMode_I(RegiHelperSrc.ProductMode))
                        {
                            chkSerial = PowerInkWindow.confirmSerialI(strSer);
                        }
                        else if (PowerInkWindow.ckeckSerialMode(RegiHelperSrc.ProductMode))
                        {
                            chkSerial = PowerInkWindow.confirmSerialG(strSer);
                        }
                        else
                        {
                            chkSerial = PowerInkWindow.confirmSerialF(strSer);
                        }

                        // Marks the server reply as already obtained, so step c skips CAuthServer
                        // and goes straight to comparing slot 0.
                        isSkipOnlineAuth = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (!chkSerial)
            {
                string str1 = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.serialnumbernotvalid");
                string str2 = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.Serialnumberconfirmplease");

                // try again.
                txtAuthSerial.IsEnabled = true;
                // Re-enables the serial box with a white background so the user can correct the
                // serial and try again.
                txtAuthSerial.Background = Brushes.White;

                MessageBox.Show(this, str1 + "\n" + str2, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);

                return; // direct exit while.
            }

            // c. send authinfo to server
            if (0 < strSer.Length)
            {
                // Online authentication runs only when the local auth server did not supply a
                // reply.
                if (false == isSkipOnlineAuth)
                {
                    CAuthServer oAuth = new CAuthServer();
                    string msgGuide200 = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("MsgGuide200");
                    // The localized guide text replaces the static CAuthServer.MsgGuide200 only
                    // when it is non-null and non-empty. Otherwise the existing value stays.
                    if (null != msgGuide200 && "" != msgGuide200)
                    {
                        CAuthServer.MsgGuide200 = msgGuide200;
                    }

                    // ConnectAuthSvr fills strArrayResult and this status. When it fails and
                    // doNotShowMGUID is false, the manual-entry controls are shown with the
                    // machine code so a code can be entered through btnSetCode_Click. When
                    // doNotShowMGUID is true, a failure continues into the checks below with
                    // whatever the array holds.
                    int nRetHttpStatus = 0;

                    // c.1. Exit Function on Error or serial mis-match at server side
                    if (oAuth.ConnectAuthSvr(code, strSer, strArrayResult, ref nRetHttpStatus) == false
                        && PowerInkWindow.doNotShowMGUID == false)
                    {
                        ShowControls(true);
                        txtMachineGuid.Text = code;

                        // A 200 status hides labelInfo, which ShowControls(true) has just made
                        // visible.
                        if (nRetHttpStatus == 200)
                        {
                            labelInfo.Visibility = Visibility.Collapsed;
                        }

                        btnWebBrowser_Click(null, null);

                        return; // direct exit while.
                    }
                }

                if (null == strArrayResult[0]) // c.2. need networkadapter
                {
                    if (string.IsNullOrEmpty(strArrayResult[1]))
                    {
                        string resStr = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.NewrokAdapterNeeded");
                        // With no message in slot 1, the localized network-adapter text is shown
                        // instead.
                        strArrayResult[1] = resStr;
                    }

                    MessageBox.Show(strArrayResult[1], Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);

                    return; // direct exit while.
                }
                else // c.3. SerialAuth: compare local calc and server-reply-code
                {
                    string authCode = CGUIDMake.Instance.MakeAuthCode(strSer, code);
                    // True when the locally computed code and the code in slot 0 differ, because
                    // string.Compare returns zero only for equal strings.
                    bool bCompareResult = 0 != string.Compare(authCode, strArrayResult[0]);

                    // A mismatch is not final. The reply is also checked by tso_auth with the
                    // lower-case serial, and only if that fails too is the attempt rejected.
                    if (false != bCompareResult)
                    {
                        // tso_project.
                        if (tso_auth(strArrayResult[0], strSer.ToLower()) == false)
                        {
                            string produceAuthCodeFail;
                            // A reply containing "[1501]" gets the serial-already-used message
                            // from proc1501error. Any other mismatch gets the generic wrong-code
                            // text.
                            if (-1 < strArrayResult[0].IndexOf("[1501]"))
                            {
                                // serial resue not accept pass
                                produceAuthCodeFail = proc1501error(strArrayResult);
                            }
                            else
                            {
                                produceAuthCodeFail = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.WrongAuthCodeNeed");
                            }

                            MessageBox.Show(produceAuthCodeFail, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            // Shows the manual-entry controls and fills in the machine code so the
                            // user can finish registration by hand.
                            ShowControls(true);

                            txtMachineGuid.Text = code;

                            return; // direct exit while.
                        }
                    }

                    // c.4. Do Authentication
                    string sAuthResult = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.AuthCompleted");

                    // The completion text is always written to txtAuthResult. The message box is
                    // skipped when Cmd.CmdSerAutoClick is set.
                    txtAuthResult.Text = sAuthResult;
                    if (false == Cmd.CmdSerAutoClick)
                    {
                        MessageBox.Show(this, sAuthResult, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                    txtAuthResult.Visibility = System.Windows.Visibility.Visible;
                    btnGetCode.Visibility = System.Windows.Visibility.Collapsed;

                    ShowControls(false);

                    // A reply containing '[' but no ']' is saved as received, so "[abc" is stored
                    // as "[abc". Any other reply stores the locally computed authCode.
                    if ((-1 < strArrayResult[0].IndexOf("[")) && (-1 == strArrayResult[0].IndexOf("]")))
                    {
                        Save_AuthInfo(strSer, strArrayResult[0]); // no encrypt mode.
                    }
                    else
                    {
                        Save_AuthInfo(strSer, authCode);
                    }

                    Cmd.CmdSer = strSer;
                    Data.bAuth = true;

                    PowerInkWindow.strFileLine[0] = strSer;
                    // Data.authCode is also the key Window_Closing uses to encrypt the saved mail
                    // password.
                    Data.authCode = authCode;
                }
            }
        }
        /// <summary>
        /// Appends the text after the first '|' of slot 0 in parentheses. For "[1501]|X|Y", temp is
        /// ["[1501]", "X", "Y"], so the message ends with "\n(X)" and later segments are dropped.
        /// Without a '|', the localized text is returned alone.
        /// </summary>
        public static string proc1501error(string[] strBucket)
        {
            string produceAuthCodeFail = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.SerialUsed");
            string[] temp = strBucket[0].Split(new char[] { '|' });

            if(1 < temp.Length)
            {
                produceAuthCodeFail = produceAuthCodeFail + "\n(" + temp[1] + ")";
            }

            return produceAuthCodeFail;
        }

        /// <summary>
        /// Returns true when any non-blank '['-separated segment of bucket equals the MD5 of
        /// lower-case serial, lower-case computer name, Utils.getYYYYMMDD() and a fixed suffix.
        /// Because the date is part of the hash, a match holds only for the date value in force
        /// when it is computed.
        /// </summary>
        public static bool tso_auth(string bucket, string ser_small_case)
        {
            bool ret = false;

            // ex) "[     "      
            // ex) "[hfi597zI5BYM  $1485747998."
            // ex) "          [band1110.-17834bandq29f14e54a6e1.         [band9c1c.-17834[VegetableG68A4FFK3NG5CG2DFFC3847DF.    [H.   [PP373.                    "

            // 1. try new tso_project
            string pcname;
            string[] tsobck;
            // Lower-cased so the hash input does not depend on how the computer name is cased.
            pcname = CNativeWIN32.GetComputerName();
            pcname = pcname.ToLower();

            // step B. pc-model specific code
            tsobck = bucket.Split(new char[] { '[' });

            // step B. date add
            string ymd = Utils.getYYYYMMDD();
            string cmp = ser_small_case + pcname + ymd + "L4165";
            string hash = Utils.GetMD5(cmp);

            // This exact line-break sequence shows the restart notice with TSO_con_domain and
            // returns false without checking any segment.
            if (bucket == "\r\n\r\n\r")
            {
                MessageBox.Show("auth server restart needed!\n[" + RegiHelperSrc.Instance.TSO_con_domain + " $> systemctl restart tomcat]", Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // Segments are scanned from last to first. For "x[h1[h2" that is "h2", "h1", "x".
                // Trim only skips blank segments, while the equality test uses each segment
                // untrimmed and case-sensitively.
                for (int i = tsobck.Length - 1; 0 <= i; i--)
                {
                    // step B. compare
                    if ((0 < tsobck[i].Trim().Length) && (hash == tsobck[i]))
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Looks for a window matching the given string through FindWindowLike. On success it
        /// returns true and writes the handle to MsgWndHwnd. When no window is found, the ref
        /// argument is left as it was.
        /// </summary>
        private bool IsLocalSerialAuthServerReady(ref IntPtr MsgWndHwnd)
        {
            bool ret = false;
            IntPtr res = IntPtr.Zero;

            // serial auth server search
            res = CNativeWIN32.FindWindowLike(null, IntPtr.Zero, "PowerAuthSvr3MsgWnd", null);

            if (res != IntPtr.Zero)
            {
                ret = true;
                MsgWndHwnd = res;
            }

            return ret;
        }

        /// <summary>
        /// Manual registration. The code typed in txtAuthCode must equal MakeAuthCode of the serial
        /// box and the machine-code box, which the failure paths of btnGetCode_Click fill in.
        /// </summary>
        private void btnSetCode_Click(object sender, RoutedEventArgs e)
        {
            string code;
            code = txtAuthCode.Text;
            code = code.Trim().ToUpper();

            txtAuthCode.Text = code;

            // An empty code shows the localized prompt and changes nothing.
            if (0 >= code.Length)
            {
                string strMessage = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.AuthCode");
                MessageBox.Show(strMessage, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string sSerial = txtAuthSerial.Text;
            string sMachinGuid = txtMachineGuid.Text;
            string serverAuthCode = CGUIDMake.Instance.MakeAuthCode(sSerial, sMachinGuid);

            // Any difference, including case after the upper-casing above, rejects the code. The
            // typed code is then saved, and it equals serverAuthCode at that point.
            if (0 != string.Compare(serverAuthCode, code))
            {
                string produceAuthCodeFail = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.WrongAuthCode");
                MessageBox.Show(produceAuthCodeFail, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string strResult = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.AuthCompleted");
            txtAuthResult.Text = strResult;
            MessageBox.Show(strResult, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Information);

            txtAuthResult.Visibility = System.Windows.Visibility.Visible;
            btnGetCode.Visibility = System.Windows.Visibility.Collapsed;

            ShowControls(false);

            Save_AuthInfo(sSerial, code);

            Cmd.CmdSer = sSerial;
            Data.bAuth = true;

            PowerInkWindow.strFileLine[0] = sSerial;
            Data.authCode = serverAuthCode;
        }

        public bool Glx_CheckSNPlus()
        {
            string filepath = string.Format("{0}{1}", RegiHelperSrc.Instance.AppRootPath, AUTHO_DATA_FILE);

            if (!File.Exists(filepath))
            {
                return false;
            }

            string[] astrLine = File.ReadAllLines(filepath);
            string sSerial = astrLine[0];
            string sAuthCode = astrLine[1];

            if (!CompareCode(sSerial, sAuthCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When Data.bAuth is already set, switches the window to its completed state. It returns
        /// false only when CGUIDMake reports an empty MAC address.
        /// </summary>
        private bool InitMachinGuidCheck()
        {
            if (Data.bAuth)
            {
                string strResult = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("AuthWin.AuthCompleted");
                txtAuthResult.Text = strResult;

                txtAuthResult.Visibility = System.Windows.Visibility.Visible;
                btnGetCode.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (CGUIDMake.Instance.GetMACAddress()==string.Empty)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same MAC-address test as InitMachinGuidCheck without touching any UI, so it can run
        /// without a window instance.
        /// </summary>
        public static bool InitMachinGuidCheck2()
        {
            if (CGUIDMake.Instance.GetMACAddress() == string.Empty)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as Glx_CheckSNPlus but without the existence test, so a missing file makes
        /// ReadAllLines throw instead of returning false.
        /// </summary>
        private bool GetFileSerial()
        {
            string strPath = string.Format("{0}{1}", RegiHelperSrc.Instance.AppRootPath, AUTHO_DATA_FILE);

            string[] astrLine = File.ReadAllLines(strPath);
            string sSerial = astrLine[0];
            string sAuthCode = astrLine[1];

            if (!CompareCode(sSerial, sAuthCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saving is delegated entirely to CGUIDMake.Save_AuthInfoCore. Both registration paths
        /// call this before setting Data.bAuth.
        /// </summary>
        public static void Save_AuthInfo(string strSerial, string strAuthCode)
        {
            CGUIDMake.Save_AuthInfoCore(strSerial, strAuthCode);
        }

        /// <summary>
        /// Shows or collapses, as one group, the seven controls used for manual code entry:
        /// machine-code label and box, info label, code label and box, set button and web button.
        /// </summary>
        private void ShowControls(bool bShow)
        {
            if (bShow)
            {
                txtMashinLabel.Visibility = System.Windows.Visibility.Visible;
                txtMachineGuid.Visibility = System.Windows.Visibility.Visible;
                labelInfo.Visibility = System.Windows.Visibility.Visible;

                labelCode.Visibility = System.Windows.Visibility.Visible;
                txtAuthCode.Visibility = System.Windows.Visibility.Visible;
                btnSetCode.Visibility = System.Windows.Visibility.Visible;
                btnWebBrowser.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                txtMashinLabel.Visibility = System.Windows.Visibility.Collapsed;
                txtMachineGuid.Visibility = System.Windows.Visibility.Collapsed;
                labelInfo.Visibility = System.Windows.Visibility.Collapsed;

                labelCode.Visibility = System.Windows.Visibility.Collapsed;
                txtAuthCode.Visibility = System.Windows.Visibility.Collapsed;
                btnSetCode.Visibility = System.Windows.Visibility.Collapsed;
                btnWebBrowser.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public bool CompareCode(string sSerial, string sAuthCode)
        {
            string code;

            // The machine code is recomputed on each call, so a stored pair passes only on the
            // machine whose code produced it. An empty machine code fails at once.
            code = CGUIDMake.Instance.MakeMachineode();
            if (0 == code.Length)
            {
                return false;
            }

            // The stored code must equal MakeAuthCode(serial, machine code) exactly.
            string comCode = CGUIDMake.Instance.MakeAuthCode(sSerial, code);
            if (0 != string.Compare(comCode, sAuthCode))
            {
                return false;
            }

            return true;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // When not yet registered and a serial is present, OK first runs the full registration
            // attempt.
            if ((!Data.bAuth) && (txtAuthSerial.Text != ""))
            {
                btnGetCode_Click(sender, e);
            }

            // Settings are saved only after successful registration. Otherwise closing leads
            // Window_Closed to shut the application down.
            if (Data.bAuth)
            {
                ftpIdPwdSave();
                ProgramMainArraySave();
                LanguageIndexSave();
                MonitorIndexSave();
            }

            // Exceptions from Close are swallowed, so a close refused by WPF leaves the window
            // open without an error.
            try
            {
                Close();
            }
            catch (Exception)
            {
            }
        }

        private void LanguageIndexSave()
        {
            // Stores the combo box index as it is. With nothing selected, WPF reports -1.
            int nIdx = cbLanguage.SelectedIndex;
            RegiHelperSrc.LanguageIndex = nIdx;
        }

        private void MonitorIndexSave()
        {
            int nIdx = 0;
            // The listed product modes read their start monitor from comboStartMonitor2, and every
            // other mode reads it from comboStartMonitor.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ProspaceLite)
            {
                nIdx = this.comboStartMonitor2.SelectedIndex;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2016
                || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ProspaceLite2017
                || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerConference
                || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2017)
            {
                nIdx = this.comboStartMonitor2.SelectedIndex;
            }
            else
            {
                nIdx = this.comboStartMonitor.SelectedIndex;
            }
            RegiHelperSrc.Instance.MonitorIndex = nIdx;
        }

        /// <summary>
        /// Maps the layout combo index to a side name. An index not covered by a case, such as 2 in
        /// PowerConference mode or -1 with no selection, leaves ProgramMainArray unchanged. Only
        /// the last branch offers "Top" and "Bottom".
        /// </summary>
        private void ProgramMainArraySave()
        {
            int nIdx = 0;
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ProspaceLite)
            {
                nIdx = this.comboBox_Lite.SelectedIndex;
                switch (nIdx)
                {
                    case 0:
                        RegiHelperSrc.Instance.ProgramMainArray = "Left";
                        break;
                    case 1:
                        RegiHelperSrc.Instance.ProgramMainArray = "Right";
                        break;
                    case 2:
                        RegiHelperSrc.Instance.ProgramMainArray = "Center";
                        break;
                    default:
                        break;
                }
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2016
                || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ProspaceLite2017
                || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2017)
            {
                nIdx = this.comboBox_Lite.SelectedIndex;
                switch (nIdx)
                {
                    case 0:
                        RegiHelperSrc.Instance.ProgramMainArray = "Left";
                        break;
                    case 1:
                        RegiHelperSrc.Instance.ProgramMainArray = "Right";
                        break;
                    case 2:
                        RegiHelperSrc.Instance.ProgramMainArray = "Center";
                        break;
                    default:
                        break;
                }
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerConference)
            {
                nIdx = this.comboBox_LiteA03.SelectedIndex;
                switch (nIdx)
                {
                    case 0:
                        RegiHelperSrc.Instance.ProgramMainArray = "Left";
                        break;
                    case 1:
                        RegiHelperSrc.Instance.ProgramMainArray = "Right";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Index 2 means "Top" here but "Center" in the earlier branches, so each index is
                // tied to its own combo box.
                nIdx = this.comboBox1.SelectedIndex;
                switch (nIdx)
                {
                    case 0:
                        RegiHelperSrc.Instance.ProgramMainArray = "Left";
                        break;
                    case 1:
                        RegiHelperSrc.Instance.ProgramMainArray = "Right";
                        break;
                    case 2:
                        RegiHelperSrc.Instance.ProgramMainArray = "Top";
                        break;
                    case 3:
                        RegiHelperSrc.Instance.ProgramMainArray = "Bottom";
                        break;
                    default:
                        break;
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            txtAuthSerial.Text = "";
            if ((!Data.bAuth) && (txtAuthSerial.Text != ""))
            {
                btnGetCode_Click(sender, e);
            }

            // Cancelling without registration ends the whole application, not just this window.
            if (!Data.bAuth)
            {
                Application.Current.Shutdown();
            }

            try
            {
                Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any close while unregistered, whatever the route, ends the application.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (false == Data.bAuth)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// When unregistered, nothing is persisted and the close goes ahead. Otherwise the checked
        /// mail fields, any successful login selections and the language setting are saved before
        /// the window goes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (false == Data.bAuth)
            {
                return;
            }

            this.InvalidateVisual();

            if (this.chkMailSaveFrom.IsChecked == true)
            {
                RegiHelperSrc.Instance.SavedMailFrom = this.txtMailFrom.Text;
            }

            if (this.chkMailSavePasswd.IsChecked == true)
            {
                // The password is stored only in encrypted form, with Data.authCode as the AES
                // key, so it depends on the auth code set at registration.
                RegiHelperSrc.Instance.SavedMailPasswd = UtilCrypto.EncryptStringAES(this.txtMailPasswd.Password, Data.authCode);
            }

            if (this.solidEduLoginSuccessed_forsave)
            {
                // Stores the Tag of the selected subject item. This assumes an item is selected,
                // since an index of -1 makes the Items indexer throw.
                RegiHelperSrc.Instance.SavedSolidBookCode = (
                    this.cboSolidOtherNoteSubject.Items[this.cboSolidOtherNoteSubject.SelectedIndex] as ComboBoxItem
                ).Tag.ToString();

                RegiHelperSrc.Instance.SavedSolidPostContent = this.txtSolidOtherNoteBody.Text;

                // Upload type: 0 when no radio button is checked, then 1 to 4 for JPG, all JPG,
                // PDF and movies in that order.
                int nSelected = 0;
                if (this.rdoSolidOtherNoteLecTypeJPG.IsChecked == true)
                {
                    nSelected = 1;
                }
                else if (this.rdoSolidOtherNoteLecTypeJPGall.IsChecked == true)
                {
                    nSelected = 2;
                }
                else if (this.rdoSolidOtherNoteLecTypePDF.IsChecked == true)
                {
                    nSelected = 3;
                }
                else if (this.rdoSolidOtherNoteLecTypeMovs.IsChecked == true)
                {
                    nSelected = 4;
                }
                RegiHelperSrc.Instance.SavedSolidUploadType = nSelected;
            }

            // The automatic language setting applies only in PowerClass2017 mode.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2017)
            {
                PowerInkWindow.UClassLangSetAuto();
            }
        }

        /// <summary>
        /// Builds a relative PDF path under "Help" plus Utils.SEPA from the product mode and the
        /// current culture, with an English or US file for unlisted cultures. It opens that file,
        /// then applies the same registration rule as closing before closing the window.
        /// </summary>
        public void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            string lite_sHelpFileName = "";
            string sHelpFileName = "";

            switch (RegiHelperSrc.ProductMode)
            {
                case RegHelperCom.enumProductMode.PowerClass2016:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        if (sCurrentLanguage == @"ko-KR")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2016_Manual_kr.pdf";
                        }
                        else if (sCurrentLanguage == @"zh-CN")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2016_Manual_cn.pdf";
                        }
                        else if (sCurrentLanguage == @"ja-JP")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2016_Manual_jp.pdf";
                        }
                        else
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2016_Manual_us.pdf";
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.ProspaceLite:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        string name = "PowerclassPen.exe";
                        if (name.IndexOf("FreeBoard.") > -1)
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_FreeBoardLite_Manual_kr.pdf";
                        }
                        else
                        {
                            if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Lite_Manual_kr.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Lite_Manual_us.pdf";
                            }
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.PowerClass2017:
                    {
                        string name = "PowerclassPen.exe";

                        if (name.IndexOf("PowerOfficePen") > -1)
                        {
                            string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                            if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerOffice_Manual_kr.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerOffice_Manual_us.pdf";
                            }
                        }
                        else
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Class_Manual_us.pdf";
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.ProspaceLite2017:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();
                        string name = "PowerclassPen.exe";

                        if (name.IndexOf("ProSpacePen") > -1)
                        {
                            if (sCurrentLanguage == @"ja-JP")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "ProspacePen_2017_Manual_jp.pdf";
                            }
                            else if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "ProspacePen_2017_Manual_kr.pdf";
                            }
                            else if (sCurrentLanguage == @"zh-CN")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "ProspacePen_2017_Manual_cn.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "ProspacePen_2017_Manual_us.pdf";
                            }
                        }
                        else if (name.IndexOf("PowerConference") > -1)
                        {
                            if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerConference_Manual_kr.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerConference_Manual_us.pdf";
                            }
                        }
                        else
                        {
                            if (sCurrentLanguage == @"ja-JP")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2017_Manual_jp.pdf";
                            }
                            else if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2017_Manual_kr.pdf";
                            }
                            else if (sCurrentLanguage == @"zh-CN")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2017_Manual_cn.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_2017_Manual_us.pdf";
                            }
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.PowerClassLite:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        if (sCurrentLanguage == @"ja-JP")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "Class_Manual_japan.pdf";
                        }
                        else if (sCurrentLanguage == @"ko-KR")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "Class_Manual_korea.pdf";
                        }
                        else if (sCurrentLanguage == @"zh-CN")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "Class_Manual_china.pdf";
                        }
                        else
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "Class_Manual_english.pdf";
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.PowerConference:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        if (RegiHelperSrc.Instance.OemProductTitle == "e-Writing")
                        {
                            if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "e-Writing_Manual_kr.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "e-Writing_Manual_us.pdf";
                            }
                        }
                        else
                        {
                            if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerIWB_Manual_Pen_kr.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "PowerIWB_Manual_Pen_us.pdf";
                            }
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.PowerSign:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        if (sCurrentLanguage == @"ja-JP")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Manual_jp.pdf";
                        }
                        else if (sCurrentLanguage == @"ko-KR")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Manual_kr.pdf";
                        }
                        else if (sCurrentLanguage == @"zh-CN")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Manual_cn.pdf";
                        }
                        else if (sCurrentLanguage == @"mn-MN")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_QuickManual_mn.pdf";
                        }
                        else if (sCurrentLanguage == @"en-US")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_Manual_en.pdf";
                        }
                        else
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "WritingSoftware_QuickManual_en.pdf";
                        }
                    }
                    break;
                case RegHelperCom.enumProductMode.Penboard:
                    {
                        string sCurrentLanguage = Localization.LocalizationManager.CurrentCulture.ToString();

                        string name = "PowerclassPen.exe";
                        if (name.IndexOf("D3BoardPlus") > -1)
                        {
                            if (sCurrentLanguage == @"ja-JP")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_jp.pdf";
                            }
                            else if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3BoardPlus_WritingSW_Manual_kr.pdf";
                            }
                            else if (sCurrentLanguage == @"zh-CN")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_cn.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_us.pdf";
                            }
                        }
                        else if (name.IndexOf("D3Board") > -1)
                        {
                            if (sCurrentLanguage == @"ja-JP")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_jp.pdf";
                            }
                            else if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_kr.pdf";
                            }
                            else if (sCurrentLanguage == @"zh-CN")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_cn.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "D3Board_WritingSW_Manual_us.pdf";
                            }
                        }
                        else if (name.IndexOf("C2CBoard") > -1)
                        {
                            if (sCurrentLanguage == @"ja-JP")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "C2CBoard_WritingSW_Manual_jp.pdf";
                            }
                            else if (sCurrentLanguage == @"ko-KR")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "C2CBoard_WritingSW_Manual_kr.pdf";
                            }
                            else if (sCurrentLanguage == @"zh-CN")
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "C2CBoard_WritingSW_Manual_cn.pdf";
                            }
                            else
                            {
                                sHelpFileName = @"Help" + Utils.SEPA + "C2CBoard_WritingSW_Manual_us.pdf";
                            }
                        }
                        else if (sCurrentLanguage == @"ja-JP")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "EdgePen_Manual_jp.pdf";
                        }
                        else if (sCurrentLanguage == @"ko-KR")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "EdgePen_Manual_kr.pdf";
                        }
                        else if (sCurrentLanguage == @"zh-CN")
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "EdgePen_Manual_cn.pdf";
                        }
                        else
                        {
                            sHelpFileName = @"Help" + Utils.SEPA + "EdgePen_Manual_en.pdf";
                        }
                    }
                    break;
                default:
                    // The fallback path is set only here. A culture string such as ko-KR gives
                    // Help_ko-KR.pdf, and Help.pdf is used when that file does not exist. In other
                    // modes the fallback stays empty.
                    lite_sHelpFileName = @"Help" + Utils.SEPA + "Help.pdf";
                    sHelpFileName = @"Help" + Utils.SEPA + "Help_" + Localization.LocalizationManager.CurrentCulture + ".pdf";
                    break;
            }

            // File.Exists resolves the relative path against the process's current directory.
            if (File.Exists(sHelpFileName))
            {
                // Opens the PDF with its associated program through the shell, with show command
                // 1.
                ShellExecute(0, "open", sHelpFileName, null, null, 1);
            }
            else
            {
                ShellExecute(0, "open", lite_sHelpFileName, null, null, 1);
            }


            // Opening help while unregistered ends the application. Registered users in
            // always-on-top mode get doTobeWindowMode run on the dispatcher when the board is
            // currently in window mode.
            if (false == Data.bAuth)
            {
                Application.Current.Shutdown();
            }
            else if (RegiHelperSrc.Instance.AlwaysTopMost )
            {
                if (MYBOARD_MODE.WINDOW == PowerInkWindow.Instance.CurrentWindowMode)
                {
                    Action actDoTobeWindowMode = () =>
                    {
                        PowerInkWindow.Instance.doTobeWindowMode();
                    };
                    Dispatcher.Invoke(actDoTobeWindowMode);
                }
            }

            // As in btnOK_Click, exceptions from Close are swallowed.
            try
            {
                Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Image load failures are ignored, so a missing image leaves the window working without an
        /// error.
        /// </summary>
        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }
    }
}
