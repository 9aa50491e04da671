using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CommandLine;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

namespace ZalroRix.Utilities.ExportAccountTransactions.Tests
{
    /// <summary>
    /// The export as the program runs it once the user and mandator are chosen: the arguments parsed into its
    /// Options, then ExportTransactions.Start, on a mandator whose account holds three bookings imported from an
    /// MT940 statement (1 March -100.00, 10 March +250.50, 20 March -45.80, closing balance 1104.70).
    /// </summary>
    public sealed class ExportTests : IDisposable
    {
        /// <summary>
        /// The clearing number 762 that the export is called with is taken from this IBAN.
        /// </summary>
        private const string Iban = "CH9300762011623852957";
        private static readonly Assembly Program = typeof(AccountInfo).Assembly;
        private readonly TestDatabases databases = new TestDatabases();

        public ExportTests()
        {
            int mandatorNumber;
            // The export works on the current mandator of UserContext, so the new mandator is made
            // current before its account is created and bound.
            int mandatorId = Mandator.Insert("Muster AG", "", "", false, 0, null, 0, 0, string.Empty, out mandatorNumber);
            UserContext.Instance.CurrentMandatorId = mandatorId;
            UserContext.Instance.UserIsAdmin = true;
            Guid account = Account.InsertAccount(KindOfDB.UserData, Iban, DebitAccountType.Bank, "", "762", "Betriebskonto",
                new StructuredAddress { Name = "Muster AG" }, "CHF", "");
            // Without this binding the account does not belong to the mandator, and the export
            // would not find it.
            AccountPerMandator.BindAccountPerMandator(account, mandatorId, true);
            string statement = Path.Combine(databases.Folder, "auszug.mt940");
            // The balances add up: 1000.00 - 100.00 + 250.50 - 45.80 = 1104.70, which is the :62F:
            // closing balance.
            File.WriteAllText(statement, string.Join("\r\n", ":20:STMT1", ":25:" + Iban, ":28C:1/1", ":60F:C240301CHF1000,00",
                ":61:2403010301D100,00NTRFNONREF", ":86:Miete Hausverwaltung",
                ":61:2403100310C250,50NTRFNONREF", ":86:Zahlung Kunde Meier",
                ":61:2403200320D45,80NTRFNONREF", ":86:Migros Einkauf", ":62F:C240320CHF1104,70", "-"));
            // Import needs its setup before MT940 is called.
            Import.InitImport();
            List<Guid> newAccounts;
            // LastErrorMessage is the assertion text, so a failed import shows its reason.
            Assert.True(Import.MT940(WorkCommand.MT940Import, statement, out newAccounts), UserContext.Instance.LastErrorMessage);
        }

        public void Dispose() => databases.Dispose();

        private string Output => Path.Combine(databases.Folder, "konto.xml");

        [Fact]
        public void Export_writes_the_bookings_of_the_value_date_range_with_their_balances()
        {
            // From 5 March to 20 March leaves out the 1 March booking and keeps the other two.
            Assert.Equal("Success", Export("-c", "762", "-a", Iban, "-o", Output, "-f", "2024-03-05", "--to", "2024-03-20"));

            XElement info = XDocument.Load(Output).Root;
            Assert.Equal("AccountInfo", info.Name.LocalName);
            Assert.Equal("AccountTransactionData", info.Element("FileData").Element("FileType").Value);
            Assert.Equal("762", info.Descendants("BBClearingNbr").Single().Value);
            XElement period = info.Descendants("ExtractPeriod").Single();
            Assert.Equal("2024-03-05T00:00:00", period.Element("FromDateTime").Value);
            // The --to date is inclusive and is written as the start of the next day: 20 March
            // becomes 2024-03-21T00:00:00.
            Assert.Equal("2024-03-21T00:00:00", period.Element("UntilDateTime").Value);
            var transactions = info.Descendants("OneTransaction").ToList();
            // Amounts are written with a dot and without trailing zeros: 250.50 becomes 250.5.
            Assert.Equal(new[] { "250.5", "-45.8" }, transactions.Select(t => t.Element("TrAmount").Element("Amount").Value));
            // Numbering starts at 1 within the file and ignores the booking that was left out.
            Assert.Equal(new[] { "1", "2" }, transactions.Select(t => t.Element("TrNbrInFile").Value));
            Assert.Equal(new[] { "Zahlung Kunde Meier", "Migros Einkauf" }, transactions.Select(t => t.Element("TrDescription").Value));
            // The balance after the last booking equals the statement's closing balance 1104.70.
            Assert.Equal("1104.7", transactions[1].Element("TrActBalance").Element("Amount").Value);
            Assert.Equal("2024-03-20-0", transactions[1].Element("TrId_CC").Value);
        }

        [Fact]
        public void Unknown_account_bad_date_and_missing_output_stop_before_any_file_is_written()
        {
            var messages = new List<string>();
            // Message boxes are closed in the background, so the export does not block on the
            // unknown account.
            using (AnswerMessageBoxes(messages))
                Assert.Equal("AccountNotFound", Export("-c", "762", "-a", "CH5604835012345678009", "-o", Output));
            Assert.Contains("CH5604835012345678009", Assert.Single(messages));

            // The program ends with exit code 1 on the exception, 2 when the arguments do not parse.
            var error = Assert.Throws<TargetInvocationException>(() => Export("-c", "762", "-a", Iban, "-o", Output, "-f", "05.03.2024"));
            // The date must be written as yyyy-MM-dd. The FormatException arrives wrapped because
            // Start is invoked through reflection.
            Assert.IsType<FormatException>(error.InnerException);
            // Without -o the arguments do not parse, so Start is never reached.
            Assert.Null(Export("-c", "762", "-a", Iban, "-f", "2024-03-05"));
            // None of the three failing runs may leave an output file behind.
            Assert.False(File.Exists(Output));
        }

        /// <summary>The export's result name, or null when the arguments do not parse (as Program.Start does).</summary>
        private static string Export(params string[] args)
        {
            // Options is created through reflection with nonPublic set to true, so a constructor
            // that is not public can be used.
            object options = Activator.CreateInstance(Program.GetType("ZalroRix.Utilities.ExportAccountTransactions.Options"), true);
            if (!new CommandLineParser().ParseArguments(args, options))
                return null;
            Type exportType = Program.GetType("ZalroRix.Utilities.ExportAccountTransactions.ExportTransactions");
            object export = Activator.CreateInstance(exportType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { options, null }, null);
            // Start's result is compared by its name, for example "Success".
            return exportType.GetMethod("Start").Invoke(export, null).ToString();
        }

        /// <summary>Closes each message box the export shows with OK and keeps its text.</summary>
        private static IDisposable AnswerMessageBoxes(List<string> messages)
        {
            // A Windows Forms timer ticks through the message loop, and a modal message box runs
            // that loop, so the tick fires while the box is open.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy of the forms first, because closing a box changes
                // Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // If the private text field is missing, the box's caption is kept instead.
                    messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // Disposing the timer stops the answering.
            return timer;
        }
    }
}
