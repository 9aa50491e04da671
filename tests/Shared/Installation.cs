using System;
using System.IO;
using System.Reflection;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;

namespace Tests.Shared
{
    /// <summary>
    /// A first start in a temporary folder: the databases from the program's templates, the default mandator and the
    /// administrator signed in to it, as the program's start leaves them before a pane opens.
    /// </summary>
    public abstract class Installation : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), typeof(Installation).Assembly.GetName().Name + "-" + Guid.NewGuid().ToString("N"));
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
            // The start's log writer (InitEnvironment.CreateCoreEnv), which the common settings set up.
            Directory.CreateDirectory(Path.Combine(Folder, "Support"));
            UserContext.Instance.XmlLogWriter = new ZalroRix.Shared.Core.Log.XmlLogWriter(Path.Combine(Folder, "Support"));
            Start();
            File.WriteAllBytes(Path.Combine(dataFolder, "BaseData.mdb"), new byte[0]);
            DalDBManager.InitDal();
            DalDBManager.SpecialDbPath = dataFolder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(ProgramPath, "ZalroRix.Shared.Core.SQLite.bin")));
            DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false);

            MandatorId = Mandator.AddDefaultMandator();
            SignIn();
            UserContext.Instance.CurrentMandatorId = MandatorId;
        }

        /// <summary>What a program's start sets up before it opens the databases.</summary>
        protected virtual void Start()
        {
        }

        /// <summary>The user signed in: the new installation's built-in administrator.</summary>
        protected virtual void SignIn()
        {
            UserContext.Instance.UserId = User.GetDefaultUserId();
            UserContext.Instance.UserName = User.GetNameFromId(UserContext.Instance.UserId);
            UserContext.Instance.UserIsAdmin = true;
        }

        public void Dispose()
        {
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>A control of a dialog by its name, as the user reaches it.</summary>
        protected static T Control<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>An event handler of a dialog (a button's Click), as the button calls it.</summary>
        protected static void Click(object dialog, string handler)
        {
            dialog.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(EventArgs) }, null)
                .Invoke(dialog, new object[] { null, EventArgs.Empty });
        }
    }
}
