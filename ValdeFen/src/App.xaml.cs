using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using Microsoft.Win32;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The start: reads the command line into Cmd, opens the settings under the program's registry
    /// key, sets the edition, then shows the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The program's settings key, under HKEY_CURRENT_USER.</summary>
        public const string REG_KEY = @"Software\ValdeFen\ValdeFen";
        public const string DEFAULT_SECTION = "Settings";
        /// <summary>The folder the program shares with every user of the machine.</summary>
        public static readonly string DIR_PUBLIC_APP_CERTIFICATION =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValdeFen");
        public static readonly string DIR_PUBLIC_APP_CERTIFICATION_ENV_INI = Path.Combine(DIR_PUBLIC_APP_CERTIFICATION, "env.ini");
        public static IniFile inifile = new IniFile(DIR_PUBLIC_APP_CERTIFICATION_ENV_INI);

        /// <summary>Set with a message where the program cannot go on; the start then ends it.</summary>
        public static bool doShutdown;
        public static string strReserveShowErrorMsg = "";
        /// <summary>True when started with /runas:true, as the relaunch with administrator rights.</summary>
        public static bool IsAdminRunAs;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Cmd.Read(e.Args);
            IsAdminRunAs = e.Args.Any(a => a.Equals("/runas:true", StringComparison.OrdinalIgnoreCase));

            RegHelperCom.setStrKey(REG_KEY);
            RegHelperCom.enumProductMode edition = ReadEdition(e.Args, Registry.CurrentUser.CreateSubKey(REG_KEY).GetValue("ProductMode", "") as string);
            RegHelperCom.setProductMode(edition);
            RegiHelperSrc.ProductMode = edition;

            PowerInkWindow window = new PowerInkWindow();
            MainWindow = window;
            if (doShutdown)
            {
                MessageBox.Show(strReserveShowErrorMsg, window.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
                return;
            }
            window.Show();
        }

        /// <summary>
        /// The edition named by /edition:NAME, else by the setting, else IWB_Touch (the edition
        /// whose main menu this program holds).
        /// </summary>
        public static RegHelperCom.enumProductMode ReadEdition(string[] args, string setting)
        {
            RegHelperCom.enumProductMode mode;
            string arg = args.LastOrDefault(a => a.StartsWith("/edition:", StringComparison.OrdinalIgnoreCase));
            if (arg != null && Enum.TryParse(arg.Substring("/edition:".Length), true, out mode))
                return mode;
            if (!string.IsNullOrEmpty(setting) && Enum.TryParse(setting, true, out mode))
                return mode;
            return RegHelperCom.enumProductMode.IWB_Touch;
        }

        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>True when the user is not an administrator, so running as one cannot be asked for.</summary>
        public static bool ByNotAdminRights()
        {
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            return !IsAdministrator() && !id.Groups.Any(g => g.Value == "S-1-5-32-544");
        }
    }
}
