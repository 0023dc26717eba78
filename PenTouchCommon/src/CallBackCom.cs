namespace PenTouchCommon
{
    /// <summary>
    /// Callbacks from the main window to the menus. A menu registers with OnChangePenState the
    /// handler that shows a pen chosen elsewhere (by a shortcut, a command, the other menu); the
    /// main window then calls ChangePenState with 1 (pen), 2 (pressure pen), 3 (highlighter) or
    /// 4 (line type). The last registration is the one called.
    /// </summary>
    public static class CallBackCom
    {
        public delegate void OnChangePenStateHandler(int i);

        private static OnChangePenStateHandler changePenStateHandler;

        public static void OnChangePenState(OnChangePenStateHandler h)
        {
            changePenStateHandler = h;
        }

        public static void ChangePenState(int i)
        {
            OnChangePenStateHandler h = changePenStateHandler;
            if (h != null)
                h(i);
        }
    }
}
