namespace ValdeFen
{
    #region using
    using System.CodeDom;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using System.Windows.Markup;
    using System.Windows.Ink;
    using ValdeFen.Properties;
    using System.Collections.Generic;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    using System.Xml.Serialization;
    using System.Windows.Automation;
    using System.Windows.Automation.Provider;
    using System.Windows.Automation.Peers;
    using System.Security.Principal;
    using System.Security.Cryptography;

    #endregion

    public partial class wndConfig : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// These are powers of ten from 10^8 down to 10^2, each a factor of 100 apart. Because they
        /// are long, arithmetic that mixes them with int operands is done in 64 bits: 30000 *
        /// GONG6L is 3 * 10^10, which would overflow an int.
        /// </summary>
        private const long GONG8L = 100000000;
        private const long GONG6L = 1000000;

        private const long GONG4L = 10000;
        private const long GONG2L = 100;

        /// <summary>
        /// Public constants are copied into calling assemblies at build time. After N100 or N2000
        /// changes, every assembly that uses them must be rebuilt before it sees the new value.
        /// </summary>
        public const int N100 = 100;
        public const int N2000 = 2000;
        /// <summary>
        /// The limit also appears in the name, so a different limit needs a new name as well.
        /// </summary>
        private const int MAX_NOTICE_LINE_1800 = 1800;

        private int mouseDownTimePT = 0;
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread that created it, so its handler
        /// can touch the controls below directly. It fires only between a call to Start and a call
        /// to Stop.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer_long_click;

        /// <summary>
        /// Because this list is static, every wndConfig instance shares it and it outlives any
        /// single window. It starts null and holds untyped object elements. ArrayList has no
        /// locking of its own.
        /// </summary>
        public static System.Collections.ArrayList solidAlbums = null;
        /// <summary>
        /// These strings start empty rather than null, so string members can be called on them
        /// before any assignment.
        /// </summary>
        private string solidToken = "";
        /// <summary>
        /// The field is declared as object but starts out holding an empty string, so code that
        /// reads it cannot assume a single runtime type.
        /// </summary>
        private object solidJson = "";
        /// <summary>
        /// Both tables are null until assigned. A Hashtable returns null for a missing key instead
        /// of throwing, and its values come back as object, so each read needs a null check and a
        /// cast.
        /// </summary>
        private System.Collections.Hashtable solidHashJson;
        private System.Collections.Hashtable solidHashRes;
        private string solidUser_tokenlife = "";
        private string solidUser_id = "";

        #region 전역 변수 모음
        /// <summary>
        /// Because this flag is public, other classes can set it as well as read it.
        /// </summary>
        public bool isBadLoaded = false;

        /// <summary>
        /// All of these flags start false and change only when something assigns them.
        /// </summary>
        private bool isSolidFirstLoaded = false;
        private bool isZenithFirstLoaded = false;
        /// <summary>
        /// This starts empty rather than null, like the other string fields here.
        /// </summary>
        private string AuthSvrRandomVal = "";
        private bool isSkipOnlineAuth = false;
        private bool solidEduLoginSuccessed_forsave = false;
        private bool zenithLoginSuccessed_forsave = false;
        private bool IsContentLoaded = false;
        private string fakeSerial = "";
        private string originSerial = "";

        /// <summary>
        /// This is a long, so it can hold values beyond the int range. It starts at zero.
        /// </summary>
        private long n_lblRecParams_MouseDownBefore = 0;
        /// <summary>
        /// This stays null until something assigns it. Unlike the Hashtable fields, its indexer
        /// throws KeyNotFoundException for a missing key, so a lookup that may miss needs
        /// TryGetValue or ContainsKey.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> dict_serial_list;


        /// <summary>
        /// The path is rebuilt from Utils.SEPA and RegiHelperSrc.UDATA_P_SO on every read, so it
        /// follows any change to either of them. String concatenation treats a null operand as an
        /// empty string, so a null part shortens the result instead of throwing.
        /// </summary>
        public static string AUTHO_DATA_FILE
        {
            get
            {
                return (Utils.SEPA + RegiHelperSrc.UDATA_P_SO);
            }
        }
        #endregion

        #region dllimport
        /// <summary>
        /// With no CharSet given, DllImport defaults to CharSet.Ansi and the runtime binds the ANSI
        /// entry ShellExecuteA, so every string argument is converted to the system code page. A
        /// return value of 32 or less means the call failed; anything above 32 means it succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowcmd);
        #endregion
    }
}
