using System;
using System.Collections.Generic;
using System.IO;
using Tests.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.PaymentComponents.PCHousehold.Tests
{
    /// <summary>
    /// A mandator with the default categories and two accounts on a fresh copy of the template databases; the
    /// private account's statement of last and this month is imported from an MT940 file and its bookings have
    /// categories, as the accounts pane leaves them. Reports are exported into the folder.
    /// </summary>
    internal sealed class HouseholdData : MandatorData
    {
        internal const string PrivateIban = "CH9300762011623852957";
        internal const string SavingsIban = "CH5604835012345678009";
        internal static readonly DateTime LastMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);

        internal HouseholdData() : base("Familie Muster")
        {
            UseFolder();

            Private = Account.InsertAccount(KindOfDB.UserData, PrivateIban, DebitAccountType.Bank, "", "762", "Privatkonto", new StructuredAddress { Name = "Hans Muster" }, "CHF", "");
            // As the account dialog does; the import binds the statement's account itself.
            Savings = AddAccount(SavingsIban, "", "4835", "Sparkonto", new StructuredAddress { Name = "Hans Muster" });
            Import.InitImport();
            string file = Path.Combine(Folder, "privat.mt940");
            File.WriteAllText(file, string.Join("\r\n",
                ":20:STMT1", ":25:" + PrivateIban, ":28C:1/1",
                ":60F:C" + LastMonth.ToString("yyMMdd") + "CHF1000,00",
                Booking(LastMonth, "D1800,00"), ":86:Miete Wohnung",
                Booking(LastMonth.AddDays(24), "C5000,00"), ":86:Lohn Muster AG",
                Booking(LastMonth.AddMonths(1), "D1800,00"), ":86:Miete Wohnung",
                ":62F:C" + LastMonth.AddMonths(1).ToString("yyMMdd") + "CHF2400,00", "-"));
            List<Guid> newAccounts;
            if (!Import.MT940(WorkCommand.MT940Import, file, out newAccounts))
                throw new InvalidOperationException(UserContext.Instance.LastErrorMessage);

            var transactions = new AccountTransactionCollection(KindOfDB.UserData);
            transactions.LoadAll();
            foreach (AccountTransaction transaction in transactions)
            {
                Guid category = CategoryId(transaction.BookingText1.StartsWith("Lohn") ? "Lohn" : "Miete");
                AccountTransactionDescription.SaveAssignment(transaction.AccountTransactionId.Value, category, transaction.BookingText1, null,
                    transaction.Amount.Value, AccountTransactionDescription.AssignmentType.Assigned, 0);
            }
        }

        private static string Booking(DateTime day, string amount) => ":61:" + day.ToString("yyMMdd") + day.ToString("MMdd") + amount + "NTRFNONREF";

        internal Guid Private { get; }

        internal Guid Savings { get; }
    }
}
