using System;
using System.IO;
using System.Reflection;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;

namespace PCBrowser.Tests
{
    /// <summary>
    /// A first start in a temporary folder: the databases from the program's templates, the default mandator and the
    /// administrator signed in to it, as the program's start leaves them before the Browser pane opens.
    /// </summary>
    public abstract class Installation : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pcbrowser-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly int MandatorId;

        protected Installation()
        {
            // The program folder with the templates: the build output (bin/ at the root, or the folder of the parts).
            string programPath = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(Path.Combine(programPath, "Template", "PmShared.sqlite")))
                programPath = Path.GetFullPath(Path.Combine(programPath, "..", "..", "..", "..", "bin"));
            string dataFolder = Path.Combine(folder, "Data");
            Directory.CreateDirectory(dataFolder);
            UserContext.Instance.ProgramPath = programPath;
            UserContext.Instance.RootDataPath = folder;
            UserContext.Instance.BaseDataPath = dataFolder;
            UserContext.Instance.UserDataPath = dataFolder;
            UserContext.Instance.TempDataPath = Path.Combine(folder, "Temp");
            // The start's log writer (InitEnvironment.CreateCoreEnv), which the common settings set up.
            Directory.CreateDirectory(Path.Combine(folder, "Support"));
            UserContext.Instance.XmlLogWriter = new ZalroRix.Shared.Core.Log.XmlLogWriter(Path.Combine(folder, "Support"));
            File.WriteAllBytes(Path.Combine(dataFolder, "BaseData.mdb"), new byte[0]);
            DalDBManager.InitDal();
            DalDBManager.SpecialDbPath = dataFolder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(programPath, "ZalroRix.Shared.Core.SQLite.bin")));
            DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false);

            MandatorId = Mandator.AddDefaultMandator();
            int adminId = User.InsertUser("Administrator", "", "", true);
            UserContext.Instance.UserId = adminId;
            UserContext.Instance.UserName = "Administrator";
            UserContext.Instance.UserIsAdmin = true;
            UserContext.Instance.CurrentMandatorId = MandatorId;
        }

        public void Dispose()
        {
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            try { Directory.Delete(folder, true); } catch (IOException) { }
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
