using System;
using System.IO;
using SELLAZA.CoreLib;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    public class Win32FunctionsTests
    {
        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                Assert.True(Win32Functions.WriteValue("e-banking Paths", "ShellUserData", "/data/user", file));
                Assert.True(Win32Functions.WriteValue("Common Paths", "CommonBaseStaticData", "/opt/app", file));
                // Writing the same section and key a second time replaces the first value.
                Assert.True(Win32Functions.WriteValue("e-banking Paths", "ShellUserData", "/data/other", file));

                // Section and key are given in other letter case here, so the lookup must ignore
                // case.
                Assert.Equal("/data/other", Win32Functions.GetKeyValue("e-banking paths", "shelluserdata", "none", file));
                Assert.Equal("/opt/app", Win32Functions.GetKeyValue("Common Paths", "CommonBaseStaticData", "none", file));
                // Both a missing key and a missing file return the given default ("none").
                Assert.Equal("none", Win32Functions.GetKeyValue("Common Paths", "Missing", "none", file));
                Assert.Equal("none", Win32Functions.GetKeyValue("e-banking Paths", "ShellUserData", "none", file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SpecialFoldersHaveAPathAndAreCreatedOnRequest()
        {
            // Folder ids as the names give them. Passing true to GetSpecialFolder asks for the
            // folder to be created, so it must exist afterwards.
            const int commonDocuments = 46, commonAppData = 35, commonDesktop = 25;
            Assert.NotEmpty(Win32Functions.GetCommonDocumentsPath());
            Assert.Equal(Win32Functions.GetCommonDocumentsPath(), Win32Functions.GetSpecialFolder(commonDocuments, false));
            Assert.NotEmpty(Win32Functions.GetSpecialFolder(commonAppData, false));
            Assert.True(Directory.Exists(Win32Functions.GetSpecialFolder(commonDesktop, true)));
        }
    }
}
