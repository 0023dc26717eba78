using System;
using System.Diagnostics;
using Microsoft.Win32;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace ValdeFen
{
    /// <summary>
    /// The PowerPoint side of the program's presentation mode: the PowerPoint instance a slide
    /// show runs in (objApp, null when none runs), the slide shown last, and the repairs the
    /// PowerPoint import needs (a stale type-library registration, leftover PowerPoint processes).
    /// </summary>
    public class CPPTMake
    {
        /// <summary>The presentation mode's controller while one exists.</summary>
        public static CPPTMake Instance;

        /// <summary>The PowerPoint instance of the running slide show; null when none runs.</summary>
        public static PowerPoint.Application objApp;

        /// <summary>The one-based slide the slide show showed last.</summary>
        public static int nLatestPage;

        // The PowerPoint object library ({91493440-5A91-11CF-8700-00AA0060263B}). Error 8002801D
        // (TYPE_E_LIBNOTREGISTERED) comes from a registration whose file is gone, left behind by
        // another Office version.
        const string PPT_TYPELIB = @"TypeLib\{91493440-5A91-11CF-8700-00AA0060263B}";

        /// <summary>
        /// Removes the PowerPoint type-library versions whose registered file no longer exists,
        /// for the current user and, where the rights allow, for the machine. True when one was
        /// removed, so that the conversion can be tried again.
        /// </summary>
        public static bool repair8002801d()
        {
            bool repaired = false;
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                try
                {
                    using (RegistryKey lib = root.OpenSubKey(@"Software\Classes\" + PPT_TYPELIB, true))
                    {
                        if (lib == null)
                            continue;
                        foreach (string version in lib.GetSubKeyNames())
                        {
                            if (!VersionFileExists(lib, version))
                            {
                                lib.DeleteSubKeyTree(version);
                                repaired = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("repair8002801d: " + ex.Message);
                }
            }
            return repaired;
        }

        // A version is sound when one of its locale keys names an existing win32/win64 file.
        static bool VersionFileExists(RegistryKey lib, string version)
        {
            using (RegistryKey ver = lib.OpenSubKey(version))
            {
                if (ver == null)
                    return false;
                foreach (string lcid in ver.GetSubKeyNames())
                {
                    foreach (string platform in new[] { "win32", "win64" })
                    {
                        using (RegistryKey file = ver.OpenSubKey(lcid + "\\" + platform))
                        {
                            string path = file == null ? null : file.GetValue("") as string;
                            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(Environment.ExpandEnvironmentVariables(path)))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ends every PowerPoint process (POWERPNT); with bWaitExit, waits up to three seconds for
        /// each to be gone so that the files it held can be used.
        /// </summary>
        public static void POWERPNTkill(bool bWaitExit)
        {
            foreach (Process p in Process.GetProcessesByName("POWERPNT"))
            {
                try
                {
                    p.Kill();
                    if (bWaitExit)
                        p.WaitForExit(3000);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("POWERPNTkill: " + ex.Message);
                }
            }
        }
    }
}
