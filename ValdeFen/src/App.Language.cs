using System.Globalization;
using System.Threading;
using Localization;

namespace ValdeFen
{
    public partial class App
    {
        /// <summary>The languages of the settings window's language list, by index.</summary>
        public static readonly string[] Languages = { "en-US", "ko-KR", "zh-CN", "ja-JP", "ru-RU", "es-ES", "fr-FR", "ar-SA", "th-TH", "mn-MN" };

        /// <summary>
        /// Makes the language of the index (RegiHelperSrc.LanguageIndex; -1, not chosen yet, and
        /// any other index out of the list: English) the program's language.
        /// </summary>
        public static void SetupLanguage(int index)
        {
            CultureInfo culture = new CultureInfo(index >= 0 && index < Languages.Length ? Languages[index] : "en-US");
            LocalizationManager.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
