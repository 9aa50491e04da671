/*
 * Turns camt.054 statement callbacks into semicolon-separated text rows, one row per transaction
 * detail. A reader drives the handler through the callback interfaces. Movement stores the
 * booking's reference, amount and dates in fields. MovementDetails then adds one row per
 * transaction to InvoiceList, combining those stored values with the transaction's own code,
 * reference, debtor and acceptance time. Empty values become the placeholder "_", so every row
 * keeps the same column count.
 */
namespace DocHandlerInterface
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Sellaza.Welletro.DocumentHandler.Helper;

    using Sellaza.Welletro.Common.Constants;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using Sellaza.Welletro.DocumentHandler.Statements;
    using Sellaza.Welletro.DocumentHandler.DataContracts;


    public class Camt054Handler :  IStatementCallbacks, IIsrCallbacks
    {
        #region public fields

        /// <summary>
        /// Rows collected across all MovementDetails calls. Nothing here clears the list, so one
        /// handler accumulates rows for every movement it is given.
        /// </summary>
        public List<string> InvoiceList;
        /// <summary>
        /// Set from the movement's reference and printed in every later row. CheckEmptyString may
        /// overwrite it with "_" in place.
        /// </summary>
        public string Teilnehmer;

        #endregion

        #region private fields

        private string Type;
        private string Amount;
        private decimal? amount;
        private DateTime? AuftragsDatum;
        private DateTime? BuchungsDatum;
        private DateTime? ValutaDatum;
        private string Verarbeitungsstatus;
        private string Empfaeger;

        /// <summary>
        /// Each column ends with separator and a row ends with delimitor. emptyField stands in for
        /// missing text or dates.
        /// </summary>
        private string separator = ";";
        private string delimitor = "|";
        private string emptyField = "_";

        #endregion

        #region constructors

        public Camt054Handler()
        {
            InvoiceList = new List<string>();
        }

        #endregion

        #region IStatementCallbacks Members

        public void AccountReport(AccountStatement rpt, byte[] data)
        {
           
        }

        public int BcNrFromSwift(string swift)
        {
            return 0;
        }

        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            
        }

        public void Document(Document d, byte[] data)
        {
            
        }

        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            
        }

        public void EndOfFile()
        {
            
        }

        public void Movement(Movement mov, byte[] data)
        {
            Teilnehmer = mov.Reference;
            amount = mov.Amount;
            // A missing amount gives an empty string, which MovementDetails turns into "_". A
            // present value is formatted with the current culture.
            Amount = amount.ToString();
            BuchungsDatum = mov.BookingDate;
            ValutaDatum = mov.ValueDate;
        }
        /// <summary>
        /// Works through the reference, so the caller's variable or field itself changes, not just
        /// the printed text.
        /// </summary>
        public void CheckEmptyString(ref string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                str = emptyField;
            }
        }

        /// <summary>
        /// Uses the current culture's short date pattern; a missing date yields "_".
        /// </summary>
        public string GetDate(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return emptyField;
            }
            return dt.Value.ToShortDateString();
        }

        /// <summary>
        /// Builds one row per entry in det.TrxDetails, using the amount, reference and dates most
        /// recently stored by Movement. Columns are: type, end-to-end id, amount, debtor,
        /// accepted-at, Teilnehmer, AuftragsDatum, booking date and value date, then "|". For
        /// example, code text "Credit", id "E1", amount "100", no debtor and no accepted time give
        /// "Credit;E1;100;_;_;", followed by the reference, three dates and ";|".
        /// </summary>
        public void MovementDetails(MovementDetails det, byte[] data)
        {
            foreach (var trx in det.TrxDetails)
            {
                string result = "";
                string EndToEndRef = trx.References.EndToEndId;
                // Empfaeger and Verarbeitungsstatus are reset for each transaction, so a
                // transaction without one gets "_".
                Empfaeger = null;
                Verarbeitungsstatus = null;
                if (!(trx.RelatedParties.Debitor is null))
                {
                    // The debtor's name and address are joined with one space.
                    Empfaeger = trx.RelatedParties.Debitor.Name + " " + trx.RelatedParties.Debitor.Address;
                }
                if (trx.RelDates.AcceptedAt.HasValue)
                {
                    // Keeps the full date-and-time text, unlike the date columns, which show only
                    // the short date.
                    Verarbeitungsstatus = trx.RelDates.AcceptedAt.ToString();
                }

                Type = trx.TrxCode.CodeText;
                CheckEmptyString(ref Type);
                result += Type;
                result += separator;

                CheckEmptyString(ref EndToEndRef);

                result += EndToEndRef;
                result += separator;

                CheckEmptyString(ref Amount);

                result += Amount;
                result += separator;

                CheckEmptyString(ref Empfaeger);

                result += Empfaeger;
                result += separator;

                CheckEmptyString(ref Verarbeitungsstatus);

                result += Verarbeitungsstatus;
                result += separator;

                CheckEmptyString(ref Teilnehmer);
                result += Teilnehmer;
                result += separator;

                result += GetDate(AuftragsDatum);
                result += separator;

                result += GetDate(BuchungsDatum);
                result += separator;

                result += GetDate(ValutaDatum);
                result += separator;

                result += delimitor;
                InvoiceList.Add(result);
            }

        }

        #endregion

        #region IIsrCallbacks Members

        public void Record(IsrRecord r, byte[] data)
        {
            
        }

        public void Statement(AccountStatement sta, byte[] data)
        {
            
        }

        public void TotalRecord(IsrTotalRecord rTot, byte[] data)
        {
            
        }

        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }
        #endregion

        #region IFileStatistics Members
        public void EndOfFile(List<Error> errorList = null)
        {
            
        }
        #endregion


    }
}
