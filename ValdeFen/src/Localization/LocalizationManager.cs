using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Localization
{
    /// <summary>
    /// The program's texts: LocalizationProvider.GetValue(key) gives the text of a key in the string
    /// table (Strings.txt, embedded: one "key=text" a line, "\n" for a line break), CurrentCulture
    /// the language chosen with App.SetupLanguage.
    /// </summary>
    public static class LocalizationManager
    {
        private static CultureInfo currentCulture = new CultureInfo("en-US");
        private static readonly LocalizationProvider provider = new LocalizationProvider();

        public static CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set { currentCulture = value ?? new CultureInfo("en-US"); }
        }

        public static LocalizationProvider LocalizationProvider
        {
            get { return provider; }
        }
    }

    public class LocalizationProvider
    {
        private Dictionary<string, string> table;

        /// <summary>The text of the key; a key the table lacks gives the key itself.</summary>
        public object GetValue(string key)
        {
            if (table == null)
                table = Load(typeof(LocalizationProvider).Assembly.GetManifestResourceStream("ValdeFen.Localization.Strings.txt"));
            string text;
            return key != null && table.TryGetValue(key, out text) ? text : key;
        }

        public static Dictionary<string, string> Load(Stream stream)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (stream == null)
                return result;
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0 || line.StartsWith("#"))
                        continue;
                    result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
                }
            }
            return result;
        }
    }
}
