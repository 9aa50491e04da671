using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCAccounts.Tests
{
    /// <summary>
    /// A mandator with the default categories and a bank account (with a BESR-ID) on a fresh copy of the template
    /// databases; the account's statement with three bookings of the last days is imported from an MT940 file.
    /// The household and ISR features are on, as the pane shows categories, rules and ISR credits only with them. Reports and
    /// exports go into the folder.
    /// </summary>
    internal sealed class AccountsData : IDisposable
    {
        internal const string Iban = "CH9300762011623852957";
        internal const string BesrId = "123456";
        internal static readonly DateTime Day1 = DateTime.Today.AddDays(-10);
        internal static readonly DateTime Day2 = DateTime.Today.AddDays(-5);

        private readonly TestDatabases databases = new TestDatabases();

        internal AccountsData()
        {
            // The panes read on pool threads, which open the databases of the current paths; a change of mandator
            // drops the connections of the previous one, as when the program switches mandators.
            UserContext.Instance.NotifyCurrentMandatorChanged();
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = "Muster AG";
            mandator.Number = 1;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            UserContext.Instance.CurrentMandatorId = mandator.MandatorId.Value;
            UserContext.Instance.UserIsAdmin = true;
            if (UserContext.Instance.LockManager == null)
            {
                // Once per process, as the program does at its start; the lock folder outlives the databases.
                UserContext.Instance.RootDataPath = Path.Combine(Path.GetTempPath(), "pc20accounts-locks");
                DefaultLockEnv.InitLockManager();
            }
            UserContext.Instance.NavigateBar = new NavigateBar();
            UserContext.Instance.SetEnabled(Feature.Household, true);
            UserContext.Instance.SetEnabled(Feature.FtStatementAndEsr, true);
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(TestDatabases.ProgramPath, "PrinterTemplates");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(Folder, "Work");
            UserContext.Instance.ExportPath = Path.Combine(Folder, "Export");
            UserContext.Instance.TempDataPath = Path.Combine(Folder, "Temp");
            Directory.CreateDirectory(UserContext.Instance.ExportPath);
            Directory.CreateDirectory(UserContext.Instance.PrinterWorkTemplatesPath);
            Directory.CreateDirectory(UserContext.Instance.TempDataPath);
            Category.AddDefaultCategories(mandator.MandatorId.Value);
            // The user has every permission for the mandator, as the user configuration grants them to an administrator.
            foreach (int permission in Enum.GetValues(typeof(ComponentPermission)).Cast<int>().Distinct())
            {
                var grant = new MandatorUserPermission(KindOfDB.UserData, DbOpenMode.ReadWrite);
                grant.AddNew();
                grant.MandatorId = mandator.MandatorId.Value;
                grant.UserId = UserContext.Instance.UserId;
                grant.PermissionEnum = permission;
                grant.Save();
            }

            Bank = Account.InsertAccount(KindOfDB.UserData, Iban, DebitAccountType.Bank, "", "762", "Betriebskonto",
                new StructuredAddress { Name = "Muster AG" }, "CHF", BesrId);
            AccountPerMandator.BindAccountPerMandator(Bank, mandator.MandatorId.Value, true);
            Import.InitImport();
            string file = Path.Combine(Folder, "auszug.mt940");
            File.WriteAllText(file, string.Join("\r\n",
                ":20:STMT1", ":25:" + Iban, ":28C:1/1",
                ":60F:C" + Day1.ToString("yyMMdd") + "CHF1000,00",
                Booking(Day1, "D100,00"), ":86:Miete Hausverwaltung",
                Booking(Day1, "C250,50"), ":86:Zahlung Kunde Meier",
                Booking(Day2, "D45,80"), ":86:Migros Einkauf",
                ":62F:C" + Day2.ToString("yyMMdd") + "CHF1104,70", "-"));
            List<Guid> newAccounts;
            if (!Import.MT940(WorkCommand.MT940Import, file, out newAccounts))
                throw new InvalidOperationException(UserContext.Instance.LastErrorMessage);
        }

        private static string Booking(DateTime day, string amount) => ":61:" + day.ToString("yyMMdd") + day.ToString("MMdd") + amount + "NTRFNONREF";

        internal Guid Bank { get; }

        internal string Folder => databases.Folder;

        /// <summary>The booking texts of the account's stored bookings, oldest first.</summary>
        internal static List<string> Bookings(Guid accountId)
        {
            var transactions = new AccountTransactionCollection(KindOfDB.UserData);
            transactions.Query.Where(transactions.Query.AccountId.Equal(accountId));
            transactions.Query.Load();
            return transactions.Cast<AccountTransaction>().OrderBy(t => t.BookingDate).Select(t => t.BookingText1).ToList();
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
