using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Tests.Shared;
using Xunit;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Controls;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.PaymentComponents.PCPayments.Tests
{
    /// <summary>
    /// The jobs of the PAYMENTS pane: the pane as PaymentStudio's main window loads it (PaymentButton on the navigation
    /// bar), its commands given as its tool bar gives them, the dialogs they open answered as the user does; reports
    /// exported as HTML through the List &amp; Label stand-in.
    /// </summary>
    public class PaymentJobTests : IDisposable
    {
        private readonly PaymentsData data = new PaymentsData();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly Form mainForm = new Form();
        private PaymentView view;

        public void Dispose()
        {
            dialogs.Dispose();
            mainForm.Dispose();
            data.Dispose();
        }

        /// <summary>The pane in the main window with its pending list loaded (count entries).</summary>
        private PendentListPanel ShowPane(int count)
        {
            Dialogs.UseThisThread();
            // As PaymentButton joins them (its own strong-name check of the host does not hold in the test host).
            view = new PaymentView();
            var navigation = new PaymentNavigation(view);
            view.NavigatePanel = navigation;
            view.Dock = DockStyle.Fill;
            navigation.Dock = DockStyle.Left;
            mainForm.Size = new System.Drawing.Size(1000, 700);
            mainForm.Controls.Add(view);
            mainForm.Controls.Add(navigation);
            EventCenter.MainControl = mainForm;
            mainForm.Show();
            view.ReloadComponent();
            PendentListPanel list = view.PendentContainer.PendentListPanel;
            Dialogs.Until(() => Dialogs.Find<DataListView>(list, "listViewDataSet").Items.Count == count);
            return list;
        }

        private static VWPayment SaveQrBill(string qrText)
        {
            SwissQRCodeDlgMgr manager = PaymentsData.QrPayment(qrText);
            Assert.True(manager.CreateOrUpdatwelleTro(null, QRDialogTypes.CreatedWithDevice), string.Join(", ", manager.BrokenRules));
            return PaymentsData.Pending().Single();
        }

        [Fact]
        public void Qr_bill_is_saved_as_a_pending_payment_of_the_debit_account()
        {
            VWPayment payment = SaveQrBill(PaymentsData.QrBill);

            Assert.Equal(1949.75m, payment.Amount);
            Assert.Equal("CH4431999123000889012", payment.BenAccount);
            Assert.Equal("210000000003139471430009017", payment.ComReference);
            Assert.Equal(data.DebitAccount, payment.AccountId);
        }

        [Fact]
        public void Payment_with_a_bank_status_row_without_flag_opens()
        {
            // A pain.002 status without a status code (stored as null) for a pending payment written to a pain.001 file.
            VWPayment payment = SaveQrBill(PaymentsData.QrBill);
            var lines = new Pain001CLevelCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
            lines.AddCLevel(Guid.NewGuid(), payment.PaymentId.Value, "INSTR-1", "E2E-1", "", "CHF", 1949.75m, "");
            lines.Save();
            Assert.True(Pain002Status.Add(KindOfDB.UserData, "INSTR-1", "E2E-1", null, null, null, null, DateTime.Now, DateTime.Now, true), UserContext.Instance.LastErrorMessage);
            Dialogs.UseThisThread();

            using (var dlg = new DlgBankCH(payment.PaymentId.Value, Guid.Empty))
            {
                dlg.Show();
                Assert.True(dlg.Visible);
            }
        }

        [Fact]
        public void Mistakes_in_a_bill_are_refused()
        {
            // The checks of the QR dialog: the QR reference's check digit (its last digit) is wrong, the amount is
            // empty or nought, and the IBAN's check digits do not fit.
            Assert.True(ValidationRules.ValidateQRReferenceNumber("210000000003139471430009017"));
            Assert.False(ValidationRules.ValidateQRReferenceNumber("210000000003139471430009018"));
            Assert.False(ValidationRules.ValidateAmount(""));
            Assert.False(ValidationRules.ValidateAmount("0"));
            Assert.True(ValidationRules.ValidateQRIban("CH4431999123000889012"));
            Assert.False(ValidationRules.ValidateQRIban("CH4431999123000889013"));
        }

        [Fact]
        public void Scanned_code_line_of_a_euro_slip_gives_the_clearing_number_of_the_bank()
        {
            // The code line a slip scanner sends (F8): a bank's orange slip in CHF (39 characters) and in EUR (43, "431"),
            // both with clearing number 8836 in the first 5 of the last 8 characters.
            string error = null;
            var chf = new CodeLineFunction { CodeLine = "210000000003139471430009017+ 070883600>" };
            var eur = new CodeLineFunction { CodeLine = "431>210000000003139471430009017+ 070883600>" };

            Assert.True(chf.VerifyCode(ref error), error);
            Assert.True(eur.VerifyCode(ref error), error);
            Assert.Equal("8836", chf.BcNummer);
            Assert.Equal("8836", eur.BcNummer);
            Assert.Equal("EUR", eur.Currency);
            Assert.Equal("210000000003139471430009017", eur.ComReference);
        }

        [Fact]
        public void Standing_order_due_today_creates_its_payment_once()
        {
            var order = new StandingOrderCreateOrUpdateParam
            {
                PaymentType = Constants.PaymentType.bills, AccountId = data.DebitAccount, Amount = 1200m, Currency = "CHF",
                BenAccount = "CH9300762011623852957", Message = "Miete Buero", Description = "Miete Buero", Active = true,
                FirstTime = DateTime.Today, Period = Period.MONTHLY, Flags = 0, Abroad = false, // UpdateFibu unset, as DlgStandingOrderQR leaves it
                BeneficiaryAddress = new Shared.Core.StructuredAddress.StructuredAddress { Name = "Hans Meier", TownName = "Bern", PostCode = "3000", CountryCode = "CH" },
            };
            Guid id = StandingOrder.UpdateStandingOrder(order);
            Assert.True(id != Guid.Empty, UserContext.Instance.LastErrorMessage);

            GenerateStandingOrderManager.GeneratwelleTro(id);
            GenerateStandingOrderManager.GeneratwelleTro(id);

            VWPayment payment = PaymentsData.Pending().Single();
            Assert.Equal(1200m, payment.Amount);
            Assert.True(payment.DueDate >= DateTime.Today);
        }

        /// <summary>Another account of the mandator, as the account dialog saves it.</summary>
        private Guid AddOwnAccount(string iban, DebitAccountType type, string clearing, string currency)
        {
            Guid account = Account.InsertAccount(KindOfDB.UserData, iban, type, "", clearing, currency + "-Konto",
                new Shared.Core.StructuredAddress.StructuredAddress { Name = "Muster AG", StreetName = "Bahnhofstrasse", BuildingNumber = "1", PostCode = "8001", TownName = "Zuerich", CountryCode = "CH" }, currency, "");
            AccountPerMandator.BindAccountPerMandator(account, data.MandatorId, true);
            return account;
        }

        [Fact]
        public void Debit_account_search_of_a_domestic_standing_order_leaves_out_euro_accounts()
        {
            // A euro account with a Swiss IBAN; the orange-slip standing order offers domestic debit accounts only.
            AddOwnAccount("CH0900483012345678011", DebitAccountType.EuroAccount, "483", "EUR");
            Dialogs.UseThisThread();
            string[] listed = null;
            dialogs.On<PCPayments.Forms.DlgSelectDebitAccount>(select =>
            {
                listed = Dialogs.Find<DataListView>(select, "listViewDataSet").Items.Cast<ListViewItem>()
                    .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                select.DialogResult = DialogResult.Cancel;
            });

            using (var dlg = new DlgStandingOrderESR(PaymentsData.DebitIban, "", 0, "CHF", Guid.Empty, "", "", false))
            {
                dlg.Show();
                Dialogs.Find<Button>(dlg, "btnSelectDebitAccount").PerformClick();
            }

            Assert.Contains(listed, l => l.Contains("CH63 0048 3012 3456 7800 9"));
            Assert.DoesNotContain(listed, l => l.Contains("CH09 0048 3012 3456 7801 1"));
        }

        [Fact]
        public void Orange_slip_standing_order_is_saved_in_francs()
        {
            // A scanned orange slip in CHF to postal account 01-162-8, the payee and a description typed in, confirmed.
            Dialogs.UseThisThread();
            Guid id;
            using (var dlg = new DlgStandingOrderESR(PaymentsData.DebitIban, "010001628", 120, "CHF", Guid.Empty, "210000000003139471430009017", "", false))
            {
                dlg.Show();
                Dialogs.Find<TBAddress>(dlg, "plzAddress1").Address = new Shared.Core.StructuredAddress.StructuredAddress { Name = "Hans Meier", TownName = "Bern", PostCode = "3000", CountryCode = "CH" };
                Dialogs.Find<TextBox>(dlg, "tbDescription").Text = "Miete";
                Dialogs.Find<GlassButton>(dlg, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                id = dlg.AffectedDSN;
            }

            StandingOrder order = StandingOrder.Get(id);
            Assert.True(order.Query.Load());
            Assert.Equal("CHF", order.Currency);
        }

        [Fact]
        public void Standing_order_transfer_keeps_the_clearing_number_of_the_beneficiary_account()
        {
            // A monthly transfer to the mandator's savings account at another bank (clearing 762), opened and confirmed.
            AddOwnAccount("CH9300762011623852957", DebitAccountType.Bank, "762", "CHF");
            Guid id = StandingOrder.UpdateStandingOrder(new StandingOrderCreateOrUpdateParam
            {
                PaymentType = Constants.PaymentType.AccountTransfer, AccountId = data.DebitAccount, Amount = 300m, Currency = "CHF",
                BenAccount = "CH9300762011623852957", BankBC = 762, Description = "Sparen", Active = true, FirstTime = DateTime.Today,
                Period = Period.MONTHLY, Flags = 0, Abroad = false,
                BeneficiaryAddress = new Shared.Core.StructuredAddress.StructuredAddress { Name = "Muster AG", TownName = "Zuerich", PostCode = "8001", CountryCode = "CH" },
            });
            Dialogs.UseThisThread();

            using (var dlg = new DlgStandingOrderAccountTransfer(id, Guid.Empty))
            {
                dlg.Show();
                Dialogs.Find<GlassButton>(dlg, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }

            StandingOrder order = StandingOrder.Get(id);
            Assert.True(order.Query.Load());
            Assert.Equal(762, order.BankBC);
        }

        [Fact]
        public void Wir_standing_order_dialog_on_a_payment_list_entry_saves_the_entry()
        {
            Guid wir = AddOwnAccount("CH5608391000012345678", DebitAccountType.WIR, "8391", "CHW");
            Guid list = PaymentList.UpdateList(Guid.Empty, "Monatsende", "", "", "", false);
            Guid item = PaymentListItem.UpdatwelleTro(Guid.Empty, list, Constants.PaymentType.WIR, wir, null, "Miete", null,
                new Shared.Core.StructuredAddress.StructuredAddress { Name = "Hans Meier", TownName = "Bern", PostCode = "3000", CountryCode = "CH" },
                "WIR-ESR", "", "", "", "CHW", "100", "", "", PaymentFlag.None, false, "", "", "", "");
            Dialogs.UseThisThread();

            using (var dlg = new DlgStandingOrderWIR(item, list))
            {
                dlg.Show();
                Dialogs.Find<TBBetrag>(dlg, "tbBetrag1").Betrag = 250;
                Dialogs.Find<GlassButton>(dlg, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(item, dlg.AffectedDSN);
            }

            var saved = new PaymentListItem(KindOfDB.UserData);
            Assert.True(saved.LoadByPrimaryKey(item));
            Assert.Equal(250m, saved.Amount);
        }

        [Theory]
        [InlineData("2026-01-31", "2026-03-01", "2026-03-31")]
        [InlineData("2026-01-31", "2026-04-05", "2026-04-30")]
        [InlineData("2025-05-15", "2026-03-16", "2026-04-15")]
        [InlineData("2026-03-20", "2026-03-01", "2026-03-20")]
        public void Monthly_due_dates_keep_the_day_of_the_first_payment_or_the_month_end(string first, string today, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), GenerateStandingOrderManager.CalculateNextPaymentDueDate(DateTime.Parse(today), DateTime.Parse(first), Period.MONTHLY));
        }

        [Fact]
        public void Transfer_to_a_file_writes_pain001_which_is_then_read_for_its_bank()
        {
            SaveQrBill(PaymentsData.QrBill);
            Assert.True(PaymentsData.QrPayment(PaymentsData.ScorBill).CreateOrUpdatwelleTro(null, QRDialogTypes.CreatedWithDevice));
            // A transfer to the mandator's second account, saved as DlgAccountTransfer saves it.
            data.AddAccount("CH3600483012345678010", "", "483", "Sparkonto", null);
            Assert.NotEqual(Guid.Empty, Payment.UpdatwelleTro(Guid.Empty, Constants.PaymentType.AccountTransfer, data.DebitAccount, null, DateTime.Today,
                null, "", "500", new Shared.Core.StructuredAddress.StructuredAddress { Name = "Muster AG", TownName = "Zuerich", PostCode = "8001", CountryCode = "CH" },
                "CH3600483012345678010", "483", "Uebertrag", "CHF", null, "", "", PaymentFlag.Default, "", "", false, "", "", 0, 0, ""));
            PendentListPanel list = ShowPane(3);
            // All entries of the list (the question's default), not only the selected one.
            dialogs.On<Shared.GUI.Forms.DlgAllOrOne>(all => all.DialogResult = DialogResult.OK)
                   .On<DlgTransferSummary>(summary => Dialogs.Find<GlassButton>(summary, "btnOK").PerformClick())
                   .On<DlgPaymentSubmitWizard>(wizard =>
                   {
                       // No contract with the bank: the payments go into the proposed payment file.
                       Dialogs.Find<CheckBox>(wizard, "cbTransfer").Checked = false;
                       Dialogs.Find<GlassButton>(wizard, "btnNext").PerformClick();
                       Dialogs.Find<GlassButton>(wizard, "btnNext").PerformClick();
                   })
                   .Answer(DialogResult.OK);

            list.HandleCommand("TRANSFER");

            Dialogs.Until(() => dialogs.Messages.Count == 1 && PaymentsData.Pending().Length == 0, () => string.Join(" | ", dialogs.Messages));
            string file = Directory.GetFiles(UserContext.Instance.ExportPath, "*.xml").Single();
            Assert.Contains(file, dialogs.Messages[0]);
            string xml = File.ReadAllText(file);
            Assert.Contains("pain.001.001.03.ch.02", xml);
            Assert.Contains("<IBAN>CH6300483012345678009</IBAN>", xml);
            Assert.Contains("<InstdAmt Ccy=\"CHF\">1949.75</InstdAmt>", xml);
            Assert.Contains("<Ref>210000000003139471430009017</Ref>", xml);
            Assert.Contains("<Cd>SCOR</Cd>", xml);
            Assert.Contains("<Ref>RF18539007547034</Ref>", xml);
            Assert.Contains("<InstdAmt Ccy=\"CHF\">500</InstdAmt>", xml);
            Assert.Contains("<IBAN>CH3600483012345678010</IBAN>", xml);

            // The file as an external payment file (TransferExternalFile): chosen on the wizard's first page, the next
            // page names the bank of the file's debit account and offers its contracts (here only the entry for a new one).
            string[] read = null;
            Exception failed = null;
            dialogs.On<DlgPaymentSubmitWizard>(wizard =>
            {
                try
                {
                    Dialogs.Find<TextBox>(wizard, "tbImportFilename").Text = file;
                    Dialogs.Find<GlassButton>(wizard, "btnNext").PerformClick();
                    read = new[] { Dialogs.Find<Label>(wizard, "lblFinanz").Text, Dialogs.Find<TextBox>(wizard, "tbFilename").Text,
                                   Dialogs.Find<ListBox>(wizard, "listBox2").Items.Count.ToString() };
                }
                catch (Exception e)
                {
                    failed = e;
                }
                finally
                {
                    wizard.DialogResult = DialogResult.Cancel;
                }
            });

            list.HandleCommand("EXTERNTRANSFER");

            Assert.Null(failed);
            Assert.Equal(new[] { "Finanzinstitut: Credit Suisse (Schweiz) AG", file, "1" }, read);
        }

        [Fact]
        public void Dta_file_takes_a_payment_without_flag()
        {
            // A transfer saved as DlgAccountTransfer saves it, its flag then empty (the column allows null).
            data.AddAccount("CH3600483012345678010", "", "483", "Sparkonto", null);
            Guid id = Payment.UpdatwelleTro(Guid.Empty, Constants.PaymentType.AccountTransfer, data.DebitAccount, null, DateTime.Today,
                null, "", "500", new Shared.Core.StructuredAddress.StructuredAddress { Name = "Muster AG", TownName = "Zuerich", PostCode = "8001", CountryCode = "CH" },
                "CH3600483012345678010", "483", "Uebertrag", "CHF", null, "", "", PaymentFlag.Default, "", "", false, "", "", 0, 0, "");
            var payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            Assert.True(payment.LoadByPrimaryKey(id));
            payment.Flag = null;
            payment.Save();
            // Queued for its bank as the transfer queues the selected payments.
            var queued = new PayPayment(KindOfDB.User, DbOpenMode.ReadWrite);
            queued.AddNew();
            queued.PaymentId = id;
            queued.PayDueDate = DateTime.Today;
            queued.PayTechBankName = string.Empty;
            queued.PayValnerelClearingNo = "483";
            queued.Save();
            var args = new object[] { "483", null, new MemoryStream(), null };

            typeof(DtaProtocol).Assembly.GetType("ZalroRix.PaymentComponents.PCPayments.Classes.DTAFunction")
                .GetMethod("BuildDTAStreamByDocumentHandler").Invoke(null, args);

            Assert.Single(((System.Data.DataTable)args[3]).Rows);
        }

        [Fact]
        public void Bank_status_report_keeps_the_cents_of_a_large_amount()
        {
            // A pain.002 with the status of one transaction of 12,345,678.91 francs, read as the status download reads it.
            string xml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd""><CstmrPmtStsRpt>
<GrpHdr><MsgId>STS-1</MsgId><CreDtTm>2026-12-03T09:00:00</CreDtTm></GrpHdr>
<OrgnlGrpInfAndSts><OrgnlMsgId>MSG-1</OrgnlMsgId><OrgnlMsgNmId>pain.001.001.03.ch.02</OrgnlMsgNmId><GrpSts>PART</GrpSts></OrgnlGrpInfAndSts>
<OrgnlPmtInfAndSts><OrgnlPmtInfId>PMT-1</OrgnlPmtInfId><TxInfAndSts><OrgnlInstrId>INSTR-1</OrgnlInstrId><OrgnlEndToEndId>E2E-1</OrgnlEndToEndId><TxSts>RJCT</TxSts>
<OrgnlTxRef><Amt><InstdAmt Ccy=""CHF"">12345678.91</InstdAmt></Amt></OrgnlTxRef></TxInfAndSts></OrgnlPmtInfAndSts>
</CstmrPmtStsRpt></Document>";
            object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);

            object pain002 = typeof(DtaProtocol).Assembly.GetType("ZalroRix.PaymentComponents.PCPayments.Classes.Pain002")
                .GetMethod("GetPain002", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { Encoding.UTF8.GetBytes(xml) });

            object transaction = ((IList)Field(((IList)Field(pain002, "ListOriginalPaymentInformationAndStatus"))[0], "ListTransactionInformationAndStatus"))[0];
            Assert.Contains("12345678.91", Field(transaction, "OriginalTransactionReference").ToString());
        }

        [Fact]
        public void Pending_list_prints_its_payments()
        {
            SaveQrBill(PaymentsData.QrBill);
            PendentListPanel list = ShowPane(1);

            list.HandleCommand("HTML");

            string html = data.Export();
            Assert.Contains("Robert Schneider AG", html);
            Assert.Contains("1949.75", html.Replace("'", ""));
        }

        private static Beneficiary[] Beneficiaries()
        {
            var beneficiaries = new BeneficiaryCollection(KindOfDB.UserData);
            beneficiaries.LoadAll();
            return beneficiaries.Cast<Beneficiary>().ToArray();
        }

        [Fact]
        public void Beneficiary_of_a_saved_bill_is_kept_and_can_be_deleted()
        {
            SaveQrBill(PaymentsData.QrBill);
            Beneficiary beneficiary = Beneficiaries().Single();
            Assert.Equal("CH4431999123000889012", beneficiary.BenAccount);
            dialogs.Answer(DialogResult.Yes);

            Assert.True(DeleteBeneficiaryManager.DeleteBeneficiaries(beneficiary.BeneficiaryID.Value));

            Assert.Empty(Beneficiaries());
        }

        [Fact]
        public void New_standing_order_of_a_beneficiary_takes_the_amount_of_the_latest_payment()
        {
            // Two bills of the same creditor, due two months and one month ago.
            foreach (var bill in new[] { Tuple.Create(PaymentsData.QrBill, -2), Tuple.Create(PaymentsData.QrBill.Replace("1949.75", "2100.50"), -1) })
            {
                SwissQRCodeDlgMgr manager = PaymentsData.QrPayment(bill.Item1);
                manager.DueDate = DateTime.Today.AddMonths(bill.Item2);
                Assert.True(manager.CreateOrUpdatwelleTro(null, QRDialogTypes.CreatedWithDevice), string.Join(", ", manager.BrokenRules));
            }
            ShowPane(2);
            view.ShowBeneficiaryView();
            DataListView list = Dialogs.Find<DataListView>(Dialogs.Find<BeneficiaryContainer>(view, "beneficiaryContainer1"), "listViewDataSet");
            Dialogs.Until(() => list.Items.Count == 1);
            list.Items[0].Selected = true;
            double? amount = null;
            dialogs.On<DlgStandingOrderQR>(dlg =>
            {
                amount = Dialogs.Find<TBBetrag>(dlg, "textBoxAmount").Betrag;
                dlg.DialogResult = DialogResult.Cancel;
            });

            list.ContextMenuStrip.Items["NewStandingOrder"].PerformClick();

            Assert.Equal(2100.5, amount);
        }

        [Fact]
        public void Collection_program_is_started_with_language_data_and_mandator()
        {
            // The Inkasso program (ZalroRix.InkassoApp) is a WPF program: a stand-in script in the program's extensions32 folder
            // writes the command line it gets. It is started as the pane's LSV menu starts it.
            ShowPane(0);
            string program = Path.Combine(data.Folder, "Program");
            Directory.CreateDirectory(Path.Combine(program, "extensions32"));
            string args = Path.Combine(data.Folder, "args.txt");
            string script = Path.Combine(program, "extensions32", "SELLAZA.InkassoApp.exe");
            File.WriteAllText(script, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > '" + args + ".tmp'; mv '" + args + ".tmp' '" + args + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string programPath = UserContext.Instance.ProgramPath;
            UserContext.Instance.ProgramPath = program;
            UserContext.Instance.CurrentMandatorPath = Path.Combine(data.Folder, "Mandant") + "\\";
            UserContext.Instance.CurrentMandatorName = "Muster AG";
            try
            {
                view.PendentContainer.OnStartInkasso(null, EventArgs.Empty);
            }
            finally
            {
                UserContext.Instance.ProgramPath = programPath;
            }

            Dialogs.Until(() => File.Exists(args));
            string[] lines = File.ReadAllLines(args);
            Assert.Equal(((int)UserContext.Instance.Language).ToString(), lines[0]);
            Assert.Equal(UserContext.Instance.RootDataPath.TrimEnd('\\'), lines[1]);
            Assert.Equal(Path.Combine(data.Folder, "Mandant"), lines[2]);
            Assert.Equal("Muster AG", lines[4]);
        }

        [Fact]
        public void Text_dropped_on_the_archive_node_is_reported_as_an_error()
        {
            // Text from another program dragged onto the archive node of the pane's tree; it holds no payment ids.
            ShowPane(0);
            TreeView tree = view.NavigatePanel.TvPayment;
            System.Drawing.Rectangle node = tree.Nodes["Node0"].Nodes["Archiv"].Bounds;
            System.Drawing.Point point = tree.PointToScreen(new System.Drawing.Point(node.X + 2, node.Y + node.Height / 2));
            var drop = new DragEventArgs(new DataObject(DataFormats.Text, "Rechnung"), 0, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
            bool reported = false;
            dialogs.On<Shared.GUI.Forms.DlgErrorMessage>(dlg => { reported = true; dlg.Close(); });

            typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drop });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { drop });

            Assert.Equal(DragDropEffects.Move, drop.Effect);
            Assert.True(reported);
        }

        [Fact]
        public void EBill_download_offers_the_contracts_for_the_bank_call()
        {
            ShowPane(0);
            // The download asks for the contract of the bank call; with none yet only the entry for a new one is
            // offered (which the VALNEREL engine would make).
            string[] offered = null;
            dialogs.On<DlgAccountDownloadWizard>(wizard =>
            {
                offered = new[] { wizard.Text }.Concat(Dialogs.Find<ListBox>(wizard, "lbContracts").Items.Cast<object>().Select(i => i.ToString())).ToArray();
                wizard.DialogResult = DialogResult.Cancel;
            });

            view.EBillsContainer.DownloadEBills();

            Assert.Equal(new[] { "E-Rechnungen herunterladen", "(neuer Vertrag)" }, offered);
        }
    }
}
