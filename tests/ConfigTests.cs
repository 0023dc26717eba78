/*
 * Checks that every text key the settings windows ask for resolves in the string table, and that
 * table lines split at their first equal sign.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Localization;
using Xunit;

namespace ValdeFen.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void EveryTextTheSettingsWindowAsksForIsInTheTable()
        {
            string dir = Directory.GetCurrentDirectory();
            // Climbs from the working folder to the one holding ValdeFen.sln, the root that the
            // source path is built from.
            while (!File.Exists(Path.Combine(dir, "ValdeFen.sln")))
                dir = Path.GetDirectoryName(dir);
            string[] keys = Directory.GetFiles(Path.Combine(dir, "ValdeFen", "src"), "wnd*onfig*.cs")
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetValue\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToArray();

            Assert.NotEmpty(keys);
            // A key counts as found when GetValue returns something other than the key itself.
            Assert.All(keys, k => Assert.NotEqual(k, LocalizationManager.LocalizationProvider.GetValue(k)));
        }

        [Fact]
        public void StringTableLinesSplitAtTheFirstEqualSign()
        {
            string table = "# comment=ignored\nA.Key=x=y\\nz\nnot a line\n=no key\n";
            var read = LocalizationProvider.Load(new MemoryStream(Encoding.UTF8.GetBytes(table)));

            // The comment line, the line without an equal sign and the line with an empty key are
            // dropped, which leaves one entry whose backslash-n becomes a newline.
            Assert.Single(read);
            Assert.Equal("x=y\nz", read["A.Key"]);
        }
    }
}
