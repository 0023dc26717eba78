using System;
using System.Text;
using System.Windows;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// Small helpers of the program: the path separator, number and point parsing, and the message
    /// boxes (titled with the product's name). The members that only one part uses are in
    /// Utils.Auth.cs and Utils.Config.cs beside this file.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>The separator of folder names in paths (and of registry key names).</summary>
        public static readonly string SEPA = System.IO.Path.DirectorySeparatorChar.ToString();

        private static readonly Random random = new Random();

        /// <summary>The number in text, read by CNativeWIN32.ToDouble (whatever the culture); p when it is none.</summary>
        public static double ToDouble(string strValue, double p)
        {
            return CNativeWIN32.ToDouble(strValue, p);
        }

        /// <summary>A point from its text, "X;Y" (as MainMenuLocation stores it) or "X,Y" (SubUtils.toPoint).</summary>
        public static Point toPoint(string s)
        {
            return SubUtils.toPoint(s);
        }

        /// <summary>A random whole number from min up to (not including) max.</summary>
        public static int randomInt(int min, int max)
        {
            lock (random)
            {
                return random.Next(min, max);
            }
        }

        /// <summary>True while the program runs under a debugger.</summary>
        public static bool isDebugMode()
        {
            return System.Diagnostics.Debugger.IsAttached;
        }

        public static byte[] StringToByteUTF8(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        /// <summary>The text in the system's ANSI code page.</summary>
        public static byte[] StringToByteANSI(string s)
        {
            return Encoding.Default.GetBytes(s);
        }

        private static string Caption
        {
            get { return RegiHelperSrc.Instance.OemProductTitle; }
        }

        public static void MessageBoxShow(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButton.OK);
        }

        public static void MessageBoxShowI(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void MessageBoxShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult MessageBoxShowYN(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult MessageBoxShowOC(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButton.OKCancel);
        }

        public static MessageBoxResult MessageBoxShowOCQ(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButton.OKCancel, MessageBoxImage.Question);
        }
    }
}
