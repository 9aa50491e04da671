using System;
using System.IO;
using System.Security.Cryptography;
using WelleTro.SELLAZAUpdate.Client;
using WelleTro.SELLAZAUpdate.Shared;
using Xunit;

namespace WelleTro.SELLAZAUpdate.Tests
{
    public class OnlineUpdateTests
    {
        [Fact]
        public void ValidateDownloadInfosChecksTheMD5OfTheDownloadedFiles()
        {
            // The file goes into the downloads folder the check reads from, under a unique name.
            string downloads = Path.Combine(Path.GetTempPath(), "SELLAZAUpdateDownloads");
            Directory.CreateDirectory(downloads);
            string name = Guid.NewGuid().ToString("N") + ".zip";
            byte[] content = { 1, 2, 3, 4, 5 };
            File.WriteAllBytes(Path.Combine(downloads, name), content);
            var onlineUpdate = new OnlineUpdate(new ApplicationInfo());

            try
            {
                // The size is the real length, so between the two calls only the MD5 differs.
                Func<byte[], UpdateInfos> infos = md5 => new UpdateInfos(new[] { new UpdateFileInfo(name, content.Length.ToString(), "", "Patch",
                    null, null, null, null, "1", md5, null, null, null, null) }, "1.0", null, null);

                Assert.True(onlineUpdate.ValidateDownloadInfos(infos(MD5.Create().ComputeHash(content)), out string errorMsg));
                Assert.Equal(string.Empty, errorMsg);

                // The error names the file and uses the German word for checksum.
                Assert.False(onlineUpdate.ValidateDownloadInfos(infos(MD5.Create().ComputeHash(new byte[] { 9 })), out errorMsg));
                Assert.Contains(name, errorMsg);
                Assert.Contains("Prüfsumme", errorMsg);
            }
            finally
            {
                File.Delete(Path.Combine(downloads, name));
            }
        }
    }
}
