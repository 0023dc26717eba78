using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ValdeFen.Tests
{
    /// <summary>
    /// The canvas part's code that loads without WPF: text to point/number parsing, and the
    /// effects' compiled pixel shaders (run here on a small ps_2_0 reader).
    /// </summary>
    public class EditingTests
    {
        [Fact]
        public void ToPointReadsSemicolonAndCommaPairs()
        {
            Assert.Equal(new System.Windows.Point(12.5, 40), SubUtils.toPoint("12.5;40"));
            Assert.Equal(new System.Windows.Point(3, 4), SubUtils.toPoint("3,4"));
        }

        [Fact]
        public void ToDoubleFallsBackToTheDefault()
        {
            Assert.Equal(7.0, SubUtils.ToDouble("abc", 7.0));
            Assert.Equal(0.0, SubUtils.ToDouble(null));
            Assert.Equal(0.0, SubUtils.toPoint("x;").Y);
        }

        [Fact]
        public void NegativeShaderInvertsColourAndKeepsAlpha()
        {
            // premultiplied input: colour (0.2, 0.5, 1.0) at alpha 0.5; FilterColor white
            float[] o = Run("Negative", new[] { 0.1f, 0.25f, 0.5f, 0.5f }, new[] { 1f, 1f, 1f, 1f });
            AssertColour(new[] { 0.4f, 0.25f, 0f, 0.5f }, o);
        }

        [Fact]
        public void GrayscaleAndNegativeShaderFollowsTheWhiteFactor()
        {
            float[] red = { 1f, 0f, 0f, 1f };
            // factor 0: inverted grey, 1 - 0.299
            AssertColour(new[] { 0.701f, 0.701f, 0.701f, 1f }, Run("GrayscaleAndNegative2", red, new[] { 0f, 0f, 0f, 0f }));
            // factor 0.5: half way to white
            AssertColour(new[] { 0.8505f, 0.8505f, 0.8505f, 1f }, Run("GrayscaleAndNegative2", red, new[] { 0.5f, 0.5f, 0.5f, 0.5f }));
            // factor -0.5: half way to black
            AssertColour(new[] { 0.3505f, 0.3505f, 0.3505f, 1f }, Run("GrayscaleAndNegative2", red, new[] { -0.5f, -0.5f, -0.5f, -0.5f }));
            // grey only
            AssertColour(new[] { 0.587f, 0.587f, 0.587f, 1f }, Run("Grayscale", new[] { 0f, 1f, 0f, 1f }, new float[4]));
            // grey only at factor 0.5: half way to white, not inverted
            AssertColour(new[] { 0.7935f, 0.7935f, 0.7935f, 1f }, Run("Grayscale", new[] { 0f, 1f, 0f, 1f }, new[] { 0.5f, 0.5f, 0.5f, 0.5f }));
        }

        static void AssertColour(float[] expected, float[] actual)
        {
            for (int i = 0; i < 4; i++)
                Assert.InRange(actual[i], expected[i] - 0.001f, expected[i] + 0.001f);
        }

        /// <summary>
        /// Runs an embedded shader of the program for one pixel: s0 samples to texel, c0 = c0.
        /// Reads the ps_2_0 token stream (dcl, def, texld, mov, add, mul, mad, dp3; swizzles,
        /// write masks, negation, saturation) and returns oC0.
        /// </summary>
        static float[] Run(string shader, float[] texel, float[] c0)
        {
            byte[] bytes;
            using (Stream s = typeof(PointUtil).Assembly.GetManifestResourceStream("ValdeFen.Effect." + shader + ".ps"))
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                bytes = ms.ToArray();
            }
            uint[] t = new uint[bytes.Length / 4];
            Buffer.BlockCopy(bytes, 0, t, 0, t.Length * 4);
            Assert.Equal(0xFFFF0200u, t[0]);

            var regs = new Dictionary<int, float[]>();
            Func<int, float[]> reg = key => regs.ContainsKey(key) ? regs[key] : (regs[key] = new float[4]);
            regs[(2 << 16) | 0] = c0;
            float[] output = null;
            int pc = 1;
            while (t[pc] != 0x0000FFFF)
            {
                uint op = t[pc] & 0xFFFF;
                int len = (int)((t[pc] >> 24) & 0xF);
                int at = pc + 1;
                pc = at + len;
                if (op == 0x1F) continue;
                int dKey = Key(t[at]);
                if (op == 0x51)
                {
                    float[] v = new float[4];
                    for (int i = 0; i < 4; i++) v[i] = BitConverter.ToSingle(BitConverter.GetBytes(t[at + 1 + i]), 0);
                    regs[dKey] = v;
                    continue;
                }
                Func<int, float[]> src = k =>
                {
                    uint tok = t[at + k];
                    float[] r = reg(Key(tok));
                    float[] v = new float[4];
                    for (int i = 0; i < 4; i++)
                    {
                        v[i] = r[(tok >> (16 + 2 * i)) & 3];
                        if (((tok >> 24) & 0xF) == 1) v[i] = -v[i];
                    }
                    return v;
                };
                float[] res = new float[4];
                float[] a = src(1);
                switch (op)
                {
                    case 0x42: res = (float[])texel.Clone(); break;
                    case 0x01: res = a; break;
                    case 0x02: { float[] b = src(2); for (int i = 0; i < 4; i++) res[i] = a[i] + b[i]; break; }
                    case 0x05: { float[] b = src(2); for (int i = 0; i < 4; i++) res[i] = a[i] * b[i]; break; }
                    case 0x04: { float[] b = src(2), c = src(3); for (int i = 0; i < 4; i++) res[i] = a[i] * b[i] + c[i]; break; }
                    case 0x08: { float[] b = src(2); float d = a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; for (int i = 0; i < 4; i++) res[i] = d; break; }
                    default: throw new InvalidDataException("opcode " + op);
                }
                float[] dst = dKey == ((8 << 16) | 0) ? (output = output ?? new float[4]) : reg(dKey);
                bool sat = (t[at] & 0x100000) != 0;
                for (int i = 0; i < 4; i++)
                    if ((t[at] & (1u << (16 + i))) != 0)
                        dst[i] = sat ? Math.Max(0f, Math.Min(1f, res[i])) : res[i];
            }
            Assert.Equal(t.Length - 1, pc);
            return output;
        }

        /// <summary>Register type and number of a parameter token, as one key.</summary>
        static int Key(uint tok)
        {
            int type = (int)(((tok >> 28) & 7) | ((tok >> 8) & 0x18));
            return (type << 16) | (int)(tok & 0x7FF);
        }
    }
}
