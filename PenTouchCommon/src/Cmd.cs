using System;
using System.Globalization;

namespace PenTouchCommon
{
    /// <summary>
    /// The switches of the program's command line, read once at the start by Read.
    /// </summary>
    public static class Cmd
    {
        /// <summary>/mode:board|windows|presentation — the mode the menus start in.</summary>
        public static MYBOARD_MODE firstBoardMode = MYBOARD_MODE.MODE_BOARD;
        /// <summary>/doc — import documents with the first page settings, without asking.</summary>
        public static bool useFirstDoc;
        /// <summary>/ser:SERIAL — the serial the registration window fills in.</summary>
        public static string CmdSer = "";
        /// <summary>/serauto — the registration window registers CmdSer by itself.</summary>
        public static bool CmdSerAutoClick;
        /// <summary>/check — check mode; the update check sets it too.</summary>
        public static bool CmdCheckMode;
        /// <summary>/noupdate — no update check.</summary>
        public static bool CmdNoUpdate;
        /// <summary>/log — the bottom bar's colour match writes its candidates to the console.</summary>
        public static bool CmdLog;
        /// <summary>/old — start the screen recorder in its old form.</summary>
        public static bool CmdOld;
        /// <summary>/rec:FILE, /width:, /height:, /fr:, /fromat: — the screen recorder's file and format.</summary>
        public static string CmdRecFileName = "";
        public static string CmdWdt = "";
        public static string CmdHei = "";
        public static string CmdFra = "";
        public static string CmdFmt = "";
        /// <summary>Set once the recorder's movie has been saved.</summary>
        public static bool isMovieSaved;

        /// <summary>Reads the switches of args; an unknown one is left alone.</summary>
        public static void Read(string[] args)
        {
            foreach (string arg in args)
            {
                if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
                    continue;
                string name = arg.Substring(1), value = "";
                int colon = name.IndexOf(':');
                if (colon >= 0)
                {
                    value = name.Substring(colon + 1).Trim('"');
                    name = name.Substring(0, colon);
                }
                switch (name.ToLower(CultureInfo.InvariantCulture))
                {
                    case "mode":
                        switch (value.ToLower(CultureInfo.InvariantCulture))
                        {
                            case "windows": firstBoardMode = MYBOARD_MODE.MODE_WINDOWS; break;
                            case "presentation": firstBoardMode = MYBOARD_MODE.MODE_PRESENTATION; break;
                            default: firstBoardMode = MYBOARD_MODE.MODE_BOARD; break;
                        }
                        break;
                    case "doc": useFirstDoc = true; break;
                    case "ser": CmdSer = value; break;
                    case "serauto": CmdSerAutoClick = true; break;
                    case "check": CmdCheckMode = true; break;
                    case "noupdate": CmdNoUpdate = true; break;
                    case "log": CmdLog = true; break;
                    case "old": CmdOld = true; break;
                    case "rec": CmdRecFileName = value; break;
                    case "width": CmdWdt = value; break;
                    case "height": CmdHei = value; break;
                    case "fr": CmdFra = value; break;
                    case "fromat": CmdFmt = value; break;
                }
            }
        }
    }
}
