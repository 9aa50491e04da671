/*
 * Feeds a cost center comparison report from a DataTable to List & Label. In design mode every
 * column is announced with a sample value chosen by its type. Otherwise each DefineFields call
 * publishes one row's columns, passed through FormatLLField, and advances llRowIndex.
 * FormatLLField blanks a MainCategory equal to the previous one, so a group name shows only on its
 * first row; this depends on rows arriving in table order and on mainCategory persisting between
 * calls. DefineVariables adds the period label and its bounds, and ccCount is published with every
 * record.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using EntitySpaces.Core;
using System;
using System.Data;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LLCostCenterCompare : LLReportEngine
    {
        private DateTime dtVon;
        private DateTime dtBis;
        private int ccCount;
        /// <summary>
        /// Last MainCategory shown; starting empty means a first row with an empty category is
        /// already blanked.
        /// </summary>
        private string mainCategory = string.Empty;

        public LLCostCenterCompare(String title, DataTable dataTable, int ccCount, ListLabel listLabel, DateTime dtVon, DateTime dtBis) : base(dataTable, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;
            this.ccCount = ccCount;
            this.templateName = "CostCenterCompare.lst";
            this.templateTitle = this.designerTitle = title;
            this.llRowIndex = 0;
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            if (colName == "MainCategory")
            {
                // Example: categories A, A, B are printed as A, empty, B.
                if (mainCategory == data.ToString())
                {
                    return string.Empty;
                }
                else
                {
                    mainCategory = data.ToString();
                    return data;
                }
            }
            return base.FormatLLField(drv, colName, data);
        }

        protected override void DefineFields(DataTable table, ListLabel ll1, DefineElementsEventArgs e)
        {
            if (e.IsDesignMode)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    string colName = table.Columns[i].ColumnName;
                    Type colType = table.Columns[i].DataType;

                    switch (colType.Name)
                    {
                        case "DateTime":
                            ll1.Fields.Add(colName, DateTime.Now);
                            break;
                        case "Decimal":
                            // Decimal columns get a double sample value in design mode.
                            ll1.Fields.Add(colName, 1234.55);
                            break;
                        case "String":
                            ll1.Fields.Add(colName, colName);
                            break;
                        default:
                            ll1.Fields.Add(colName, colName);
                            break;
                    }
                }
                ll1.Fields.Add("ccCount", ccCount);
            }
            else
            {
                if (llRowIndex < table.Rows.Count)
                {
                    DataRow row = table.Rows[llRowIndex];
                    for (int i = 0; i < row.ItemArray.Length; i++)
                    {
                        string colName = table.Columns[i].ColumnName;
                        // FormatLLField receives a null entity here; the MainCategory branch does
                        // not use it, and other columns go on to the base with null.
                        ll1.Fields.Add(colName, FormatLLField(null, colName, row.ItemArray[i].NullToDBNull()));
                    }
                    llRowIndex++;
                    e.ProgressPercent = 100 * llRowIndex / table.Rows.Count;
                }
                
                if (llRowIndex >= table.Rows.Count)
                {
                    e.IsLastRecord = true;
                }

                // Added after the row is published as well as on a call where no row remains.
                ll1.Fields.Add("ccCount", ccCount);
            }
        }

        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e) 
        {
            // Base variables first, then the period label with its from and to dates.
            base.DefineVariables(llc, e);
            llc.Variables.Add("Period", Strings.String74);
            llc.Variables.Add("PeriodFrom", dtVon);
            llc.Variables.Add("PeriodTo", dtBis);
        }        
    }
}
