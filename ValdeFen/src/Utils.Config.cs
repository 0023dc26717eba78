using Microsoft.Win32;

namespace ValdeFen
{
    // Members of Utils that only the settings window (wndConfig) uses.
    static partial class Utils
    {
        /// <summary>
        /// The .NET Framework versions the registry names (NDP keys), one a line; 4.5 and later as
        /// the release of "v4\Full".
        /// </summary>
        public static string GetNetFrameVersionFromRegistry()
        {
            string result = "";
            using (RegistryKey ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                if (ndp == null)
                    return result;
                foreach (string name in ndp.GetSubKeyNames())
                {
                    if (!name.StartsWith("v"))
                        continue;
                    using (RegistryKey key = ndp.OpenSubKey(name))
                    {
                        string version = key.GetValue("Version", "") as string;
                        if (!string.IsNullOrEmpty(version))
                            result += name + " " + version + "\n";
                    }
                }
                using (RegistryKey full = ndp.OpenSubKey(@"v4\Full"))
                {
                    if (full != null)
                        result += @"v4\Full " + full.GetValue("Version", "") + " (release " + full.GetValue("Release", "") + ")\n";
                }
            }
            return result;
        }
    }
}
