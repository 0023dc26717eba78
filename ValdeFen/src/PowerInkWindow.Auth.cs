using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using PenTouchCommon;
using PoSMTP;
using PSmptMailLib;

namespace ValdeFen
{
    /// <summary>
    /// The registration and mail part of the main window: the serial modes of the
    /// editions and the serial checks, the auth file, mail sending, the other-note service, and the
    /// helpers the settings window calls.
    /// </summary>
    public partial class PowerInkWindow
    {
        #region serial modes and serial checks

        // Each edition family has its own serial mode (its serials start with the mode's letter and
        // its licence server pages are serial_<mode>1.jsp): L, K, J, I, G; every other edition F.

        public static bool ckeckSerialMode_L(RegHelperCom.enumProductMode mode)
        {
            switch (mode)
            {
                case RegHelperCom.enumProductMode.Pen2018:
                case RegHelperCom.enumProductMode.A01:
                case RegHelperCom.enumProductMode.A02:
                case RegHelperCom.enumProductMode.A03:
                case RegHelperCom.enumProductMode.PowerClassA01:
                case RegHelperCom.enumProductMode.PowerClassA02:
                case RegHelperCom.enumProductMode.PowerClassA03:
                case RegHelperCom.enumProductMode.PowerClassEDU:
                case RegHelperCom.enumProductMode.PowerClassACE:
                case RegHelperCom.enumProductMode.PowerClassFlex:
                case RegHelperCom.enumProductMode.PowerClassXMedia:
                case RegHelperCom.enumProductMode.PROD_ZENITH_A01:
                case RegHelperCom.enumProductMode.PROD_ZENITH_A02:
                case RegHelperCom.enumProductMode.PROD_ZENITH_A03:
                case RegHelperCom.enumProductMode.PROD_ZENITH_A04:
                    return true;
            }
            return false;
        }

        public static bool ckeckSerialMode_K(RegHelperCom.enumProductMode mode)
        {
            return mode == RegHelperCom.enumProductMode.Pen2017
                || mode == RegHelperCom.enumProductMode.PowerClass2017
                || mode == RegHelperCom.enumProductMode.ProspaceLite2017;
        }

        public static bool ckeckSerialMode_J(RegHelperCom.enumProductMode mode)
        {
            return mode == RegHelperCom.enumProductMode.Powerclass
                || mode == RegHelperCom.enumProductMode.PowerClassLite
                || mode == RegHelperCom.enumProductMode.PowerConference
                || mode == RegHelperCom.enumProductMode.PowerSign
                || mode == RegHelperCom.enumProductMode.Penboard;
        }

        public static bool ckeckSerialMode_I(RegHelperCom.enumProductMode mode)
        {
            return mode == RegHelperCom.enumProductMode.Pen2016
                || mode == RegHelperCom.enumProductMode.PowerPen2016
                || mode == RegHelperCom.enumProductMode.PowerClass2016;
        }

        /// <summary>Serial mode G: the Lite editions.</summary>
        public static bool ckeckSerialMode(RegHelperCom.enumProductMode mode)
        {
            return mode == RegHelperCom.enumProductMode.Lite
                || mode == RegHelperCom.enumProductMode.ProspaceLite;
        }

        public static bool confirmSerialL(string serial) { return CGUIDMake.IsSerialForm(serial, 'L'); }
        public static bool confirmSerialK(string serial) { return CGUIDMake.IsSerialForm(serial, 'K'); }
        public static bool confirmSerialJ(string serial) { return CGUIDMake.IsSerialForm(serial, 'J'); }
        public static bool confirmSerialI(string serial) { return CGUIDMake.IsSerialForm(serial, 'I'); }
        public static bool confirmSerialG(string serial) { return CGUIDMake.IsSerialForm(serial, 'G'); }
        public static bool confirmSerialF(string serial) { return CGUIDMake.IsSerialForm(serial, 'F'); }

        /// <summary>When true a refused registration does not show the machine code for the by-hand code.</summary>
        public static bool doNotShowMGUID = false;

        #endregion

        #region auth file

        /// <summary>The lines of the auth file: [0] the registered serial, [1] its code.</summary>
        public static string[] strFileLine = new string[2];

        /// <summary>The auth file (wndConfig.AUTHO_DATA_FILE in the program's folder).</summary>
        public string AuthPathFile2
        {
            get { return RegiHelperSrc.Instance.AppRootPath + wndConfig.AUTHO_DATA_FILE; }
        }

        /// <summary>
        /// Reads the auth file at the start. The program counts as registered (Data.bAuth) only when
        /// the saved code is the auth code of the saved serial on this machine (wndConfig.CompareCode).
        /// </summary>
        public void LoadAuthInfo()
        {
            if (!File.Exists(AuthPathFile2))
                return;
            string[] lines = File.ReadAllLines(AuthPathFile2);
            for (int i = 0; i < strFileLine.Length && i < lines.Length; i++)
                strFileLine[i] = lines[i].Trim();
            string code = CGUIDMake.Instance.MakeMachineode();
            if (code.Length == 0 || strFileLine[0] == null || strFileLine[1] == null)
                return;
            if (CGUIDMake.Instance.MakeAuthCode(strFileLine[0], code) == strFileLine[1])
            {
                Cmd.CmdSer = strFileLine[0];
                Data.authCode = strFileLine[1];
                Data.bAuth = true;
            }
        }

        #endregion

        #region mail

        /// <summary>The last page file exported for a mail or an upload.</summary>
        public static string strMailCacheFileName = "";

        /// <summary>The SMTP server of the sender's domain from the settings' list; null when none.</summary>
        public static structSMTPHost? getSMTPInfoByFromEmailAddress(string from)
        {
            return RegiHelperSrc.Instance.getSMTPHostInfo(from);
        }

        /// <summary>
        /// Sends the mail through the SMTP server of the sender's domain, logging in with the
        /// sender's address and password. isAsync: in the background (the window stays usable);
        /// showResultMsg: tells the user the result.
        /// </summary>
        public static bool SendSMTPmail(string subject, string body, string[] to, string from, string password,
            string[] files, bool isAsync, bool isBodyHtml, bool showResultMsg)
        {
            structSMTPHost? host = getSMTPInfoByFromEmailAddress(from);
            if (host == null)
                return false;

            Action<Exception> report = error =>
            {
                if (!showResultMsg)
                    return;
                if (error == null)
                    MessageBox.Show((string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.MailSent"), RegiHelperSrc.Instance.OemProductTitle,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    MessageBox.Show((string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.MailNotSent") + "\n" + error.Message
                        + (error.InnerException != null ? "\n" + error.InnerException.Message : ""),
                        RegiHelperSrc.Instance.OemProductTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            };

            SmtpMail mail = new SmtpMail(host.Value, from, password);
            try
            {
                if (isAsync)
                {
                    mail.SendAsync(subject, body, to, files, isBodyHtml, report);
                    return true;
                }
                mail.Send(subject, body, to, files, isBodyHtml);
                report(null);
                return true;
            }
            catch (Exception ex)
            {
                report(ex);
                return false;
            }
        }

        #endregion

        #region other-note service

        /// <summary>The other-note (Solid) service; its log-in and upload answer JSON.</summary>
        const string OTHERNOTE_SITE = "http://portal.example";

        /// <summary>Logs in to the other-note service; the JSON reply, or "" when there is no answer.</summary>
        public string requestOtherNoteSubmit1(string id, string pw)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection values = new NameValueCollection();
                    values.Add("user_id", id);
                    values.Add("user_pw", pw);
                    byte[] reply = client.UploadValues(OTHERNOTE_SITE + "/api/login", "POST", values);
                    return Encoding.UTF8.GetString(reply);
                }
            }
            catch (WebException)
            {
                return "";
            }
        }

        /// <summary>
        /// Uploads one file with a post body to a lesson (wrId) of the logged-in user; the JSON
        /// reply, or "" when there is no answer.
        /// </summary>
        public string requestOtherNoteSubmit2(string userId, string token, string wrId, string body, string file)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.QueryString.Add("user_id", userId);
                    client.QueryString.Add("user_token", token);
                    client.QueryString.Add("wr_id", wrId);
                    client.QueryString.Add("wr_content", body);
                    byte[] reply = client.UploadFile(OTHERNOTE_SITE + "/api/upload", "POST", file);
                    return Encoding.UTF8.GetString(reply);
                }
            }
            catch (WebException)
            {
                return "";
            }
        }

        #endregion

        #region helpers of the settings window

        /// <summary>
        /// The UClass agent (PowerClass2017) reads the program's language from the shared settings;
        /// after the settings window closed its window is told that the settings changed
        /// (WM_SETTINGCHANGE), so it takes the language chosen there.
        /// </summary>
        public static void UClassLangSetAuto()
        {
            const int WM_SETTINGCHANGE = 0x001A;
            int hwnd = RegiHelperSrc.Instance.UClassHWND;
            if (hwnd != 0)
            {
                CExpendAppLink.PostMessage(hwnd, WM_SETTINGCHANGE, 0, 0);
            }
        }

        /// <summary>Shows the touch keyboard (a pen tap in a text box on Windows 8), else the on-screen keyboard.</summary>
        public void CtrlAltG()
        {
            string tabTip = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                @"microsoft shared\ink\TabTip.exe");
            try
            {
                Process.Start(File.Exists(tabTip) ? tabTip : "osk.exe");
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
