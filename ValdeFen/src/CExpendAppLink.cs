/*
 * Launches and coordinates the external helper programs that run beside the main window: numbered
 * screen-board instances, a screen recorder, a camera program, an on-screen keyboard window and a
 * contents-library page. It finds them by window title, by a handle read from the registry, or
 * through Process objects, and drives them with Win32 messages. One instance, built in the static
 * constructor and reached through Instance, holds the camera and keyboard process state and the
 * cached window handles its methods share. The recorder's title lives in a static field that
 * StartRecord can switch. SendRecordSwap, Close_ScreenRecApp and Close_ExpendApp choose how to
 * find the recorder from that field, so StartRecord must run first for them to reach the second
 * recorder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows;

using System.ComponentModel;
using PenTouchCommon;

namespace ValdeFen
{
    #region Expend MNEMO

    /// <summary>
    /// Singleton wrapper; methods reach shared state through Instance, which is the same object as
    /// this because the static constructor creates the only instance.
    /// </summary>
    class CExpendAppLink
    {
        #region Const
        // 현재 실행가능한 화면보드의 수(baord0~board6)
        public const int MAX_SCREENBOARD_CNT = 7;

        // 최대값인 의미하는 상수
        public const int INFINITE = 65535;
        // user message
        public const int WM_USER = 1024;
        // 메시지 처리 함수SendMessage(hWnd,msg,wParam,lParam):hWnd에게 메시지를 보냄
        public const int WM_COPYDATA = 74;
        // 창(윈도우)를 닫기위한 메시지
        public const int WM_CLOSE = 16;
        // 시스템 메시지
        public const int WM_SYSCOMMAND = 274;

        // 창 닫기 메시지
        public const int SC_CLOSE = 61536;
        #endregion
        /// <summary>
        /// Starts at -1, so Close_ExpendApp, which posts a close only when the value is above zero,
        /// does nothing until some code stores a real window handle here; within this class the
        /// field is only read.
        /// </summary>
        public int m_hCamWnd = -1;

        /// <summary>
        /// Read from RegiHelperSrc.Instance when the single instance is built. It is the fallback
        /// window title for recording in StartRecord and the title CheckCurrentFile looks up.
        /// </summary>
        public string JALRORIA_TITLE = RegiHelperSrc.Instance.OemProductName;

        /// <summary>
        /// StartRecord overwrites this when it launches the second recorder executable, and this
        /// class never sets it back. Later lookups therefore keep using the registry handle instead
        /// of FindWindow.
        /// </summary>
        public static string SCREEN_REC_TITLE = "Recorder Options";
        
        // 싱글톤을 위한 멤버
        static CExpendAppLink m_instance = null;
        
        /// <summary>
        /// Static field initializers, including m_instance = null above, run before this body, so
        /// the assignment here is not overwritten. The body runs once, before the first use of any
        /// static member.
        /// </summary>
        static CExpendAppLink()
        {
            // Building the instance runs the JALRORIA_TITLE initializer, so the first touch of
            // this class also touches RegiHelperSrc.Instance.
            Instance = new CExpendAppLink();
        }

        public static bool RecSaved = false;
        /// <summary>
        /// CreateProcess fills this through its out parameter; Run_ExecAdv reads only hProcess and
        /// passes it to WaitForInputIdle.
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess { get; set; }
            public IntPtr hThread { get; set; }
            public uint dwProcessId { get; set; }
            public uint dwThreadId { get; set; }
        }
        /// <summary>
        /// Run_ExecAdv sets only cb. Every other member stays zero or null, so the child process
        /// starts with default window settings and standard handles.
        /// </summary>
        public struct STARTUPINFO
        {
            public uint cb { get; set; }
            public string lpReserved { get; set; }
            public string lpDesktop { get; set; }
            public string lpTitle { get; set; }
            public uint dwX { get; set; }
            public uint dwY { get; set; }
            public uint dwXSize { get; set; }
            public uint dwYSize { get; set; }
            public uint dwXCountChars { get; set; }
            public uint dwYCountChars { get; set; }
            public uint dwFillAttribute { get; set; }
            public uint dwFlags { get; set; }
            public short wShowWindow { get; set; }
            public short cbReserved2 { get; set; }
            public IntPtr lpReserved2 { get; set; }
            public IntPtr hStdInput { get; set; }
            public IntPtr hStdOutput { get; set; }
            public IntPtr hStdError { get; set; }
        }
        /// <summary>
        /// 하위 프로세스의 상속 여부를 정의하는 구조체
        /// </summary>
        public struct SECURITY_ATTRIBUTES
        {
            public int lenght { get; set; }
            public IntPtr lpSecurityDescriptor { get; set; }
            public bool bInheritHandle { get; set; }
        }


        #region Windows API

        /// <summary>
        /// No CharSet is given, so strings marshal as ANSI and the runtime binds the A-suffixed
        /// export. The attribute and environment pointers are IntPtr so callers can pass
        /// IntPtr.Zero.
        /// </summary>
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.Winapi)]
        public static extern bool CreateProcess(string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttribute, IntPtr lpthreadAttribute, bool bInheritHandle, uint dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

        /// <summary>
        /// CharSet.Auto gives the wide-character form on NT systems. A zero return means no
        /// top-level window has that title; callers cast to int and treat zero or less as absent.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(String strClassName, String strWindowName);

        /// <summary>
        /// Returns zero once the process waits for input, and a nonzero value on timeout or
        /// failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "WaitForInputIdle", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int WaitForInputIdle(IntPtr hProcess, int dwMilliseconds);

        /// <summary>
        /// Blocks until the target window has handled the message. The struct is passed by
        /// reference, so the receiver gets a pointer to it as lParam.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
        int hWnd, // handle to destination window      
        int Msg, // message
        int wParam, // first message parameter
        ref COPYDATASTRUCT lParam // second message parameter
        );
        /// <summary>
        /// Queues the message and returns at once without waiting for the target, which is why
        /// Close_ScreenBoard sleeps between posts.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(
        int hWnd, // handle to destination window      
        int Msg, // message
        int wParam, // first message parameter
        int lParam // second message parameter
        );

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();

        #endregion



        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern int ShellExecute(
            int hwnd,
            string lpOperation,
            string lpFile,
            string lpParameters,
            string lpDirectory,
            int nShowcmd
            );

        /// <summary>
        /// pszPath needs room for MAX_PATH (260) characters, which is why every caller passes a
        /// StringBuilder of capacity 260. dwFlags 0 asks for the folder's current path.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, UInt32 dwFlags, [Out] System.Text.StringBuilder pszPath);


        /// <summary>
        /// The numbers match the shell CSIDL values for the same folders (Personal 5 equals
        /// CSIDL_PERSONAL 5). CreateFlag 32768 is CSIDL_FLAG_CREATE, a bit to OR into a folder
        /// value, not a folder itself.
        /// </summary>
        public enum SpecialFolderType
        {
            AdministrativeTools = 48,
            CommonAdministrativeTools = 47,
            ApplicationData = 26,
            CommonAppData = 35,
            CommonDocuments = 46,
            Cookies = 33,
            CreateFlag = 32768,
            History = 34,
            InternetCache = 32,
            LocalApplicationData = 28,
            MyPictures = 39,
            Personal = 5,
            ProgramFiles = 38,
            CommonProgramFiles = 43,
            System = 37,
            Windows = 36,
            Fonts = 20
        }

        /// <summary>
        /// Shell CSIDL folder ids passed straight to SHGetFolderPath by GetSpecialFolder; a few,
        /// such as CSIDL_INTERNET or CSIDL_DRIVES, name virtual folders with no file-system path.
        /// </summary>
        public enum SpecialFolderCSIDL
        {
            CSIDL_DESKTOP = 0,
            CSIDL_INTERNET = 1,
            CSIDL_PROGRAMS = 2,
            CSIDL_CONTROLS = 3,
            CSIDL_PRINTERS = 4,
            CSIDL_PERSONAL = 5,
            CSIDL_FAVORITES = 6,
            CSIDL_STARTUP = 7,
            CSIDL_RECENT = 8, //< Frequently used directory
            CSIDL_SENDTO = 9,
            CSIDL_BITBUCKET = 10,
            CSIDL_STARTMENU = 11,
            CSIDL_DESKTOPDIRECTORY = 16,
            CSIDL_DRIVES = 17,
            CSIDL_NETWORK = 18,
            CSIDL_NETHOOD = 19,
            CSIDL_FONTS = 20,
            CSIDL_TEMPLATES = 21,
            CSIDL_COMMON_STARTMENU = 22,
            CSIDL_COMMON_PROGRAMS = 23,
            CSIDL_COMMON_STARTUP = 24,
            CSIDL_COMMON_DESKTOPDIRECTORY = 25,
            CSIDL_APPDATA = 26,
            CSIDL_PRINTHOOD = 27,
            CSIDL_LOCAL_APPDATA = 28,
            CSIDL_ALTSTARTUP = 29,
            CSIDL_COMMON_ALTSTARTUP = 30,
            CSIDL_COMMON_FAVORITES = 31,
            CSIDL_INTERNET_CACHE = 32,
            CSIDL_COOKIES = 33,
            CSIDL_HISTORY = 34,
            CSIDL_COMMON_APPDATA = 35,
            CSIDL_WINDOWS = 36,
            CSIDL_SYSTEM = 37,
            CSIDL_PROGRAM_FILES = 38, /* C:\Program Files; */
            CSIDL_MYPICTURES = 39,
            CSIDL_PROFILE = 40,
            CSIDL_SYSTEMX86 = 41,
            CSIDL_PROGRAM_FILESX86 = 42,
            CSIDL_PROGRAM_FILES_COMMON = 43,
            CSIDL_PROGRAM_FILES_COMMONX86 = 44,
            CSIDL_COMMON_TEMPLATES = 45,
            CSIDL_COMMON_DOCUMENTS = 46,
            CSIDL_COMMON_ADMINTOOLS = 47,
            CSIDL_ADMINTOOLS = 48,
            CSIDL_CONNECTIONS = 49,
        }

        /// <summary>
        /// The setter is private, so only the static constructor assigns the instance.
        /// </summary>
        public static CExpendAppLink Instance
        {
            get { return m_instance; }
            private set { m_instance = value; }
        }

        /// <summary>
        /// Starts one more screen-board process, up to seven at a time. It takes the lowest index
        /// whose window title "screenboard&lt;n&gt;" does not exist, launches the executable with
        /// that index as its only argument, then waits up to about a second for the window to
        /// appear and sends it a WM_COPYDATA message. If all seven titles already exist, nothing is
        /// launched.
        /// </summary>
        public void Run_ScreenBoard()
        {
            // Declared outside the loop so that after the loop it holds the first free index, or
            // MAX_SCREENBOARD_CNT when every board is open. Example: boards 0 and 1 exist, board 2
            // does not, so i ends at 2.
            int i = 0;
            string szRun;

            // 현재 위치에서 사용되는 화면보드를 순차적으로 찾아서 비어있는 화면보드 반환
            // 모두 사용중이면 생성불가
            for (i = 0; i < MAX_SCREENBOARD_CNT; i++)
            {
                szRun = string.Format("screenboard{0}", i);
                int hwnd = (int)FindWindow(null, szRun);
                if (hwnd <= 0)
                    break; //사용하지 않는 화면보드 발견
            }


            // i equals 7 only when all seven titles were found; then the method returns without
            // doing anything.
            if (i < MAX_SCREENBOARD_CNT)
            {

                // 사용하지 않는 화면보드번호를 인수로 화면보드 실행
                string szExe = Utils.SEPA + "screenboard.EXE";
                string szBinPath = RegiHelperSrc.Instance.AppRootPath;
                string szCommandLine;

                // Quoting the path keeps an install root that contains spaces as one token. The
                // result looks like "<root><SEPA>screenboard.EXE" 2, and the new board uses the
                // trailing number as its index.
                szCommandLine = string.Format("\"{0}{1}\" {2}", szBinPath, szExe, i);
                // Run_ExecAdv returns only after the new process reaches input idle or the wait
                // ends, so the window may already exist when it is looked up next.
                CExpendAppLink.Instance.Run_ExecAdv(szCommandLine);

                szRun = string.Format("screenboard{0}", i);

                int hwnd2 = (int)FindWindow(null, szRun);
                int ii = 0;
                // FindWindow returns zero when nothing matches; then the loop below polls for the
                // board window.
                if (hwnd2 > 0)
                {
                    // The same payload is built on both paths. SendMessage does not return until
                    // the board has handled it, so the struct stays valid for the whole call.
                    CExpendAppLink.COPYDATASTRUCT cp;
                    cp.dwData = (IntPtr)4888;
                    cp.cbData = 5;
                    cp.lpData = "10";

                    CExpendAppLink.SendMessage(hwnd2, CExpendAppLink.WM_COPYDATA, 0, ref cp);
                    return;
                }
                // Polls at most 100 times with a 10 ms sleep, roughly one second. When the window
                // turns up inside the loop the message is sent, the sleep and increment still run,
                // and then the hwnd2 > 0 condition ends the loop.
                while (hwnd2 <= 0)
                {
                    if (ii >= 100) /*1초 후에도 창이 없을 경우 중단*/
                    {
                        break;
                    }
                    else
                    {
                        hwnd2 = (int)FindWindow(null, szRun);
                        if (hwnd2 > 0)
                        {
                            CExpendAppLink.COPYDATASTRUCT cp;
                            cp.dwData = (IntPtr)4888;
                            cp.cbData = 5;
                            cp.lpData = "10";

                            CExpendAppLink.SendMessage(hwnd2, CExpendAppLink.WM_COPYDATA, 0, ref cp);
                        }
                        System.Threading.Thread.Sleep(10);
                        ii++;
                    }
                }
            }
        }

        /// <summary>
        /// 화면보드 종료
        /// </summary>
        public void Close_ScreenBoard()
        {
            // Posts WM_CLOSE to every open board title from 0 to 6. hwnd is read once per title
            // and not again inside the loop, so an open board receives WM_CLOSE 11 times (counts 0
            // through 10) over about 110 ms before the loop moves on. Absent titles are skipped at
            // once.
            int i = 0;
            for (i = 0; i < MAX_SCREENBOARD_CNT; i++)
            {
                string szRun = string.Format("screenboard{0}", i);

                int hwnd = (int)FindWindow(null, szRun);
                int iReplyCount = 0;
                while (hwnd > 0)
                {
                    if (iReplyCount > 10)
                    {
                        break;
                    }
                    CExpendAppLink.PostMessage(hwnd, CExpendAppLink.WM_CLOSE, 0, 0);
                    iReplyCount++;

                    System.Threading.Thread.Sleep(10);
                }
            }
        }


        /// <summary>
        /// sParam is a full command line. With lpApplicationName null, CreateProcess takes the
        /// executable from its first token, which is why callers quote the path. After the launch
        /// it waits for the child to go idle for at most INFINITE, which here is 65535 ms, about
        /// 65.5 seconds.
        /// </summary>
        public void Run_ExecAdv(string sParam)
        {
            PROCESS_INFORMATION pi;
            STARTUPINFO si = new STARTUPINFO();
            // CreateProcess checks cb against the structure size, so it must be the marshaled size
            // and not left at zero.
            si.cb = (uint)Marshal.SizeOf(typeof(STARTUPINFO));

            bool ret = CreateProcess(null, //if first null -> lpApplicationName, can't find execute file
                            sParam, //specifies the name of the executable and arguments
                            IntPtr.Zero, //pointer to process security attributes
                            IntPtr.Zero, //pointer to thread security attributes
                            false, //handle inheritance flag
                            0, //creation flags
                            IntPtr.Zero, //pointer to new environment block
                            null, //pointer to current directory name, if set null -> using current directory
                            ref si, //pointer to STARUPINFO
                            out pi); //pointer to PROCESS_INFORMANTION if use PI -> parse data execute from other program
            if (ret == false)
            {
                string s = string.Format("{0}", "ERROR");
            }

            CExpendAppLink.WaitForInputIdle(pi.hProcess, INFINITE);
        }

        /// <summary>
        /// Launches a recorder process and hands it to PowerInkWindow.Instance. It builds an option
        /// string from PenTouchCommon.Cmd settings and a target window title, and prefers the
        /// executable under PowerRecorder when that file exists and CNativeWIN32.isWindows7over is
        /// true. Otherwise it starts ScreenRec.exe from the app root. The resulting Process is
        /// stored in mRecordProc, and its Exited event is routed to PowerInkWindow's handler.
        /// </summary>
        public void StartRecord()
        {
            // RegForScreenRec always returns true, so this guard lets every call through.
            if (RegForScreenRec() == false)
            {
                return;
            }

            string szWindowOrNot = "";

            IntPtr hWnd = CExpendAppLink.GetForegroundWindow();
            Process curProc = Process.GetCurrentProcess();
            // The current process name becomes the title of the window to record, as
            // "<name>RecorderForm".
            string szCurRecordTitle = curProc.ProcessName;

            // Extra recorder switches are added only when a recording file name is set, the movie
            // is not yet saved and old mode is off. The switch names are passed exactly as written
            // here, and the file name is quoted so a path with spaces stays one argument.
            if (PenTouchCommon.Cmd.CmdRecFileName != "" && !PenTouchCommon.Cmd.isMovieSaved && !PenTouchCommon.Cmd.CmdOld)
            {
                szWindowOrNot = szWindowOrNot + " /fr:" + PenTouchCommon.Cmd.CmdFra + " /width:" + PenTouchCommon.Cmd.CmdWdt
                   + " /height:" + PenTouchCommon.Cmd.CmdHei + " /fromat:" + PenTouchCommon.Cmd.CmdFmt + " /rec:\""
                   + PenTouchCommon.Cmd.CmdRecFileName + "\"";
            }

            /** 하위 호환성
             *   1.2.5.194 버전 이하에서는 창(Window) 녹화에 문제점이 존재
             *   이후 버전에서는 창 오록화에 대한 문제가 대부부 해결됨
             *   하지만 이전 버전과의 호환성을 유지하기 위해서는 아래와 같은 방식으로 구현해야 한다.
             *   아래 방식외에는 Pen Touch의 창이 녹화되지 않는다.
             * */
            if (PenTouchCommon.Cmd.CmdOld)
            {
                // Old mode sends the target as a bare "desktop|<title>" with no switch prefix.
                // Newer mode prefixes " /recwin:desktop |". Example: with process name Foo, old
                // mode gives desktop|FooRecorderForm. A process name of a single space uses
                // JALRORIA_TITLE instead.
                if (szCurRecordTitle == " ")
                {
                    szWindowOrNot = szWindowOrNot + string.Format("desktop|{0}", JALRORIA_TITLE);
                }
                else
                {
                    szWindowOrNot = szWindowOrNot + string.Format("desktop|{0}", szCurRecordTitle + "RecorderForm");
                }
            }
            else
            {
                if (szCurRecordTitle == " ")
                {
                    szWindowOrNot = szWindowOrNot + string.Format(" /recwin:desktop |{0}", JALRORIA_TITLE);
                }
                else
                {
                    szWindowOrNot = szWindowOrNot + string.Format(" /recwin:desktop |{0}", szCurRecordTitle + "RecorderForm");
                }
            }

            // Both candidate executables sit under PowerInkConfig.AppRootPath; only the second one
            // switches SCREEN_REC_TITLE and sets isOhCamRec.
            string szWaterMark = PowerInkConfig.AppRootPath + Utils.SEPA + "ScreenRec.exe";
            string szOhCamRec = PowerInkConfig.AppRootPath + Utils.SEPA + "PowerRecorder" + Utils.SEPA + "PowerRecorder.exe";
            if (System.IO.File.Exists(szOhCamRec) && CNativeWIN32.isWindows7over)
            {
                RegiHelperSrc.HighDPINotApply(szOhCamRec);
                // Trim drops the leading space left by the option building; RecParams from the
                // registry helper is appended after one space.
                PowerInkWindow.Instance.mRecordProc = System.Diagnostics.Process.Start(szOhCamRec, szWindowOrNot.Trim() + " " + RegiHelperSrc.Instance.RecParams);
                SCREEN_REC_TITLE = "Power Recorder";
                isOhCamRec = true;
            }
            else
            {
                PowerInkWindow.Instance.mRecordProc = System.Diagnostics.Process.Start(szWaterMark, szWindowOrNot.Trim());
            }
            // Exited fires only with EnableRaisingEvents set. Each launch creates a new Process,
            // so each one gets its own handler.
            PowerInkWindow.Instance.mRecordProc.EnableRaisingEvents = true;
            PowerInkWindow.Instance.mRecordProc.Exited += new EventHandler(PowerInkWindow.Instance.mRecordProc_Exited);

        }

        /// <summary>
        /// Set to true by StartRecord together with the title switch; this class never resets it.
        /// </summary>
        public static bool isOhCamRec = false;

        /// <summary>
        /// Sends the recorder one of two private message numbers through SendMessage, 1835 when
        /// forcePause is true and 1824 otherwise, with the same COPYDATA payload. The recorder
        /// window comes from the registry handle when the second recorder is active, or from
        /// FindWindow on SCREEN_REC_TITLE. When neither gives a handle above zero, nothing is sent.
        /// </summary>
        public void SendRecordSwap(bool forcePause = false)
        {
            int recHwnd;

            if (SCREEN_REC_TITLE == "Power Recorder")
            {
                CNativeWIN32.level = 0;
                // The second recorder publishes its main window handle in the registry, so it is
                // read from there instead of matched by title.
                recHwnd = FindWindowLike2();
            }
            else
            {
                recHwnd = (int)FindWindow(null, SCREEN_REC_TITLE);
            }

            if (recHwnd > 0)
            {
                //녹화 pause and recording - 이거없으면 녹화 pause and recording 을 할수 없음
                CExpendAppLink.COPYDATASTRUCT st;
                st.dwData = (IntPtr)4888;
                st.cbData = 5;
                st.lpData = "10";
                if (forcePause)
                {
                    CExpendAppLink.SendMessage(recHwnd, 1835, 0, ref st);
                    return;
                }
                CExpendAppLink.SendMessage(recHwnd, 1824, 0, ref st);

            }
        }

        /// <summary>
        /// Returns the integer stored as MainWHND under the current user's recorder key, or 0 when
        /// the value is absent. If the key does not exist it is created empty first, so the read
        /// then returns the default 0. The key is opened writable.
        /// </summary>
        private int FindWindowLike2()
        {
            int retValue = 0;

            string szSubKey = "Software\\ZalviNo\\PowerRecorder";
            string szName = "MainHWND";

            using (Microsoft.Win32.RegistryKey regKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(szSubKey, true))
            {
                if (regKey2 == null)
                {
                    using (Microsoft.Win32.RegistryKey regKey3 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(szSubKey))
                    {
                        retValue = ReadValue_sub(regKey3, szName, 0);
                    }
                }
                else
                    retValue = ReadValue_sub(regKey2, szName, 0);
            }
            return retValue;
        }

        /// <summary>
        /// GetValue returns defaultvalue when the name is missing. Convert.ToInt32 accepts a DWORD
        /// or a numeric string, but throws on non-numeric text or on a QWORD too large for Int32.
        /// </summary>
        private Int32 ReadValue_sub(Microsoft.Win32.RegistryKey regKey2, string nm, Int32 defaultvalue = 0)
        {
            Int32 retValue = Convert.ToInt32(regKey2.GetValue(nm, defaultvalue));
            return retValue;
        }

        /// <summary>
        /// Always returns true, so StartRecord never stops at its check.
        /// </summary>
        public bool RegForScreenRec()
        {
            return true;
        }

        /// <summary>
        /// Closes the recorder window found the same way as in SendRecordSwap. With delete set,
        /// message 1468 with wParam 444 is queued before the close, so the recorder receives it
        /// first. Nothing happens when no handle above zero is found.
        /// </summary>
        public void Close_ScreenRecApp(bool delete = false)
        {
            int recHwnd;

            if (SCREEN_REC_TITLE == "Power Recorder")
            {
                CNativeWIN32.level = 0;
                recHwnd = FindWindowLike2();
            }
            else
            {
                recHwnd = (int)FindWindow(null, SCREEN_REC_TITLE);
            }

            if (recHwnd > 0)
            {
                if (delete)
                {
                    CExpendAppLink.PostMessage(recHwnd, 1468, 444, 0); //delete on : 444 이면 끝나면서 파일 삭제해버림
                    // WM_SYSCOMMAND with SC_CLOSE acts like the window's own close command, so the
                    // recorder's normal shutdown handling runs.
                    CExpendAppLink.PostMessage(recHwnd, CExpendAppLink.WM_SYSCOMMAND, CExpendAppLink.SC_CLOSE, 0);
                }
                else
                {
                    CExpendAppLink.PostMessage(recHwnd, CExpendAppLink.WM_SYSCOMMAND, CExpendAppLink.SC_CLOSE, 0);
                }
            }
        }

        // Process 
        private Process _m_camProc = null;
        /// <summary>
        /// Assigning also refreshes m_oskWindow. null clears it, and any other process makes it
        /// look up a window titled "osk" at that moment. If that window does not exist yet, the
        /// handle stays zero until the property is assigned again.
        /// </summary>
        internal Process m_oskProc
        {
            get { return this._m_oskProc; }
            set
            {
                if (value == null)
                {
                    Instance.m_oskWindow = IntPtr.Zero;
                }
                else
                {
                    Instance.m_oskWindow = CNativeWIN32.FindWindowByTitle(null, "osk");
                }
                this._m_oskProc = value;

            }
        }
        /// <summary>
        /// Same pattern as m_oskProc for the camera. The Exited handler sets this to null, which
        /// also zeroes webCam, and IsCamExist and StopCam rely on that.
        /// </summary>
        internal Process m_camProc
        {
            get { return _m_camProc; }
            set
            {
                if (value == null)
                {
                    Instance.m_webCam = IntPtr.Zero;
                }
                else
                {
                    Instance.m_webCam = CNativeWIN32.FindWindowByTitle(null, "PowerCam");
                }
                this._m_camProc = value;

            }
        }
        private Process _m_oskProc = null;

        /// <summary>
        /// Internal, so other classes can store the keyboard window here, while oskWindow below
        /// exposes it read-only.
        /// </summary>
        internal IntPtr m_oskWindow = IntPtr.Zero;
        public IntPtr oskWindow
        {
            get
            {
                return m_oskWindow;
            }
        }
        /// <summary>
        /// Cached camera window handle. Only the m_camProc setter and the re-lookups in ShowCam and
        /// HideCam write it.
        /// </summary>
        private IntPtr m_webCam = IntPtr.Zero;
        public IntPtr webCam
        {
            get
            {
                return m_webCam;
            }
        }
        /// <summary>
        /// Starts the camera program when no window titled "PowerCam" exists. If the window exists
        /// but no process is tracked, it adopts CNativeWIN32.LastestProcess. Either way the tracked
        /// process gets an Exited handler, so m_camProc goes back to null when the camera exits.
        /// </summary>
        public void ShowCamWnd()
        {
            ProcessStartInfo psi = new ProcessStartInfo();

            string szDir = RegiHelperSrc.Instance.AppRootPath;
            string szExe = Utils.SEPA + "PowerCam.exe";
            // Process.Start takes a file name here, not a command line, so the path is not quoted.
            string szCommandLine = string.Format("{0}{1}", szDir, szExe);

            IntPtr hWnd = CNativeWIN32.FindWindowByTitle(null, "PowerCam");

            if (hWnd == IntPtr.Zero)
            {
                // m_camProc is set straight after Start, when the camera window may not exist yet.
                // The setter's lookup can then leave webCam zero, which ShowCam and HideCam retry.
                m_camProc = Process.Start(szCommandLine);
                m_camProc.EnableRaisingEvents = true;
                m_camProc.Exited += new EventHandler(m_camProc_Exited);
            }
            else
            {
                if (m_camProc == null)
                {
                    m_camProc = CNativeWIN32.LastestProcess;
                    m_camProc.EnableRaisingEvents = true;
                    m_camProc.Exited += new EventHandler(m_camProc_Exited);
                }
                // With no timeout this waits until the camera process is ready for input, and it
                // throws InvalidOperationException if the process has no message loop.
                m_camProc.WaitForInputIdle();
            }
        }

        /// <summary>
        /// Process.Exited is raised on a thread-pool thread when no SynchronizingObject is set.
        /// Setting the property to null also clears webCam.
        /// </summary>
        private void m_camProc_Exited(object sender, EventArgs e)
        {
            m_camProc = null;
        }
        /// <summary>
        /// Kills the tracked camera process, then polls for the Exited handler to clear m_camProc.
        /// The counter check runs after each 100 ms sleep and trips once cnt reaches 21, so it
        /// gives up after 22 sleeps, about 2.2 seconds. Killing does not set m_camProc to null
        /// itself.
        /// </summary>
        public void StopCam()
        {
            if (m_camProc != null)
            {
                m_camProc.Kill();
                int cnt = 0;
                while (m_camProc != null)
                {
                    System.Threading.Thread.Sleep(100);
                    if (cnt++ > 20) { return; }
                }
            }
        }
        /// <summary>
        /// A tracked camera is only brought to the front. Otherwise the program is launched and
        /// webCam, possibly still zero at that point, is passed to SetForegroundWindow.
        /// </summary>
        public void StartCam()
        {
            if (Instance.IsCamExist)
            {
                Instance.ShowTopCamIfExists();
                return;
            }

            ShowCamWnd();
            CNativeWIN32.SetForegroundWindow(Instance.webCam);
        }

        /// <summary>
        /// Does nothing unless a camera process is tracked.
        /// </summary>
        public void ShowTopCamIfExists()
        {
            if (m_camProc != null)
            {
                ShowCam();
            }
        }
        /// <summary>
        /// Last non-empty camera window rectangle, shared by ShowCam and HideCam. HideCam saves it
        /// before shrinking the window to zero size, and ShowCam moves the window back to it.
        /// Example: a saved (100, 50, 740, 530) restores to position 100,50 with size 640×480.
        /// </summary>
        CNativeWIN32.Rectangle32 rect1 = new CNativeWIN32.Rectangle32();
        public void ShowCam()
        {
            if (m_camProc != null)
            {
                // 카메라 윈도우 핸들을 찾아옴 0920
                if (Instance.webCam == IntPtr.Zero)
                {
                    Instance.m_webCam = CNativeWIN32.FindWindowByTitle(null, "PowerCam");
                }

                if (Instance.webCam != IntPtr.Zero)
                {
                    // 카메라 윈도우의 영역을 체크하고
                    CNativeWIN32.Rectangle32 rect = new CNativeWIN32.Rectangle32();
                    rect = new CNativeWIN32.Rectangle32();
                    CNativeWIN32.GetWindowRect(Instance.webCam, ref rect);
                    // An all-zero rectangle counts as no result, so rect1 keeps an earlier saved
                    // value instead of being reset.
                    if (rect.Left != 0 || rect.Top != 0 || rect.Right != 0 || rect.Bottom != 0)
                    {
                        rect1 = rect;
                    }
                    if (rect1.Left != 0 || rect1.Top != 0 || rect1.Bottom != 0 || rect1.Right != 0)
                    {
                        //숨김 전에 영역을 기억함(같은 프로세스가 아무리 같은 윈도우 핸들을 읽어도 값이 있는지 없는지 확신할 순 없음)
                        // 카메라 윈도우의 위치와 사이즈를 원하는 o0 o0 width height 로 이동
                        CNativeWIN32.MoveWindow(Instance.webCam, rect1.Left, rect1.Top, rect1.Right - rect1.Left, rect1.Bottom - rect1.Top, true);
                        // 카메라 윈도우를 우선으로 함
                        CNativeWIN32.SetForegroundWindow(Instance.webCam);
                    }
                    else
                    {
                        // 카메라 윈도우를 우선으로 함
                        CNativeWIN32.SetForegroundWindow(Instance.webCam);
                    }
                }
            }
            // The mode is compared with the enum member's name as a string. In ScreenKeyboard mode
            // the keyboard window is shown too, whether or not a camera is tracked.
            if (RegiHelperSrc.Instance.RGProgramSelect == RegiHelperSrc.enumRGProgramSelect.ScreenKeyboard.ToString())
            {
                if (Instance.oskWindow != IntPtr.Zero)
                {
                    CNativeWIN32.ShowWindow(Instance.oskWindow, CNativeWIN32.SW.SW_SHOW);
                }
            }
        }

        /// <summary>
        /// The window is looked up by OemProductTitle the first time it is needed. A zero result is
        /// not cached, so each get retries the lookup until it finds the window.
        /// </summary>
        internal IntPtr MainWindowHwnd
        {
            get
            {
                if (mMainWindowHwnd == IntPtr.Zero)
                {
                    mMainWindowHwnd = CNativeWIN32.FindWindowByTitle(null, RegiHelperSrc.Instance.OemProductTitle);
                }
                return mMainWindowHwnd;
            }
            set { mMainWindowHwnd = value; }
        }
        private IntPtr mMainWindowHwnd = IntPtr.Zero;

        /// <summary>
        /// Hides the camera by moving it to zero size at 0,0 rather than hiding the window, after
        /// saving its rectangle in rect1 for ShowCam. In ScreenKeyboard mode it also hides the
        /// keyboard window. After a 200 ms pause it gives focus to the main window, or activates
        /// the WPF window when no main handle can be found.
        /// </summary>
        public void HideCam()
        {
            if (m_camProc != null)
            {
                // 카메라 윈도우 핸들을 찾아옴 0920
                if (Instance.webCam == IntPtr.Zero)
                {
                    Instance.m_webCam = CNativeWIN32.FindWindowByTitle(null, "PowerCam");
                }
                // 카메라 윈도우의 영역을 체크하고
                CNativeWIN32.Rectangle32 rect = new CNativeWIN32.Rectangle32();
                CNativeWIN32.GetWindowRect(Instance.webCam, ref rect);
                // An all-zero read leaves the earlier saved rectangle in place, so a window
                // already shrunk to zero size does not wipe the position ShowCam needs.
                if (rect.Left != 0 || rect.Top != 0 || rect.Right != 0 || rect.Bottom != 0)
                {
                    rect1 = rect;
                }
                //숨김 전에 영역을 기억함(같은 프로세스가 아무리 같은 윈도우 핸들을 읽어도 값이 있는지 없는지 확신할 순 없음)
                // 카메라 윈도우의 위치와 사이즈를 0 o o 0 으로 이동
                CNativeWIN32.MoveWindow(Instance.webCam, 0, 0, 0, 0, true);
                if (MainWindowHwnd == IntPtr.Zero)
                {
                    MainWindowHwnd = CNativeWIN32.FindWindowByTitle(null, RegiHelperSrc.Instance.OemProductTitle);
                }
            }
            if (RegiHelperSrc.Instance.RGProgramSelect == RegiHelperSrc.enumRGProgramSelect.ScreenKeyboard.ToString())
            {
                if (Instance.oskWindow != IntPtr.Zero)
                {
                    CNativeWIN32.ShowWindow(Instance.oskWindow, CNativeWIN32.SW.SW_HIDE);
                }
            }
            System.Threading.Thread.Sleep(200);
            // 또는 부모 윈도우를 우선으로 함
            if (MainWindowHwnd == IntPtr.Zero)
            {
                PowerInkWindow.Instance.Activate();
            }
            else
            {
                CNativeWIN32.SetForegroundWindow(MainWindowHwnd);
            }
        }

        /// <summary>
        /// True only while a camera process is tracked; it becomes false when the Exited handler or
        /// the setter clears m_camProc.
        /// </summary>
        public bool IsCamExist
        {
            get
            {
                return m_camProc == null ? false : true;
            }
        }

        /// <summary>
        /// Writes a three-line config.txt under Documents\ContentsLibrary: the width, the height
        /// and the URL, with the URL not followed by a line break. It then opens the first item
        /// that exists among a desktop shortcut, a Start menu Programs shortcut and
        /// ContentsLibraryXP.html under the app root. The Process is returned whether or not it
        /// started, so callers cannot assume it is running.
        /// </summary>
        public Process CheckCurrentFile(Size m_wndSize, string strUrl)
        {

            string szDir = "";
            string szRootDir = "";
            string szFullDir = "";
            string szDesktopLink = "";
            string szStartMenuLink = "";
            string szBaseDir = Utils.SEPA + "ContentsLibrary" + Utils.SEPA;
            string szBaseDir2 = Utils.SEPA + "ContentsLib" + Utils.SEPA;
            string szConfigFile = Utils.SEPA + "config.txt";

            int isWindows = 0;
            isWindows = CheckMultiTouch();

            StringBuilder sborp = new StringBuilder(260);

            // Personal is CSIDL_PERSONAL, the user's Documents folder.
            SHGetFolderPath(IntPtr.Zero,
                            (int)SpecialFolderType.Personal,
                            IntPtr.Zero,
                            0,
                            sborp);

            szDir = sborp.ToString();

            szFullDir = string.Format("{0}{1}", szDir, szBaseDir);

            // 디렉토리 없으면 생성
            if (!Directory.Exists(szFullDir))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(szFullDir);
            }

            // The "#" custom format rounds to a whole number: 1024.6 becomes "1025". A zero width
            // gives an empty line, because "#" prints nothing for zero.
            string stgWidth = string.Format("{0:#}", (double)m_wndSize.Width);
            string stgHeight = string.Format("{0:#}", (double)m_wndSize.Height);
            string szFullPath = string.Format("{0}{1}", szFullDir, szConfigFile);

            // Overwrites any previous file (append false). ASCII encoding turns every non-ASCII
            // character in the URL into '?'.
            StreamWriter sw = new StreamWriter(szFullPath, false, System.Text.Encoding.ASCII);

            sw.WriteLine(stgWidth);
            sw.WriteLine(stgHeight);
            sw.Write(strUrl);
            sw.Close();

            // Clear resets Length to zero and keeps the 260-character capacity for the next
            // SHGetFolderPath call.
            sborp.Clear();

            // jalroRia 바로가기 위치(바탕화면)
            // 확장성을 위해서 메뉴의 상위항목에 포함해서 검사
            SHGetFolderPath(IntPtr.Zero,
                            (int)SpecialFolderCSIDL.CSIDL_DESKTOPDIRECTORY,
                            IntPtr.Zero,
                            0,
                            sborp);

            szDir = sborp.ToString();

            if (isWindows != 0)
            {
                szDesktopLink = string.Format("{0}{1}{2}", szDir, Utils.SEPA, "ContentsLibrary Application XP.lnk");
            }
            else
            {
                szDesktopLink = string.Format("{0}{1}{2}", szDir, Utils.SEPA, "ContentsLibrary Application XP.lnk");
            }

            sborp.Clear();

            // jalroRia 바로가기 위치(시작 메뉴)
            // 확장성을 위해서 메뉴의 상위항목에 포함해서 검사
            SHGetFolderPath(IntPtr.Zero,
                            (int)SpecialFolderCSIDL.CSIDL_STARTMENU,
                            IntPtr.Zero,
                            0,
                            sborp);

            szDir = sborp.ToString();

            if (isWindows != 0)
            {
                szStartMenuLink = string.Format("{0}{1}{2}", szDir, Utils.SEPA + @"Programs" + Utils.SEPA, "ContentsLibrary Application XP.lnk");
            }
            else
            {
                szStartMenuLink = string.Format("{0}{1}{2}", szDir, Utils.SEPA + @"Programs" + Utils.SEPA, "ContentsLibrary Application XP.lnk");
            }

            // 프로그램 폴더 밑의 파일 경로
            szDir = RegiHelperSrc.Instance.AppRootPath;

            if (isWindows != 0)
            {
                szRootDir = string.Format("{0}{1}{2}", szDir, szBaseDir2, "ContentsLibraryXP.html");
            }
            else
            {
                szRootDir = string.Format("{0}{1}{2}", szDir, szBaseDir2, "ContentsLibraryXP.html");
            }

            int parWnd = (int)FindWindow(null, JALRORIA_TITLE);
            // Opening a .lnk or .html path needs shell execution, and StartInfo leaves
            // UseShellExecute at its default.
            Process p = new Process();

            if (File.Exists(szDesktopLink))
            {
                p.StartInfo.FileName = szDesktopLink;
            }
            else if (File.Exists(szStartMenuLink))
            {
                p.StartInfo.FileName = szStartMenuLink;
            }
            else
            {
                p.StartInfo.FileName = szRootDir;
            }

            // Win32Exception is thrown when the shell cannot open the file. It is reported in a
            // message box with the file name and the main window's title as caption, and any other
            // exception propagates.
            try
            {
                p.Start();
            }
            catch (Win32Exception)
            {
                MessageBox.Show(p.StartInfo.FileName + "파일을 찾을 수 없습니다.", Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return p;
        }

        /// <summary>
        /// Maps the running OS to a touch level: 0 for none, 1 for Vista, 2 for Windows 7. Only NT
        /// version 6.0 gives 1 and only 6.1 gives 2. Every other version, including 6.2 and higher
        /// major versions such as 10, falls through and returns 0. Example: Major 6, Minor 1 takes
        /// the case 1 branch and returns 2.
        /// </summary>
        public int CheckMultiTouch()
        {
            OperatingSystem os = Environment.OSVersion;
            // 윈도우 OS 가 아닐 경우 
            // 기타 90 
            // 95 40 
            // 98 41 
            // Me 49 
            // NT 4 
            // 2000 50 
            // Xp 51 
            // 2003 52 
            // Vista 60 
            // 7 61 

            int isMulti = 0; // 0 터치 없음, 1 Vista, 2 7이상
            switch (os.Platform)
            {
                // The Windows 9x branches only name each version; the result stays 0 for all of
                // them.
                case PlatformID.Win32Windows:
                    isMulti = 0;
                    if (os.Version.Major == 4)
                    {
                        switch (os.Version.Minor)
                        {
                            case 0:
                                //win95;
                                break;
                            case 10:
                                //win98;
                                break;
                            case 90:
                                //winMe;
                                break;
                        }
                    }
                    break;
                case PlatformID.Win32NT:
                    if (os.Version.Major == 4)
                    {
                        //winNT4;
                        isMulti = 0;
                    }
                    else if (os.Version.Major == 5)
                    {
                        isMulti = 0;

                        switch (os.Version.Minor)
                        {
                            case 0:
                                //win2000;
                                break;
                            case 1:
                                //winXP;
                                break;
                            case 2:
                                //win2003;
                                break;
                        }
                    }
                    else if (os.Version.Major == 6)
                    {
                        switch (os.Version.Minor)
                        {
                            case 0:
                                //winVista;
                                isMulti = 1;
                                break;
                            case 1:
                                //win7;
                                isMulti = 2;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
            }

            return isMulti;
        }


        /// <summary>
        /// Closes the recorder window, found the same way as in SendRecordSwap, and the window in
        /// m_hCamWnd, using queued SC_CLOSE commands without waiting for either to exit.
        /// </summary>
        public void Close_ExpendApp()
        {
            int recHwnd;

            if (SCREEN_REC_TITLE == "Power Recorder")
            {
                CNativeWIN32.level = 0;
                recHwnd = FindWindowLike2();
            }
            else
            {
                recHwnd = (int)FindWindow(null, SCREEN_REC_TITLE);
            }

            if (recHwnd > 0)
            {
                CExpendAppLink.PostMessage(recHwnd, CExpendAppLink.WM_SYSCOMMAND, CExpendAppLink.SC_CLOSE, 0);
            }

            if (m_hCamWnd > 0)
            {
                CExpendAppLink.PostMessage(m_hCamWnd, CExpendAppLink.WM_SYSCOMMAND, CExpendAppLink.SC_CLOSE, 0);
            }
        }

        /// <summary>
        /// Deletes the files in directory that match searchPattern, without looking into
        /// subfolders. An exception on any file stops the loop and leaves the remaining files in
        /// place.
        /// </summary>
        private void RemoveFiles(string directory, string searchPattern)
        {
            string[] files = Directory.GetFiles(directory, searchPattern);
            foreach (string f in files)
            {
                File.Delete(f);
            }
        }


        /// <summary>
        /// Returns the Windows Fonts folder through CSIDL_FONTS, using the same call
        /// GetSpecialFolder makes.
        /// </summary>
        private static string GetFontsDirectory()
        {
            StringBuilder sb = new StringBuilder(260);

            // Font 디렉토리
            int nFolder = (int)CExpendAppLink.SpecialFolderCSIDL.CSIDL_FONTS; //20;

            // SHGetFolderPath writes up to MAX_PATH (260) characters into the buffer.
            SHGetFolderPath(IntPtr.Zero, nFolder, IntPtr.Zero, 0, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Returns whatever path SHGetFolderPath wrote into the buffer. The HRESULT is not checked,
        /// so callers should check for an empty string, for example with a virtual folder that has
        /// no file-system path.
        /// </summary>
        public static string GetSpecialFolder(SpecialFolderCSIDL folder)
        {
            StringBuilder sb = new StringBuilder(260);

            SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, sb);

            return sb.ToString();
        }


        #region Native

        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout: a pointer-sized tag, a byte count and a data
        /// pointer. lpData is marshaled as a temporary ANSI string that lives only for the length
        /// of the call, which is why it is sent with the blocking SendMessage rather than posted.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        #endregion
    }
    #endregion
}
