using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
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
            var lv = Dialogs.Find<AccountDataListView>(list, "listViewDataSet");
            var fce = new List<string>();
            AppDomain.CurrentDomain.FirstChanceException += (o, e) => { lock (fce) fce.Add(e.Exception.GetType().Name + ": " + e.Exception.Message + " @ " + new System.Diagnostics.StackTrace(e.Exception).ToString().Split('\n').Take(4).Aggregate("", (a, b) => a + " / " + b.Trim())); };
            try { Dialogs.Until(() => lv.Items.Count > 0); }
            catch (TimeoutException)
            {
                VWAccountCollection got = null; bool ran2 = false;
                Func<VWAccountCollection> g = () => VWAccount.GetFilteredCollection(UserContext.Instance.CurrentMandatorId);
                g.ExecuteFollowedByUIAction(c => { got = c; ran2 = true; });
                try { Dialogs.Until(() => ran2); } catch (TimeoutException) { throw new Exception("DEBUG4 no continuation ctx=" + System.Threading.SynchronizationContext.Current?.GetType().FullName); }
                if (got == null) throw new Exception("DEBUG4 null collection");
                typeof(AccountListPanel).GetMethod("PopulateDataListView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { new Guid[0] });
            }
            try { Dialogs.Until(() => lv.Items.Count > 0); }
            catch (TimeoutException) { throw new Exception("DEBUG visible=" + lv.Visible + " cols=" + lv.Columns.Count + " mand=" + UserContext.Instance.CurrentMandatorAvailable + " msgs=" + string.Join("|", dialogs.Messages) + " accs=" + (VWAccount.GetFilteredCollection(UserContext.Instance.CurrentMandatorId)?.Count.ToString() ?? "null") + " perm=" + MandatorUserPermission.PermissionGranted(ComponentPermission.View) + " init=" + typeof(AccountListPanel).GetField("listInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list) + " ds=" + (lv.DataSource == null ? "null" : lv.DataSource.GetType().Name) + " ctx=" + System.Threading.SynchronizationContext.Current?.GetType().Name + " FCE=" + string.Join(" ### ", fce.Take(6)) + " forms=" + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Visible))); }
            return list;
        }

        [Fact]
        public void Zdebug()
        {
            bool ran = false;
            var t = System.Threading.Tasks.Task.Run(() => VWAccount.GetFilteredCollection(UserContext.Instance.CurrentMandatorId));
            if (!t.Wait(10000)) throw new Exception("DEBUG3 background read hangs");
            if (t.Result == null) throw new Exception("DEBUG3 background read null, mandator on pool thread " + t.Id);
            Func<int> f = () => 1;
            var before = System.Threading.Thread.CurrentThread.ManagedThreadId;
            f.ExecuteFollowedByUIAction(x => ran = true);
            try { Dialogs.Until(() => ran); } catch (TimeoutException) { throw new Exception("DEBUG2 ctx=" + System.Threading.SynchronizationContext.Current?.GetType().FullName + " thread=" + before); }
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
            ShowPane();
            AccountDetailsPanel details = Dialogs.Find<AccountDetailsPanel>(mainForm, "accountDetailsPanel1");
            details.RefreshStatements(new[] { data.Bank }, AccountsData.Iban, "Betriebskonto", "Muster AG", AccountsData.BesrId);
            AccountStatementPanel statements = Dialogs.Find<AccountStatementPanel>(details, "accountStatementPanel1");
            statements.HandleCommand("ALL");
            Dialogs.Until(() => statements.ListViewDataSet.Items.Count == 3);

            statements.HandleCommand("HTML");

            string html = data.Export();
            Assert.Contains("Migros Einkauf", html);
            Assert.Contains("Zahlung Kunde Meier", html);
            Assert.Contains("Miete Hausverwaltung", html);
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
            // No rules yet: the dialog offers the assistant; a new rule for booking texts with "migros".
            dialogs.Answer(DialogResult.Yes)
                .On<DlgRouleAssistant>(assistant =>
                {
                    Dialogs.Find<Button>(assistant, "btnNew").PerformClick();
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
