/*
 * Supplies a category comparison report to List & Label, with a fixed template, title and
 * reporting period. In design mode, DefineFields registers one sample value per table column. In
 * live mode, each call pushes one row, advances llRowIndex and reports progress until the last
 * record is flagged. FormatLLField blanks a MainCategory value that repeats the previous row's, so
 * each group name prints once. DefineVariables adds the period label and bounds.
 */
using combit.Reporting;
using ZalroRix.Shared.Printing;
using System;
using EntitySpaces.Core;
using System.Data;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    using Strings = ZalroRix.PaymentComponents.PCHousehold.Strings;

    /// <summary>
    /// Summary description for LLCategoryCompare.
    /// </summary>
    internal class LLCategoryCompare : LLReportEngine
    {
        /// <summary>
        /// The period bounds are only handed to the report as PeriodFrom and PeriodTo, and no rows
        /// are filtered by them here.
        /// </summary>
        private DateTime dtVon;
        private DateTime dtBis;

        public LLCategoryCompare(DataTable dataTable, ListLabel listLabel, DateTime dtVon, DateTime dtBis)
            : base(dataTable, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;

            this.templateName = "CategoryCompare.lst";
            this.templateTitle = this.designerTitle = Strings.String73;
            // Live mode reads table.Rows[llRowIndex], so starting at zero makes the first call
            // deliver the first row.
            this.llRowIndex = 0;
        }

        /// <summary>
        /// Keeps the last MainCategory that was printed across calls, so the blanking in
        /// FormatLLField depends on rows arriving grouped by category.
        /// </summary>
        private string mainCategory = string.Empty;
        /// <summary>
        /// Formatadaptierung
        /// </summary>
        /// <param name="drv"></param>
        /// <param name="colName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override object FormatLLField(EntitySpaces.Core.esEntity drv, string colName, object data)
        {
            if (colName == "MainCategory")
            {
                // Rows with categories A, A, B produce "A", "", "B".
                if (this.mainCategory == data.ToString())
                {
                    return string.Empty;
                }
                else
                {
                    this.mainCategory = data.ToString();
                    return data;
                }
            }
            return base.FormatLLField(drv, colName, data);
        }

        /// <summary>
        /// Definiert die Datenfelder im Report.
        /// </summary>
        /// <param name="table">DataTable</param>
        /// <param name="ll1">ListLabel Objekt</param>
        protected override void DefineFields(DataTable table, ListLabel ll1, DefineElementsEventArgs e)
        {
            #region Designer Modus
            // Design mode gets sample values chosen by column type name, and any type other than
            // DateTime or Decimal shows its own column name.
            if (e.IsDesignMode)
            {
                for (int x = 0; x < table.Columns.Count; x++)
                {
                    string cname = table.Columns[x].ColumnName;
                    System.Type type = table.Columns[x].DataType;
                    if (type.Name == "DateTime")
                        ll1.Fields.Add(cname, DateTime.Now);
                    else if (type.Name == "Decimal")
                        ll1.Fields.Add(cname, 1234.55);
                    else if (type.Name == "String")
                        ll1.Fields.Add(cname, cname);
                    else
                        ll1.Fields.Add(cname, cname);
                }
            }
            #endregion
            #region Livemodus
            else
            {
                // Guards against reading past the table if the engine calls again after the final
                // row.
                if (llRowIndex < table.Rows.Count)
                {
                    DataRow datarow = table.Rows[llRowIndex];
                    for (int col = 0; col < datarow.ItemArray.Length; col++)
                    {
                        string cname = table.Columns[col].ColumnName;
                        ll1.Fields.Add(cname, FormatLLField(null, cname, ConvertEx.NullToDBNull(datarow.ItemArray[col])));
                    }
                    llRowIndex++;
                    // Multiplying before the integer division keeps the percentage from truncating
                    // to zero, so with 4 rows the second call gives 100*2/4 = 50.
                    e.ProgressPercent = 100 * llRowIndex / table.Rows.Count;
                }
                // Checked after the increment so the flag is set on the same call that delivers
                // the last row, and also at once for an empty table.
                if (llRowIndex >= table.Rows.Count)
                    e.IsLastRecord = true;
            }
            #endregion
        }

        /// <summary>
        /// Implementiert die ListLabel Variablen für den Report.
        /// </summary>
        /// <param name="llc">Die ListLabel Variablensammlung</param>
        /// <param name="e">Ereigniss Objekt</param>
        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            // Base variables are added first, then the period label and its bounds.
            base.DefineVariables(llc, e);
            llc.Variables.Add("Period", Strings.String74);
            llc.Variables.Add("PeriodFrom", dtVon);
            llc.Variables.Add("PeriodTo", dtBis);
        }
    }
}
