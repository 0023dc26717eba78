namespace PenTouchCommon
{
    /// <summary>
    /// The UClass agent messages the menus' UClass buttons send through EventCommon.toMain (the
    /// codes below 100; 101-199 and 201-299 come back folded). The first four are the codes the
    /// bottom menu sends for the same buttons (chkUCM03 14/15, btnUCM04 16, btnUCM06 20); the
    /// key and page messages of the btnUCC buttons take the buttons' numbers after 20.
    /// </summary>
    public enum msg100
    {
        OPEN_UC_MSG75_FILE_ALL = 14,
        OPEN_UC_MSG75_FILE_UNCHECKED = 15,
        OPEN_UC_MSG100D = 16,
        DELETE_ALL_UC_MSG76_WITH_MSG75_OPEN_PAGE = 20,
        REMOVE_UC_KEY = 21,
        JOIN_UC_KEY = 22,
        OPEN_UC_MSG76_FILE_WITH_MSG75_PAGE = 24,
    }
}
