using System.IO;

namespace ValdeFen.Properties
{
    /// <summary>
    /// The program's binary resources (the project's Resources.resx is missing). Each part adds its
    /// own in a Resources.Part.cs; here the compiled pixel shaders of the effects, embedded from
    /// src/Effect/*.ps (made by src/Effect/make_shaders.py).
    /// </summary>
    internal static partial class Resources
    {
        internal static byte[] Negative
        {
            get { return ReadEmbedded("ValdeFen.Effect.Negative.ps"); }
        }

        internal static byte[] GrayscaleAndNegative2
        {
            get { return ReadEmbedded("ValdeFen.Effect.GrayscaleAndNegative2.ps"); }
        }

        internal static byte[] Grayscale
        {
            get { return ReadEmbedded("ValdeFen.Effect.Grayscale.ps"); }
        }

        static byte[] ReadEmbedded(string name)
        {
            using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
