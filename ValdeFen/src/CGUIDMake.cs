using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The machine code (from the network card's MAC address), the form of a serial per serial
    /// mode, the hash of the usage report's rows, and the auth file that keeps the registered serial
    /// and code. MakeAuthCode stands in for the licence issuer's auth-code algorithm, which is not in
    /// this source: like the licence-server stand-in it refuses, so no auth code matches.
    /// </summary>
    public class CGUIDMake
    {
        private static CGUIDMake m_Instance;
        public static CGUIDMake Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new CGUIDMake();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// The MAC address of the first working network card that is not a loopback or tunnel, as
        /// 12 hex digits; string.Empty when there is none.
        /// </summary>
        public string GetMACAddress()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback
                        || nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                        continue;
                    byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                    if (mac.Length == 6)
                        return BitConverter.ToString(mac).Replace("-", "");
                }
            }
            catch (NetworkInformationException)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// The machine code the user sees and the server gets: the MD5 of the MAC address, its first
        /// 16 hex digits in four groups ("XXXX-XXXX-XXXX-XXXX"). "" when there is no network card.
        /// Also keeps the whole MD5 in Data.mguid_md5 (the usage report's file name).
        /// </summary>
        public string MakeMachineode()
        {
            string mac = GetMACAddress();
            if (mac.Length == 0)
            {
                return "";
            }
            string md5 = CNativeWIN32.GetMD5(mac);
            Data.mguid_md5 = md5.ToLower();
            return md5.Substring(0, 4) + "-" + md5.Substring(4, 4) + "-" + md5.Substring(8, 4) + "-" + md5.Substring(12, 4);
        }

        /// <summary>
        /// Stands in for the licence issuer's algorithm of the auth code that belongs to a serial on
        /// one machine; that algorithm is not in this source, so this stand-in refuses: it yields
        /// null, which no code equals. Every caller compares it with a code that is there (the typed
        /// code, the auth file's line, the server's reply), so none of them matches it.
        /// </summary>
        public string MakeAuthCode(string serial, string machineCode)
        {
            return null;
        }

        /// <summary>
        /// Whether the serial has the form of the given serial mode (F, G, I, J, K or L): groups of
        /// four capital letters or digits joined by '-', four or five groups, the first character the
        /// mode's letter.
        /// </summary>
        public static bool IsSerialForm(string serial, char mode)
        {
            return serial != null && Regex.IsMatch(serial, "^" + mode + "[0-9A-Z]{3}(-[0-9A-Z]{4}){3,4}$");
        }

        /// <summary>The hash of a usage report's row (MD5, 32 hex digits).</summary>
        public static string GetHash(string text)
        {
            return CNativeWIN32.GetMD5(text);
        }

        /// <summary>Keeps the registered serial and its code in the auth file (line 1, line 2).</summary>
        public static void Save_AuthInfoCore(string serial, string code)
        {
            string path = PowerInkWindow.Instance.AuthPathFile2;
            try
            {
                File.WriteAllLines(path, new string[] { serial, code });
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "\n" + path, RegiHelperSrc.Instance.OemProductTitle,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
        }
    }
}
