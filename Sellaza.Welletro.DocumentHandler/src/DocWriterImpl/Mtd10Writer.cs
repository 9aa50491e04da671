using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Writes direct debits as MTD10 text: each debit is one record of three lines of 75
    /// characters (collection, creditor; debtor; reference and text), the file ends with a total
    /// record holding the number of records and their sum.
    /// </summary>
    abstract class Mtd10Writer : IWriter, IDirectDebitCallbacks
    {
        protected const int LineLength = 75;

        protected readonly Stream output;
        protected readonly IDirectDebitInfo callback;
        protected DirectDebitDocument docInfo;

        private readonly StringBuilder sbRecord = new StringBuilder();
        private readonly StringBuilder sbFile = new StringBuilder();
        private int numberOfRecords;
        private decimal totalAmount;

        protected Mtd10Writer(Stream output, IDirectDebitInfo cb)
        {
            this.output = output;
            callback = cb;
        }

        public void Document(DirectDebitDocument d, byte[] data)
        {
            docInfo = d;
        }

        public void Batch(DirectDebitBatchInformation b, byte[] data)
        {
        }

        public void Invoice(TransactionDirectDebit t, byte[] data)
        {
            sbFile.Append(WriteRecord(sbRecord, t, true, true));
        }

        public void Total(Total t, byte[] data)
        {
            WriteEndOfFile(sbFile);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }

        /// <summary>
        /// Builds the record of one debit in sb (cleared first) and counts it for the total record.
        /// </summary>
        /// <param name="lineBreaks">Separates the three lines with CR LF.</param>
        /// <param name="recordEnd">Ends the record with CR LF.</param>
        protected string WriteRecord(StringBuilder sb, TransactionDirectDebit t, bool lineBreaks, bool recordEnd)
        {
            if (t.DebitorAccount.IsNullOrWhiteSpace())
                throw new Exception("Debtor account cannot be empty.");
            if (t.CreditorAccount.IsNullOrWhiteSpace())
                throw new Exception("Creditor account cannot be empty.");

            var text = t.PaymentReason is PaymentInformationUnstructured reason ? reason.Value : null;

            sb.Clear();
            sb.Append(Line(t.RequestedCollectionDate.ToString("yyyyMMdd")
                + (t.Currency ?? string.Empty).Trim().ToUpper().PadRight(3).Cut(3)
                + t.Amount.ToStringWithPoint(2).PadLeft(15)
                + t.CreditorAccount.RemoveSpaces().ToUpper().PadRight(34).Cut(34)
                + t.Creditor?.Name));
            if (lineBreaks) sb.Append("\r\n");
            sb.Append(Line(t.DebitorAccount.RemoveSpaces().ToUpper().PadRight(34).Cut(34) + t.Debitor?.Name));
            if (lineBreaks) sb.Append("\r\n");
            sb.Append(Line((t.EndToEndId ?? string.Empty).PadRight(35).Cut(35) + text));
            if (recordEnd) sb.Append("\r\n");

            numberOfRecords++;
            totalAmount += t.Amount;
            return sb.ToString();
        }

        /// <summary>
        /// Appends the total record to the file text and writes the whole file to the output.
        /// </summary>
        protected void WriteEndOfFile(StringBuilder sb)
        {
            var created = docInfo == null || docInfo.CreatedAt == DateTime.MinValue ? DateTime.Now : docInfo.CreatedAt;
            sb.Append(Line("TOTAL" + created.ToString("yyyyMMdd") + numberOfRecords.ToString("D6") + totalAmount.ToStringWithPoint(2).PadLeft(18)));
            sb.Append("\r\n");

            var bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(sb.ToString());
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }

        private static string Line(string value)
        {
            return value.ConvertToIso20022().PadRight(LineLength).Cut(LineLength);
        }
    }
}
