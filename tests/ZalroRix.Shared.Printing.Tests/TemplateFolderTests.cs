using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.Printing.Tests
{
    [Collection("UserContext")]
    public class TemplateFolderTests
    {
        [Fact]
        public void InitPrinterWorkDirectory_RenewsTheWorkFolderWhenTheRecordedVersionIsOlder()
        {
            string root = Path.Combine(Path.GetTempPath(), "printing-" + Guid.NewGuid().ToString("N"));
            string work = Path.Combine(root, "Templates");
            Directory.CreateDirectory(work);
            File.WriteAllText(Path.Combine(work, "Payments.lst"), "old copy");
            // Recording version 1 makes the work folder older than the current templates.
            File.WriteAllText(Path.Combine(work, "TemplateVersion.xml"),
                "<Settings><Templates><Version>1</Version></Templates></Settings>");
            UserContext.Instance.PrinterWorkTemplatesPath = work;
            try
            {
                Assert.True(LLFunctions.InitPrinterWorkDirectory());

                // The old folder is kept under a stamped name; the new one holds only the new version.
                string kept = Directory.GetDirectories(root).Single(d => d != work);
                // The kept folder's name is the work path with a stamp appended.
                Assert.StartsWith(work, kept);
                Assert.True(File.Exists(Path.Combine(kept, "Payments.lst")));
                // Afterwards the work folder holds only the new version file, not the old
                // Payments.lst.
                Assert.Equal(new[] { Path.Combine(work, "TemplateVersion.xml") }, Directory.GetFiles(work));
                // The default of 0 would appear if no version were recorded; 2 is expected after
                // the renewal.
                using (var config = new Xmlconfig(Path.Combine(work, "TemplateVersion.xml"), false))
                    Assert.Equal(2, ZalroRix.Shared.Core.Utilities.GetProfileInt("Templates", "Version", 0, config));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
