/*
 * Turns a parsed payment document into a fixed-width DTA file whose records are padded to 128
 * characters. The caller drives it through IPaymentCallbacks. Document fixes the sender
 * identification. Each payment method adds a protocol entry and routes the transaction to one of
 * the BuildPaymentTa8xx builders. Total appends the TA890 total record and writes everything. All
 * builders share one StringBuilder, which WriteHeader and each segment clear before use, and a
 * list that collects finished records. A running sequence number numbers every header, the total
 * included, and nothing reaches the output stream until Total runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// One instance keeps per-file state: the sequence number, the sender id and the collected
    /// records. None of it is reset by Document, so a second document through the same instance
    /// continues the numbering and adds to the same record list.
    /// </summary>
    internal class DtaWriter : IWriter, IPaymentCallbacks
    {
        /// <summary>
        /// Scratch buffer for the record being built. WriteHeader and every segment start by
        /// setting Length to 0, so its content is only valid until the next segment begins.
        /// </summary>
        private readonly StringBuilder sb;
        /// <summary>
        /// Finished records in output order, each padded to 128 characters. Total writes them back
        /// to back.
        /// </summary>
        private readonly List<string> records;
        private readonly Stream output;
        /// <summary>
        /// Set by Document. WriteHeader reads CreatedAt from it, so Document must run before any
        /// payment or Total.
        /// </summary>
        private Document docInfo;

        /// <summary>
        /// Incremented once per header, the total record included. It starts at 0, so the first
        /// record gets 00001.
        /// </summary>
        private int sequenceNo;

        /// <summary>
        /// Source of the sender id, the initiator id and BIC-to-clearing lookups whenever the
        /// document or transaction does not carry them.
        /// </summary>
        IPaymentInfo callback;

        /// <summary>
        /// Sender identification read from the document identifier. It is kept across Document
        /// calls so a later document can be compared with the earlier sender id.
        /// </summary>
        IdentifierDtaDocument idDoc;
        /// <summary>
        /// Replaced by every WriteHeader for a transaction. WriteSegment01 reads its
        /// TransactionNumber right after, so the header must be written first.
        /// </summary>
        IdentifierDtaTransaction idTrans;

        PaymentProtocol Protocol;
        /// <summary>
        /// Protocol entry of the transaction being written. Every payment method sets it before
        /// building, and WriteHeader stores the sequence number into it.
        /// </summary>
        PaymentProtocolTransaction curProtocolTransaction;

        public DtaWriter(Stream output, PaymentProtocol protocol, IPaymentInfo cb)
        {
            this.output = output;
            this.callback = cb;

            sb = new StringBuilder();
            records = new List<string>();

            sequenceNo = 0;

            // A missing protocol is replaced by an empty one, so Document and the payment methods
            // always have somewhere to record.
            if (protocol != null)
            {
                this.Protocol = protocol;
            }
            else
            {
                this.Protocol = new PaymentProtocol();
            }
        }

        /// <summary>
        /// Document
        /// </summary>
        /// <param name="d">Document</param>
        /// <param name="data">Original xml data</param>
        public void Document(PaymentDocument d, byte[] data)
        {
            // The protocol entry for the document is created before any check, so the protocol
            // holds the document even when the sender checks below throw.
            Protocol.Document = new PaymentProtocolDocument(d);

            docInfo = d;

            // Convert identifier to idDoc
            string oldSenderId = string.Empty;
            // The sender id from a previous Document call is kept so that a later document can be
            // checked against it.
            if (idDoc != null)
            {
                oldSenderId = idDoc.SenderId;
            }

            idDoc = new IdentifierDtaDocument();
            // The sender id is read from the document identifier. The callback is asked only when
            // that id is blank.
            idDoc.Deserialize(docInfo.Identifier);

            if (idDoc.SenderId.IsNullOrWhiteSpace())
            {
                idDoc.SenderId = callback.SenderId(d);

                // The identifier is serialized back even when the callback returned a blank id. It
                // is only passed to WriteIdentifierDocument and the protocol when the id is
                // non-blank.
                docInfo.Identifier = idDoc.Serialize(docInfo.Identifier);

                if (!idDoc.SenderId.IsNullOrWhiteSpace())
                {
                    callback.WriteIdentifierDocument(docInfo.Identifier);

                    Protocol.Document.Added.Identifier = docInfo.Identifier;
                }
            }

            // On the first document the old id is blank and the check is skipped. Afterwards a
            // different id throws, for example old 12345 against new 67890.
            if (oldSenderId.IsNullOrWhiteSpace())
            {
                oldSenderId = idDoc.SenderId;
            }
            else if (oldSenderId != idDoc.SenderId)
            {
                throw new Exception("DtaWriter: Dta sender identifications may not be different!");
            }

            // A blank id after the callback stops processing here, because WriteHeader needs it
            // for every record.
            if (idDoc.SenderId.IsNullOrWhiteSpace())
            {
                throw new Exception("DtaWriter: Dta sender identifications can not be empty!");
            }
        }

        /// <summary>
        /// Batch
        /// </summary>
        /// <param name="batch">PaymentBatchInformation</param>
        /// <param name="data">Original xml data</param>
        public void Batch(PaymentBatchInformation batch, byte[] data)
        {
        }

        /// <summary>
        /// EsrPayment
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void EsrPayment(Transaction t, byte[] data)
        {
            // Each payment handler first creates and registers its protocol entry. WriteHeader
            // writes into curProtocolTransaction, so this step must come before the builder.
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // Switch DOTNET-165: TA830 to TA826
            if (t.Currency.ToString() == "EUR")
            {
                // EUR ESR payments are written as TA830, and all other currencies as TA826.
                BuildPaymentTa830(t);
            }
            else
            {
                BuildPaymentTa826(t);
            }
        }

        /// <summary>
        /// PcPayment
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void PcPayment(Transaction t, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // Switch CLXI-505: TA836 oder TA827 / TA830
            if (t.Purpose == PurposeCode.SalaryPayment || t.CategoryPurpose == CategoryPurposeCode.SalaryPayment || !WriterFactory.WritwelleTroRoute)
            {
                // Salary payments, and every payment when WriterFactory.WritwelleTroRoute is off,
                // are routed by account. A valid bank account gives TA836; otherwise CHF gives
                // TA827 and any other currency gives TA830.
                if (Account.IsValidBankAccount(t.CreditorAccount))
                {
                    BuildPaymentTa836(t);
                }
                else
                {
                    if (t.Currency == "CHF")
                    {
                        BuildPaymentTa827(t);
                    }
                    else
                    {
                        BuildPaymentTa830(t);
                    }
                }
            }
            else
            {
                if (t.Currency != "CHF")
                {
                    // On the route path, non-CHF payments go to ChPaymentFc. It registers its own
                    // protocol entry for the same transaction and picks TA836 or TA830.
                    ChPaymentFc(t, data);
                }
                else
                {
                    // The postal account is looked up in CreditorAccount when there is no creditor
                    // agent, and otherwise in the agent's Other.Id. An agent without Other.Id
                    // leaves it blank.
                    string currCreditorPcAccount = string.Empty;

                    if (t.CreditorAgent == null)
                    {
                        currCreditorPcAccount = t.CreditorAccount;
                    }
                    else if (t.CreditorAgent.Other != null && !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace())
                    {
                        currCreditorPcAccount = t.CreditorAgent.Other.Id;
                    }

                    if (!currCreditorPcAccount.IsNullOrWhiteSpace())
                    {
                        //Validate if Postalaccount IBAN Or Postalaccount oldNotation EKP
                        if (!Account.IsValidPostalAccount(currCreditorPcAccount) && !Account.IsIBANSwissPostalAccount(currCreditorPcAccount))
                        {
                            // A postal account found above must pass IsValidPostalAccount or
                            // IsIBANSwissPostalAccount. Anything else throws before any record is
                            // built.
                            throw new Exception(string.Format("Creditor account is not a valid postal account '{0}'.", currCreditorPcAccount));
                        }
                    }
                    else
                    {
                        // When there is no postal account at all, a valid bank account goes to
                        // TA836 and anything else to TA827. Both branches return, so the TA827
                        // call below is not reached a second time.
                        if (Account.IsValidBankAccount(t.CreditorAccount))
                        {
                            BuildPaymentTa836(t);

                            return;
                        }
                        else
                        {
                            BuildPaymentTa827(t);

                            return;
                        }
                    }

                    // A validated postal account is written as TA827.
                    BuildPaymentTa827(t);
                }
            }
        }

        /// <summary>
        /// ChIntPayment
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // CHW and WIR payments are switched to CHF on the transaction object itself, so later
            // readers of t see CHF.
            bool bIntPaymentChwWir = (t.Currency == "CHW" || t.Currency == "WIR");

            string ncc = String.Empty;

            if (bIntPaymentChwWir)
            {
                t.Currency = "CHF";

                if (Account.IsValidBankAccount(t.CreditorAccount))
                {
                    // The clearing number is the IBAN's bank code with leading zeros removed; a
                    // bank code of 08391 gives 8391.
                    ncc = Account.GetIBANData(t.CreditorAccount, false).BCNumber.TrimStart('0'); // Should be 8391

                    if (ncc != "8391")
                    {
                        throw new Exception(string.Format("Clearing number for WIR payments must be '8391' '({0})'.", ncc));
                    }

                    BuildPaymentTa827(t);
                }
                else
                {
                    if (t.CreditorAgent != null)
                    {
                        // Without a bank account the clearing number comes from the creditor
                        // agent. With no agent, ncc stays empty and the check below throws.
                        ncc = t.CreditorAgent.Csi.TrimStart('0');
                    }

                    if (ncc != "8391")
                    {
                        throw new Exception(string.Format("Clearing number for WIR payments must be '8391' '({0})'.", ncc));
                    }

                    BuildPaymentTa827(t);
                }
            }

            else if (t.Purpose == PurposeCode.SalaryPayment || t.CategoryPurpose == CategoryPurposeCode.SalaryPayment)
            {
                // Switch: TA836 O TA827 / TA830
                if (Account.IsValidBankAccount(t.CreditorAccount))
                {
                    // Salary payments follow the same account and currency routing as the salary
                    // branch of PcPayment.
                    BuildPaymentTa836(t);
                }
                else
                {
                    if (t.Currency == "CHF")
                    {
                        BuildPaymentTa827(t);
                    }
                    else
                    {
                        BuildPaymentTa830(t);
                    }
                }
            }
            else
            {
                // Other payments are routed by country. Home or undefined country behaves like the
                // salary branch, while foreign-country payments never use TA827.
                switch (c)
                {
                    case PaymentCountry.HomeCountry:
                    case PaymentCountry.Undefined:
                        if (Account.IsValidBankAccount(t.CreditorAccount))
                        {
                            BuildPaymentTa836(t);
                        }
                        else
                        {
                            if (t.Currency == "CHF")
                            {
                                BuildPaymentTa827(t);
                            }
                            else
                            {
                                BuildPaymentTa830(t);
                            }
                        }
                        break;

                    case PaymentCountry.ForeignCountries:
                        // BuildPaymentTa836 can be executed for TA830, TA836, TA837, TA831
                        if (Account.IsValidBankAccount(t.CreditorAccount))
                        {
                            BuildPaymentTa836(t);
                        }
                        else
                        {
                            BuildPaymentTa830(t);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// ChPaymentFc alias IntPaymentChf
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void ChPaymentFc(Transaction t, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // Switch: TA836 or TA827 / TA830
            if (Account.IsValidBankAccount(t.CreditorAccount))
            {
                // Any valid bank account gives TA836. Everything else, CHF included, gives TA830.
                BuildPaymentTa836(t);
            }
            else
            {
                BuildPaymentTa830(t);
            }
        }

        /// <summary>
        /// IntPaymentSepa
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void IntPaymentSepa(Transaction t, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // SEPA payments always become TA836, whatever the account or currency.
            BuildPaymentTa836(t);
        }

        /// <summary>
        /// MoneyOrder
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void MoneyOrder(Transaction t, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // Money orders always become TA827.
            BuildPaymentTa827(t);
        }

        /// <summary>
        /// ChequeOrder
        /// </summary>
        /// <param name="t">Transaction</param>
        /// <param name="data">Original xml data</param>
        public void ChequeOrder(Transaction t, byte[] data)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            // Cheque orders always become TA832, whose segment 03 carries no creditor account.
            BuildPaymentTa832(t);
        }

        /// <summary>
        /// Adds the transaction to the protocol and then throws. The protocol therefore still lists
        /// the rejected generic payment.
        /// </summary>
        public void Payment(Transaction t, byte[] data, bool? isSepa = null)
        {
            curProtocolTransaction = new PaymentProtocolTransaction(t);

            Protocol.Transactions.Add(curProtocolTransaction);

            throw new NotSupportedException("DtaWriter: generic payments are not supported.");
        }

        /// <summary>
        /// Total
        /// </summary>
        /// <param name="t">Total</param>
        /// <param name="data">Original xml data</param>
        public void Total(Total t, byte[] data)
        {
            // The total record is added last, so it gets the final sequence number.
            BuildPaymentTa890(t);

            // Records are written one after another with Write, so no line breaks separate them.
            // The text is encoded with Encoding.Default.
            StreamWriter sw = new NoCloseStreamWriter(output, Encoding.Default);

            foreach (string record in records)
            {
                sw.Write(record);
            }
            sw.Flush();
            // Rewinding leaves the stream at its start for the caller to read, which requires a
            // seekable stream.
            output.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Output is already complete after Total, and the error list is ignored.
        /// </summary>
        public void EndOfFile(List<DataContracts.Error> errorList = null)
        {
            // Nothing to do
        }

        /// <summary>
        /// Builds the common first 53 characters of segment 01 in sb. The fields are operation code
        /// 2, date 6, clearing 12, constant 5, creation date 6, debitor clearing 7, sender 5,
        /// sequence 5, transaction type 3 and two codes. It is called with a null transaction only
        /// for TA890, which skips the identifier and debitor lookups.
        /// </summary>
        void WriteHeader(Transaction t, int ta)
        {
            sequenceNo++;

            if (t != null)
            {
                // Sequence and transaction numbers already in the transaction identifier are kept.
                // Only blank ones fall back to the running counter, so the third header gets 3 for
                // both.
                idTrans = new IdentifierDtaTransaction();
                idTrans.Deserialize(t.Identifier);

                if (idTrans.SequenceNumber.IsNullOrWhiteSpace())
                {
                    idTrans.SequenceNumber = sequenceNo.ToString();
                    curProtocolTransaction.Added.SequenceNumber = sequenceNo;
                }
                if (idTrans.TransactionNumber.IsNullOrWhiteSpace())
                {
                    idTrans.TransactionNumber = sequenceNo.ToString();
                }
            }

            string ncc = string.Empty;
            if (t != null)
            {
                // The debitor clearing number comes from the agent's Csi, else from a CH or LI
                // debitor IBAN, else from the callback via the BIC. A blank BIC or a missing
                // callback throws.
                if (t.DebitorAgent.Csi.IsNullOrWhiteSpace())
                {
                    if (Account.IsValidBankAccount(t.DebitorAccount) &&
                        (t.DebitorAccount.StartsWith("CH") || t.DebitorAccount.StartsWith("LI")))
                    {
                        // ZXP-16536 If we have an already existing "0" on the first digit,
                        // the Substring(4, 5) brings an unexpected value, now fixed
                        ncc = t.DebitorAccount.Substring(4, 5);
                        // Characters 5 to 9 of the IBAN hold the bank code, and leading zeros are
                        // cut. For example, CH5604835012345678009 gives 04835 and then 4835.
                        ncc = ncc.TrimStart('0');
                    }
                    else
                    {
                        if (t.DebitorAgent.Bic.IsNullOrWhiteSpace())
                        {
                            throw new Exception("Debitor bank identification (BIC or clearing number) can not be empty!");
                        }

                        if (callback == null)
                        {
                            throw new Exception("Cannot get debitor bank clearing number from BIC, no callbacks!");
                        }

                        // Second parameter as false because the branch is not relevant here
                        ncc = callback.ClearingNumber(t.DebitorAgent.Bic, false);
                    }
                }
                else
                {
                    ncc = t.DebitorAgent.Csi;
                }
            }


            // Clearing sb discards leftover text from the previous segment, so every record starts
            // with the operation code.
            sb.Length = 0;
            sb.Append("01");   // Operation code

            // Value or execution date
            if (ta == 826 || ta == 827)
            {
                if (t != null)
                {
                    // The execution date is preferred. A missing or MinValue execution date falls
                    // back to ValueDate, formatted yyMMdd.
                    DateTime value = DateTime.MinValue;

                    if (t.ExecutionDate.HasValue)
                    {
                        value = t.ExecutionDate.Value;
                    }

                    if (value == DateTime.MinValue)
                    {
                        value = t.ValueDate;
                    }

                    sb.Append(value.ToString("yyMMdd"));
                }
            }
            else
            {
                // Every other transaction type, TA890 included, has six zeros in the date field.
                sb.Append('0', 6);
            }

            // Clearing number
            if (ta == 827)
            {
                // TA827 writes the creditor agent's Csi here, padded or cut to 12. A missing agent
                // or Csi, or a Csi of 9000, leaves the field blank.
                if (t == null ||
                    t.CreditorAgent == null ||
                    t.CreditorAgent.Csi == null ||
                    t.CreditorAgent.Csi == "9000")
                {
                    sb.Append(string.Empty.PadRight(12), 0, 12);
                }
                else
                {
                    sb.Append(t.CreditorAgent.Csi.PadRight(12), 0, 12);
                }
            }
            else
            {
                // Constant
                sb.Append(string.Empty.PadRight(12), 0, 12);
            }

            // Constant
            sb.Append('0', 5);

            // Date of creation
            sb.Append(docInfo.CreatedAt.ToString("yyMMdd"));

            // Debitor agent ccp/ncc
            if (!ncc.IsNullOrWhiteSpace())
            {
                // The clearing number is left-aligned in 7 characters. For TA890 it is always
                // blank, so the protocol line below is only reached for transactions.
                sb.Append(ncc.PadRight(7), 0, 7);

                curProtocolTransaction.Added.SequenceNumber = sequenceNo;
            }
            else
            {
                sb.Append(string.Empty.PadRight(7));
            }

            // Sender id. according to deliveryID (fill right with "0" to full 5 digits)
            if (idDoc == null || idDoc.SenderId.IsNullOrWhiteSpace())
            {
                throw new Exception("Dta sender identifications can not be empty!");
            }
            // The converted sender id is right-padded with zeros and cut to 5: 123 becomes 12300,
            // and ABCDEFG becomes ABCDE.
            sb.Append(idDoc.SenderId.ConvertToIso20022().PadRight(5, '0'), 0, 5);

            // Sequence number
            sb.Append(sequenceNo.ToString("D5"));

            // Transaction number
            sb.Append(ta.ToString("D3"));

            // Write Bank statement code and advice code
            switch (ta)
            {
                // TA827, TA836 and TA837 mark salary payments with 1 in the first code and use 0
                // otherwise. All other types, TA890 included, write 00.
                case 827: // Use same as 836
                case 836:
                case 837:
                    if (t != null && (t.Purpose == PurposeCode.SalaryPayment  // Manchmal ist Purpose empty und CategoryPurpose = SALA
                        || t.CategoryPurpose == CategoryPurposeCode.SalaryPayment))
                    {
                        sb.Append('1');
                    }
                    else
                    {
                        sb.Append('0');
                    }
                    sb.Append('0');
                    break;

                default:
                    sb.Append('0');
                    sb.Append('0');
                    break;
            }
        }

        /// <summary>
        /// Completes segment 01 after WriteHeader. It adds initiator 5, transaction number 11
        /// (left-padded with zeros, so 42 becomes 00000000042), debitor account, a 6-character date
        /// field, currency 3 and the amount in amountDigits. For TA827 that gives 53+5+11+24+6+3+12
        /// = 114 characters before padding.
        /// </summary>
        void WriteSegment01(Transaction t, int ta, int amountDigits)
        {
            WriteHeader(t, ta);

            string initiator = null;
            if (t.Debitor != null && t.Debitor.Id != null && t.Debitor.Id.Other != null)
            {
                var debIdOther = t.Debitor.Id.Other.FirstOrDefault();
                if (debIdOther != null)
                {
                    initiator = debIdOther.Id;   // some producers fill the delivery id into Debitor/Other/Id
                }
            }
            // When the debitor carries no usable id, the callback supplies the initiator. A blank
            // result from both throws.
            if (initiator.IsNullOrWhiteSpace())
            {
                initiator = callback.DtaId(t);
            }

            if (initiator.IsNullOrWhiteSpace())
            {
                throw new Exception("Dta initiator identifications can not be empty!");
            }
            // DtaId (fill right with "0" to full 5 digits)
            sb.Append(initiator.ConvertToIso20022().PadRight(5, '0'), 0, 5);

            // Transaction identifier
            sb.Append(idTrans.TransactionNumber.PadLeft(11, '0'), 0, 11);

            // Account-no
            if (ta == 837)
            {
                // TA837 has a 34-character debitor account field and all other types 24. Longer
                // accounts are cut.
                sb.Append(t.DebitorAccount.PadRight(34), 0, 34);
            }
            else
            {
                sb.Append(t.DebitorAccount.PadRight(24), 0, 24);
            }

            // Constant for reservation
            if (ta == 826 || ta == 827)
            {
                // TA826 and TA827 leave this 6-character field blank. The other types write the
                // value date, or blanks when it is DateTime.MinValue.
                sb.Append(' ', 6);
            }
            else
            {
                if (t.ValueDate == DateTime.MinValue)
                {
                    sb.Append(' ', 6);
                }
                else
                {
                    sb.Append(t.ValueDate.ToString("yyMMdd"));
                }
            }

            // Currency
            sb.Append(t.Currency.PadRight(3), 0, 3);

            // Amount
            sb.Append(t.Amount.ToStringWithComma(2).PadRight(amountDigits), 0, amountDigits);
        }

        /// <summary>
        /// Writes a TA826 ESR record in three segments: segment 01 with a 12-character amount, the
        /// debitor in 02, and the ESR account, creditor and reference in 03. The payment reason
        /// must be structured and hold a valid ESR reference. These checks throw only after
        /// segments 01 and 02 are already in records.
        /// </summary>
        void BuildPaymentTa826(Transaction t)
        {
            // CHW and WIR amounts are written as CHF, and for them the ESR account check below is
            // skipped.
            bool bIntPaymentChwWir = (t.Currency == "CHW" || t.Currency == "WIR");
            if (bIntPaymentChwWir)
            {
                t.Currency = "CHF";
            }

            WriteSegment01(t, 826, 12);

            // PadRight(128) fills each record up to 128 characters and does not shorten longer
            // text.
            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02"); // FIX: Goes under Debitor
            // Person/Company
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(20), 0, 20);

            // Street, Nr, ZipCode, 2 times 20 chars
            WriteAddress(sb, t.Debitor.Address, 3, 20);

            // Segment 02 is 2+20+60 = 82 characters: the debitor name and three 20-character
            // address lines.
            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("03"); // FIX: Goes under "Creditor" - Use the field creditor account rather than otherId

            // The feld "declaration of consent" according to ISO 20022 is not in standard 826. Therefore we pass "/C/" to indicate a postal account
            sb.Append("/C/");

            // Esr number
            var esr_account = Account.GetTechnicalFormatEsrAccount(t.CreditorAccount).ConvertToIso20022();

            // The creditor account is converted to ESR technical format before validation, so the
            // check and the written value use the same string.
            if (!bIntPaymentChwWir && !Account.IsValidEsrAccount(esr_account))
            {
                throw new Exception(string.Format("Creditor account is not a valid ESR number '{0}'.", esr_account));
            }

            // The ESR account is left-padded with zeros to 9, so 12345 becomes 000012345. A longer
            // value is cut after 9 characters.
            sb.Append(esr_account.PadLeft(9, '0'), 0, 9);

            // Person/Company
            if (t.Creditor == null) // Added to avoid crashing
            {
                // 80 blanks keep the layout when there is no creditor. That is the width of a
                // 20-character name plus three 20-character lines.
                sb.Append(' ', 80);
            }
            else
            {
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(20), 0, 20);
                // Street, Nr, ZipCode, 2 times 20 chars
                WriteAddress(sb, t.Creditor.Address, 3, 20);
            }

            // Payment reason
            var pi = t.PaymentReason;
            if (pi == null)
            {
                throw new Exception("Payment reason cannot be null");
            }
            PaymentInformationStructured pis = pi as PaymentInformationStructured;
            if (pis == null)
            {
                throw new Exception("Reference number should be in a structured payment information.");
            }

            // Reference number
            if (pis.CreditorRefInfo == null || !ESRNumber.IsValid(pis.CreditorRefInfo.Reference))
            { 
                throw new Exception(string.Format("ESR reference number is not valid '{0}'.",
                    pis.CreditorRefInfo == null ? null : pis.CreditorRefInfo.Reference));
            }

            // With a 5-character ESR account the reference is left-aligned with trailing blanks.
            // Otherwise it is right-aligned with leading zeros, so a 16-digit reference gets 11
            // zeros in front.
            if (esr_account.Length == 5)
            {
                sb.Append(pis.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(27), 0, 27);
                sb.Append(' ', 2);
            }
            else
            {
                sb.Append(pis.CreditorRefInfo.Reference.ConvertToIso20022().PadLeft(27, '0'), 0, 27);
                sb.Append(' ', 2);
            }

            // Segment 03 totals 2+3+9+80+27+2 = 123 characters before padding.
            records.Add(sb.ToString().PadRight(128));
        }

        /// <summary>
        /// Writes a TA827 record: segment 01, the debitor in 02, account and party in 03, an
        /// optional payment reason in 04 and, on the payment-route path, a segment 05. When the
        /// route applies, segment 03 holds the creditor agent's Other.Id and details, and segment
        /// 05 holds the creditor's.
        /// </summary>
        void BuildPaymentTa827(Transaction t)
        {
            WriteSegment01(t, 827, 12);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02");
            // Person/Company
            if (t.Debitor == null || string.IsNullOrEmpty(t.Debitor.Name))
            {
                // A missing debitor or blank debitor name throws with E1210, after segment 01 has
                // already been added.
                throw new Exception(ErrorCodes.E1210);
            }
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(24), 0, 24);

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Debitor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("03");
            sb.Append("/C/");

            // Orderpayment-Account
            if (t.CreditorAgent != null &&
                t.CreditorAgent.Other != null &&
                !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace() &&
                WriterFactory.WritwelleTroRoute)
            {
                // Write payment route
                if (Account.IsValidPostalAccount(t.CreditorAgent.Other.Id))
                {
                    // The postal-account check and the formatting are both made on
                    // CreditorAgent.Other.Id.
                    sb.Append(Account.GetTechnicalFormatPostalAccount(t.CreditorAgent.Other.Id).ConvertToIso20022().PadRight(27), 0, 27);
                }
                else
                {
                    // An Other.Id that is not a valid postal account is written as converted text,
                    // cut to 27.
                    sb.Append(t.CreditorAgent.Other.Id.ConvertToIso20022().PadRight(27), 0, 27);
                }

                // Person/Company
                sb.Append(t.CreditorAgent.Name.ConvertToIso20022().PadRight(24), 0, 24);

                // Street, Nr, ZipCode, 2 times 24 chars
                WriteAddress(sb, t.CreditorAgent.Address, 3, 24);

                records.Add(sb.ToString().PadRight(128));
            }
            else
            {
                // Orderpayment-Account
                if (Account.IsValidPostalAccount(t.CreditorAccount))
                {
                    // A valid postal account is written in its technical format. Any other
                    // creditor account is written as converted text. Both are cut to 27.
                    sb.Append(Account.GetTechnicalFormatPostalAccount(t.CreditorAccount).ConvertToIso20022().PadRight(27), 0, 27);
                }
                else
                {
                    sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(27), 0, 27);
                }

                // Person/Company
                if (t.Creditor.Name.IsNullOrWhiteSpace())
                {
                    // A blank creditor name becomes 24 blanks, so the address still starts at the
                    // same column.
                    sb.Append(' ', 24);
                }
                else
                {
                    sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(24), 0, 24);
                }

                // Street, Nr, ZipCode, 2 times 24 chars
                WriteAddress(sb, t.Creditor.Address, 3, 24);

                // Segment 03 is 2+3+27+24+72 = 128 characters and fills the record exactly.
                records.Add(sb.ToString().PadRight(128));
            }

            sb.Length = 0;
            sb.Append("04");
            // Payment reason
            if (t.PaymentReason != null)
            {
                // The visitor appends at most 112 characters of reference or unstructured text,
                // and nothing when the text is blank.
                t.PaymentReason.Accept(new PaymentReasonHandler827(), sb);
            }

            // A length of 2 means only the 04 code is present, so no reason record is written.
            if (sb.Length > 2)
            {
                records.Add(sb.ToString().PadRight(128));
            }

            // Payment route
            if (t.CreditorAgent != null &&
                t.CreditorAgent.Other != null &&
                !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace() &&
                WriterFactory.WritwelleTroRoute)
            {
                sb.Length = 0;
                sb.Append("05");

                // Orderpayment-Account
                sb.Append("/C/");
                // Segment 05 repeats the layout of segment 03 for the creditor account and the
                // creditor.
                sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(27), 0, 27);

                // Person/Company
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(24), 0, 24);

                // Street, Nr, ZipCode, 2 times 24 chars
                WriteAddress(sb, t.Creditor.Address, 3, 24);

                // Only write record is not empty
                if (!sb.ToString().Substring(5).IsNullOrWhiteSpace())
                {
                    // Substring(5) skips the 05 code and the /C/ marker. The record is dropped
                    // when account, name and address are all blank.
                    records.Add(sb.ToString().PadRight(128));
                }
            }
        }

        /// <summary>
        /// Writes a TA830 record of six segments. Segment 01 has a 15-character amount, 02 the
        /// exchange rate and debitor, 03 the creditor bank, 04 the creditor account and creditor,
        /// 05 an optional payment reason, and 06 the charges with the debitor instruction.
        /// </summary>
        void BuildPaymentTa830(Transaction t)
        {
            WriteSegment01(t, 830, 15);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02");
            // Exchange rate
            if (t.ExchangeRate == decimal.Zero)
            {
                // A zero exchange rate leaves 12 blanks. Otherwise the rate text is left-padded
                // with zeros and cut to 12.
                sb.Append(' ', 12);
            }
            else
            {
                sb.Append(t.ExchangeRate.ToStringWithComma(-1).PadLeft(12, '0'), 0, 12);
            }

            // Person/Company
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(24), 0, 24);

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Debitor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 3
            sb.Length = 0;
            sb.Append("03");
            if (t.CreditorAgent == null)
            {
                // Without a creditor agent the bank part is derived from the account. A postal
                // account gets a D entry with a fixed clearing number, bank name and town, and an
                // ESR account gets an A entry with a fixed identifier. Any other account throws
                // E1203. Both fixed layouts are 121 characters after the code, matching the agent
                // branch.
                if (Account.IsValidPostalAccount(t.CreditorAccount) || Account.IsValidEsrAccount(t.CreditorAccount))
                {
                    if (Account.IsValidPostalAccount(t.CreditorAccount))
                    {
                        sb.Append("D/C/");
                        sb.Append("9000".PadRight(21));
                        sb.Append("PostFinance".PadRight(72));
                        sb.Append("3002 Bern".PadRight(24));
                    }
                    else // esr account
                    {
                        sb.Append("A/C/".PadRight(25));
                        sb.Append("POFICHBE".PadRight(96));
                    }
                }
                else
                {
                    throw new Exception(ErrorCodes.E1203);
                }
            }
            else
            {
                // With an agent, the type is A when a BIC is present and D otherwise.
                if (!t.CreditorAgent.Bic.IsNullOrWhiteSpace())
                {
                    sb.Append('A');
                }
                else
                {
                    sb.Append('D');
                }



                // Clearing
                if (t.CreditorAgent.Csi.IsNullOrWhiteSpace() && t.CreditorAgent.CsiCode.IsNullOrWhiteSpace())
                {
                    // The clearing field prefers Csi over CsiCode, written as /C/ plus 21
                    // characters. With neither, the 24-character field stays blank.
                    sb.Append(' ', 24);
                }
                else
                {
                    sb.Append("/C/");
                    if (!t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                    {
                        sb.Append(t.CreditorAgent.Csi.ConvertToIso20022().PadRight(21), 0, 21);
                    }
                    else
                    {
                        sb.Append(t.CreditorAgent.CsiCode.ConvertToIso20022().PadRight(21), 0, 21);
                    }
                }

                // Bank address
                if (!t.CreditorAgent.Bic.IsNullOrWhiteSpace())
                {
                    // A BIC fills 24 characters followed by 72 blanks. That is the width of the
                    // name and three address lines used when there is no BIC.
                    sb.Append(t.CreditorAgent.Bic.ConvertToIso20022().PadRight(24), 0, 24);
                    sb.Append(' ', 24);
                    sb.Append(' ', 24);
                    sb.Append(' ', 24);
                }
                else
                {
                    // (fürs Erste entsprechend Mapping-Doc. Es können auch Institution Name und Postal-Adr. mitgesendet werden gem. Tabelle SS70-CP650)
                    if (t.CreditorAgent.Name.IsNullOrWhiteSpace())
                    {
                        sb.Append(' ', 24);
                    }
                    else
                    {
                        sb.Append(t.CreditorAgent.Name.ConvertToIso20022().PadRight(24), 0, 24);
                    }

                    WriteAddress(sb, t.CreditorAgent.Address, 3, 24);
                }
            }

            // Segment 03 is 2+1+24+96 = 123 characters in every branch that does not throw.
            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("04");
            // Orderpayment-Account
            sb.Append("/C/");
            // The creditor account is written as converted text, cut to 21 characters.
            sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(21), 0, 21);

            // Person/Company
            // SI1472497 cause of CreditorAccount
            if (t.Creditor.Name.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 24);
            }
            else
            {
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(24), 0, 24);
            }

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Creditor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("05");
            // Payment reason
            if (t.PaymentReason != null)
            {
                // PaymentReasonHandler830 writes up to 120 characters of reference and additional
                // info. If it writes nothing, only 05 remains and the segment is skipped.
                t.PaymentReason.Accept(new PaymentReasonHandler830(), sb);
            }

            if (sb.Length > 2)
            {
                records.Add(sb.ToString().PadRight(128));
            }

            sb.Length = 0;
            sb.Append("06");
            // Segment 06 is always written. It has a 30-character charge field (CHG/OUR, CHG/BEN
            // or blanks), then up to 90 characters of debitor instruction when present.
            switch (t.ChargeBearer)
            {
                case Expenses.Our:
                    sb.Append("CHG/OUR".PadRight(30));
                    if (t.DebitorPaymentInstruction != null)
                    {
                        sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(90), 0, 90);
                    }
                    break;

                case Expenses.Benificiare:
                    sb.Append("CHG/BEN".PadRight(30));
                    if (t.DebitorPaymentInstruction != null)
                    {
                        sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(90), 0, 90);
                    }
                    break;

                default:
                    sb.Append(" ".PadRight(30));
                    if (t.DebitorPaymentInstruction != null)
                    {
                        sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(90), 0, 90);
                    }
                    break;
            }

            records.Add(sb.ToString().PadRight(128));
        }

        /// <summary>
        /// Writes a TA832 cheque record. Segments 01 and 02 match TA830. Segment 03 has an empty
        /// account field before the creditor, 04 holds the payment reason, and 05 the charges or
        /// instruction.
        /// </summary>
        void BuildPaymentTa832(Transaction t)
        {
            WriteSegment01(t, 832, 15);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02");
            // Exchange rate
            if (t.ExchangeRate == decimal.Zero)
            {
                sb.Append(' ', 12);
            }
            else
            {
                sb.Append(t.ExchangeRate.ToStringWithComma(-1).PadLeft(12, '0'), 0, 12);
            }

            // Person/Company
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(24), 0, 24);

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Debitor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 3
            sb.Length = 0;
            sb.Append("03");
            sb.Append("/C/");
            // The account field stays blank: 21 spaces after /C/.
            sb.Append(' ', 21);

            // Person/Company
            // SI1472497 cause of CreditorAccount
            if (t.Creditor.Name.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 24);
            }
            else
            {
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(24), 0, 24);
            }

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Creditor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("04");
            // Payment reason
            if (t.PaymentReason != null)
            {
                t.PaymentReason.Accept(new PaymentReasonHandler832(), sb);
            }

            if (sb.Length > 2)
            {
                records.Add(sb.ToString().PadRight(128));
            }

            sb.Length = 0;
            sb.Append("05");

            // USage and instruction
            switch (t.ChargeBearer)
            {
                // For OUR and BEN the 120-character charge field fills the segment and the debitor
                // instruction is not written. Only other charge bearers get 30 blanks followed by
                // the instruction.
                case Expenses.Our:
                    sb.Append("CHG/OUR".PadRight(120));
                    break;

                case Expenses.Benificiare:
                    sb.Append("CHG/BEN".PadRight(120));
                    break;

                default:
                    sb.Append(" ".PadRight(30));
                    if (t.DebitorPaymentInstruction != null)
                    {
                        sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(90), 0, 90);
                    }
                    break;
            }

            if (sb.Length > 2)
            {
                records.Add(sb.ToString().PadRight(128));
            }
        }

        /// <summary>
        /// Writes a TA836 record with 35-character name and address fields. Segment 02 holds the
        /// exchange rate and debitor, 03 the creditor bank and IBAN, 04 the creditor, and 05 the
        /// usage plus a charge code.
        /// </summary>
        void BuildPaymentTa836(Transaction t)
        {
            WriteSegment01(t, 836, 15);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02");
            // Exchange rate
            if (t.ExchangeRate == decimal.Zero)
            {
                sb.Append(' ', 12);
            }
            else
            {
                sb.Append(t.ExchangeRate.ToStringWithComma(-1).PadLeft(12, '0'), 0, 12);
            }

            // Person/Company
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(35), 0, 35);

            // Street, Nr, ZipCode, 2 times 35 chars
            WriteAddress(sb, t.Debitor.Address, 2, 35);

            // Segment 02 is 2+12+35+70 = 119 characters, so only two debitor address lines fit.
            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("03");
            // A BIC gives type A with the BIC and 35 blanks, 70 characters in all after the type.
            if (t.CreditorAgent != null && !t.CreditorAgent.Bic.IsNullOrWhiteSpace())
            {
                sb.Append('A');

                // Bank address
                sb.Append(t.CreditorAgent.Bic.ConvertToIso20022().PadRight(35), 0, 35);
                sb.Append(' ', 35);
            }
            else
            {
                sb.Append('D');

                // Without a BIC, CH and LI accounts, matched case-insensitively, need no bank
                // address and get 70 blanks. Any other account needs the agent name, or it throws.
                if (t.CreditorAccount.StartsWith("CH", StringComparison.InvariantCultureIgnoreCase) ||
                    t.CreditorAccount.StartsWith("LI", StringComparison.InvariantCultureIgnoreCase))
                {
                    sb.Append(' ', 70);
                }
                else
                {
                    // Bank address (fürs Erste entsprechend Mapping-Doc. Es können auch Institution Name und Postal-Adr. mitgesendet werden gem. Tabelle SS70-CP650)
                    if(t.CreditorAgent == null || t.CreditorAgent.Name.IsNullOrWhiteSpace())
                    {
                        throw new Exception(string.Format("BIC or address for creditor agent is required!\r\nCreditor account: {0}", t.CreditorAccount));
                    }

                    sb.Append(t.CreditorAgent.Name.ConvertToIso20022().PadRight(35), 0, 35);

                    // Only one address line follows the agent name here, which keeps the bank part
                    // at 70 characters.
                    WriteAddress(sb, t.CreditorAgent.Address, 1, 35);
                }
            }

            // IBAN
            sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(34), 0, 34);

            // Segment 03 is 2+1+70+34 = 107 characters.
            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 4
            sb.Length = 0;
            sb.Append("04");
            // Person/Company
            // SI1472497 cause of CreditorAccount
            if (t.Creditor.Name.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 35);
            }
            else
            {
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(35), 0, 35);
            }

            // Street, Nr, ZipCode, 2 times 35 chars
            WriteAddress(sb, t.Creditor.Address, 2, 35);

            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 5
            sb.Length = 0;
            sb.Append("05");
            // Usage
            if (t.PaymentReason == null)
            {
                // A missing payment reason writes U followed by 105 blanks. This is the same
                // 106-character field the visitor fills.
                sb.Append('U'.ToString().PadRight(106));
            }
            else
            {
                t.PaymentReason.Accept(new PaymentReasonHandler836(), sb);
            }
            // Charge codes are OUR 0, BEN 1, and 2 for shared, service level or undefined. A
            // shared-cost payment therefore ends segment 05 with 2 at position 109.
            switch (t.ChargeBearer)
            {
                case Expenses.Our:
                    sb.Append('0');
                    break;

                case Expenses.Benificiare:
                    sb.Append('1');
                    break;

                case Expenses.Shared:
                    sb.Append('2');
                    break;

                case Expenses.ServiceLevel:
                    sb.Append('2');
                    break;

                case Expenses.Undefined:
                    sb.Append('2');
                    break;
            }

            records.Add(sb.ToString().PadRight(128));
        }

        /// <summary>
        /// Writes a TA837 record of seven segments, with a 34-character debitor account in segment
        /// 01. The creditor agent must be present, because its BIC, Csi and name are read directly.
        /// </summary>
        void BuildPaymentTa837(Transaction t)
        {
            WriteSegment01(t, 837, 15);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("02");
            // Exchange rate
            if (t.ExchangeRate == decimal.Zero)
            {
                sb.Append(' ', 12);
            }
            else
            {
                sb.Append(t.ExchangeRate.ToStringWithComma(-1).PadLeft(12, '0'), 0, 12);
            }

            // Person/Company
            sb.Append(t.Debitor.Name.ConvertToIso20022().PadRight(24), 0, 24);

            // Street, Nr, ZipCode, 2 times 24 chars ... does not exist in 837
            WriteAddress(sb, t.Debitor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("03");
            if (!t.CreditorAgent.Bic.IsNullOrWhiteSpace())
            {
                sb.Append('A');
            }
            else
            {
                sb.Append('D');
            }

            // Clearing
            if (t.CreditorAgent.Csi.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 24);
            }
            else
            {
                sb.Append("/C/");
                sb.Append(t.CreditorAgent.Csi.ConvertToIso20022().PadRight(21), 0, 21);
            }

            // Bank address
            if (!t.CreditorAgent.Bic.IsNullOrWhiteSpace())
            {
                sb.Append(t.CreditorAgent.Bic.ConvertToIso20022().PadRight(24), 0, 24);
                sb.Append(' ', 24);
                sb.Append(' ', 24);
                sb.Append(' ', 24);
            }
            else
            {
                sb.Append(t.CreditorAgent.Name.ConvertToIso20022().PadRight(24), 0, 24);
                WriteAddress(sb, t.CreditorAgent.Address, 3, 24);
            }

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("04");

            // Orderpayment-Account
            sb.Append("/C/");
            // A valid bank account leaves the 21-character account field blank here, because the
            // IBAN goes into segment 05. Other accounts are written here instead.
            if (Account.IsValidBankAccount(t.CreditorAccount))
            {
                sb.Append(' ', 21);
            }
            else
            {
                sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(21), 0, 21);
            }

            // Person/Company
            if (t.Creditor.Name.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 24);
            }
            else
            {
                sb.Append(t.Creditor.Name.ConvertToIso20022().PadRight(24), 0, 24);
            }

            // Street, Nr, ZipCode, 2 times 24 chars
            WriteAddress(sb, t.Creditor.Address, 3, 24);

            records.Add(sb.ToString().PadRight(128));

            sb.Length = 0;
            sb.Append("05");
            // IBAN
            if (Account.IsValidBankAccount(t.CreditorAccount))
            {
                sb.Append(t.CreditorAccount.ConvertToIso20022().PadRight(34), 0, 34);
            }

            // Segment 05 is added even when it holds only the 05 code, padded to 128.
            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 6
            sb.Length = 0;
            sb.Append("06");
            // Payment reason
            if (t.PaymentReason == null)
            {
                sb.Append('U'.ToString().PadRight(106));
            }
            else
            {
                t.PaymentReason.Accept(new PaymentReasonHandler836(), sb);
            }
            switch (t.ChargeBearer)
            {
                case Expenses.Our:
                    sb.Append('0');
                    break;

                case Expenses.Benificiare:
                    sb.Append('1');
                    break;

                case Expenses.Shared:
                    sb.Append('2');
                    break;

                case Expenses.ServiceLevel:
                    // Unlike TA836, service level maps to 1 here.
                    sb.Append('1');
                    break;

                case Expenses.Undefined:
                    sb.Append('2');
                    break;
            }

            records.Add(sb.ToString().PadRight(128));

            // SEGMENT 7
            sb.Length = 0;
            sb.Append("07");
            // The debitor instruction is written as S plus 105 characters when structured, U plus
            // 120 when not, or a lone U when absent.
            if (t.DebitorPaymentInstruction == null)
            {
                sb.Append('U');
            }
            else
            {
                if (t.DebitorPaymentInstruction.IsStructured)
                {
                    sb.Append('S');
                    sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(105), 0, 105);
                }
                else
                {
                    sb.Append('U');
                    sb.Append(t.DebitorPaymentInstruction.Value.ConvertToIso20022().PadRight(120), 0, 120);
                }
            }

            records.Add(sb.ToString().PadRight(128));
        }

        /// <summary>
        /// Writes the closing TA890 record: a header without a transaction (date zeros, blank
        /// clearing fields) plus the document total in 16 characters. That is 53+16 = 69 characters
        /// before padding.
        /// </summary>
        void BuildPaymentTa890(Total t)
        {
            WriteHeader(null, 890);

            sb.Append(t.TotalAmount.ToStringWithComma(3).PadRight(16), 0, 16);

            records.Add(sb.ToString().PadRight(128));
        }

        /// <summary>
        /// Returns the entry at index, or defaultResult when the lookup throws, such as for an
        /// index past the end of the list. WriteAddress relies on this to blank missing lines.
        /// </summary>
        private string GetValueFromList(List<string> list, int index, string defaultResult = "")
        {
            try
            {
                return list[index];
            }
            catch (Exception)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// Writes exactly lines × lineLength characters. The structured parts come first in the
        /// order street, post office box, then zip and city, followed by the free address lines,
        /// because each insert goes to position 0 in reverse order. For example, street Main 5, zip
        /// 8000, city Bern and one free line Floor 2 give Main 5, 8000 Bern, Floor 2. With lines
        /// set to 2, the free line is dropped.
        /// </summary>
        private void WriteAddress(StringBuilder sb, PostalAddress addr, int lines, int lineLength)
        {
            if (addr == null)
            {
                // A missing address still fills the full width with blanks, so the following
                // fields keep their columns.
                sb.Append(' ', lines * lineLength);
                return;
            }

            var newLines = new List<string>(addr.AddressLines.ConvertToIso20022());

            if (!addr.City.IsNullOrWhiteSpace())
            {
                newLines.Insert(0, string.Format("{0} {1}",
                    addr.Zip.ConvertToIso20022(), addr.City.ConvertToIso20022()));
            }

            if (!addr.PostOfficeBox.IsNullOrWhiteSpace())
            {
                newLines.Insert(0, string.Format("{0} {1}",
                    addr.PostOfficeBox.ConvertToIso20022(), addr.PostOfficeBoxNumber.ConvertToIso20022()));
            }

            if (!addr.Street.IsNullOrWhiteSpace())
            {
                newLines.Insert(0, string.Format("{0} {1}",
                    addr.Street.ConvertToIso20022(), addr.BuildingNumber.ConvertToIso20022()));
            }

            for (int i = 0; i < lines; i++)
            {
                sb.Append(GetValueFromList(newLines, i, "").PadRight(lineLength), 0, lineLength);
            }
        }

        /// <summary>
        /// Appends the reason text for TA827 segment 04, padded or cut to 112. Blank text appends
        /// nothing, which lets the caller drop the segment. The return value is always 0.
        /// </summary>
        private class PaymentReasonHandler827 : IPaymentInformationVisitor<int, StringBuilder>
        {
            public int HandleStructured(PaymentInformationStructured pi, StringBuilder sb)
            {
                if (pi.CreditorRefInfo == null)
                {
                    return 0;
                }

                if (pi.CreditorRefInfo.Reference.IsNullOrWhiteSpace())
                {
                    return 0;
                }

                sb.Append(pi.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(112), 0, 112);

                return 0;
            }

            public int HandleUnstructured(PaymentInformationUnstructured pi, StringBuilder sb)
            {
                if (pi.Value.IsNullOrWhiteSpace())
                {
                    return 0;
                }

                sb.Append(pi.Value.ConvertToIso20022().PadRight(112), 0, 112);

                return 0;
            }
        }

        /// <summary>
        /// Builds the text for TA830 segment 05 in 30-character slots, with at most four slots in
        /// all, or one 120-character reference.
        /// </summary>
        private class PaymentReasonHandler830 : IPaymentInformationVisitor<int, StringBuilder>
        {
            public int HandleStructured(PaymentInformationStructured pi, StringBuilder sb)
            {
                int n = 0;

                if (pi.CreditorRefInfo != null && !pi.CreditorRefInfo.Reference.IsNullOrWhiteSpace())
                {
                    bool bLongText = false;

                    // Write creditors ref. number
                    if (pi.AdditionalInfo != null)
                    {
                        foreach (var info in pi.AdditionalInfo)
                        {
                            if (!info.IsNullOrWhiteSpace())
                            {
                                bLongText = true;
                                break;
                            }
                        }
                    }

                    // With any non-blank additional info, the reference takes one 30-character
                    // slot. On its own it takes all 120.
                    if (bLongText)
                    {
                        sb.Append(pi.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(30), 0, 30);
                    }
                    else
                    {
                        sb.Append(pi.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(120), 0, 120);
                    }

                    n++;
                }

                if (pi.AdditionalInfo != null)
                {
                    foreach (var info in pi.AdditionalInfo)
                    {
                        if (!info.IsNullOrWhiteSpace())
                        {
                            // Append as is because text should be in ISO already
                            sb.Append(info.PadRight(30), 0, 30);
                            n++;

                            // The count includes the reference. A reference plus five info lines
                            // therefore writes the reference and three infos, 120 characters.
                            // Without a reference, up to four infos are written.
                            if (n == 4)
                            {
                                break;
                            }
                        }
                    }
                }

                return 0;
            }

            public int HandleUnstructured(PaymentInformationUnstructured pi, StringBuilder sb)
            {
                if (pi.Value.IsNullOrWhiteSpace())
                {
                    return 0;
                }

                sb.Append(pi.Value.ConvertToIso20022().PadRight(120), 0, 120);

                return 0;
            }
        }

        /// <summary>
        /// Works like the TA827 handler, but with a 120-character field.
        /// </summary>
        private class PaymentReasonHandler832 : IPaymentInformationVisitor<int, StringBuilder>
        {
            public int HandleStructured(PaymentInformationStructured pi, StringBuilder sb)
            {
                if (pi.CreditorRefInfo == null)
                {
                    return 0;
                }

                if (pi.CreditorRefInfo.Reference.IsNullOrWhiteSpace())
                {
                    return 0;
                }

                sb.Append(pi.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(120), 0, 120);

                return 0;
            }

            public int HandleUnstructured(PaymentInformationUnstructured pi, StringBuilder sb)
            {
                if (pi.Value.IsNullOrWhiteSpace())
                {
                    return 0;
                }

                sb.Append(pi.Value.ConvertToIso20022().PadRight(120), 0, 120);

                return 0;
            }
        }

        private class PaymentReasonHandler836 : IPaymentInformationVisitor<int, StringBuilder>
        {
            public int HandleStructured(PaymentInformationStructured pi, StringBuilder sb)
            {
                if (pi.CreditorRefInfo == null)
                {
                    sb.Append('I'.ToString().PadRight(106));
                    return 0;
                }

                if (pi.CreditorRefInfo.Reference.IsNullOrWhiteSpace())
                {
                    sb.Append('I'.ToString().PadRight(106));
                    return 0;
                }

                sb.Append('I');
                sb.Append(pi.CreditorRefInfo.Reference.ConvertToIso20022().PadRight(105), 0, 105);

                return 0;
            }

            public int HandleUnstructured(PaymentInformationUnstructured pi, StringBuilder sb)
            {
                if (pi.Value.IsNullOrWhiteSpace())
                {
                    sb.Append('U'.ToString().PadRight(106));
                    return 0;
                }

                sb.Append('U');
                sb.Append(pi.Value.ConvertToIso20022().PadRight(105), 0, 105);

                return 0;
            }
        }
    }
}
