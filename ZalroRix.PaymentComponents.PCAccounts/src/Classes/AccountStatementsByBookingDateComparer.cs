/*
 * Sorts account statement rows in an object list view by booking date, with bank transaction id,
 * statement number, intraday id and booking flag as tie-breakers in that order. Both comparison
 * entry points unwrap each list item to the VWAccountTransaction in its RowObject and pass the
 * pair to one private routine. That routine builds the ascending result and flips it once at the
 * end for descending order. Missing values are replaced with the lowest value of their type, so
 * incomplete rows sort as the smallest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// Implements both the non-generic and the generic comparer, so the same instance can be handed
    /// to list controls that expect either interface.
    /// </summary>
    internal class AccountStatementsByBookingDateComparer : IComparer, IComparer<OLVListItem>
    {
        /// <summary>
        /// Column name this comparer is meant for; nothing in this class reads it.
        /// </summary>
        public const string BookingDate = "BookingDate";

        private SortOrder SortOrder { get; set; }

        internal AccountStatementsByBookingDateComparer(SortOrder sortOrder)
        {
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Anything that is not an OLVListItem becomes null here, and so does an item whose
        /// RowObject is not a VWAccountTransaction, so both sort like empty rows.
        /// </summary>
        public int Compare(object x, object y)
        {
            OLVListItem item1 = x as OLVListItem;
            OLVListItem item2 = y as OLVListItem;
            return ((IComparer<OLVListItem>) this).Compare(item1, item2);
        }

        int IComparer<OLVListItem>.Compare(OLVListItem x, OLVListItem y)
        {
            VWAccountTransaction accountTransaction1 = ToAccountTransaction(x);
            VWAccountTransaction accountTransaction2 = ToAccountTransaction(y);

            return Compare(accountTransaction1, accountTransaction2);
        }

        /// <summary>
        /// A null transaction counts as smaller than any real one, and two nulls are equal. For two
        /// real rows each later key is consulted only while everything before it is tied. For
        /// example, two rows with the same booking date and the same TxIdBank fall through to the
        /// statement number.
        /// </summary>
        private int Compare(VWAccountTransaction x, VWAccountTransaction y)
        {
            int rueckgabe = 0;
            if ((x == null) && (y != null))
            {
                rueckgabe = -1;
            }
            else if ((x != null) && (y == null))
            {
                rueckgabe = 1;
            }
            else if ((x != null) && (y != null))
            {
                // sort by BookingDate
                if (rueckgabe == 0)
                {
                    rueckgabe = CompareByBookingDate(x, y);
                }
                // sort by TxBankId
                if (rueckgabe == 0)
                {
                    rueckgabe = CompareByTxIdBank(x, y);
                }
                // sort by StatementNumber
                if (rueckgabe == 0)
                {
                    rueckgabe = CompareByStatementNumber(x, y);
                }
                // sort by TxIntraDay
                if (rueckgabe == 0)
                {
                    rueckgabe = CompareByTxIdIntraDay(x, y);
                }
                // sort by BookingFlag
                if (rueckgabe == 0)
                {
                    rueckgabe = CompareByBookingFlag(x, y);
                }
            }
            

            // Descending order negates the whole result, null handling included, so rows without a
            // transaction move to the end.
            if (SortOrder == SortOrder.Ascending)
            {
                return rueckgabe;
            }
            else
            {
                return rueckgabe * -1;
            }
            
        }

        private int CompareByBookingFlag(VWAccountTransaction x, VWAccountTransaction y)
        {
            // A missing flag becomes Int32.MinValue, so rows without a flag come before rows with
            // any flag value, including negative ones.
            int bookingFlag1 = x.BookingFlag.HasValue ? x.BookingFlag.Value : Int32.MinValue;
            int bookingFlag2 = y.BookingFlag.HasValue ? y.BookingFlag.Value : Int32.MinValue;

            return bookingFlag1.CompareTo(bookingFlag2);
        }

        private int CompareByBookingDate(VWAccountTransaction x, VWAccountTransaction y)
        {
            // A missing booking date becomes DateTime.MinValue, so undated rows sort before every
            // dated one.
            DateTime dateTime1 = x.BookingDate.HasValue ? x.BookingDate.Value : DateTime.MinValue;
            DateTime dateTime2 = y.BookingDate.HasValue ? y.BookingDate.Value : DateTime.MinValue;

            return dateTime1.CompareTo(dateTime2);
        }

        private int CompareByTxIdBank(VWAccountTransaction x, VWAccountTransaction y)
        {
            // Null and empty are both turned into string.Empty, and the string.CompareTo call that
            // follows is culture-sensitive, not ordinal.
            string txIdBank2 = string.IsNullOrEmpty(x.TxIdBank) ? string.Empty : x.TxIdBank;
            string txIdBank1 = string.IsNullOrEmpty(y.TxIdBank) ? string.Empty : y.TxIdBank;

            return txIdBank2.CompareTo(txIdBank1);
        }

        private int CompareByStatementNumber(VWAccountTransaction x, VWAccountTransaction y)
        {
            string stmtNumber2 = string.IsNullOrEmpty(x.StatementNumber) ? string.Empty : x.StatementNumber;
            string stmtNumber1 = string.IsNullOrEmpty(y.StatementNumber) ? string.Empty : y.StatementNumber;

            return stmtNumber2.CompareTo(stmtNumber1);
        }

        private int CompareByTxIdIntraDay(VWAccountTransaction x, VWAccountTransaction y)
        {
            // A missing intraday id becomes Int32.MinValue, in the same way as the booking flag.
            int txIdIntraDay1 = x.TxIdIntraDay.HasValue ? x.TxIdIntraDay.Value : Int32.MinValue;
            int txIdIntraDay2 = y.TxIdIntraDay.HasValue ? y.TxIdIntraDay.Value : Int32.MinValue;

            return txIdIntraDay1.CompareTo(txIdIntraDay2);
        }

        private VWAccountTransaction ToAccountTransaction(OLVListItem item)
        {
            if (item != null)
            {
                return item.RowObject as VWAccountTransaction;
            }
            
            return null;
        }
    }
}
