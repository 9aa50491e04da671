/*
 * Draws a year-long line chart of account balances for a set of accounts inside a WinForms picture
 * box. CreateGraph picks one chart currency, which is the accounts' shared currency or else the
 * default. CalcGraph then builds, for each account, a 372-row grid of 12 months × 31 day slots
 * filled with booked closing balances, and adjusts it with planned transactions and flagged future
 * payments through MergePlanData and MergwelleTroData. MonthDelta and the day of the month map
 * each date to its slot, Vortagessaldo supplies the last known balance before a slot, and
 * ConvertWithExchangeRate caches per-account rates in a dictionary that is reset on each
 * CreateGraph. LoadChart renders the tables held in dtGraph, carrying empty slots forward, and is
 * rerun on resize once a chart is visible.
 */
namespace ZalroRix.PaymentComponents.PCHousehold.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Sellaza.Welletro.Balance;
    using ZalroRix.PaymentComponents.PCHousehold.Classes;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.GUI.Controls;
    using ZalroRix.Shared.GUI.Controls.NavigationPane;
    using WebChart;
    /// <summary>
    /// Balancegraph to display the account balance
    /// </summary>
    public class BalanceGraph : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Default currency of the graph
        /// </summary>
        public string DefaultCurrency = "CHF";

        /// <summary>
        /// Selected accounts to show account
        /// </summary>
        private System.Guid[] DSNs;

        /// <summary>
        /// Start date of the graph
        /// </summary>
        private System.DateTime dateFrom;

        /// <summary>
        /// End date of the graph
        /// </summary>
        private System.DateTime dateTo;

        /// <summary>
        /// temporary table of graph data
        /// </summary>
        private System.Data.DataTable[] dtGraph;

        /// <summary>
        /// Dictionary of all exchange rates for non chart currency accounts
        /// </summary>
        private Dictionary<System.Guid, decimal> AccountExchangeList = new Dictionary<System.Guid, decimal>();

        /// <summary>
        /// currency of the graph
        /// </summary>
        public string ChartCurrency;

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        #endregion

        /// <summary>
        /// Initialize Balancegraph.
        /// </summary>
        public BalanceGraph()
        {
            // DefaultCurrency's field initializer has already run, so the chart starts in the
            // default currency until CreateGraph picks another.
            this.ChartCurrency = this.DefaultCurrency;
            this.InitializeComponent();
            // The picture box stays hidden until LoadChart renders a first bitmap; the resize
            // handler relies on this to skip redrawing when there is no data.
            HideGraph();
        }

        /// <summary>
        /// Hide Balance Graph picturebox
        /// </summary>
        public void HideGraph()
        {
            // Hiding also stops BalanceGraph_SizeChanged from redrawing until the next successful
            // LoadChart.
            pictureBox1.Visible = false;
        }

        /// <summary>
        /// Proceed Parameters and start Balance Calculation or Graph Update
        /// </summary>
        /// <param name="DSNs">Selected Accounts in Balance Overview</param>
        /// <param name="dateFrom">Start Date of the Graphic</param>
        /// <param name="dateTo">End Date of the Graphic</param>
        public void CreateGraph(Guid[] DSNs, DateTime dateFrom, DateTime dateTo)
        {            
            // Pending window messages are processed before the long synchronous work starts, so
            // outstanding paints happen before the wait cursor appears.
            Application.DoEvents();
            using (new ShowWaitCursor())
            {
                // The accounts and range are kept in fields because CalcGraph, MonthDelta's
                // callers and LoadChart read them rather than taking parameters; DSNs stays
                // index-aligned with dtGraph for the legend lookup.
                this.DSNs = DSNs;
                this.dateFrom = dateFrom;
                this.dateTo = dateTo;

                string accountCurrency = string.Empty;
                bool sameCurrency = true;

                // The rate cache is rebuilt on every call because its rates are tied to
                // ChartCurrency, which may change below.
                AccountExchangeList = new Dictionary<Guid, decimal>();

                // With no accounts, accountCurrency stays empty and sameCurrency stays true, which
                // the IsNullOrEmpty check below turns into the default currency.
                if (DSNs.Length > 0)
                {
                    LiquidityAccountArrangementExt firstAccount = new LiquidityAccountArrangementExt(DSNs[0]);
                    accountCurrency = firstAccount.BalanceCurrency;
                    // Every account, the first included, is compared; one mismatch switches the
                    // chart to DefaultCurrency, so one EUR and one USD account give a CHF chart
                    // with the default value.
                    foreach (Guid curId in DSNs)
                    {
                        LiquidityAccountArrangementExt laa = new LiquidityAccountArrangementExt(curId);

                        if (laa.BalanceCurrency != accountCurrency) sameCurrency = false;
                    }
                }

                if (sameCurrency)
                {
                    this.ChartCurrency = accountCurrency;
                }
                else
                {
                    this.ChartCurrency = this.DefaultCurrency;
                }

                if (string.IsNullOrEmpty(this.ChartCurrency)) this.ChartCurrency = this.DefaultCurrency;

                // One table per account at the same index; CalcGraph may leave an entry null, and
                // LoadChart skips those.
                this.dtGraph = new System.Data.DataTable[DSNs.Length];
                for (int i = 0; i < DSNs.Length; i++)
                {
                    CalcGraph(DSNs[i], out this.dtGraph[i]);
                }

                // Rendering runs inside the wait-cursor scope as well.
                LoadChart();
            }
        }


        /// <summary>
        /// Calculate Account Balance
        /// </summary>
        /// <param name="accountId">GUID of one account</param>
        /// <param name="dtAccGraph">temp DataTable to use for graphing</param>
        private void CalcGraph(Guid accountId, out System.Data.DataTable dtAccGraph)
        {
            System.Data.DataTable dtTransactions;
            // The returned table must carry BookingDate and ClosingBalance columns, since the grid
            // copies its schema.
            AccountTransaction.GetTransactionTableForAccount(accountId, dateFrom, dateTo, out dtTransactions);

            // A null table means no transactions in the range; the account then gets no series in
            // the chart.
            if (dtTransactions == null)
            {
                // no Data in selected Account and timespan
                dtAccGraph = null;
                return;
            }

            // DataTable.Clone copies only the column schema, so the grid starts empty with the
            // transaction table's columns.
            dtAccGraph = dtTransactions.Clone();

            // Balances are requested already in ChartCurrency, so they need no conversion, unlike
            // the plan and payment amounts below.
            Sellaza.Welletro.Balance.Interfaces.IBalanceList balance = BalanceList.GetBalanceList(new LiquidityDataFacade(), accountId, this.ChartCurrency, dateFrom, dateTo, false, false);

            // Attach all possible End Month dates
            int year = dateFrom.Year;
            // The grid holds 12 months of 31 slots each (372 rows) with row index = monthOffset *
            // 31 + (day - 1); MonthDelta and both merge methods rely on this layout.
            int month = dateFrom.Month;
            int pmonth = month % 12;
            for (int m = 0; m < 12; m++)
            {
                // Months past December wrap into the following year; for a dateFrom in March 2023,
                // month reaches 13 at m = 10 and maps to January 2024.
                if (month > 12)
                {
                    pmonth = month - 12;
                    year = dateFrom.Year + 1;
                }
                else
                {
                    pmonth = month;
                }
                for (int d = 0; d < 31; d++)
                {
                    DateTime dt = new DateTime(year, pmonth, 1).AddDays((double)d);
                    // Slots beyond the month's length spill into the next month and are clamped
                    // back to its last day; in February 2023, slots 28 to 30 all become 28
                    // February. Those extra slots never receive a balance and stay empty.
                    if (dt.Month != pmonth)
                    {
                        dt = new DateTime(dt.Year, dt.Month, 1).AddDays(-1);
                    }
                    DataRow dr = dtAccGraph.NewRow();
                    dr["BookingDate"] = dt;
                    // DBNull marks a day without a known balance; Vortagessaldo, the merge methods
                    // and LoadChart all treat it as empty.
                    dr["ClosingBalance"] = DBNull.Value;
                    dtAccGraph.Rows.Add(dr);
                }
                month++;
            }

            //copy balances to dtAccGraph
            int monthDelta = 0;
            for (int i = 0; i < balance.Items.Count; i++)
            {
                Sellaza.Welletro.Balance.Interfaces.IBalanceListItem rowBLI = balance.Items[i];

                // Items without a booking date map to DateTime.MinValue, which MonthDelta rejects
                // with -1, so they are dropped.
                DateTime dtPosition = (rowBLI.BookingDate.HasValue) ? rowBLI.BookingDate.Value : DateTime.MinValue;

                monthDelta = MonthDelta(dateFrom, dtPosition);
                if (monthDelta > -1)
                {
                    // Example: dateFrom 15 March and an item booked 10 May give monthDelta 2 and
                    // row 2 * 31 + 9 = 71. Items from 1 to 14 March fall before dateFrom and are
                    // dropped; with several items on one day, the last one stays in the slot.
                    dtAccGraph.Rows[monthDelta * 31 + (dtPosition.Day - 1)]["ClosingBalance"] = rowBLI.BalanceAmount;
                }
            }

            //add planned transactions
            Shared.DAL.DalUserData.PlannedTransactionCollection plans = PlannedTransaction.GetCollection(accountId);
            // Plans are merged after the booked balances because the merge adds onto the values
            // already in the grid.
            if (plans != null)
            {
                foreach (PlannedTransaction plan in plans)
                {
                    MergePlanData(plan, ref dtAccGraph);
                }
            }

            //add future payments with showbalance flag
            PaymentCollection Payments = Payment.GetFuturwelleTros(accountId, true);
            if (Payments != null)
            {
                foreach (Payment pay in Payments)
                {
                    // Only payments whose Flag has the UseInHousehold bit set affect the graph;
                    // GetSafeInt turns the flag into an int for the bit test.
                    if ((ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.Flag) & (int)PaymentFlag.UseInHousehold) == (int)PaymentFlag.UseInHousehold)
                    {
                        MergwelleTroData(pay, ref dtAccGraph);
                    }
                }
            }
        }


        /// <summary>
        /// Calculate the difference in month from startdate to targetdate
        /// </summary>
        /// <param name="dateFrom">Start Date of the Graphic</param>
        /// <param name="targetDate">Event Date of the Transaction</param>
        /// <returns>month offset from the start date, -1 if the target date is outside the graph range</returns>
        private int MonthDelta(DateTime dateFrom, DateTime targetDate)
        {
            // Any date before dateFrom, including earlier days of dateFrom's own month, yields -1.
            if (dateFrom > targetDate)
                return -1;

            if (dateFrom.Year == targetDate.Year)
            {
                // Within the same year the result is the plain month difference, so March to July
                // gives 4.
                if (dateFrom.Month > targetDate.Month)
                    return -1;
                else
                    return targetDate.Month - dateFrom.Month;
            }
            else
            {
                if ((dateFrom.Year + 1) == targetDate.Year)
                {
                    // In the next year only months earlier than dateFrom's month fit the 12-month
                    // window: from November 2023, February 2024 gives 12 - (11 - 2) = 3, while
                    // November 2024 gives -1. Results therefore lie in 0 to 11, which keeps row
                    // indices below 372.
                    if (targetDate.Month >= dateFrom.Month)
                        return -1;
                    else
                        return (12 - (dateFrom.Month - targetDate.Month));
                }
                else
                {
                    // Dates two or more years after dateFrom are outside the window.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Calculate previous day balance of selected date
        /// </summary>
        /// <param name="dtAccGraph">temp DataTable with graphing data</param>
        private decimal Vortagessaldo(DataTable dtAccGraph, int pseudoDayIndex)
        {
            // Scans the rows before pseudoDayIndex in order and keeps the last non-empty
            // ClosingBalance; if there is none, for example at index 0, the result is 0.
            decimal Bal = 0;
            int cIndex = 0;
            foreach (DataRow dr in dtAccGraph.Rows)
            {
                if (cIndex >= pseudoDayIndex)
                {
                    break;
                }
                if (dr["ClosingBalance"] != System.DBNull.Value)
                {
                    Bal = (decimal)dr["ClosingBalance"];
                }
                cIndex++;
            }
            return Bal;
        }


        /// <summary>
        /// convert the account balance from foreign currency to graph currency
        /// </summary>
        /// <param name="Amount">Balance in foreign currency</param>
        /// <param name="targetAccount">Account GUID of the foreign currency</param>
        private decimal ConvertWithExchangeRate(Guid? targetAccount, decimal Amount)
        {
            // Without an account id the amount is taken as already being in ChartCurrency.
            if (targetAccount == null)
            {
                return Amount;
            }

            // The rate is looked up once per account per CreateGraph call and then cached:
            // accounts in ChartCurrency store 1, the others the facade's current rate between the
            // account's currency and ChartCurrency.
            if (!AccountExchangeList.ContainsKey(targetAccount.Value))
            {
                Account curAcc = Account.GetAccount(Shared.Core.KindOfDB.Payport41, targetAccount.Value);
                if (curAcc.Currency == this.ChartCurrency)
                {
                    AccountExchangeList.Add(targetAccount.Value, 1);
                }
                else
                {
                    var tempFacade = new LiquidityDataFacade();
                    AccountExchangeList.Add(targetAccount.Value, tempFacade.GetCurrentExchangeRate(curAcc.Currency, this.ChartCurrency, null));
                }
            }

            // Example: an amount of 200 with a cached rate of 0.95 becomes 190.
            return Amount * AccountExchangeList[targetAccount.Value];
        }


        /// <summary>
        /// Update temporary graph DataTable with planned transaction data
        /// </summary>
        /// <param name="plan">PlannedTransaction</param>
        /// <param name="dtAccGraph">temp DataTable with graphing data</param>
        private void MergePlanData(PlannedTransaction plan, ref DataTable dtAccGraph)
        {
            // Ranges ending more than a year before today keep booked balances only.
            if (dateTo < DateTime.Today.AddYears(-1)) return;

            int eventPeriode = Utilities.GetSafeInt(plan.Periode);
            string firstEvent = plan.FirstEvent;

            // The search for event dates starts at today's date.
            DateTime nextDate = DateTime.Today;

            int monthDelta = 0;
            int dayDelta = 0;
            // The loop stops when CalcNextEvent returns DateTime.MinValue or a date past dateTo;
            // each date found is fed into the next call.
            while (nextDate != DateTime.MinValue && nextDate <= dateTo)
            {
                nextDate = PlannedTransaction.CalcNextEvent(eventPeriode, firstEvent, nextDate);
                if (nextDate != DateTime.MinValue && nextDate <= dateTo)
                {
                    monthDelta = MonthDelta(dateFrom, nextDate);
                    if (monthDelta > -1)
                    {
                        dayDelta = monthDelta * 31 + (nextDate.Day - 1);
                        decimal? currentBalance = dtAccGraph.Rows[dayDelta]["ClosingBalance"] as decimal?;
                        // An empty slot first takes the last known earlier balance, so the amount
                        // is added to the running balance rather than to zero.
                        if (currentBalance != null)
                        {
                            currentBalance = currentBalance + ConvertWithExchangeRate(plan.AccountId, Utilities.GetSafeDecimal(plan.Amount));
                        }
                        else
                        {
                            // previous day balance
                            currentBalance = Vortagessaldo(dtAccGraph, dayDelta);
                            // add planned transaction amount
                            currentBalance = currentBalance + ConvertWithExchangeRate(plan.AccountId, Utilities.GetSafeDecimal(plan.Amount));
                        }
                        dtAccGraph.Rows[dayDelta]["ClosingBalance"] = currentBalance;
                        // add data period
                        for (int rowIndex = dayDelta + 1; rowIndex < 372; rowIndex++)
                        {
                            currentBalance = dtAccGraph.Rows[rowIndex]["ClosingBalance"] as decimal?;
                            if (currentBalance != null)
                            {
                                currentBalance = currentBalance + ConvertWithExchangeRate(plan.AccountId, Utilities.GetSafeDecimal(plan.Amount));
                                dtAccGraph.Rows[rowIndex]["ClosingBalance"] = currentBalance;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update temporary graph DataTable with future payment data
        /// </summary>
        /// <param name="pay">payment</param>
        /// <param name="dtAccGraph">temp DataTable with graphing data</param>
        private void MergwelleTroData(Payment pay, ref DataTable dtAccGraph)
        {
            if (dateTo < DateTime.Today.AddYears(-1)) return;

            // DueDate must be set; Nullable.Value throws InvalidOperationException otherwise.
            DateTime dueDate = pay.DueDate.Value;

            // A due date outside the 12-month window leaves the grid unchanged.
            int monthDelta = MonthDelta(dateFrom, dueDate);
            int dayDelta = 0;

            decimal? currentBalance = 0;
            if (monthDelta > -1)
            {
                dayDelta = monthDelta * 31 + (dueDate.Day - 1);
                currentBalance = dtAccGraph.Rows[dayDelta]["ClosingBalance"] as decimal?;
                if (currentBalance != null)
                {
                    // Works like MergePlanData, but the amount is subtracted and applied once
                    // rather than once per recurrence.
                    currentBalance = currentBalance - ConvertWithExchangeRate(pay.AccountId, Utilities.GetSafeDecimal(pay.Amount));
                }
                else
                {
                    // previous day balance
                    currentBalance = Vortagessaldo(dtAccGraph, dayDelta);
                    // subtract payment amount
                    currentBalance = currentBalance - ConvertWithExchangeRate(pay.AccountId, Utilities.GetSafeDecimal(pay.Amount));
                }
                dtAccGraph.Rows[dayDelta]["ClosingBalance"] = currentBalance;
                for (int rowIndex = dayDelta + 1; rowIndex < 372; rowIndex++)
                {
                    currentBalance = dtAccGraph.Rows[rowIndex]["ClosingBalance"] as decimal?;
                    if (currentBalance != null)
                    {
                        currentBalance = currentBalance - ConvertWithExchangeRate(pay.AccountId, Utilities.GetSafeDecimal(pay.Amount));
                        dtAccGraph.Rows[rowIndex]["ClosingBalance"] = currentBalance;
                    }
                }
            }
        }


        /// <summary>
        /// Update Balance Graph in pictureBox1
        /// </summary>
        private void LoadChart()
        {
            // Before the first CreateGraph there is nothing to draw, for example when a resize
            // fires early.
            if (this.dtGraph == null) return;
            try
            {
                WebChart.ChartEngine engine = new WebChart.ChartEngine();
                // The bitmap is rendered at the picture box's current size, which is why a resize
                // needs a redraw.
                engine.Size = pictureBox1.Size;  //Size of the final graph image
                WebChart.ChartCollection charts = new WebChart.ChartCollection(engine);
                engine.Charts = charts;
                // One X label and one tick every 31 points, which is one per month block of the
                // grid.
                engine.XValuesInterval = 31;
                engine.XTicksInterval = 31;

                WebChart.ChartPointCollection[] chartPointCollection = new WebChart.ChartPointCollection[this.dtGraph.Length];  //Holds data points for the chart
                WebChart.Chart[] chart = new Chart[this.dtGraph.Length];
                decimal yValue_max = 0;
                decimal yValue_min = 0;
                for (int i = 0; i < this.dtGraph.Length; i++)
                {
                    // Null entries keep their array slot, so color index i and DSNs[i] still
                    // belong to the same account.
                    if (this.dtGraph[i] == null) continue;
                    chartPointCollection[i] = new WebChart.ChartPointCollection();
                    chart[i] = new WebChart.LineChart(chartPointCollection[i], GraphColors.GetColor(i));
                    chart[i].Legend = Account.GetAccountFromID(this.DSNs[i], true);
                    chart[i].ShowLegend = true;
                    chart[i].ShowLineMarkers = false;
                    chart[i].Shadow.Visible = false;
                    chart[i].Line.Width = 2;
                    chart[i].Fill.Color = GraphColors.GetColor(i);
                    chart[i].Line.Color = chart[i].Fill.Color;
                    // OldValue starts at 0, so empty slots before the first known balance plot as
                    // 0.
                    decimal OldValue = 0;
                    decimal? curValue = 0;
                    foreach (DataRow dr in this.dtGraph[i].Rows)
                    {
                        curValue = dr["ClosingBalance"] as decimal?;
                        // Empty slots repeat the previous value, which gives a step line across
                        // days without entries and across the clamped month-end slots.
                        if (curValue == null)
                        {
                            curValue = OldValue;
                        }
                        OldValue = curValue.Value;
                        // Both min and max start at 0, so the range always includes zero; values
                        // from 2,000 to 9,000 give a range of 9,000.
                        if (OldValue < 0)
                        {
                            yValue_min = OldValue < yValue_min ? OldValue : yValue_min;
                        }
                        else
                        {
                            yValue_max = OldValue > yValue_max ? OldValue : yValue_max;
                        }

                        chartPointCollection[i].Add(new WebChart.ChartPoint(((DateTime)dr["BookingDate"]).ToString("MMM"), (float)curValue.Value));
                    }
                    
                    chart[i].DataLabels.Background.Color = System.Drawing.Color.Blue;  
                    charts.Add(chart[i]);
                }

                engine.YValuesFormat = "{0:###,##0}";
                // The Y label interval is a tenth of the range rounded down to the power of ten of
                // its leading digit: a range of 23,700 gives 2,370 and then 2,000, and a range of
                // 50,000 gives 5,000. Above one million the engine's own spacing is used; a range
                // under 10 can give 0.
                decimal tenthOfRange = (yValue_max - yValue_min) / 10;
                if (tenthOfRange > 1000000)
                {
                    engine.YValuesInterval = 0; //Interval Y values are plotted at .. if not set drawn at 1/10th of the plot height
                }
                else if (tenthOfRange > 100000)
                {
                    engine.YValuesInterval = (int)(tenthOfRange / 100000) * 100000;
                }
                else if (tenthOfRange > 10000)
                {
                    engine.YValuesInterval = (int)(tenthOfRange / 10000) * 10000;
                }
                else if (tenthOfRange > 1000)
                {
                    engine.YValuesInterval = (int)(tenthOfRange / 1000) * 1000;
                }
                else if (tenthOfRange > 100)
                {
                    engine.YValuesInterval = (int)(tenthOfRange / 100) * 100;
                }
                else if (tenthOfRange > 10)
                {
                    engine.YValuesInterval = (int)(tenthOfRange / 10) * 10;
                }
                else
                {
                    engine.YValuesInterval = (int)tenthOfRange;
                }
                // The legend background comes from the navigation bar's color table in the shared
                // UserContext, and the cast requires that bar to be a NavigateBar.
                engine.Legend.Background.Color = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;
                engine.Legend.Position = LegendPosition.Left;
                engine.Legend.Width = 200;
                engine.Title = new WebChart.ChartText();
                // String66 receives the start and end dates as format arguments 0 and 1.
                engine.Title.Text = string.Format(Strings.String66, dateFrom.ToShortDateString(), dateTo.ToShortDateString());
                engine.ShowXValues = true;
                engine.ShowYValues = true;
                engine.Padding = 20;
                engine.LeftChartPadding = 50;
                engine.BottomChartPadding = 10;
                engine.HasChartLegend = true;
                engine.XTitle = new WebChart.ChartText();
                engine.XTitle.Text = Strings.String64;
                engine.XTitle.StringFormat.Alignment = StringAlignment.Center;
                engine.XTitle.StringFormat.FormatFlags = StringFormatFlags.LineLimit;
                engine.XTitle.StringFormat.LineAlignment = StringAlignment.Near;
                engine.XTitle.StringFormat.Trimming = StringTrimming.Character;
                engine.YTitle = new WebChart.ChartText();
                // The Y axis title ends with the currency chosen in CreateGraph.
                engine.YTitle.Text = Strings.String65 + " " + this.ChartCurrency;
                engine.YTitle.StringFormat.Alignment = StringAlignment.Center;
                engine.YTitle.StringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                engine.YTitle.StringFormat.LineAlignment = StringAlignment.Near;
                engine.YTitle.StringFormat.Trimming = StringTrimming.Character;
                engine.ShowTitlesOnBackground = true;
                engine.GridLines = WebChart.GridLines.Horizontal;

                //get the bitmap from the engine 
                System.Drawing.Image img = engine.GetBitmap();

                // The picture box is shown only once a bitmap exists; after an exception it keeps
                // its previous image and visibility.
                pictureBox1.Image = img;
                pictureBox1.Visible = true;
            }
            catch (System.Exception ex)
            {
                // Rendering failures are logged and not passed on to the caller.
                Utilities.LogException(ex);
            }
        }

        private void BalanceGraph_SizeChanged(object sender, System.EventArgs e)
        {
            // Redraws from the stored dtGraph only, without recalculating balances, and only for a
            // chart that is already shown.
            if (pictureBox1.Visible)
            {
                this.LoadChart();
            }
        }

        private void tscbTyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Uses the same redraw condition as the resize handler.
            if (pictureBox1.Visible)
            {
                this.LoadChart();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, while the base class is called
            // in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BalanceGraph));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // BalanceGraph
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Name = "BalanceGraph";
            this.SizeChanged += new System.EventHandler(this.BalanceGraph_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
