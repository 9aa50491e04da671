using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalroRix.PaymentComponents.PCPayments;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.PaymentStudio.Favorit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentStudio.Tests
{
    /// <summary>
    /// Jobs 3 and 4: the bank holidays of the Extras menu and the favourites.
    /// </summary>
    public class MenuTests : Installation
    {
        [Fact]
        public void A_holiday_unchecked_in_the_bank_holidays_dialog_becomes_a_working_day()
        {
            var newYear = new DateTime(DateTime.Today.Year + 1, 1, 1);
            while (newYear.DayOfWeek == DayOfWeek.Saturday || newYear.DayOfWeek == DayOfWeek.Sunday)
                newYear = new DateTime(newYear.Year + 1, 1, 1);
            Assert.NotEqual(newYear, newYear.GetThisOrNextWorkingDay(true));

            using (var dlg = new DlgBankHolidays())
            {
                var list = (ListView)dlg.Controls.Find("lvHolidays", true)[0];
                Assert.Equal(new BankHolidays(DateTime.Today.Year).Count, list.Items.Count);
                list.Items[0].Checked = false;   // Neujahr
                dlg.GetType().GetMethod("btnOK_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(dlg, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal("False", GlobalSettings.GetProfileString("Holidays", "Holiday01", null));
            Assert.Equal(newYear, newYear.GetThisOrNextWorkingDay(true));
        }

        [Fact]
        public void Chosen_favourites_are_kept_per_user_and_fill_the_favourites_menu_before_the_configure_entry()
        {
            using (var manager = new FavoriteMenuItemManager())
            {
                List<string> available = manager.GetAvailabeFavoriteMenuItemTexts(new List<string>());
                Assert.Contains("Mandant wechseln...", available);
                Assert.Contains("Neue Zahlung...", available);

                manager.Save(new HashSet<string> { "FavoriteMenuItemSwithMandator", "FavoriteMenuItemNewPayment" });
                Assert.Equal(new[] { "FavoriteMenuItemSwithMandator", "FavoriteMenuItemNewPayment" }, manager.ConfiguredFavoriteClassNames);
                Assert.DoesNotContain("Mandant wechseln...", manager.GetAvailabeFavoriteMenuItemTexts(manager.ConfiguredFavoriteClassNames));
            }

            using (var form = new SelectorForm())
            {
                var menu = new MenuStrip();
                var favourites = new ToolStripMenuItem("Favoriten");
                menu.Items.Add(favourites);
                form.Controls.Add(menu);
                FavoriteMenuItemManager.Configure(favourites);
                form.Show();
                favourites.ShowDropDown();
                Assert.Equal(new[] { "Mandant wechseln...", "Neue Zahlung...", "", "Favoriten verwalten..." },
                    favourites.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text ?? "").ToArray());

                favourites.DropDownItems[0].PerformClick();
                Assert.Equal(1, form.MandatorSwitches);
            }
        }

        [Fact]
        public void The_new_account_transfer_favourite_shows_the_payments_pane_and_opens_the_transfer_there()
        {
            using (var manager = new FavoriteMenuItemManager())
                manager.Save(new HashSet<string> { "FavoriteMenuItemNewAccountTransfer" });

            using (var form = new PanesForm())
            using (var dialogs = new global::Tests.Shared.Dialogs())
            {
                var menu = new MenuStrip();
                var favourites = new ToolStripMenuItem("Favoriten");
                menu.Items.Add(favourites);
                form.Controls.Add(menu);
                FavoriteMenuItemManager.Configure(favourites);
                form.Show();
                bool transferOpened = false;
                dialogs.On<DlgAccountTransfer>(dlg => { transferOpened = true; dlg.DialogResult = DialogResult.Cancel; });

                favourites.ShowDropDown();
                favourites.DropDownItems[0].PerformClick();
                Assert.Equal(new[] { "PAYMENTS" }, form.PanesShown);
                Assert.True(transferOpened);
                Assert.Empty(dialogs.Messages);
            }
        }

        /// <summary>The main window as the favourites see it: the mandator switch they call.</summary>
        private class SelectorForm : Form, IMandatorSelector
        {
            public int MandatorSwitches;

            public void SwitchUserAndMandator(bool userMUSTLogin, bool saveListViewSettings)
            {
            }

            public void SwitchMandator()
            {
                MandatorSwitches++;
            }
        }

        /// <summary>The main window as the favourites see it: the payments pane, and the panes its buttons show.</summary>
        private class PanesForm : Form, IPaymentComponentManager
        {
            private readonly PaymentButton payments = new PaymentButton(new ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar());

            public readonly List<string> PanesShown = new List<string>();

            public PanesForm()
            {
                PaymentComponentsManager.Instance = new PaymentComponentsManager(this);
            }

            public IPaymentComponent FindPaymentComponentByNavigateButtonKey(string navigateButtonKey) => navigateButtonKey == "PAYMENTS" ? payments : null;

            public ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarButton FindNavigateButtonByKey(string navigateButtonKey) => null;

            public bool PerformNavigateButtonClickByKey(string navigateButtonKey)
            {
                PanesShown.Add(navigateButtonKey);
                return true;
            }
        }
    }
}
