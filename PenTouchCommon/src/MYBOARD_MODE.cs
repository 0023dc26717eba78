namespace PenTouchCommon
{
    /// <summary>
    /// The board and screen modes that the windows and menus switch between. The board is 0: the
    /// mode the settings start in and the one a document open goes to (ToBeWindowMode = 0).
    /// </summary>
    public enum MYBOARD_MODE
    {
        BOARD, IDLE, NORMAL, NORMAL_MODE, STANDBY,
        WhiteBoard, ELECTRONIC_BOARD, EDUWHITE_SCREEN, MODE_BOARD, MODE_BLACKNWHITE,
        WINDOW, WINDOW_SCREENBOARD, MODE_WINDOWS, EXT_WIN4_H, EXT_WIN4_W,
        PRESENTATION, MODE_PRESENTATION, PPT, PT_MODE, PENTOUCH, PenTouch, NOPENTOUCH, MODE_PEN,
        DOCUMENT, PAGE, OBJECT, KEY, CAPTURE, FREE_CAPTURE_MODE, FreeHand, MODE_FREE_STYLE,
        MODE_NEXT_CLASS, MyScreenIRSensor,
    }
}
