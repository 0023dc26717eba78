/*
 * Seeds two versions of one type library under the current user's registry classes, one pointing
 * at a missing file and one at an existing file, then checks the repair step and removes both keys
 * again.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ValdeFen.Tests
{
    public class DocumentHostsTests
    {
        // The PowerPoint import's repair for error 8002801D removes only the type-library
        // versions whose registered file is gone, and says whether it removed any.
        [Fact]
        public void Repair8002801dRemovesOnlyTypeLibVersionsWhoseFileIsGone()
        {
            const string lib = @"Software\Classes\TypeLib\{91493440-5A91-11CF-8700-00AA0060263B}";
            // GetTempFileName creates the file, so version 2.c points at a path that exists, while
            // 2.b gets a fresh GUID name that was never created.
            string existing = Path.GetTempFileName();
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(lib + @"\2.b\0\win32"))
                k.SetValue("", Path.Combine(Path.GetTempPath(), "gone" + Guid.NewGuid().ToString("N") + ".olb"));
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(lib + @"\2.c\0\win64"))
                k.SetValue("", existing);
            try
            {
                Assert.True(CPPTMake.repair8002801d());
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(lib))
                {
                    Assert.Null(k.OpenSubKey("2.b"));
                    Assert.NotNull(k.OpenSubKey("2.c"));
                }
                // With 2.b already gone there is nothing left to remove, so a second run reports
                // false.
                Assert.False(CPPTMake.repair8002801d());
            }
            finally
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(lib, true))
                {
                    k.DeleteSubKeyTree("2.b", false);
                    k.DeleteSubKeyTree("2.c", false);
                }
                File.Delete(existing);
            }
        }
    }
}
