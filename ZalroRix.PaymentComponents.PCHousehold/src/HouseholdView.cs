using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using combit.Reporting;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.PaymentComponents.PCHousehold.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.PaymentComponents.PCHousehold
{
	/// <summary>
	/// View panel of the HOUSEHOLD pane (missing from the tree; written from its callers, HouseholdButton and
	/// HouseholdNavigation). Each navigation node shows one view: income or expenses per category and month, or per
	/// checked cost center, in the period of the tool strip; the scheduled movements (planned income and expenses,
	/// added, edited and deleted here); the balance history; the liquidity. The tool strip prints the view shown.
	/// </summary>
	[ToolboxItem(false)]
	public class HouseholdView : UserControl
	{
		private enum ViewKind
		{
			None,
			CategoryIncome,
			CategoryExpenses,
			CostCenterIncome,
			CostCenterExpenses,
			PlannedTransactions,
			BalanceAnalysis,
			Liquidity
		}

		private readonly HouseholdNavigation navigation;
		private ViewKind currentView = ViewKind.None;
		/// <summary>The comparison shown and the number of its cost center columns, as they are printed.</summary>
		private DataTable compareTable;
		private int costCenterCount;

		private IContainer components;
		private PanelTitle panelTitle1;
		private DataListView listViewCompare;
		private DataListView listViewPlanned;
		private BalanceAnalysisContainer balanceAnalysisContainer1;
		private LiquidityContainer liquidityContainer1;
		private ListLabel listLabel1;
		private ToolStrip toolStrip1;
		private ToolStripButton tsbNew;
		private ToolStripButton tsbEdit;
		private ToolStripButton tsbDelete;
		private ToolStripLabel tslFrom;
		private DateTimePicker dtpFrom;
		private ToolStripControlHost tsFrom;
		private ToolStripLabel tslTo;
		private DateTimePicker dtpTo;
		private ToolStripControlHost tsTo;
		private ToolStripButton tsbRefresh;
		private ToolStripButton tsbCreditLimits;
		private ToolStripButton tsbCashPooling;
		private ToolStripDropDownButton tsddPrint;
		public StatusStrip statusStrip1;
		private ToolStripStatusLabel tsLabel;

		public HouseholdView(HouseholdNavigation navigation)
		{
			this.navigation = navigation;
			InitializeComponent();
			DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			dtpFrom.Value = month.AddMonths(-6);
			dtpTo.Value = month.AddMonths(1).AddDays(-1);
			navigation.CostCentersSelectionChanged += new CostCentersSelectionChangedHandler(navigation_CostCentersSelectionChanged);
		}

		#region IPaymentComponent parts

		public ToolStrip GetToolStrip()
		{
			return toolStrip1;
		}

		/// <summary>The pane has no menus of its own; its commands are on the tool strip.</summary>
		public int GetMenuStripItemCount()
		{
			return 0;
		}

		public ToolStripMenuItem GetMenuStripItem(int index)
		{
			return null;
		}

		public void RestoreMenuItem(ToolStripItem item)
		{
		}

		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			panel.Controls.Remove(toolStrip1);
			panel.Controls.Remove(statusStrip1);
		}

		/// <summary>Reloads the view shown (after a change of mandator or user).</summary>
		public void ReloadComponent()
		{
			ShowView(currentView);
		}

		#endregion

		#region Views

		public void ShowCompareCategoryEinnahmen()
		{
			ShowView(ViewKind.CategoryIncome);
		}

		public void ShowCompareCategoryAusgaben()
		{
			ShowView(ViewKind.CategoryExpenses);
		}

		public void ShowCompareCostCenterEinnahmen()
		{
			ShowView(ViewKind.CostCenterIncome);
		}

		public void ShowCompareCostCenterAusgaben()
		{
			ShowView(ViewKind.CostCenterExpenses);
		}

		public void ShowPlannedTransactions()
		{
			ShowView(ViewKind.PlannedTransactions);
		}

		public void ShowBalanceAnalysis()
		{
			ShowView(ViewKind.BalanceAnalysis);
		}

		public void ShowLiquidity()
		{
			ShowView(ViewKind.Liquidity);
		}

		/// <summary>Opens the cash pooling dialog over the liquidity view.</summary>
		public void ShowCashPool()
		{
			liquidityContainer1.ShowCashPooling();
		}

		private bool IsCompare(ViewKind view)
		{
			return view >= ViewKind.CategoryIncome && view <= ViewKind.CostCenterExpenses;
		}

		private void ShowView(ViewKind view)
		{
			currentView = view;
			bool compare = IsCompare(view);
			listViewCompare.Visible = compare;
			listViewPlanned.Visible = view == ViewKind.PlannedTransactions;
			balanceAnalysisContainer1.Visible = view == ViewKind.BalanceAnalysis;
			liquidityContainer1.Visible = view == ViewKind.Liquidity;
			tsbNew.Visible = tsbEdit.Visible = tsbDelete.Visible = view == ViewKind.PlannedTransactions;
			tslFrom.Visible = tsFrom.Visible = compare || view == ViewKind.BalanceAnalysis;
			tslTo.Visible = tsTo.Visible = compare;
			tsbCreditLimits.Visible = tsbCashPooling.Visible = view == ViewKind.Liquidity;
			tsddPrint.Enabled = view != ViewKind.None;
			panelTitle1.Caption = Title(view);

			switch (view)
			{
				case ViewKind.CategoryIncome:
				case ViewKind.CategoryExpenses:
					ShowCompare(BuildCategoryTable(view == ViewKind.CategoryIncome ? MainCategory.MainCategoryType.Einnahmen : MainCategory.MainCategoryType.Ausgaben,
						dtpFrom.Value.Date, dtpTo.Value.Date));
					break;
				case ViewKind.CostCenterIncome:
				case ViewKind.CostCenterExpenses:
					ShowCompare(BuildCostCenterTable(view == ViewKind.CostCenterIncome ? MainCategory.MainCategoryType.Einnahmen : MainCategory.MainCategoryType.Ausgaben,
						dtpFrom.Value.Date, dtpTo.Value.Date, GetCheckedCostCenters(), out costCenterCount));
					break;
				case ViewKind.PlannedTransactions:
					LoadPlannedTransactions();
					tsLabel.Text = string.Format(Strings.StatusCount, listViewPlanned.Items.Count);
					break;
				case ViewKind.BalanceAnalysis:
					balanceAnalysisContainer1.LoadData(dtpFrom.Value);
					tsLabel.Text = string.Empty;
					break;
				case ViewKind.Liquidity:
					liquidityContainer1.LoadData();
					tsLabel.Text = string.Empty;
					break;
			}
		}

		private static string Title(ViewKind view)
		{
			switch (view)
			{
				case ViewKind.CategoryIncome: return Strings.TitleCategoryIncome;
				case ViewKind.CategoryExpenses: return Strings.TitleCategoryExpenses;
				case ViewKind.CostCenterIncome: return Strings.TitleCostCenterIncome;
				case ViewKind.CostCenterExpenses: return Strings.TitleCostCenterExpenses;
				case ViewKind.PlannedTransactions: return Strings.String52;
				case ViewKind.BalanceAnalysis: return Strings.String63;
				case ViewKind.Liquidity: return Strings.String82;
				default: return string.Empty;
			}
		}

		private void tsbRefresh_Click(object sender, EventArgs e)
		{
			ShowView(currentView);
		}

		private void navigation_CostCentersSelectionChanged()
		{
			if (currentView == ViewKind.CostCenterIncome || currentView == ViewKind.CostCenterExpenses)
			{
				ShowView(currentView);
			}
		}

		#endregion

		#region Comparisons

		private static string MonthColumn(DateTime month)
		{
			return month.ToString("'M'yyyyMM");
		}

		/// <summary>
		/// Income or expenses of the mandator per category (rows, sorted by main category and category) and month
		/// (columns, every month touched by the period, cut to the period), with the total of each category.
		/// </summary>
		private static DataTable BuildCategoryTable(MainCategory.MainCategoryType type, DateTime from, DateTime to)
		{
			DataTable table = NewCompareTable();
			List<DateTime> months = new List<DateTime>();
			for (DateTime month = new DateTime(from.Year, from.Month, 1); month <= to; month = month.AddMonths(1))
			{
				months.Add(month);
				table.Columns.Add(MonthColumn(month), typeof(decimal)).Caption = month.ToString("MMM yy");
			}
			table.Columns.Add("Total", typeof(decimal)).Caption = Strings.ColTotal;

			Dictionary<Guid, DataRow> rows = new Dictionary<Guid, DataRow>();
			foreach (DateTime month in months)
			{
				DateTime monthFrom = month < from ? from : month;
				DateTime monthTo = month.AddMonths(1).AddDays(-1) > to ? to : month.AddMonths(1).AddDays(-1);
				VWCategoryTransactionsCollection sums = VWCategoryTransactions.GetSummaryByDate(type, monthFrom, EndOfDay(monthTo), false, UserContext.Instance.CurrentMandatorId);
				if (sums == null)
				{
					continue;
				}
				foreach (VWCategoryTransactions sum in sums)
				{
					DataRow row = GetCompareRow(table, rows, sum.CategoryId.Value, sum.MainName, sum.Name);
					AddAmount(row, MonthColumn(month), sum.GetColumn("SumAmount"));
				}
			}
			return Sorted(table);
		}

		/// <summary>
		/// Income or expenses of the mandator per category (rows) and checked cost center (columns, Guid.Empty standing
		/// for bookings without one), with the total of the checked cost centers.
		/// </summary>
		private static DataTable BuildCostCenterTable(MainCategory.MainCategoryType type, DateTime from, DateTime to, IList<CostCenter> costCenters, out int costCenterCount)
		{
			DataTable table = NewCompareTable();
			Dictionary<Guid, string> columns = new Dictionary<Guid, string>();
			foreach (CostCenter costCenter in costCenters)
			{
				columns[costCenter.CostCenterId.Value] = "CC" + columns.Count;
				table.Columns.Add(columns[costCenter.CostCenterId.Value], typeof(decimal)).Caption = costCenter.Name;
			}
			table.Columns.Add("Total", typeof(decimal)).Caption = Strings.ColTotal;
			costCenterCount = columns.Count;

			VWCategoryTransactionsCollection sums = VWCategoryTransactions.GetSummaryByDate(type, from, EndOfDay(to), true, UserContext.Instance.CurrentMandatorId);
			Dictionary<Guid, DataRow> rows = new Dictionary<Guid, DataRow>();
			if (sums != null)
			{
				foreach (VWCategoryTransactions sum in sums)
				{
					string column;
					if (columns.TryGetValue(sum.CostCenterId ?? Guid.Empty, out column))
					{
						AddAmount(GetCompareRow(table, rows, sum.CategoryId.Value, sum.MainName, sum.Name), column, sum.GetColumn("SumAmount"));
					}
				}
			}
			return Sorted(table);
		}

		private static DateTime EndOfDay(DateTime day)
		{
			return day.Date.AddDays(1).AddSeconds(-1);
		}

		private static DataTable NewCompareTable()
		{
			DataTable table = new DataTable("Compare");
			table.Columns.Add("MainCategory", typeof(string)).Caption = Strings.ColMainCategory;
			table.Columns.Add("Category", typeof(string)).Caption = Strings.ColCategory;
			return table;
		}

		private static DataRow GetCompareRow(DataTable table, Dictionary<Guid, DataRow> rows, Guid categoryId, string mainCategory, string category)
		{
			DataRow row;
			if (!rows.TryGetValue(categoryId, out row))
			{
				row = table.NewRow();
				row["MainCategory"] = mainCategory;
				row["Category"] = category;
				row["Total"] = 0m;
				table.Rows.Add(row);
				rows[categoryId] = row;
			}
			return row;
		}

		private static void AddAmount(DataRow row, string column, object amount)
		{
			decimal value = Convert.ToDecimal(amount);
			row[column] = (row[column] is decimal ? (decimal)row[column] : 0m) + value;
			row["Total"] = (decimal)row["Total"] + value;
		}

		/// <summary>A copy in the order the reports group by: main category, then category.</summary>
		private static DataTable Sorted(DataTable table)
		{
			table.DefaultView.Sort = "MainCategory, Category";
			DataTable sorted = table.DefaultView.ToTable();
			foreach (DataColumn column in table.Columns)
			{
				sorted.Columns[column.ColumnName].Caption = column.Caption;
			}
			return sorted;
		}

		private List<CostCenter> GetCheckedCostCenters()
		{
			List<CostCenter> costCenters = new List<CostCenter>();
			foreach (object item in navigation.CheckedCostCenters.CheckedItems)
			{
				costCenters.Add((CostCenter)item);
			}
			return costCenters;
		}

		private void ShowCompare(DataTable table)
		{
			compareTable = table;
			listViewCompare.Columns.Clear();
			foreach (DataColumn column in table.Columns)
			{
				OLVColumn olvColumn = new OLVColumn(column.Caption, column.ColumnName) { Width = 110 };
				if (column.DataType == typeof(decimal))
				{
					olvColumn.TextAlign = HorizontalAlignment.Right;
					olvColumn.AspectToStringFormat = "{0:N2}";
				}
				listViewCompare.Columns.Add(olvColumn);
			}
			listViewCompare.DataSource = table;
			tsLabel.Text = string.Format(Strings.StatusCount, table.Rows.Count);
		}

		#endregion

		#region Scheduled movements

		private void LoadPlannedTransactions()
		{
			VWPlannedTransactionCollection planned = VWPlannedTransaction.GetAll(UserContext.Instance.CurrentMandatorId);
			listViewPlanned.SetObjects(planned);
		}

		private static object PlannedAccountText(object rowObject)
		{
			VWPlannedTransaction planned = (VWPlannedTransaction)rowObject;
			return AccountExtensions.GetNumberAsDisplayText(planned.Number, planned.PropNumber, planned.Bc, planned.Type);
		}

		private void listViewPlanned_RowFormatter(OLVListItem item)
		{
			item.Tag = ((VWPlannedTransaction)item.RowObject).PlannedTransactionId;
			item.UseItemStyleForSubItems = false;
			Calculations.SetFontForNegativeItem(listViewPlanned, item, (OLVColumn)listViewPlanned.Columns[3]);
			Calculations.SetFontForNegativeItem(listViewPlanned, item, (OLVColumn)listViewPlanned.Columns[7]);
		}

		private void tsbNew_Click(object sender, EventArgs e)
		{
			EditPlannedTransaction(Guid.Empty);
		}

		private void tsbEdit_Click(object sender, EventArgs e)
		{
			Guid[] ids = listViewPlanned.SelectedDSNs;
			if (ids.Length > 0)
			{
				EditPlannedTransaction(ids[0]);
			}
		}

		private void EditPlannedTransaction(Guid plannedTransactionId)
		{
			using (DlgPlannedTransaction dlg = new DlgPlannedTransaction(plannedTransactionId))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					ShowView(ViewKind.PlannedTransactions);
				}
			}
		}

		private void tsbDelete_Click(object sender, EventArgs e)
		{
			Guid[] ids = listViewPlanned.SelectedDSNs;
			if (ids.Length == 0 || MessageBox.Show(this, Strings.QuestionDeletePlanned, Strings.String52, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			foreach (Guid id in ids)
			{
				PlannedTransactionDescription.DeleteAssignments(id);
			}
			if (!PlannedTransaction.DeleteCollection(ids))
			{
				MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Strings.String52, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ShowView(ViewKind.PlannedTransactions);
		}

		private void listViewPlanned_DeletePressed(object sender, KeyEventArgs e)
		{
			tsbDelete_Click(sender, e);
		}

		#endregion

		#region Printing and dialogs

		private void tsbCreditLimits_Click(object sender, EventArgs e)
		{
			liquidityContainer1.EditCreditLimits();
		}

		private void tsbCashPooling_Click(object sender, EventArgs e)
		{
			ShowCashPool();
		}

		private void tsddPrint_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			Print((PrinterOutput)e.ClickedItem.Tag);
		}

		/// <summary>Prints, previews or exports the view shown through its List &amp; Label report.</summary>
		public void Print(PrinterOutput output)
		{
			switch (currentView)
			{
				case ViewKind.CategoryIncome:
				case ViewKind.CategoryExpenses:
					new LLCategoryCompare(compareTable, listLabel1, dtpFrom.Value.Date, dtpTo.Value.Date).Print(output);
					break;
				case ViewKind.CostCenterIncome:
				case ViewKind.CostCenterExpenses:
					new LLCostCenterCompare(Title(currentView), compareTable, costCenterCount, listLabel1, dtpFrom.Value.Date, dtpTo.Value.Date).Print(output);
					break;
				case ViewKind.PlannedTransactions:
					new LLPlannedTransaction(listViewPlanned, new VWPlannedTransaction(), listLabel1).Print(output);
					break;
				case ViewKind.BalanceAnalysis:
					balanceAnalysisContainer1.Print(output, listLabel1);
					break;
				case ViewKind.Liquidity:
					liquidityContainer1.Print(output, listLabel1);
					break;
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				navigation.CostCentersSelectionChanged -= new CostCentersSelectionChangedHandler(navigation_CostCentersSelectionChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private static ToolStripMenuItem PrintItem(string text, PrinterOutput output)
		{
			return new ToolStripMenuItem(text) { Tag = output };
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
			this.listViewCompare = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.listViewPlanned = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.balanceAnalysisContainer1 = new ZalroRix.PaymentComponents.PCHousehold.Controls.BalanceAnalysisContainer();
			this.liquidityContainer1 = new ZalroRix.PaymentComponents.PCHousehold.Controls.LiquidityContainer();
			this.listLabel1 = new combit.Reporting.ListLabel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbNew = new System.Windows.Forms.ToolStripButton(Strings.ToolNew);
			this.tsbEdit = new System.Windows.Forms.ToolStripButton(Strings.ToolEdit);
			this.tsbDelete = new System.Windows.Forms.ToolStripButton(Strings.ToolDelete);
			this.tslFrom = new System.Windows.Forms.ToolStripLabel(Strings.ToolFrom);
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.tsFrom = new System.Windows.Forms.ToolStripControlHost(this.dtpFrom);
			this.tslTo = new System.Windows.Forms.ToolStripLabel(Strings.ToolTo);
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.tsTo = new System.Windows.Forms.ToolStripControlHost(this.dtpTo);
			this.tsbRefresh = new System.Windows.Forms.ToolStripButton(Strings.ToolRefresh);
			this.tsbCreditLimits = new System.Windows.Forms.ToolStripButton(Strings.ToolCreditLimits);
			this.tsbCashPooling = new System.Windows.Forms.ToolStripButton(Strings.String83);
			this.tsddPrint = new System.Windows.Forms.ToolStripDropDownButton(Strings.ToolPrint);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTitle1
			// 
			this.panelTitle1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTitle1.MainTitle = true;
			this.panelTitle1.Name = "panelTitle1";
			// 
			// listViewCompare
			// 
			this.listViewCompare.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewCompare.FullRowSelect = true;
			this.listViewCompare.HideSelection = false;
			this.listViewCompare.Name = "listViewCompare";
			this.listViewCompare.ShowGroups = false;
			this.listViewCompare.View = System.Windows.Forms.View.Details;
			this.listViewCompare.Visible = false;
			// 
			// listViewPlanned
			// 
			this.listViewPlanned.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				new OLVColumn(Strings.ColDescription, "Description") { Width = 180 },
				new OLVColumn(Strings.ColAccount, "Number") { Width = 190, AspectGetter = PlannedAccountText },
				new OLVColumn(Strings.ColCategory, "Category") { Width = 140 },
				new OLVColumn(Strings.ColAmount, "Amount") { Width = 90, TextAlign = HorizontalAlignment.Right, AspectToStringFormat = "{0:N2}" },
				new OLVColumn(Strings.ColCurrency, "Currency") { Width = 60 },
				new OLVColumn(Strings.String74, "Periode") { Width = 120, AspectGetter = row => Calculations.GetPeriodeText((VWPlannedTransaction)row) },
				new OLVColumn(Strings.ColNextTime, "FirstEvent") { Width = 110, AspectGetter = row => Calculations.GetNextTimeText((VWPlannedTransaction)row) },
				new OLVColumn(Strings.ColAnnualBudget, "Amount") { Width = 100, TextAlign = HorizontalAlignment.Right, AspectToStringFormat = "{0:N2}",
					AspectGetter = row => Calculations.CalcAnnualBudget(((VWPlannedTransaction)row).Amount, ((VWPlannedTransaction)row).Periode, false) }});
			this.listViewPlanned.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewPlanned.FullRowSelect = true;
			this.listViewPlanned.HideSelection = false;
			this.listViewPlanned.Name = "listViewPlanned";
			this.listViewPlanned.ShowGroups = false;
			this.listViewPlanned.View = System.Windows.Forms.View.Details;
			this.listViewPlanned.Visible = false;
			this.listViewPlanned.RowFormatter = new ZalroRix.Shared.GUI.Controls.RowFormatterDelegate(this.listViewPlanned_RowFormatter);
			this.listViewPlanned.DoubleClick += new System.EventHandler(this.tsbEdit_Click);
			this.listViewPlanned.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewPlanned_DeletePressed);
			// 
			// balanceAnalysisContainer1
			// 
			this.balanceAnalysisContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.balanceAnalysisContainer1.Name = "balanceAnalysisContainer1";
			this.balanceAnalysisContainer1.Visible = false;
			// 
			// liquidityContainer1
			// 
			this.liquidityContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.liquidityContainer1.Name = "liquidityContainer1";
			this.liquidityContainer1.Visible = false;
			// 
			// toolStrip1
			// 
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFrom.Width = 110;
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpTo.Width = 110;
			this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
			this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
			this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
			this.tsbCreditLimits.Click += new System.EventHandler(this.tsbCreditLimits_Click);
			this.tsbCashPooling.Click += new System.EventHandler(this.tsbCashPooling_Click);
			this.tsddPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				PrintItem(Strings.PrintPrinter, PrinterOutput.Printer),
				PrintItem(Strings.PrintPreview, PrinterOutput.Preview),
				PrintItem(Strings.PrintPdf, PrinterOutput.PDF),
				PrintItem(Strings.PrintHtml, PrinterOutput.HTML)});
			this.tsddPrint.Enabled = false;
			this.tsddPrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddPrint_DropDownItemClicked);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsbNew,
				this.tsbEdit,
				this.tsbDelete,
				this.tslFrom,
				this.tsFrom,
				this.tslTo,
				this.tsTo,
				this.tsbRefresh,
				new System.Windows.Forms.ToolStripSeparator(),
				this.tsbCreditLimits,
				this.tsbCashPooling,
				this.tsddPrint});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsLabel});
			this.statusStrip1.Name = "statusStrip1";
			this.tsLabel.Spring = true;
			this.tsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HouseholdView
			// 
			this.Controls.Add(this.listViewCompare);
			this.Controls.Add(this.listViewPlanned);
			this.Controls.Add(this.balanceAnalysisContainer1);
			this.Controls.Add(this.liquidityContainer1);
			this.Controls.Add(this.panelTitle1);
			this.Name = "HouseholdView";
			this.Size = new System.Drawing.Size(800, 600);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
