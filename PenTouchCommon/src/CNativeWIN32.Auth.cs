using System;
using System.Runtime.InteropServices;

namespace PenTouchCommon
{
    // Members of CNativeWIN32 that the licence registration uses (wndConfig, CAuthServer).
    public static partial class CNativeWIN32
    {
        /// <summary>Messages sent to the local USB auth server's message window.</summary>
        public enum WM_Message
        {
            WM_WAKEUP_AUTHSVR = 0x0400 + 1   // WM_USER + 1
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        public static int SendMessage(IntPtr hWnd, WM_Message msg, int wParam, IntPtr lParam)
        {
            return (int)SendMessage(hWnd, (int)msg, wParam, lParam);
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        private static readonly IntPtr HWND_MESSAGE = new IntPtr(-3);

        /// <summary>
        /// Finds a window whose class or title is the given name, among the top-level windows and
        /// the message-only windows (the auth server's window is a message window). parentTitle and
        /// title narrow the search when given. IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr FindWindowLike(string parentTitle, IntPtr hwndChildAfter, string name, string title)
        {
            IntPtr parent = IntPtr.Zero;
            if (parentTitle != null)
            {
                parent = FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, parentTitle);
                if (parent == IntPtr.Zero)
                    return IntPtr.Zero;
            }
            IntPtr[] parents = parent != IntPtr.Zero ? new[] { parent } : new[] { IntPtr.Zero, HWND_MESSAGE };
            foreach (IntPtr p in parents)
            {
                IntPtr found = FindWindowEx(p, hwndChildAfter, name, title);
                if (found == IntPtr.Zero && title == null)
                    found = FindWindowEx(p, hwndChildAfter, null, name);
                if (found != IntPtr.Zero)
                    return found;
            }
            return IntPtr.Zero;
        }

        /// <summary>The NetBIOS name of this computer (what GetComputerName gives).</summary>
        public static string GetComputerName()
        {
            return Environment.MachineName;
        }
    }
}
