/*
 * Feeds a twelve-month balance analysis report from the rows of a list view to List & Label. The
 * constructor stores the start day and works out futureColumn, the first of the twelve months from
 * startDay that is not before the current month. Outside design mode, each DefineFields call reads
 * the list item at llRowIndex and publishes these fields: its formatted account, twelve balances
 * from BalanceAnalysisContainer.GetBalance, futureColumn and the currency. It then advances
 * llRowIndex and flags the last record. In design mode it publishes sample values for the same
 * field names.
 */
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using EntitySpaces.Core;
using System;
using System.Data;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LLBalanceAnalysis : LLReportEngine
    {
        private DateTime startDay;
        private int futureColumn;

        public LLBalanceAnalysis(DataListView listView, esEntity entity, ListLabel listLabel, DateTime startDay) : base(listView, entity, listLabel)
        {
            this.startDay = startDay;
            this.templateName = "BalanceAnalysis.lst";
            this.templateTitle = Strings.String63;
            this.llRowIndex = 0;
            // 99 stands for no month reaching the current month, meaning all twelve columns lie in
            // the past; the loop only overwrites it when it finds such a month.
            this.futureColumn = 99;

            // Example: if today is in March and startDay is in November of the previous year, i=0
            // and 1 fall in the earlier year, i=2 and 3 (January, February) are before March, and
            // i=4 (March) sets futureColumn to 4.
            for (int i = 0; i < 12; i++)
            {
                DateTime date = startDay.AddMonths(i);
                if (date.Year > DateTime.Today.Year)
                {
                    futureColumn = i;
                    break;
                }
                if (date.Year == DateTime.Today.Year)
                {
                    // The current month itself counts as future because of the >= comparison.
                    if (date.Month >= DateTime.Today.Month)
                    {
                        futureColumn = i;
                        break;
                    }
                }
            }
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            if (e.IsDesignMode)
            {
                // Sample values only let the template designer show every field; FutureColumn
                // below carries the real computed value even here.
                ll1.Fields.Add("Account", "1234567890");
                ll1.Fields.Add("Month01", 1111);
                ll1.Fields.Add("Month02", 2222);
                ll1.Fields.Add("Month03", 3333);
                ll1.Fields.Add("Month04", 4444);
                ll1.Fields.Add("Month05", 5555);
                ll1.Fields.Add("Month06", 6666);
                ll1.Fields.Add("Month07", 7777);
                ll1.Fields.Add("Month08", 8888);
                ll1.Fields.Add("Month09", 9999);
                ll1.Fields.Add("Month10", 1010);
                ll1.Fields.Add("Month11", 1111);
                ll1.Fields.Add("Month12", 1212);
                ll1.Fields.Add("FutureColumn", futureColumn);
                ll1.Fields.Add("Currency", "CHF");
            }
            else
            {
                // With an empty list view no fields are added, but the check below still ends the
                // report at once.
                if (llRowIndex < listView.Items.Count)
                {
                    // The cast expects each list item's RowObject to be a DataRowView, and throws
                    // for any other object.
                    DataRowView row = (DataRowView)((OLVListItem)listView.Items[llRowIndex]).RowObject;
                    ll1.Fields.Add("Account", GetFormattedAccountNumber(row));
                    // The month number passed to GetBalance matches the field name, 1 for Month01
                    // up to 12 for Month12.
                    ll1.Fields.Add("Month01", BalanceAnalysisContainer.GetBalance(row, 1));
                    ll1.Fields.Add("Month02", BalanceAnalysisContainer.GetBalance(row, 2));
                    ll1.Fields.Add("Month03", BalanceAnalysisContainer.GetBalance(row, 3));
                    ll1.Fields.Add("Month04", BalanceAnalysisContainer.GetBalance(row, 4));
                    ll1.Fields.Add("Month05", BalanceAnalysisContainer.GetBalance(row, 5));
                    ll1.Fields.Add("Month06", BalanceAnalysisContainer.GetBalance(row, 6));
                    ll1.Fields.Add("Month07", BalanceAnalysisContainer.GetBalance(row, 7));
                    ll1.Fields.Add("Month08", BalanceAnalysisContainer.GetBalance(row, 8));
                    ll1.Fields.Add("Month09", BalanceAnalysisContainer.GetBalance(row, 9));
                    ll1.Fields.Add("Month10", BalanceAnalysisContainer.GetBalance(row, 10));
                    ll1.Fields.Add("Month11", BalanceAnalysisContainer.GetBalance(row, 11));
                    ll1.Fields.Add("Month12", BalanceAnalysisContainer.GetBalance(row, 12));
                    ll1.Fields.Add("FutureColumn", futureColumn);
                    ll1.Fields.Add("Currency", row["Currency"].NullToDBNull());

                    llRowIndex++;
                    // Integer arithmetic after the increment: with 8 items, the third record gives
                    // 100*3/8 = 37.
                    e.ProgressPercent = 100 * llRowIndex / listView.Items.Count;
                }
                
                // Checked after the increment, so the record just published is the one flagged as
                // last.
                if (llRowIndex >= listView.Items.Count)
                {
                    e.IsLastRecord = true;
                }
            }
        }

        /// <summary>
        /// Builds the displayed account text from the Number, PropNumber and Type columns through
        /// GetNumberAsDisplayText.
        /// </summary>
        private string GetFormattedAccountNumber(DataRowView row)
        {
            string accountNumber = row["PropNumber"] != null ? row["PropNumber"].ToString() : string.Empty;
            string cbtype = row["Type"] != null ? row["Type"].ToString() : string.Empty;
            string accountNumberAsDisplayText = row["Number"].ToString().GetNumberAsDisplayText(accountNumber, string.Empty, cbtype);

            return accountNumberAsDisplayText;
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            return base.FormatLLField(drv, colName, data);
        }
    }
}
