/*
 * Extends the base list-view report for planned transactions. After the base DefineFields, it adds
 * three fields computed by Calculations: the yearly budget, the next execution text and the period
 * text. Outside design mode it reads the data item one position before llRowIndex, and adds
 * nothing when that position lies outside DataItems. FormatLLField shows a valid IBAN in the
 * Number column in display format, or a Type 1 number in the DisplayFormatPK layout.
 */
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using SELLAZA.CoreLib;
using EntitySpaces.Core;
using System;
using System.Linq;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LLPlannedTransaction : LLReportEngine
    {
        public LLPlannedTransaction(DataListView listView, esEntity entity, ListLabel listLabel) : base(listView, entity, listLabel)
        {
            this.templateName = "PlannedTransactions.lst";
            this.templateTitle = Strings.String52;
            this.llRowIndex = 0;
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);
            if (e.IsDesignMode)
            {
                ll1.Fields.Add("YearlyBudget", "1234.55");
                ll1.Fields.Add("NextTime", "16.10.2022");
                ll1.Fields.Add("PeriodeText", "PeriodeText");
            }
            else
            {
                // With llRowIndex 0 this gives -1, so nothing extra is added.
                int row = llRowIndex - 1;
                if (row < 0 || row >= DataItems.Count)
                {
                    return;
                }

                // as yields null for any other item type, and such items get no extra fields.
                VWPlannedTransaction pTrans = DataItems[row] as VWPlannedTransaction;

                if (pTrans != null)
                {
                    // The false argument is passed unchanged to CalcAnnualBudget along with the
                    // amount and period.
                    ll1.Fields.Add("YearlyBudget", Calculations.CalcAnnualBudget(pTrans.Amount, pTrans.Periode, false));
                    ll1.Fields.Add("NextTime", Calculations.GetNextTimeText(pTrans));
                    ll1.Fields.Add("PeriodeText", Calculations.GetPeriodeText(pTrans));
                }
            }
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            if (colName == "Number")
            {	//if new IBAN format or old IBAN format
                // Only numbers that IsIBAN reports as Valid take the IBAN display format.
                if (data.ToString().IsIBAN() == IBANType.Valid)
                {
                    return data.ToString().DisplayFormat();
                }
                //Platascheck
                else if (((VWPlannedTransaction)drv).Type == 1)
                {
                    // Non-IBAN numbers of Type 1 get the DisplayFormatPK layout; the cast expects
                    // drv to be a VWPlannedTransaction. Other types fall through to the base
                    // formatting.
                    return data.ToString().DisplayFormatPK();
                }
            }
            return base.FormatLLField(drv, colName, data);
        }
    }
}
