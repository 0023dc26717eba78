namespace ValdeFen.Properties
{
    internal static partial class Resources
    {
        /// <summary>The image converter the navigator writes out and runs to scale large images
        /// (the stand-in of stubs/ffmpeg, embedded by ValdeFen.csproj).</summary>
        internal static byte[] ffmpeg
        {
            get { return ReadEmbedded("ValdeFen.Properties.ffmpeg.exe"); }
        }
    }
}
