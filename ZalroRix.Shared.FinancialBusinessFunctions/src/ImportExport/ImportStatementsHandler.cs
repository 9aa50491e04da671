/*
 * Receives callbacks from a statement reader and sorts statements, account reports, credit/debit
 * notifications, movements and movement details into public lists. The same objects also go into
 * one combined items list in arrival order, and each callback appends a readable trace to
 * OutputTest. Document must come first for each page: it records the page position and whether the
 * document type starts with "camt". For such files every later callback is also forwarded to an
 * IsrWriter that writes into the isrFile memory stream. Movements are paired with the details that
 * follow them, and at end of file each movement's AdditionalInfo is rebuilt from its pair as
 * booking text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.Statements;

namespace ZalroRix.Shared.FinancialBusinessFunctions.ImportExport
{
    public class ImportStatementsHandler : IStatementCallbacks, IIsrCallbacks
    {
        public String OutputTest;

        /// <summary>
        /// Holds every kept statement, report, notification, movement and detail in the order
        /// received, with mixed types, so readers must check each element's type.
        /// </summary>
        public List<Object> items;
        public List<AccountStatement> accountStatements;
        /// <summary>
        /// Holds only the account reports that passed the duplicate check in AccountReport.
        /// </summary>
        public List<AccountStatement> reportStatements;
        public List<Movement> movements;
        public List<MovementDetails> movementDetails;
        public List<AccountStatement> creditDebitNotification;

        private StatementDocument curDoc = null;
        private string _movAddInfo;
        /// <summary>
        /// Page flags of the current document, set in Document and read by Statement to decide
        /// whether a statement is kept, merged or dropped.
        /// </summary>
        private bool firstPage = false;
        private bool lastPage = false;
        /// <summary>
        /// Account ids (IBAN, else Other.Id) already seen among account reports that repeat the
        /// previous report's electronic sequence number.
        /// </summary>
        private List<string> reportAccountList;

        /// <summary>
        /// One entry per movement in arrival order, each with the details received after it;
        /// UpdateBookingTexts walks this list.
        /// </summary>
        private List<MovementAndMovementDetails> movAndDetailList = new List<MovementAndMovementDetails>();
        /// <summary>
        /// Entry of the most recent movement, so that MovementDetails can attach to it; null until
        /// the first movement arrives.
        /// </summary>
        private MovementAndMovementDetails lastMovAndDetails;
        /// <summary>
        /// Set per document from its type; it gates every forwarding to writerIsr and the reference
        /// search in UpdateBookingTexts.
        /// </summary>
        private bool isCamtFile = false;

        /// <summary>
        /// Fed with the same callbacks in camt files; it writes into isrFile, and the two are
        /// created together in the constructor.
        /// </summary>
        private IStatementCallbacks writerIsr = null;
        /// <summary>
        /// Stays empty unless the writer produces output; UpdateBookingTexts tests its length.
        /// </summary>
        public MemoryStream isrFile = null;
        #region Constructor
        public ImportStatementsHandler()
        {
            OutputTest = "";

            accountStatements = new List<AccountStatement>();
            reportStatements = new List<AccountStatement>();
            creditDebitNotification = new List<AccountStatement>();
            movements = new List<Movement>();
            movementDetails = new List<MovementDetails>();
            items = new List<object>();
            reportAccountList = new List<string>();
            isrFile = new MemoryStream();
            writerIsr = new IsrWriter(isrFile, null);
        }
        #endregion
        #region IStatementCallbacks members
        /// <summary>
        /// Runs for each page before its statements. A PageNumber of 0 or 1 counts as the first
        /// page, and the camt test ignores case, so a type beginning "CAMT" also matches.
        /// </summary>
        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            firstPage = d.PageNumber <= 1;
            lastPage = d.IsLastPage;
            curDoc = d;
            isCamtFile = d.Type.StartsWith("camt", StringComparison.InvariantCultureIgnoreCase);
            if (isCamtFile)
            {
                writerIsr.Document(d,  header,  trailer);
            }
        }

        public void Statement(AccountStatement statement, byte[] data)
        {
            String acc = String.Empty;
            String iban = String.Empty;
            String bc = String.Empty;
            String bic = String.Empty;

            // A first page is kept only if it has a closing available, an opening booked or a previously
            // closed booked balance. A last page with a closing booked balance is kept too when it is
            // also the first page or no statement was kept before it.
            bool containsClosingAvailableBalance = statement.Balances.Where(x => x.Type.Code == BalanceTypeCode.ClosingAvailable || x.Type.Code == BalanceTypeCode.OpeningBooked || x.Type.Code == BalanceTypeCode.PreviouslyClosedBooked).Any();
            bool containsClosingBookedBalance = statement.Balances.Where(x => x.Type.Code == BalanceTypeCode.ClosingBooked).Any();

            if (String.IsNullOrEmpty(statement.Acc.IBAN) == false)
            {
                iban = statement.Acc.IBAN;
            }

            if (statement.Acc.Other != null)
            {
                acc = statement.Acc.Other.Id;
            }

            if (statement.Acc.Servicer != null)
            {
                bc = statement.Acc.Servicer.Csi;
                bic = statement.Acc.Servicer.Bic;
                if (String.IsNullOrEmpty(bc) == false)
                {
                    // Leading zeros are dropped from the clearing number, e.g. "00235" becomes
                    // "235"; the value only feeds the OutputTest trace, as do acc, iban and bic.
                    bc = bc.TrimStart('0');
                }
            }
            // Example: a last page that is not also the first page and has a closing booked
            // balance is added here only while accountStatements is empty; otherwise it falls to
            // the merge branch below.
            if ((firstPage & containsClosingAvailableBalance) || (lastPage & containsClosingBookedBalance & (firstPage || !accountStatements.Any())))
            {
                accountStatements.Add(statement);
                items.Add(statement);
            }
            else if (lastPage & containsClosingBookedBalance)
            {
                // A later last page is not kept on its own; only its closing booked balances are
                // appended to the most recently kept statement. That statement exists here,
                // because the first condition failed with firstPage false and accountStatements
                // non-empty.
                foreach (Balance balance in statement.Balances)
                {
                    switch (balance.Type.Code)
                    {
                        case BalanceTypeCode.ClosingBooked:
                            accountStatements.Last().Balances.Add(balance);
                            break;
                    }
                }
            }

            // Every statement is traced and, in camt files, forwarded to the writer, whether it
            // was kept, merged or dropped.
            OutputTest += "Statement\n";
            OutputTest += "Account:" + acc + "\n";
            OutputTest += "IBAN:" + iban + "\n";
            OutputTest += "BC:" + bc + "\n";
            OutputTest += "BIC:" + bic + "\n";
            OutputTest += "AdditionalInfo:" + statement.AddtionalInfo + "\n";
            OutputTest += "Balances:" + statement.Balances.Count.ToString() + "\n";
            foreach (Balance balance  in statement.Balances)
            {
                OutputTest += "Balance Type:" + balance.Type.ToString() + "\n";
                OutputTest += "Balance ValueDate:" + balance.ValueDate.ToShortDateString() + "\n";
                OutputTest += "Balance Amount:" + balance.Amount.ToString() + "\n";
            }
            if (isCamtFile)
            {
                writerIsr.Statement(statement, data);
            }
        }
        #endregion
        #region IIsrCallback members
        /// <summary>
        /// A report is kept unless it shares a non-empty electronic sequence number with the last
        /// kept report and either has no account id or its id was already recorded. Example: A(seq
        /// 5, IBAN X), B(seq 5, IBAN Y) and C(seq 5, IBAN Y) arrive in turn. A is kept because the
        /// list is empty, B is kept and Y is recorded, and C is dropped. A's id X was never
        /// recorded, so a later seq-5 report for X would still be kept.
        /// </summary>
        public void AccountReport(AccountStatement statement, byte[] data)
        {
            bool shouldAssignItem = true;
            if (reportStatements.Any())
            {
                // The IBAN is preferred, with Other.Id as the fallback; the id stays empty when
                // neither is set or Acc is null.
                string accWithoutIban = string.Empty;
                if (statement.Acc != null)
                {
                    if (string.IsNullOrEmpty(statement.Acc.IBAN) == false)
                    {
                        accWithoutIban = statement.Acc.IBAN;
                    }
                    else if (statement.Acc.Other != null && string.IsNullOrEmpty(statement.Acc.Other.Id) == false)
                    {
                        accWithoutIban = statement.Acc.Other.Id;
                    }
                }

                if (string.IsNullOrEmpty(statement.ElectronicSequenceNumber) == false && string.IsNullOrEmpty(reportStatements.Last().ElectronicSequenceNumber) == false &&
                (reportStatements.Last().ElectronicSequenceNumber == statement.ElectronicSequenceNumber))
                {
                    if (string.IsNullOrEmpty(accWithoutIban) == false)
                    {
                        // IndexOf returns 0 for the first entry in the list, and that case is
                        // also skipped.
                        if (reportAccountList.IndexOf(accWithoutIban) >= 0)
                        {
                            shouldAssignItem = false;
                        }
                        else
                        {
                            reportAccountList.Add(accWithoutIban);
                        }
                    }
                    else
                    {
                        shouldAssignItem = false;
                    }
                }
            }

            if (shouldAssignItem)
            {
                reportStatements.Add(statement);
                items.Add(statement);
            }

            OutputTest += "AccountReport\n";
            OutputTest += "Account:" + statement.Acc.Name + "\n";
            OutputTest += "IBAN:" + statement.Acc.IBAN + "\n";
            OutputTest += "AdditionalInfo:" + statement.AddtionalInfo + "\n";
            if (isCamtFile)
            {
                writerIsr.AccountReport(statement, data);
            }
        }

        /// <summary>
        /// Notifications are always kept, with no duplicate filtering.
        /// </summary>
        public void CreditDebitNotification(AccountStatement statement, byte[] data)
        {
            creditDebitNotification.Add(statement);
            items.Add(statement);
            OutputTest += "CreditDebitNotification\n";
            OutputTest += "Account:" + statement.Acc.Name + "\n";
            OutputTest += "IBAN:" + statement.Acc.IBAN + "\n";
            OutputTest += "AdditionalInfo:" + statement.AddtionalInfo + "\n";
            if (isCamtFile)
            {
                writerIsr.CreditDebitNotification(statement, data);
            }
        }

        /// <summary>
        /// Opens a new pairing entry that collects the following MovementDetails until the next
        /// movement arrives.
        /// </summary>
        public void Movement(Movement mov, byte[] data)
        {
            lastMovAndDetails = new MovementAndMovementDetails();
            lastMovAndDetails.Movement = mov;
            movAndDetailList.Add(lastMovAndDetails);
            movements.Add(mov);
            items.Add(mov);
            OutputTest += "Movement:" + mov.Amount.ToString() + "\n";
            OutputTest += "Movement Booking text:" + mov.AdditionalInfo + "\n";
            if (isCamtFile)
            {
                writerIsr.Movement(mov, data);
            }
        }

        public void MovementDetails(MovementDetails det, byte[] data)
        {
            // Details that arrive before any movement still go into movementDetails and items, but
            // they belong to no entry and so never reach a booking text.
            if (lastMovAndDetails != null)
            {
                lastMovAndDetails.MovementDetails.Add(det);
            }
            movementDetails.Add(det);
            items.Add(det);
            OutputTest += "Movement Details AdditionalInfo:" + det.AdditionalInfo + "\n";
            if (isCamtFile)
            {
                writerIsr.MovementDetails(det, data);
            }
        }

        /// <summary>
        /// Totals are only traced; they are neither stored nor forwarded to the writer.
        /// </summary>
        public void Total(Total tot, byte[] data)
        {
            OutputTest += "Total:" + tot.TotalAmount.ToString() + "\n";
            OutputTest += "Number of transaction:" + tot.NumberOfTransactions.ToString() + "\n";
        }

        /// <summary>
        /// Writer failures are logged as warnings rather than thrown. The finally block runs
        /// UpdateBookingTexts in every case, after the writer's EndOfFile call, so isrFile already
        /// holds whatever the writer produced, and the choice of booking-text layout depends on it.
        /// </summary>
        public void EndOfFile()
        {
            try
            {
                if (isCamtFile)
                {
                    writerIsr.EndOfFile();
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(
                    LogManager.LogLevel.Warn,
                    LogManager.LogType.Core,
                    "Error while creating the Isr file.",
                    ex);
            }
            finally { UpdateBookingTexts(); }
         }

        #endregion
        /// <summary>
        /// Returns the string parsed as an int, or 0 when it is null, not numeric or out of range,
        /// e.g. "123" gives 123 and "ABC" gives 0.
        /// </summary>
        public int BcNrFromSwift(string swift)
        {
            int bcnr = 0;
            int.TryParse(swift, out bcnr);
            return bcnr;
        }

        /// <summary>
        /// Always returns null, so no attachment is ever found.
        /// </summary>
        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }

        /// <summary>
        /// Rebuilds each movement's AdditionalInfo from its paired details. In camt files, a
        /// non-empty isrFile or any transaction detail with reference type "00" selects the ISR
        /// layout; otherwise the courtesy layout is used, and non-camt files always take it.
        /// </summary>
        private void UpdateBookingTexts()
        {
            StringBuilder sb;
            bool findReference = false;
            foreach (var mov in movAndDetailList)
            {
                sb = new StringBuilder();
                findReference = false;

                if (isCamtFile)
                {
                    // Any writer output marks every movement as ISR, and the per-detail reference
                    // search is skipped.
                    if (isrFile.Length > 0)
                    {
                        findReference = true;
                    }

                    if (!findReference)
                    {
                        foreach (var detail in mov.MovementDetails)
                        {
                            if (detail.TrxDetails != null && detail.TrxDetails.Any())
                            {
                                foreach (var trxDetail in detail.TrxDetails)
                                {
                                    if (trxDetail.References != null && !string.IsNullOrEmpty(trxDetail.References.ReferenceType) && trxDetail.References.ReferenceType == "00")
                                    {
                                        findReference = true;
                                        break;
                                    }
                                }
                            }
                            if (findReference)
                            {
                                break;
                            }
                        }
                    }
                }

                // ISR text is the details' non-empty AdditionalInfo lines followed by the
                // movement's own text, each ending in a newline.
                if (findReference) // ISR situation
                {
                    if (mov.MovementDetails.Any())
                    {
                        mov.MovementDetails.Where(x => !string.IsNullOrEmpty(x.AdditionalInfo)).ToList().ForEach(y => { sb.AppendLine(y.AdditionalInfo); });
                    }

                    if (!string.IsNullOrEmpty(mov.Movement.AdditionalInfo))
                    {
                        sb.AppendLine(mov.Movement.AdditionalInfo);
                    }
                }
                else // courtesy situation
                {
                    if (mov.MovementDetails.Any())
                    {
                        mov.MovementDetails.Where(x => !string.IsNullOrEmpty(x.AdditionalInfo)).ToList().ForEach(y => { sb.AppendLine(y.AdditionalInfo); });
                    }
    
                    // The movement's own text is added only when it does not already appear,
                    // ignoring case, within the detail lines; e.g. "Rent" is skipped if a detail
                    // reads "RENT MAY".
                    if (!string.IsNullOrEmpty(mov.Movement.AdditionalInfo) && sb.ToString().IndexOf(mov.Movement.AdditionalInfo,StringComparison.InvariantCultureIgnoreCase) == -1)
                    {
                        sb.AppendLine(mov.Movement.AdditionalInfo);
                    }

                    // Next, for each transaction detail: the unstructured payment reason text, or
                    // for a structured reason the creditor reference and each additional info
                    // line, then the purpose text and the additional info.
                    foreach (var detail in mov.MovementDetails)
                    {
                        if (detail.TrxDetails != null && detail.TrxDetails.Any())
                        {
                            foreach (var trxDetail in detail.TrxDetails)
                            {
                                if (trxDetail.PaymentReason != null)
                                {
                                    // The type match is exact, so an instance of a subclass of
                                    // either payment-information type adds no reason text.
                                    if (trxDetail.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
                                    {
                                        var unstructured = trxDetail.PaymentReason as PaymentInformationUnstructured;

                                        if (!string.IsNullOrEmpty(unstructured.Value))
                                        {
                                            sb.AppendLine(unstructured.Value);
                                        }
                                    }
                                    else if (trxDetail.PaymentReason.GetType() == typeof(PaymentInformationStructured))
                                    {
                                        var structured = trxDetail.PaymentReason as PaymentInformationStructured;

                                        if (structured.CreditorRefInfo != null && !string.IsNullOrEmpty(structured.CreditorRefInfo.Reference))
                                        {
                                            sb.AppendLine(structured.CreditorRefInfo.Reference);
                                        }

                                        if (structured.AdditionalInfo != null && structured.AdditionalInfo.Any())
                                        {
                                            structured.AdditionalInfo.ForEach(x => { sb.AppendLine(x); });
                                        }
                                    }
                                }

                                if (!String.IsNullOrEmpty(trxDetail.PurposeText))
                                {
                                    sb.AppendLine(trxDetail.PurposeText);
                                }

                                if (!string.IsNullOrEmpty(trxDetail.AdditionalInfo))
                                {
                                    sb.AppendLine(trxDetail.AdditionalInfo);
                                }
                            }
                        }
                    }
                }

                // Overwrites the text on the Movement object that movements and items also hold,
                // so those lists see the new booking text; a movement with nothing to add ends up
                // with an empty string.
                mov.Movement.AdditionalInfo = sb.ToString();
            }
        }

        #region IDocumentCallbacks members
        /// <summary>
        /// Only traces the generic document; it does not change the page flags or the camt state
        /// that the StatementDocument overload sets.
        /// </summary>
        public void Document(Document d, byte[] data)
        {
            OutputTest += "Document Identifier:" + d.Identifier + "\n";
            OutputTest += "Document CreatedAt:" + d.CreatedAt.ToString() + "\n";
            OutputTest += "Document Type:" + d.Type.ToString() + "\n";
        }
        #endregion
        #region IIsrCallbacks members
        /// <summary>
        /// ISR records are only traced, not stored.
        /// </summary>
        public void Record(IsrRecord r, byte[] data)
        {
            OutputTest += "IsrRecord Amount:" + r.Amount.ToString() + "\n";
            OutputTest += "IsrRecord BookingDate:" + r.BookingDate.ToString() + "\n";
        }

        public void TotalRecord(IsrTotalRecord rTot, byte[] data)
        {
            OutputTest += "IsrTotalRecord TransactionCount:" + rTot.TransactionCount.ToString() + "\n";
            OutputTest += "IsrTotalRecord TransactionCount:" + rTot.TransactionCount.ToString() + "\n";
        }

        /// <summary>
        /// Same steps as the parameterless EndOfFile; the error list is ignored.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        {

            try
            {
                if (isCamtFile)
                {
                    writerIsr.EndOfFile();
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(
                    LogManager.LogLevel.Warn,
                    LogManager.LogType.Core,
                    "Error while creating the Isr file.",
                    ex);
            }
            finally { UpdateBookingTexts(); }   
        }
        #endregion

        #region Inner types

        /// <summary>
        /// Pairs one movement with the details received after it; the details list starts empty, so
        /// a movement without details still works in UpdateBookingTexts.
        /// </summary>
        internal class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }

            public List<MovementDetails> MovementDetails { get; set; }

            public MovementAndMovementDetails()
            {
                MovementDetails = new List<MovementDetails>();
            }
        }
        #endregion
    }
}
