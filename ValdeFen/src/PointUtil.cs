namespace ValdeFen
{
    /// <summary>
    /// String helpers for reading server replies.
    /// </summary>
    public static class PointUtil
    {
        /// <summary>
        /// Substring that never throws: the part of [start, start + length) that lies inside s.
        /// A null s, a start past the end or a length below 1 give "".
        /// </summary>
        public static string SafeSubstring(string s, int start, int length)
        {
            if (s == null || length <= 0 || start >= s.Length)
                return "";
            if (start < 0)
            {
                length += start;
                start = 0;
                if (length <= 0)
                    return "";
            }
            if (start + length > s.Length)
                length = s.Length - start;
            return s.Substring(start, length);
        }
    }
}
