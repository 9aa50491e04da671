using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using combit.Reporting;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using ZalroRix.PaymentComponents.PCHousehold.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCHousehold.Controls
{
	/// <summary>
	/// Liquidity of the HOUSEHOLD pane (missing from the tree; written from its callers, HouseholdView and LLLiquidity):
	/// the mandator's accounts with their balance and liquidity parameters (credit limit, basic amounts), and the
	/// liquidity chart of the selected accounts, or of all when none is selected, from three months back to three
	/// months ahead. The credit limits and the cash pooling dialogs change the parameters.
	/// </summary>
	[ToolboxItem(false)]
	public class LiquidityContainer : UserControl
	{
		private SplitContainer splitContainer1;
		private DataListView listViewAccounts;
		private LiquidityView liquidityView1;

		public LiquidityContainer()
		{
			InitializeComponent();
		}

		public static Guid GetAccountId(DataRowView row)
		{
			return (Guid)row["AccountId"];
		}

		/// <summary>Reloads the accounts and their parameters and draws the chart.</summary>
		public void LoadData()
		{
			using (new ShowWaitCursor())
			{
				AccountParameters.Load();
				AccountParameters.initialized = true;
				listViewAccounts.DataSource = Account.GetFilteredCollectionTable();
			}
			ShowGraph();
		}

		private static object AccountText(object rowObject)
		{
			DataRowView row = (DataRowView)rowObject;
			return row["Number"].ToString().GetNumberAsDisplayText(row["PropNumber"].ToString(), row["Bc"].ToString(), row["Type"].ToString());
		}

		/// <summary>A liquidity parameter of the row's account, empty where it has none.</summary>
		private static AspectGetterDelegate Parameter(Func<AccountParameterItem, string> value)
		{
			return rowObject =>
			{
				AccountParameterItem item = AccountParameters.GetItem(GetAccountId((DataRowView)rowObject));
				return item == null ? null : value(item);
			};
		}

		private void listViewAccounts_RowFormatter(OLVListItem item)
		{
			item.Tag = GetAccountId((DataRowView)item.RowObject);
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
			if (accountIds.Length == 0)
			{
				liquidityView1.HideGraph();
				return;
			}
			DateTime dateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-3);
			liquidityView1.CreateGraph(accountIds, dateFrom, dateFrom.AddMonths(6).AddDays(-1));
		}

		private void listViewAccounts_SelectionChanged(object sender, EventArgs e)
		{
			ShowGraph();
		}

		/// <summary>Opens the credit limits dialog and shows what it saved.</summary>
		public void EditCreditLimits()
		{
			using (DlgCreditLimits dlg = new DlgCreditLimits())
			{
				dlg.ShowDialog(this);
			}
			LoadData();
		}

		/// <summary>Opens the cash pooling dialog and shows what it saved.</summary>
		public void ShowCashPooling()
		{
			using (DlgCashPooling dlg = new DlgCashPooling())
			{
				dlg.ShowDialog(this);
			}
			LoadData();
		}

		public void Print(PrinterOutput output, ListLabel listLabel)
		{
			new LLLiquidity(listViewAccounts, new Account(), listLabel).Print(output);
		}

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.listViewAccounts = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.liquidityView1 = new ZalroRix.PaymentComponents.PCHousehold.Controls.LiquidityView();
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
			this.splitContainer1.Panel2.Controls.Add(this.liquidityView1);
			this.splitContainer1.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.SplitterDistance = 200;
			// 
			// listViewAccounts
			// 
			this.listViewAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				new OLVColumn(Strings.ColAccount, "Number") { Width = 200, AspectGetter = AccountText },
				new OLVColumn(Strings.ColDescription, "Description") { Width = 160 },
				new OLVColumn(Strings.ColCurrency, "Currency") { Width = 60 },
				new OLVColumn(Strings.Balance, "Balance") { Width = 100, TextAlign = HorizontalAlignment.Right, AspectToStringFormat = "{0:N2}" },
				new OLVColumn(Strings.ColCreditLimit, null) { Width = 100, TextAlign = HorizontalAlignment.Right, AspectGetter = Parameter(p => p.CreditLimit) },
				new OLVColumn(Strings.ColUpperBasicAmount, null) { Width = 120, TextAlign = HorizontalAlignment.Right, AspectGetter = Parameter(p => p.UpperBasicAmount) },
				new OLVColumn(Strings.ColLowerBasicAmount, null) { Width = 120, TextAlign = HorizontalAlignment.Right, AspectGetter = Parameter(p => p.LowerBasicAmount) }});
			this.listViewAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewAccounts.FullRowSelect = true;
			this.listViewAccounts.HideSelection = false;
			this.listViewAccounts.Name = "listViewAccounts";
			this.listViewAccounts.ShowGroups = false;
			this.listViewAccounts.View = System.Windows.Forms.View.Details;
			this.listViewAccounts.RowFormatter = new ZalroRix.Shared.GUI.Controls.RowFormatterDelegate(this.listViewAccounts_RowFormatter);
			this.listViewAccounts.SelectionChanged += new System.EventHandler(this.listViewAccounts_SelectionChanged);
			// 
			// liquidityView1
			// 
			this.liquidityView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.liquidityView1.Name = "liquidityView1";
			// 
			// LiquidityContainer
			// 
			this.Controls.Add(this.splitContainer1);
			this.Name = "LiquidityContainer";
			this.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
