/*
 * Stores a partial view-model's user settings under the current user's registry key strKey, and
 * turns the rotation and protractor angles of the math tools into arc path data and brushes for
 * binding. Most properties open or create that key on every access, so the registry is the store;
 * a few (the SMTP host table, the direction flag, the saved color) keep a parsed copy in a field
 * after the first read. SMTP host entries are kept in one registry string whose entries are split
 * by commas and whose fields are split by slashes. That string is parsed into a dictionary, looked
 * up by sender address, and written back as a whole after each edit. Changes are announced through
 * NotifyPropertyChanged, often for several dependent names at once, and the Angle setter also
 * calls AdornerAngleChanged on the PowerInkWindow instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using Path = System.IO.Path;
using PoSMTP;
using System.Xml.Linq;
using System.ComponentModel;
using System.Procurios.Public;
using System.Windows.Shapes;
using ValdeFen.Properties;
using System.Security.Principal;

namespace ValdeFen {
    public partial class RegiHelperSrc : INotifyPropertyChanged {

        /// <summary>
        /// Thin wrapper over int.TryParse. Leading or trailing white space is accepted. Null,
        /// decimals such as "12.5" and values outside the int range give false, with intValue set
        /// to 0.
        /// </summary>
        public static bool IsNumeric(string strArray, out int intValue) {
            return int.TryParse(strArray, out intValue);
        }
        /// <summary>
        /// Same test without handing back the parsed value, for callers that only need the yes or
        /// no.
        /// </summary>
        public static bool IsNumeric(string strArray) {
            int intValue;
            return int.TryParse(strArray, out intValue);
        }

        /// <summary>
        /// Returns the static _mOemVersion field as it stands; nothing in this code sets it.
        /// </summary>
        public static String CurrentVersion()
        {
            return _mOemVersion;
        }

        /// <summary>
        /// The path is rebuilt on each read from mAppRootPathSafe, so it follows any change to that
        /// root.
        /// </summary>
        internal static string UpdateStatusFileName {

            get {
                string outFile = System.IO.Path.Combine(mAppRootPathSafe, "UpdateStatus.so");
                return outFile;
            }
        }

        /// <summary>
        /// Status text backed by a file: reading returns the file's whole content, or "0" when the
        /// file does not exist, and writing replaces that content.
        /// </summary>
        public string UpdaterStatus {
            get {
                var outFileName = RegiHelperSrc.UpdateStatusFileName;

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(outFileName);
                string sVal = "0";


                // Only a missing file maps to "0"; an existing empty file comes back as an empty
                // string.
                if (fileInfo.Exists) {
                    sVal = System.IO.File.ReadAllText(outFileName);
                } else {
                    sVal = "0";
                }

                return sVal;
            }
            set {
                
                var outFileName = RegiHelperSrc.UpdateStatusFileName;
                // Cuts the path at its last directory separator to get the folder. The folder is
                // created first so that the write below can succeed when it does not exist yet.
                int lastDotIndex = RegiHelperSrc.UpdateStatusFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString());
                string outFileFolder = RegiHelperSrc.UpdateStatusFileName.Substring(0, lastDotIndex);

                try {
                    System.IO.Directory.CreateDirectory(outFileFolder);
                    System.IO.File.WriteAllText(outFileName, value);
                } catch (System.Exception) {

                    // A failure to create the folder or write the file does not throw. Instead,
                    // the message and the shutdown flag are left in App's static fields, and the
                    // caller carries on normally.
                    App.strReserveShowErrorMsg = string.Format("Could you check the folder create or modifiable rights.\nFolder path:{0}\n\nOr you must execute this application with administrator rights.", outFileFolder);
                    App.doShutdown = true;
                }
            }
        }

         /// <summary>
         /// Failure counter kept as a registry integer. The getter opens the key read-only and
         /// returns 0 when the value is missing. The cast expects the value to be stored as a
         /// number, which is how the setter writes it.
         /// </summary>
         public int UpdaterFailCnt {
            get {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                using (rk) {
                    return  (int)rk.GetValue("UpdaterFailCnt", 0);
                }
            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                rk.SetValue("UpdaterFailCnt", value);
            }
        }       

        /// <summary>
        /// This property and MailBusyPanelVisible are two views of one flag, so exactly one of the
        /// two panels reports Visible at a time. Hidden is used rather than Collapsed, so the panel
        /// that is not shown still keeps its layout space.
        /// </summary>
        public Visibility MailNormalPanelVisible {
            get {
                if (m_MailNormalPanelVisible) {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
            set {
                if (value == System.Windows.Visibility.Visible) {
                    m_MailNormalPanelVisible = true;
                } else {
                    m_MailNormalPanelVisible = false;
                }

                // Both names are raised because the other panel's visibility is derived from the
                // same field.
                NotifyPropertyChanged("MailNormalPanelVisible");
                NotifyPropertyChanged("MailBusyPanelVisible");
            }
        }

        public Visibility MailBusyPanelVisible {
            get {
                if (m_MailNormalPanelVisible) {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
            // Inverse of the normal panel's setter: making the busy panel visible clears the flag,
            // and any other value sets it.
            set {
                if (value == System.Windows.Visibility.Visible) {
                    m_MailNormalPanelVisible = false;
                } else {
                    m_MailNormalPanelVisible = true;
                }

                NotifyPropertyChanged("MailNormalPanelVisible");
                NotifyPropertyChanged("MailBusyPanelVisible");
            }
        }

        /// <summary>
        /// Reading also creates the value. When it is missing or empty, an empty string is written
        /// back, so after the first read the entry exists in the registry.
        /// </summary>
        public string SavedSolidOtherNoteID {
            get {
                
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SavedSolidOtherNoteID", "");

                if (sVal == "") {
                    sVal = "";
                    rk.SetValue("SavedSolidOtherNoteID", sVal);
                }

                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                // A null assignment is ignored and raises no notification, while an empty string
                // is stored as given.
                if (value != null) {
                    rk.SetValue("SavedSolidOtherNoteID", value);
                    NotifyPropertyChanged("SavedSolidOtherNoteID");
                }

            }
        }

        /// <summary>
        /// Same read-creates pattern as the note ID. The setter raises no change notification,
        /// though, so a write does not refresh bindings on this name.
        /// </summary>
        public string SavedSolidOtherNotePasswd {
            get {

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SavedSolidOtherNotePasswd", "");

                if (sVal == "") {
                    sVal = "";
                    rk.SetValue("SavedSolidOtherNotePasswd", sVal);
                }

                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue("SavedSolidOtherNotePasswd", value);
                }

            }
        }

        /// <summary>
        /// '필기화면 간단연동'창. 메모장 아이디. 전달하는 역할만하도록
        /// </summary>
        public string SavedSolidOtherNoteID2 {
            // Working copy kept in memory for the quick-link window. An empty field falls back to
            // the registry-backed SavedSolidOtherNoteID, so the first read seeds it, while setting
            // this property never writes to the registry.
            get {
                if (m_SavedSolidOtherNoteID2 == "")
                    m_SavedSolidOtherNoteID2 = this.SavedSolidOtherNoteID;

                return m_SavedSolidOtherNoteID2;
            }
            set {
                m_SavedSolidOtherNoteID2 = value;
                NotifyPropertyChanged("SavedSolidOtherNoteID2");
                // OtherNoteUserIDGridVisibility is announced as well, so that bindings on that
                // name re-evaluate whenever the ID changes.
                NotifyPropertyChanged("OtherNoteUserIDGridVisibility");
            }
        }

        /// <summary>
        /// '필기화면 간단연동'창. 메모장 비밀번호. 전달하는 역할만하도록
        /// </summary>
        public string SavedSolidOtherNotePasswd2 {
            // Same fallback as the ID copy, pulling from SavedSolidOtherNotePasswd while the field
            // is empty. Setting it raises no notification.
            get {
                if (m_SavedSolidOtherNotePasswd2 == "")
                    m_SavedSolidOtherNotePasswd2 = this.SavedSolidOtherNotePasswd;

                return m_SavedSolidOtherNotePasswd2;
            }
            set {
                m_SavedSolidOtherNotePasswd2 = value;
            }
        }


        /// <summary>
        /// Parses SMTPServers once into a dictionary whose keys are domains with a leading '@'.
        /// Later edits go through SMTPHostUpsert and SMTPHostDel, which change this cached
        /// dictionary and then write the whole table back to the registry.
        /// </summary>
        private Dictionary<string, structSMTPHost> colSMTPHosts {
            get {

                if (m_colSMTPHosts == null) {
                    string[] tempServers = this.SMTPServers.Split(',');

                    m_colSMTPHosts = new Dictionary<string, structSMTPHost>();

                    for (int i = 0; i < tempServers.Count(); i++) {
                        // Each entry is key/host/port/ssl, with an optional fifth field for the
                        // size limit. For example, "@a.com/smtp.a.com/587/True/25" gives key
                        // "@a.com", host smtp.a.com, port 587, SSL on and MaxCapaMB 25.
                        string[] tempServer = tempServers[i].Split('/');

                        structSMTPHost item = new structSMTPHost();
                        // Keys are normalized to the '@' form, so "a.com" and "@a.com" name the
                        // same entry.
                        if (!tempServer[0].StartsWith("@")) {
                            tempServer[0] = "@" + tempServer[0];
                        }

                        item.strHost = tempServer[1];
                        // An entry with fewer than four fields, a port that is not a number, or an
                        // SSL flag that is not True or False throws here. The dictionary was
                        // already stored in the field, so it keeps whatever entries were parsed
                        // before the failure.
                        item.port = Convert.ToInt32(tempServer[2]);
                        item.isUseSSL = Convert.ToBoolean(tempServer[3]);
                        if (tempServer.Length > 4) {
                            item.MaxCapaMB = Convert.ToInt32(tempServer[4]);
                        } else {
                            // 0 means no size limit, the same marker colSMTPServer2str writes.
                            item.MaxCapaMB = 0;
                        }

                        // Add throws on a repeated key, so two entries for the same domain in the
                        // stored string stop the parse.
                        m_colSMTPHosts.Add(tempServer[0], item);
                    }

                    // Raised only when the cache is first built.
                    NotifyPropertyChanged("ListItemsOfSMTPServers");

                    return m_colSMTPHosts;
                } else {
                    return m_colSMTPHosts;
                }
            }
        }

        public structSMTPHost? getSMTPHostInfo(string keyOrFrom) {
            string key = keyOrFrom;
            int idx = key.IndexOf("@");
            if (!key.StartsWith("@") && idx == -1) {
                key = "@" + key;
            } else if (idx > 0) {
                key = keyOrFrom.Substring(idx);
            }

            structSMTPHost? result = null;
            if (colSMTPHosts.ContainsKey(key)) {//// 프로그램 안의 db에 sender 가 들어있는지 여부를 살핍니다.
                result = colSMTPHosts[key];
                // A host that starts with '@' is an alias for another entry, and the chain is
                // followed for at most two hops. For example, "@b.com" with host "@a.com" returns
                // the entry for "@a.com". A missing target gives null, and a host that still
                // starts with '@' after the second hop is returned unchanged.
                if (result.Value.strHost.StartsWith("@")) {
                    if (colSMTPHosts.ContainsKey(result.Value.strHost)) {
                        result = colSMTPHosts[result.Value.strHost];
                        if (result.Value.strHost.StartsWith("@")) {
                            if (colSMTPHosts.ContainsKey(result.Value.strHost)) {
                                result = colSMTPHosts[result.Value.strHost];
                            } else {
                                result = null;
                            }
                        }
                    } else {
                        result = null;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Convenience form in which a null SSL flag counts as false.
        /// </summary>
        public void SMTPHostUpsert(string key, string strSmtpServer, int port, bool? isUseSSL, int maxCapaMB) {
            structSMTPHost val = new structSMTPHost();
            val.strHost = strSmtpServer;
            val.port = port;
            val.isUseSSL = (isUseSSL == true);
            val.MaxCapaMB = maxCapaMB;

            this.SMTPHostUpsert(key, val);
        }

        /// <summary>
        /// Inserts or replaces the entry for the key, normalized the same way as in
        /// getSMTPHostInfo. It then serializes the whole dictionary into SMTPServers, so the
        /// registry matches the cache.
        /// </summary>
        public void SMTPHostUpsert(string key, structSMTPHost val) {
                        
            int idx = key.IndexOf("@");
            if (!key.StartsWith("@") && idx == -1) {
                key = "@" + key;
            } else if (idx > 0) {
                key = key.Substring(idx);
            }

            if (colSMTPHosts.ContainsKey(key)) {
                
                // Removing before adding turns Add, which throws on an existing key, into a
                // replace.
                colSMTPHosts.Remove(key);
                colSMTPHosts.Add(key, val);


            } else {
                colSMTPHosts.Add(key, val);
            }

            this.SMTPServers = colSMTPServer2str(this.colSMTPHosts);

            NotifyPropertyChanged("ListItemsOfSMTPServers");
        }

        /// <summary>
        /// Unlike the upsert, this does not normalize the key, so it must be passed in its stored
        /// '@' form. An unknown key changes nothing but still raises the list notification.
        /// </summary>
        public void SMTPHostDel(string key) {
            
            if (colSMTPHosts.ContainsKey(key)) {

                colSMTPHosts.Remove(key);

                this.SMTPServers = colSMTPServer2str(this.colSMTPHosts);
            }

            NotifyPropertyChanged("ListItemsOfSMTPServers");
        }

        private string colSMTPServer2str(Dictionary<string, structSMTPHost> colSMTPHosts) {

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < colSMTPHosts.Count; i++) {
                if (i != 0) {
                    sb.Append(",");
                }

                string key = colSMTPHosts.Keys.ElementAt(i);
                structSMTPHost val = colSMTPHosts[key];

                sb.Append(key);
                sb.Append("/");
                sb.Append(val.strHost);
                sb.Append("/");
                sb.Append(val.port);
                sb.Append("/");
                sb.Append(val.isUseSSL);
                sb.Append("/");
                sb.Append(val.MaxCapaMB); //0: Unlimited
            }


            return sb.ToString();
        }

        
        //각 항목별 구분자: ,
        //각 요소별 구분자: /
        private string SMTPServers {
            // Reading seeds two default host entries when the value is missing or empty. So if
            // every host is deleted, the empty table written to the registry comes back as those
            // defaults on the next read, while the cached dictionary stays empty.
            get {

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SMTPServers", "");

                if (sVal == "") {
                    sVal = "@gmail.com/smtp.gmail.com/587/True/25,@naver.com/smtp.naver.com/587/True/15";
                    rk.SetValue("SMTPServers", sVal);
                }

                rk.Close();
                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                // Null is ignored. Any other string, including an empty one, replaces the stored
                // table as it is, without any format check.
                if (value != null) {
                    rk.SetValue("SMTPServers", value);
                    NotifyPropertyChanged("SMTPServers");
                }

            }
        }

        /// <summary>
        /// Reads the registry on each access and returns the raw entry strings rather than the
        /// cached dictionary, so the list shows exactly what was last stored.
        /// </summary>
        public List<string> ListItemsOfSMTPServers {
            get {
                List<string> list = this.SMTPServers.Split(',').ToList();
                return list;
            }
        }

        /// <summary>
        /// Same read-creates pattern: a missing value is written back as an empty string before it
        /// is returned, and the setter ignores null.
        /// </summary>
        public string SavedMailFrom {
            get {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SavedMailFrom", "");

                if (sVal == "") {
                    sVal = "";
                    rk.SetValue("SavedMailFrom", sVal);
                }

                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue("SavedMailFrom", value);
                }

            }
        }

        /// <summary>
        /// Stored and returned as plain registry text, with the same empty-string seeding and the
        /// same null-ignoring setter.
        /// </summary>
        public string SavedMailPasswd {
            get {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SavedMailPasswd", "");

                if (sVal == "") {
                    sVal = "";
                    rk.SetValue("SavedMailPasswd", sVal);
                }

                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue("SavedMailPasswd", value);
                }

            }
        }

        /// <summary>
        /// Same pattern again for the saved recipient.
        /// </summary>
        public string SavedMailTo {
            get {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);


                string sVal = (string)rk.GetValue("SavedMailTo", "");

                if (sVal == "") {
                    sVal = "";
                    rk.SetValue("SavedMailTo", sVal);
                }

                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue("SavedMailTo", value);
                }

            }
        }


        /// <summary>
        /// Write-only property; nothing in this code reads the stored name back. Null is ignored.
        /// </summary>
        public string ProcessName {
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue("ProcessName", value);
                }

            }
        }


        /// <summary>
        /// Stored under the value name held in PROCESSPATH_OR2 rather than under a literal name.
        /// </summary>
        public string ProcessPath {
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                if (value != null) {
                    rk.SetValue(PROCESSPATH_OR2, value);
                }

            }
        }



        /// <summary>
        /// Writes two values under the same value name p, one in each of two keys: AuthSvrRandomVal
        /// under strAuthSvrKey and mguid under strAuthSvrMGUIDKey. Either key is created if it is
        /// absent. GetAuthSvrValue reads back the first of the two.
        /// </summary>
        internal void SetCodeAndRandomVal(string p, string AuthSvrRandomVal, string mguid) {

            RegistryKey rk = Registry.CurrentUser.OpenSubKey(strAuthSvrKey, true);

            if (rk == null)
                rk = Registry.CurrentUser.CreateSubKey(strAuthSvrKey);

            rk.SetValue(p, AuthSvrRandomVal);

            RegistryKey rk2 = Registry.CurrentUser.OpenSubKey(strAuthSvrMGUIDKey, true);

            if (rk2 == null)
                rk2 = Registry.CurrentUser.CreateSubKey(strAuthSvrMGUIDKey);

            rk2.SetValue(p, mguid);
        }

        /// <summary>
        /// Reads value p from strAuthSvrKey and decrypts it with UtilCrypto.DecryptStringAES and
        /// the given password. A missing value, or one exactly 11 characters long, is not decrypted
        /// and yields an empty string.
        /// </summary>
        internal string GetAuthSvrValue(string p, string password) {

            string sVal = "";

            RegistryKey rk = Registry.CurrentUser.OpenSubKey(strAuthSvrKey);

            if (rk == null)
                rk = Registry.CurrentUser.CreateSubKey(strAuthSvrKey);

            if (rk.GetValue(p) != null)
            {
                string temp = rk.GetValue(p).ToString();
                if (temp.Length != 11)
                {
                    sVal = UtilCrypto.DecryptStringAES(temp, password);
                }
            }

            return sVal;
            
        }

        /// <summary>
        /// Rotation angle in degrees. Besides storing it, the setter rebuilds an arc path and swaps
        /// the colors when the sign changes.
        /// </summary>
        public int Angle
        {
            get
            {
                return m_Angle;
            }

            set
            {
                // The previous value is kept so the sign-change checks below can compare against
                // it.
                double tem = m_Angle;

                if (value != m_Angle)
                {
                    m_Angle = value;
                    NotifyPropertyChanged("Angle");

                    // Crossing from non-negative to negative switches to black background, white
                    // foreground and blue stroke; crossing back restores white, black and red.
                    // Moving within one side of zero changes no brush.
                    if (value < 0 && 0 <= tem)
                    {
                        m_AngleBackgroundWhite = Brushes.Black;
                        m_AngleForegroundBlack = Brushes.White;
                        m_AngleStrokeRed = Brushes.Blue;
                        NotifyPropertyChanged("AngleBackgroundWhite");
                        NotifyPropertyChanged("AngleForegroundBlack");
                        NotifyPropertyChanged("AngleStrokeRed");
                    }
                    else if (0 <= value && tem < 0)
                    {
                        m_AngleBackgroundWhite = Brushes.White;
                        m_AngleForegroundBlack = Brushes.Black;
                        m_AngleStrokeRed = Brushes.Red;
                        NotifyPropertyChanged("AngleBackgroundWhite");
                        NotifyPropertyChanged("AngleForegroundBlack");
                        NotifyPropertyChanged("AngleStrokeRed");
                    }


                    // http://stackoverflow.com/questions/19528428/why-is-wpf-path-geometry-giving-unexpected-results-for-multiple-arc-push-method


                    // http://www.w3schools.com/svg/svg_path.asp
                    // path 도움말
                    //  A 25 25 -35 1 0 85.18626747378442 57.258240025647486

                    /// using svg instead see,
                    /// http://books.google.co.kr/books?id=KUNbhaCZvKMC&pg=PA56&lpg=PA56&dq=M+0,0+A+25,25+330,1,1&source=bl&ots=9tOmqV4Dwr&sig=rsoglcSwy1VCerGaZZIES6I_Kp8&hl=ko&sa=X&ei=iWikVKGwCIqYmwX5zoKoBQ&ved=0CDQQ6AEwAw#v=onepage&q=M%200%2C0%20A%2025%2C25%20330%2C1%2C1&f=false
                    /// <path d="M 100, 200 A 100 50 0 0 1 300 200 A 100 50 0 0 0 100 200" .../>
                    string ClockType = "";
                    // Sweep flag of the arc: 1 draws clockwise for non-negative angles, and 0
                    // draws counterclockwise for negative ones.
                    if (value < 0)
                    {
                        ClockType = " 0 ";
                    }
                    else
                    {
                        ClockType = " 1 ";
                    }
                    string LongArc = "";
                    // The large-arc flag is needed once the span reaches 180 degrees. Without it
                    // the renderer would pick the shorter of the two arcs between the same end
                    // points.
                    if (Math.Abs(this.Angle) >= 180)
                    {
                        // long distance
                        LongArc = " 1";
                    }
                    else
                    {
                        // short distance
                        LongArc = " 0";
                    }

                    double tran_x = 1;
                    double tran_y = 1;

                    // The end point starts at the top of a radius-25 circle, (0,-25), is rotated
                    // by Angle and is then shifted down by 25. The circle is therefore centered at
                    // (0,25) and the arc starts at the origin. An Angle of 90 gives roughly (25,0)
                    // plus (0,25), that is (25,25).
                    Vector v = new Vector(0,-25);
                    Matrix Zhuanhuan1 = Matrix.Identity;
                    
                    Zhuanhuan1.Rotate(this.Angle);
                    Vector resultV = Zhuanhuan1.Transform(v);

                    tran_x = resultV.X;
                    tran_y = resultV.Y + 25;


                    // The third number is the ellipse rotation, which has no visible effect when
                    // both radii are equal. An Angle of 90 yields "M 0 0 A 25 25 90 0 1 25 25".
                    m_AngleEndPointPathDate = "M 0 0 A 25 25 " + this.Angle + LongArc + ClockType + tran_x + " " + tran_y;
                    // Cultures that write decimals with a comma would break the path syntax, so
                    // commas become periods. The pieces are joined by spaces, so no other commas
                    // appear.
                    m_AngleEndPointPathDate = m_AngleEndPointPathDate.Replace(',', '.');
                    NotifyPropertyChanged("AngleEndPointPathDate");


                    // Called only after every notification for the new angle has been raised.
                    PowerInkWindow.Instance.AdornerAngleChanged();
                }

                // Angles of a full turn or more are folded back by assigning through the setter
                // again, which rebuilds the path: 370 becomes 10 and -360 becomes 0. The first
                // pass has already drawn the unfolded value.
                if (m_Angle <= -360)                    
                {
                    this.Angle = m_Angle + 360;
                }
                else 
                if (m_Angle >= 360)
                {
                    this.Angle = m_Angle - 360;
                }
                

            }
        }

        /// <summary>
        /// Label text for the protractor in the current direction. For example, a stored -90 reads
        /// " ∠270˚ " when clockwise, and a stored 270 reads " ∠-90˚ " when counterclockwise. The
        /// sine test splits upper and lower half-turns so that each gets the shift that brings it
        /// to the right sign.
        /// </summary>
        public string AngleProtractorString {
            get {
                string resultAngleString = "";
                if (this.MathToolClockwize) {
                    if (Math.Sin(this.AngleProtractor * DEG2RAD) >= 0) {
                        if (0 <= this.AngleProtractor && this.AngleProtractor <= 180) {
                            resultAngleString = this.AngleProtractor.ToString();
                        } else {
                            resultAngleString = (this.AngleProtractor + 360).ToString();
                        }
                    } else {
                        if (this.AngleProtractor < 180) {
                            resultAngleString = (this.AngleProtractor + 360).ToString();
                        } else {
                            resultAngleString = this.AngleProtractor.ToString();
                        }
                    }
                } else {
                    // Counterclockwise readings are kept at or below zero: a value of 90 reads
                    // -270, and -200 stays as it is.
                    if (Math.Sin(this.AngleProtractor * DEG2RAD) >= 0) {
                        if (this.AngleProtractor <= -180) {
                            resultAngleString = this.AngleProtractor.ToString();
                        } else if (0 < this.AngleProtractor) {
                            resultAngleString = (this.AngleProtractor - 360).ToString();
                        } else {
                            resultAngleString = this.AngleProtractor.ToString();
                        }
                    } else {
                        if (-180 <= this.AngleProtractor && this.AngleProtractor <= 0) {
                            resultAngleString = this.AngleProtractor.ToString();
                        } else if (0 < this.AngleProtractor) {
                            resultAngleString = (this.AngleProtractor - 360).ToString();
                        } else {
                            resultAngleString = (this.AngleProtractor + 360).ToString();
                        }
                    }
                }

                return " ∠" + resultAngleString + "˚ ";
            }
        }

        /// <summary>
        /// The getter normalizes the field and writes it back. Values above 360 lose a turn and
        /// values at or below -360 gain one. Then clockwise mode moves negatives up by 360 and
        /// counterclockwise mode moves positives down, so -30 reads 330 clockwise and 30 reads -330
        /// counterclockwise.
        /// </summary>
        public int AngleProtractor
        {
            get
            {
                if (Math.Abs(m_AngleProtractor) >= 360) {
                    if (m_AngleProtractor > 360) {
                        m_AngleProtractor = m_AngleProtractor - 360;
                    } else if (m_AngleProtractor < 360) {
                        m_AngleProtractor = m_AngleProtractor + 360;
                    }
                }

                // ※ This is the result of my test.
                //CCW, 0, postive, -350 
                //CCW, 0, postive, -190 
                //CCW, 0, postive, -180 
                //CCW, 0, postive, -170 
                //CCW, 0, postive, -10 
                //CCW, 0, postive, 0 
                //CCW, 0, postive -170 
                //CCW, 0, postive -180 
                //CCW, 0, postive -190 
                //CW,  0, nagetive 170 
                //CW,  0, nagetive 180 
                //CW,  0, nagetive 190 
                //CW,  0, nagetive 350 
                if (m_MathToolClockwize == true) {
                    // Reads m_MathToolClockwize directly, so until MathToolClockwize has loaded it
                    // from the registry, a null flag counts as counterclockwise.
                    if (m_AngleProtractor < 0) {
                        m_AngleProtractor = m_AngleProtractor + 360;
                    }
                } else {
                    if (m_AngleProtractor > 0) {
                        m_AngleProtractor = m_AngleProtractor - 360;
                    }
                }             

                return m_AngleProtractor;
            }

            set
            {
                // 330 ~ 360
                //   0 ~ 30

                // set 330 --- 30
                // get 330 --- 30

                // 330 ~  30
                // 330 ~ -30

                double oldValue = AngleProtractor;
                // Reduces the input into the open range -360 to 360 by whole turns, so 725 becomes
                // 5 and -400 becomes -40. oldValue above was read through the getter, so it is
                // already normalized to the current direction.
                int newValue = value;
                while (360 <= newValue) {
                    newValue = newValue - 360;
                }

                while (newValue <= -360) {
                    newValue = newValue + 360;
                }

                // Compared with the field, which the getter call above has just normalized, so
                // assigning the angle already shown raises nothing.
                if (newValue != m_AngleProtractor)
                {
                    m_AngleProtractor = newValue;
                    NotifyPropertyChanged("AngleProtractor");
                    NotifyPropertyChanged("AngleProtractorString");

                    // http://stackoverflow.com/questions/19528428/why-is-wpf-path-geometry-giving-unexpected-results-for-multiple-arc-push-method


                    // http://www.w3schools.com/svg/svg_path.asp
                    // path 도움말
                    //  A 25 25 -35 1 0 85.18626747378442 57.258240025647486

                    /// using svg instead see,
                    /// http://books.google.co.kr/books?id=KUNbhaCZvKMC&pg=PA56&lpg=PA56&dq=M+0,0+A+25,25+330,1,1&source=bl&ots=9tOmqV4Dwr&sig=rsoglcSwy1VCerGaZZIES6I_Kp8&hl=ko&sa=X&ei=iWikVKGwCIqYmwX5zoKoBQ&ved=0CDQQ6AEwAw#v=onepage&q=M%200%2C0%20A%2025%2C25%20330%2C1%2C1&f=false
                    /// <path d="M 100, 200 A 100 50 0 0 1 300 200 A 100 50 0 0 0 100 200" .../>

                    // crossing 0 degrees within this range flips the protractor direction
                    int snapRange = 10;
                    // If the old angle was between 0 and 10 and the new one reads between -10 and
                    // 0 or between 350 and 360, the mode turns counterclockwise. If the old one
                    // was between -10 and 0 and the new one is just above 0 or between -360 and
                    // -350, it turns clockwise. For example, clockwise at 5 then set to -3: the
                    // getter shows 357, so the mode flips and the angle reads -3.
                    if (((0 - snapRange <= AngleProtractor && AngleProtractor <= 0) || (360 - snapRange <= AngleProtractor && AngleProtractor <= 360))
                        && 0 <= oldValue && oldValue <= snapRange) {
                        MathToolClockwize = false;
                    } else if (((0 < AngleProtractor && AngleProtractor < snapRange) || (-360 < AngleProtractor && AngleProtractor < 0 - (360 - snapRange)))
                        && 0 - snapRange <= oldValue && oldValue <= 0) {
                        MathToolClockwize = true;
                    }
                    
                    string ClockType = "";
                    string PathSweepType = "";
                    // In the arc syntax the first flag after the rotation is the large-arc flag
                    // and the second is the sweep direction, so PathSweepType carries the
                    // large-arc choice and ClockType the direction. Clockwise mode takes the large
                    // arc when the sine is negative (past 180 degrees); counterclockwise mode
                    // takes it when the sine is non-negative (past -180 degrees).
                    if (MathToolClockwize)
                    {
                        ClockType = " 1 ";

                        if (Math.Sin(this.AngleProtractor * DEG2RAD) >= 0) {
                            PathSweepType = " 0 ";
                        } else {
                            PathSweepType = " 1 ";
                        }
                    }
                    else
                    {
                        ClockType = " 0 ";
                        if (Math.Sin(this.AngleProtractor * DEG2RAD) >= 0) {
                            PathSweepType = " 1 ";
                        } else {
                            PathSweepType = " 0 ";
                        }
                    }
                    double tran_x = 1;
                    double tran_y = 1;

                    // The arc starts at the top of a circle of radius MathToolCappedLineWidth
                    // centered at the origin and ends at that point rotated by the angle. With
                    // width 100 and angle 90, the arc runs from (0,-100) to (100,0).
                    Vector v = new Vector(0, this.MathToolCappedLineWidth * -1);
                    Matrix Zhuanhuan1 = Matrix.Identity;

                    Zhuanhuan1.Rotate(this.AngleProtractor);
                    Vector resultV = Zhuanhuan1.Transform(v);

                    tran_x = resultV.X;
                    tran_y = resultV.Y;


                    StringBuilder pathDataSb = new StringBuilder();
                    pathDataSb.Append("M 0 -"); pathDataSb.Append(MathToolCappedLineWidth);  // move cursor
                    pathDataSb.Append(" A ").Append(MathToolCappedLineWidth).Append(" ").Append(MathToolCappedLineWidth).Append(" ").Append(this.AngleProtractor);
                    pathDataSb.Append(PathSweepType).Append(ClockType).Append(tran_x).Append(" ").Append(tran_y);
                    // Commas produced by culture-specific decimals are replaced so that the path
                    // parser reads the numbers correctly.
                    m_AngleEndPointPathDataProtractor = pathDataSb.ToString().Replace(',', '.');

                    NotifyPropertyChanged("AngleEndPointPathDataProtractor");
                }

                if (m_AngleProtractor <= -360)
                {
                    m_AngleProtractor = m_AngleProtractor + 360;
                }
                else
                    if (m_AngleProtractor >= 360)
                {
                    m_AngleProtractor = m_AngleProtractor - 360;
                }

            }
        }

        /// <summary>
        /// Only the Angle setter changes this brush, on a sign change, and it raises the
        /// notification for it.
        /// </summary>
        public Brush AngleBackgroundWhite
        {
            get
            {
                return m_AngleBackgroundWhite;
            }
        }

        public Brush AngleForegroundBlack
        {
            get
            {
                return m_AngleForegroundBlack;
            }
        }

              

        /// <summary>
        /// Parses the text kept by the Angle setter into a new collection on every read, so each
        /// caller gets a fresh object.
        /// </summary>
        public PathFigureCollection AngleEndPointPathDate
        {
            get
            {
                System.Windows.Media.PathFigureCollection tem = System.Windows.Media.PathFigureCollection.Parse(m_AngleEndPointPathDate);

                return tem;
            }
        }

        /// <summary>
        /// Same as above for the text built by the AngleProtractor setter.
        /// </summary>
        public PathFigureCollection AngleEndPointPathDataProtractor {
            get {
                System.Windows.Media.PathFigureCollection tem = System.Windows.Media.PathFigureCollection.Parse(m_AngleEndPointPathDataProtractor);

                return tem;
            }
        }

        public Brush AngleStrokeRed {
            get {
                return m_AngleStrokeRed;
            }
        }

        public double ResizeThumbOpacity
        {
            get
            {
                return m_ResizeThumbOpacity;
            }

            set
            {
                m_ResizeThumbOpacity = value;
                NotifyPropertyChanged("ResizeThumbOpacity");
            }
        }

        public HorizontalAlignment AdornerMenuInvoker_HorizontalAlignment_Right
        {
            get
            {
                return m_AdornerMenuInvoker_HorizontalAlignment_Right;
            }

            set
            {
                m_AdornerMenuInvoker_HorizontalAlignment_Right = value;
                NotifyPropertyChanged("AdornerMenuInvoker_HorizontalAlignment_Right");
            }

        }

        public VerticalAlignment AdornerMenuInvoker_VerticalAlignment_Center
        {
            get
            {
                return m_AdornerMenuInvoker_VerticalAlignment_Center;
            }

            set
            {
                m_AdornerMenuInvoker_VerticalAlignment_Center = value;
                NotifyPropertyChanged("AdornerMenuInvoker_VerticalAlignment_Center");
            }
        }

        /// <summary>
        /// Maps the cached unit code to its label: 1 gives mm, 2 gives cm, 3 gives in, and anything
        /// else an empty string. It reads the field, which only MathToolLengthUnit's getter or
        /// setter refreshes.
        /// </summary>
        public string MathToolLengthUnitString {
            get {
                string result = "";
                switch (m_MathToolLengthUnit) {
                    case 1:
                        result = "mm";
                        break;
                    case 2:
                        result = "cm";
                        break;
                    case 3:
                        result = "in";
                        break;
                    default:
                        break;
                        
                }


                return result;
            }
        }

        /// <summary>
        /// A missing or zero stored value defaults to 2, which is written back, so cm is the
        /// initial unit. The setter stores any integer without a range check.
        /// </summary>
        public int MathToolLengthUnit {
            get {

                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                int sVal = (int)rk.GetValue("MathToolLengthUnit", 0);

                if (sVal == 0) {
                    sVal = 2;
                    rk.SetValue("MathToolLengthUnit", sVal);
                }
                // 1 = mm
                // 2 = cm
                // 3 = in
                m_MathToolLengthUnit = sVal;

                rk.Close();
                return sVal;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                rk.SetValue("MathToolLengthUnit", value);

                m_MathToolLengthUnit = value;

                // The per-unit names and the label are raised too, so bindings that depend on the
                // unit re-evaluate.
                NotifyPropertyChanged("MathToolLengthUnit");
                NotifyPropertyChanged("MathToolLengthUnit_mm");
                NotifyPropertyChanged("MathToolLengthUnit_cm");
                NotifyPropertyChanged("MathToolLengthUnit_in");
                NotifyPropertyChanged("MathToolLengthUnitString");
            }
        }

        /// <summary>
        /// Loaded from the registry once and cached in a nullable field; a missing value counts as
        /// counterclockwise. The setter stores a bool, which the registry keeps as the text True or
        /// False, and Convert.ToBoolean reads that text back.
        /// </summary>
        public bool MathToolClockwize {
            get {
                if (!m_MathToolClockwize.HasValue) {
                    var rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                    if (rk == null)
                        rk = Registry.CurrentUser.CreateSubKey(strKey);

                    m_MathToolClockwize = Convert.ToBoolean(rk.GetValue("MathToolClockwize", false));
                }

                return m_MathToolClockwize == true;

            }
            set {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);

                rk.SetValue("MathToolClockwize", value);
                m_MathToolClockwize = value;

                NotifyPropertyChanged("MathToolClockwize");
                NotifyPropertyChanged("MathToolClockwizeColor");
                // The label is announced because AngleProtractorString chooses its reading by
                // direction.
                NotifyPropertyChanged("AngleProtractorString");
            }
        }

        /// <summary>
        /// Builds a new cursor from the embedded cursor bytes on each read. The memory stream is
        /// disposed as soon as the constructor returns.
        /// </summary>
        public Cursor RotateCursor {
            get {
                                
                byte[] tempCurBin = Properties.Resources.rotate_cur;
                            
                Cursor tempCursor;
                using (var tempMemory = new MemoryStream(tempCurBin)) {
                    tempCursor = new Cursor(tempMemory);
                }
                return tempCursor;
            }
        }

        /// <summary>
        /// Red for clockwise and blue otherwise, including while the flag is still unloaded.
        /// </summary>
        public Brush MathToolClockwizeColor {
            get {
                if (m_MathToolClockwize == true) {
                    return Brushes.Red;
                } else {
                    return Brushes.Blue;
                }
            }
        }

        public Brush UpdateRunColorBrush2 {
            get {
                return m_UpdateRunColorBrush2;
            }
            set {
                m_UpdateRunColorBrush2 = value;
                NotifyPropertyChanged("UpdateRunColorBrush2");
            }
        }

      
        /// <summary>
        /// Color stored as hex text and loaded once. Eight digits are read as AARRGGBB and six as
        /// RRGGBB with full alpha, so "80FF0000" gives A 128, R 255, G 0, B 0. Any other length
        /// leaves all four bytes at 0, which is transparent black. A missing value is seeded with
        /// the default before parsing.
        /// </summary>
        public Color CColorMemory
        {
            get
            {
                if (m_CColorMemory == null)
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                    if (rk == null)
                        rk = Registry.CurrentUser.CreateSubKey(strKey);

                    string sVal = (string)rk.GetValue("CColorMemory", "");

                    if (sVal == "")
                    {
                        sVal = "00008B";
                        rk.SetValue("CColorMemory", sVal);
                    }

                    byte[] abytes = new byte[4];
                    if (sVal.Length == 8) {
                        abytes[0] = Convert.ToByte(sVal.Substring(0, 2), 16);
                        abytes[1] = Convert.ToByte(sVal.Substring(2, 2), 16);
                        abytes[2] = Convert.ToByte(sVal.Substring(4, 2), 16);
                        abytes[3] = Convert.ToByte(sVal.Substring(6, 2), 16);
                    } else if (sVal.Length == 6) {
                        abytes[0] = (byte)255;
                        abytes[1] = Convert.ToByte(sVal.Substring(0, 2), 16);
                        abytes[2] = Convert.ToByte(sVal.Substring(2, 2), 16);
                        abytes[3] = Convert.ToByte(sVal.Substring(4, 2), 16);
                    }


                    m_CColorMemory = Color.FromArgb(abytes[0], abytes[1], abytes[2], abytes[3]);


                }
                return (Color)m_CColorMemory;
            }
            set
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKey, true);

                if (rk == null)
                    rk = Registry.CurrentUser.CreateSubKey(strKey);   

                // Writes lowercase hex and omits alpha when it is 255. So A 255, R 18, G 52, B 86
                // is stored as "123456", and A 128 with the same channels as "80123456"; the
                // getter reads both forms.
                string sVal = (value.A == 255 ? "" : string.Format("{0:x2}", value.A)) + string.Format("{0:x2}", value.R) + string.Format("{0:x2}", value.G) + string.Format("{0:x2}", value.B);

                rk.SetValue("CColorMemory", sVal);

                // The cached copy is forced opaque after saving. Until the cache is rebuilt, the
                // property therefore returns alpha 255 even when the saved text carries another
                // alpha.
                value.A = (byte)255;
                m_CColorMemory = value;
                NotifyPropertyChanged("CColorMemory");
            }
        }


    }
}
