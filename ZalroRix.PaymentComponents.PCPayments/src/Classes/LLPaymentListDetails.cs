/*
 * Prints the items of one payment list through the List & Label report engine by extending
 * LLReportEngine with fields and variables for that list. The constructor sets the template file,
 * the titles and the image list of payment type icons. While printing, DefineFields picks the
 * current row as DataItems[llRowIndex - 1], DefineVariables adds the list's name and description,
 * and FormatLLField formats account columns. In design mode, placeholder values stand in for real
 * data.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;

using SELLAZA.CoreLib;

using EntitySpaces.Core;

using combit.Reporting;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    internal class LLPaymentListDetails : LLReportEngine
    {

        private PaymentList paymentList;

        public LLPaymentListDetails(DataListView listView, esEntity entity, ListLabel listLabel, PaymentList paymentList, ImageList images)
            : base(listView, entity, listLabel)
        {
            imageList = images;

            this.paymentList = paymentList;
            templateName = "PaymentListDetails.lst";
            // The report title embeds the payment list's name through a format string.
            templateTitle = string.Format(Strings.String200, paymentList.Name);
            designerTitle = Strings.String294;
            // llRowIndex starts at 0. DefineFields treats it as one-based and adds no row field
            // while it is 0.
            llRowIndex = 0;
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);

            if (e.IsDesignMode)
            {
                // The designer gets the first image as a sample type icon.
                ll1.Fields.Add("TypeImage", imageList.Images[0]);
            }
            else
            {
                int intIndex = llRowIndex - 1;
                if (intIndex < 0 || intIndex >= DataItems.Count)
                    return;

                VWPaymentListItem list = DataItems[intIndex] as VWPaymentListItem;
                if (list != null)
                {
                    // The payment type code becomes an index into the image list. Codes up to 5
                    // are used as they are; codes above 5 are remapped, for example 8 to 6, 16 to
                    // 3 and 17 to 4.
                    int paymentType = Utilities.GetSafeInt(list.PaymentType);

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
                                // QR codes 18 to 20 map to image 13. Any other code above 5 is
                                // used unchanged as the image index.
                                if (IsQRPaymentType(paymentType))
                                {
                                    paymentType = 13;
                                }
                                break;
                        }
                    }

                    ll1.Fields.Add("TypeImage", imageList.Images[paymentType]);
                }
            }
        }

        /// <summary>
        /// Only codes 18, 19 and 20 count as QR payment types.
        /// </summary>
        private bool IsQRPaymentType(int paymentType)
        {
            if (paymentType == 20 ||
                    paymentType == 18 ||
                    paymentType == 19)
                    return true;

            return false;
        }

        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            base.DefineVariables(llc, e);

            if (e.IsDesignMode)
            {
                // Design mode gets a two-line placeholder description and a placeholder name.
                llc.Variables.Add("ListDescription", "ListDescription" + "\n" + "ListDescription");
                llc.Variables.Add("ListName", "ListName");
            }
            else
            {
                llc.Variables.Add("ListDescription", paymentList.Description);
                llc.Variables.Add("ListName", paymentList.Name);
            }
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            // The cast throws if the entity is not a VWPaymentListItem.
            VWPaymentListItem payment = (VWPaymentListItem)drv;

            if (colName == "BenAccount" || colName == "Number")
            {
                string ben = data.ToString();

                // Nine-character numbers are formatted by ESRFunc: a 01 or 03 prefix uses
                // DisplayFormatTN and any other prefix uses DisplayFormatPK. Numbers of every
                // other length are formatted as IBANs.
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

            // Columns other than BenAccount and Number are returned unchanged.
            return data;
        }
    }
}
