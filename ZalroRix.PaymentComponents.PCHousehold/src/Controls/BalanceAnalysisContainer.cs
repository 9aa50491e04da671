using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using combit.Reporting;
using Sellaza.Welletro.Balance;
using Sellaza.Welletro.Balance.Interfaces;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCHousehold.Controls
{
	/// <summary>
	/// Balance history of the HOUSEHOLD pane (missing from the tree; written from its callers, HouseholdView and
	/// LLBalanceAnalysis): the mandator's accounts with their balance at the end of each of twelve months, computed by
	/// the balance engine (Sellaza.Welletro.Balance), and the balance graph of the selected accounts, or of all when none is selected.
	/// </summary>
	[ToolboxItem(false)]
	public class BalanceAnalysisContainer : UserControl
	{
		private const int MonthCount = 12;
		private DateTime startDay;
		private SplitContainer splitContainer1;
		private DataListView listViewAccounts;
		private BalanceGraph balanceGraph1;

		public BalanceAnalysisContainer()
		{
			InitializeComponent();
		}

		/// <summary>First day of the first of the twelve months.</summary>
		public DateTime StartDay
		{
			get { return startDay; }
		}

		/// <summary>
		/// Balance at the end of month 1 to 12 of an account row; 0 where the month has none.
		/// </summary>
		public static decimal GetBalance(DataRowView row, int month)
		{
			object value = row[MonthColumn(month)];
			return value is decimal ? (decimal)value : 0m;
		}

		private static string MonthColumn(int month)
		{
			return string.Format("Month{0:00}", month);
		}

		/// <summary>
		/// Loads the accounts with their month-end balances for the twelve months from the first day of start's month,
		/// each in its own currency, and draws the graph.
		/// </summary>
		public void LoadData(DateTime start)
		{
			startDay = new DateTime(start.Year, start.Month, 1);
			DateTime endDay = startDay.AddMonths(MonthCount).AddDays(-1);
			using (new ShowWaitCursor())
			{
				DataTable table = Account.GetFilteredCollectionTable();
				listViewAccounts.Columns.Clear();
				listViewAccounts.Columns.Add(new OLVColumn(Strings.ColAccount, "Number") { Width = 200, AspectGetter = AccountText });
				listViewAccounts.Columns.Add(new OLVColumn(Strings.ColCurrency, "Currency") { Width = 60 });
				for (int month = 1; month <= MonthCount; month++)
				{
					table.Columns.Add(MonthColumn(month), typeof(decimal));
					listViewAccounts.Columns.Add(new OLVColumn(startDay.AddMonths(month - 1).ToString("MMM yy"), MonthColumn(month))
					{
						Width = 90,
						TextAlign = HorizontalAlignment.Right,
						AspectToStringFormat = "{0:N2}"
					});
				}

				foreach (DataRow row in table.Rows)
				{
					IBalanceList balances = BalanceList.GetBalanceList(new LiquidityDataFacade(), (Guid)row["AccountId"],
						row["Currency"] as string, startDay, endDay, false, true);
					// One item a day: the last day of each month gives that month's balance.
					foreach (IBalanceListItem item in balances.Items)
					{
						DateTime day = item.ValueDate.Value;
						if (day.AddDays(1).Day == 1)
						{
							row[MonthColumn((day.Year - startDay.Year) * 12 + day.Month - startDay.Month + 1)] = item.BalanceAmount;
						}
					}
				}
				listViewAccounts.DataSource = table;
			}
			ShowGraph();
		}

		private static object AccountText(object rowObject)
		{
			DataRowView row = (DataRowView)rowObject;
			return row["Number"].ToString().GetNumberAsDisplayText(row["PropNumber"].ToString(), row["Bc"].ToString(), row["Type"].ToString());
		}

		private void listViewAccounts_RowFormatter(OLVListItem item)
		{
			item.Tag = ((DataRowView)item.RowObject)["AccountId"];
			item.UseItemStyleForSubItems = false;
			foreach (ColumnHeader column in listViewAccounts.Columns)
			{
				if (column.Index >= 2)
				{
					Calculations.SetFontForNegativeItem(listViewAccounts, item, (OLVColumn)column, startDay);
				}
			}
		}

		private void ShowGraph()
		{
			Guid[] accountIds = listViewAccounts.SelectedDSNs;
			if (accountIds.Length == 0)
			{
				accountIds = new Guid[listViewAccounts.Items.Count];
				for (int i = 0; i < accountIds.Length; i++)
				{
					accountIds[i] = (Guid)listViewAccounts.Items[i].Tag;
				}
			}
			balanceGraph1.CreateGraph(accountIds, startDay, startDay.AddMonths(MonthCount).AddDays(-1));
		}

		private void listViewAccounts_SelectionChanged(object sender, EventArgs e)
		{
			ShowGraph();
		}

		public void Print(PrinterOutput output, ListLabel listLabel)
		{
			new LLBalanceAnalysis(listViewAccounts, new Account(), listLabel, startDay).Print(output);
		}

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.listViewAccounts = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.balanceGraph1 = new ZalroRix.PaymentComponents.PCHousehold.Controls.BalanceGraph();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.listViewAccounts);
			this.splitContainer1.Panel2.Controls.Add(this.balanceGraph1);
			this.splitContainer1.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.SplitterDistance = 200;
			// 
			// listViewAccounts
			// 
			this.listViewAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewAccounts.FullRowSelect = true;
			this.listViewAccounts.HideSelection = false;
			this.listViewAccounts.Name = "listViewAccounts";
			this.listViewAccounts.ShowGroups = false;
			this.listViewAccounts.View = System.Windows.Forms.View.Details;
			this.listViewAccounts.RowFormatter = new ZalroRix.Shared.GUI.Controls.RowFormatterDelegate(this.listViewAccounts_RowFormatter);
			this.listViewAccounts.SelectionChanged += new System.EventHandler(this.listViewAccounts_SelectionChanged);
			// 
			// balanceGraph1
			// 
			this.balanceGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.balanceGraph1.Name = "balanceGraph1";
			// 
			// BalanceAnalysisContainer
			// 
			this.Controls.Add(this.splitContainer1);
			this.Name = "BalanceAnalysisContainer";
			this.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
