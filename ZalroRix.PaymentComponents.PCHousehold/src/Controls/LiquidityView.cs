/*
 * Builds a liquidity chart for a set of accounts. CreateGraph picks one chart currency, then
 * CalcGraph fills three day-grid tables per account (booked balance, dispo balance, planning),
 * each with 31 rows per month. CalcGraph first writes the historic balances, then the Fast* walks
 * carry the balance forward from today's row and apply planned transactions and flagged payments,
 * converted through a per-account rate cache. The transaction table and the plan and payment
 * collections are kept between the three CalcGraph calls for one account and reloaded when the
 * account changes. LoadChart needs the dtGraph, dateFrom and dateTo set by CreateGraph, sums each
 * kind across accounts into one series, and runs again on resize once the chart is visible.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using Sellaza.Welletro.Balance;
using Sellaza.Welletro.Balance.Interfaces;
using Telerik.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Strings = ZalroRix.PaymentComponents.PCHousehold.Strings;

namespace ZalroRix.PaymentComponents.PCHousehold.Controls
{
	public partial class LiquidityView : UserControl
	{
		/// <summary>
		/// Fallback chart currency, used when the accounts' balance currencies differ or the shared
		/// one is empty.
		/// </summary>
		public string DefaultCurrency = "CHF";
		/// <summary>
		/// Selects the chart mode: true pads six months per table, groups points into 15-day
		/// categories and draws line series; false pads two months, uses one-day categories and
		/// draws the first two kinds as bars.
		/// </summary>
		public bool isPlusMinus3Months = true;
		/// <summary>
		/// Together with dtTrans, identifies the account whose transaction table is cached, so the
		/// three CalcGraph calls per account load it once.
		/// </summary>
		private Guid lastAccountId = Guid.Empty;
		private Guid[] DSNs;
		private DateTime dateFrom;
		private DateTime dateTo;
		/// <summary>
		/// Three tables per account: index i*3 holds booked balances, i*3+1 dispo balances and
		/// i*3+2 the planning table; LoadChart relies on this stride of three.
		/// </summary>
		private DataTable[] dtGraph;
		public string ChartCurrency;
		private DataTable dtTrans;
		/// <summary>
		/// Plan and payment collections for lastAccountId; cleared when the account changes and
		/// loaded on first use.
		/// </summary>
		private PlannedTransactionCollection ptColl;
		private PaymentCollection pmColl;
		private PaymentCollection benColl;
		/// <summary>
		/// Exchange-rate cache keyed by target account, replaced by each CreateGraph so that rates
		/// follow the current ChartCurrency.
		/// </summary>
		private System.Collections.Generic.Dictionary<Guid, decimal> AccountExchangeList = new System.Collections.Generic.Dictionary<Guid, decimal>();

		public LiquidityView()
		{
			// ChartCurrency starts at the default until CreateGraph picks the accounts' currency.
			ChartCurrency = DefaultCurrency;
			InitializeComponent();
			// The chart stays hidden until LoadChart completes, and SizeChanged only rebuilds a
			// visible chart.
			HideGraph();
		}

		public void HideGraph()
		{
			radChartView1.Visible = false;
		}

		public void CreateGraph(Guid[] DSNs, DateTime dateFrom, DateTime dateTo)
		{
			// Rates cached for an earlier chart currency must not be reused, so the cache is
			// replaced before anything is converted.
			AccountExchangeList = new System.Collections.Generic.Dictionary<Guid, decimal>();

			// Lets pending window messages run before the lengthy loading below.
			Application.DoEvents();

			string oneAccountsBalanceCurrency = "";
			bool allHaveTheSameBalanceCurrency = true;
			this.DSNs = DSNs;
			this.dateFrom = dateFrom;
			this.dateTo = dateTo;

			AccountParameters.Init();

			// With no accounts the currency stays empty and falls back to the default below.
			if (DSNs.Length > 0)
			{
				var account = new LiquidityAccountArrangementExt(DSNs[0]);
				oneAccountsBalanceCurrency = account.BalanceCurrency;
				// Any account whose balance currency differs from the first one's switches the
				// chart to DefaultCurrency; e.g. accounts in CHF and EUR give CHF.
				foreach (Guid guid in DSNs)
				{
					var accountOuter = new LiquidityAccountArrangementExt(guid);
					if (accountOuter.BalanceCurrency != oneAccountsBalanceCurrency)
					{
						allHaveTheSameBalanceCurrency = false;
					}
				}
			}
			if (allHaveTheSameBalanceCurrency)
			{
				ChartCurrency = oneAccountsBalanceCurrency;
			}
			else
			{
				ChartCurrency = DefaultCurrency;
			}

			// Covers an empty account list and accounts that have no balance currency.
			if (string.IsNullOrEmpty(ChartCurrency))
			{
				ChartCurrency = DefaultCurrency;
			}

			int arraySize = DSNs.Length * 3;
			dtGraph = new DataTable[arraySize];
			// Resetting the cache forces CalcGraph to reload transactions for the first account,
			// even if it matches the account of the previous call.
			dtTrans = null;
			lastAccountId = Guid.Empty;

			// Each account is calculated three times in a row, so the cached transaction table and
			// collections serve all three calls.
			for (int i = 0; i < DSNs.Length; i++)
			{
				CalcGraph(DSNs[i], false, false, out dtGraph[i * 3]);
				CalcGraph(DSNs[i], true, false, out dtGraph[i * 3 + 1]);
				CalcGraph(DSNs[i], false, true, out dtGraph[i * 3 + 2]);
			}
			LoadChart();
		}

		/// <summary>
		/// Builds one day-grid table for an account: the transaction table's columns, 31 rows per
		/// month, historic balances unless isPlanning, then plans and payments merged forward from
		/// today. dtAccGraph is null when no transaction table is available.
		/// </summary>
		private void CalcGraph(Guid accountId, bool isDispo, bool isPlanning, out DataTable dtAccGraph)
		{
			// Transactions and collections are reloaded only when the account changes; the second
			// and third calls for the same account reuse them.
			if (dtTrans == null || lastAccountId != accountId)
			{
				dtTrans = new DataTable();
				lastAccountId = accountId;
				AccountTransaction.GetTransactionTableForAccount(accountId, dateFrom, dateTo, out dtTrans);
				ptColl = null;
				pmColl = null;
				benColl = null;
			}

			if (dtTrans == null)
			{
				dtAccGraph = null;
				return;
			}

			// Clone copies only the columns, so the graph table starts empty with the same schema,
			// which must include BookingDate and ClosingBalance.
			dtAccGraph = dtTrans.Clone();

			var liqFacade = new LiquidityDataFacade();
			// Balances arrive in ChartCurrency; isDispo is passed through, so the table at i*3+1
			// receives the dispo balances.
			IBalanceList coll = BalanceList.GetBalanceList(liqFacade, accountId, ChartCurrency, dateFrom, dateTo, isDispo, true);
			int year = dateFrom.Year;
			int month = dateFrom.Month;

			int realMonth = month % 12;

			// Six months in the ±3 months mode, otherwise two; six months give 186 rows.
			int loopRations = isPlusMinus3Months ? 6 : 2;
			for (int i = 0; i < loopRations; i++)
			{
				// Months past December wrap into the next year: starting in November, months 11,
				// 12, 13 and 14 become November, December, January and February, the last two in
				// dateFrom.Year + 1.
				if (month > 12)
				{
					realMonth = month - 12;
					year = dateFrom.Year + 1;
				}
				else
				{
					realMonth = month;
				}

				// Each month gets exactly 31 rows, so a date's row is monthDelta * 31 + day - 1.
				// Days past the month's end are clamped to its last day; in February 2023, j = 28
				// gives 1 March, which becomes 28 February, so the padding rows repeat the month's
				// last date.
				for (int j = 0; j < 31; j++)
				{
					var date = new DateTime(year, realMonth, 1).AddDays(j);
					if (date.Month != realMonth)
					{
						date = new DateTime(date.Year, date.Month, 1).AddDays(-1);
					}
					var newRow = dtAccGraph.NewRow();
					newRow["BookingDate"] = date;
					// DBNull marks days without a known balance; later steps carry the previous
					// value over such rows.
					newRow["ClosingBalance"] = DBNull.Value;
					dtAccGraph.Rows.Add(newRow);
				}

				month++;
			}

			for (int i = 0; i < coll.Items.Count; i++)
			{
				var val = coll.Items[i];
				// An item without a booking date is placed by its value date, and that fallback is
				// written back onto the item.
				if (!val.BookingDate.HasValue)
				{
					val.BookingDate = val.ValueDate;
				}
				DateTime dt = val.BookingDate.Value;
				int monthDelta = MonthDelta(dateFrom, dt);

				// The planning table gets no historic balances, so its merges below start from a
				// base of zero. Balances before dateFrom, or outside the twelve months MonthDelta
				// accepts, are dropped.
				if (monthDelta > -1 && !isPlanning)
				{
					// E.g. dateFrom in November and a balance on 3 February give monthDelta 3 and
					// row 3 * 31 + 2 = 95, which exists only in the six-month grid of 186 rows.
					int rowSelector = (monthDelta * 31) + (dt.Day - 1);
					if (rowSelector < dtAccGraph.Rows.Count)
					{
						dtAccGraph.Rows[rowSelector]["ClosingBalance"] = val.BalanceAmount;
					}
				}
			}

			// Plans and payments are merged into all three tables of the account, after the
			// historic balances, so the walks start from those balances.
			if (ptColl == null)
			{
				ptColl = PlannedTransaction.GetCollection(accountId);
			}
			if (ptColl != null)
			{
				foreach (PlannedTransaction plan in ptColl)
				{
					FastMergePlanData(plan, ref dtAccGraph);
				}
			}
			if (pmColl == null)
			{
				pmColl = Payment.GetOrderedFuturwelleTros(accountId, true);
			}
			// Only non-empty payment collections are merged.
			if (pmColl != null && pmColl.Any())
			{
				FastMergwelleTroData(ref pmColl, ref dtAccGraph);
			}

			if (benColl != null)
			{
				string accountNumber = Account.GetAccountNumberFromId(accountId);
				benColl = Payment.GetOrderedBeneficiaryPayments(accountNumber, DateTime.Today, dateTo);
			}
			if (benColl != null && benColl.Any())
			{
				FastMergeBeneficiaryData(ref benColl, ref dtAccGraph);
			}
		}

		/// <summary>
		/// Returns how many calendar months targetDate lies after dateFrom's month, or -1 when it
		/// is earlier than dateFrom or more than eleven months ahead. E.g. dateFrom 15 November
		/// 2024 and target 3 February 2025 give 12 - (11 - 2) = 3; a target in November 2025 gives
		/// -1. The first check compares full timestamps, so a date earlier in dateFrom's own month
		/// also gives -1.
		/// </summary>
		private int MonthDelta(DateTime dateFrom, DateTime targetDate)
		{
			if (dateFrom > targetDate)
				return -1;
			if (dateFrom.Year == targetDate.Year)
			{
				if (dateFrom.Month > targetDate.Month)
					return -1;
				return targetDate.Month - dateFrom.Month;
			}
			else if ((dateFrom.Year + 1) == targetDate.Year)
			{
				if (targetDate.Month >= dateFrom.Month)
					return -1;
				return 12 - (dateFrom.Month - targetDate.Month);
			}
			return -1;
		}

		/// <summary>
		/// Returns the last non-null ClosingBalance in the rows before pseudoDayIndex, or 0 if all
		/// of them are null. E.g. rows [null, 500, null, 700] with index 3 read rows 0 to 2 and
		/// give 500.
		/// </summary>
		private decimal Vortagessaldo(DataTable dtAccGraph, int pseudoDayIndex)
		{
			decimal retSum = 0;
			int rowCount = 0;
			foreach (DataRow row in dtAccGraph.Rows)
			{
				if (rowCount >= pseudoDayIndex)
				{
					break;
				}
				if (row["ClosingBalance"] != DBNull.Value)
				{
					retSum = (decimal)row["ClosingBalance"];
				}
				rowCount++;
			}
			return retSum;
		}

		/// <summary>
		/// Converts an amount into ChartCurrency with a rate that is looked up once per target
		/// account; an amount without a target account is returned unchanged.
		/// </summary>
		private decimal ConvertWithExchangeRate(Guid? targetAccount, decimal Amount)
		{
			if (!targetAccount.HasValue)
			{
				return Amount;
			}

			// The first request for an account loads its currency. The same currency stores rate
			// 1; otherwise the facade's current rate from that currency to ChartCurrency is
			// stored, e.g. rate 0.95 turns 100 into 95.
			if (!AccountExchangeList.ContainsKey(targetAccount.Value))
			{
				var targetAccountObj = Account.GetAccount(ZalroRix.Shared.Core.KindOfDB.HB, targetAccount.Value);
				if (targetAccountObj.Currency == ChartCurrency)
				{
					AccountExchangeList.Add(targetAccount.Value, 1);
				}
				else
				{
					var liqFacade = new LiquidityDataFacade();
					AccountExchangeList.Add(targetAccount.Value, liqFacade.GetCurrentExchangeRate(targetAccountObj.Currency, ChartCurrency, null));
				}
			}

			return Amount * AccountExchangeList[targetAccount.Value];
		}

		/// <summary>
		/// Walks forward from today's row through the plan's events up to dateTo, forward-filling
		/// the table and adding the running sum of converted plan amounts. E.g. base 1000 and
		/// events of -200 at rows 10 and 20 give 1000 up to row 9, 800 for rows 10 to 19 and 600
		/// from row 20 on.
		/// </summary>
		private void FastMergePlanData(PlannedTransaction plan, ref DataTable dtAccGraph)
		{
			// Plans are not merged into views that ended more than a year before today.
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			int periode = ZalroRix.Shared.Core.Utilities.GetSafeInt(plan.Periode);
			string event_ = plan.FirstEvent;
			var date = DateTime.Today;
			int monthDelta = MonthDelta(dateFrom, date);

			// If today is before dateFrom the walk starts at row 0; if today is past the grid it
			// starts at the last row.
			int rowSelector = 0;
			if (monthDelta > -1)
			{
				rowSelector = (monthDelta * 31) + (date.Day - 1);
			}
			if (rowSelector >= dtAccGraph.Rows.Count)
			{
				rowSelector = dtAccGraph.Rows.Count - 1;
			}
			// The base value is today's balance, or the last known balance before today when
			// today's row is empty.
			var ClosingBalanceStart = (dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?);
			if (!ClosingBalanceStart.HasValue)
			{
				ClosingBalanceStart = Vortagessaldo(dtAccGraph, rowSelector);
			}
			decimal currentValue = 0;
			// Events are produced from today onward until CalcNextEvent returns DateTime.MinValue
			// or a date past dateTo; events before dateFrom give monthDelta -1 and change nothing.
			while (date != DateTime.MinValue && date <= dateTo)
			{
				date = PlannedTransaction.CalcNextEvent(periode, event_, date);
				if (date != DateTime.MinValue && date <= dateTo)
				{
					monthDelta = MonthDelta(dateFrom, date);

					int rowSelectorNowIdx = 0;
					if (monthDelta > -1)
					{
						rowSelectorNowIdx = (monthDelta * 31) + (date.Day - 1);
						if (rowSelectorNowIdx < dtAccGraph.Rows.Count)
						{
							decimal? valSum;
							// Each row is read before it is written, so the base tracks the
							// original balances and not the values that already include the
							// offset.
							for (int j = rowSelector; j < rowSelectorNowIdx; j++)
							{
								valSum = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
								if (valSum != null)
								{
									ClosingBalanceStart = (valSum);
								}
								else
								{
									valSum = ClosingBalanceStart;
								}
								valSum += currentValue;
								dtAccGraph.Rows[j]["ClosingBalance"] = valSum;
							}
							var valTemp = dtAccGraph.Rows[rowSelectorNowIdx]["ClosingBalance"] as decimal?;
							if (valTemp != null)
							{
								ClosingBalanceStart = (valTemp);
							}
							else
							{
								valTemp = ClosingBalanceStart;
							}
							decimal val = valTemp.Value;
							decimal convertedVal = ConvertWithExchangeRate(plan.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(plan.Amount));
							// The amount counts from the event's own row on, because it is added
							// only after the rows before the event are filled.
							currentValue += convertedVal;
						}
						else
						{
							// An event beyond the grid fills every remaining row with the current
							// offset; rowSelector then lies past the end, so later events and the
							// closing loop write nothing more.
							decimal? valSum;
							for (int j = rowSelector; j < dtAccGraph.Rows.Count; j++)
							{
								valSum = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
								if (valSum != null)
								{
									ClosingBalanceStart = (valSum);
								}
								else
								{
									valSum = ClosingBalanceStart;
								}
								valSum += currentValue;
								dtAccGraph.Rows[j]["ClosingBalance"] = valSum;
							}
						}
						rowSelector = rowSelectorNowIdx;
					}
				}
			}

			// Fills the rows after the last event with the final offset, as the payment walk does.
			decimal? valLast;
			for (int j = rowSelector; j < dtAccGraph.Rows.Count; j++)
			{
				valLast = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
				if (valLast != null)
				{
					ClosingBalanceStart = (valLast);
				}
				else
				{
					valLast = ClosingBalanceStart;
				}
				valLast += currentValue;
				dtAccGraph.Rows[j]["ClosingBalance"] = valLast;
			}
		}

		/// <summary>
		/// Applies each plan event directly. The event row gets its own value, or the previous
		/// day's balance, plus the converted amount, and every later non-null row gets the amount
		/// added, while later null rows stay null. Unlike the fast walk, it sets no base at today's
		/// row.
		/// </summary>
		private void MergePlanData(PlannedTransaction plan, ref DataTable dtAccGraph)
		{
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			int periode = ZalroRix.Shared.Core.Utilities.GetSafeInt(plan.Periode);
			string event_ = plan.FirstEvent;
			var date = DateTime.Today;
			while (date != DateTime.MinValue && date <= dateTo)
			{
				date = PlannedTransaction.CalcNextEvent(periode, event_, date);
				if (date != DateTime.MinValue && date <= dateTo)
				{
					int monthDelta = MonthDelta(dateFrom, date);

					if (monthDelta > -1)
					{
						int rowSelector = (monthDelta * 31) + (date.Day - 1);
						if (rowSelector < dtAccGraph.Rows.Count)
						{
							rowSelector = (monthDelta * 31) + (date.Day - 1);

							decimal? val = dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?;
							if (val != null)
							{
								val += ConvertWithExchangeRate(plan.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(plan.Amount));
							}
							else
							{
								val = Vortagessaldo(dtAccGraph, rowSelector) + ConvertWithExchangeRate(plan.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(plan.Amount));
							}

							dtAccGraph.Rows[rowSelector]["ClosingBalance"] = val;

							for (int j = rowSelector + 1; j < dtAccGraph.Rows.Count; j++)
							{
								val = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
								if (val != null)
								{
									val += ConvertWithExchangeRate(plan.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(plan.Amount));
									dtAccGraph.Rows[j]["ClosingBalance"] = val;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same forward walk as the plan walk, but over the collection's payments, subtracting each
		/// converted amount from its due date's row onward.
		/// </summary>
		private void FastMergwelleTroData(ref PaymentCollection coll, ref DataTable dtAccGraph)
		{
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			DateTime date;

			date = DateTime.Today;

			int monthDelta = MonthDelta(dateFrom, date);
			int rowSelector = 0;
			if (monthDelta > -1)
			{
				rowSelector = (monthDelta * 31) + (date.Day - 1);
			}
			if (rowSelector >= dtAccGraph.Rows.Count)
			{
				rowSelector = dtAccGraph.Rows.Count - 1;
			}
			var ClosingBalanceStart = (dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?);
			if (ClosingBalanceStart == null)
			{
				ClosingBalanceStart = Vortagessaldo(dtAccGraph, rowSelector);
			}
			decimal currentValue = 0;
			foreach (Payment pay in coll)
			{
				// Only payments whose Flag has bit 64 set are applied; all others are skipped.
				if ((ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.Flag) & 64) == 64)
				{
					date = pay.DueDate.Value;
					monthDelta = MonthDelta(dateFrom, date);

					int rowSelectorNowIdx = 0;

					if (monthDelta > -1)
					{
						rowSelectorNowIdx = (monthDelta * 31) + (date.Day - 1);
						// Payments dated beyond the grid or before dateFrom are skipped without
						// moving rowSelector, so they do not change the fill.
						if (rowSelectorNowIdx < dtAccGraph.Rows.Count)
						{
							decimal? valSum;
							for (int j = rowSelector; j < rowSelectorNowIdx; j++)
							{
								valSum = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
								if (valSum != null)
								{
									ClosingBalanceStart = (valSum);
								}
								else
								{
									valSum = ClosingBalanceStart;
								}
								valSum += currentValue;
								dtAccGraph.Rows[j]["ClosingBalance"] = valSum;
							}

							var valTemp = dtAccGraph.Rows[rowSelectorNowIdx]["ClosingBalance"] as decimal?;
							if (valTemp != null)
							{
								ClosingBalanceStart = (valTemp);
							}
							else
							{
								valTemp = ClosingBalanceStart;
							}

							decimal val;
							decimal convertedVal = ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));

							val = valTemp.Value;
							// Subtracted, so a payment of 300 lowers every row from its due date
							// onward by 300 in chart currency.
							currentValue -= convertedVal;
							rowSelector = rowSelectorNowIdx;
						}
					}
				}
			}

			decimal? val2;
			for (int j = rowSelector; j < dtAccGraph.Rows.Count; j++)
			{
				val2 = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
				if (val2 != null)
				{
					ClosingBalanceStart = (val2);
				}
				else
				{
					val2 = ClosingBalanceStart;
				}
				val2 += currentValue;
				dtAccGraph.Rows[j]["ClosingBalance"] = val2;
			}
		}

		/// <summary>
		/// Single-payment variant: subtracts the converted amount at the due date's row, using the
		/// previous day's balance when that row is empty, and from every later non-null row.
		/// </summary>
		private void MergwelleTroData(Payment pay, ref DataTable dtAccGraph)
		{
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			DateTime date = pay.DueDate.Value;
			int monthDelta = MonthDelta(dateFrom, date);
			int rowSelector = 0;
			if (monthDelta > -1)
			{
				rowSelector = (monthDelta * 31) + (date.Day - 1);
				if (rowSelector < dtAccGraph.Rows.Count)
				{
					decimal? val = dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?;
					if (val != null)
					{
						val -= ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));
					}
					else
					{
						val = Vortagessaldo(dtAccGraph, rowSelector) - ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));
					}
					dtAccGraph.Rows[rowSelector]["ClosingBalance"] = val;

					for (int j = rowSelector + 1; j < dtAccGraph.Rows.Count; j++)
					{
						val = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
						if (val != null)
						{
							val -= ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));

							dtAccGraph.Rows[j]["ClosingBalance"] = val;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same walk as FastMergwelleTroData, but incoming beneficiary payments are added. Unlike
		/// the payment and plan walks, today's row is not clamped to the last row here.
		/// </summary>
		private void FastMergeBeneficiaryData(ref PaymentCollection coll, ref DataTable dtAccGraph)
		{
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			DateTime date;

			date = DateTime.Today;

			int monthDelta = MonthDelta(dateFrom, date);
			int rowSelector = 0;
			if (monthDelta > -1)
			{
				rowSelector = (monthDelta * 31) + (date.Day - 1);
			}
			var ClosingBalanceStart = (dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?);
			if (ClosingBalanceStart == null)
			{
				ClosingBalanceStart = Vortagessaldo(dtAccGraph, rowSelector);
			}
			decimal currentValue = 0;
			foreach (Payment pay in coll)
			{
				if ((ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.Flag) & 64) == 64)
				{
					date = pay.DueDate.Value;
					monthDelta = MonthDelta(dateFrom, date);

					int rowSelectorNowIdx = 0;

					if (monthDelta > -1)
					{
						rowSelectorNowIdx = (monthDelta * 31) + (date.Day - 1);
						if (rowSelectorNowIdx < dtAccGraph.Rows.Count)
						{
							decimal? valSum;
							for (int j = rowSelector; j < rowSelectorNowIdx; j++)
							{
								valSum = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
								if (valSum != null)
								{
									ClosingBalanceStart = (valSum);
								}
								else
								{
									valSum = ClosingBalanceStart;
								}
								valSum += currentValue;
								dtAccGraph.Rows[j]["ClosingBalance"] = valSum;
							}

							var valTemp = dtAccGraph.Rows[rowSelectorNowIdx]["ClosingBalance"] as decimal?;
							if (valTemp != null)
							{
								ClosingBalanceStart = (valTemp);
							}
							else
							{
								valTemp = ClosingBalanceStart;
							}

							decimal val;
							decimal convertedVal = ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));

							val = valTemp.Value;
							// Incoming payments are added, mirroring the subtraction in the
							// outgoing payment walk.
							currentValue += convertedVal;
							rowSelector = rowSelectorNowIdx;
						}
					}
				}
			}

			decimal? val2;
			for (int j = rowSelector; j < dtAccGraph.Rows.Count; j++)
			{
				val2 = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
				if (val2 != null)
				{
					ClosingBalanceStart = (val2);
				}
				else
				{
					val2 = ClosingBalanceStart;
				}
				val2 += currentValue;
				dtAccGraph.Rows[j]["ClosingBalance"] = val2;
			}
		}

		/// <summary>
		/// Single-payment variant that adds the converted amount at the due date's row, or to the
		/// previous day's balance when that row is empty, and to every later non-null row.
		/// </summary>
		private void MergeBeneficiaryData(Payment pay, ref DataTable dtAccGraph)
		{
			if (dateTo < DateTime.Today.AddYears(-1))
			{
				return;
			}
			DateTime date = pay.DueDate.Value;
			int monthDelta = MonthDelta(dateFrom, date);
			int rowSelector = 0;
			if (monthDelta > -1)
			{
				rowSelector = (monthDelta * 31) + (date.Day - 1);
				if (rowSelector < dtAccGraph.Rows.Count)
				{
					decimal? val = dtAccGraph.Rows[rowSelector]["ClosingBalance"] as decimal?;
					if (val != null)
					{
						val += ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));
					}
					else
					{
						val = Vortagessaldo(dtAccGraph, rowSelector) + ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));
					}
					dtAccGraph.Rows[rowSelector]["ClosingBalance"] = val;

					for (int j = rowSelector + 1; j < dtAccGraph.Rows.Count; j++)
					{
						val = dtAccGraph.Rows[j]["ClosingBalance"] as decimal?;
						if (val != null)
						{
							val += ConvertWithExchangeRate(pay.AccountId, ZalroRix.Shared.Core.Utilities.GetSafeDecimal(pay.Amount));

							dtAccGraph.Rows[j]["ClosingBalance"] = val;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the axes and series from dtGraph: for each of the three kinds it sums the
		/// matching table of every account row by row, groups the rows into date categories and
		/// adds one series. It runs after CreateGraph and again on resize.
		/// </summary>
		private void LoadChart()
		{
			if (dtGraph == null)
			{
				return;
			}

			try
			{
				// Clearing first keeps repeated calls from stacking axes and series.
				radChartView1.Axes.Clear();
				radChartView1.Series.Clear();

				var categoryAxis = new CategoricalAxis();
				radChartView1.Axes.Add(categoryAxis);

				LinearAxis valueAxis = new LinearAxis();
				valueAxis.AxisType = AxisType.First;
				valueAxis.Title = Strings.String65 + " " + ChartCurrency;
				radChartView1.Axes.Add(valueAxis);

				CartesianArea area = this.radChartView1.GetArea<CartesianArea>();
				area.ShowGrid = true;
				CartesianGrid grid = area.GetGrid<CartesianGrid>();
				grid.DrawHorizontalStripes = true;
				grid.ForeColor = Color.FromArgb(200, 200, 200);
				grid.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				grid.DrawVerticalStripes = false;
				grid.DrawHorizontalFills = false;
				grid.DrawVerticalFills = false;

				var seriesBars = new BarSeries();
				var seriesLine = new LineSeries();

				((RadChartElement)radChartView1.GetChildAt(0)).BackgroundImage = ZalroRix.Shared.Core.Images.liq_background;
				((RadChartElement)radChartView1.GetChildAt(0)).BackgroundImageLayout = ImageLayout.Stretch;
				radChartView1.Dock = DockStyle.Fill;

				radChartView1.ChartElement.LegendElement.Items.Clear();
				radChartView1.ChartElement.ShowLegend = true;

				ChartDataPointCollection[] dataSeries = new ChartDataPointCollection[dtGraph.Length];
				decimal minimum = 0;
				decimal maximum = 0;

				bool seriesReloadDataEvery = false;

				int seriesReloadTicksCounterOld = 1;
				int seriesReloadTicksCounter = 0;

				int startMin = 0;
				// startMax defaults to the row count, so if no row is dated on or after dateTo,
				// every row to the end is drawn.
				int startMax = dtGraph[0].Rows.Count;

				// The row range comes from the first account's table; tables built by CalcGraph
				// share the same date rows, since each pads the same months from dateFrom.
				for (int row = 0; row < dtGraph[0].Rows.Count; row++)
				{
					DateTime monitorDate = ((DateTime)dtGraph[0].Rows[row]["BookingDate"]);
					if (startMin == 0 && dateFrom <= monitorDate)
					{
						startMin = row;
					}
					if ((startMax == dtGraph[0].Rows.Count && monitorDate >= dateTo))
					{
						startMax = row;
					}
				}

				// j selects the kind: 0 booked, 1 dispo, 2 planning. Kinds 0 and 1 are bars in the
				// two-month mode, and kind 2 is always a line.
				for (int j = 0; j < 3; j++)
				{
					switch (j)
					{
						case 0:
							if (isPlusMinus3Months)
							{
								seriesLine = new LineSeries();
								dataSeries[j] = new ChartDataPointCollection(seriesLine);
							}
							else
							{
								seriesBars = new BarSeries();
								dataSeries[j] = new ChartDataPointCollection(seriesBars);
							}
							break;
						case 1:
							if (isPlusMinus3Months)
							{
								seriesLine = new LineSeries();
								dataSeries[j] = new ChartDataPointCollection(seriesLine);
							}
							else
							{
								seriesBars = new BarSeries();
								dataSeries[j] = new ChartDataPointCollection(seriesBars);
							}
							break;
						case 2:
							seriesLine = new LineSeries();
							dataSeries[j] = new ChartDataPointCollection(seriesLine);
							break;
					}
					// closingBalances holds, per table, the last non-null value read, so an empty
					// cell repeats it; it starts at 0 for each kind.
					decimal[] closingBalances = new decimal[dtGraph.Length];
					decimal? val = 0;
					CategoricalDataPoint last = null;
					for (int row = startMin; row < startMax; row++)
					{
						seriesReloadTicksCounter++;
						// With seriesReloadDataEvery false this condition is always true, so every
						// row is processed.
						if (seriesReloadTicksCounter >= seriesReloadTicksCounterOld || !seriesReloadDataEvery)
						{
							seriesReloadTicksCounter = 0;
							decimal fastValueSum = 0;
							// Sums the same row across all accounts of this kind. A null cell
							// reuses the last value read in its account's table.
							for (int i = j; i < dtGraph.Length; i += 3)
							{
								decimal closingBalance = closingBalances[i];
								val = dtGraph[i].Rows[row]["ClosingBalance"] as decimal?;
								if (val == null)
								{
									val = closingBalance;
								}
								else
								{
									closingBalance = closingBalances[i] = (decimal)val;
								}
								if (closingBalance < 0)
								{
									if (closingBalance < minimum)
										minimum = closingBalance;
								}
								else
								{
									if (closingBalance > maximum)
										maximum = closingBalance;
								}
								if (val != null)
								{
									fastValueSum += (decimal)val;
								}
							}

							var curMonitor = new CategoricalDataPoint();
							DateTime dateCurrentRow = (DateTime)dtGraph[j].Rows[row]["BookingDate"];
							double totalDays = (dateTo - dateFrom).TotalDays;

							int dateDays;
							// Categories span 15 days in the ±3 months mode and one day otherwise.
							if (isPlusMinus3Months)
							{
								dateDays = 15;
							}
							else
							{
								dateDays = 1;
							}

							var date = (DateTime)dtGraph[j].Rows[row]["BookingDate"];
							curMonitor.Category = GetDateCategory(dateFrom, date, dateDays);

							curMonitor.Value = (float)fastValueSum;

							// Rows in the same category share one point: the point already added
							// takes the latest row's sum, so each category shows its last day's
							// total. Categories are compared as "dd.MM" strings.
							if (last != null && curMonitor.Category.ToString() == last.Category.ToString())
							{
								if (curMonitor.Value != last.Value)
								{
									((CategoricalDataPoint)dataSeries[j].Get<DataPoint>((dataSeries[j]).Count - 1)).Value = curMonitor.Value;
								}
							}
							else
							{
								dataSeries[j].Add(curMonitor);
							}
							last = curMonitor;
						}
					}
					// Each series is styled and added after its points are filled: blue for
					// booked, green for dispo, red for planning.
					switch (j)
					{
						case 0:
							if (isPlusMinus3Months)
							{
								seriesLine.LegendTitle = Strings.Balance;
								seriesLine.BackColor = Color.Blue;
								seriesLine.ForeColor = Color.Blue;
								seriesLine.BorderColor = Color.Blue;
								radChartView1.Series.Add(seriesLine);
							}
							else
							{
								seriesBars.LegendTitle = Strings.Balance;
								seriesBars.BackColor = Color.Blue;
								seriesBars.ForeColor = Color.Blue;
								seriesBars.BorderColor = Color.Blue;
								radChartView1.Series.Add(seriesBars);
							}
							break;
						case 1:
							if (isPlusMinus3Months)
							{
								seriesLine.LegendTitle = Strings.DispoBalance;
								seriesLine.BackColor = Color.Green;
								seriesLine.ForeColor = Color.Green;
								seriesLine.BorderColor = Color.Green;
								radChartView1.Series.Add(seriesLine);
							}
							else
							{
								seriesBars.LegendTitle = Strings.DispoBalance;
								seriesBars.BackColor = Color.Green;
								seriesBars.ForeColor = Color.Green;
								seriesBars.BorderColor = Color.Green;
								radChartView1.Series.Add(seriesBars);
							}
							break;
						case 2:
							seriesLine.LegendTitle = Strings.PlanData;
							seriesLine.BackColor = Color.Red;
							seriesLine.ForeColor = Color.Red;
							seriesLine.BorderColor = Color.Red;
							radChartView1.Series.Add(seriesLine);
							break;
					}
				}

				int axiesCount = radChartView1.Axes.Count;
				// Copies the value axis title, which contains the chart currency, to every linear
				// axis.
				foreach (Telerik.WinControls.UI.Axis newA in radChartView1.Axes)
				{
					if (newA is LinearAxis)
					{
						newA.Title = valueAxis.Title;
					}
				}

				radChartView1.Visible = true;
			}
			catch (Exception dd)
			{
				// Errors are logged and not rethrown; the chart's visibility is then left as it
				// was.
				ZalroRix.Shared.Core.Utilities.LogException(dd);
			}
		}

		/// <summary>
		/// Returns the start of the daysSlice-wide slice, counted from from, that contains dt,
		/// formatted as "dd.MM". E.g. from 1 November, slice 15 and dt 20 November give "16.11",
		/// while dt 16 November still gives "01.11"; a dt on or before from gives from itself.
		/// </summary>
		private string GetDateCategory(DateTime from, DateTime dt, int daysSlice)
		{
			var runTime = from;

			while (runTime.AddDays(daysSlice) < dt && from < dt)
			{
				runTime = runTime.AddDays(daysSlice);
			}
			return runTime.ToString("dd.MM");
		}

		/// <summary>
		/// Rebuilds the chart for the new size, but only once it has been loaded and shown.
		/// </summary>
		private void LiquidityGraph_SizeChanged(object sender, EventArgs e)
		{
			if (radChartView1.Visible)
			{
				LoadChart();
			}
		}

		/// <summary>
		/// Same rebuild as on resize, limited to a visible chart.
		/// </summary>
		private void tscbTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (radChartView1.Visible)
			{
				LoadChart();
			}
		}
	}
}
