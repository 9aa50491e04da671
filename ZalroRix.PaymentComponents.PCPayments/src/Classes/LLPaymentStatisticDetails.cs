/*
 * Supplies data to a combit report built from the "PaymentStatisticDetails.lst" template, with one
 * row per payment. Each row gets an icon chosen from the supplied ImageList by the payment's
 * PaymentType. DefineVariables adds the header texts and the column captions. FormatLLField
 * reformats the BenAccount and Number columns for display as account numbers. The row for
 * DefineFields comes from llRowIndex, and the entity type read from DataItems depends on
 * archiveStatistic.
 */
using ZalroRix.Shared.DAL.DalUserData;

using SELLAZA.CoreLib;

using combit.Reporting;
using System.Windows.Forms;
using ZalroRix.Shared.Printing;
using System.ComponentModel;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    class LLPaymentStatisticDetails : LLReportEngine
    {
        /// <summary>
        /// Chooses both the source caption and whether rows are read as VWArchiv or VWPayment.
        /// </summary>
        private bool archiveStatistic;
        private System.DateTime dateFrom;
        private System.DateTime dateTo;
        private int statisticType;
        private string statisticTypeText;

        public LLPaymentStatisticDetails(IBindingList collection, esEntity entity, ListLabel listLabel, bool archiveStatistic, System.DateTime dateFrom, System.DateTime dateTo, int statisticType, string statisticTypeText, ImageList images)
            : base(collection, entity, listLabel)
        {
            // The list must hold at least 13 images, because the index mapping in DefineFields can
            // produce values up to 12.
            this.imageList = images;
            this.archiveStatistic = archiveStatistic;
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
            this.statisticType = statisticType;
            this.statisticTypeText = statisticTypeText;
            this.templateName = "PaymentStatisticDetails.lst";
            this.templateTitle = Strings.String328;
            this.llRowIndex = 0;
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);

            if (e.IsDesignMode)
            {
                // The designer preview always shows the first image.
                ll1.Fields.Add("TypeImage", this.imageList.Images[0]);
                ll1.Fields.Add("StatisticType", this.statisticType);
                ll1.Fields.Add("staticTotalbetrag", Strings.String188);
                ll1.Fields.Add("staticAnzahlZahlungen", Strings.String187);
            }
            else
            {
                // llRowIndex counts from 1; a value of 0 gives i = -1 and returns before any row
                // fields are added.
                int i = this.llRowIndex - 1;
                if (i < 0 || i >= this.DataItems.Count)
                    return;

                int a = 0;      //imagelist index

                // PaymentType is read through GetSafeInt, so a row of the other entity type fails
                // on the cast result rather than in GetSafeInt.
                if (this.archiveStatistic)
                {
                    a = Utilities.GetSafeInt((this.DataItems[i] as VWArchiv).PaymentType);
                }
                else
                {
                    a = Utilities.GetSafeInt((this.DataItems[i] as VWPayment).PaymentType);
                }

                //imagelist index correction
                if (a > 5)
                {
                    // Types 0 to 5 keep their own image index. Higher types are remapped: 7→9,
                    // 8→6, 9→8, 10→7, 11→10, 12→11, 13→12, 16→3, 17→4. Any other value above 5,
                    // such as 6, 14 or 15, falls back to image 5.
                    if (a == 8)
                        a = 6;
                    else if (a == 10)
                        a = 7;
                    else if (a == 9)
                        a = 8;
                    else if (a == 7)
                        a = 9;
                    else if (a == 11)
                        a = 10;
                    else if (a == 12)
                        a = 11;
                    else if (a == 13)
                        a = 12;
                    else if (a == 16)
                        a = 3;
                    else if (a == 17)
                        a = 4;
                    else
                        a = 5;
                }

                // Besides the icon, each row repeats the same statistic type and captions, so the
                // template can read them at row level.
                ll1.Fields.Add("TypeImage", this.imageList.Images[a]);
                ll1.Fields.Add("StatisticType", this.statisticType);
                ll1.Fields.Add("staticTotalbetrag", Strings.String188);
                ll1.Fields.Add("staticAnzahlZahlungen", Strings.String187);
            }
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            // Applies to both columns whatever statisticType is. A 9-character value starting with
            // "01", "03" or "0000" uses DisplayFormatTN; other 9-character values use
            // DisplayFormatPK; every other length is formatted by IBANFunc.
            if (colName == "BenAccount" || colName == "Number")
            {
                string accountStr = data.ToString();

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
            if (this.archiveStatistic)
                llc.Variables.Add("staticSource", Strings.String51);
            else
                llc.Variables.Add("staticSource", Strings.String182);

            llc.Variables.Add("staticStatisticType", Strings.String341);
            llc.Variables.Add("staticPeriod", Strings.String347);


            llc.Variables.Add("StatisticType", this.statisticTypeText);
            llc.Variables.Add("Period", string.Format("{0:d} - {1:d}", dateFrom, dateTo));

            // Captions for the detail columns, each taken from the localized Strings resource.
            llc.Variables.Add("ColumnArchived", Strings.String265);
            llc.Variables.Add("ColumnDueDate", Strings.String251);
            llc.Variables.Add("ColumnAmount", Strings.String108);
            llc.Variables.Add("ColumnCurrency", Strings.String109);
            llc.Variables.Add("ColumnNumber", Strings.String253);
            llc.Variables.Add("ColumnBenAccount", Strings.String252);
            llc.Variables.Add("ColumnBenAddr1", Strings.String80);
            llc.Variables.Add("ColumnBookingtext", Strings.String254);
            llc.Variables.Add("ColumnType", Strings.String289);
            llc.Variables.Add("ColumnFibu", Strings.String290);
            llc.Variables.Add("ColumnVisum", Strings.String258);
        }
    }
}
