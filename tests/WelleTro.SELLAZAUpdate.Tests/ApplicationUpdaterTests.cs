using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Tests.Shared;
using WelleTro.SELLAZAUpdate.ApplicationUpdater;
using WelleTro.SELLAZAUpdate.Shared;
using Xunit;

namespace WelleTro.SELLAZAUpdate.Tests
{
    public class ApplicationUpdaterTests
    {
        /// <summary>
        /// The installed files get a fixed past write time, not the time the test runs.
        /// </summary>
        private static readonly DateTime OldTime = new DateTime(2020, 1, 1, 12, 0, 0);

        private readonly string root = ProgramRunner.NewFolder();
        private string Dest => Path.Combine(root, "app");
        private string Source => Path.Combine(root, "download");
        private string BackupDir => Path.Combine(root, "backup");

        /// <summary>
        /// Each test gets its own root. obsolete.txt is the file the post-install command deletes.
        /// </summary>
        public ApplicationUpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(Dest, "sub"));
            Directory.CreateDirectory(Source);
            WriteOld("a.txt", "old a");
            WriteOld(Path.Combine("sub", "b.txt"), "old b");
            WriteOld("obsolete.txt", "obsolete");
        }

        private void WriteOld(string name, string text)
        {
            string path = Path.Combine(Dest, name);
            File.WriteAllText(path, text);
            File.SetLastWriteTime(path, OldTime);
        }

        private Updater CreateUpdater(Action<ZipFile> fillZip, Action<string> changeZip = null, string dest = null)
        {
            string zipPath = Path.Combine(Source, "update.zip");
            using (var zip = new ZipFile())
            {
                fillZip(zip);
                zip.Save(zipPath);
            }
            changeZip?.Invoke(zipPath);
            var updateInfos = new UpdateInfos(new[] { new FileInfo(zipPath) }, Source, "2.0.0.0");
            return new Updater(Guid.NewGuid().ToString(), Source, dest ?? Dest, "App.exe", "NoSuchProcess" + Guid.NewGuid().ToString("N"), "2.0.0.0",
                null, BackupDir, false, true, false, updateInfos, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Single fails if the run left no backup zip or more than one.
        /// </summary>
        private ZipFile Backup() => ZipFile.Read(Directory.GetFiles(BackupDir, "OnlineUpdateBackup_2.0.0.0_*.zip").Single());

        private static string Content(ZipEntry entry)
        {
            using (var stream = new MemoryStream())
            {
                entry.Extract(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        [Fact]
        public void ZipUpdateRunsCommandsBacksUpAndReplacesFiles()
        {
            Updater updater = CreateUpdater(zip =>
            {
                zip.AddEntry("a.txt", "new a");
                zip.AddEntry("sub/b.txt", "new b");
                zip.AddEntry("c.txt", "new c");
                // Pre-install commands run before the files are replaced, so a.pre gets the old
                // content. The mkdir creates a folder that is not in the zip.
                zip.AddEntry("PreInstallCommands.xml",
                    "<Commands><Command DisplayName='keep a' Command='copy' Arguments='[DestinationFolder]/a.txt [DestinationFolder]/a.pre' />" +
                    "<Command DisplayName='new dir' Command='mkdir' Arguments='[DestinationFolder]/data' /></Commands>");
                zip.AddEntry("PostInstallCommands.xml",
                    "<Commands><Command DisplayName='remove' Command='delete' Arguments='[DestinationFolder]/obsolete.txt' /></Commands>");
            });

            updater.Execute();

            Assert.False(updater.InstallAborted);
            Assert.Equal("new a", File.ReadAllText(Path.Combine(Dest, "a.txt")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(Dest, "sub", "b.txt")));
            Assert.Equal("new c", File.ReadAllText(Path.Combine(Dest, "c.txt")));
            Assert.Equal("old a", File.ReadAllText(Path.Combine(Dest, "a.pre")));
            Assert.True(Directory.Exists(Path.Combine(Dest, "data")));
            Assert.False(File.Exists(Path.Combine(Dest, "obsolete.txt")));
            // The command files are not installed, and the downloaded zip is removed.
            Assert.False(File.Exists(Path.Combine(Dest, "PreInstallCommands.xml")));
            Assert.False(File.Exists(Path.Combine(Dest, "PostInstallCommands.xml")));
            Assert.False(File.Exists(Path.Combine(Source, "update.zip")));
            using (ZipFile backup = Backup())
            {
                // Only installed files that the zip replaces are backed up. c.txt is new, and
                // obsolete.txt is not in the zip.
                Assert.Equal(new[] { "a.txt", "sub/b.txt" }, backup.EntryFileNames.OrderBy(n => n));
                Assert.Equal("old a", Content(backup["a.txt"]));
            }
        }

        [Fact]
        public void CopyCommandTakesAnInstallFolderWithSpaces()
        {
            // The install path contains a space, so the two paths in Arguments must not be split
            // at it.
            string dest = Path.Combine(root, "Program Files", "App");
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(dest, "a.txt"), "old a");
            Updater updater = CreateUpdater(zip =>
            {
                zip.AddEntry("a.txt", "new a");
                zip.AddEntry("PreInstallCommands.xml",
                    "<Commands><Command DisplayName='keep a' Command='copy' Arguments='[DestinationFolder]/a.txt [DestinationFolder]/a.pre' /></Commands>");
            }, dest: dest);

            updater.Execute();

            Assert.False(updater.InstallAborted);
            Assert.Equal("old a", File.ReadAllText(Path.Combine(dest, "a.pre")));
            Assert.Equal("new a", File.ReadAllText(Path.Combine(dest, "a.txt")));
        }

        [Fact]
        public void FailingExtractRestoresTheBackup()
        {
            Updater updater = CreateUpdater(zip =>
            {
                zip.AddEntry("a.txt", "new a");
                // The entry is stored uncompressed, so "BROKEN" can be found in the file. Changing
                // one byte then breaks the entry's stored checksum.
                zip.AddEntry("sub/b.txt", "BROKEN CONTENT").CompressionLevel = Ionic.Zlib.CompressionLevel.None;
            }, zipPath =>
            {
                byte[] bytes = File.ReadAllBytes(zipPath);
                // ASCII maps one byte to one char, so the string index is the byte offset.
                int at = Encoding.ASCII.GetString(bytes).IndexOf("BROKEN", StringComparison.Ordinal);
                bytes[at] = (byte)'X';
                File.WriteAllBytes(zipPath, bytes);
            });

            // The retry question about the broken entry is answered with Cancel (closing the message box).
            bool asked = false;
            // Execute blocks this thread, so a timer polls every 500 ms. It closes any open form
            // other than the Progress window.
            var answer = new System.Threading.Timer(_ =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is Progress)).ToList())
                {
                    asked = true;
                    form.BeginInvoke((MethodInvoker)form.Close);
                }
            }, null, 500, 500);

            updater.Execute();
            answer.Dispose();

            Assert.True(asked);
            Assert.True(updater.InstallAborted);
            Assert.Equal("old a", File.ReadAllText(Path.Combine(Dest, "a.txt")));
            Assert.Equal("old b", File.ReadAllText(Path.Combine(Dest, "sub", "b.txt")));
            // After the restore the backup still holds both replaced files.
            using (ZipFile backup = Backup())
                Assert.Equal(2, backup.Count);
        }
    }
}
