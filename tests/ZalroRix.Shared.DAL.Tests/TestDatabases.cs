using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

// The databases are chosen through the program's static UserContext, so the tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroRix.Shared.DAL.Tests
{
    /// <summary>
    /// A fresh copy of the template databases of the program folder's Template (the build output, or bin/ at the root)
    /// in a temporary folder, opened the way the program opens them (DalDBManager, with the password of the program's password file).
    /// </summary>
    internal sealed class TestDatabases : IDisposable
    {
        internal static readonly string ProgramPath = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template", "PmShared.sqlite"))
            ? AppDomain.CurrentDomain.BaseDirectory : Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin"));

        internal TestDatabases()
        {
            Folder = Path.Combine(Path.GetTempPath(), "dal-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var name in new[] { "PmShared.sqlite", "PmUserData.sqlite", "PmWelletro.sqlite" })
                File.Copy(Path.Combine(ProgramPath, "Template", name), Path.Combine(Folder, name));

            UserContext.Instance.ProgramPath = ProgramPath;
            UserContext.Instance.UserDataPath = Folder;
            UserContext.Instance.BaseDataPath = Folder;
            DalDBManager.InitDal();
            // The program finds its password file next to the executable; the test hands over the same password.
            DalDBManager.SpecialDbPath = Folder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(ProgramPath, "ZalroRix.Shared.Core.SQLite.bin")));
        }

        internal string Folder { get; }

        public void Dispose()
        {
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
