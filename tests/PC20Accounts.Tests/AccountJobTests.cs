using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.Shared;
using Xunit;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.GMarkupLabel;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.PaymentComponents.PCAccounts.Tests
{
    /// <summary>
    /// The jobs of the ACCOUNTS pane on an imported statement: the pane as AccountButton builds it for the main
    /// window, its dialogs shown and filled as the user does, the questions they ask answered; reports exported as
    /// HTML through the List &amp; Label stand-in.
    /// </summary>
    public class AccountJobTests : IDisposable
    {
        private readonly AccountsData data = new AccountsData();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly Form mainForm = new Form();
        private AccountView view;

        public void Dispose()
        {
            dialogs.Dispose();
            mainForm.Dispose();
            data.Dispose();
        }

        /// <summary>The pane in the main window, joined as AccountButton joins it, its account list loaded.</summary>
        private AccountListPanel ShowPane()
        {
            Dialogs.UseThisThread();
            view = new AccountView();
            var navigation = new AccountNavigation(view);
            view.NavigatePanel = navigation;
            mainForm.Size = new System.Drawing.Size(1000, 700);
            view.Dock = DockStyle.Fill;
            navigation.Dock = DockStyle.Left;
            mainForm.Controls.Add(view);
            mainForm.Controls.Add(navigation);
            mainForm.Show();
            AccountListPanel list = navigation.AccountListPanel;
            Dialogs.Until(() => Dialogs.Find<AccountDataListView>(list, "listViewDataSet").Items.Count > 0);
            return list;
        }

        [Fact]
        public void Account_list_prints_the_accounts()
        {
            AccountListPanel list = ShowPane();
            list.HandleCommand("HTML");

            string html = data.Export();
            Assert.Contains("CH93 0076 2011 6238 5295 7", html);
            Assert.Contains("Betriebskonto", html);
        }

        [Fact]
        public void Deleting_the_selected_account_asks_and_removes_it_from_the_list()
        {
            AccountListPanel list = ShowPane();
            Dialogs.Find<AccountDataListView>(list, "listViewDataSet").Items[0].Selected = true;
            dialogs.Answer(DialogResult.Yes);

            list.HandleCommand("DELETE");

            Assert.Contains("löschen", dialogs.Messages.Single());
            Dialogs.Until(() => Dialogs.Find<AccountDataListView>(list, "listViewDataSet").Items.Count == 0);
            Assert.Empty(AccountPerMandator.GetCollection(data.Bank, DbOpenMode.ReadOnly));
        }

        [Fact]
        public void Statement_of_the_account_lists_its_bookings_and_prints_them()
        {
            AccountStatementPanel statements = ShowStatement(3);
            // the mouse moved above the rows (as Mono reports it after a resize) hits nothing
            typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(statements.ListViewDataSet, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, -5, 0) });

            statements.HandleCommand("HTML");

            string html = data.Export();
            Assert.Contains("Migros Einkauf", html);
            Assert.Contains("Zahlung Kunde Meier", html);
            Assert.Contains("Miete Hausverwaltung", html);
        }

        [Fact]
        public void Details_of_a_camt_booking_show_its_counterparty()
        {
            string file = Path.Combine(data.Folder, "auszug.xml"), day = DateTime.Today.ToString("yyyy-MM-dd");
            File.WriteAllText(file, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.053.001.04""><BkToCstmrStmt>
  <GrpHdr><MsgId>M-1</MsgId><CreDtTm>" + day + @"T10:00:00</CreDtTm></GrpHdr><Stmt><Id>S-1</Id><ElctrncSeqNb>2</ElctrncSeqNb><CreDtTm>" + day + @"T10:00:00</CreDtTm>
  <Acct><Id><IBAN>" + AccountsData.Iban + @"</IBAN></Id><Ccy>CHF</Ccy></Acct>
  <Bal><Tp><CdOrPrtry><Cd>PRCD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">1104.70</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>" + day + @"</Dt></Dt></Bal>
  <Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">2604.70</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>" + day + @"</Dt></Dt></Bal>
  <Ntry><Amt Ccy=""CHF"">1500.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>" + day + @"</Dt></BookgDt><ValDt><Dt>" + day + @"</Dt></ValDt><AcctSvcrRef>R-1</AcctSvcrRef>
    <NtryDtls><TxDtls><Amt Ccy=""CHF"">1500.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><RltdPties><Dbtr><Nm>Kunde AG</Nm><PstlAdr><StrtNm>Seestrasse</StrtNm><BldgNb>12</BldgNb><PstCd>8002</PstCd><TwnNm>Zuerich</TwnNm><Ctry>CH</Ctry></PstlAdr></Dbtr></RltdPties></TxDtls></NtryDtls>
    <AddtlNtryInf>Gutschrift Rechnung 117</AddtlNtryInf></Ntry></Stmt></BkToCstmrStmt></Document>");
            Assert.True(Import.MT940(WorkCommand.MT940Import, file, out _));
            AccountStatementPanel statements = ShowStatement(4);

            // the user clicks the booking's Details cell
            ListViewItem row = statements.ListViewDataSet.Items.Cast<OLVListItem>().Single(i => ((VWAccountTransaction)i.RowObject).BookingText1.StartsWith("Gutschrift"));
            row.Selected = true;
            System.Drawing.Rectangle cell = row.SubItems[statements.ListViewDataSet.Columns.Cast<OLVColumn>().Single(c => c.AspectName == "Details").Index].Bounds;
            Cursor.Position = statements.ListViewDataSet.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(statements.ListViewDataSet, new object[] { EventArgs.Empty });
            DlgStatementDetails dialog = null;
            Dialogs.Until(() => (dialog = Application.OpenForms.OfType<DlgStatementDetails>().SingleOrDefault()) != null && dialog.Visible);

            // the text is laid out inside the label, its words apart
            var label = Dialogs.Find<GMarkupLabel>(dialog, "gMarkupLabel1");
            string counterparty = label.Text.Split(new[] { "<br/>" }, StringSplitOptions.None).Single(l => l.StartsWith("Kunde AG"));
            Assert.Contains("Seestrasse 12", counterparty);
            Assert.InRange(label.TextView.GetPreferredSize(null, label.Size).Height, 1, label.Height);
            int line = TextRenderer.MeasureText(counterparty, label.Font).Width;
            Assert.InRange(label.TextView.GetPreferredSize(null, new System.Drawing.Size(int.MaxValue, 1)).Width, line - 10, line + 10);
            dialog.Close();
        }

        /// <summary>The account's statement in the pane, all its bookings listed (the given number of rows).</summary>
        private AccountStatementPanel ShowStatement(int rows)
        {
            ShowPane();
            AccountDetailsPanel details = Dialogs.Find<AccountDetailsPanel>(mainForm, "accountDetailsPanel1");
            details.RefreshStatements(new[] { data.Bank }, AccountsData.Iban, "Betriebskonto", "Muster AG", AccountsData.BesrId);
            AccountStatementPanel statements = Dialogs.Find<AccountStatementPanel>(details, "accountStatementPanel1");
            statements.HandleCommand("ALL");
            Dialogs.Until(() => statements.ListViewDataSet.Items.Count == rows);
            return statements;
        }

        /// <summary>The ISR panel of the account, its import started with the file chosen in the file dialog.</summary>
        private DataListView ImportIsrFile(string file, Guid? account = null)
        {
            ShowPane();
            AccountDetailsPanel details = Dialogs.Find<AccountDetailsPanel>(mainForm, "accountDetailsPanel1");
            details.RefreshStatements(new[] { account ?? data.Bank }, AccountsData.Iban, "Betriebskonto", "Muster AG", AccountsData.BesrId);
            Dialogs.Find<RadioButton>(details, "radioButton2").Checked = true;
            AccountESRPanel isr = Dialogs.Find<AccountESRPanel>(details, "accountESRPanel1");
            dialogs.ChooseFile(file);
            Dialogs.Find<ToolStrip>(isr, "toolStrip1").Items["TIMPORT"].PerformClick();
            return Dialogs.Find<DataListView>(isr, "listViewDataSet");
        }

        private string IsrFile(string customer)
        {
            string file = Path.Combine(data.Folder, customer + ".v11");
            File.WriteAllText(file, string.Join("\r\n", Credit("010001628", Reference(customer + "00000000000000000001"), "0000010000"),
                Credit("010001628", Reference(customer + "00000000000000000002"), "0000025050"), Total("010001628", "000000035050", 2)) + "\r\n");
            return file;
        }

        private static List<decimal> IsrCredits()
        {
            var statements = new EsrStatementCollection(KindOfDB.UserData);
            statements.LoadAll();
            return statements.Cast<EsrStatement>().Select(e => e.Amount.Value).OrderBy(a => a).ToList();
        }

        [Fact]
        public void Isr_file_imported_into_the_account_lists_its_credits()
        {
            DataListView credits = ImportIsrFile(IsrFile(AccountsData.BesrId));

            Dialogs.Until(() => credits.Items.Count == 2);
            Assert.Equal(new[] { 100.00m, 250.50m }, IsrCredits());
        }

        [Fact]
        public void Isr_file_of_another_customer_id_left_out_is_kept_as_its_original_in_the_export_folder()
        {
            string file = IsrFile("654321");
            // The file's customer id is not the account's: the user is asked and does not import it.
            string[] asked = null;
            dialogs.On<DlgEsrInfoAccount>(dialog =>
            {
                asked = Dialogs.Find<ListBox>(dialog, "lbEsrInfo").Items.Cast<object>().Select(i => i.ToString()).ToArray();
                Dialogs.Find<Button>(dialog, "btnCancel").PerformClick();
            }).Answer(DialogResult.OK);

            ImportIsrFile(file);

            Dialogs.Until(() => dialogs.Messages.Count == 1);
            Assert.Equal(new[] { "654321" }, asked);
            Assert.Empty(IsrCredits());
            string kept = Directory.GetFiles(UserContext.Instance.ExportPath, "*.esr").Single();
            Assert.Contains(Path.GetFileName(kept), dialogs.Messages.Single());
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(kept));
        }

        [Fact]
        public void Isr_file_of_another_customer_id_imported_books_its_credits_to_a_new_account_of_that_id()
        {
            // An account without a clearing number: the new account needs no head office from the bank list.
            Guid account = data.AddAccount("CH5604835012345678009", "", "", "Spenden", new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress(), AccountsData.BesrId);
            string file = IsrFile("654321");
            dialogs.On<DlgEsrInfoAccount>(dialog => Dialogs.Find<Button>(dialog, "btnOK").PerformClick());

            ImportIsrFile(file, account);

            Dialogs.Until(() => IsrCredits().Count == 2);
            var statements = new EsrStatementCollection(KindOfDB.UserData);
            statements.LoadAll();
            Guid booked = statements.Cast<EsrStatement>().Select(s => s.AccountId.Value).Distinct().Single();
            Assert.Equal("654321", Account.GetAccount(KindOfDB.UserData, booked).ESRInfo);
        }

        [Fact]
        public void Qr_notification_with_an_entry_without_details_lists_its_qr_credit()
        {
            string file = Path.Combine(data.Folder, "avis.xml"), day = DateTime.Today.ToString("yyyy-MM-dd");
            File.WriteAllText(file, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.054.001.04""><BkToCstmrDbtCdtNtfctn>
  <GrpHdr><MsgId>N-1</MsgId><CreDtTm>" + day + @"T08:00:00</CreDtTm></GrpHdr><Ntfctn><Id>N-1</Id><CreDtTm>" + day + @"T08:00:00</CreDtTm>
  <Acct><Id><IBAN>" + AccountsData.Iban + @"</IBAN></Id></Acct>
  <Ntry><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>" + day + @"</Dt></BookgDt><ValDt><Dt>" + day + @"</Dt></ValDt><NtryRef>CH4431999123000889012</NtryRef><AcctSvcrRef>R-1</AcctSvcrRef>
    <NtryDtls><TxDtls><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd>
      <RmtInf><Strd><CdtrRefInf><Tp><CdOrPrtry><Prtry>QRR</Prtry></CdOrPrtry></Tp><Ref>000000000000000000012345676</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls></Ntry>
  <Ntry><Amt Ccy=""CHF"">1.20</Amt><CdtDbtInd>DBIT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>" + day + @"</Dt></BookgDt><ValDt><Dt>" + day + @"</Dt></ValDt><AcctSvcrRef>R-2</AcctSvcrRef></Ntry>
  </Ntfctn></BkToCstmrDbtCdtNtfctn></Document>");

            Assert.True(Import.MT940(WorkCommand.MT940Import, file, out _));

            Assert.Equal(new[] { 75.25m }, IsrCredits());
        }

        [Fact]
        public void Filter_dialog_cancelled_keeps_the_fibu_search_of_the_filter()
        {
            var filter = new StatementFilter { FibuSearchTextSet = true, FibuSearchText = "4711" };
            using (var dialog = new DlgFilter(filter))
            {
                dialog.Show();
                Dialogs.Find<GlassButton>(dialog, "btnCancel").PerformClick();
            }

            Assert.Equal("4711", filter.FibuSearchText);
        }

        [Fact]
        public void Deleting_bookings_from_a_date_on_keeps_the_earlier_ones()
        {
            using (var dialog = new DlgDeleteDateRange(data.Bank))
            {
                dialog.Show();
                Dialogs.Find<DateTimePicker>(dialog, "dtpDate").Value = AccountsData.Day2;
                dialogs.Answer(DialogResult.Yes);
                Dialogs.Find<GlassButton>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            // The question names the one booking of that day.
            Assert.Contains(" 1 ", " " + dialogs.Messages.Single().Replace(".", " ") + " ");
            Assert.Equal(new[] { "Miete Hausverwaltung", "Zahlung Kunde Meier" }, AccountsData.Bookings(data.Bank).OrderBy(t => t));
        }

        [Fact]
        public void Rule_entered_through_the_assignment_gives_the_matching_booking_its_category()
        {
            Guid food = AccountsData.CategoryId("Lebensmittel");
            System.Drawing.SizeF text = default;
            System.Drawing.Rectangle label = default, room = default;
            // No rules yet: the dialog offers the assistant; a new rule for booking texts with "migros".
            dialogs.Answer(DialogResult.Yes)
                .On<DlgRouleAssistant>(assistant =>
                {
                    Dialogs.Find<Button>(assistant, "btnNew").PerformClick();
                    // the new rule is selected, its description laid out in the label
                    var description = Dialogs.Find<GMarkupLabel>(assistant, "gMarkupLabel1");
                    text = description.TextView.GetPreferredSize(null, description.Size);
                    label = description.Bounds;
                    room = description.Parent.ClientRectangle;
                    Dialogs.Find<Button>(assistant, "btnOk").PerformClick();
                })
                .On<DlgRouleEditor>(editor =>
                {
                    Dialogs.Find<TextBox>(editor, "tbName").Text = "Migros";
                    Dialogs.Find<CBCategories>(editor, "cbCategories1").SelectedCategoryId = food;
                    Dialogs.Find<CheckBox>(editor, "chbText").Checked = true;
                    Dialogs.Find<TextBox>(editor, "tbText").Text = "migros";
                    Dialogs.Find<Button>(editor, "btnOK").PerformClick();
                });

            Dialogs.UseThisThread();
            using (var dialog = new DlgAssignCategorySummary(data.Bank, AccountsData.Day1, DateTime.Today))
            {
                dialog.Show();
                DataListView list = Dialogs.Find<DataListView>(dialog, "listViewDataSet");
                Dialogs.Until(() => list.Enabled && list.Items.Count == 3 && VWCategoryRoule.GetRoulesForAccount(data.Bank) != null
                    && AssignmentOf("Migros Einkauf").CategoryName != null);
                Dialogs.Find<Button>(dialog, "btnOk").PerformClick();
            }

            VWAccountTransactionAssignments migros = AssignmentOf("Migros Einkauf");
            Assert.Equal("Lebensmittel", migros.CategoryName);
            Assert.Equal(-45.80m, migros.CategoryAmount);
            Assert.Null(AssignmentOf("Zahlung Kunde Meier").CategoryName);
            // the rule's description fits its label, the label its box
            Assert.InRange(text.Width, 1, label.Width);
            Assert.InRange(text.Height, 1, label.Height);
            Assert.True(room.Contains(label), label + " in " + room);
        }

        private VWAccountTransactionAssignments AssignmentOf(string text)
        {
            return VWAccountTransactionAssignments.GetCollection(data.Bank, AccountsData.Day1, DateTime.Today, false)
                .Cast<VWAccountTransactionAssignments>().First(a => a.BookingText1 == text);
        }

        [Fact]
        public void Cash_booking_is_stored_as_expense_with_its_category()
        {
            Guid cash = Account.InsertAccount(KindOfDB.UserData, "", DebitAccountType.CASH, "Kasse", "", "Barkonto",
                new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress(), "CHF", "");
            // The category part of the dialog comes with several cost centres.
            UserContext.Instance.SetEnabled(Feature.MULTIPLE_COST_CENTERS, true);
            try
            {
                using (var dialog = new DlgEditAccountTransaction(Guid.Empty, cash, DebitAccountType.CASH,
                    AccountTransactionDescription.AssignmentType.AccountTransaction))
                {
                    dialog.Show();
                    Dialogs.Find<TextBox>(dialog, "tbBooktext1").Text = "Kaffee Bahnhof";
                    Dialogs.Find<TBBetrag>(dialog, "tbBetrag1").BetragDecimal = 4.50m;
                    Dialogs.Find<CBCategories>(dialog, "cbCategories").SelectedCategoryId = AccountsData.CategoryId("Lebensmittel");
                    Dialogs.Find<TextBox>(dialog, "tbComment").Text = "Znüni";
                    Dialogs.Find<Button>(dialog, "btnOK").PerformClick();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
            }
            finally
            {
                UserContext.Instance.SetEnabled(Feature.MULTIPLE_COST_CENTERS, false);
            }

            VWAccountTransactionAssignments booking = VWAccountTransactionAssignments.GetCollection(cash, DateTime.Today, DateTime.Today, false)
                .Cast<VWAccountTransactionAssignments>().Single();
            Assert.Equal("Kaffee Bahnhof", booking.BookingText1);
            Assert.Equal(-4.50m, booking.Amount);
            Assert.Equal("Lebensmittel", booking.CategoryName);
            Assert.Equal("Znüni", booking.Comment);
        }

        [Fact]
        public void Stored_isr_file_is_saved_as_one_v11_file_per_participant()
        {
            string[] first = { Credit("010001628", "123456000000000000000000014", "0000010000"), Credit("010001628", "123456000000000000000000022", "0000025050"),
                Total("010001628", "000000035050", 2) };
            string[] second = { Credit("010012345", "654321000000000000000000016", "0000004500"), Total("010012345", "000000004500", 1) };
            var file = new EsrFile(KindOfDB.UserData, DbOpenMode.ReadWrite);
            file.AddNew();
            file.EsrFileId = Guid.NewGuid();
            file.FileNumber = 7;
            file.Type = 0;
            file.Created = DateTime.Now;
            file.Count = 3;
            file.UserName = "Admin";
            file.FileData = System.Text.Encoding.ASCII.GetBytes(string.Join("\r\n", first.Concat(second)) + "\r\n");
            file.Save();
            string folder = Path.Combine(data.Folder, "ESR");
            Directory.CreateDirectory(folder);

            var files = new List<SaveEsrFileItem>();
            using (var function = new EsrFileFunction(file.EsrFileId.Value, AccountsData.BesrId, DebitAccountType.Bank, 1, 1, 6, false, folder, "ESR*.v11"))
                Assert.True(function.SaveFiles(KindOfDB.UserData, ref files));

            Assert.Equal(new[] { "ESR010001628.v11", "ESR010012345.v11" }, files.Select(f => f.Filename).OrderBy(f => f));
            Assert.Equal(first, File.ReadAllLines(Path.Combine(folder, "ESR010001628.v11")));
            Assert.Equal(second, File.ReadAllLines(Path.Combine(folder, "ESR010012345.v11")));
        }

        /// <summary>The 26 digits with their check digit (modulo 10, recursive).</summary>
        private static string Reference(string digits)
        {
            int[] table = { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };
            int carry = 0;
            foreach (char c in digits)
                carry = table[(carry + c - '0') % 10];
            return digits + (10 - carry) % 10;
        }

        /// <summary>A V11 credit record (type 002) of 100 characters.</summary>
        private static string Credit(string participant, string reference, string amount)
        {
            string day = DateTime.Today.ToString("yyMMdd");
            return ("002" + participant + reference + amount + "0000000000" + day + day + day + "0000000000         0030").PadRight(100).Substring(0, 100).TrimEnd();
        }

        private static string Total(string participant, string amount, int count)
        {
            return ("999" + participant + new string('9', 27) + amount + count.ToString("000000000000") + DateTime.Today.ToString("yyMMdd") + "000000090000000000").TrimEnd();
        }
    }
}
