using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections;
using Microsoft.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Procurios.Public;
using PenTouchCommon;
using MessageBox = System.Windows.MessageBox;


namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndConfig : Window
    {
        /// <summary>
        /// 솔루션 로그는
        /// </summary>
        /// <param name="sender">Login Button 객체</param>
        /// <param name="e">이벤트</param>
        private void btnSolidOtherNoteLogin_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so that every early return below leaves it false; it becomes true only
            // once the server's reply parses as JSON.
            solidEduLoginSuccessed_forsave = false;

            // Taken before the ID is overwritten, so the check near the end can tell whether a
            // different account was just saved.
            string prevSavedSolidID = RegiHelperSrc.Instance.SavedSolidOtherNoteID;
            // The ID and password are stored when their boxes are checked, before the empty-field
            // checks and before the login result is known.
            if (chkSolidOtherNoteSaveID.IsChecked == true)
            {
                RegiHelperSrc.Instance.SavedSolidOtherNoteID = txtSolidOtherNoteID.Text;
            }
            if (chkSolidOtherNoteSavePasswd.IsChecked == true)
            {
                // The password is only ever stored encrypted with Data.authCode.
                RegiHelperSrc.Instance.SavedSolidOtherNotePasswd =
                    UtilCrypto.EncryptStringAES(txtSolidOtherNotePasswd.Password, Data.authCode);
            }
            if (this.txtSolidOtherNoteID.Text == "")
                return;
            if (this.txtSolidOtherNotePasswd.Password == "")
                return;

            bool flag = false;
            // flag reports whether the reply parsed as JSON; an empty or non-JSON reply takes the
            // error branches at the end.
            string Response = PowerInkWindow.Instance.requestOtherNoteSubmit1(this.txtSolidOtherNoteID.Text, this.txtSolidOtherNotePasswd.Password);
            solidJson = JSON.JsonDecode(Response, ref flag);

            // Hidden before parsing, so the upload controls show only after a successful login.
            grdSolidOtherNoteGroup2.Visibility = Visibility.Hidden;
            if (flag)
            {
                solidHashJson = (Hashtable)solidJson;
                if ("SUCCESS".Equals(solidHashJson["response_flag"]))
                {
                    solidHashRes = (Hashtable)solidHashJson["res"];
                    solidUser_id = (string)solidHashRes["user_id"];
                    solidAlbums = (ArrayList)solidHashRes["user_photo"];
                    // tokenlife must be a numeric string, because each upload decrements it with
                    // Convert.ToInt32.
                    solidToken = solidHashRes["user_token"].ToString();
                    solidUser_tokenlife = (string)solidHashRes["user_tokenlife"];
                    grdSolidOtherNoteGroup2.Visibility = Visibility.Visible;
                    smartClear(cboSolidOtherNoteSubject.Items);
                    Hashtable hashLesson;
                    ComboBoxItem found = null;
                    // Both the restored lesson and the restored upload type use the saved code as
                    // it was before this login; it may be cleared further down.
                    string key = RegiHelperSrc.Instance.SavedSolidBookCode;
                    for (int i = 0; i < solidAlbums.Count; i++)
                    {
                        hashLesson = (Hashtable)solidAlbums[i];
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = hashLesson["book_name"];
                        item.Tag = hashLesson["wr_id"];
                        cboSolidOtherNoteSubject.Items.Add(item);
                        // Codes are compared by the string form of wr_id. If several lessons
                        // match, the last one wins.
                        if (key == hashLesson["wr_id"].ToString())
                            found = item;
                    }
                    if (found != null)
                    {
                        found.IsSelected = true;
                        // The saved post body comes back only when the saved lesson is still in
                        // the list.
                        txtSolidOtherNoteBody.Text = RegiHelperSrc.Instance.SavedSolidPostContent;
                    }
                    else if (0 < cboSolidOtherNoteSubject.Items.Count)
                    {
                        ComboBoxItem item = cboSolidOtherNoteSubject.Items[0] as ComboBoxItem;
                        item.IsSelected = true;
                    }

                    // Saved types 1 to 4 map to JPG, all JPGs, PDF and video. Anything else, or
                    // having no saved lesson, falls back to a single JPG.
                    if (key != "")
                    {
                        int rdotype = RegiHelperSrc.Instance.SavedSolidUploadType;
                        switch (rdotype)
                        {
                            case 1: rdoSolidOtherNoteLecTypeJPG.IsChecked = true; break;
                            case 2: rdoSolidOtherNoteLecTypeJPGall.IsChecked = true; break;
                            case 3: rdoSolidOtherNoteLecTypePDF.IsChecked = true; break;
                            case 4: rdoSolidOtherNoteLecTypeMovs.IsChecked = true; break;
                            default: rdoSolidOtherNoteLecTypeJPG.IsChecked = true; break;
                        }
                    }
                    else
                    {
                        rdoSolidOtherNoteLecTypeJPG.IsChecked = true;
                    }

                    string solidSavedSolidOtherNoteID = RegiHelperSrc.Instance.SavedSolidOtherNoteID.Trim();
                    // The saved lesson code is dropped when no ID is saved, or when both save
                    // boxes are checked and the saved ID changed. This keeps one account's lesson
                    // from being preselected for another.
                    if (solidSavedSolidOtherNoteID == "" || (chkSolidOtherNoteSaveID.IsChecked == true && chkSolidOtherNoteSavePasswd.IsChecked == true && prevSavedSolidID != RegiHelperSrc.Instance.SavedSolidOtherNoteID))
                    {
                        RegiHelperSrc.Instance.SavedSolidBookCode = "";
                    }
                }
                else
                {
                    // An empty user id makes the send handler refuse, because the ID box never
                    // matches it.
                    solidUser_id = "";
                    solidHashRes = (Hashtable)solidHashJson["res"];
                    string msg = solidHashRes["msg"].ToString();
                    MessageBox.Show(msg, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // This is reached for any reply that parses, including one where the server
                // reports a failed login.
                solidEduLoginSuccessed_forsave = true;
                // These copies are written whatever the save boxes say.
                RegiHelperSrc.Instance.SavedSolidOtherNoteID2 =
                    this.txtSolidOtherNoteID.Text;
                RegiHelperSrc.Instance.SavedSolidOtherNotePasswd2 =
                    UtilCrypto.EncryptStringAES(txtSolidOtherNotePasswd.Password, Data.authCode);
            }
            else if (Response == "")
            {
                string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteErr1");
                MessageBox.Show(warn, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                string warn1 = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteErr2");
                MessageBox.Show(warn1 + Response, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void btnSolidOtherNoteSend_Click(object sender, RoutedEventArgs e)
        {
            // Only reachable when none of the four upload types is selected.
            if (rdoSolidOtherNoteLecTypeJPG.IsChecked == false && rdoSolidOtherNoteLecTypePDF.IsChecked == false && rdoSolidOtherNoteLecTypeJPGall.IsChecked == false && rdoSolidOtherNoteLecTypeMovs.IsChecked == false)
            {
                string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning01");
                MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (cboSolidOtherNoteSubject.SelectedIndex == -1)
            {
                string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning02");
                MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            string[] str = null;
            if (rdoSolidOtherNoteLecTypeJPG.IsChecked == true)
            {
                str = new string[1];
                str[0] =
                    PowerInkWindow.Instance.pageExplorer.ExportToJpegForMail();
                // An empty path from the export means nothing was produced, so nothing is sent.
                if (str[0] == "") return;
                PowerInkWindow.strMailCacheFileName = str[0];
            }
            else if (rdoSolidOtherNoteLecTypePDF.IsChecked == true)
            {
                str = new string[1];
                str[0] =
                    PowerInkWindow.Instance.pageExplorer.ExportToPdfForMail();
                if (str[0] == "") return;
                PowerInkWindow.strMailCacheFileName = str[0];
            }
            else if (rdoSolidOtherNoteLecTypeJPGall.IsChecked == true)
            {
                // This returns one path per page, or null when nothing was exported.
                str = PowerInkWindow.Instance.pageExplorer.ExportToJPGAllForMail();
                if (str == null) return;
            }
            else
            {
                // There is only one video slot. An empty box gives an empty array, which the
                // length check below turns into a silent return.
                Dictionary<int, string> files = new Dictionary<int, string>();
                int fileN = 0;
                if (txtSolidOtherNoteMov_File1.Text != "")
                {
                    files.Add(++fileN, txtSolidOtherNoteMov_File1.Text);
                }
                
                str = files.Values.ToArray<string>();
            }
            if (str.Length == 0) return;

            // When there are several page images, their folder is taken from the first path, and
            // the folder's sibling "<folder>.zip" is what gets sent. For example, C:\x\pages
            // becomes C:\x\pages.zip.
            if (str.Length > 1)
            {// jpg이다.
                FileInfo info = new FileInfo(str[0]);
                DirectoryInfo dinfo = info.Directory;
                string target1 = dinfo.ToString() + ".zip";
                CNativeWIN32.doZip_move(dinfo.ToString(), target1);
                // Pauses for N100 + 1 passes of 10 ms each while still pumping window messages,
                // before the zip path is used.
                for (int zz = 0; zz <= N100; zz++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
                str = new string[1];
                str[0] = target1;
            }
            ComboBoxItem _item = (ComboBoxItem)cboSolidOtherNoteSubject.Items[cboSolidOtherNoteSubject.SelectedIndex];
            // Refuses the upload when the ID box no longer matches the logged-in user, either
            // because it was edited after login or because the login failed.
            if (this.txtSolidOtherNoteID.Text != solidUser_id)
            {
                string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning03");
                MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The lesson is identified by the wr_id stored in the item's Tag. Only one file is
            // sent: the single export, the zip or the video.
            string s = PowerInkWindow.Instance.requestOtherNoteSubmit2(solidUser_id, solidToken, _item.Tag.ToString(), this.txtSolidOtherNoteBody.Text, str[0]);

            bool flag = false;
            solidJson = JSON.JsonDecode(s, ref flag);

            if (flag)
            {
                solidHashJson = (Hashtable)solidJson;
                if ("SUCCESS".Equals(solidHashJson["response_flag"]))
                {
                    string txt = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteInfo01");
                    MessageBox.Show(txt, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    // A tokenlife of "1" means this was the last upload the login allows, so the
                    // group is hidden and a new login is needed. Otherwise it counts down, for
                    // example "3" becomes "2".
                    if ("1".Equals(solidUser_tokenlife))
                    {
                        this.grdSolidOtherNoteGroup2.Visibility = Visibility.Hidden;
                        return;
                    }
                    solidUser_tokenlife = (Convert.ToInt32(solidUser_tokenlife) - 1).ToString();
                }
                else
                {
                    string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning04");
                    solidHashRes = (Hashtable)solidHashJson["res"];
                    warn += solidHashRes["msg"];
                    MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // On any server-reported failure the upload controls are hidden, which forces
                    // a fresh login.
                    this.grdSolidOtherNoteGroup2.Visibility = Visibility.Hidden;
                    return;
                }
            }
            else
            {
                string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning05");
                MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.grdSolidOtherNoteGroup2.Visibility = Visibility.Hidden;
            }
        }

        private void SolidOtherNoteTabItem_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus bubbles up from every control inside the tab, so the flag makes the saved
            // settings load only on the first time.
            if (isSolidFirstLoaded)
            {
                isSolidFirstLoaded = false;
                SolidOtherNoteSavedSettingAuto();
            }
        }

        private void lblGoToSolidOtherNote_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Process.Start uses the shell by default on .NET Framework, so the address opens in
            // the default browser.
            System.Diagnostics.Process p1 = new System.Diagnostics.Process();
            p1.StartInfo = new System.Diagnostics.ProcessStartInfo("http://portal.example");
            p1.Start();
        }

        void spinPointerCursorSize_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            // Each click steps by 0.1 and is clamped to the range 0.1 to 1, so both ends land
            // exactly on 0.1 and 1.
            double spd = RegiHelperSrc.Instance.PointerCursorSize;
            if (e.Direction == SpinDirection.Increase)
            {
                spd += 0.1;
                if (spd > 1) spd = 1;
            }
            else
            {
                spd -= 0.1;
                if (spd < 0.1) spd = 0.1;
            }
            spinner.Content = spd;
            RegiHelperSrc.Instance.PointerCursorSize = spd;
        }

        void spinCursorOpacity_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            // Same stepping and clamping as the pointer size, applied to cursor opacity.
            double spd = RegiHelperSrc.Instance.CursorOpacity;
            if (e.Direction == SpinDirection.Increase)
            {
                spd += 0.1;
                if (spd > 1) spd = 1;
            }
            else
            {
                spd -= 0.1;
                if (spd < 0.1) spd = 0.1;
            }
            spinner.Content = spd;
            RegiHelperSrc.Instance.CursorOpacity = spd;
        }

        private void sliderPointerCursorSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged also fires while the XAML sets the initial value, before the window is
            // loaded; the cursor is rebuilt only after that point.
            if (IsLoaded && IsContentLoaded)
            {
                CursorHelper.InValidate();
                Mouse.OverrideCursor = CursorHelper.LatestCursor;
            }
        }

        void doReporting(int cboIdx)
        {
            // Blocks re-entry while a report is being built. The finally clears the flag on every
            // exit, including the no-data return.
            if (bOnReporting) return;
            bOnReporting = true;
            try
            {
                StringBuilder sbReport = null;
                long lngDayPrev = 0;
                string dbFile = Data.USEDTIMEDB;
                List<long> lstLongDay = new List<long>();
                List<long> lstLongDayFilter = new List<long>();

                // FileMode.Open throws when the usage file does not exist, and the outer catch
                // shows that message.
                using (FileStream fs = new FileStream(dbFile, FileMode.Open, FileAccess.Read))
                {

                    byte[] readData = new byte[8];

                    long read = 0, i = 0;

                    // The options are 1 for no dates, 2 for To only, 3 for From only, and 4 for
                    // both.
                    int nDateOption = 1;
                    if (dtFrom.SelectedDate != null || dtTo.SelectedDate != null)
                    {
                        nDateOption = (dtFrom.SelectedDate != null && dtTo.SelectedDate == null) ? 3 : 4;

                        if (dtFrom.SelectedDate == null && dtTo.SelectedDate != null)
                            nDateOption = 2;
                    }

                    // 기간 필터가 반대로 설정되었으면..
                    // From, To 교환
                    if (dtTo.SelectedDate < dtFrom.SelectedDate)
                    {
                        // A comparison against a null date is false, so the swap only happens when
                        // both dates are set.
                        DateTime t = dtTo.SelectedDate.Value;
                        dtTo.SelectedDate = dtFrom.SelectedDate;
                        dtFrom.SelectedDate = t;
                    }

                    while (true)
                    {
                        fs.Seek(i * 8, SeekOrigin.Begin);
                        read = fs.Read(readData, 0, 8);

                        // The loop reads one 8-byte Int64 per step at offset i * 8 and stops at
                        // end of file.
                        if (read == 0)
                            break;

                        // lngDay equals _ret with its last decimal digit zeroed. For example,
                        // 202403151237 gives 202403151230, so every record falls into a 10-minute
                        // slot.
                        long _ret = BitConverter.ToInt64(readData, 0);
                        long hundred_milion = _ret / 100000000;
                        long hundred_tausend = (long)Convert.ToInt64(_ret - hundred_milion * 100000000) / 1000000;
                        long hundred = (long)Convert.ToInt64(_ret - hundred_milion * 100000000 - hundred_tausend * 1000000) / 10000;
                        long ten = (long)Convert.ToInt64(_ret - hundred_milion * 100000000 - hundred_tausend * 1000000 - hundred * 10000) / 100;
                        long ones = (long)Convert.ToInt64((_ret - hundred_milion * 100000000 - hundred_tausend * 1000000 - hundred * 10000 - ten * 100) / 10) * 10;

                        long lngDay = (long)hundred_milion * 100000000 + hundred_tausend * 1000000 + hundred * 10000 + ten * 100 + ones;



                        // Zero records are skipped, and so is a record equal to the one just
                        // before it. Repeats that are not next to each other are removed after the
                        // sort.
                        if (lngDay != lngDayPrev && lngDay != 0)
                        {
                            lngDayPrev = lngDay;

                            switch (nDateOption)
                            {
                                case 1:
                                    // 필터가 없으면, 있는 모든 것을 추가한다.
                                    lstLongDay.Add(lngDay);
                                    break;
                                case 2:// TO
                                    // To date 가 lngDay 보다 나중인 container만 추가한다.
                                    if (ConditionDate(lngDay) <= dtTo.SelectedDate)
                                    {
                                        lstLongDay.Add(lngDay);
                                    }
                                    break;
                                case 3:// FROM
                                    if (dtFrom.SelectedDate <= ConditionDate(lngDay))
                                    {
                                        lstLongDay.Add(lngDay);
                                    }
                                    break;
                                case 4:
                                    DateTime dttemp = ConditionDate(lngDay);
                                    if (dtFrom.SelectedDate <= dttemp && dttemp <= dtTo.SelectedDate)
                                    {
                                        lstLongDay.Add(lngDay);
                                    }
                                    break;
                            }

                        }
                        i += 1;
                    }

                    fs.Close();
                }

                // Sorting puts equal slots side by side for the pass below. GroupSlotsByPeriod also relies on
                // this ascending order to merge periods.
                lstLongDay.Sort();

                long nlastprev = 0;
                for (int i = 0; i < lstLongDay.Count; i++)
                {
                    if (lstLongDay[i] != nlastprev)
                    {
                        nlastprev = lstLongDay[i];
                        lstLongDayFilter.Add(nlastprev);
                    }
                }

                // If nothing survives the date filter, no file is written.
                if (lstLongDayFilter.Count == 0)
                {
                    string warn = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("NoDataFound");
                    MessageBox.Show(warn, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                string fileName;
                string ext;

                if (rdoOT_xml.IsChecked == true)
                {
                    sbReport = doReportByRowDataXML(lstLongDayFilter, sbReport, cboIdx, out fileName);
                    ext = ".xml";
                }
                else
                {
                    sbReport = doReportByRowDataHTML(lstLongDayFilter, sbReport, cboIdx, out fileName);
                    ext = ".htm";
                }

                // The builders return the name without its extension; the extension is added here.
                if (fileName != "")
                {
                    fileName += ext;
                    string t = "";
                    // If building the folder path throws, fileName is still the bare name, and the
                    // report is written relative to the process's current directory.
                    try
                    {
                        t = RegiHelperSrc.Instance.BoardDataDirectory + Utils.SEPA +
                            "UsedTime";
                        if (!System.IO.Directory.Exists(t))
                        {
                            System.IO.Directory.CreateDirectory(t);
                        }
                        fileName = t + Utils.SEPA + fileName;
                    }
                    catch (Exception)
                    {
                    }
                    File.WriteAllText(fileName, sbReport.ToString());
                    // "/select," opens Explorer with the new report already highlighted.
                    CNativeWIN32.ShellExecute(0, "open", "explorer", "/select," + fileName, null, 1);

                    // 정적모드이지 않는 지금 이모드가 되는다..
                    if (PowerInkWindow.Instance.CurrentWindowMode != PenTouchCommon.MYBOARD_MODE.STANDBY)
                    {
                        PowerInkWindow.Instance.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.STANDBY;
                        PowerInkWindow.Instance.cmdbGotoMode_Executed(null, null);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,
                    Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                bOnReporting = false;
            }

        }

        /// <summary>
        /// Builds the HTML report with one row per period from GroupSlotsByPeriod: type code, machine id,
        /// period key, minutes and a hash. cboIdx 0 to 3 selects year, month, day or hour; any
        /// other value throws after setting fileName to "".
        /// </summary>
        private StringBuilder doReportByRowDataHTML(List<long> lstLongDayFilter, StringBuilder sbReport, int cboIdx, 
            out string fileName)
        {
            StringBuilder sbReport2 = new StringBuilder();
            sbReport2.Append("<html>\n");
            sbReport2.Append("<head>\n");
            sbReport2.Append("<style type=\"text/css\">\n");
            sbReport2.Append("td{\n");
            sbReport2.Append("\tfont-size:9pt;\n");
            sbReport2.Append("}\n");
            sbReport2.Append("th{\n");

            sbReport2.Append("font-size:9pt;\n");
            sbReport2.Append("}\n");
            sbReport2.Append("</style>\n");
            sbReport2.Append("</head>\n");
            sbReport2.Append("<body>\n");
            sbReport2.Append("<table border=\"0\" align=\"center\">\n");
            sbReport2.Append("<tr><td style=\"text-align:center;font-size:14pt\"><strong>Using time stats</strong></td></tr>\n");
            sbReport2.Append("<tr><td style=\"text-align:right\">Output Date: ").Append(DateTime.Now.ToString("yyyy-MM-dd")).Append("</td></tr>\n");
            sbReport2.Append("<tr><td>\n");
            sbReport2.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" ><tr><td style=\"background-color:#666666\">\n");
            sbReport2.Append("<table border=0 cellpadding=4 cellspacing=1 style=\"text-align:center;border:1px black solid;width:680px;\">\n");
            sbReport2.Append("<colgroup style=\"background-color:#FFFFFF\"><col><col></colgroup>\n");
            sbReport2.Append("<colgroup style=\"background-color:#CCFFFF\"><col><col></colgroup>\n");
            sbReport2.Append("<colgroup style=\"background-color:#FFFFFF\"><col></colgroup>\n");
            sbReport2.Append("<thead><tr style=\"background-color:#eeeeee;font-style:normal\"><th style=\"font-style:normal\">Type</th><th>MacID</th>");
            switch (cboIdx)
            {
                // Each prefix serves as the file name stem and the Type cell, and it is also the
                // start of every hash input. Changing a prefix therefore changes every hash in
                // that report kind.
                case 0: sbReport2.Append("<th>Y</th>"); fileName = "1Y" + getMacID(); break;
                case 1: sbReport2.Append("<th>Ym</th>"); fileName = "2M" + getMacID(); break;
                case 2: sbReport2.Append("<th>Ymd</th>"); fileName = "3D" + getMacID(); break;
                case 3: sbReport2.Append("<th>Ymdh</th>"); fileName = "4H" + getMacID(); break;
                default: fileName = ""; throw new ArgumentOutOfRangeException("cboIdx");
            }
            sbReport2.Append("<th>UsedMinute</th><th>MD5</th></tr></thead>\n");
            sbReport2.Append("<tbody>\n");
            long totalMinutes = 0;

            List<long[]> periods = this.GroupSlotsByPeriod(lstLongDayFilter, cboIdx);
            for (int i = 0; i < periods.Count; i++)
            {
                long[] one = periods[i];
                totalMinutes += one[1];
                switch (cboIdx)
                {
                    case 0:
                        sbReport2.Append("<tr><td>1Y</td>");
                        sbReport2.Append("<td>").Append(getMacID()).Append("</td>");
                        sbReport2.Append("<td>").Append(one[0]).Append("</td>");
                        sbReport2.Append("<td>").Append(one[1]).Append("</td>");
                        // The hash input is the extensionless file name, then the period, then the
                        // minutes. For example, "2M" + id + "202403" + "120".
                        string s0 = fileName + one[0] + one[1];

                        sbReport2.Append("<td>").Append(CGUIDMake.GetHash(s0)).Append("</td>");
                        sbReport2.Append("</tr>\n");
                        break;
                    case 1:
                        sbReport2.Append("<tr><td>2M</td>");
                        sbReport2.Append("<td>").Append(getMacID()).Append("</td>");
                        sbReport2.Append("<td>").Append(one[0]).Append("</td>");
                        sbReport2.Append("<td>").Append(one[1]).Append("</td>");
                        string s1 = fileName + one[0] + one[1];

                        sbReport2.Append("<td>").Append(CGUIDMake.GetHash(s1)).Append("</td>");
                        sbReport2.Append("</tr>\n");
                        break;
                    case 2:
                        sbReport2.Append("<tr><td>3D</td>");
                        sbReport2.Append("<td>").Append(getMacID()).Append("</td>");
                        sbReport2.Append("<td>").Append(one[0]).Append("</td>");
                        sbReport2.Append("<td>").Append(one[1]).Append("</td>");
                        string s2 = fileName + one[0] + one[1];

                        sbReport2.Append("<td>").Append(CGUIDMake.GetHash(s2)).Append("</td>");
                        sbReport2.Append("</tr>\n");
                        break;
                    case 3:
                        sbReport2.Append("<tr><td>4H</td>");
                        sbReport2.Append("<td>").Append(getMacID()).Append("</td>");
                        sbReport2.Append("<td>").Append(one[0]).Append("</td>");
                        sbReport2.Append("<td>").Append(one[1]).Append("</td>");
                        string s3 = fileName + one[0] + one[1];

                        sbReport2.Append("<td>").Append(CGUIDMake.GetHash(s3)).Append("</td>");
                        sbReport2.Append("</tr>\n");
                        break;
                }
            }
            // colspan 3 spans Type, MacID and the period, so the total sits under UsedMinute and
            // its readable form sits under MD5.
            sbReport2.Append("<tr ><td colspan=\"3\" style=\"background-color:#eeeeee\">Total time</td><td style=\"background-color:#ffffff\">").Append(totalMinutes).Append("</td><td style=\"background-color:#eeeeee\">" + getMinuteToHourString(totalMinutes) + "</td></tr>\n");
            sbReport2.Append("</tbody>\n");
            sbReport2.Append("</table>\n");
            sbReport2.Append("</td></tr></table>\n");
            sbReport2.Append("</td></tr>\n");
            sbReport2.Append("</table>\n");
            sbReport2.Append("</body>\n");
            sbReport2.Append("</html>\n");
            return sbReport2;
        }

        /// <summary>
        /// Splits minutes into days, hours and minutes. For example, 1500 gives "1 day 1 hr 0 min",
        /// 75 gives "1 hr 15 min", and 40 gives "40 min".
        /// </summary>
        private string getMinuteToHourString(long sum)
        {
            string result = "";
            if (1440 <= sum)
            {
                long nDay = sum / 1440;
                long rem = sum - (nDay * 1440);
                long nHour = rem / 60;
                rem = rem - (nHour * 60);
                result = nDay + " day " + nHour + " hr " + rem + " min";
            }
            else if (60 <= sum)
            {
                long nHour = sum / 60;
                long rem = sum - (nHour * 60);
                result = nHour + " hr " + rem + " min";
            }
            else
            {
                result = sum + " min";
            }
            return result;
        }

        /// <summary>
        /// Groups the sorted, deduplicated 10-minute slots by period and credits 10 minutes per
        /// slot. For example, with cboIdx 2 the slots 202403151230, 202403151240 and 202403161000
        /// give [20240315, 20] and [20240316, 10]. Merging works only because equal keys arrive
        /// next to each other.
        /// </summary>
        private List<long[]> GroupSlotsByPeriod(List<long> lstLongDayFilter, int cboIdx)
        {
            List<long[]> result = new List<long[]>();
            long prevcontainer = 0;
            long[] container = null;
            long lngDay = 0;

            for (int i = 0; i < lstLongDayFilter.Count; i++)
            {
                switch (cboIdx)
                {
                    case 0:
                        lngDay = getYear(lstLongDayFilter[i]);
                        break;
                    case 1:
                        lngDay = getYearMonth(lstLongDayFilter[i]);
                        break;
                    case 2:
                        lngDay = getYearMonthDay(lstLongDayFilter[i]);
                        break;
                    case 3:
                        lngDay = getYearMonthDayHour(lstLongDayFilter[i]);
                        break;
                }

                if (lngDay != prevcontainer)
                {
                    container = new long[2];
                    prevcontainer = lngDay;
                    container[0] = lngDay;
                    // A new container starts at 0, so this sets it to 10.
                    container[1] += 10;
                    result.Add(container);
                }
                else
                {// merge
                    container[1] += 10;
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the minutes. For example, 202403151230 gives year 2024, month 3, day 15 and hour
        /// 12, which becomes 2024031512.
        /// </summary>
        private long getYearMonthDayHour(long ri)
        {
            long year = ri / 100000000;
            long month = (long)Convert.ToInt64(ri - year * 100000000) / 1000000;
            long day = (long)Convert.ToInt64(ri - year * 100000000 - month * 1000000) / 10000;
            long hour = (long)Convert.ToInt64(ri - year * 100000000 - month * 1000000 - day * 10000) / 100;
            return year * 1000000 + month * 10000 + day * 100 + hour;
        }

        /// <summary>
        /// For example, 202403151230 gives 20240315.
        /// </summary>
        private long getYearMonthDay(long ri)
        {
            long year = ri / 100000000;
            long month = (long)Convert.ToInt64(ri - year * 100000000) / 1000000;
            long day = (long)Convert.ToInt64(ri - year * 100000000 - month * 1000000) / 10000;
            return year * 10000 + month * 100 + day;
        }

        /// <summary>
        /// For example, 202403151230 gives 202403.
        /// </summary>
        private long getYearMonth(long ri)
        {
            long year = ri / 100000000;
            long month = (long)Convert.ToInt64(ri - year * 100000000) / 1000000;
            return year * 100 + month;
        }

        private long getYear(long p)
        {
            return p / 100000000;
        }


        private string getMacID()
        {
            return Data.mguid_md5;
        }

    }
}
