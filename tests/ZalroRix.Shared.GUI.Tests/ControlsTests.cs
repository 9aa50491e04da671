using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.Shared.GUI.Tests
{
    /// <summary>The rules under the input boxes and lists the screens are built from.</summary>
    public class ControlsTests
    {
        public ControlsTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-CH");
        }

        [Theory]
        [InlineData("1'234.567", "1234.57")]
        [InlineData("1.234,50", "1234.50")]
        [InlineData("0.125", "0.13")]
        [InlineData("-12,3", "12.30")]
        [InlineData("", "0.00")]
        public void TBBetragParsesAndRoundsTheTypedAmount(string typed, string shown)
        {
            using (TBBetrag box = new TBBetrag { AnzahlNachkommaStellen = 2 })
            {
                box.Text = typed;
                box.ApplyAmount();

                // the text is read back as a number (ToDecimal, QR amount)
                Assert.Equal(shown, box.Text);
                Assert.Equal(decimal.Parse(shown, CultureInfo.InvariantCulture), box.BetragDecimal);
            }
        }

        [Fact]
        public void TBBetragShowsTheAmountTheOwnerRoundedAndRejectsText()
        {
            using (TBBetrag box = new TBBetrag { AnzahlNachkommaStellen = 2, AllowNegative = true })
            {
                box.TBBetragRoundAmount += amount => System.Math.Round(amount * 20) / 20;
                box.Text = "-10.02";
                box.ApplyAmount();
                Assert.Equal(-10.0, box.Betrag);

                decimal value;
                Assert.False(TBBetrag.TryParse("12a", out value));
            }
        }

        [Fact]
        public void TBIBANAcceptsACorrectAndRefusesAWrongCheckDigit()
        {
            using (TBIBAN box = new TBIBAN())
            {
                string message;
                box.Text = "CH93 0076 2011 6238 5295 7";
                Assert.True(box.Validate(out message));
                Assert.Equal(string.Empty, message);

                box.Text = "CH94 0076 2011 6238 5295 7";
                Assert.False(box.Validate(out message));
                Assert.NotEmpty(message);
            }
        }

        [Fact]
        public void TBBetragRaisesKeyPressForTheDialogsHandlerAndStillRefusesLetters()
        {
            using (TBBetrag box = new TBBetrag())
            {
                // as the QR dialogs subscribe their OnlyDecimal to the amount box
                string seen = string.Empty;
                box.KeyPress += (sender, e) => seen += e.KeyChar;
                System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                foreach (char c in "1a2")
                {
                    wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102 /* WM_CHAR */, (System.IntPtr)c, System.IntPtr.Zero) });
                }

                Assert.Equal("1a2", seen);
                Assert.Equal("12", box.Text);
            }
        }

        private class Payment
        {
            public string Name { get; set; }
            public decimal Amount { get; set; }
        }

        [Fact]
        public void DataListViewSortsAndGroupsItsObjects()
        {
            using (DataListView list = new DataListView())
            {
                OLVColumn name = new OLVColumn("Name", "Name");
                OLVColumn amount = new OLVColumn("Betrag", "Amount") { AspectToStringFormat = "{0:0.00}" };
                list.Columns.AddRange(new ColumnHeader[] { name, amount });
                list.InitializeColumns();
                list.DataSource = new List<Payment>
                {
                    new Payment { Name = "Miete", Amount = 1500m },
                    new Payment { Name = "Strom", Amount = 80m },
                    new Payment { Name = "Abo", Amount = 20m },
                    new Payment { Name = "Auto", Amount = 400m },
                };

                list.Sort(amount, SortOrder.Descending);
                Assert.Equal(new[] { "Miete", "Auto", "Strom", "Abo" }, list.Items.Cast<OLVListItem>().Select(i => ((Payment)i.RowObject).Name));
                Assert.Equal("1500.00", list.Items[0].SubItems[1].Text);
                Assert.Equal(amount.Index, list.SortColumnIndex);

                amount.MakeGroupies(new[] { 100m, 1000m }, new[] { "klein", "mittel", "gross" });
                list.ShowGroups = true;
                list.Sort(amount, SortOrder.Ascending);
                Assert.Equal(new[] { "klein (2)", "mittel (1)", "gross (1)" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header));
                // within a group the rows follow the first column
                Assert.Equal(new[] { "Abo", "Strom" }, list.Groups[0].Items.Cast<OLVListItem>().Select(i => ((Payment)i.RowObject).Name));
            }
        }

        [Fact]
        public void DataListViewFindsTheColumnUnderTheMouseAsTheClickHandlersAskForIt()
        {
            using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(100, 100), Size = new System.Drawing.Size(700, 500) })
            using (DataListView list = new DataListView { View = View.Details, Dock = DockStyle.Fill })
            {
                list.Columns.AddRange(new ColumnHeader[] { new OLVColumn("Name", "Name") { Width = 100 }, new OLVColumn("Betrag", "Amount") { Width = 100 }, new OLVColumn("Details", "Name") { Width = 100 } });
                form.Controls.Add(list);
                form.Show();
                Application.DoEvents();

                // the click handlers pass the mouse's screen position, the mouse-move handlers their client point
                Cursor.Position = list.PointToScreen(new System.Drawing.Point(150, 5));
                Assert.Equal("Betrag", list.GetHitColumn(Control.MousePosition).Text);
                Assert.Equal("Betrag", list.GetHitColumn(new System.Drawing.Point(150, 5)).Text);
            }
        }
    }
}
