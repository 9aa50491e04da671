/*
 * Prints account transaction slip images through List & Label as card pages, each page holding up
 * to two slips. Each call of DefineVariables moves the shared cursor llRowIndex forward through
 * the list view's rows, either the selected rows or all rows. Rows without a stored image are
 * skipped. The first two rows that have one fill slot 1 and slot 2, and any slot left empty gets
 * blank placeholders. The helper methods all read rows through GetItemFromCollection, and
 * IsEndOfCollection compares llRowIndex with the row count to tell the engine when the last page
 * is reached. FormatLLField separately blanks closing balances on rows that do not close a booking
 * day.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZalroRix.Shared;
using ZalroRix.Shared.Printing;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.PayMaker32Interface;

using ZalroRix.Shared.DAL.DalUserData;

using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    internal class LLAccountStatementSlips : LLReportEngine
    {
        /// <summary>
        /// Start and end of the statement period, handed to the template only as the PeriodFrom and
        /// PeriodTo variables. They do not filter which rows are printed.
        /// </summary>
        private DateTime dtVon;
        private DateTime dtBis;
        private bool pcHouseHold = UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();

        public LLAccountStatementSlips(DataListView listView, bool printAll, esEntity entity, combit.Reporting.ListLabel listLabel, string account, DateTime dtVon, DateTime dtBis)
            : base(listView, entity, listLabel)
        {
            this.dtVon = dtVon;
            this.dtBis = dtBis;

            // When printAll is false, only the list view's selected rows are printed. This flag
            // switches every row lookup between SelectedItems and Items.
            this.selectedEntitiesOnly = !printAll;
            this.templateName = "AccountStatementSlips.crd";
            this.designerTitle = ZalroRix.PaymentComponents.PCAccounts.Strings.String180;

            // With no account the generic slip title is used. Otherwise the title is String181, a
            // space, and the account text.
            if (string.IsNullOrEmpty(account))
                this.templateTitle = ZalroRix.PaymentComponents.PCAccounts.Strings.String180;
            else
                this.templateTitle = string.Format("{0} {1}", ZalroRix.PaymentComponents.PCAccounts.Strings.String181, account);

            // Shared row cursor. Only DefineVariables advances it, and IsEndOfCollection reads it.
            this.llRowIndex = 0;

            // A card project rather than a list, so each call of DefineVariables defines the
            // variables for one whole page.
            this.llProject = combit.Reporting.LlProject.Card;
            this.openFileDialogFilter = ZalroRix.PaymentComponents.PCAccounts.Strings.String182;
            this.incrementalPreview = false;
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            // The closing balance is blanked when BookingFlag is set to anything but 1, or when
            // LastTxPerDay is set to false. A null in either field does not blank it. For example,
            // a row with BookingFlag 1 and LastTxPerDay true keeps its balance, while one with
            // LastTxPerDay false prints empty.
            if (colName == VWAccountTransactionMetadata.ColumnNames.ClosingBalance)
            {
                if ((((esVWAccountTransaction)drv).BookingFlag.HasValue && ((esVWAccountTransaction)drv).BookingFlag != 1) ||
                    (((esVWAccountTransaction)drv).LastTxPerDay.HasValue && !((esVWAccountTransaction)drv).LastTxPerDay.Value))
                {
                    return String.Empty;
                }

                return data;
            }

            return base.FormatLLField(drv, colName, data);
        }

        /// <summary>
        /// Defines the column titles and period variables, then the variables for the two slip
        /// slots on the current page.
        /// </summary>
        protected override void DefineVariables(combit.Reporting.ListLabel llc, combit.Reporting.DefineElementsEventArgs e)
        {
            llc.Variables.Add("Period", ZalroRix.PaymentComponents.PCAccounts.Strings.String147);
            llc.Variables.Add("PeriodFrom", this.dtVon);
            llc.Variables.Add("PeriodTo", this.dtBis);

            llc.Variables.Add("titleAccount", ZalroRix.PaymentComponents.PCAccounts.Strings.String120);
            llc.Variables.Add("titleBookingDate", ZalroRix.PaymentComponents.PCAccounts.Strings.String10);
            llc.Variables.Add("titleBookingText", ZalroRix.PaymentComponents.PCAccounts.Strings.String191);
            llc.Variables.Add("titleAmount", ZalroRix.PaymentComponents.PCAccounts.Strings.String118);

            // In design mode there are no rows to read, so both slots get sample values and
            // 100x100 bitmaps and the designer can lay out every variable.
            if (e.IsDesignMode)
            {
                llc.Variables.Add("PrintSlip1", true);
                llc.Variables.Add("Account1", ZalroRix.PaymentComponents.PCAccounts.Strings.String120);
                llc.Variables.Add("BookingDate1", DateTime.Today);
                llc.Variables.Add("BookingText11", ZalroRix.PaymentComponents.PCAccounts.Strings.String191);
                llc.Variables.Add("BookingText21", ZalroRix.PaymentComponents.PCAccounts.Strings.String191);
                llc.Variables.Add("Amount1", ZalroRix.PaymentComponents.PCAccounts.Strings.String118);
                llc.Variables.Add("Image1", new Bitmap(100, 100));

                llc.Variables.Add("PrintSlip2", true);
                llc.Variables.Add("Account2", ZalroRix.PaymentComponents.PCAccounts.Strings.String120);
                llc.Variables.Add("BookingDate2", DateTime.Today);
                llc.Variables.Add("BookingText12", ZalroRix.PaymentComponents.PCAccounts.Strings.String191);
                llc.Variables.Add("BookingText22", ZalroRix.PaymentComponents.PCAccounts.Strings.String191);
                llc.Variables.Add("Amount2", ZalroRix.PaymentComponents.PCAccounts.Strings.String118);
                llc.Variables.Add("Image2", new Bitmap(100, 100));
            }
            else
            {
                // Without a list view no slot variables are defined at all.
                if (null != this.listView)
                {
                    bool foundImage1 = false;
                    bool foundImage2 = false;

                    VWAccountTransaction item = this.GetItemFromCollection(this.llRowIndex);
                    // This is the row count, not an image count, and it is the denominator for
                    // progress. For example, with 10 rows and llRowIndex at 3, progress is 30.
                    // When the count is 0 the first item is null, so no division happens.
                    int totalImages = this.selectedEntitiesOnly ? this.listView.SelectedItems.Count : this.listView.Items.Count;

                    if (null != item)
                    {
                        // Consumes rows until one has an image for slot 1. Rows without an image
                        // still advance the cursor and the progress.
                        do
                        {
                            if (AddImage(1, item.AccountTransactionImageId, llc))
                            {
                                foundImage1 = true;
                                llc.Variables.Add("PrintSlip1", true);
                                llc.Variables.Add("Account1", ZalroRix.Shared.DAL.DalUserData.Account.GetAccountFromID((Guid)item.AccountId, true));
                                llc.Variables.Add("Amount1", item.Amount);
                                llc.Variables.Add("BookingDate1", item.BookingDate);
                                llc.Variables.Add("BookingText11", item.BookingText1);
                                llc.Variables.Add("BookingText21", item.BookingText2);

                                llRowIndex++;
                                e.ProgressPercent = 100 * llRowIndex / totalImages;

                                break;
                            }
                            else
                            {
                                llRowIndex++;
                                e.ProgressPercent = 100 * llRowIndex / totalImages;
                            }

                            item = this.GetItemFromCollection(llRowIndex);
                        }
                        while (null != item);

                        // Slot 2 continues from the row after the one used for slot 1, or after
                        // the rows skipped while looking for it.
                        item = this.GetItemFromCollection(llRowIndex);
                        if (null != item)
                        {
                            do
                            {
                                if (AddImage(2, item.AccountTransactionImageId, llc))
                                {
                                    foundImage2 = true;
                                    llc.Variables.Add("PrintSlip2", true);
                                    llc.Variables.Add("Account2", ZalroRix.Shared.DAL.DalUserData.Account.GetAccountFromID((Guid)item.AccountId, true));
                                    llc.Variables.Add("Amount2", item.Amount);
                                    llc.Variables.Add("BookingDate2", item.BookingDate);
                                    llc.Variables.Add("BookingText12", item.BookingText1);
                                    llc.Variables.Add("BookingText22", item.BookingText2);

                                    llRowIndex++;
                                    // If no later row carries an image, the cursor jumps to the
                                    // end so this page is flagged as the last one and no empty
                                    // page follows. For example, with 5 rows, slot 2 filled from
                                    // row 2 and rows 3 and 4 imageless, llRowIndex becomes 5.
                                    if (!this.MorePicturesAvailable(llRowIndex))
                                        llRowIndex = totalImages;

                                    e.ProgressPercent = 100 * llRowIndex / totalImages;

                                    break;
                                }
                                else
                                {
                                    llRowIndex++;
                                    e.ProgressPercent = 100 * llRowIndex / totalImages;
                                }

                                item = this.GetItemFromCollection(llRowIndex);
                            }
                            while (null != item);
                        }
                    }

                    // This must come after both loops, because they are what move llRowIndex.
                    e.IsLastRecord = this.IsEndOfCollection(this.llRowIndex);

                    // An unfilled slot still gets every variable, with PrintSlip false, empty
                    // texts, a zero amount and a 1x1 bitmap, so the template can hide it.
                    if (!foundImage1)
                    {
                        llc.Variables.Add("PrintSlip1", false);
                        llc.Variables.Add("Account1", string.Empty);
                        llc.Variables.Add("BookingDate1", DateTime.Today);
                        llc.Variables.Add("BookingText11", string.Empty);
                        llc.Variables.Add("BookingText21", string.Empty);
                        llc.Variables.Add("Account1", string.Empty);
                        llc.Variables.Add("Amount1", 0);
                        llc.Variables.Add("Image1", new Bitmap(1, 1));
                    }

                    if (!foundImage2)
                    {
                        llc.Variables.Add("PrintSlip2", false);
                        llc.Variables.Add("Account2", string.Empty);
                        llc.Variables.Add("BookingDate2", DateTime.Today);
                        llc.Variables.Add("BookingText12", string.Empty);
                        llc.Variables.Add("BookingText22", string.Empty);
                        llc.Variables.Add("Amount2", 0);
                        llc.Variables.Add("Image2", new Bitmap(1, 1));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the llRowIndex field and the count of selected rows or all rows, matching the
        /// source chosen by selectedEntitiesOnly.
        /// </summary>
        private bool IsEndOfCollection(int index)
        {
            if (this.selectedEntitiesOnly)
            {
                if (this.llRowIndex >= this.listView.SelectedItems.Count)
                    return true;
            }
            else
            {
                if (this.llRowIndex >= this.listView.Items.Count)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scans forward from index. It returns true at the first row with a non-null, non-empty
        /// image id, and false once GetItemFromCollection returns null past the last row, which
        /// ends the loop.
        /// </summary>
        private bool MorePicturesAvailable(int index)
        {
            do
            {
                VWAccountTransaction item = this.GetItemFromCollection(index);

                if (null == item)
                    return false;
                else if (null != item.AccountTransactionImageId && Guid.Empty != (Guid)item.AccountTransactionImageId)
                    return true;

                index++;
            }
            while (true);
        }

        /// <summary>
        /// Returns the row object cast to VWAccountTransaction, or null when index is at or past
        /// the count. Every loop in this class uses that null as its stop condition.
        /// </summary>
        private VWAccountTransaction GetItemFromCollection(int index)
        {
            if (this.selectedEntitiesOnly)
            {
                if (index < this.listView.SelectedItems.Count)
                    return (VWAccountTransaction)((OLVListItem)this.listView.SelectedItems[index]).RowObject;
            }
            else
            {
                if (index < this.listView.Items.Count)
                    return (VWAccountTransaction)((OLVListItem)this.listView.Items[index]).RowObject;
            }

            return null;
        }

        /// <summary>
        /// Fills the variable Image1 or Image2, depending on index. It returns true only when the
        /// id is non-null and non-empty and an image record is found.
        /// </summary>
        private bool AddImage(int index, Guid? accountImageId, combit.Reporting.ListLabel llc)
        {
            string colName = string.Format("Image{0}", index);

            if (null != accountImageId && Guid.Empty != (Guid)accountImageId)
            {
                AccountTransactionImage item = AccountTransactionImage.GetItem(accountImageId);
                if (null != item)
                {
                    // The stored bytes are decoded through a stream, and then copied into a new
                    // Bitmap. Image.FromStream needs its stream kept open, so the copy stays
                    // usable after both using blocks dispose the stream and the source image.
                    using (MemoryStream ms = new MemoryStream(item.SlipImage))
                    {
                        using (Image src = Image.FromStream(ms))
                        {
                            Image img = new Bitmap(src);
                            llc.Variables.Add(colName, img);
                        }
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
