using System;
using System.Net;
using PenTouchCommon;

namespace ValdeFen
{
    // Members of Utils that the licence registration uses (CAuthServer, wndConfig).
    static partial class Utils
    {
        /// <summary>
        /// URL-encodes the text as UTF-8 for a query value. nStart: the index the encoding starts
        /// at (the part before it is kept as it is).
        /// </summary>
        public static string Utf8Encode(string text, int nStart)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            return text.Substring(0, nStart) + Uri.EscapeDataString(text.Substring(nStart));
        }

        /// <summary>A dotted IPv4 address ("127.0.0.1") as its four bytes.</summary>
        public static byte[] Ip2Byetes(string ip)
        {
            string[] parts = ip.Trim().Split('.');
            if (parts.Length != 4)
                throw new FormatException("not an IPv4 address: " + ip);
            byte[] bytes = new byte[4];
            for (int i = 0; i < 4; i++)
                bytes[i] = byte.Parse(parts[i]);
            return bytes;
        }

        /// <summary>Today as yyyyMMdd.</summary>
        public static string nowYYYYMMDD()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>Today as yyyyMMdd (the date the TSO server puts into its hash).</summary>
        public static string getYYYYMMDD()
        {
            return nowYYYYMMDD();
        }

        /// <summary>The MD5 of the text's UTF-8 bytes as 32 lower-case hex digits.</summary>
        public static string GetMD5(string text)
        {
            return CNativeWIN32.GetMD5(text).ToLower();
        }

        /// <summary>
        /// Tells the TSO (cloud) server of an event of this computer (kind "A", value "1": the
        /// program was registered), in the background; a failure is ignored.
        /// </summary>
        public static void sendLogToTso(string kind, string value)
        {
            string url = string.Format("http://{0}:80/api_pen/log.jsp?kind={1}&val={2}&mac={3}&dt={4}",
                RegiHelperSrc.Instance.TSO_con_domain, Utf8Encode(kind, 0), Utf8Encode(value, 0),
                Utf8Encode(CNativeWIN32.GetComputerName(), 0), nowYYYYMMDD());
            WebClient client = new WebClient();
            client.DownloadStringCompleted += (s, e) => client.Dispose();
            client.DownloadStringAsync(new Uri(url));
        }
    }
}
