
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Diagnostics;
using System.Management;
using System.Reflection;

namespace ValdeFen
{
    static class Data
    {
        #region declare & property 

        private static bool bAuthentic = false;
        //17-04-05
        public static bool bAuth
        {
            get { return bAuthentic; }
            set { 
                    // The old value is kept so the log below is sent only when the flag goes from
                    // false to true, not on every repeated true.
                    bool bLeave = bAuthentic;
                    bAuthentic = value;
                    // Setting false only clears the flag and leaves ProcessName and ProcessPath as
                    // they were.
                    if (value)
                    {
                        //17-07-03 상용등록
                        RegiHelperSrc.Instance.ProcessName = Process.GetCurrentProcess().ProcessName;
                        RegiHelperSrc.Instance.ProcessPath = Assembly.GetExecutingAssembly().Location;


                        if (IsUclassIDE && !bLeave)
                        {
                            Utils.sendLogToTso("A", "1");
                        }
                    }
                }
        }

        static public string mguid_md5 = "";

        // true : 정상사용자, false : 사용권자가 아님....       

        private static bool m_bSaved = false;
        /// <summary>
        /// A plain flag with no side effects. Callers set it after a save and clear it after a
        /// change.
        /// </summary>
        public static bool bSaved
        {//파일 저장되었는가....
            get { return m_bSaved; }
            set { m_bSaved = value; }
        }

        public static string USEDTIMEDB;

        public static bool IsUclassIDE = false;

        private static string secuAuthCode = "a";
        public static string authCode
        {
            get { return secuAuthCode; }
            set
            {
                secuAuthCode = value;

            }
        }

        #endregion



    }


}
