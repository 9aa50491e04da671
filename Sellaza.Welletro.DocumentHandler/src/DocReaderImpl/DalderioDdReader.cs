/*
 * Reads a fixed-width direct debit file of 839-character records and passes its contents to an
 * IDirectDebitCallbacks sink as documents, invoices, totals and an end-of-file signal. ReadStream
 * strips all line breaks, slices the text into records and sends each type-47 record to
 * ParseRecord47. ParseRecord47 reads the record's fields in order and issues a new document
 * whenever the mandate reference or message id changes. Before each change of that key, and at the
 * end of the file, it emits a Total for the previous group. Shared fields hold the current group
 * key, its running count and sum, and an earlyExit flag. That flag makes sure EndOfFile is called
 * only once, either with an error list or with null on success.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using DDCallbacks = Sellaza.Welletro.DocumentHandler.DirectDebits.IDirectDebitCallbacks;
using static Sellaza.Welletro.DocumentHandler.Helper.FlatTextParser;
using Error = Sellaza.Welletro.DocumentHandler.DataContracts.Error;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;
using System.IO;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    public class DalderioDdReader : IReader
    {
        private const int RecordSize = 839;
        private const int RecordLineSize = 840;        
        /// <summary>
        /// Receives every document, invoice, total and end-of-file event. Any exception it throws
        /// is wrapped in CallbackException so that ReadStream can tell callback failures apart from
        /// data errors.
        /// </summary>
        private readonly DirectDebits.IDirectDebitCallbacks callbacks;
        /// <summary>
        /// lastMandate and lastMsgId hold the key of the group being built. They start empty, so
        /// the first record neither closes a previous group nor compares as a repeat.
        /// </summary>
        private string lastMandate = string.Empty;
        private string lastMsgId = string.Empty;

        /// <summary>
        /// Running count and sum for the current group only. WriteTotal resets both after each
        /// Total is sent.
        /// </summary>
        private decimal totalAmount;
        private int numberOfTransactions;

        /// <summary>
        /// Once set, stops further parsing and suppresses the successful EndOfFile(null) call in
        /// ReadStream's finally block.
        /// </summary>
        private bool earlyExit;

        public DalderioDdReader(DDCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
            totalAmount = 0m;
            numberOfTransactions = 0;
        }

        /// <summary>
        /// Errors in the data are reported through EndOfFile and are not thrown. A failure inside a
        /// callback is thrown again as a plain Exception that wraps the callback's own exception.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                int recCounter = 0;
                using (StreamReader sr = new NoCloseStreamReader(input, System.Text.Encoding.Default))
                {
                    // All CR and LF characters are removed, so record boundaries come from the
                    // 839-character width alone, whether or not the file breaks its lines between
                    // records.
                    string allData = sr.ReadToEnd().ToString().Replace("\n", "").Replace("\r", "");
                    var fileLines = allData.Split(RecordSize);
                    string err;
                    foreach (var rec in fileLines)
                    {
                        // Each chunk is RecordSize (839) long, since the line breaks were
                        // stripped, and is treated as the record.
                        string line = rec.Substring(0, RecordSize);
                        recCounter++;
                        int iPos = 0;
                        // The two-character transaction code sits at offset 105. In ParseRecord47
                        // the fields before it add up to 35+35+3+6+6+1+17+2 = 105, and
                        // reservedSpace5 then steps over these same two characters.
                        var transactionNumber = line.Substring(105, 2);
                        switch (transactionNumber)
                        {
                            // Codes 00 and 97 still increase recCounter, so a file made only of
                            // these records passes the empty-file check. It then emits a Total
                            // with zero transactions.
                            case "00":
                            case "97":
                                continue;
                            case "47":
                                ParseRecord47(line, ref iPos, recCounter);
                                // ParseRecord47 has already sent the error through EarlyExit, so
                                // the method only needs to stop here.
                                if (earlyExit) return;
                                continue;
                            case "81":
                            case "84":
                                err = $"Incorrect DD (DALDERIO) format. record {recCounter} does not have transaction number '00', '47' or '97'. (Data: '{line}')";
                                EarlyExit(new Error("E1722", err, null, line, recCounter));
                                return;
                            default:
                                err = $"Incorrect DD (DALDERIO) format. record {recCounter} does not have transaction number '47'. (Data: '{line}')";
                                EarlyExit(new Error("E1723", err, null, line, recCounter));
                                return;                               
                        }
                    }

                    if (recCounter==0)
                    {
                        err = $"Incorrect DD (DALDERIO) format. File has no records!";
                        EarlyExit(new Error("E1724", err));
                        return;
                    }

                    // Closes the last group. Groups before it were closed inside ParseRecord47
                    // when the key changed.
                    WriteTotal();
                }
            }
            catch (CallbackException exc)
            {
                // EndOfFile is not called again here, because the callback sink has just failed.
                earlyExit = true;
                throw new Exception("Error processing data", exc.Inner);
            }
            catch (Exception exc)
            {
                // Any other exception, for example a Substring past the end of a short record, is
                // reported as E9999 and is then swallowed unless reporting it also fails.
                try { EarlyExit(new Error("E9999", exc.ToText(null, true, true))); }
                catch (CallbackException exce) { earlyExit = true; throw new Exception("Error processing data", exce.Inner); }
            }
            finally
            {
                if (!earlyExit) callbacks.EndOfFile(null);
                // Rewinding happens even after an error, so the caller gets the stream back at
                // position 0.
                if (rewind) input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// iPos starts at 0. Each StrToken call reads the next field, and reserved gaps are skipped
        /// by adding their width to iPos directly, so fields and gaps must stay in record order.
        /// </summary>
        private void ParseRecord47(string rec, ref int iPos, int recCounter)
        {
            var mandateReference = StrToken(rec, 35, ref iPos);
            var msgId = StrToken(rec, 35, ref iPos);
            // A Total is sent only when an earlier group exists and this record's mandate or
            // message id differs from it. The count is increased only after that, so this record
            // opens the new group.
            if (!(lastMandate.IsNullOrWhiteSpace() || (mandateReference == lastMandate && msgId == lastMsgId)))
            {
                WriteTotal();
            }
            numberOfTransactions++;

            var did = new TransactionDirectDebit();
            did.ServiceLevel = new CodeProprietary<ServiceLevelCode> { Proprietary = "CHDD" };
            did.LocalInstrument = new CodeProprietary<LocalInstrumentCode> { Proprietary = "DDCOR1" };

            var privateData = new IdentifierPainTransaction();
            privateData.PmntInfIdPrefix = "DALDERIO";

            var reservedSpace = iPos + 3;
            iPos = reservedSpace;
            var dateresult = DateTimeTokenR("Requested collection date", rec, "yyMMdd", 6, ref iPos);
            if (dateresult.HasError) EarlyExit(dateresult.Error);
            if (earlyExit) return;
            did.RequestedCollectionDate = dateresult.Value;

            var supplierCustomerAccount = StrToken(rec, 6, ref iPos);
            var reservedSpace2 = iPos + 1;
            iPos = reservedSpace2;

            var reservedSpace3 = iPos + 17;
            iPos = reservedSpace3;

            var billerOrgCode = StrToken(rec, 2, ref iPos);
            var reservedSpace5 = iPos + 2;
            iPos = reservedSpace5;

            var dateInvoicing = StrToken(rec, 6, ref iPos);
            var reservedSpace7 = iPos + 7;
            iPos = reservedSpace7;

            var tempStr = StrToken(rec, 3, ref iPos);
            // Any currency other than CHF or EUR ends the whole file at this record, not just this
            // record.
            if (tempStr != "CHF" && tempStr != "EUR")
            {
                EarlyExit(new Error("E1702", $"Incorrect DD (DALDERIO) format. Only currency 'CHF' and 'EUR' allowed! (Record '{recCounter}' / Data: '{rec}')", recCounter));
                return;
            }
            did.Currency = tempStr;
            did.Amount = DecTokenWithCents("Amount", rec, 13, ref iPos, 2);
            // The amount is added to the group sum before the invoice is delivered, so an error
            // later in this record still leaves it counted.
            totalAmount += did.Amount;

            var reservedForChangeNameAddressDayTime = iPos + 6;
            iPos = reservedForChangeNameAddressDayTime;
            tempStr = StrToken(rec, 9, ref iPos);
            did.DebitorAccount = tempStr;            
            var reservedSpace11 = iPos + 6;
            iPos = reservedSpace11;

            privateData.InstrId = StrToken(rec, 27, ref iPos);
            did.Identifier = privateData.Serialize(null);

            var reservedSpace16 = iPos + 8;
            iPos = reservedSpace16;
            // GetParty always moves iPos by 140 characters, so the fields after the debtor stay
            // aligned even when no debtor name is present.
            did.Debitor = GetParty(did.Debitor, rec, ref iPos);
            if (did.Debitor == null || did.Debitor.Name.IsNullOrWhiteSpace())
            {
                EarlyExit(new Error("E1215", $"Incorrect DD (DALDERIO) format. Debitor cannot be empty! (Record '{recCounter}' / Data: '{rec}')", recCounter));
                return;
            }

            // Takes the InstrId from index 2 onward. For example, an InstrId of "AB123" and a
            // field "REF" give "REF-123". An InstrId shorter than two characters makes Substring
            // throw, which ReadStream reports as E9999.
            did.EndToEndId = $"{StrToken(rec, 35, ref iPos)}-{privateData.InstrId.Substring(2)}";

            var supDefId = StrToken(rec, 35, ref iPos);
            did.CreditorSchemeIdentification = new Identification<string> { Id = supDefId };
            var supName = StrToken(rec, 35, ref iPos);
            var debitorAccountAlternative = StrToken(rec, 35, ref iPos);
            // A non-blank 35-character alternative account replaces the 9-character account read
            // earlier.
            if (!debitorAccountAlternative.IsNullOrWhiteSpace()) did.DebitorAccount = debitorAccountAlternative;
            if (did.DebitorAccount.IsNullOrWhiteSpace())
            {
                EarlyExit(new Error("E1217", $"Incorrect DD (DALDERIO) format. Debitor account cannot be empty!", recCounter));
                return;
            }
            // An account that IsValidBankAccount rejects is converted with the prefixes "CH" and
            // "9000". Otherwise it is kept as it is.
            var ibanConv = Account.IsValidBankAccount(did.DebitorAccount) ? did.DebitorAccount : Account.ConvertToIBAN("CH", "9000", did.DebitorAccount);
            did.DebitorAccount = ibanConv;
            var reservedSpace19 = iPos + 35;
            iPos = reservedSpace19;
            var mailZipCode = StrToken(rec, 35, ref iPos);
            // The zip field comes before the reason text in the record but after it in the output.
            // Trim removes the joining space when either part is blank.
            did.PaymentReason = new PaymentInformationUnstructured { Value = $"{StrToken(rec, 35, ref iPos)} {mailZipCode}".Trim() };
            var reservedSpace22 = iPos + 73;
            iPos = reservedSpace22;
            did.CreditorAccount = StrToken(rec, 35, ref iPos);

            did.Creditor = new Party
            {
                Name = StrToken(rec, 35, ref iPos),
                Address = new PostalAddress
                {
                    AddressLines = new List<string>()
                }
            };
            tempStr = StrToken(rec, 35, ref iPos);
            if (!tempStr.IsNullOrWhiteSpace()) did.Creditor.Address.AddressLines.Add(tempStr);
            tempStr = StrToken(rec, 35, ref iPos);
            if (!tempStr.IsNullOrWhiteSpace()) did.Creditor.Address.AddressLines.Add(tempStr);
            did.Creditor.Address.Country = "CH";

            // A document is issued only when the key changes, and always before this record's
            // invoice, so every invoice follows the document it belongs to.
            if (mandateReference != lastMandate || msgId != lastMsgId)
            {
                var privateDataDoc = new IdentifierPainDocument();
                privateDataDoc.MsgId = msgId;
                var document = new DirectDebitDocument { Identifier = privateDataDoc.Serialize(null) };
                document.CreatedAt = DateTime.Now;
                document.Initiator = new InitiatingParty
                {
                    Id = new OrganizationIdentification
                    {
                        Other = new List<Identification<string>>
                        {
                            new Identification<string>
                            {
                                Id = supDefId
                            }
                        }
                    },
                    ContactDetails = new NameOther
                    {
                        Name = supName
                    }
                };
                if (did.Creditor != null && !did.Creditor.Name.IsNullOrWhiteSpace())
                    document.Initiator.Name = did.Creditor.Name;

                try { callbacks.Document(document, null); }
                catch (Exception exc) { throw new CallbackException(exc); }
            }

            // The key is updated only after the document callback has succeeded, and before the
            // invoice is sent.
            lastMandate = mandateReference;
            lastMsgId = msgId;

            try { callbacks.Invoice(did, null); }
            catch (Exception exc) { throw new CallbackException(exc); }
        }
     
        /// <summary>
        /// earlyExit is set before the callback, so even if EndOfFile throws, the finally block in
        /// ReadStream will not call it a second time.
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true;
            try { callbacks.EndOfFile(new List<Error>() { err }); }
            catch (Exception exc) { throw new CallbackException(exc); }
        }

        private void WriteTotal()
        {            
            var total = new Total
            {                
                NumberOfTransactions = numberOfTransactions,
                TotalAmount = totalAmount
            };
            try { callbacks.Total(total, null); }
            catch (Exception exc) { throw new CallbackException(exc); }
            // The counters are reset only after Total returns. A throwing callback leaves them
            // unchanged, but processing stops in that case anyway.
            numberOfTransactions = 0;
            totalAmount = 0m;            
        }       

        /// <summary>
        /// Reads a 35-character name. When the name is empty, it skips the whole 105-character
        /// address block (35 street, 35 second name line, 10 zip, 25 city), so both paths consume
        /// 140 characters. A name made only of spaces still builds a Party, and ParseRecord47 then
        /// rejects it with E1215.
        /// </summary>
        private Party GetParty(Party party, string rec, ref int iPos)
        {
            var name = StrToken(rec, 35, ref iPos);
            var street = string.Empty;
            Party thisParty = party;
            if (name.Length > 0)
            {
                if (thisParty == null) thisParty = new Party();
                thisParty.Name = name;
                if (thisParty.Address == null) thisParty.Address = new PostalAddress();
                street = StrToken(rec, 35, ref iPos);
                if (!street.IsNullOrWhiteSpace()) thisParty.Address.Street = street;
                // The second name line is read so that iPos moves past it before zip and city.
                name = StrToken(rec, 35, ref iPos);
                thisParty.Address.Zip = StrToken(rec, 10, ref iPos);
                thisParty.Address.City = StrToken(rec, 25, ref iPos);

            }
            else { var reservedSpace = iPos + 105; iPos = reservedSpace; }

            return thisParty;
        }

    }
}
