using System;
using System.IO;
using Ionic.Zip;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Globals;

namespace ZalroRix.Shared.GUI.Tests
{
    /// <summary>
    /// The data folders of a first start, in a temporary folder: the program's templates (bin/Template) are copied by
    /// DatabaseEnvironment and opened the way the program opens them.
    /// </summary>
    public class GuiTests : IDisposable
    {
        /// <summary>
        /// Four levels up from the test output folder is the program's bin folder, where the
        /// templates and the password file are read.
        /// </summary>
        private static readonly string ProgramPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin"));
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own empty folder and
        /// no data carries over between tests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gui-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string dataFolder;

        public GuiTests()
        {
            dataFolder = Path.Combine(folder, "Data");
            Directory.CreateDirectory(dataFolder);
            // UserContext is a single shared instance; base and user data both point at the one
            // temporary Data folder.
            UserContext.Instance.ProgramPath = ProgramPath;
            UserContext.Instance.RootDataPath = folder;
            UserContext.Instance.BaseDataPath = dataFolder;
            UserContext.Instance.UserDataPath = dataFolder;
            UserContext.Instance.TempDataPath = Path.Combine(folder, "Temp");
            DalDBManager.InitDal();
            // The program finds its password file next to the executable; the test hands over the same password.
            DalDBManager.SpecialDbPath = dataFolder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(ProgramPath, "ZalroRix.Shared.Core.SQLite.bin")));
        }

        public void Dispose()
        {
            // Connections are closed before the folder is deleted, and the special database
            // settings are cleared so no later test opens the removed files.
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            // A folder that cannot be deleted is left in the temp path rather than failing the
            // test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void EnsureDatabaseFiles_copies_the_templates_once_and_keeps_existing_data()
        {
            Assert.True(DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false));

            Assert.True(copied);
            foreach (string name in new[] { "PmShared.sqlite", "PmUserData.sqlite", "PmWelletro.sqlite", "BaseData.mdb" })
                Assert.True(File.Exists(Path.Combine(dataFolder, name)), name);
            // A value written after the first start has to survive the second call.
            GlobalSettings.WriteProfileString("GuiTests", "Key", "first start");
            // Closing the connections before the second call keeps the databases from staying open
            // across it.
            DalDBManager.CloseAllConnections();

            Assert.True(DatabaseEnvironment.EnsureDatabaseFiles(out copied, false));

            // False here means the files that already exist were not copied over again.
            Assert.False(copied);
            Assert.Equal("first start", GlobalSettings.GetProfileString("GuiTests", "Key", null));
        }

        [Fact]
        public void CreateBackup_writes_the_data_folder_with_the_databases_into_the_chosen_folder()
        {
            Assert.True(DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false));
            GlobalSettings.WriteProfileString("GuiTests", "Key", "saved");
            // The databases are closed before the backup reads them.
            DalDBManager.CloseAllConnections();
            string backupFolder = Path.Combine(folder, "Backup");
            Directory.CreateDirectory(backupFolder);

            ZipFeedback feedback = DlgSaveData.CreateBackup(null, false, backupFolder);

            Assert.Equal(string.Empty, feedback.errorMsg);
            Assert.StartsWith(backupFolder, feedback.fileName);
            string restored = Path.Combine(folder, "Restored");
            using (ZipFile zip = ZipFile.Read(feedback.fileName))
            {
                Assert.NotNull(zip["appInfo.xml"]);
                zip.ExtractAll(restored);
            }
            // Reading from the restored folder shows the value came from the backup, not the
            // original data.
            DalDBManager.SpecialDbPath = restored;
            Assert.Equal("saved", GlobalSettings.GetProfileString("GuiTests", "Key", null));
        }
    }
}
