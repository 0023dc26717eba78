using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PenTouchCommon
{
    // Members of CNativeWIN32 that the helper programs' link uses (CExpendAppLink: web cam,
    // on-screen keyboard, recorder).
    public static partial class CNativeWIN32
    {
        /// <summary>Search depth of the window look-ups; the callers reset it before a search.</summary>
        public static int level;

        /// <summary>The process that owns the window the last FindWindowByTitle found (null when none).</summary>
        public static Process LastestProcess;

        /// <summary>A window rectangle in screen pixels, as GetWindowRect fills it.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rectangle32
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>ShowWindow commands.</summary>
        public enum SW
        {
            SW_HIDE = 0,
            SW_SHOW = 5
        }

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowTools(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern int GetWindowThreadProcessIdTools(IntPtr hWnd, out int processId);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle32 rect);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, SW cmd);

        /// <summary>
        /// The top-level window of the given class (null: any) and title; IntPtr.Zero when there is
        /// none. Keeps the window's process in LastestProcess.
        /// </summary>
        public static IntPtr FindWindowByTitle(string className, string title)
        {
            IntPtr hWnd = FindWindowTools(className, title);
            LastestProcess = null;
            if (hWnd != IntPtr.Zero)
            {
                int pid;
                GetWindowThreadProcessIdTools(hWnd, out pid);
                try
                {
                    LastestProcess = Process.GetProcessById(pid);
                }
                catch (ArgumentException)
                {
                }
            }
            return hWnd;
        }
    }
}
