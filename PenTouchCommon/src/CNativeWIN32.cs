using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace PenTouchCommon
{
    /// <summary>The show commands of ShellExecute and ShowWindow (SW_*), by their Win32 numbers.</summary>
    public enum SHOW_WINDOW_CMD
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
        SW_SHOWMINIMIZED = 2,
        SW_SHOWMAXIMIZED = 3,
        SW_SHOWNOACTIVATE = 4,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_SHOWMINNOACTIVE = 7,
        SW_SHOWNA = 8,
        SW_RESTORE = 9,
        SW_SHOWDEFAULT = 10
    }

    /// <summary>
    /// Win32 and small helpers that the whole program uses: number parsing, starting documents and
    /// programs, the Windows version, touch input and the trusted zone. The members that only one
    /// part uses are in CNativeWIN32.Part.cs beside this file.
    /// </summary>
    public static partial class CNativeWIN32
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "ShellExecuteW")]
        private static extern IntPtr NativeShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        /// <summary>
        /// Opens a file, a folder or an address with the program Windows has for it (operation
        /// "open"), or runs a program. More than 32 means it started.
        /// </summary>
        public static int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd)
        {
            return (int)NativeShellExecute(new IntPtr(hwnd), lpOperation, lpFile, lpParameters, lpDirectory, nShowCmd);
        }

        /// <summary>True on Windows 8 (NT 6.2) and later.</summary>
        public static bool isWindows8
        {
            get
            {
                Version v = Environment.OSVersion.Version;
                return Environment.OSVersion.Platform == PlatformID.Win32NT && (v.Major > 6 || (v.Major == 6 && v.Minor >= 2));
            }
        }

        private const int SM_DIGITIZER = 94;
        private const int SM_MAXIMUMTOUCHES = 95;
        private const int NID_READY = 0x80;

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int nIndex);

        /// <summary>How many touches the screen takes at once (0 without a touch screen).</summary>
        public static int MaxumumTouches()
        {
            try
            {
                return GetSystemMetrics(SM_MAXIMUMTOUCHES);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>True when a touch digitizer is ready for input.</summary>
        public static bool IsMultiTouchReady()
        {
            try
            {
                return (GetSystemMetrics(SM_DIGITIZER) & NID_READY) != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static readonly Random random = new Random();
        private const string RANDOM_CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>size random capital letters and digits.</summary>
        public static string RandomString(int size)
        {
            StringBuilder sb = new StringBuilder(size);
            lock (random)
            {
                for (int i = 0; i < size; i++)
                {
                    sb.Append(RANDOM_CHARS[random.Next(RANDOM_CHARS.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Puts a web site into the current user's trusted-sites zone (zone 2), so that pages and
        /// downloads from it are not blocked: the registry's ZoneMap domain entry for its scheme.
        /// </summary>
        public static void AddSiteToZoneTrust(string site)
        {
            Uri uri;
            if (!Uri.TryCreate(site, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
                return;
            string key = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\" + uri.Host;
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(key))
            {
                rk.SetValue(uri.Scheme, 2, RegistryValueKind.DWord);
            }
        }

        /// <summary>The number in text, read by ToDouble(string, double); 0 when it is none.</summary>
        public static double ToDouble(string strValue)
        {
            return ToDouble(strValue, 0);
        }

        // 한국어 환경에서 PenTouch.MainMenu.settData.PenAdvancedData.STR_PEN_SENSITIVITY 값이 0.5, 0.02, 1.5 이여도 healthcheck 에서는 0.00005, 0.04, 5.0 처럼 4자리가 나와서 double.parse 로는 제어 할수 없음
        public static double ToDouble(string strValue, double p)
        {
            // Returns p when strValue is null, cannot be parsed in any culture tried, or parses to
            // NaN. A null string throws at StartsWith inside the try, and the method then returns
            // p, which dResult still holds.
            double dResult = p;
            try
            {
                // Values starting with "0." or "-0." are always read with en-US rules. A leading
                // zero followed by a dot is therefore a decimal fraction in every culture, so
                // "0.5" gives 0.5 even where the culture's decimal mark is a comma.
                if (strValue.StartsWith("0.") || strValue.StartsWith("-0."))
                {
                    double.TryParse(strValue, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                }
                else if (strValue.StartsWith("0,") || strValue.StartsWith("-0,"))
                {
                    // "0,5" and "-0,5" are taken as comma-decimal. The comma becomes a dot, giving
                    // 0.5 and -0.5.
                    strValue = strValue.Replace(',', '.');
                    double.TryParse(strValue, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                }
                else
                {
                    bool isParseSuccess = false;

                    // Cultures are tried in a fixed order: current, then en-US, then invariant.
                    // The first one that parses wins, and the separator check below may then
                    // replace its result. NumberStyles.Any also accepts whitespace, currency
                    // symbols, parentheses and exponents.
                    if (!isParseSuccess)
                    {
                        isParseSuccess = double.TryParse(strValue, NumberStyles.Any, CultureInfo.CurrentCulture, out dResult);
                    }

                    if (!isParseSuccess)
                    {
                        isParseSuccess = double.TryParse(strValue, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                    }

                    if (!isParseSuccess)
                    {
                        isParseSuccess = double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dResult);
                    }

                    if (!isParseSuccess)
                    {
                        dResult = p;
                    }
                    else
                    {
                        // 한국어에서 1.5 를 138(소숫점 미인식) 로 읽어 들이는 오류 수정

                        int iDot = strValue.LastIndexOf(".");
                        // Only strings with a single kind of separator are parsed again. With both
                        // a dot and a comma, or with neither, the first successful parse above
                        // stands; "1,234.5" keeps whatever the current culture gave.
                        int iComma = strValue.LastIndexOf(",");

                        if (iDot == -1 && iComma != -1)     // 2019_09_16 Utils.DoubleToString(1.5, p); 에서 콤마만 사용한 경우
                        {
                            if (iComma <= 2)   // 설정이 1.5 에서 150.0. 인경우는 제외  0 ~ 2  (2는 10.5) 
                            {
                                double dResultFixed;
                                // en-US reads the comma as a group separator, so this parse
                                // succeeds for "1,5", "10,5" and "-1,5", whose last comma sits at
                                // index 1, 2 and 2.
                                bool bParseSuccess = double.TryParse(strValue, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResultFixed);

                                if (bParseSuccess)
                                {
                                    // Where the culture's decimal mark is ".", the comma is
                                    // dropped and "1,5" becomes 15. Otherwise the comma is taken
                                    // as the decimal mark and "1,5" becomes 1.5.
                                    if (IsKoreanNumberFormatCulture())
                                    {
                                        double.TryParse(strValue.Replace(",", ""), NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                                    }
                                    else
                                    {
                                        double.TryParse(strValue.Replace(",", "."), NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                                    }

                                    // 1.500 -> 150000
                                    // 1,500 -> 1500
                                    // 1.5 -> 150
                                    // 1,5 -> 15
                                }
                            }
                        }
                        else if (iDot != -1 && iComma == -1)    // 2019_09_16 Utils.DoubleToString(1.5, p); 에서 점만 사용한 경우
                        {
                            // The Replace changes nothing here because the string has no comma;
                            // what matters is the en-US re-read. In a culture such as de-DE, where
                            // "." groups thousands, CurrentCulture reads "1.5" as 15, and this
                            // re-read gives 1.5.
                            double.TryParse(strValue.Replace(",", "."), NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out dResult);
                        }
                    }
                }

                // The text is compared with the current culture's rendering of NaN, and a match is
                // replaced by p.
                if (dResult.ToString() == "NaN")
                {
                    dResult = p;
                }
            }
            catch (Exception)
            {
            }

            return dResult;
        }

        private static System.Nullable<bool> m_IsKoreanNumberFormatCulture = null;
        private static bool IsKoreanNumberFormatCulture()
        {
            // Cached on the first call for the life of the process, so a later change of the
            // thread culture is not seen.
            if (m_IsKoreanNumberFormatCulture == null)
            {
                NumberFormatInfo nf = NumberFormatInfo.CurrentInfo;
                // True for any culture whose decimal separator is ".", en-US included.
                if (nf.NumberDecimalSeparator == ".")
                {
                    m_IsKoreanNumberFormatCulture = true;
                }
                else
                {
                    m_IsKoreanNumberFormatCulture = false;
                }
            }

            return (bool)m_IsKoreanNumberFormatCulture;
        }
    }
}
