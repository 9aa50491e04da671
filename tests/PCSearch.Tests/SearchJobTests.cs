using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCSearch.Forms;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCSearch.Tests
{
    /// <summary>
    /// The jobs of the SEARCH pane on a recorded account and pending payment: the text typed into the full-text
    /// search box, the hits in the pane's grid, then filtered, opened and exported as the user does.
    /// </summary>
    [Collection("Search box")]
    public class SearchJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own pane and Dispose
        /// closes it afterwards.
        /// </summary>
        private readonly SearchPane pane = new SearchPane();

        public void Dispose() => pane.Dispose();

        [Fact]
        public void Search_box_finds_the_recorded_account_and_pending_payment()
        {
            // "Muster AG" holds the account and orders the payment; a pending payment is no archived one.
            pane.Find("muster");

            Assert.Equal(new[] { "Konto", "Pendente Zahlung" }, pane.Hits.OrderBy(h => h));
            Assert.True(pane.Enabled);
        }

        [Fact]
        public void Filter_limits_the_search_to_the_chosen_object_types_until_it_is_cleared()
        {
            // The handler is registered before the filter button is clicked, so it answers the
            // dialog while the dialog is shown.
            pane.On<DlgSearchFilter>(dlg =>
            {
                // Only the "Konten" box ends up checked, so every other object type is left out of
                // the search.
                foreach (var box in SearchPane.All(dlg).OfType<CheckBox>())
                    box.Checked = box.Text == "Konten";
                dlg.AcceptButton.PerformClick();
            });
            pane.ToolStripItem("toolStripButtonFilter").PerformClick();
            pane.Find("Muster");

            Assert.Equal(new[] { "Konto" }, pane.Hits);

            // Clearing all criteria has to lift the account-only filter, or "Meier" could not find
            // the pending payment.
            pane.On<DlgSearchFilter>(dlg =>
            {
                SearchPane.All(dlg).OfType<Button>().Single(b => b.Text == "Alle Kriterien löschen").PerformClick();
                dlg.AcceptButton.PerformClick();
            });
            pane.ToolStripItem("toolStripButtonFilter").PerformClick();
            pane.Find("Meier");

            Assert.Equal(new[] { "Pendente Zahlung" }, pane.Hits);
        }

        [Fact]
        public void Double_click_opens_the_payment_and_the_account_with_their_data()
        {
            // These are set only by the dialog handlers; if a dialog never opens they keep their
            // defaults and the asserts fail.
            double amount = 0;
            string iban = null;
            pane.On<DlgBankCH>(dlg =>
            {
                amount = ((TBBetrag)dlg.Controls.Find("tbBetrag1", true).Single()).Betrag;
                dlg.Close();
            });
            pane.On<DlgAccount>(dlg =>
            {
                // Spaces are stripped so a grouped display still compares equal to
                // SearchPane.Iban.
                iban = dlg.Controls.Find("tbIban", true).Single().Text.Replace(" ", "");
                dlg.Close();
            });
            pane.Find("Muster");

            pane.DoubleClick("Pendente Zahlung");
            pane.DoubleClick("Konto");

            Assert.Equal(1234.50, amount);
            Assert.Equal(SearchPane.Iban, iban);
        }

        [Fact]
        public void Export_writes_the_hits_as_csv()
        {
            string file = Path.Combine(pane.Folder, "treffer.csv");
            pane.Find("Meier");
            // No declines the "open now" question, so the test asserts on the message and starts
            // no program.
            pane.ChooseFile(file).Answer(DialogResult.No);

            ((ToolStripDropDownItem)pane.ToolStripItem("exportToolStripDropDownButton")).DropDownItems["exportCSVToolStripMenuItem"].PerformClick();

            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            Assert.Equal("Objekt;Typ;Betrag/Saldo;Datum;Gefunden in;Gefunden in (2);Gefunden in (3);Gefunden in (4)", lines[0]);
            Assert.Contains(lines, l => l.StartsWith("Pendente Zahlung;Bankzahlung Inland;") && l.Contains("Papeterie Meier"));
            // The header plus one line, because only the pending payment matches "Meier".
            Assert.Equal(2, lines.Length);
            Assert.Contains("Datei jetzt öffnen", pane.Messages.Single());
        }
    }
}
