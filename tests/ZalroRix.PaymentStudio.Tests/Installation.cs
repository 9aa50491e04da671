using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;

// The program keeps its state in the static UserContext, so the tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroRix.PaymentStudio.Tests
{
    /// <summary>
    /// A first start on an empty data folder, as Program.Startup does it: the databases from the program's
    /// templates, the trial's features, the default mandator and the user the start logs in.
    /// </summary>
    public abstract class Installation : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "paymentstudio-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly string ProgramPath;
        protected readonly int MandatorId;

        protected Installation()
        {
            // The program folder with the templates: the build output (bin/ at the root, or the folder of the parts).
            ProgramPath = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(Path.Combine(ProgramPath, "Template", "PmShared.sqlite")))
                ProgramPath = Path.GetFullPath(Path.Combine(ProgramPath, "..", "..", "..", "..", "bin"));
            string dataFolder = Path.Combine(Folder, "Data");
            Directory.CreateDirectory(dataFolder);
            UserContext.Instance.ProgramPath = ProgramPath;
            UserContext.Instance.RootDataPath = Folder;
            UserContext.Instance.BaseDataPath = dataFolder;
            UserContext.Instance.UserDataPath = dataFolder;
            UserContext.Instance.TempDataPath = Path.Combine(Folder, "Temp");
            Directory.CreateDirectory(Path.Combine(Folder, "Support"));
            UserContext.Instance.XmlLogWriter = new ZalroRix.Shared.Core.Log.XmlLogWriter(Path.Combine(Folder, "Support"));
            UserContext.Instance.SetFeatures(null);
            // The lock manager is made once a process (as the start does it), in a folder that outlives the tests.
            if (UserContext.Instance.LockManager == null)
            {
                UserContext.Instance.RootDataPath = Path.Combine(Path.GetTempPath(), "paymentstudio-tests-locks");
                DefaultLockEnv.InitLockManager();
                UserContext.Instance.RootDataPath = Folder;
            }
            DalDBManager.InitDal();
            DalDBManager.SpecialDbPath = dataFolder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(ProgramPath, "ZalroRix.Shared.Core.SQLite.bin")));
            DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false);

            MandatorId = Mandator.AddDefaultMandator();
            UserContext.Instance.UserId = User.GetDefaultUserId();
            UserContext.Instance.UserName = User.GetNameFromId(UserContext.Instance.UserId);
            UserContext.Instance.CurrentMandatorId = MandatorId;
        }

        public void Dispose()
        {
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
