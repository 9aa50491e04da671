using System;
using combit.Reporting;
using EntitySpaces.Core;
using SELLAZA.CoreLib;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// List report of the ISR statements of an account's ISR list, with the period in the header.
    /// </summary>
    internal class LLESRStatements : LLReportEngine
    {
        private readonly DateTime dtVon;
        private readonly DateTime dtBis;

        public LLESRStatements(DataListView listView, esEntity entity, ListLabel listLabel, string account, DateTime dtVon, DateTime dtBis)
            : base(listView, entity, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;
            this.templateName = "ESRStatements.lst";
            this.designerTitle = "ESR-Gutschriften";
            this.templateTitle = string.Format("ESR-Gutschriften {0}", account);
            this.llRowIndex = 0;
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            if ((colName == VWEsrStatementMetadata.ColumnNames.BesrId || colName == VWEsrStatementMetadata.ColumnNames.CustomerNo)
                && data is string && ((string)data).Length == 9)
            {
                return ESRFunc.DisplayFormatTN((string)data);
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
