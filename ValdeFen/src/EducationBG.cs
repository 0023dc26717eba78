namespace ValdeFen
{
    /// <summary>
    /// The education background of the main window: after a language change the settings window
    /// drops it (PowerInkWindow.pEducationBG = null) and has it made again.
    /// </summary>
    public class EducationBG
    {
        public static void doEducationBackgroundInit()
        {
            if (PowerInkWindow.Instance.pEducationBG == null)
                PowerInkWindow.Instance.pEducationBG = new EducationBG();
        }
    }
}
