/*
 * Prints pending payments through the List & Label report engine, either all rows or only the
 * selected ones, and optionally grouped. Rows are ordered by the sort column and direction held
 * statically on TransferPendingPaymentsManager, and the first read of DataItems that finds a sort
 * column caches that order in sortedPayments. For each row, DefineFields maps the payment type to
 * an icon, looks up the two visum user names, refreshes the group parameter and blanks empty
 * beneficiary address lines. FormatLLField turns account numbers into their display form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;

using SELLAZA.CoreLib;

using EntitySpaces.Core;

using combit.Reporting;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    internal class LLPendingPayments : LLReportEngine
    {
        private UserCollection users;
        /// <summary>
        /// Cache of sorted rows. Once it is filled, DataItems returns it on every later call, so
        /// sort settings changed afterwards do not reorder this instance.
        /// </summary>
        private List<esEntity> sortedPayments = new List<esEntity>();
        public LLPendingPayments(DataListView listView, bool printAll, esEntity entity, ListLabel listLabel, ImageList images, bool isGrouped = false)
            : base(listView, entity, listLabel)
        {
            imageList = images;

            templateName = "PendingPayments.lst";
            templateTitle = Strings.String182;
            llRowIndex = 0;
            // selectedEntitiesOnly is set to the inverse of printAll.
            selectedEntitiesOnly = !printAll;
            this.isGrouped = isGrouped;

            // clear
            sortedPayments.Clear();

            // The user collection is loaded only with the Visum feature; without it, users stays
            // null and is passed as null to GetUserNameFromCollection.
            if (UserContext.Instance.IsEnabled(Feature.Visum))
            {
                users = User.GetCollection();
            }
        }

        protected override List<esEntity> DataItems
        {
            get
            {
                // A filled cache wins. An empty cache is checked again on each call, so with no
                // sort column the base list is returned every time.
                if (sortedPayments != null && sortedPayments.Count > 0)
                {
                    return sortedPayments;
                }

                if (!String.IsNullOrWhiteSpace(TransferPendingPaymentsManager.SortBy))
                {
                    // The Cast needs every base item to be a VWPayment. The ordering compares
                    // GetColumn values, so the values of the sort column must be comparable with
                    // each other.
                    IEnumerable<VWPayment> vwPayments = base.DataItems.Cast<VWPayment>();

                    if (TransferPendingPaymentsManager.SortOrder == SortOrder.Ascending)
                    {
                        vwPayments = vwPayments.OrderBy(x => x.GetColumn(TransferPendingPaymentsManager.SortBy));
                    }
                    else
                    {
                        vwPayments = vwPayments.OrderByDescending(x => x.GetColumn(TransferPendingPaymentsManager.SortBy));
                    }

                    // This point is reached only while the cache is empty, so appending leaves
                    // exactly one sorted copy of the rows.
                    sortedPayments.AddRange(vwPayments);

                    return sortedPayments;
                }

                return base.DataItems;
            }
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);

            if (e.IsDesignMode)
            {
                ll1.Fields.Add("TypeImage", imageList.Images[0]);

                ll1.Fields.Add("Visum1", "Visum1");
                ll1.Fields.Add("Visum2", "Visum2");
            }
            else
            {
                // llRowIndex is treated as one-based, and a row outside DataItems adds no fields.
                int intIndex = llRowIndex - 1;
                if (intIndex < 0 || intIndex >= DataItems.Count)
                    return;

                VWPayment payment = DataItems[intIndex] as VWPayment;
                if (payment != null)
                {
                    int paymentType = Utilities.GetSafeInt(payment.PaymentType);


                    // Codes up to 5 are image indexes as they are. Above 5 they are remapped, for
                    // example 10 to 7 and 18, 19 or 20 to 13, and any unlisted code falls back to
                    // image 0.
                    if (paymentType > 5)
                    {
                        switch (paymentType)
                        {
                            case 8:
                                paymentType = 6;
                                break;
                            case 10:
                                paymentType = 7;
                                break;
                            case 18:
                            case 19:
                            case 20:
                                paymentType = 13;
                                break;
                            case 9:
                                paymentType = 8;
                                break;
                            case 7:
                                paymentType = 9;
                                break;
                            case 11:
                                paymentType = 10;
                                break;
                            case 12:
                                paymentType = 11;
                                break;
                            case 13:
                                paymentType = 12;
                                break;
                            case 16:
                                paymentType = 3;
                                break;
                            case 17:
                                paymentType = 4;
                                break;
                            default:
                                paymentType = 0;
                                break;
                        }
                    }

                    ll1.Fields.Add("TypeImage", imageList.Images[paymentType]);

                    ll1.Fields.Add("Visum1", User.GetUserNameFromCollection(payment.VisumUser1, users));
                    ll1.Fields.Add("Visum2", User.GetUserNameFromCollection(payment.VisumUser2, users));

                    // Group runs for every row, so GroupParam follows the current sort column.
                    Group();

                    // Null, empty or whitespace-only address lines are replaced by an empty
                    // string.
                    ll1.Fields["BenAddr1"] = string.IsNullOrWhiteSpace(payment.BenAddr1) ? String.Empty : payment.BenAddr1;
                    ll1.Fields["BenAddr2"] = string.IsNullOrWhiteSpace(payment.BenAddr2) ? String.Empty : payment.BenAddr2;
                    ll1.Fields["BenAddr3"] = string.IsNullOrWhiteSpace(payment.BenAddr3) ? String.Empty : payment.BenAddr3;
                    ll1.Fields["BenAddr4"] = string.IsNullOrWhiteSpace(payment.BenAddr4) ? String.Empty : payment.BenAddr4;
                }
            }
        }

        protected override void Group()
        {
            base.Group();

            if (!EnableGrouping)
            {
                return;
            }

            if (TransferPendingPaymentsManager.SortBy == "BenAddr1")
            {
                GroupParam = "@Beneficiary";
                return;
            }

            if (TransferPendingPaymentsManager.SortBy == "DueDate")
            {
                GroupParam = "@DueDateFormat";
                return;
            }

            GroupParam = TransferPendingPaymentsManager.SortBy;
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            VWPayment payment = (VWPayment)drv;

            // Account numbers follow the same rule as in the payment-list report: nine characters
            // are formatted by ESRFunc, and any other length is formatted as an IBAN.
            if (colName == "BenAccount" || colName == "Number")
            {
                string ben = data.ToString();

                if (ben.Length == 9)
                {
                    if (ben.Substring(0, 2) == "01" || ben.Substring(0, 2) == "03")
                    {
                        ben = ESRFunc.DisplayFormatTN(ben);
                    }
                    else
                    {
                        ben = ESRFunc.DisplayFormatPK(ben);
                    }
                }
                else
                {
                    ben = IBANFunc.DisplayFormat(ben);
                }

                return ben;
            }

            return data;
        }

        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            base.DefineVariables(llc, e);

            // Header texts for the type, Fibu and visum columns are added in both design and print
            // mode.
            llc.Variables.Add("ColumnType", Strings.String289);
            llc.Variables.Add("ColumnFibu", Strings.String290);
            llc.Variables.Add("ColumnVisum", Strings.String258);
        }
    }
}
