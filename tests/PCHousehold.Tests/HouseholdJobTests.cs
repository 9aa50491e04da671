using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.Charting;
using Telerik.WinControls.UI;
using WebChart;
using Xunit;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.PaymentComponents.PCHousehold.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCHousehold.Tests
{
    /// <summary>
    /// The jobs of the HOUSEHOLD pane on imported bookings: the navigation and the view joined as HouseholdButton joins
    /// them, reports exported as HTML through the List &amp; Label stand-in.
    /// </summary>
    public class HouseholdJobTests : IDisposable
    {
        private readonly HouseholdData data = new HouseholdData();
        private readonly HouseholdNavigation navigation = new HouseholdNavigation();
        private readonly HouseholdView view;
        private readonly Form mainForm = new Form();

        public HouseholdJobTests()
        {
            view = new HouseholdView(navigation);
            navigation.ViewPanel = view;
            // The main window holds both panels; showing it selects the start node.
            mainForm.Controls.Add(view);
            mainForm.Controls.Add(navigation);
            mainForm.Show();
        }

        public void Dispose()
        {
            mainForm.Dispose();
            data.Dispose();
        }

        private void Select(string node)
        {
            navigation.NavigationTree.SelectedNode = navigation.NavigationTree.Nodes[node];
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        private static string Cell(decimal amount)
        {
            return "<td>" + amount.ToString("0") + @"(\.0+)?</td>";
        }

        [Fact]
        public void Income_node_prints_the_income_of_each_category_per_month()
        {
            Select("NodeEinKat");
            view.Print(PrinterOutput.HTML);

            string html = data.Export();
            Assert.Matches("<td>Lohn</td>(\\s*<td>\\s*</td>)*\\s*" + Cell(5000), html);
            Assert.DoesNotContain("Miete", html);
        }

        [Fact]
        public void Balance_node_prints_each_accounts_balance_at_the_end_of_the_months()
        {
            Select("NodeBalAnal");
            view.Print(PrinterOutput.HTML);

            // The twelve months start six months back: the fifth ends before the statement (opening 1000), the
            // sixth after the rent and the salary, the seventh (this month) after the next rent, kept to the end.
            Assert.Matches(Cell(1000) + "\\s*" + Cell(4200) + "\\s*" + Cell(2400) + "\\s*" + Cell(2400), data.Export());
        }

        [Fact]
        public void Planned_expense_entered_in_the_dialog_is_listed_with_its_yearly_amount_and_can_be_deleted()
        {
            using (var dialog = new DlgPlannedTransaction(Guid.Empty))
            {
                dialog.Show();
                Find<TextBox>(dialog, "tbDescription").Text = "Zahnarzt";
                Find<ComboBox>(dialog, "cbAccount").SelectedValue = data.Private;
                Find<RadioButton>(dialog, "rbExpense").Checked = true;
                ComboBox categories = Find<ComboBox>(dialog, "cbCategory");
                categories.SelectedItem = categories.Items.Cast<VWCategory>().First(c => c.Category == "Arzt und Zahnarzt");
                Find<Control>(dialog, "tbAmount").Text = "250";
                Find<ComboBox>(dialog, "cbPeriode").SelectedIndex = 6;
                Find<Button>(dialog, "btnOK").PerformClick();
            }

            VWPlannedTransaction planned = VWPlannedTransaction.GetAll(UserContext.Instance.CurrentMandatorId).Single();
            Assert.Equal(-250m, planned.Amount.Value);
            Assert.Equal("Arzt und Zahnarzt", planned.Category);
            Assert.Equal(DateTime.Today.Day.ToString(), planned.FirstEvent);
            Assert.Equal(-3000m, Calculations.CalcAnnualBudget(planned.Amount, planned.Periode, false));

            Select("NodePlanning");
            view.Print(PrinterOutput.HTML);
            Assert.Contains("<td>Zahnarzt</td>", data.Export());

            Assert.True(PlannedTransaction.DeleteCollection(new[] { planned.PlannedTransactionId.Value }));
            Assert.Null(VWPlannedTransaction.GetAll(UserContext.Instance.CurrentMandatorId));
        }

        [Fact]
        public void Liquidity_pane_counts_the_planned_movements_of_the_accounts_once_from_their_day_on()
        {
            PlannedTransaction.UpdateTransaction(Guid.Empty, "Bonus", data.Private, (int)MainCategory.MainCategoryType.Einnahmen, 3000m, string.Empty, 0,
                DateTime.Today.AddMonths(1).ToString("yyyyMMdd"));
            // Monthly (6) on the 1st: twice before the chart ends with the month after next.
            PlannedTransaction.UpdateTransaction(Guid.Empty, "Miete", data.Private, (int)MainCategory.MainCategoryType.Ausgaben, -1850m, string.Empty, 6, "1");
            PlannedTransaction.UpdateTransaction(Guid.Empty, "Lohn", data.Private, (int)MainCategory.MainCategoryType.Einnahmen, 6400m, string.Empty, 6, "1");

            // No account selected: the chart sums both, the savings account without balance or plans.
            Select("NodeLiquidity");

            RadChartView chart = Find<LiquidityView>(view, "liquidityView1").Controls.OfType<RadChartView>().Single();
            // Booked, available, then the planning series.
            var balance = chart.Series[0].DataPoints.Cast<CategoricalDataPoint>().ToList();
            var planning = chart.Series[2].DataPoints.Cast<CategoricalDataPoint>().ToList();
            Assert.Equal(0, planning.First().Value);
            Assert.Equal(3000 + 2 * 4550, planning.Last().Value);
            // Without the plans, every point is a balance the private account had.
            for (int i = 0; i < balance.Count; i++)
                Assert.Contains(balance[i].Value - planning[i].Value, new double[] { 1000, -800, 4200, 2400 });
        }

        [Fact]
        public void Liquidity_pane_counts_each_future_payment_from_its_own_due_day_on()
        {
            SaveForecastPayments(DateTime.Today.AddMonths(1));

            Select("NodeLiquidity");

            RadChartView chart = Find<LiquidityView>(view, "liquidityView1").Controls.OfType<RadChartView>().Single();
            var planning = chart.Series[2].DataPoints.Cast<CategoricalDataPoint>().Select(p => p.Value).ToList();
            // Between the two due days only the first payment is gone; the chart ends after the second.
            Assert.Contains(-300, planning);
            Assert.Equal(-800, planning.Last());
        }

        [Fact]
        public void Liquidity_pane_keeps_a_due_payment_to_the_end_when_a_later_one_is_due_after_the_chart()
        {
            // The second one is due in four months, after the chart's last month (the month after next).
            SaveForecastPayments(DateTime.Today.AddMonths(4));

            Select("NodeLiquidity");

            RadChartView chart = Find<LiquidityView>(view, "liquidityView1").Controls.OfType<RadChartView>().Single();
            Assert.Equal(-300, chart.Series[2].DataPoints.Cast<CategoricalDataPoint>().Last().Value);
        }

        /// <summary>Two payments of the private account marked for the balance forecast, as the payment dialogs save them: 300 due today, 500 on the later day.</summary>
        private void SaveForecastPayments(DateTime later)
        {
            foreach (var due in new[] { Tuple.Create(DateTime.Today, 300m), Tuple.Create(later, 500m) })
            {
                var payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
                payment.AddNew();
                payment.PaymentId = Guid.NewGuid();
                payment.PaymentType = (short)Constants.PaymentType.AccountTransfer;
                payment.Flag = (int)PaymentFlag.UseInHousehold;
                payment.AccountId = data.Private;
                payment.BenAccount = "CH4431999123000889012";
                payment.Currency = "CHF";
                payment.Abroad = false;
                payment.MandatorId = UserContext.Instance.CurrentMandatorId;
                payment.Amount = due.Item2;
                payment.DueDate = due.Item1;
                payment.Save();
            }
        }

        [Fact]
        public void Cash_pooling_transfers_the_excess_over_the_upper_amount_to_the_target_account()
        {
            // The limits as the dialog stores them: the savings account is the target.
            AccountParameters.Load();
            foreach (AccountParameterItem item in AccountParameters.creditLimitList)
            {
                bool savings = item.AccountId == data.Savings;
                item.Checked = "True";
                item.IsTargetAccount = savings.ToString();
                item.UpperBasicAmount = savings ? "20000" : "1000";
                item.LowerBasicAmount = savings ? "0" : "500";
            }
            AccountParameters.save(false);

            using (var dialog = new DlgCashPooling())
            {
                dialog.Show();
                Find<Button>(dialog, "btnSuggest").PerformClick();
                Find<Button>(dialog, "btnExecute").PerformClick();
            }

            var payments = new PaymentCollection(KindOfDB.UserData);
            payments.LoadAll();
            Payment payment = payments.Cast<Payment>().Single();
            Assert.Equal(data.Private, payment.AccountId);
            Assert.Equal(HouseholdData.SavingsIban, payment.BenAccount);
            Assert.Equal(1400m, payment.Amount);
            Assert.Equal(DateTime.Today.AddDays(1), payment.DueDate);
        }

        [Fact]
        public void Cash_pooling_set_up_in_the_dialog_the_first_time_stores_each_accounts_settings()
        {
            // No limits stored yet: the user ticks both accounts and enters the amounts in the grid.
            using (var dialog = new DlgCashPooling())
            {
                dialog.Show();
                DataGridView grid = Find<DataGridView>(dialog, "dataGridView1");
                foreach (DataGridViewRow row in grid.Rows)
                {
                    bool savings = AccountParameters.creditLimitList[int.Parse(row.Cells[grid.Columns.Count - 1].Value.ToString())].AccountId == data.Savings;
                    row.Cells[0].Value = true;
                    row.Cells[1].Value = savings;
                    row.Cells[9].Value = savings ? "20000" : "1000";
                    row.Cells[10].Value = savings ? "0" : "500";
                }
                Find<Button>(dialog, "btnSuggest").PerformClick();
                Find<Button>(dialog, "btnExecute").PerformClick();
            }

            AccountParameters.Load();
            Assert.Equal("True", AccountParameters.GetItem(data.Savings).IsTargetAccount);
            Assert.Equal("1000", AccountParameters.GetItem(data.Private).UpperBasicAmount);
            Assert.Equal("False", AccountParameters.GetItem(data.Private).IsTargetAccount);
        }
    }

    public class ChartEngineTests
    {
        [Fact]
        public void Values_grow_upwards_from_the_bottom_of_the_plot()
        {
            var points = new ChartPointCollection();
            points.Add(new ChartPoint("a", 0));
            points.Add(new ChartPoint("b", 100));
            var engine = new ChartEngine { Size = new Size(200, 100), YValuesInterval = 50 };
            var chart = new LineChart(points, Color.Red) { ShowLineMarkers = false };
            chart.Line.Width = 3;
            engine.Charts.Add(chart);

            using (Bitmap bitmap = engine.GetBitmap())
            {
                // Two slots of 100 pixels: 0 at the bottom of the first slot's centre, 100 at the top of the second's.
                Color low = bitmap.GetPixel(75, 75);
                Color high = bitmap.GetPixel(75, 25);
                Assert.True(low.R > 150 && low.G < 120, low.ToString());
                Assert.False(high.R > 150 && high.G < 120, high.ToString());
            }
        }
    }
}
