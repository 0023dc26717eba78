using System;
using System.Diagnostics;
using System.IO;
using System.Management;

namespace PenTouchCommon
{
    // Members of Utils that only the settings window (wndConfig) uses: facts of the machine.
    public static partial class Utils
    {
        /// <summary>The serial numbers of the machine's volumes, one "C:=1A2B3C4D" a line.</summary>
        public static string getVolumnSerial()
        {
            string result = "";
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, VolumeSerialNumber FROM Win32_LogicalDisk"))
                {
                    foreach (ManagementObject disk in searcher.Get())
                        result += disk["Name"] + "=" + disk["VolumeSerialNumber"] + Environment.NewLine;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>The output of "ipconfig /all" ("" where it cannot run).</summary>
        public static string getIpconifgAll()
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("ipconfig", "/all");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
