// Stand-in for the LG multi-touch panel driver SDK (namespace LGMultiTouchController), a vendor
// device library not served by any registry. The program suspends the panel's own touch handling
// while a page is dragged and resumes it after; with no such panel attached there is nothing to
// suspend, so both calls do nothing.
namespace LGMultiTouchController
{
    public static class LGMultiTouchDriverAPI
    {
        public static void Suspend() { }

        public static void Resume() { }
    }
}
