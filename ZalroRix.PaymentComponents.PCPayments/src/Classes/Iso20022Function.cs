/*
 * Turns the payment rows stored for one clearing number in a DataSet into an ISO 20022 pain.001
 * message, written through ExportPain001Handler into a caller-supplied stream.
 * BuildPainByDocumentHandler writes the document header first, then one transaction per matching
 * CLevel row, then the totals. For each row it maps the payment type onto a handler call, writes
 * the generated identifiers back into the row and adds header data to the BLevel and ALevel tables
 * of the same set. Private helpers map address objects onto parties and agents, format accounts,
 * test SEPA eligibility and flatten message text. Public helpers limit characters to the ISO 20022
 * character set and deserialize pain.001 or pain.008 XML.
 */
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Payments;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.FinancialBusinessFunctions;
using System.Data;
using System.Linq.Expressions;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using SELLAZA.CoreLib;
using Sellaza.Welletro.DocumentHandler.Helper;
using AddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    //https:// www.six-interbank-clearing.com/de/home/standardization/iso-200022.html
    public class Iso20022Function
    {
        /// <summary>
        /// Defaults offered to callers. BuildPainByDocumentHandler takes priority and notification
        /// as parameters and does not read these constants itself.
        /// </summary>
        public const Notification defaultNotification = Notification.SIA;
        public const Priority defaultPriority = Priority.NORM;

        /// <summary>
        /// Combinable option bits. GetDbtrAgtInstructions reads only EZAG_NORETRY and EZAG_PRIO, so
        /// the other two bits have no effect on the output built here.
        /// </summary>
        [Flags]
        public enum Aos
        {
            None        = 0,
            EZAG_NORETRY = 1,
            EZAG_PRIO   = 2,
            xxx         = 4,
            yyy         = 8,
        }
        /// <summary>
        /// The tables "CLevel", "BLevel" and "ALevel" must exist in pain001Set. Matching CLevel
        /// rows are updated in place with their generated identifiers. One BLevel row is added for
        /// each distinct payment information id and one ALevel row for the message.
        /// paymentControlTable is created empty and is not filled by this method. Calls to the
        /// handler must follow the order Document, then transactions, then Total. A row with an
        /// unknown payment type throws and stops the whole run.
        /// </summary>
        public static void BuildPainByDocumentHandler(string valnerelClearingNo, Priority priority, Aos aos, Notification notification,DataSet pain001Set, ref System.IO.MemoryStream outputStream, out DataTable paymentControlTable)
        {
            // Holds the payment type used by the switch. It is reassigned for every row before
            // use.
            ZalroRix.Shared.Core.Constants.PaymentType pt = ZalroRix.Shared.Core.Constants.PaymentType.None;

            paymentControlTable = PaymentRequestBag.CreateDTAFeedbackTable();

            // A GUID without hyphens has 32 hex characters, so "MSG" plus the GUID is exactly 35
            // characters, and Left keeps it whole. The same id goes into every BLevel row and into
            // the ALevel row.
            var MsgId = StringEx.Left($"MSG{Guid.NewGuid().ToString().Replace("-", "").ToUpper()}", 35);

            // Payment information ids that already have a BLevel row. It keeps later transactions
            // of the same batch from adding that row again.
            var pmtInfIds = new List<string>();

            // csi is the clearing id sent as debtor agent and stored as BLevelDebitBc. The row
            // filter below still uses the unchanged valnerelClearingNo, so rows stored under "1"
            // are still found.
            var csi = valnerelClearingNo;

            //for paymentorder 9000 instead of 1 because of 16
            if (csi == "1")
            {
                csi = "9000";
            }
            
            // build das Payment-Dokument selber
            PaymentDocument paymentDocument = GetPaymentDocument(MsgId);
            // ... die einzelnen Transaktionen
            Transaction transaction;

            //die Header Fields
            string dbtrAgtInstructions;

            // ... die totale Summe, welche hoffentlich am Schluss übereinstimmt.
            Total total = new Total();

            // The handler writes into outputStream. The stream stays owned by the caller and is
            // only flushed at the end.
            ExportPain001Handler handler = new ExportPain001Handler(outputStream);

            // The document header must be written before any transaction. The identifier and
            // initiator come from GetPaymentDocument.
            handler.Document(paymentDocument, null);

            // Single quotes are doubled so the value is a valid DataTable filter literal. A null
            // clearing number becomes '' and selects rows whose column holds an empty string.
            foreach (DataRow row in pain001Set.Tables["CLevel"].Select($"[{nameof(PaymentRecord.ValnerelClearingNo)}] = '{valnerelClearingNo?.Replace("'", "''")}'"))
            {
                // The record wraps the DataRow and is disposed after each row. Its record member
                // is used further down to write identifiers back into that row.
                using (PaymentRecord paymentRecord = new PaymentRecord(row))
                {
                    // Each row gets a fresh Transaction. ChargeBearer stays Undefined unless the
                    // Bank-type or Bv branches below change it.
                    transaction = new Transaction();
                    transaction.ChargeBearer = Expenses.Undefined;

                    // A PcQr row is handled under the Pc type in the switch below.
                    if (paymentRecord.PaymentType == ZalroRix.Shared.Core.Constants.PaymentType.PcQr)
                    {
                        // wird als PC-Zahlung exportiert
                        pt = ZalroRix.Shared.Core.Constants.PaymentType.Pc;
                    }
                    else
                    {
                        // Converts the record's payment type into Constants.PaymentType through
                        // its name, which gives the value the switch works on.
                        pt = (ZalroRix.Shared.Core.Constants.PaymentType)Enum.Parse(typeof(ZalroRix.Shared.Core.Constants.PaymentType), paymentRecord.PaymentType.ToString());
                    }

                    // "CHK" or "TRF" is also stored later as BLevelPmtMtd for the batch row.
                    transaction.PaymentMethod = paymentRecord.CHK ? "CHK" : "TRF";

                    // A salary payment sets the purpose code here and turns on batch booking on
                    // the next assignment.
                    if (paymentRecord.Salary)
                    {
                        transaction.Purpose       = PurposeCode.SalaryPayment;// Gehaltszahlung
                    }

                     //Priority == ' Payment transaction processed as urgent', if ommitted, processed as normal
                    if (priority == Priority.HIGH)
                    {
                        // Only HIGH sets a priority. With NORM the Priority stays unset, and
                        // BLevelInstrPrty becomes an empty string.
                        transaction.Priority      = PaymentPriority.Express;
                    }

                    // Start value for batch booking. The notification handling below may replace
                    // it with null or true.
                    transaction.BatchBooking = paymentRecord.Salary;

                    // The notification name goes out as the proprietary debtor account type; for
                    // example SIA is written as "SIA".
                    if (notification != Notification.Null)
                    {
                        transaction.DebitorAccountType                  = new CodeProprietary<CashAccountTypeCode>();
                        transaction.DebitorAccountType.Proprietary      = notification.ToString();
                        if (notification == Notification.NOA)
                        {   //CASH and NOA are not usable with 700 and 778.
                            // The test uses csi after the "1" to "9000" mapping, so only clearing
                            // ids 778 and 700 lose batch booking under NOA.
                            if (csi == "778") { transaction.BatchBooking = null; }
                            if (csi == "700") { transaction.BatchBooking = null; }
                        }

                        // NOA_BatchBooking is not sent under its own name. It is written as "NOA"
                        // and forces batch booking on, even for payments that are not salary.
                        if (notification == Notification.NOA_BatchBooking)
                        {
                            transaction.DebitorAccountType.Proprietary = "NOA";
                            transaction.BatchBooking = true;
                        }
                    }
                    else
                    {
                        // With notification Null no account type is written and batch booking is
                        // null, which the BLevel row stores as false.
                        transaction.BatchBooking = null;
                    }
                    //Valutadatum
                    transaction.ValueDate = Utilities.GetSafeDateTime(paymentRecord.DueDate);

                    // GetPartyAddress returns null for an address that fails validation. The
                    // debtor then gets a party holding only the String302 resource text as its
                    // name.
                    transaction.Debitor = GetPartyAddress(paymentRecord.GetDebitorAddress());

                    if (transaction.Debitor == null)
                    {
                        transaction.Debitor = new Party()
                        {
                            Name = Strings.String302
                        };
                    }

                    // An account recognised as an IBAN is returned in transfer format; any other
                    // value passes through unchanged.
                    transaction.DebitorAccount = GetFormattedAccount(paymentRecord.DebitorAccount);
                    transaction.DebitorAgent   = new Agent()
                    {
                        Csi = csi
                    };

                    // This variable is reused later for message and bank instruction text. Here it
                    // holds only the option codes, for example "PRIO,NORETRY" when both bits are
                    // set.
                    dbtrAgtInstructions        = GetDbtrAgtInstructions(aos);
                    // GetDbtrAgtInstructions returns null when no option bit is set, so no debtor
                    // instruction element is created in that case.
                    if (!String.IsNullOrEmpty(dbtrAgtInstructions))
                    {
                        transaction.DebitorPaymentInstruction = new PaymentInstruction()
                        { 
                            IsStructured = false,
                            Value = dbtrAgtInstructions
                        };
                    }

                    transaction.Currency  = paymentRecord.Currency;
                    transaction.Amount    = Utilities.GetSafeDecimal(paymentRecord.Amount);
                    // Unlike the debtor, the creditor gets no fallback and stays null when its
                    // address is not valid.
                    transaction.Creditor  = GetPartyAddress(paymentRecord.GetBeneficiaryAddress());

                    // Each case fills the creditor account, agent and reason for one payment kind
                    // and then calls exactly one handler method. After the switch, the identifier
                    // set by that call is read back.
                    switch (pt)
                    {
                        case PaymentType.Esr:           // 0
                            // The ESR account is written in display format, and ComReference
                            // becomes a structured creditor reference.
                            transaction.CreditorAccount = ESRFunc.DisplayFormatTN(paymentRecord.BenAccount);
                            PaymentInformationStructured st = new PaymentInformationStructured()
                            {
                                CreditorRefInfo = new CreditorReferenceInfo()
                                {
                                    Reference = paymentRecord.ComReference
                                }
                            };

                            var bankAddress = paymentRecord.GetBankAddress();
                            var ccAddress = paymentRecord.GetBeneficiaryAddress().ToUnstructuredAddress();
                            // Both the bank address and the beneficiary address must have lines,
                            // and the record's raw clearing number must be "1". The raw value
                            // matters here because csi has already become "9000" in that case.
                            if (bankAddress != null && bankAddress.LineCount() > 0 && ccAddress != null && ccAddress.LineCount() > 0 && paymentRecord.ValnerelClearingNo == "1")
                            {
                                // in some cases a value is needed for the surcursal.
                                // if 1(TN) the textfield is left empty and bank number in account has to be interpreted
                                // if the textfield contains an address information (
                                // we send the name of the cc as card surcursal
                                st.AdditionalInfo = new List<string>() { ccAddress.GetNameOrAddressLine1() };
                            }

                            // The structured reason is set only after the optional additional info
                            // has been added.
                            transaction.PaymentReason = st;

                            handler.EsrPayment(transaction, null);

                            break;

                        case PaymentType.NAV:           // 1
                            // A BankBc that converts to a positive integer sends the payment
                            // through a bank with that clearing id. Any other value treats it as a
                            // postal account payment.
                            if (Utilities.GetSafeInt(paymentRecord.BankBc) > 0)
                            {
                                // Passing true requires a Swiss IBAN before the transfer format is
                                // applied; any other value is sent as stored.
                                transaction.CreditorAccount = GetFormattedAccount(paymentRecord.BenAccount, true);
                                transaction.CreditorAgent   = new Agent() { Csi = Utilities.GetSafeInt(paymentRecord.BankBc).ToString() };

                                // For currencies other than CHF and EUR, the bank name, zip and
                                // city come from the clearing directory. If no entry is found, the
                                // agent keeps only its clearing id.
                                if (paymentRecord.Currency != "CHF" && paymentRecord.Currency != "EUR")
                                {
                                    BankClearingEntry bank = new BankClearing().GetBankFromBC(Utilities.GetSafeInt(paymentRecord.BankBc));
                                    if (bank != null)
                                    {
                                        transaction.CreditorAgent.Name = bank.Bankinstitut;
                                        transaction.CreditorAgent.Address = new PostalAddress()
                                        {
                                            Zip  = bank.Plz,
                                            City = bank.Ort
                                        };
                                    }
                                }

                                // The message is flattened to one line and cut to 140 characters;
                                // an empty result leaves PaymentReason unset.
                                dbtrAgtInstructions = RemoveLineFeeds(paymentRecord.Message, 140);
                                if (!string.IsNullOrEmpty(dbtrAgtInstructions))
                                {
                                    transaction.PaymentReason = new PaymentInformationUnstructured() { Value = dbtrAgtInstructions };
                                }

                                handler.ChIntPayment(transaction, PaymentCountry.HomeCountry, null);
                            }
                            else
                            {
                                // Without a bank clearing id the beneficiary account is converted
                                // to postal account transfer format and sent as a PC payment.
                                transaction.CreditorAccount = ESRFunc.TransferFormatPK(paymentRecord.BenAccount);

                                dbtrAgtInstructions = RemoveLineFeeds(paymentRecord.Message, 140);
                                if (!string.IsNullOrEmpty(dbtrAgtInstructions))
                                {
                                    transaction.PaymentReason = new PaymentInformationUnstructured() { Value = dbtrAgtInstructions };
                                }

                                handler.PcPayment(transaction, null);
                            }

                            break;

                        case PaymentType.Bank:          // 9
                        case PaymentType.Sepa:          //10
                        case PaymentType.Worldwide:     //17
                        case PaymentType.AccountTransfer:
                            // Bank, SEPA, worldwide and account transfer payments share this path.
                            // They differ only in the SEPA decision and in the handler call at the
                            // end.
                            transaction.CreditorAccount = GetFormattedAccount(paymentRecord.BenAccount);
                            transaction.CreditorAgent   = new Agent();

                            // A BIC identifies the creditor bank by itself. Only without a BIC are
                            // the clearing id from BankAccount and the bank's address used.
                            if (!string.IsNullOrEmpty(paymentRecord.BankBic))
                            {
                                transaction.CreditorAgent.Bic = paymentRecord.BankBic;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(paymentRecord.BankAccount))
                                {
                                    transaction.CreditorAgent.Csi = paymentRecord.BankAccount;
                                }
                                FillAgentAdress(transaction.CreditorAgent, paymentRecord.GetBankAddress());
                            }

                            dbtrAgtInstructions = RemoveLineFeeds(paymentRecord.Message, 140);
                            if (!string.IsNullOrEmpty(dbtrAgtInstructions))
                            {
                                transaction.PaymentReason = new PaymentInformationUnstructured() { Value = dbtrAgtInstructions };
                            }

                            // A record typed Sepa is always sent as SEPA. Other types qualify only
                            // if IsAuslandSepa accepts all of their fields.
                            var isSepa = false;
                            if (paymentRecord.PaymentType == PaymentType.Sepa)
                            {
                                isSepa = true;  // es erkennt sonst IsAuslandSepa nicht, wenn die IBAN ein QR-IBAN ist
                            }
                            else
                            {
                                isSepa = (IsAuslandSepa(paymentRecord.BenAccount, paymentRecord.BankBic, paymentRecord.Currency, paymentRecord.Flags, paymentRecord.BankInstruction, paymentRecord.Country));
                            }

                            if (isSepa)
                            {
                                // A SEPA payment uses the service level as charge bearer and
                                // ignores the fee flags and BankInstruction.
                                transaction.ServiceLevel = "SEPA";
                                transaction.ChargeBearer = Expenses.ServiceLevel;
                            }
                            else
                            {
                                // The checks run in a fixed order: FeeDebit, then FeeBen, then
                                // FeeNoDispute, and the first one that is set wins. For example,
                                // with both FeeDebit and FeeBen set the result is Our.
                                if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.SDVA) == ZalroRix.Shared.Core.PaymentFlag.SDVA)
                                {
                                    transaction.ServiceLevel = "SDVA";            // Same Day Value
                                }
                                if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.FeeDebit) == ZalroRix.Shared.Core.PaymentFlag.FeeDebit)
                                {
                                    transaction.ChargeBearer = Expenses.Our;
                                }
                                else if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.FeeBen) == ZalroRix.Shared.Core.PaymentFlag.FeeBen)
                                {
                                    transaction.ChargeBearer = Expenses.Benificiare;
                                }
                                else if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.FeeNoDispute) == ZalroRix.Shared.Core.PaymentFlag.FeeNoDispute)
                                {
                                    transaction.ChargeBearer = Expenses.Shared;
                                }
                                else
                                {
                                    transaction.ChargeBearer = Expenses.Undefined;
                                }


                                // The record's BankInstruction is appended after a semicolon. With
                                // option "PRIO" and instruction "URGENT" the value becomes
                                // "PRIO;URGENT". Without any option it becomes ";URGENT", because
                                // the instruction is first created with an empty value.
                                dbtrAgtInstructions = RemoveLineFeeds(paymentRecord.BankInstruction, 140);
                                if (!string.IsNullOrEmpty(dbtrAgtInstructions))
                                {
                                    if (transaction.DebitorPaymentInstruction == null)
                                    {
                                        transaction.DebitorPaymentInstruction = new PaymentInstruction()
                                        {
                                            IsStructured = false,
                                            Value = string.Empty
                                        };
                                    }

                                    transaction.DebitorPaymentInstruction.Value += $";{dbtrAgtInstructions}";
                                }
                            }

                            // SEPA payments go through the SEPA writer; everything else goes out
                            // as a foreign-country payment.
                            if (isSepa)
                            {
                                handler.IntPaymentSepa(transaction, null);
                            }
                            else
                            {
                                handler.ChIntPayment(transaction, PaymentCountry.ForeignCountries, null);
                            }

                            break;

                        case PaymentType.Bv:            // 7
                        case PaymentType.OpBv:          //11
                            // Only cheque orders (Bv) set a charge bearer here: Our when FeeDebit
                            // is set, otherwise the service level. OpBv keeps Undefined.
                            if (pt == PaymentType.Bv)
                            {
                                if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.FeeDebit) == ZalroRix.Shared.Core.PaymentFlag.FeeDebit)
                                {
                                    transaction.ChargeBearer = Expenses.Our;
                                }
                                else
                                {
                                    transaction.ChargeBearer = Expenses.ServiceLevel;
                                }
                            }

                            // The BenDlvPerson flag requests personal delivery, written as the
                            // proprietary delivery method "PERS".
                            if ((paymentRecord.Flags & ZalroRix.Shared.Core.PaymentFlag.BenDlvPerson) == ZalroRix.Shared.Core.PaymentFlag.BenDlvPerson)
                            {
                                transaction.ChequeInstructions  = new ChequeInstructions()
                                {
                                    DeliveryMethodProp = "PERS"
                                };

                            }

                            dbtrAgtInstructions = RemoveLineFeeds(paymentRecord.Message, 140);
                            if (!string.IsNullOrEmpty(dbtrAgtInstructions))
                            {
                                transaction.PaymentReason = new PaymentInformationUnstructured() { Value = dbtrAgtInstructions };
                            }

                            // The same transaction data goes out as a cheque for Bv and as a money
                            // order for OpBv.
                            if (pt == PaymentType.Bv)
                            {
                                handler.ChequeOrder(transaction, null);
                            }
                            else
                            {
                                handler.MoneyOrder(transaction, null);
                            }

                            break;
                        case PaymentType.FiQrScor:
                        case PaymentType.FiQrQrr:
                        case PaymentType.FiQrNon:
                            // QR bill payments take their reason from the QR code object, not from
                            // the record's Message. The creditor bank is resolved the same way as
                            // in the bank case.
                            transaction.CreditorAccount = ESRFunc.DisplayFormatTN(paymentRecord.BenAccount);

                            transaction.CreditorAgent = new Agent();

                            if (!string.IsNullOrEmpty(paymentRecord.BankBic))
                            {
                                transaction.CreditorAgent.Bic = paymentRecord.BankBic;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(paymentRecord.BankAccount))
                                {
                                    transaction.CreditorAgent.Csi = paymentRecord.BankAccount;
                                }
                                FillAgentAdress(transaction.CreditorAgent, paymentRecord.GetBankAddress());
                            }

                            // When a QR code object is present, its PaymentReference and
                            // AdditionalInfo must not be null, because both are read without a
                            // check.
                            if (paymentRecord.QRCodeObject != null)
                            {
                                string reftype = paymentRecord.QRCodeObject.PaymentReference.ReferenceType;
                                string unstructuredMsg = paymentRecord.QRCodeObject.AdditionalInfo.UnstructuredMsg;

                                if (!string.IsNullOrEmpty(reftype))
                                {
                                    // SCOR puts the type into Code and QRR puts it into
                                    // Proprietary. NON carries only the unstructured message. An
                                    // empty or unlisted type leaves PaymentReason unset.
                                    switch (reftype)
                                    {
                                        case "SCOR":
                                            transaction.PaymentReason = new PaymentInformationStructured()
                                            {
                                                CreditorRefInfo = new CreditorReferenceInfo()
                                                {
                                                    Reference = paymentRecord.QRCodeObject.PaymentReference.Reference,
                                                    Type = new CodeProprietary<string>()
                                                    {
                                                        Code = reftype
                                                    }
                                                }
                                            };
                                            // The QR code's unstructured message goes out as
                                            // additional info next to the structured reference.
                                            if (!string.IsNullOrEmpty(unstructuredMsg))
                                            {
                                                (transaction.PaymentReason as PaymentInformationStructured).AdditionalInfo = new List<string>() {  unstructuredMsg };
                                            }

                                            break;
                                        case "QRR":
                                            transaction.PaymentReason = new PaymentInformationStructured()
                                            {
                                                CreditorRefInfo = new CreditorReferenceInfo()
                                                {
                                                    Reference = paymentRecord.QRCodeObject.PaymentReference.Reference,
                                                    Type = new CodeProprietary<string>()
                                                    {
                                                        Proprietary = reftype
                                                    }
                                                }
                                            };
                                            if (!string.IsNullOrEmpty(unstructuredMsg))
                                            {
                                                (transaction.PaymentReason as PaymentInformationStructured).AdditionalInfo = new List<string>() { unstructuredMsg };
                                            }
                                            break;
                                        case "NON":
                                            if (!string.IsNullOrEmpty(unstructuredMsg))
                                            {
                                                transaction.PaymentReason = new PaymentInformationUnstructured() { Value = unstructuredMsg };
                                            }
                                            break;
                                    }
                                }
                            }

                            // Every QR variant is sent as a home-country payment.
                            handler.ChIntPayment(transaction, PaymentCountry.HomeCountry, null);
                            break;

                        default:
                            // Any payment type not listed above stops the whole build with an
                            // exception.
                            throw new Exception("Unbekannte Zahlungsart");
                    }

                    // The handler call above has just set transaction.Identifier. Parsing it here
                    // gives the payment information id and instruction id, so this step must come
                    // after the handler call.
                    var pmtInfId = new IdentifierPainTransaction();

                    pmtInfId.Deserialize(transaction.Identifier);

                    // The generated ids are written back into the CLevel row, so each stored
                    // payment can be matched later with its entry in the message.
                    paymentRecord.record[nameof(PaymentRecord.BLevelPmtInfId)] = pmtInfId.PmtInfId;
                    paymentRecord.record[nameof(PaymentRecord.CLevelInstrId)] = pmtInfId.InstrId;
                    paymentRecord.record[nameof(PaymentRecord.CLevelEndToEndId)] = transaction.EndToEndId;
                    // The local instrument column is cleared for every written row.
                    paymentRecord.record[nameof(PaymentRecord.CLevelLclInstrm)] = String.Empty;

                    // Transactions the handler groups under one payment information id share a
                    // single BLevel row. It is built from the first transaction seen with that id.
                    if (!pmtInfIds.Contains(pmtInfId.PmtInfId))
                    {
                        pmtInfIds.Add(pmtInfId.PmtInfId);
                        var paymentRecordBatch =
                        new PaymentRecord
                        {
                            ALevelMsgId = MsgId,
                            BLevelPmtInfId = pmtInfId.PmtInfId,
                            BLevelPmtMtd = transaction.PaymentMethod,
                            BLevelBtchBookg = transaction.BatchBooking ?? false,
                            BLevelInstrPrty = transaction.Priority?.ToString() ?? string.Empty,
                            BLevelReqdExctnDt = transaction.ValueDate,
                            BLevelDebitAccount = transaction.DebitorAccount,
                            BLevelDebitBc = csi
                        };

                        paymentRecordBatch.AddRowToBLevelTable(pain001Set.Tables["BLevel"]);

                    }

                    // Totals cover every written row. For example, amounts 100.00 and 50.50 give
                    // 150.50 with 2 transactions. They feed both the message trailer and the
                    // ALevel row.
                    total.TotalAmount += transaction.Amount;
                    total.NumberOfTransactions++;
                }
            }

            // Totals can be written only after all transactions, which is why this call follows
            // the loop.
            handler.Total(total, null);

            // The ALevel row repeats the message id and the creation time from the document
            // header, together with the totals.
            var paymentRecordTotal =
                new PaymentRecord
                {
                    ALevelMsgId = MsgId,
                    ALevelCreDtTm = paymentDocument.CreatedAt,
                    ALevelNbOfTxs = total.NumberOfTransactions,
                    ALevelCtrlSum = total.TotalAmount
                };

            paymentRecordTotal.AddRowToALevelTable(pain001Set.Tables["ALevel"]);

            // The stream is flushed but neither closed nor rewound, so its position remains at the
            // end of the written data.
            outputStream.Flush();
        }

        private static Party GetPartyAddress(AddressBase addressBase)
        {
            if (!addressBase.IsValid(true))
            {
                return null;
            }
            Party party = new Party();
            switch (addressBase.Type)
            {
                case AddressType.Unstructured:
                    UnstructuredAddress address       = (UnstructuredAddress)addressBase;
                    party.Name                        = (address.AddressLine1);
                    party.Address                     = new PostalAddress();
                    party.Address.AddressLines        = new List<string>();
                    if (!string.IsNullOrWhiteSpace(address.AddressLine2))
                    {
                        party.Address.AddressLines.Add(address.AddressLine2);
                    }

                    if (!string.IsNullOrWhiteSpace(address.AddressLine3))
                    {
                        party.Address.AddressLines.Add(address.AddressLine3);
                    }

                    if (!string.IsNullOrWhiteSpace(address.AddressLine4))
                    {
                        party.Address.AddressLines.Add(address.AddressLine4);
                    }

                    // An address with no lines carries null rather than an empty list.
                    if (!party.Address.AddressLines.Any())
                    {
                        party.Address.AddressLines    = null;
                    }
                    party.Address.Country             = address.CountryCode;
                    break;
                case AddressType.Structured:
                    ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress = (ZalroRix.Shared.Core.StructuredAddress.StructuredAddress)addressBase;
                    party.Name                        = structuredAddress.Name;
                    party.Address                     = new PostalAddress();
                    party.Address.Street              = structuredAddress.StreetName;
                    party.Address.BuildingNumber      = structuredAddress.BuildingNumber;
                    party.Address.Zip                 = structuredAddress.PostCode;
                    party.Address.City                = structuredAddress.TownName;
                    party.Address.Country             = structuredAddress.CountryCode;
                    break;
                case AddressType.International:
                    InternationalAddress intAdresss   = (InternationalAddress)addressBase;
                    party.Name                        = intAdresss.Name;
                    party.Address                     = new PostalAddress();
                    party.Address.AddressLines        = new List<string>();
                    if (!string.IsNullOrWhiteSpace(intAdresss.AddressLine1))
                    {
                        party.Address.AddressLines.Add(intAdresss.AddressLine1);
                    }
                    if (!string.IsNullOrWhiteSpace(intAdresss.AddressLine2))
                    {
                        party.Address.AddressLines.Add(intAdresss.AddressLine2);
                    }

                    if (!party.Address.AddressLines.Any())
                    {
                        party.Address.AddressLines    = null;
                    }
                    party.Address.Country             = intAdresss.CountryCode;
                    break;
                default:
                    throw new Exception("Unknown address type");
            }

            return party;
        }

        /// <summary>
        /// Fills the name and address of an existing agent. It returns without any change when the
        /// agent or the address is null or the address is invalid. The agent's Name is always
        /// overwritten. Structured and international addresses replace agt.Address with a new
        /// object. An unstructured address reuses an existing one, so fields already set on it,
        /// such as Zip or City, stay in place.
        /// </summary>
        private static void FillAgentAdress(Agent agt, AddressBase addressBase)
        {
            if (agt == null) { return; }
            if (addressBase == null) { return; }
            if (!addressBase.IsValid(true)) { return; }
            if (agt.Address == null)
            {
                agt.Address = new PostalAddress();
            }

            switch (addressBase.Type)
            {
                case AddressType.Unstructured:
                    UnstructuredAddress address = (UnstructuredAddress)addressBase;
                    agt.Name                    = address.AddressLine1;
                    agt.Address.AddressLines    = new List<string>();
                    if (!String.IsNullOrWhiteSpace(address.AddressLine2))
                    {
                        agt.Address.AddressLines.Add(address.AddressLine2);
                    }

                    if (!String.IsNullOrWhiteSpace(address.AddressLine3))
                    {
                        agt.Address.AddressLines.Add(address.AddressLine3);
                    }

                    if (!String.IsNullOrWhiteSpace(address.AddressLine4))
                    {
                        agt.Address.AddressLines.Add(address.AddressLine4);
                    }

                    // As in GetPartyAddress, an unstructured address with no further lines leaves
                    // AddressLines null.
                    if (!agt.Address.AddressLines.Any())
                    {
                        agt.Address.AddressLines = null;
                    }
                    agt.Address.Country         = address.CountryCode;
                    break;
                case AddressType.Structured:
                    ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress = (ZalroRix.Shared.Core.StructuredAddress.StructuredAddress)addressBase;
                    agt.Name                    = structuredAddress.Name;
                    agt.Address                 = new PostalAddress();
                    agt.Address.Street          = structuredAddress.StreetName;
                    agt.Address.BuildingNumber  = structuredAddress.BuildingNumber;
                    agt.Address.Zip             = structuredAddress.PostCode;
                    agt.Address.City            = structuredAddress.TownName;
                    agt.Address.Country         = structuredAddress.CountryCode;
                    break;
                case AddressType.International:
                    InternationalAddress intAdresss = (InternationalAddress)addressBase;
                    agt.Name                    = intAdresss.Name;
                    agt.Address                 = new PostalAddress();
                    agt.Address.AddressLines    = new List<string>();
                    if (!String.IsNullOrWhiteSpace(intAdresss.AddressLine1))
                    {
                        agt.Address.AddressLines.Add(intAdresss.AddressLine1);
                    }
                    if (!String.IsNullOrWhiteSpace(intAdresss.AddressLine2))
                    {
                        agt.Address.AddressLines.Add(intAdresss.AddressLine2);
                    }

                    if (!agt.Address.AddressLines.Any())
                    {
                        agt.Address.AddressLines = null;
                    }
                    agt.Address.Country         = intAdresss.CountryCode;
                    break;
                default:
                    throw new Exception("Unknown address type");
            }

        }

        /// <summary>
        /// With mustBeSwiss null, the IBAN check runs without that argument. Otherwise the given
        /// value is passed on. Only a result of IBANType.Iban causes reformatting; any other
        /// account string comes back unchanged.
        /// </summary>
        private static string GetFormattedAccount(string account, bool? mustBeSwiss = null)
        {
            if (mustBeSwiss != null)
            {
                if (account.IsIBAN((bool)mustBeSwiss) == IBANType.Iban) { return account.TransferFormat(); }
            }
            else
            {
                if (account.IsIBAN() == IBANType.Iban) { return account.TransferFormat(); }
            }
            return account;
        }

        /// <summary>
        /// Accepts ASCII letters, digits and eleven punctuation characters, space included.
        /// Accented letters return false here and are covered by IsSpecialIsoChar instead.
        /// </summary>
        public static bool isSwiftChar(char ch)
        {
            // siehe hierzu ab ca. Seite 108
            // http://www.sic.ch/dl.php/de/54a0a0b2d1a74?refetch
            if (ch >= 'a' && ch <= 'z') { return true; }
            if (ch >= 'A' && ch <= 'Z') { return true; }
            if (ch >= '0' && ch <= '9') { return true; }
            switch (ch)
            {
                case ' ': return true;
                case '/': return true;
                case '-': return true;
                case '?': return true;
                case ':': return true;
                case '(': return true;
                case ')': return true;
                case '.': return true;
                case ',': return true;
                case '+': return true;
                case '\'': return true;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Checks for membership in a fixed list of symbols and accented letters. The loop always
        /// scans the whole list; it sets the flag on a match and does not stop early.
        /// </summary>
        public static bool IsSpecialIsoChar(char ch)
        {
            bool ok = false;
            string specials = "!\"#%&*;<>÷=@_$£[]{}\\`´~"
                + "áâäçèéëìíîïñòóôöùúûüýß"
                + "ÀÁÂÄÇÈÉÊËÌÍÎÏÒÓÔÖÙÚÛÜÑ";
            for (int i = 0; i < specials.Length; i++)
            {
                if (specials[i] == ch) { ok = true; }
            }
            return ok;
        }
        /// <summary>
        /// A character is allowed in ISO 20022 text if it is either a basic character or one of the
        /// listed specials.
        /// </summary>
        public static bool IsIso20022Char(char ch)
        {
            if (isSwiftChar(ch)) { return true; }
            return IsSpecialIsoChar(ch);
        }

        /// <summary>
        /// Basic characters pass through unchanged. Listed accented letters are reduced to their
        /// base letter, for example 'é' to "e", 'ß' becomes "ss" and '&amp;' becomes "+". Listed
        /// specials without a mapping, such as '!', become ".". A character in neither list also
        /// ends up as "." through the final check, because only the first character of the result
        /// is tested.
        /// </summary>
        public static string Convert2Iso20022Char(char ch)
        {
            string res = ch.ToString();
            if (IsSpecialIsoChar(ch))
            {
                bool ok = false;
                switch (ch)
                {
                    case 'á':
                    case 'â':
                    case 'ä':
                        res = "a";
                        ok = true;
                        break;
                    case 'ç':
                        res = "c";
                        ok = true;
                        break;
                    case 'è':
                    case 'é':
                    case 'ë':
                        res = "e";
                        ok = true;
                        break;
                    case 'ì':
                    case 'í':
                    case 'î':
                    case 'ï':
                        res = "i";
                        ok = true;
                        break;
                    case 'ñ':
                        res = "n";
                        ok = true;
                        break;
                    case 'ò':
                    case 'ó':
                    case 'ô':
                    case 'ö':
                        res = "o";
                        ok = true;
                        break;
                    case 'ù':
                    case 'ú':
                    case 'û':
                    case 'ü':
                        res = "u";
                        ok = true;
                        break;
                    case 'ý':
                        res = "y";
                        ok = true;
                        break;
                    case 'ß':
                        res = "ss";
                        ok = true;
                        break;
                    case 'À':
                    case 'Á':
                    case 'Â':
                    case 'Ä':
                        res = "A";
                        ok = true;
                        break;
                    case 'Ç':
                        res = "C";
                        ok = true;
                        break;
                    case 'È':
                    case 'É':
                    case 'Ê':
                    case 'Ë':
                        res = "E";
                        ok = true;
                        break;
                    case 'Ì':
                    case 'Í':
                    case 'Î':
                    case 'Ï':
                        res = "I";
                        ok = true;
                        break;
                    case 'Ò':
                    case 'Ó':
                    case 'Ô':
                    case 'Ö':
                        res = "O";
                        ok = true;
                        break;
                    case 'Ù':
                    case 'Ú':
                    case 'Û':
                    case 'Ü':
                        res = "U";
                        ok = true;
                        break;
                    case 'Ñ':
                        res = "N";
                        ok = true;
                        break;
                    case '&':
                        res = "+";
                        ok = true;
                        break;
                }
                // Reached for special characters that have no case in the switch.
                if (!ok) { res = "."; }
            }
            // vorsichtshalber
            if (!IsIso20022Char(res[0])) { res = "."; }
            return res;
        }

        /// <summary>
        /// Null input returns null and empty input returns "". The output can be longer than the
        /// input because 'ß' expands to two characters. The result is built by repeated string
        /// concatenation, one character at a time.
        /// </summary>
        public static string Convert2Iso20022Text(string text)
        {
            if (text == null) { return text; }
            string res = "";

            foreach (char ch in text)
            {
                res += Convert2Iso20022Char(ch);
            }

            return res;
        }
        /// <summary>
        /// Converts the elements in place. res is the same array as texts, so the caller's array is
        /// overwritten and then returned. Null elements stay null.
        /// </summary>
        public static string[] Convert2Iso20022Text(string[] texts)
        {
            if (texts == null) { return texts; }
            string[] res = texts;
            for (int i = 0; i < texts.Length; i++)
            {
                res[i] = Convert2Iso20022Text(texts[i]);
            }
            return res;
        }

        /// <summary>
        /// Reads a pain.001 Document from raw XML bytes with XmlSerializer. StreamReader detects
        /// the encoding from a byte order mark and otherwise reads UTF-8. Input that does not match
        /// the Document type makes Deserialize throw InvalidOperationException. Closing the reader
        /// also closes the memory stream.
        /// </summary>
        public static Document DeserializeObject(byte[] xmlData)
    {

        MemoryStream stream = new MemoryStream(xmlData);

        XmlSerializer serializer = new XmlSerializer(typeof(Document));

        TextReader reader = new StreamReader(stream);
        Document result = (Document)serializer.Deserialize(reader);
        reader.Close();
        return result;
    }
        /// <summary>
        /// Same steps as DeserializeObject, but for the pain.008 document type.
        /// </summary>
        public static Pain008.Document_CH_pain008 DeserializeObjectPain008(byte[] xmlData)
        {

            MemoryStream stream = new MemoryStream(xmlData);

            XmlSerializer serializer = new XmlSerializer(typeof(Pain008.Document_CH_pain008));

            TextReader reader = new StreamReader(stream);
            Pain008.Document_CH_pain008 result = (Pain008.Document_CH_pain008)serializer.Deserialize(reader);
            reader.Close();
            return result;
        }

        private static PaymentDocument GetPaymentDocument(string msgId)
        {
            // kreieren eines Dummys, der korrekt die Identifikation anzeigt.
            PaymentDocument result = new PaymentDocument();
            // der Dummy kriegt eine Identification, die beim
            // Writev1 übr den Variablen Teil die Standard-XML-Namespaces ausgibt
            // und im übrigen aus der angegebenen Identifikation besteht

            result.Identifier = new IdentifierPainDocument() { MsgId = msgId }.Serialize(null);

            // Local time is used here. The same value is stored as ALevelCreDtTm.
            result.CreatedAt = DateTime.Now;

            // The mandator name is cut to 70 characters. Product title and program version from
            // the user context go into the initiator's contact details.
            result.Initiator = new InitiatingParty() { Name = StringEx.Left(UserContext.Instance.CurrentMandatorName, 70), ContactDetails = new NameOther() { Name = UserContext.Instance.ProductTitle, Other = UserContext.Instance.ProgramVersion } };

            return result;
        }

        /// <summary>
        /// Returns true only when all six checks pass: the account is non-blank and an IBAN, the
        /// BIC is non-blank, the currency is exactly "EUR", FeeNoDispute is set, there is no extra
        /// bank instruction, and the country is a SEPA country. An empty country counts as passing.
        /// Account and BIC must not be null, because they are trimmed. For example, a valid IBAN
        /// and BIC with "EUR", FeeNoDispute and no instruction gives true; the same record with
        /// "CHF" gives false.
        /// </summary>
        private  static bool IsAuslandSepa(string account, string bic, string currency, ZalroRix.Shared.Core.PaymentFlag flags, string moreInstr, string country)
        {
            bool qualifiesForSepa = true;
            bool accountOk       = qualifiesForSepa;
            bool countryOk       = qualifiesForSepa;
            bool bicOk           = qualifiesForSepa;
            bool currOk          = qualifiesForSepa;
            bool shareFlagOk     = qualifiesForSepa;
            bool moreInstrOk     = qualifiesForSepa;

            if (account.Trim().Length > 0)
            {
                if (account.IsIBAN() != IBANType.Iban)
                {
                    accountOk = false;
                }
            }
            else
            {
                accountOk = false;
            }

            if (bic.Trim().Length == 0)
            {
                bicOk = false;
            }

            if (currency != "EUR")
            {
                currOk = false;
            }

            if ((flags & ZalroRix.Shared.Core.PaymentFlag.FeeNoDispute) != ZalroRix.Shared.Core.PaymentFlag.FeeNoDispute)
            {
                shareFlagOk = false;
            }

            if(!string.IsNullOrEmpty(moreInstr))
            {
                moreInstrOk = false;
            }

            if (!string.IsNullOrEmpty(country))
            {
                countryOk = Sellaza.Welletro.DocumentHandler.Resources.SepaData.IsSepaCountry(country);
            }

            if (accountOk && currOk && bicOk && shareFlagOk && moreInstrOk && countryOk)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replacing CRLF first turns each Windows line break into one space instead of two.
        /// Trimming happens before the length cut, so a cut result can still end in a space. For
        /// example, "A\r\nB" with maxLength 140 gives "A B". The input must not be null.
        /// </summary>
        private static string RemoveLineFeeds(string messageWithCRLF, int maxLength)
        {
            string result = messageWithCRLF.Replace("\r\n", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\r", " ");
            result = result.Trim();
            if (result.Length > maxLength)
            {
                result = result.Substring(0, maxLength);
            }

            return result;
        }
        /// <summary>
        /// PRIO always comes before NORETRY, so both bits give "PRIO,NORETRY". No bit gives null
        /// rather than an empty string.
        /// </summary>
        private static string GetDbtrAgtInstructions(Aos aos)
        {
            string result = string.Empty;

            if ((aos & Aos.EZAG_PRIO) == Aos.EZAG_PRIO)
            {
                result = "PRIO";
            }

            if ((aos & Aos.EZAG_NORETRY) == Aos.EZAG_NORETRY)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += ",";
                }

                result += "NORETRY";
            }

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }

            return result;
        }

        // nicht in die Version 6 lassen, da sonst Zeichenkodierungsfehler
        // wegen des Null-Encoders
        public static Encoding  EncodingPain001 = new UTF8Encoding(false);
        /// <summary>
        /// Only HIGH changes the output, by marking each transaction as express; NORM writes no
        /// priority.
        /// </summary>
        public enum Priority
        {
            NORM,
            HIGH
        }
        /// <summary>
        /// Each name except the last two is written as-is as the proprietary debtor account type.
        /// NOA_BatchBooking is written as "NOA" with batch booking forced on. Null (99) writes no
        /// account type and leaves batch booking unset.
        /// </summary>
        public enum Notification
        {
            NOA,
            SIA,
            CND,
            CWD,
            NOA_BatchBooking,
            //Notified booking with batch booking,  The debitor notified that he will debit the account of
            //the creditor or its agent for the amount indicated in the payment by another means, for example
            //:through a direct debit or corporate card payment.
            //The debitor's bank does not need to submit an advice of debit for this particular payment instruction.
            //Payments, that are presented to the financial institution with this code always constitute normal financial
            //institution transfers - never recurring direct debits.
            Null = 99
        }
    }
}
