using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Windows.Media;

namespace PenTouchCommon
{
    // Members of CNativeWIN32 that only the page navigator uses (board files, IWB files, thumbnails).
    public static partial class CNativeWIN32
    {
        /// <summary>Milliseconds since the system started (RegHelperCom.TickMillis); also makes file names unique.</summary>
        public static long TickMillis()
        {
            return RegHelperCom.TickMillis();
        }

        /// <summary>Yields the processor for a moment inside long loops.</summary>
        public static void CPUSleep()
        {
            Thread.Sleep(0);
        }

        /// <summary>Copies src to dst, overwriting it, creating dst's folder first.</summary>
        public static void FileCopy_makedir(string src, string dst)
        {
            string dir = Path.GetDirectoryName(dst);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.Copy(src, dst, true);
        }

        /// <summary>Extracts the zip archive into destDir (created when missing).</summary>
        public static void UnZip(string destDir, string zipFile)
        {
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            ZipFile.ExtractToDirectory(zipFile, destDir);
        }

        /// <summary>The local time as yyyyMMdd_HHmmss.</summary>
        public static string getYYYYMMDD_HHmmss()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>The text without the characters XML does not allow (control characters other than tab, CR, LF).</summary>
        public static string sanitizeText(string text)
        {
            if (text == null) return null;
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD)
                    || char.IsSurrogate(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>The number in text (invariant, "." decimal), or defaultValue when there is none.</summary>
        public static double parseDouble(string text, double defaultValue)
        {
            double d;
            if (!string.IsNullOrEmpty(text) && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return defaultValue;
        }

        /// <summary>
        /// A length in pixels from an SVG size: "12", "12px", "9pt" (1pt = 96/72 px), "1in",
        /// "2.54cm", "10mm"; 12 when it cannot be read.
        /// </summary>
        public static double getPixelDouble(string size)
        {
            if (string.IsNullOrEmpty(size)) return 12;
            string s = size.Trim().ToLowerInvariant();
            double factor = 1;
            string[][] units = { new[] { "px", "1" }, new[] { "pt", "1.3333333333" }, new[] { "in", "96" },
                new[] { "cm", "37.795275591" }, new[] { "mm", "3.7795275591" } };
            foreach (string[] u in units)
            {
                if (s.EndsWith(u[0]))
                {
                    s = s.Substring(0, s.Length - u[0].Length);
                    factor = double.Parse(u[1], CultureInfo.InvariantCulture);
                    break;
                }
            }
            return parseDouble(s, 12) * factor;
        }

        /// <summary>
        /// A colour from "#RRGGBB" (or "RRGGBB") with an opacity from 0 to 1; "none" and
        /// unreadable text give black.
        /// </summary>
        public static Color getRgb2Color(string rgb, string opacity)
        {
            byte a = (byte)Math.Round(Math.Max(0, Math.Min(1, parseDouble(opacity, 1))) * 255.0);
            int i;
            if (!string.IsNullOrEmpty(rgb) && int.TryParse(rgb.Trim().TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out i))
            {
                return Color.FromArgb(a, (byte)((i >> 16) & 0xFF), (byte)((i >> 8) & 0xFF), (byte)(i & 0xFF));
            }
            return Color.FromArgb(a, 0, 0, 0);
        }
    }
}
