/*
 * Builds the display text of an account transaction. The non-empty booking texts come first, one
 * per line, followed by a block for each stored transaction detail. Each detail is deserialized
 * from the database in sequence order before being formatted. A separate helper turns an ISR
 * record string into UTF-8 bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    internal static class Extensions
    {
        /// <summary>
        /// Returns an empty string for a null transaction. For example, booking texts "A" and "B"
        /// with no details build "A\r\nB\r\n", and the final newline is removed to give "A\r\nB".
        /// The removal of two characters assumes that AppendLine writes a two-character newline.
        /// </summary>
        internal static string GetBookingTextsAndDetails(this AccountTransaction trans)
        {
            if (trans != null)
            {
                StringBuilder sb = new StringBuilder();

                if (!string.IsNullOrEmpty(trans.BookingText1))
                {
                    sb.AppendLine(trans.BookingText1);
                }

                if (!string.IsNullOrEmpty(trans.BookingText2))
                {
                    sb.AppendLine(trans.BookingText2);
                }

                if (!string.IsNullOrEmpty(trans.BookingText3))
                {
                    sb.AppendLine(trans.BookingText3);
                }

                if (!string.IsNullOrEmpty(trans.BookingText4))
                {
                    sb.AppendLine(trans.BookingText4);
                }

                if (!string.IsNullOrEmpty(trans.BookingText5))
                {
                    sb.AppendLine(trans.BookingText5);
                }

                if (!string.IsNullOrEmpty(trans.BookingText6))
                {
                    sb.AppendLine(trans.BookingText6);
                }

                if (!string.IsNullOrEmpty(trans.BookingText7))
                {
                    sb.AppendLine(trans.BookingText7);
                }

                if (!string.IsNullOrEmpty(trans.BookingText8))
                {
                    sb.AppendLine(trans.BookingText8);
                }

                AppendTransactionDetails(sb, trans);

                if (sb.Length > 2)
                {
                    //Remove the last Environment.NewLine
                    sb.Remove(sb.Length - 2, 2);
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Each detail block begins with an empty line. The block then lists the contact, "amount
        /// currency" only when both values are present, and the two message lines. A transaction
        /// without an id adds nothing.
        /// </summary>
        private static void AppendTransactionDetails(this StringBuilder sb, AccountTransaction trans)
        {
            if (trans != null && sb != null)
            {
                if (trans.AccountTransactionId.HasValue)
                {
                    var details = GetTransactionDetails(trans.AccountTransactionId.Value);

                    if (details != null &&
                        details.Any())
                    {
                        foreach (var detail in details)
                        {
                            sb.AppendLine();

                            if (!string.IsNullOrEmpty(detail.Contact))
                            {
                                sb.AppendLine(detail.Contact);
                            }

                            if (detail.Amount != null &&
                                !string.IsNullOrEmpty(detail.Currency))
                            {
                                sb.AppendFormat("{0} {1}", detail.Amount, detail.Currency);
                                sb.AppendLine();
                            }

                            if (!string.IsNullOrEmpty(detail.Message1))
                            {
                                sb.AppendLine(detail.Message1);
                            }

                            if (!string.IsNullOrEmpty(detail.Message2))
                            {
                                sb.AppendLine(detail.Message2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads only the rows for this transaction that have detail data, in ascending Seq order.
        /// Rows that deserialize to null are skipped, and n counts only the rows added, so the
        /// indexes run 0, 1, 2 without gaps.
        /// </summary>
        private static List<DlgStatementDetailsExt.AccountTransactionDetailExtPO> GetTransactionDetails(
            System.Guid accountTransactionId)
        {
            List<DlgStatementDetailsExt.AccountTransactionDetailExtPO> details = new List<DlgStatementDetailsExt.AccountTransactionDetailExtPO>();

            // Any exception stops the loading, and the details gathered so far are returned,
            // possibly none.
            try
            {
                using (AccountTransactionDetailCollection coll =
                    new AccountTransactionDetailCollection(KindOfDB.Transaction))
                {
                    coll.Query.Where(coll.Query.AccountTransactionId.Equal(accountTransactionId));
                    coll.Query.Where(coll.Query.TransactionDetailData.IsNotNull());
                    coll.Query.OrderBy(coll.Query.Seq.Ascending);

                    if (coll.LoadAll())
                    {
                        int n = 0;

                        foreach (var atd in coll)
                        {
                            TransactionDetails dataContract = AccountTransactionDetail.DeserializeTransactionDetails(atd.TransactionDetailData);

                            if (dataContract != null)
                            {
                                details.Add(new DlgStatementDetailsExt.AccountTransactionDetailExtPO(dataContract, n++));
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return details;
        }

        /// <summary>
        /// The bytes of an ISR record as read from the statement XML (the original record line).
        /// </summary>
        internal static byte[] StringToByteArray(this string text)
        {
            // A null string gives an empty array.
            return Encoding.UTF8.GetBytes(text ?? string.Empty);
        }
    }
}
