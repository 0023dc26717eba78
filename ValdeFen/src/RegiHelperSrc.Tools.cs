using Microsoft.Win32;

namespace ValdeFen
{
    // Settings of the helper programs' link (CExpendAppLink).
    public partial class RegiHelperSrc
    {
        /// <summary>Windows' per-program compatibility flags (HKEY_CURRENT_USER).</summary>
        public const string APPCOMPAT_LAYERS_KEY = @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers";

        /// <summary>
        /// Turns Windows' high-DPI scaling off for the given program, so that a helper program that
        /// records the screen sees it in real pixels (the "HIGHDPIAWARE" compatibility flag).
        /// </summary>
        public static void HighDPINotApply(string exePath)
        {
            RegistryKey lk = Registry.CurrentUser.OpenSubKey(APPCOMPAT_LAYERS_KEY, true);
            if (lk == null)
            {
                lk = Registry.CurrentUser.CreateSubKey(APPCOMPAT_LAYERS_KEY);
            }
            string flags = (string)lk.GetValue(exePath, "");
            if (flags.IndexOf("HIGHDPIAWARE") < 0)
            {
                lk.SetValue(exePath, (flags == "" ? "~" : flags) + " HIGHDPIAWARE");
            }
            lk.Close();
        }
    }
}
