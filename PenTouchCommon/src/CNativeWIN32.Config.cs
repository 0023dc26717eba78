using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace PenTouchCommon
{
    // Members of CNativeWIN32 that only the settings window (wndConfig) uses.
    public static partial class CNativeWIN32
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>Milliseconds since the system started (RegHelperCom.TickMillis).</summary>
        public static long GetTickCount64()
        {
            return RegHelperCom.TickMillis();
        }

        /// <summary>True on Windows 7 (NT 6.1) and later.</summary>
        public static bool isWindows7over
        {
            get
            {
                Version v = Environment.OSVersion.Version;
                return Environment.OSVersion.Platform == PlatformID.Win32NT && (v.Major > 6 || (v.Major == 6 && v.Minor >= 1));
            }
        }

        /// <summary>Packs the folder's files into the zip file (an older zip of that name is replaced).</summary>
        public static void doZip_move(string folder, string zipFile)
        {
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            ZipFile.CreateFromDirectory(folder, zipFile);
        }
    }
}
