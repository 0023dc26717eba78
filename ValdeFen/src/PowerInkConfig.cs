using System;
using System.IO;
using Microsoft.Win32;

namespace ValdeFen
{
    /// <summary>
    /// The board's own configuration: where board data and the program live, and the page
    /// navigator's options. Kept apart from RegiHelperSrc's settings, under the subkey
    /// PowerInkConfig of the program's registry key (HKEY_CURRENT_USER\App.REG_KEY).
    /// </summary>
    public static partial class PowerInkConfig
    {
        public const string REG_SUBKEY = "PowerInkConfig";

        /// <summary>The key the values are kept under; tests may point it elsewhere.</summary>
        public static string RegKey = App.REG_KEY + "\\" + REG_SUBKEY;

        static object getValue(string name, object defaultValue)
        {
            using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(RegKey))
            {
                return reg.GetValue(name, defaultValue);
            }
        }

        static void setValue(string name, object value)
        {
            using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(RegKey))
            {
                reg.SetValue(name, value);
            }
        }

        static bool getBool(string name, bool defaultValue)
        {
            bool b;
            return bool.TryParse(Convert.ToString(getValue(name, defaultValue)), out b) ? b : defaultValue;
        }

        /// <summary>
        /// Folder of the board files (.bdf), page thumbnails and import work folders. Defaults to
        /// the ValdeFen folder in the user's documents.
        /// </summary>
        public static string DataRootPath
        {
            get
            {
                string s = getValue("DataRootPath", "") as string;
                if (string.IsNullOrEmpty(s))
                {
                    s = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ValdeFen");
                }
                return s;
            }
            set { setValue("DataRootPath", value); }
        }

        /// <summary>The folder the program runs from (width.png, height.png, helper programs).</summary>
        public static string AppRootPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }

        /// <summary>-1 asks for the language once at the next start.</summary>
        public static int LanguageIndex
        {
            get
            {
                int i;
                return int.TryParse(Convert.ToString(getValue("LanguageIndex", -1)), out i) ? i : -1;
            }
            set { setValue("LanguageIndex", value); }
        }

        public static bool IsTouchRotateEnabled
        {
            get { return getBool("IsTouchRotateEnabled", true); }
            set { setValue("IsTouchRotateEnabled", value.ToString()); }
        }

        /// <summary>The page navigator stays open instead of hiding after the pointer leaves it.</summary>
        public static bool PageExplorerStayOpen
        {
            get { return getBool("PageExplorerStayOpen", false); }
            set { setValue("PageExplorerStayOpen", value.ToString()); }
        }

        /// <summary>Page thumbnails show the live page through a VisualBrush.</summary>
        public static bool UseVisualBrushInPageExplorer
        {
            get { return getBool("UseVisualBrushInPageExplorer", false); }
            set { setValue("UseVisualBrushInPageExplorer", value.ToString()); }
        }
    }
}
