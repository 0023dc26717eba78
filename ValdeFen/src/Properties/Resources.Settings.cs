namespace ValdeFen.Properties
{
    // The settings' cursors (RegiHelperSrc.IsUseMultiTouch, RotateCursor), embedded from
    // src/Properties/Cursors/*.cur: plain placeholders (a cross, a ring), the originals are missing.
    internal static partial class Resources
    {
        internal static byte[] cross_pointer
        {
            get { return ReadEmbedded("ValdeFen.Properties.cross_pointer.cur"); }
        }

        internal static byte[] rotate_cur
        {
            get { return ReadEmbedded("ValdeFen.Properties.rotate_cur.cur"); }
        }
    }
}
