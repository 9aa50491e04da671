using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tests.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.PaymentComponents.PCAccounts.Tests
{
    /// <summary>
    /// A mandator with the default categories and a bank account (with a BESR-ID) on a fresh copy of the template
    /// databases; the account's statement with three bookings of the last days is imported from an MT940 file.
    /// The household and ISR features are on, as the pane shows categories, rules and ISR credits only with them. Reports and
    /// exports go into the folder.
    /// </summary>
    internal sealed class AccountsData : MandatorData
    {
        internal const string Iban = "CH9300762011623852957";
        internal const string BesrId = "123456";
        internal static readonly DateTime Day1 = DateTime.Today.AddDays(-10);
        internal static readonly DateTime Day2 = DateTime.Today.AddDays(-5);

        internal AccountsData() : base("Muster AG")
        {
            UserContext.Instance.SetEnabled(Feature.Household, true);
            UserContext.Instance.SetEnabled(Feature.FtStatementAndEsr, true);
            UseFolder();
            GrantAll();

            Bank = AddAccount(Iban, "", "762", "Betriebskonto", new StructuredAddress { Name = "Muster AG" }, BesrId);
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

        /// <summary>The booking texts of the account's stored bookings, oldest first.</summary>
        internal static List<string> Bookings(Guid accountId)
        {
            var transactions = new AccountTransactionCollection(KindOfDB.UserData);
            transactions.Query.Where(transactions.Query.AccountId.Equal(accountId));
            transactions.Query.Load();
            return transactions.Cast<AccountTransaction>().OrderBy(t => t.BookingDate).Select(t => t.BookingText1).ToList();
        }
    }
}
