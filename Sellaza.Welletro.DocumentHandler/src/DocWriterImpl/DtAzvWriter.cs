/*
 * Turns payment callbacks into a fixed-width text file and writes it to the output stream. The
 * file has one 256-character "Q" header, one 768-character "T" record per payment and one
 * 256-character "Z" footer. Document must be called first, because it stores the document info
 * that the header reads. Each Payment call adds an entry to the payment protocol and formats one T
 * record; the first payment also produces the header from its own debtor and dates. Total appends
 * the footer with the summed amounts and the payment count, writes all buffered records to the
 * stream in order and rewinds the stream. Every record is built in one shared StringBuilder, which
 * is cleared before each record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;
using Transaction = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{

    /// <summary>
    /// The fields are never reset, so one instance collects the records of exactly one file. A
    /// second Total call would append a second footer and write the whole list again.
    /// </summary>
    internal class DtAzvWriter : IWriter, IPaymentCallbacks
    {

        /// <summary>
        /// The numeric values are written as the two-digit payment type code. GetPaymentType maps
        /// the input strings "00".."33" onto them. IsCheckOrder relies on 20–23 and 30–33 being
        /// contiguous ranges, so new members must not be numbered inside those ranges unless they
        /// are cheque orders.
        /// </summary>
        private enum PaymentTypes
        {
            Standardübermittlung = 0, // Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            SWIFTEilig = 10, // Dieser Auftrag wird bevorzugt behandelt. An den SBVZ wird keine Mitteilung weitergeleitet.
            EUEÜberweisung = 11, // Kunde verantwortet die EUE-Konformität, Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            GrenzüberschreitendeÜberweisung = 15, // Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungVersandformFreigestellt = 20, // Scheckziehung. Versandform bleibt den abwickelnden Stellen überlassen. Der Scheck wird an den Auftraggeber retourniert. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungVersandformPerEinschreiben = 21, // Scheckziehung. Versandform ist per Einschreiben. Der Scheck wird an den Auftraggeber retourniert. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungVersandformPerEilboten = 22, // Scheckziehung. Versandform ist per Eilboten. Der Scheck wird an den Auftraggeber retourniert. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungVersandformPerEinschreibenEilboten = 23, // Scheckziehung. Versandform ist per Einschreiben, Eilboten. Der Scheck wird an den Auftraggeber retourniert. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungAuftraggeberVersandformFreigestellt = 30, // Scheckziehung an den Auftraggeber. Versandform bleibt den abwickelnden Stellen überlassen. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungAuftraggeberVersandformEinschreiben = 31, // Scheckziehung an den Auftraggeber. Versandform ist per Einschreiben. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungAuftraggeberVersandformEilboten = 32, // Scheckziehung an den Auftraggeber. Versandform ist per Eilboten. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
            ScheckziehungAuftraggeberVersandformEinschreibenEilboten = 33, // Scheckziehung an den Auftraggeber. Versandform ist per Einschreiben, Eilboten. Diese Information wird nicht an den Schweizer Bankenclearing-Rechner (SBVZ) weitergeleitet.
        }

        /// <summary>
        /// Scratch buffer shared by WriteHeader, WriteTransaction and WriteFooter. Each of them
        /// sets Length to 0 before building a record, so these calls must not be nested.
        /// WriteAddress appends into whichever builder it is passed.
        /// </summary>
        private readonly StringBuilder sb;
        /// <summary>
        /// Finished records in file order: the header first, then the transactions, then the
        /// footer. Nothing is written to the stream until Total.
        /// </summary>
        private readonly List<string> records;
        private readonly Stream output;
        private Document docInfo;
        /// <summary>
        /// Counts T records. It is incremented before a transaction is validated, so a transaction
        /// that throws is still counted.
        /// </summary>
        private int trxCount;
        /// <summary>
        /// Accumulates t.Amount.GetIntegral() for each payment, not the scaled amount written into
        /// the T record. The footer prints this sum.
        /// </summary>
        private decimal trxTotal;

        private readonly IPaymentInfo callback;
        private readonly PaymentProtocol Protocol;
        /// <summary>
        /// Protocol entry for the payment currently being written.
        /// </summary>
        private PaymentProtocolTransaction curProtocolTransaction;

        public DtAzvWriter(Stream output, PaymentProtocol protocol, IPaymentInfo cb)
        {
            this.output = output;
            this.callback = cb;
            this.sb = new StringBuilder();
            this.records = new List<string>();
            this.trxCount = 0;
            this.trxTotal = 0;
            // A missing protocol is replaced by an empty PaymentProtocol, so Protocol is never
            // null in the other methods.
            if (protocol != null)
            {
                this.Protocol = protocol;
            }
            else
            {
                this.Protocol = new PaymentProtocol();
            }
        }

        #region IWriter Member

        /// <summary>
        /// Must run before the first Payment. WriteHeader reads and may update docInfo.CreatedAt.
        /// </summary>
        public void Document(PaymentDocument d, byte[] data)
        {
            Protocol.Document = new PaymentProtocolDocument(d);
            this.docInfo = d;
        }

        public void Batch(PaymentBatchInformation batch, byte[] data)
        {

        }

        /// <summary>
        /// Records the transaction in the protocol before formatting it. If WriteTransaction
        /// throws, the protocol still holds the entry.
        /// </summary>
        public void Payment(DataContracts.Iso20022.Transaction t, byte[] data, bool? isSepa = null)
        {
            // Protokoll
            curProtocolTransaction = new PaymentProtocolTransaction(t);
            Protocol.Transactions.Add(curProtocolTransaction);

            WriteTransaction(t);
        }

        public void ChequeOrder(Transaction t, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void EsrPayment(Transaction t, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void IntPaymentSepa(Transaction t, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void MoneyOrder(Transaction t, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void PcPayment(Transaction t, byte[] data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The footer is appended before anything is written, so the output always ends with the Z
        /// record. Records are written with Write, not WriteLine, so there are no line separators:
        /// records follow one another directly and are told apart only by their fixed lengths.
        /// </summary>
        public void Total(Total t, byte[] data)
        {
            WriteFooter(t);

            // Uses Encoding.Default, so the bytes written for non-ASCII characters depend on the
            // runtime's default encoding.
            var sw = new NoCloseStreamWriter(output, Encoding.Default);
            foreach (var record in records)
            {
                sw.Write(record);
            }
            // The writer is flushed but not disposed here, so the output stream stays open for the
            // caller.
            sw.Flush();
            // Rewinds the stream so the caller can read the file from the start. This requires a
            // seekable output stream; Stream.Seek throws NotSupportedException otherwise.
            output.Seek(0, SeekOrigin.Begin);
        }

        public void EndOfFile(List<Error> errorList = null)
        {

        }


        #endregion


        /// <summary>
        /// Builds the Q record from the first transaction's debtor and dates. Later transactions
        /// never change the header.
        /// </summary>
        private void WriteHeader(Transaction t)
        {

            // Clears the shared builder. Any text left over from the previous record would
            // otherwise be prefixed to this one.
            sb.Length = 0;
            // "256".PadLeft(4, '0') gives "0256", the fixed record length.
            sb.Append("256".PadLeft(4, '0')); // [0-3]Länge des Datensatzes
            sb.Append("Q"); // [4]Kennzeichen für Datensatz Satzart
            // If Account.IsValidBankAccount accepts the debtor account, the bank code and account
            // number are cut from fixed IBAN positions. Otherwise the debtor agent's Csi is used
            // as the bank code and the raw account string as the account number.
            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                // Pad-then-Append(s, 0, n) always yields exactly n characters: short values are
                // padded and long values keep their first n characters. For example, "DE89 3704
                // 0044 0532 0130 00" gives "37040044".
                sb.Append(GetBlzFromIban(t.DebitorAccount, "Debtor").PadLeft(8, '0'), 0, 8);  // [5-12]Bankleitzahl Auftraggeber
            }
            else
            {
                // Without a usable IBAN the bank code has no other source, so a missing agent or
                // an empty Csi stops the whole file.
                if (t.DebitorAgent == null || t.DebitorAgent.Csi.IsNullOrWhiteSpace())
                {
                    throw new Exception("BLZ cannot be empty!");
                }
                sb.Append(t.DebitorAgent.Csi.PadLeft(8, '0'), 0, 8);  // [5-12]Bankleitzahl Auftraggeber
            }
            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                sb.Append(GetAccountNumberFromIban(t.DebitorAccount, "Debtor").PadLeft(10, '0'), 0, 10); // [13-22]Kontonummer Auftraggeber
            }
            else
            {
                // A raw account such as "12345" becomes "0000012345". A 13-digit value keeps only
                // its first 10 digits.
                sb.Append(t.DebitorAccount.PadLeft(10, '0'), 0, 10);
            }
            if (t.Debitor == null || t.Debitor.Name.IsNullOrWhiteSpace())
            {
                throw new Exception("Debtor cannot be empty!");
            }
            // The name fills a 70-character field, and WriteAddress adds two 35-character lines
            // directly after it.
            sb.Append(t.Debitor.Name.ConvertToDin6603().PadRight(70), 0, 70); // [23-92]1. Zeile Auftraggeber
            WriteAddress(sb, t.Debitor.Address, 35);
            // A missing creation date is replaced by the current time. The new value is written
            // back into docInfo, so later reads of the shared document see it too.
            if (docInfo.CreatedAt == DateTime.MinValue)
            {
                docInfo.CreatedAt = DateTime.Now;
            }
            sb.Append(docInfo.CreatedAt.ToString("yyMMdd")); // [163-168]Erstellungsdatum der Datei
            sb.Append("00"); // [169-170]Kennung one-off-Mandat
            // The execution date is used when it is set and not MinValue. Otherwise ValueDate is
            // used. The same rule is repeated in WriteTransaction for each T record.
            DateTime execDate = DateTime.MinValue;
            if (t.ExecutionDate != null)
            {
                execDate = t.ExecutionDate.Value;
            }
            if (execDate == DateTime.MinValue)
            {
                execDate = t.ValueDate;
            }
            sb.Append(execDate.ToString("yyMMdd")); // [171-176]Datum für die Ausführung aller in der Datei enthaltenen Aufträge
            sb.Append("N"); // [177]Nachrichtencodierung
            // Ten '0' characters follow. PadRight(256) then fills the rest of the record with
            // spaces; it would not shorten a longer string.
            sb.Append('0', 10);

            records.Add(sb.ToString().PadRight(256));
        }

        /// <summary>
        /// Builds one T record, validating the fields and throwing on the first rule that fails. In
        /// most fields, cheque orders (IsCheckOrder) get blanks or fixed codes instead of
        /// creditor-bank and instruction data. EUE transfers (code 11) get extra checks: EUR
        /// currency, a valid BIC and a valid creditor IBAN.
        /// </summary>
        private void WriteTransaction(Transaction t)
        {
            // An empty record list means this is the first payment, so the header goes in before
            // any T record.
            if (!records.Any())
            {
                WriteHeader(t);
            }

            sb.Length = 0;
            trxCount++;
            // Resolved before anything else, so an unknown PaymentMethod throws before the record
            // is half-built.
            PaymentTypes paymentType = GetPaymentType(t);
            sb.Append("768".PadLeft(4, '0')); // [1-4]Datenbestandslänge NEU 3!
            sb.Append("T"); // [4]Satzart Kennzeichen
            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                sb.Append(GetBlzFromIban(t.DebitorAccount, "Debtor").PadLeft(8, '0'), 0, 8);  // [5-12]Bankleitzahl Auftraggeber
            }
            else
            {
                if (t.DebitorAgent == null || t.DebitorAgent.Csi.IsNullOrWhiteSpace())
                {
                    throw new Exception("BLZ cannot be empty!");
                }
                sb.Append(t.DebitorAgent.Csi.PadLeft(8, '0'), 0, 8);  // [5-12]Bankleitzahl Auftraggeber
            }
            if (t.DebitorAccountCurrency.IsNullOrWhiteSpace())
            {
                throw new Exception("Debtor account currency cannot be emtpty");
            }
            // Upper-cases the caller's transaction in place, so "eur" is stored back as "EUR"
            // before the EUR check.
            t.DebitorAccountCurrency = t.DebitorAccountCurrency.ToUpper();
            if (paymentType == PaymentTypes.EUEÜberweisung && t.DebitorAccountCurrency != "EUR")
            {
                throw new Exception(string.Format("For EUE transactions are only 'EUR' allowed! [{0}]", t.DebitorAccountCurrency));
            }
            sb.Append(t.DebitorAccountCurrency.PadRight(3), 0, 3); // [13-15]Währung Auftraggeberkonto
            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                sb.Append(GetAccountNumberFromIban(t.DebitorAccount, "Debtor").PadLeft(10, '0'), 0, 10); // [16-25]Kontonummer Auftraggeber
            }
            else
            {
                sb.Append(t.DebitorAccount.PadLeft(10, '0'), 0, 10);
            }
            DateTime execDate = DateTime.MinValue;
            if (t.ExecutionDate != null)
            {
                execDate = t.ExecutionDate.Value;
            }
            if (execDate == DateTime.MinValue)
            {
                execDate = t.ValueDate;
            }
            sb.Append(execDate.ToString("yyMMdd")); // [26-31]Ausführungsdatum des Auftrages
            // With a charges account, its bank code and number come from IBAN positions and its
            // currency is required. Without one, the 21 characters are filled with 8 zeros, 3
            // spaces and 10 zeros.
            if (!t.ChargesAccount.IsNullOrWhiteSpace())
            {
                sb.Append(GetBlzFromIban(t.ChargesAccount, "Charges").PadLeft(8, '0'), 0, 8);  // [32-39]Bankleitzahl Kostenkonto
                if (t.ChargesAccountCurrency.IsNullOrWhiteSpace())
                {
                    throw new Exception("Currency for charges account cannot be empty!");
                }
                if (paymentType == PaymentTypes.EUEÜberweisung && t.ChargesAccountCurrency != "EUR")
                {
                    throw new Exception(string.Format("For EUE transactions are only 'EUR' allowed! [{0}]", t.ChargesAccountCurrency));
                }
                sb.Append(t.ChargesAccountCurrency.PadRight(3), 0, 3); // [40-42]Währung Kostenkonto
                sb.Append(GetAccountNumberFromIban(t.ChargesAccount, "Charges").PadLeft(10, '0'), 0, 10); // [43-52]Kostenkonto
            }
            else
            {
                sb.Append('0', 8);
                sb.Append(' ', 3);
                sb.Append('0', 10);
            }

            // 11-character creditor-bank route. Cheque orders leave it blank. EUE transfers
            // require a valid BIC. Other payments use a valid BIC, otherwise the agent's Csi,
            // otherwise blanks.
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append(' ', 11);
            }
            else if (paymentType == PaymentTypes.EUEÜberweisung)
            {
                if (t.CreditorAgent == null || t.CreditorAgent.Bic.IsNullOrWhiteSpace())
                {
                    throw new Exception("For EUE transactions the bic cannot be empty!");
                }
                if (!FinancialInstitution.IsBICValid(t.CreditorAgent.Bic))
                {
                    throw new Exception(string.Format("Creditor agent bic is not valid! [{0}]", t.CreditorAgent.Bic));
                }
                sb.Append(t.CreditorAgent.Bic.ConvertToDin6603().PadRight(11), 0, 11); // [53-63]Auslandszahlungsverkehrsweg
            }
            else if (t.CreditorAgent != null)
            {
                if (FinancialInstitution.IsBICValid(t.CreditorAgent.Bic))
                {
                    sb.Append(t.CreditorAgent.Bic.ConvertToDin6603().PadRight(11), 0, 11); // [53-63]Auslandszahlungsverkehrsweg
                }
                else if (!t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                {
                    // For agents in country "DE", "///" plus 8 characters of Csi fill the 11
                    // characters. Other countries use 11 characters of Csi.
                    if (t.CreditorAgent.Address?.Country == "DE")
                    {
                        sb.Append("///");
                        sb.Append(t.CreditorAgent.Csi.ConvertToDin6603().PadRight(8), 0, 8);
                    }
                    else
                    {
                        sb.Append(t.CreditorAgent.Csi.ConvertToDin6603().PadRight(11), 0, 11);
                    }
                }
                else
                {
                    sb.Append(' ', 11);
                }
            }
            else
            {
                sb.Append(' ', 11);
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append(' ', 3);
            }
            else
            {
                // The creditor-bank country comes from the agent's address. It is blank for cheque
                // orders and whenever agent, address or country is missing.
                if (t.CreditorAgent != null && t.CreditorAgent.Address != null && !t.CreditorAgent.Address.Country.IsNullOrWhiteSpace())
                {
                    sb.Append(t.CreditorAgent.Address.Country.ConvertToDin6603().PadRight(3), 0, 3); // [64-66]Land für Auslandszahlungsverkehrsweg
                }
                else
                {
                    sb.Append(' ', 3);
                }
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append(' ', 140);
            }
            else
            {
                // 140 characters of creditor bank name and address. An agent with a valid BIC and
                // no name gets blanks. An agent without a valid BIC gets "UNBEKANNT" as the name
                // if it has none. With no agent at all, the whole 140 characters are "UNBEKANNT"
                // padded with spaces.
                if (t.CreditorAgent != null)
                {
                    if (FinancialInstitution.IsBICValid(t.CreditorAgent.Bic))
                    {
                        if (t.CreditorAgent.Name.IsNullOrWhiteSpace())
                        {
                            sb.Append(' ', 140);
                        }
                        else
                        {
                            sb.Append(t.CreditorAgent.Name.ConvertToDin6603().PadRight(70), 0, 70); // [67-136]Beguenstigtenbank: 1. Bezeichnung
                            WriteAddress(sb, t.CreditorAgent.Address, 35);
                        }
                    }
                    else
                    {
                        string name = t.CreditorAgent.Name.IsNullOrWhiteSpace() ? "UNBEKANNT" : t.CreditorAgent.Name;
                        sb.Append(name.ConvertToDin6603().PadRight(70), 0, 70);
                        WriteAddress(sb, t.CreditorAgent.Address, 35);
                    }
                }
                else
                {
                    sb.Append("UNBEKANNT".PadRight(140), 0, 140); // [67-136]Beguenstigtenbank: 1. Bezeichnung
                }
            }
            // A creditor name and country are required for every payment type, cheque orders
            // included.
            if (t.Creditor == null || t.Creditor.Name.IsNullOrWhiteSpace())
            {
                throw new Exception("Creditor cannot be emtpy!");
            }
            if (t.Creditor.Address == null || t.Creditor.Address.Country.IsNullOrWhiteSpace())
            {
                throw new Exception("Creditor country cannot be empty!");
            }
            sb.Append(t.Creditor.Address.Country.ConvertToDin6603().PadRight(3), 0, 3); // [137-139]Beguenstigtenbank: Land
            sb.Append(t.Creditor.Name.ConvertToDin6603().PadRight(70), 0, 70); // [140-209]1. Zeile Beguenstigter
            WriteAddress(sb, t.Creditor.Address, 35);
            // Cheque orders with instructions write the two delivery fields as two 35-character
            // lines. If either field equals the creditor's name, or the payment is not a cheque
            // order, the 70 characters stay blank.
            if (IsCheckOrder(paymentType) && t.ChequeInstructions != null) // Scheckziehung
            {
                if (t.ChequeInstructions.DeliveryMethodCode == t.Creditor.Name || t.ChequeInstructions.DeliveryMethodProp == t.Creditor.Name)
                {
                    sb.Append(' ', 70);
                }
                else
                {
                    var cheqLine = (t.ChequeInstructions.DeliveryMethodCode == null ? string.Empty : t.ChequeInstructions.DeliveryMethodCode.ConvertToDin6603());
                    sb.Append(cheqLine.PadRight(35), 0, 35); // zu versendender Scheck: 1. Zeile
                    cheqLine = (t.ChequeInstructions.DeliveryMethodProp == null ? string.Empty : t.ChequeInstructions.DeliveryMethodProp.ConvertToDin6603());
                    sb.Append(cheqLine.PadRight(35), 0, 35); // zu versendender Scheck: 2. Zeile
                }
            }
            else
            {
                sb.Append(' ', 70);
            }
            // 35-character creditor account field: "/" plus 34 characters. Spaces are removed only
            // in the EUE branch, where a valid creditor account is required.
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append(' ', 35);
            }
            else if (paymentType == PaymentTypes.EUEÜberweisung)
            {
                if (t.CreditorAccount.IsNullOrWhiteSpace())
                {
                    throw new Exception("For EUE transactions the creditor iban is required!");
                }
                if (!Account.IsValidBankAccount(t.CreditorAccount))
                {
                    throw new Exception(string.Format("Creditor iban is invalid (EUE transaction)! [{0}]", t.CreditorAccount));
                }
                sb.Append("/");
                sb.Append(t.CreditorAccount.RemoveSpaces().ConvertToDin6603().PadRight(34), 0, 34); // [210-226]Konto Nummer Begünstigter
            }
            else
            {
                if (t.CreditorAccount.IsNullOrWhiteSpace())
                {
                    sb.Append(' ', 35);
                }
                else
                {
                    sb.Append("/");
                    sb.Append(t.CreditorAccount.ConvertToDin6603().PadRight(34), 0, 34); // [210-226]Konto Nummer Begünstigter
                }
            }
            if (t.Currency.IsNullOrWhiteSpace())
            {
                throw new Exception("Currency cannot be empty!");
            }
            // The payment currency is also upper-cased in place on the caller's transaction.
            t.Currency = t.Currency.ToUpper();
            if (paymentType == PaymentTypes.EUEÜberweisung && t.Currency != "EUR")
            {
                throw new Exception(string.Format("For EUE transactions are only 'EUR' allowed! [{0}]", t.Currency));
            }
            sb.Append(t.Currency.PadRight(3), 0, 3); // [227-229]Währung
            var total = t.Amount.GetIntegral();
            trxTotal += total;
            // Amounts are written in thousandths without a decimal point. For example, 123.45
            // becomes 123450 and then "00000000000123450" in 17 digits. F0 rounds, so 1.2345
            // becomes 1235.
            decimal dtaAmount = t.Amount * 1000;
            sb.Append(dtaAmount.ToString("F0").PadLeft(17, '0'), 0, 17); // [230-246]Betrag
            // Uses exact type equality, so only a PaymentInformationUnstructured instance itself
            // (not a subclass) supplies the 140-character order text. Any other reason type leaves
            // blanks.
            if (t.PaymentReason != null && t.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
            {
                var pir = t.PaymentReason as PaymentInformationUnstructured;
                if (!pir.Value.IsNullOrWhiteSpace())
                {
                    sb.Append(pir.Value.ConvertToDin6603().PadRight(140), 0, 140); // [247-386]Auftragstext
                }
                else
                {
                    sb.Append(' ', 140);
                }
            }
            else
            {
                sb.Append(' ', 140);
            }
            // Defaults written when no usable instruction exists: four "00" keys and an empty
            // 25-character text.
            string debitorCode1 = ("00"); // [387-388]1. Auftraggeber- Ueberweisungsrichtungsschlüssel.
            string debitorCode2 = ("00"); // [389-390]2.  Auftraggeber- Ueberweisungsrichtungsschlüssel,
            string debitorCode3 = ("00"); // [391-392]3.  Auftraggeber- Ueberweisungsrichtungsschlüssel
            string debitorCode4 = ("00"); // [393-394]4.  Auftraggeber- Ueberweisungsrichtungsschlüssel
            string debitorCodeText = string.Empty; // [395-419]Auftraggebereinstruktion

            // A structured instruction is parsed as "keys#text". Without exactly one '#' it is
            // ignored. For example, "02, 91#Hinweis" gives the keys "02" and "91" and the text
            // "Hinweis".
            if (t.DebitorPaymentInstruction != null && t.DebitorPaymentInstruction.IsStructured && !t.DebitorPaymentInstruction.Value.IsNullOrWhiteSpace())
            {
                string[] split = t.DebitorPaymentInstruction.Value.Split(new[] { '#' });
                if (split.Length == 2)
                {
                    string keys = split[0];
                    keys = keys.RemoveSpaces();
                    // Spaces are stripped before splitting, so "02, 91" yields ["02","91"]. An
                    // empty key part gives no list, but the text is still used.
                    List<string> keyList = keys.IsNullOrWhiteSpace() ? null : keys.Split(',').ToList();
                    debitorCodeText = split[1].ConvertToDin6603().Trim();
                    if (keyList != null)
                    {
                        bool hasKey91 = false;
                        if (!IsCheckOrder(paymentType))
                        {
                            // Validation runs before "91" is removed, so 91 is checked along with
                            // the other keys. Cheque orders skip validation, because their keys
                            // are replaced by fixed codes further down anyway.
                            CheckDirectionKey(keyList.ToArray()); // Korrektheit erst nach Kanal 5 überprüfbar, da nur 5 Kennzeichen erlaubt sind.
                        }
                        // "91" is always moved to the fourth key. For ["02","91"] the result is
                        // debitorCode1 "02", codes 2 and 3 "00", and debitorCode4 "91".
                        if (keyList.Contains("91"))
                        {
                            keyList.Remove("91");
                            hasKey91 = true;
                        }
                        // Remaining keys fill the slots in order. Keys after the fourth are
                        // dropped.
                        int idc = 0;
                        foreach (string key in keyList)
                        {
                            if (idc == 0)
                            {
                                debitorCode1 = key;
                            }
                            else if (idc == 1)
                            {
                                debitorCode2 = key;
                            }
                            else if (idc == 2)
                            {
                                debitorCode3 = key;
                            }
                            else if (idc == 3)
                            {
                                debitorCode4 = key;
                            }
                            else
                            {
                                break;
                            }
                            idc = idc + 1;
                        }
                        if (hasKey91)
                        {
                            debitorCode4 = ("91");
                        }
                    }
                }
            }
            // Cheque orders always write "00","00","00","91" and no instruction text, whatever the
            // instruction held.
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append("00");
            }
            else
            {
                // For EUE transfers each of the first three keys must be 00, 10, 11 or 12. The
                // fourth key is not checked here.
                if (paymentType == PaymentTypes.EUEÜberweisung && !CheckArrayContainValues(new string[] { "00", "10", "11", "12" }, new string[] { debitorCode1 }))
                {
                    throw new Exception(string.Format("Wrong direction key for EUE transaction! [{0}]", debitorCode1));
                }
                sb.Append(debitorCode1);
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append("00");
            }
            else
            {
                if (paymentType == PaymentTypes.EUEÜberweisung && !CheckArrayContainValues(new string[] { "00", "10", "11", "12" }, new string[] { debitorCode2 }))
                {
                    throw new Exception(string.Format("Wrong direction key for EUE transaction! [{0}]", debitorCode2));
                }
                sb.Append(debitorCode2);
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append("00");
            }
            else
            {
                if (paymentType == PaymentTypes.EUEÜberweisung && !CheckArrayContainValues(new string[] { "00", "10", "11", "12" }, new string[] { debitorCode3 }))
                {
                    throw new Exception(string.Format("Wrong direction key for EUE transaction! [{0}]", debitorCode3));
                }
                sb.Append(debitorCode3);
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append("91");
            }
            else
            {
                sb.Append(debitorCode4);
            }
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append(' ', 25);
            }
            else
            {
                sb.Append(debitorCodeText.PadRight(25), 0, 25);
            }
            // Charge bearer code: Our gives "01", Benificiare gives "02", anything else gives
            // "00". Cheque orders always get "00".
            if (IsCheckOrder(paymentType)) // Scheckziehung
            {
                sb.Append("00");
            }
            else
            {
                switch (t.ChargeBearer)
                {
                    case Expenses.Our:
                        sb.Append("01");
                        break;
                    case Expenses.Benificiare:
                        sb.Append("02");
                        break;
                    default:
                        sb.Append("00");
                        break;
                }
            }
            // The enum value becomes the code, padded to two digits, so Standardübermittlung (0)
            // is written as "00".
            sb.Append(((int)paymentType).ToString().PadLeft(2, '0')); // [430-431]Zahlungsartencode

            // The EndToEndId fills the 27-character reference. Without one, the field is blank.
            if (t.EndToEndId.IsNullOrWhiteSpace())
            {
                sb.Append(' ', 27);
            }
            else
            {
                sb.Append(t.EndToEndId.ConvertToDin6603().PadRight(27), 0, 27); // [432-458]Referenznummer
            }
            sb.Append(' ', 35); // [459-493]Reserve Felder
            sb.Append("0"); // [494-494]Auftrag aus Testwährung
            sb.Append(' ', 51); // [495-545] Reserve Felder
            sb.Append("00"); // [546-547]Funktion 2: Zahlungsart
            // PadRight(768) fills the remaining reserve with spaces.
            records.Add(sb.ToString().PadRight(768));
        }

        /// <summary>
        /// Z record: the trxTotal sum and the T-record count, each as 15 zero-padded digits. Both
        /// are taken as they stand after the last Payment.
        /// </summary>
        private void WriteFooter(Total t)
        {

            sb.Length = 0;
            sb.Append("256".PadLeft(4, '0')); // [0-3]Länge des Datensatzes
            sb.Append("Z"); // [4]Kennzeichen für Datensatz Satzart
            // F0 prints trxTotal without decimals. More than 15 digits would be cut to the first
            // 15 by Append(s, 0, 15).
            sb.Append(trxTotal.ToString("F0").PadLeft(15, '0'), 0, 15);  // [5-19]Summe der Beträge
            sb.Append(trxCount.ToString().PadLeft(15, '0'), 0, 15);  // [20-34]Anzahl der Datensätze T

            records.Add(sb.ToString().PadRight(256));
        }

        /// <summary>
        /// Extracts the bank code from positions 4–11 of the space-free IBAN. For example,
        /// "DE89370400440532013000" gives "37040044". The field name only labels the error
        /// messages.
        /// </summary>
        private string GetBlzFromIban(string value, string field)
        {
            if (value.IsNullOrWhiteSpace())
            {
                throw new Exception(string.Format("{0} account cannot be empty!", field));
            }
            if (!Account.IsValidBankAccount(value))
            {
                throw new Exception(string.Format("{0} account is not a valid IBAN! [{1}]", field, value));
            }
            try
            {
                // Spaces are removed first so that IBANs written in four-character groups map to
                // the same positions.
                value = value.Replace(" ", "");
                return value.Substring(4, 8);
            }
            catch (Exception)
            {
                // Any failure of Substring, such as an IBAN shorter than 12 characters, is
                // reported as one message containing the space-free value.
                throw new Exception(string.Format("Get BLZ from IBAN failed! [{0}]", value));
            }
        }

        /// <summary>
        /// Extracts 10 characters from position 12 of the space-free IBAN. For example,
        /// "DE89370400440532013000" gives "0532013000". It needs at least 22 characters.
        /// </summary>
        private string GetAccountNumberFromIban(string value, string field)
        {
            if (value.IsNullOrWhiteSpace())
            {
                throw new Exception(string.Format("{0} account cannot be empty!", field));
            }
            if (!Account.IsValidBankAccount(value))
            {
                throw new Exception(string.Format("{0} account is not a valid IBAN! [{1}]", field, value));
            }
            try
            {
                value = value.Replace(" ", "");
                return value.Substring(12, 10);
            }
            catch (Exception)
            {
                throw new Exception(string.Format("Get account number from IBAN failed! [{0}]", value));
            }
        }

        /// <summary>
        /// Only the exact two-character strings listed are accepted. For example, "0", " 00" or "1"
        /// throw "Not allowed payment type".
        /// </summary>
        private PaymentTypes GetPaymentType(Transaction t)
        {
            if (t.PaymentMethod.IsNullOrWhiteSpace())
            {
                throw new Exception("Paymenttype cannot be empty!");
            }
            switch (t.PaymentMethod)
            {
                case "00":
                    return PaymentTypes.Standardübermittlung;
                case "10":
                    return PaymentTypes.SWIFTEilig;
                case "11":
                    return PaymentTypes.EUEÜberweisung;
                case "15":
                    return PaymentTypes.GrenzüberschreitendeÜberweisung;
                case "20":
                    return PaymentTypes.ScheckziehungVersandformFreigestellt;
                case "21":
                    return PaymentTypes.ScheckziehungVersandformPerEinschreiben;
                case "22":
                    return PaymentTypes.ScheckziehungVersandformPerEilboten;
                case "23":
                    return PaymentTypes.ScheckziehungVersandformPerEinschreibenEilboten;
                case "30":
                    return PaymentTypes.ScheckziehungAuftraggeberVersandformFreigestellt;
                case "31":
                    return PaymentTypes.ScheckziehungAuftraggeberVersandformEinschreiben;
                case "32":
                    return PaymentTypes.ScheckziehungAuftraggeberVersandformEilboten;
                case "33":
                    return PaymentTypes.ScheckziehungAuftraggeberVersandformEinschreibenEilboten;
                default:
                    throw new Exception(string.Format("Not allowed payment type [{0}]!", t.PaymentMethod));
            }
        }

        /// <summary>
        /// True for codes 20–23 and 30–33, the two contiguous cheque ranges of PaymentTypes.
        /// </summary>
        private bool IsCheckOrder(PaymentTypes pmntType)
        {
            if ((pmntType >= PaymentTypes.ScheckziehungVersandformFreigestellt && pmntType <= PaymentTypes.ScheckziehungVersandformPerEinschreibenEilboten) ||
                (pmntType >= PaymentTypes.ScheckziehungAuftraggeberVersandformFreigestellt && pmntType <= PaymentTypes.ScheckziehungAuftraggeberVersandformEinschreibenEilboten))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks that every key is allowed and that no mutually exclusive pair appears. The pairs
        /// are: 02 with 04/11/12, 04 with 02/11/12, 06 with 07, 09 with 10, and 11 or 12 with
        /// 02/04. Null or empty input passes.
        /// </summary>
        private void CheckDirectionKey(string[] values)
        {
            if (values == null) { return; }
            if (values.Length == 0) { return; }

            // Builds the quoted list of at most the first four keys, used only in the error
            // messages.
            var sb = new StringBuilder();
            sb.AppendFormat("'{0}'", values[0]);
            if (values.Length > 1)
            {
                sb.AppendFormat(", '{0}'", values[1]);
            }
            if (values.Length > 2)
            {
                sb.AppendFormat(", '{0}'", values[2]);
            }
            if (values.Length > 3)
            {
                sb.AppendFormat(", '{0}'", values[3]);
            }
            var keyString = sb.ToString();

            // Checks each key against the whole array. For example, ["02","11"] fails at "02"
            // because "11" is present. Duplicates such as ["09","09"] pass, since a key never
            // excludes itself.
            foreach (string key in values)
            {
                // A continue inside the switch moves on to the next key of the foreach. A case
                // that does not continue throws its own message.
                switch (key)
                {
                    case "00": continue; // Zahlung
                    case "91": continue; // Avisierung ohne Zahlung

                    case "02":
                        if (!CheckArrayContainValues(values, new string[] { "04", "11", "12" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Zus. Gutschriftinstruktion
                    case "04":
                        if (!CheckArrayContainValues(values, new string[] { "02", "11", "12" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Beguenstigter oekonomischer Eigentuemer

                    case "06":
                        if (!CheckArrayContainValues(values, new string[] { "07" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Instruktionen fuer die Bank
                    case "07":
                        if (!CheckArrayContainValues(values, new string[] { "06" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Ist-Datum Valutierung

                    case "09":
                        if (!CheckArrayContainValues(values, new string[] { "10" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Ausfuehrung frueh
                    case "10":
                        if (!CheckArrayContainValues(values, new string[] { "09" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Ausfuehrung spaet

                    case "11":
                        if (!CheckArrayContainValues(values, new string[] { "02", "04" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Fuer Meldewesen
                    case "12":
                        if (!CheckArrayContainValues(values, new string[] { "02", "04" }))
                        {
                            continue;
                        }
                        throw new Exception(string.Format("Wrong direction keys! [{0}]", keyString)); // Fuer Zollwesen
                }
                // Reached only for keys with no case, such as "05", which are rejected outright.
                throw new Exception(string.Format("Not allowed direction key! [{0}]", key));
            }
        }

        /// <summary>
        /// Returns true if any filter value appears in source. An empty filter always gives false.
        /// </summary>
        private bool CheckArrayContainValues(string[] source, string[] filter)
        {
            foreach (var item in filter)
            {
                if (Array.IndexOf(source, item) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each lineLength will be extended to 2 columns in the datasatz
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="addr">Address</param>
        /// <param name="lineLength">Length in bytes for each line</param>
        private void WriteAddress(StringBuilder sb, PostalAddress addr, int lineLength)
        {
            // A missing address still appends 2 × lineLength spaces, so the fields after it keep
            // their positions.
            if (addr == null)
            {
                sb.Append(' ', 2 * lineLength);
                return;
            }
            string postalCode = string.Empty;
            string city = string.Empty;
            // Despite its name, postalCode holds "Zip City". It is set only when City is present;
            // a Zip without a City is ignored.
            if (!addr.City.IsNullOrWhiteSpace())
            {
                postalCode = string.Format("{0} {1}", addr.Zip.ConvertToDin6603(), addr.City.ConvertToDin6603()).Trim();
            }
            // Despite its name, city holds "Street BuildingNumber". It is set only when Street is
            // present.
            if (!addr.Street.IsNullOrWhiteSpace())
            {
                city = string.Format("{0} {1}", addr.Street.ConvertToDin6603(), addr.BuildingNumber.ConvertToDin6603()).Trim();
            }
            // A post office box is appended with " / " when a street already exists. For example,
            // "Hauptstr 5 / Postfach 12".
            if (!addr.PostOfficeBox.IsNullOrWhiteSpace())
            {
                if (!city.IsNullOrWhiteSpace())
                {
                    city += " / ";
                }
                city += string.Format("{0} {1}", addr.PostOfficeBox.ConvertToDin6603(), addr.PostOfficeBoxNumber.ConvertToDin6603()).Trim();
            }
            // Free address lines are used only when neither structured line produced text. The
            // first line goes to city and the second, if any, to postalCode.
            if (city.IsNullOrWhiteSpace() && postalCode.IsNullOrWhiteSpace() && addr.AddressLines.Count > 0)
            {
                city = addr.AddressLines[0].ConvertToDin6603();
                if (addr.AddressLines.Count > 1)
                {
                    postalCode = addr.AddressLines[1].ConvertToDin6603();
                }
            }
            // The city value is written as the first line and postalCode as the second. Each is
            // cut or padded to exactly lineLength.
            sb.Append(city.PadRight(lineLength), 0, lineLength); // Straße Ort
            sb.Append(postalCode.PadRight(lineLength), 0, lineLength); // PLZ
        }

    }
}
