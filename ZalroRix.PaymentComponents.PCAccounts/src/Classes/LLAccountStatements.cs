using System;
using combit.Reporting;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// List report of the statements in an account's statement or search list, all rows or only
    /// the selected ones, with the period printed in the header.
    /// </summary>
    internal class LLAccountStatements : LLReportEngine
    {
        private readonly DateTime dtVon;
        private readonly DateTime dtBis;

        public LLAccountStatements(DataListView listView, bool printAll, esEntity entity, ListLabel listLabel, string account, DateTime dtVon, DateTime dtBis)
            : base(listView, entity, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;
            this.selectedEntitiesOnly = !printAll;
            this.templateName = "AccountStatements.lst";
            this.designerTitle = "Kontoauszug";
            this.templateTitle = string.IsNullOrEmpty(account) ? "Kontoauszug" : string.Format("Kontoauszug {0}", account);
            this.llRowIndex = 0;
        }

        /// <summary>
        /// The closing balance prints only on the last booked statement of a day.
        /// </summary>
        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            if (colName == VWAccountTransactionMetadata.ColumnNames.ClosingBalance)
            {
                var statement = (esVWAccountTransaction)drv;
                if ((statement.BookingFlag.HasValue && statement.BookingFlag != 1) ||
                    (statement.LastTxPerDay.HasValue && !statement.LastTxPerDay.Value))
                {
                    return string.Empty;
                }
            }
            return base.FormatLLField(drv, colName, data);
        }

        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            base.DefineVariables(llc, e);
            llc.Variables.Add("Period", Strings.String147);
            llc.Variables.Add("PeriodFrom", this.dtVon);
            llc.Variables.Add("PeriodTo", this.dtBis);
        }
    }
}
