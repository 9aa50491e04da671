/*
 * Builds a direct-debit file as framed records in an in-memory buffer. Document stores the
 * document info, each Invoice formats one record with WriteRecord and appends it to the buffer,
 * and Total finishes the buffer with WriteEndOfFile. Batch and EndOfFile do nothing, so batch data
 * is not written.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    class Mtd10WriterWebMax : Mtd10Writer, IWriter, IDirectDebitCallbacks
    {
        private readonly StringBuilder sbRecord;
        private readonly StringBuilder sbFile;

        public Mtd10WriterWebMax(Stream output, IDirectDebitInfo cb) : base(output, cb)
        {
            sbRecord = new StringBuilder();
            sbFile = new StringBuilder();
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
            string sRecord = WriteRecord(sbRecord, t, false, false);
            // The record starts with (char)1, then its length plus 5 padded to four digits, then
            // the record text, and ends with (char)3; for example, a 120-character record gets the
            // prefix 0125.
            sbFile.Append($"{(char)1:D1}{sRecord.Length + 5:d4}{sRecord}{(char)3}");
        }

        public void Total(Total t, byte[] data)
        {
            WriteEndOfFile(sbFile);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }
    }
}
