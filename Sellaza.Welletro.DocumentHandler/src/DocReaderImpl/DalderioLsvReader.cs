/*
 * Turns a fixed-width LSV text stream into direct-debit callbacks. ReadStream removes all line
 * breaks, cuts the text into 703-character records and switches on the three-character type at
 * offset 70. Type 875 goes to ParseRecord875, type 890 is skipped, and any other type ends the run
 * with an error. ParseRecord875 checks each field in turn and groups consecutive records by
 * mandate and message id. It sends a Document callback when a group starts and an Invoice callback
 * for each record, while WriteTotal reports each group's count and sum. Field errors go through
 * EarlyExit, which sets the shared earlyExit flag and reports through EndOfFile; callback
 * exceptions are wrapped in CallbackException so ReadStream rethrows them instead of reporting
 * them.
 */
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;
using System;
using System.Collections.Generic;
using System.IO;
using ExtensionMethods = Sellaza.Welletro.DocumentHandler.Helper.ExtensionMethods;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    public class DalderioLsvReader : IReader
    {
        /// <summary>
        /// Width of one record once line breaks are gone. The field widths read by ParseRecord875,
        /// from the two 35-character ids through to the 10-character bulk id, add up to exactly
        /// 703.
        /// </summary>
        private const int RecordSize = 703;
        private const int RecordLineSize = RecordSize + 1;

        /// <summary>
        /// Receives every result (Document, Invoice, Total and EndOfFile); any exception it throws
        /// is wrapped in CallbackException.
        /// </summary>
        private readonly IDirectDebitCallbacks callbacks;
        /// <summary>
        /// Running sum and count for the current mandate/message group. Apart from the constructor,
        /// only WriteTotal resets them, right after reporting them.
        /// </summary>
        private decimal totalAmount;
        private int numberOfTransactions;
        /// <summary>
        /// Set once EarlyExit has reported an error or a callback failed. It stops further parsing
        /// and keeps the finally block in ReadStream from sending a second, error-free EndOfFile.
        /// </summary>
        private bool earlyExit;
        /// <summary>
        /// Mandate and message id of the previous 875 record. A change in either one closes the
        /// previous group with WriteTotal and opens a new Document; empty means no record has been
        /// handled yet.
        /// </summary>
        private string lastMandate = string.Empty;
        private string lastMsgId = string.Empty;

        public DalderioLsvReader(IDirectDebitCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
            this.totalAmount = 0;
            this.numberOfTransactions = 0;
        }

        /// <summary>
        /// fileName, culture and defaultClearingNumber are not read by this method.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null
           , string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                var recCounter = 0;
                string sErr;
                var recPosition = 0;
                using (TextReader tr = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // Only the character count decides record boundaries, so records may sit on
                    // separate lines or run together. For example, two records each ending in CRLF
                    // become one 1406-character string, which splits into two 703-character
                    // chunks.
                    var result = tr.ReadToEnd().ToString().Replace("\n", "").Replace("\r", "");
                    foreach (var row in result.Split(RecordSize))
                    {
                        // If a chunk is shorter than 703 characters, for example a truncated last
                        // record, Substring throws and the general catch below reports it as
                        // E9999.
                        var recStr = row.Substring(0, RecordSize);
                        recCounter++;
                        recPosition = 0;
                        // Offset 70 lies right after the two 35-character id fields that
                        // ParseRecord875 reads first, so this is the record type field.
                        switch (recStr.Substring(70, 3))
                        {
                            case "875":
                                ParseRecord875(recStr, ref recPosition, recCounter);
                                // ParseRecord875 has already reported its error through EarlyExit.
                                // earlyExit stays set, so the finally block sends no second
                                // EndOfFile.
                                if (earlyExit) return;
                                break;
                            case "890":
                                // 890 records are not checked but still raise recCounter.
                                continue;
                            default:
                                sErr = String.Format("Incorrect LSV (DALDERIO) format. record {0} does not have transaction number '875'. (Data: '{1}')", recCounter, recStr);
                                EarlyExit(new Error("E1725", sErr, null, recStr, recCounter));
                                return;
                        }
                    }
                    // Only input that yields no chunks at all reaches this. A file holding only
                    // 890 records has recCounter above zero, so it goes on to WriteTotal with a
                    // count and sum of zero.
                    if (recCounter == 0)
                    {
                        EarlyExit(new Error("E1724", "Incorrect LSV (DALDERIO) format. File has no records!"));
                        return;
                    }
                    // Closes the last group. Its total would otherwise never be sent, because
                    // ParseRecord875 calls WriteTotal only when a later record's ids differ.
                    WriteTotal();
                }
            }
            catch (CallbackException ce)
            {
                // A consumer callback failed. Setting earlyExit keeps the finally block from
                // calling EndOfFile, and the callback's own exception becomes the inner exception
                // of the rethrow.
                this.earlyExit = true;
                throw new Exception("Error processing data", ce.Inner);
            }
            
            catch (Exception e)
            {
                try
                {
                    
                    // Any other failure, such as a short record or an exception from a parser
                    // helper, is reported to the consumer as E9999 instead of propagating.
                    EarlyExit(new Error("E9999", e.ToText()));
                } 
                catch (CallbackException ce)
                {
                    // If reporting the E9999 error itself fails, that callback failure is rethrown
                    // in the same way as one from the main loop.
                    this.earlyExit = true;
                    throw new Exception("Error processing data", ce.Inner);
                }
               
            }
            finally
            {


                // A plain EndOfFile marks a successful run; runs that failed already ended with
                // EndOfFile(errors) inside EarlyExit.
                if (!earlyExit)
                    callbacks.EndOfFile();

                // Runs after the reader's using block and even after errors, so the caller can
                // read the stream again from the start.
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Reads one type-875 record field by field, with iPos moving through the fixed layout.
        /// Each check either stores the value on a TransactionDirectDebit, or calls EarlyExit and
        /// returns before any Invoice callback is sent.
        /// </summary>
        private void ParseRecord875(string rec, ref int iPos, int recCounter)
        {
            string sErr;
            var mandateId = FlatTextParser.StrToken(rec, 35, ref iPos);
            var msgId = FlatTextParser.StrToken(rec, 35, ref iPos);

            // Group boundary: the previous group's total is sent before this record is counted, so
            // that total never includes this record. Skipped for the first record, when
            // lastMandate is still empty.
            if (!lastMandate.IsNullOrWhiteSpace())
            {
                if (mandateId != lastMandate || msgId != lastMsgId)
                    WriteTotal();
            }

            // Count and amount are added before the later fields are checked. If a later check
            // fails, the run ends and no total for this group is sent.
            numberOfTransactions++;

            // The LSV+ instrument set here is replaced further down once the scheme identification
            // is known.
            var transaction = new TransactionDirectDebit
            {
                ServiceLevel = new CodeProprietary<ServiceLevelCode>
                {
                    Proprietary = "CHTA",
                },

                LocalInstrument = new CodeProprietary<LocalInstrumentCode>
                {
                    Proprietary = "LSV+",
                },
            };

            var ipt = new IdentifierPainTransaction
            {
                PmntInfIdPrefix = "DALDERIO",
            };

            // After the two id tokens iPos is 70, so these first three characters are the 875 type
            // code that ReadStream has already matched. The next two single characters are skipped
            // as well; none of the five is stored.
            iPos = iPos + 3;        //skip 3 zero
            iPos = iPos + 1;        //skip 1 zero
            iPos = iPos + 1;        //skip 1 delete flag (key)

            // A value that does not parse as yyyyMMdd, such as one with month 13, is reported
            // through EarlyExit. That sets earlyExit, so the test that follows returns.
            var rdt = FlatTextParser.DateTimeTokenR("RequestedCollectionDate", rec, "yyyyMMdd", 8, ref iPos);
            if (rdt.HasError)
            {
                EarlyExit(rdt.Error);
            }
            if (earlyExit)
                return;

            transaction.RequestedCollectionDate = rdt.Value;

            var value = FlatTextParser.StrToken(rec, 5, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Debtor agent IID (clearing number) cannot be empty. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1212", sErr, recCounter));
                return;
            }
            transaction.DebitorAgent = new Agent
            {
                Csi = value,
            };


            // The creation date is parsed only so that a malformed value is rejected and iPos
            // moves past it.
            rdt = FlatTextParser.DateTimeTokenR("CreationDate", rec, "yyyyMMdd", 8, ref iPos);
            if (rdt.HasError)
            {
                EarlyExit(rdt.Error);
            }
            if (earlyExit)
                return;

            // not used
            var creationDate = rdt.Value;

            value = FlatTextParser.StrToken(rec, 5, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Creditor agent IID (clearing number) cannot be empty. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1201", sErr, recCounter));
                return;
            }
            transaction.CreditorAgent = new Agent
            {
                Csi = value,
            };

            // 5 digit Blz LSV/BDD Institut
            value = FlatTextParser.StrToken(rec, 5, ref iPos);

            // The 5-character institute clearing number just read is discarded, since value is
            // overwritten by the next token. The seven characters after it are skipped.
            iPos = iPos + 7;

            // Creditor Scheme Identification
            value = FlatTextParser.StrToken(rec, 5, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. LSV+/BDD identification cannot be empty. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1712", sErr, recCounter));
                return;
            }
            // The scheme identification is stored under the fixed scheme name CHLS.
            transaction.CreditorSchemeIdentification = new Identification<string>
            {
                Id = value,
                SchemeName = "CHLS",
            };

            transaction.LocalInstrument = new CodeProprietary<LocalInstrumentCode>();
            // A scheme id ending in X selects BDD and any other selects LSV+. For example, ABC1X
            // gives BDD, and because EndsWith is case-sensitive, abc1x gives LSV+.
            if (value.EndsWith("X"))
                transaction.LocalInstrument.Proprietary = "BDD";
            else
                transaction.LocalInstrument.Proprietary = "LSV+";


            // 3 digit Währung der Übertragung (CHF, EUR)
            value = FlatTextParser.StrToken(rec, 3, ref iPos);
            // The comparison is exact and case-sensitive, so chf is rejected with E1713.
            if ((value != "CHF") && (value != "EUR"))
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. For the currency are only 'CHF' or 'EUR' allowed. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1713", sErr, recCounter));
                return;
            }
            transaction.Currency = value;


            // 12 digit Betrag der Übertragung (12 Stellen Ganzzahl-Dezimalzahl)
            DecimalResult dt = FlatTextParser.DecTokenR("Amount", rec, ',', 12, ref iPos);
            if (dt.HasError)
            {
                EarlyExit(dt.Error);
            }

            if (earlyExit)
                return;

            transaction.Amount = dt.Value;
            // This amount becomes part of the next Total sent for the group.
            totalAmount += transaction.Amount;


            value = FlatTextParser.StrToken(rec, 34, ref iPos);
            // The creditor account must be a valid IBAN (E1216) and must start with CH or LI
            // (E1715). Both error texts quote only the account, not the whole record.
            if (!Account.IsValidBankAccount(value))
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Creditor account is not a valid IBAN. (Data: '{1}')",
                        recCounter, value);
                EarlyExit(new Error("E1216", sErr, recCounter));
                return;
            }

            if (!value.StartsWith("CH") && !value.StartsWith("LI"))
            {
                sErr = String.Format("Incorrect LSV (DALDERIO) format. Record '{0}'. The given IBAN for the creditor account is not from Switzerland or Liechtenstein. (Data: '{1}')",
                        recCounter, value);
                EarlyExit(new Error("E1715", sErr, null, value, recCounter));
                return;
            }
            transaction.CreditorAccount = value;


            // The country is set to CH for every creditor, even when the account starts with LI.
            transaction.Creditor = new Party
            {
                Address = new PostalAddress
                {
                    Country = "CH",
                },
            };

            // Adresszeile 1 Empfänger
            // 35 digit.

            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            // The first two creditor address fields are required: the first becomes the name and
            // the second the first address line. The third and fourth are added only when they are
            // not blank.
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Adressline 1 and 2 cannot be empty for creditor. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1716", sErr, recCounter));
                return;
            }
            transaction.Creditor.Name = value;
            // Adresszeile 2 Empfänger
            // 35 digit.

            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Adressline 1 and 2 cannot be empty for creditor. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1716", sErr, recCounter));
                return;
            }
            transaction.Creditor.Address.AddressLines.Add(value);

            // Adresszeile 3 Empfänger
            // 35 digit.
            // empty if no address given
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (!value.IsNullOrWhiteSpace())
            {
                transaction.Creditor.Address.AddressLines.Add(value);
            }

            // Adresszeile 4 Empfänger
            // 35 digit.
            // empty if no address given
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (!value.IsNullOrWhiteSpace())
            {
                transaction.Creditor.Address.AddressLines.Add(value);
            }



            // Debitor

            // Debitor Konto-Nr.
            // 34 digits.
            value = FlatTextParser.StrToken(rec, 34, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format("Incorrect LSV (DALDERIO) format. Record '{0}'. Debtor account cannot be empty. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1217", sErr, recCounter));
                return;
            }

            // Unlike the creditor account, the debtor account need not be an IBAN; only a valid
            // IBAN that starts with neither CH nor LI is rejected. A valid German IBAN therefore
            // fails with E1721, while a plain non-IBAN account number is accepted.
            if (Account.IsValidBankAccount(value) && (!value.StartsWith("CH") && !value.StartsWith("LI")))
            {
                sErr = String.Format("Incorrect LSV (DALDERIO) format. Record '{0}'. The given IBAN for the debtor account is not from Switzerland or Liechtenstein. (Data: '{1}')",
                        recCounter, value);
                EarlyExit(new Error("E1721", sErr, recCounter));
                return;
            }

            transaction.DebitorAccount = value;
            // The debtor country is also fixed to CH.
            transaction.Debitor = new Party
            {
                Address = new PostalAddress
                {
                    Country = "CH",
                },
            };

            //Adresszeile 1 Belastungsempfänger
            //35 digit
            //Name
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            // As for the creditor, the first two debtor address fields are required (E1717), and
            // the remaining two are optional.
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Adressline 1 and 2 cannot be empty for debtor. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1717", sErr, recCounter));
                return;
            }
            transaction.Debitor.Name = value;

            //Adresszeile 2 Belastungsempfänger
            //35 digit
            //Strasse, Hausnr.
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Adressline 1 and 2 cannot be empty for debtor. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1717", sErr, recCounter));
                return;
            }
            transaction.Debitor.Address.AddressLines.Add(value);

            //Optionale Adresszeile 3 Belastungsempfänger
            //35 digit
            //PLZ Ort
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (!value.IsNullOrWhiteSpace())
            {
                transaction.Debitor.Address.AddressLines.Add(value);
            }

            //Optionale Adresszeile 4 Belastungsempfänger
            //35 digit
            value = FlatTextParser.StrToken(rec, 35, ref iPos);
            if (!value.IsNullOrWhiteSpace())
            {
                transaction.Debitor.Address.AddressLines.Add(value);
            }

            // 140x Blank
            iPos = iPos + 140;

            //Refernzflag drucken
            //1 digit
            //Referenzflag drucken (A=Ja, B=Nein)
            value = FlatTextParser.StrToken(rec, 1, ref iPos);
            // Only "A" or "B" passes this check.
            if (value != "A" && value != "B")
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. Reference flag allows only the values 'A' or 'B'. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1718", sErr, recCounter));
                return;
            }
            // The reference flag is only checked; the remittance type is ESR whether the flag is A
            // or B.
            transaction.RemittanceInformation = new RemittanceInformation
            {
                Strd = new PaymentInformationStructured
                {
                    CreditorRefInfo = new CreditorReferenceInfo
                    {
                        Type = new CodeProprietary<string>
                        {
                            Proprietary = "ESR",
                        }
                    },
                },
            };

            // Refernzen für beide Zahlungsarten LSV und ISR
            // Referenznummer LSV/BDD

            value = FlatTextParser.StrToken(rec, 27, ref iPos);
            // The LSV/BDD reference serves three roles: creditor reference, InstrId inside the
            // serialized transaction Identifier (with the DALDERIO prefix), and the tail of
            // EndToEndId.
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. LSV/BDD reference cannot be empty. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1719", sErr, recCounter));
                return;
            }
            transaction.RemittanceInformation.Strd.CreditorRefInfo.Reference = value;
            ipt.InstrId = value;
            transaction.Identifier = ipt.Serialize();


            // Referenznummer ISR
            value = FlatTextParser.StrToken(rec, 9, ref iPos);
            // The ISR reference must be non-blank (E1720) and must pass ESRNumber.IsValid (E1305).
            if (value.IsNullOrWhiteSpace())
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. ISR reference cannot be empty for ISR transaction. (Data: '{1}')",
                        recCounter, rec);
                EarlyExit(new Error("E1720", sErr, recCounter));
                return;
            }

            if (!ESRNumber.IsValid(value))
            {
                sErr =
                    String.Format(
                        "Incorrect LSV (DALDERIO) format. Record '{0}'. ISR number is not valid. (Data: '{1}')",
                        recCounter, value);
                EarlyExit(new Error("E1305", sErr, null, value, recCounter));
                return;
            }

            // The ISR number is stored as the creditor agent's other identification.
            transaction.CreditorAgent.Other = new Identification<string>
                                                  {
                                                      Id = value,
                                                  };

            // EndToEndId joins the ISR number to the reference without its first two characters.
            // For example, ISR 010123456 and reference AB123 give 010123456-123.
            transaction.EndToEndId = String.Format("{0}-{1}", value, ipt.InstrId.Substring(2));

            // Mitteilung an den Zahlungsempfänger
            // 35 digit
            var nameOther = FlatTextParser.StrToken(rec, 35, ref iPos);

            // Tlg Dateiname für Kunde
            // 10 digit
            var bulkId = FlatTextParser.StrToken(rec, 10, ref iPos);

            // Opens a new group, so a Document callback comes before the first Invoice of each
            // mandate/message-id run. The note field and bulk id come from the group's first
            // record only; later records in the group read them but do not use them.
            if (mandateId != lastMandate || msgId != lastMsgId)
            {
                var identifier = new IdentifierPainDocument
                                     {
                                         MsgId = msgId,
                                     };

                // CreatedAt is the local time at parsing, not a date taken from the record.
                var document = new DirectDebitDocument
                {

                    Identifier = identifier.Serialize(),

                    CreatedAt = System.DateTime.Now,

                    Initiator = new InitiatingParty
                    {
                        Id = new OrganizationIdentification
                        {
                            Other = new List<Identification<string>> 
                                                    {
                                                        new Identification<string>
                                                            {
                                                                // The 35-character note field becomes the
                                                                // initiator's other identification, and the
                                                                // 10-character bulk id becomes the contact name.
                                                                Id = nameOther,
                                                            }
                                                    },
                        },
                        ContactDetails = new NameOther
                        {
                            Name = bulkId,
                        },
                    },
                };

                // The initiator takes the creditor name of the group's first record when that name
                // is present.
                if (transaction.Creditor != null && !ExtensionMethods.IsNullOrWhiteSpace(transaction.Creditor.Name))
                {
                    document.Initiator.Name = transaction.Creditor.Name;
                }

                // Consumer exceptions are wrapped so that ReadStream rethrows them instead of
                // reporting them as E9999.
                try
                {
                    callbacks.Document(document);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            // Updated before the Invoice callback, so a failing Invoice still leaves these ids
            // marking the current group.
            lastMandate = mandateId;
            lastMsgId = msgId;

            try
            {
                // The consumer receives the raw record characters along with the parsed
                // transaction.
                callbacks.Invoice(transaction, ExtensionMethods.ToArray(rec));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Sends the current group's count and sum, then zeroes them. If the callback throws, the
        /// counters are not reset, because the reset comes after the call.
        /// </summary>
        private void WriteTotal()
        {
            var total = new Total
            {
                NumberOfTransactions = numberOfTransactions,
                TotalAmount = totalAmount,
            };

            try
            {
                callbacks.Total(total);
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
            numberOfTransactions = 0;
            totalAmount = 0;
        }

        /// <summary>
        /// Reports one error as the end of the file. The flag is set before the callback, so
        /// parsing stays stopped even if the callback throws.
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
    }
}
