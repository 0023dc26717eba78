/*
 * Checks that command-line switches land in Cmd's static fields and that IniFile writes and reads
 * keys per section on disk.
 */
using System.IO;
using PenTouchCommon;
using Xunit;

namespace ValdeFen.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineSwitchesFillCmd()
        {
            // The arguments mix "/" and "-" prefixes, a quoted value, a bare file name and an
            // unrecognised switch; Cmd holds what it reads in static fields.
            Cmd.Read(new[] { "/mode:presentation", "/ser:AB-12", "/noupdate", "/rec:\"c:\\m.avi\"", "-width:640", "file.bdf", "/unknown" });
            Assert.Equal(MYBOARD_MODE.MODE_PRESENTATION, Cmd.firstBoardMode);
            Assert.Equal("AB-12", Cmd.CmdSer);
            Assert.True(Cmd.CmdNoUpdate);
            // The surrounding quotes are expected to be stripped from the value.
            Assert.Equal("c:\\m.avi", Cmd.CmdRecFileName);
            Assert.Equal("640", Cmd.CmdWdt);
            Assert.False(Cmd.CmdCheckMode);
        }

        [Fact]
        public void IniFileKeepsSectionsApartAndReplacesAKey()
        {
            string path = Path.GetTempFileName();
            IniFile ini = new IniFile(path);
            ini.WriteValue("Settings", "RunAsAdmin", "True");
            ini.WriteValue("Other", "RunAsAdmin", "x");
            ini.WriteValue("Settings", "Lang", "2");
            ini.WriteValue("Settings", "RunAsAdmin", "False");

            Assert.Equal("False", ini.ReadValue("Settings", "RunAsAdmin"));
            // A new IniFile on the same path must see the saved value, even with lower-case
            // section and key names.
            Assert.Equal("2", new IniFile(path).ReadValue("settings", "lang"));
            Assert.Equal("x", ini.ReadValue("Other", "RunAsAdmin"));
            // A missing key is expected to read as an empty string.
            Assert.Equal("", ini.ReadValue("Settings", "Missing"));
            // Writing the same key again must not repeat its section header.
            Assert.Single(File.ReadAllLines(path), l => l == "[Settings]");
            File.Delete(path);
        }
    }
}
