using System;
using System.Data;
using combit.Reporting;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// The ISR journal: the rows of the ISR list as a table (one column per list column), with the
    /// account and period in the header.
    /// </summary>
    internal class LLESRJournal : LLReportEngine
    {
        private readonly DateTime dtVon;
        private readonly DateTime dtBis;

        public LLESRJournal(DataTable table, ListLabel listLabel, string account, DateTime dtVon, DateTime dtBis)
            : base(table, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;
            this.templateName = "ESRJournal.lst";
            this.designerTitle = "ESR-Journal";
            this.templateTitle = string.Format("ESR-Journal {0}", account);
            this.llRowIndex = 0;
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
