using System;
using System.IO;
using System.Linq;
using System.Text;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace Tests.Shared
{
    /// <summary>
    /// A mandator on a fresh copy of the template databases, the user an administrator working for it, and the lock
    /// manager the program makes at its start. The members add what a job's data needs besides.
    /// </summary>
    internal class MandatorData : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        internal MandatorData(string name)
        {
            // The panes read on pool threads, which open the databases of the current paths; a change of mandator
            // drops the connections of the previous one, as when the program switches mandators.
            UserContext.Instance.NotifyCurrentMandatorChanged();
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = name;
            mandator.Number = 1;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            MandatorId = mandator.MandatorId.Value;
            UserContext.Instance.CurrentMandatorId = MandatorId;
            UserContext.Instance.UserIsAdmin = true;
            if (UserContext.Instance.LockManager == null)
            {
                // Once per process, as the program does at its start; the lock folder outlives the databases.
                UserContext.Instance.RootDataPath = Path.Combine(Path.GetTempPath(), typeof(MandatorData).Assembly.GetName().Name + "-locks");
                DefaultLockEnv.InitLockManager();
            }
        }

        internal int MandatorId { get; }

        internal string Folder => databases.Folder;

        /// <summary>
        /// The navigation bar and the default categories, reports and exports into the folder (printer work, export
        /// and temporary folders), as the panes' reports use them.
        /// </summary>
        internal void UseFolder()
        {
            UserContext.Instance.NavigateBar = new NavigateBar();
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(TestDatabases.ProgramPath, "PrinterTemplates");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(Folder, "Work");
            UserContext.Instance.ExportPath = Path.Combine(Folder, "Export");
            UserContext.Instance.TempDataPath = Path.Combine(Folder, "Temp");
            Directory.CreateDirectory(UserContext.Instance.ExportPath);
            Directory.CreateDirectory(UserContext.Instance.PrinterWorkTemplatesPath);
            Directory.CreateDirectory(UserContext.Instance.TempDataPath);
            Category.AddDefaultCategories(MandatorId);
        }

        /// <summary>The user has every permission for the mandator, as the user configuration grants them to an administrator.</summary>
        internal void GrantAll()
        {
            foreach (int permission in Enum.GetValues(typeof(ComponentPermission)).Cast<int>().Distinct())
            {
                var grant = new MandatorUserPermission(KindOfDB.UserData, DbOpenMode.ReadWrite);
                grant.AddNew();
                grant.MandatorId = MandatorId;
                grant.UserId = UserContext.Instance.UserId;
                grant.PermissionEnum = permission;
                grant.Save();
            }
        }

        /// <summary>A bank account of the mandator, as the account dialog saves it.</summary>
        internal Guid AddAccount(string iban, string postAccount, string clearing, string name, StructuredAddress owner, string besrId = "")
        {
            Guid account = Account.InsertAccount(KindOfDB.UserData, iban, DebitAccountType.Bank, postAccount, clearing, name, owner, "CHF", besrId);
            AccountPerMandator.BindAccountPerMandator(account, MandatorId, true);
            return account;
        }

        internal static Guid CategoryId(string name)
        {
            var categories = new VWCategoryCollection(KindOfDB.UserData);
            categories.Query.Where(categories.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            categories.Query.Load();
            return categories.First(c => c.Category == name).CategoryId.Value;
        }

        /// <summary>The text of the last HTML export.</summary>
        internal string Export()
        {
            return File.ReadAllText(Path.Combine(UserContext.Instance.ExportPath, "export.html"), Encoding.UTF8);
        }

        public void Dispose() => databases.Dispose();
    }
}
