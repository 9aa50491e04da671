/*
 * Supplies data to a combit report built from the "PaymentStatistic.lst" template, with one row
 * per statistic item holding the item text, a sum and a count. DefineVariables fills the header
 * texts, the statistic type text and the date period. DefineFields reads the current row from
 * DataItems using llRowIndex. It sends only the item text through FormatLLField, which reformats
 * it as an account number when statisticType is 2.
 */
using System.Windows.Forms;

using ZalroRix.Shared.DAL.DalUserData;

using SELLAZA.CoreLib;

using combit.Reporting;
using ZalroRix.Shared.Printing;
using System.ComponentModel;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    class LLPaymentStatistic : LLReportEngine
    {
        /// <summary>
        /// Selects which source caption DefineVariables writes to "staticSource".
        /// </summary>
        private bool archiveStatistic;
        private System.DateTime dateFrom;
        private System.DateTime dateTo;
        /// <summary>
        /// Only the value 2 changes output: it makes FormatLLField treat StatisticItem as an
        /// account number.
        /// </summary>
        private int statisticType;
        private string statisticTypeText;

        public LLPaymentStatistic(IBindingList collection, esEntity entity, ListLabel listLabel, bool archiveStatistic, System.DateTime dateFrom, System.DateTime dateTo, int statisticType, string statisticTypeText)
            : base(collection, entity, listLabel)
        {
            this.archiveStatistic = archiveStatistic;
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
            this.statisticType = statisticType;
            this.statisticTypeText = statisticTypeText;
            this.templateName = "PaymentStatistic.lst";
            this.templateTitle = Strings.String328;
            // Starts at 0, and DefineFields adds data fields only once the index is above 0.
            this.llRowIndex = 0;
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);

            // The designer gets fixed sample values so the layout can be edited without real data.
            if (e.IsDesignMode)
            {
                ll1.Fields.Add("StatisticItem", Strings.String254);
                ll1.Fields.Add("Sum", 1234.55);
                ll1.Fields.Add("Count", 5);
            }
            else
            {
                if (this.llRowIndex > 0)
                {
                    // llRowIndex counts from 1, so llRowIndex 3 reads DataItems[2]. An index past
                    // the end returns early, leaving only the fields the base call added.
                    int i = this.llRowIndex - 1;
                    if (i < 0 || i >= this.DataItems.Count)
                        return;

                    esEntity ds = this.DataItems[i];

                    // Sum and Count are passed on as raw column values; only StatisticItem is
                    // formatted.
                    ll1.Fields.Add("StatisticItem", this.FormatLLField(ds, "StatisticItem", ds.GetColumn("StatisticItem").NullToDBNull()));
                    ll1.Fields.Add("Sum", ds.GetColumn("Sum"));
                    ll1.Fields.Add("Count", ds.GetColumn("Count"));
                }
            }
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            // Any other column, or any other statistic type, is returned unchanged.
            if (colName == "StatisticItem" && this.statisticType == 2)
            {
                string accountStr = data.ToString();

                // A 9-character value starting with "01" or "03", such as "010001234", or starting
                // with "0000", goes to DisplayFormatTN. Other 9-character values go to
                // DisplayFormatPK, and every other length goes to IBANFunc.DisplayFormat.
                if (accountStr.Length == 9)
                {
                    if (accountStr.Substring(0, 2) == "01" || accountStr.Substring(0, 2) == "03" || accountStr.Substring(0, 4) == "0000")
                        accountStr = ESRFunc.DisplayFormatTN(accountStr);
                    else
                        accountStr = ESRFunc.DisplayFormatPK(accountStr);
                }
                else
                {
                    accountStr = IBANFunc.DisplayFormat(accountStr);
                }

                return accountStr;
            }
            else
                return data;
        }

        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            base.DefineVariables(llc, e);

            if (this.archiveStatistic)
                llc.Variables.Add("staticSource", Strings.String51);
            else
                llc.Variables.Add("staticSource", Strings.String182);

            llc.Variables.Add("staticStatisticType", Strings.String341);
            llc.Variables.Add("staticPeriod", Strings.String347);

            llc.Variables.Add("StatisticType", this.statisticTypeText);
            // Both dates use the current culture's short date pattern, so the period prints like
            // "01.01.2024 - 31.12.2024" under a Swiss culture.
            llc.Variables.Add("Period", string.Format("{0:d} - {1:d}", dateFrom, dateTo));

            llc.Variables.Add("staticCount", Strings.String272);
            llc.Variables.Add("staticAmount", Strings.String108);
        }
    }
}
