using System.Globalization;
using Localization;

namespace ValdeFen
{
    /// <summary>
    /// The education background of the main window, made in the program's language: after a
    /// language change the settings window drops it (PowerInkWindow.pEducationBG = null) and has it
    /// made again.
    /// </summary>
    public class EducationBG
    {
        public readonly CultureInfo Culture = LocalizationManager.CurrentCulture;

        public static void doEducationBackgroundInit()
        {
            if (PowerInkWindow.Instance.pEducationBG == null)
                PowerInkWindow.Instance.pEducationBG = new EducationBG();
        }
    }
}
