using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.VistaDBMigration;

namespace ZalroRix.Shared.DAL.Tests
{
    public class VistaDbMigrationTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        /// <summary>
        /// Never asks to cancel, so the import runs to the end.
        /// </summary>
        private sealed class Worker : ICancelableWorker
        {
            public bool CancellationPending => false;

            public void CheckCancellationPending(string message = null)
            {
            }
        }

        [Fact]
        public void An_old_mandator_file_is_imported_into_the_user_data()
        {
            // The migration reads the password file the way the program does under MONO_IOMAP (a backslash path).
            var passwordFile = string.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, "ZalroRix.Shared.Core.SQLite.bin");
            File.Copy(Path.Combine(TestDatabases.ProgramPath, "ZalroRix.Shared.Core.SQLite.bin"), passwordFile, true);
            UserContext.Instance.UsedDatabase = UsedDatabase.SQLite;
            UserDataTests.SaveMandator("Muster AG", 1);

            // A mandator file of the old program in the VistaDB stand-in's form, at the last schema version.
            var mandatorFolder = Path.Combine(databases.Folder, "Mand001");
            Directory.CreateDirectory(mandatorFolder);
            var mandatorFile = Path.Combine(mandatorFolder, "PmMandator.vdb4");
            File.Copy(Path.Combine(TestDatabases.ProgramPath, "Template", "PmUserData_V1.sqlite"), mandatorFile);
            using (var old = new SQLiteConnection("Data Source=" + mandatorFile + ";Password=" + DalShared.DalDBManager.SpecialDbPassword))
            {
                old.Open();
                // The old file's password becomes "alt", the same password later passed to
                // ImportVistaDbMandator.
                old.ChangePassword("alt");
                // The Active column and a Version row with 17 make the file look like one at the
                // last schema version.
                new SQLiteCommand("ALTER TABLE [Account] ADD [Active] boolean", old).ExecuteNonQuery();
                new SQLiteCommand("INSERT INTO [Version] VALUES ('" + Guid.NewGuid() + "', 17, '2015-01-01')", old).ExecuteNonQuery();
                new SQLiteCommand("INSERT INTO [Account] ([AccountId], [Number], [BC], [Type], [HolderAddr1], [Currency], [HolderAddressType], [Active]) VALUES (@id, 'CH9300762011623852957', '762', 0, 'Muster AG', 'CHF', 0, 1)", old)
                { Parameters = { new SQLiteParameter("@id", Guid.NewGuid()) } }.ExecuteNonQuery();
            }

            // Mandator number 1 matches the folder name "Mand001".
            VistaDbMigration.ImportVistaDbMandator(1, "alt", null, (sender, args) => { }, new Worker());

            var accounts = new AccountCollection(KindOfDB.UserData);
            accounts.Query.Where(accounts.Query.Number == "CH9300762011623852957");
            Assert.True(accounts.Query.Load());
            // The import removes the old mandator file once its rows are in the user data.
            Assert.False(File.Exists(mandatorFile));
        }
    }
}
