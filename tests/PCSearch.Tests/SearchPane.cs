using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests.Shared;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCSearch.Tests
{
    /// <summary>
    /// A mandator with a bank account of "Muster AG" and a pending payment of 1234.50 to "Papeterie Meier" on a fresh
    /// copy of the template databases, and the SEARCH pane in a main window as SearchButton and PaymentStudio's
    /// MainForm join it: the view in the main panel, its tool strip in the top panel with the full-text search box,
    /// the window as the PaymentComponentsManager's host. (SearchButton itself checks that the program carries the
    /// product's key, which the test host does not.) Modal windows the jobs open are
    /// answered as the user would: message boxes in turn with the given answers (their texts kept), the next file
    /// dialog (Mono's CommonDialog form) with the given file, other windows by a handler.
    /// </summary>
    internal sealed class SearchPane : Form, IPaymentComponentManager
    {
        internal const string Iban = "CH9300762011623852957";
        internal const string BeneficiaryIban = "CH5604835012345678009";

        private readonly MandatorData data = new MandatorData("Muster AG");
        private readonly Dialogs dialogs = new Dialogs();

        internal SearchPane()
        {
            UserContext.Instance.ExportPath = data.Folder;
            data.GrantAll();

            AccountId = data.AddAccount(Iban, "", "762", "Betriebskonto",
                new StructuredAddress { Name = "Muster AG", StreetName = "Bahnhofstrasse", PostCode = "8001", TownName = "Zürich" });
            var payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            payment.AddNew();
            payment.AccountId = AccountId;
            payment.PaymentType = (short)Constants.PaymentType.BC;
            payment.DueDate = DateTime.Today.AddDays(3);
            payment.Amount = 1234.50m;
            payment.Currency = "CHF";
            payment.Abroad = false;
            payment.BenAccount = BeneficiaryIban;
            payment.BankBC = 4835;
            payment.BenName = "Papeterie Meier";
            payment.BenStrtNm = "Seestrasse";
            payment.BenPstCd = "8002";
            payment.BenTwnNm = "Zürich";
            payment.BenCtry = "CH";
            payment.BenAddressType = AddressType.Structured;
            payment.BankAddressType = AddressType.Unstructured;
            payment.Message = "Rechnung 4711";
            payment.MandatorId = data.MandatorId;
            payment.QRManuallyCreated = 0;
            payment.Save();
            PaymentId = payment.PaymentId.Value;

            // The pane fills its grid back on the window's thread, through the window's synchronization context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            PaymentComponentsManager.Instance = new PaymentComponentsManager(this);
            View = new SearchView();
            var navigation = new SearchNavigation(null, View);
            Size = new Size(1000, 600);
            var container = new ToolStripContainer { Dock = DockStyle.Fill };
            Controls.Add(container);
            View.Dock = DockStyle.Fill;
            navigation.Dock = DockStyle.Left;
            container.ContentPanel.Controls.Add(View);
            container.ContentPanel.Controls.Add(navigation);
            container.TopToolStripPanel.Controls.Add(View.toolStrip1);
            FulltextSearchToolStripManager.ConfigureSearchToolStrip(container.TopToolStripPanel);
            SearchBox = ((ToolStrip)View.toolStrip1.Items.OfType<ToolStripControlHost>().Single().Control).Items.OfType<ToolStripTextBox>().Single();
            Show();
        }

        internal SearchView View { get; }

        internal ToolStripTextBox SearchBox { get; }

        internal Guid AccountId { get; }

        internal Guid PaymentId { get; }

        internal string Folder => data.Folder;

        internal List<string> Messages => dialogs.Messages;

        internal DataGridView Grid => (DataGridView)View.Controls.Find("searchDataGridView", true).Single();

        /// <summary>The object names of the visible hits (Pendente Zahlung, Konto ...), in the grid's order.</summary>
        internal List<string> Hits => Grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[2].Value).ToList();

        /// <summary>
        /// Types the text into the search box and starts the search as Enter in the box does (the box handed to the
        /// view, the text set, the search started); waits until the hits are shown.
        /// </summary>
        internal void Find(string text)
        {
            SearchBox.Text = text;
            typeof(SearchView).GetProperty("SearchTextBox", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, SearchBox);
            View.CurrentSearchText = text;
            View.StartSearch();
            Pump(1000);
        }

        /// <summary>Double-clicks the hit of that object name.</summary>
        internal void DoubleClick(string hit)
        {
            int row = Hits.IndexOf(hit);
            Rectangle cell = Grid.GetCellDisplayRectangle(2, row, false);
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 2, cell.X + 5, cell.Y + 5, 0) });
        }

        internal ToolStripItem ToolStripItem(string name) => View.toolStrip1.Items.Find(name, true).Single();

        internal Dialogs On<T>(Action<T> handler) where T : Form => dialogs.On(handler);

        internal Dialogs Answer(params DialogResult[] results) => dialogs.Answer(results);

        internal Dialogs ChooseFile(string path) => dialogs.ChooseFile(path);

        /// <summary>Lets the window work for that many milliseconds.</summary>
        internal static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static IEnumerable<Control> All(Control root) => Dialogs.All(root);

        public IPaymentComponent FindPaymentComponentByNavigateButtonKey(string navigateButtonKey) => null;

        public NavigateBarButton FindNavigateButtonByKey(string navigateButtonKey) => null;

        public bool PerformNavigateButtonClickByKey(string navigateButtonKey) => false;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dialogs.Dispose();
                data.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
