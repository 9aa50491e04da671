/*
 * Parses a fixed-width FIOP payment file, one line per record, and reports each record to an
 * IPaymentCallbacks sink. The first non-empty record's leading 60 characters are also checked as a
 * header, which yields the PaymentDocument callback. Each record is then decoded from fixed
 * offsets into a Transaction and routed by its type code to the ESR, PC, domestic/international or
 * money-order callback. The first format error is reported through EndOfFile with that error, and
 * reading stops there. A completed pass reports the accumulated Total and then a plain EndOfFile;
 * errors thrown by callbacks are rethrown to the caller wrapped in an Exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Liest ein Fiop-File
    /// </summary>
    internal class DalderioFiopReader : IReader
    {
        /// <summary>
        /// Upper bound on a record's length; with the running offsets the last field (BIC) ends at
        /// 706, so up to 44 trailing characters are tolerated.
        /// </summary>
        private const int MaxRecordSize = 750;
        /// <summary>
        /// Lower bound on a record's length. At 356 characters a record reaches just into the city
        /// field of the address block that starts at offset 240, which GetAddress then reads to the
        /// end of the line.
        /// </summary>
        private const int MinRecordSize = 356;

        /// <summary>
        /// Set once the first record has passed the header checks, so later records skip straight
        /// to the transaction fields at offset 60.
        /// </summary>
        private bool headerExecuted;
        private readonly IPaymentCallbacks callbacks;
        /// <summary>
        /// True once an error has been passed to EndOfFile or a callback has failed. The finally
        /// block reads it to avoid a second, error-free EndOfFile call.
        /// </summary>
        private bool earlyExit;

        public DalderioFiopReader(IPaymentCallbacks cb) 
        {
           
            // Reset again at the start of each ReadStream, so the reader can be reused for another
            // stream.
            earlyExit = false;
            callbacks = cb;
        }

        /// <summary>
        /// Reads records until the stream ends or the first error. culture and
        /// defaultClearingNumber are accepted but not read here; fileName is not read either. When
        /// rewind is true the stream is seeked back to 0 afterwards, whatever the outcome, so it
        /// must be seekable then.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Per-call state is reset here because the same instance may have parsed an
                // earlier stream.
                headerExecuted = false;
                earlyExit = false;
                string info;

                int recordNr = 0;

                string @record;
                int iPos;
                string strTest;
                TransactionType transType = TransactionType.Unknown;
                var creditorAccount = string.Empty;
                var debtorIn = new Address();
                var iban = string.Empty;
                var creditorIn = new Address();
                var paymentIn = new List<string>();
                var bic = string.Empty;
                // The running count and sum passed to callbacks.Total. That callback is reached
                // only if every record is processed without an early return.
                var total = new Total { NumberOfTransactions = 0, TotalAmount = decimal.Zero};

                // Each NextRecord call returns one non-empty line and increments recordNr, so
                // error messages carry 1-based numbers that skip blank lines.
                using (var sr = new NoCloseStreamReader(input, Encoding.Default))
                {
                    for (record = NextRecord(sr, ref recordNr);
                        record != null;
                        record = NextRecord(sr, ref recordNr))
                    {
                        // The length checks run before any field is read, so every later fixed
                        // offset up to 355 lies inside the record.
                        if (record.Length > MaxRecordSize)
                        {
                            info = string.Format(
                                "Incorrect FIOP format. Record {0}. Record maximum line size can be {1} bytes. Real record line size is {2} bytes.",
                                recordNr, MaxRecordSize, record.Length);
                            EarlyExit(new Error("E1349", info, null,
                                string.Format("{0}/{1}", record.Length, MaxRecordSize), recordNr));
                            return;
                        }
                        if (record.Length < MinRecordSize)
                        {
                            info = string.Format(
                                "Incorrect FIOP format. Record {0}. Record line size must be {1} bytes. Real record line size is {2} bytes.",
                                recordNr, MinRecordSize, record.Length);
                            EarlyExit(new Error("E1315", info, null,
                                string.Format("{0}/{1}", record.Length, MinRecordSize), recordNr));
                            return;
                        }
                        iPos = 0;
                        

                        // All per-record fields are reset so values from the previous record
                        // cannot leak into this one.
                        strTest = string.Empty;
                        transType = TransactionType.Unknown;
                        creditorAccount = string.Empty;
                        iban = string.Empty;
                        debtorIn = new Address();
                        creditorIn = new Address();
                        paymentIn = new List<string>();
                        bic = string.Empty;
                        // Only the first record is validated as a header; on later records the
                        // characters before offset 60 are not read at all.
                        if (!headerExecuted)
                        {
                            // The header fields follow one another from offset 0: 'F' (1),
                            // customer (4), CUST_ID (4), OP_SYSTEM (4), RECTYPE (4), LOG_ID (6),
                            // an unchecked 4-character field, two zero counters (6 and 10), then
                            // 17 skipped characters, which ends at 60.
                            strTest = @record.StrToken(1, ref iPos, true);
                            if (strTest != "F")
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Record starts not with constant 'F'. Value = '{1}'",
                                    recordNr, strTest);
                                EarlyExit(new Error("E1350", info, null, strTest, recordNr));
                                return;
                            }
                            strTest = @record.StrToken(4, ref iPos, true);
                            if (string.IsNullOrEmpty(strTest))
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Customer field can not be empty", recordNr);
                                EarlyExit(new Error("E1351", info, recordNr));
                                return;
                            }
                            // The customer field becomes the initiating party's name; the document
                            // is stamped with the local time of parsing.
                            var d = new PaymentDocument
                            {
                                CreatedAt = DateTime.Now,
                                Type = FileFormat.Fiop.ToString(),
                                Initiator = new InitiatingParty { Name = strTest }
                            };

                            var infoList = new KeyValueList();

                            // CUST_ID
                            strTest = @record.StrToken(4, ref iPos, true);
                            infoList.Add("Mandant", strTest);

                            // OP_SYSTEM
                            strTest = @record.StrToken(4, ref iPos, true);
                            infoList.Add("OPSystem", strTest);

                            // RECTYPE
                            strTest = @record.StrToken(4, ref iPos, true);
                            if (strTest != "1000")
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Recordtype is not '1000'. Value = '{1}'",
                                    recordNr, strTest);
                                EarlyExit(new Error("E1352", info, null, strTest, recordNr));
                                return;
                            }

                            // LOG_ID
                            strTest = @record.StrToken(6, ref iPos, true);
                            infoList.Add("LogId", strTest);

                            // The three collected header values are attached to the document as
                            // serialized key/value pairs before it is handed to
                            // callbacks.Document.
                            d.AdditionalInfo = infoList.Serialize();

                            // The first token here is read only to step over its four characters.
                            strTest = @record.StrToken(4, ref iPos, true);
                            strTest = @record.StrToken(6, ref iPos, true);
                            if (strTest != "000000")
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Record count is not '000000'. Value = '{1}'", recordNr,
                                    strTest);
                                EarlyExit(new Error("E1353", info, null, strTest, recordNr));
                                return;
                            }
                            strTest = @record.StrToken(10, ref iPos, true);
                            if (strTest != "0000000000")
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Record count is not '0000000000'. Value = '{1}'",
                                    recordNr, strTest);
                                EarlyExit(new Error("E1354", info, null, strTest, recordNr));
                                return;
                            }
                            // 43 + 17 = 60, where the transaction fields begin.
                            iPos += 17;

                            // Callback failures are wrapped so the outer handler can tell them
                            // apart from parse errors: they are rethrown to the caller instead of
                            // being reported as E9999.
                            try
                            {
                                callbacks.Document(d);
                            }
                            catch (Exception e)
                            {
                                throw new CallbackException(e);
                            }
                            headerExecuted = true;
                        }
                        iPos = 60;

                        var trans = new Transaction();
                        // The count is raised before the record is validated. Any later error in
                        // this record returns early, so Total is not reported with that count.
                        total.NumberOfTransactions++;
                        // The type code is read first, out of order, from offset 149. By the
                        // running offsets it lies in the six characters that are later skipped as
                        // reserve.
                        iPos = 149;
                        strTest =
                            @record.StrToken(
                                6, ref iPos, true);
                        switch (strTest)
                        {
                            case "BA":
                                transType = TransactionType.BA;
                                break;
                            case "ESR":
                                transType = TransactionType.ESR;
                                break;
                            case "PC":
                                transType = TransactionType.PC;
                                break;
                            case "IPI":
                                transType = TransactionType.IPI;
                                break;
                            case "ZA":
                                transType = TransactionType.ZA;
                                break;
                            default:
                                transType = TransactionType.Unknown;
                                break;
                        }
                        // Any code other than BA, ESR, PC, IPI or ZA stops the file with E1355.
                        if (transType == TransactionType.Unknown)
                        {
                            info = string.Format("Incorrect FIOP format. Record {0}. Unknown transaction type. Value = '{1}'",
                                recordNr, strTest);
                            EarlyExit(new Error("E1355", info, null, strTest, recordNr));
                            return;
                        }

                        // Back to offset 60, the value date in dd.MM.yyyy form, for example
                        // 31.12.2024. Any other layout stops the file with E1019.
                        iPos = 60;
                        strTest =
                            @record.StrToken(
                                10, ref iPos, true);
                        DateTime dt;
                        if (!DateTime.TryParseExact(strTest, "dd.MM.yyyy", 
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        {
                            info = string.Format(
                                "Incorrect FIOP format. Record {0}. Value date is not valid. Value = '{1}'",
                                recordNr, strTest);
                            EarlyExit(new Error("E1019", info, null, strTest, recordNr));
                            return;
                        }
                        trans.ValueDate = dt;

                        //deliverMode
                        strTest =
                            @record.StrToken(
                                1, ref iPos, true);
                        //payType
                        strTest =
                            @record.StrToken(
                                1, ref iPos, true);
                        // Pay type "1" marks the transaction as a salary payment in both purpose
                        // fields; other values leave them unset.
                        if (strTest == "1")
                        {
                            trans.CategoryPurpose = CategoryPurposeCode.SalaryPayment;
                            trans.Purpose = PurposeCode.SalaryPayment;
                        }
                        //slip#
                        strTest =
                            @record.StrToken(
                                20, ref iPos, true);
                        //vendor#
                        strTest =
                            @record.StrToken(
                                30, ref iPos, true);

                        //Betrag/Currency
                        strTest =
                            @record.StrToken(
                                11, ref iPos, true);
                        // The 11-character amount must pass IsNumeric before GetAmount checks its
                        // length and scales it by two implied decimals.
                        if (!strTest.IsNumeric())
                        {
                            info = string.Format("Incorrect FIOP format. Record {0}. Amount is not numeric. Value = '{1}'",
                                recordNr,
                                strTest);
                            EarlyExit(new Error("E1010", info, null, strTest, recordNr));
                            return;
                        }

                        DecimalResult decRes = GetAmount(strTest, 11, 2, recordNr);
                        if (decRes.HasError)
                        {
                            // EarlyExit only sets earlyExit and notifies the callbacks, so the
                            // following check performs the actual return.
                            EarlyExit(decRes.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        trans.Amount = decRes.Value;
                        trans.Currency = "CHF"; // always
                        // The total is accumulated here, before the sign field is read, so it sums
                        // the unsigned amounts.
                        total.TotalAmount += trans.Amount;
                        //Sollhabenkennzeichen
                        strTest =
                            @record.StrToken(
                                1, ref iPos, true);
                        // A "-" in the sign field negates the transaction's amount; any other
                        // value leaves it positive.
                        if (strTest == "-")
                        {
                            trans.Amount *= decimal.MinusOne;
                        }
                        //Orig. Amount
                        strTest =
                            @record.StrToken(
                                11, ref iPos, true);
                        //Ausgabecode
                        strTest =
                            @record.StrToken(
                                1, ref iPos, true);
                        //TransfCurrency
                        strTest =
                            @record.StrToken(
                                3, ref iPos, true);
                        // TransferCurrency is only set when the three-character field is
                        // non-empty; the booking currency stays CHF.
                        if (!string.IsNullOrEmpty(strTest))
                        {
                            trans.TransferCurrency = strTest;
                        }
                        //reserve
                        iPos += 6;
                        // Spesenteiler
                        strTest =
                            @record.StrToken(
                                10, ref iPos, true);
                        // Only IPI records need a charge bearer. It must be OUR, BEN or SHA,
                        // otherwise E1356 (empty) or E1357 (unknown) applies; all other types get
                        // Undefined.
                        if (transType == TransactionType.IPI)
                        {
                            if (string.IsNullOrEmpty(strTest))
                            {
                                info = string.Format(
                                    "Incorrect FIOP format. Record {0}. Charge bearer for IPI payment required.",
                                    recordNr);
                                EarlyExit(new Error("E1356", info, recordNr));
                                return;
                            }
                            switch (strTest)
                            {
                                case "OUR":
                                    trans.ChargeBearer = Expenses.Our;
                                    break;
                                case "BEN":
                                    trans.ChargeBearer = Expenses.Benificiare;
                                    break;
                                case "SHA":
                                    trans.ChargeBearer = Expenses.Shared;
                                    break;
                                default:
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Unknown charge bearer type for IPI payment. Value = '{1}'",
                                        recordNr, strTest);
                                    EarlyExit(new Error("E1357", info, null, strTest, recordNr));
                                    return;
                            }
                        }
                        else
                        {
                            trans.ChargeBearer = Expenses.Undefined;
                        }

                        // Wechselkurs
                        strTest =
                            @record.StrToken(
                                11, ref iPos, true);
                        // The exchange rate is only taken when the field is numeric and Int32Token
                        // reads it as non-zero, so an all-zero field leaves ExchangeRate unset. It
                        // has six implied decimals: a parsed value of 1234567 becomes 1.234567.
                        if (strTest.IsNumeric() && FlatTextParser.Int32Token("ExchangeRate", strTest) != 0)
                        {
                            decRes = GetAmount(strTest, 11, 6, recordNr);
                            if (decRes.HasError)
                            {
                                EarlyExit(decRes.Error);
                            }
                            if (earlyExit)
                            {
                                return;
                            }
                            trans.ExchangeRate = decRes.Value;
                        }

                        strTest =
                            @record.StrToken(
                                27, ref iPos, true);
                        // The 27-character reference is required for ESR and is only used for ESR,
                        // where it becomes a structured creditor reference; for other types it is
                        // read and discarded.
                        if (transType == TransactionType.ESR && string.IsNullOrEmpty(strTest))
                        {
                            info = string.Format(
                                "Incorrect FIOP format. Record {0}. Reference number is required for ESR payment.",
                                recordNr);
                            EarlyExit(new Error("E1720", info, null, strTest, recordNr));
                            return;
                        }
                        if (!string.IsNullOrEmpty(strTest) && transType == TransactionType.ESR)
                        {
                            trans.PaymentReason = new PaymentInformationStructured
                            {
                                CreditorRefInfo = new CreditorReferenceInfo
                                {
                                    Reference = strTest
                                }
                            };
                        }

                        // Two characters are skipped, placing the 35-character creditor account
                        // field at 205 and the first address block at 240.
                        iPos += 2;
                        // Konto/Clearing Zahlungsempfaenger
                        creditorAccount =
                            @record.StrToken(
                                35, ref iPos, true);
                        //Zahlungsempfaenger Name/Adresse
                        debtorIn = GetAddress(@record, ref iPos);

                        // From here the optional tail fields use absolute offsets, each guarded by
                        // the record's length, because a record may end anywhere between 356 and
                        // 750.
                        iPos = 380;
                        if (@record.Length > iPos)
                        {
                            // A full 35-character IBAN is read only when the record extends beyond
                            // 415. For example, a 400-character record uses the single-argument
                            // overload from 380 instead.
                            if (@record.Length > iPos + 35)
                            {
                                iban = @record.StrToken(35, ref iPos, true);
                            }
                            else
                            {
                                iban = @record.StrToken(ref iPos);
                            }
                        }
                        // The second address block, read as creditorIn, spans 415 to 555. A record
                        // that ends at or before 415 leaves it empty, so HasData is false.
                        iPos = 415;
                        if (@record.Length > iPos)
                        {
                            creditorIn = GetAddress(@record, ref iPos);
                        }
                        // Up to four 35-character message lines occupy 555 to 695.
                        iPos = 555;

                        // Message Line
                        paymentIn = GetMessage(@record, ref iPos);
                        // Message lines become an unstructured reason, joined by ", ", only when
                        // no ESR reference was set above.
                        if (paymentIn.Any() && trans.PaymentReason == null)
                        {
                            trans.PaymentReason = new PaymentInformationUnstructured
                            {
                                Value = string.Join(", ", paymentIn.ToArray())
                            };                    
                        }
                        // The BIC is 11 characters at 695; a shorter tail is read with the
                        // single-argument overload.
                        iPos = 695;
                        if (@record.Length > iPos)
                        {
                            if (@record.Length > iPos + 11)
                            {
                                bic = @record.StrToken(11, ref iPos, true);
                            }
                            else
                            {
                                bic = @record.StrToken(ref iPos);
                            }
                        }

                        // Routing depends on the type. ESR and PC need the account field. BA uses
                        // it as a clearing number and needs the IBAN and the second address. IPI
                        // uses it as the IBAN and needs both addresses, plus a BIC abroad. ZA is
                        // passed on without checks.
                        switch (transType)
                        {
                            case TransactionType.ESR:
                            case TransactionType.PC:
                                if (string.IsNullOrEmpty(creditorAccount))
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Creditor account is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1207", info, null, strTest, recordNr));
                                    return;
                                }
                                // With an IBAN and a second address present, the IBAN becomes the
                                // creditor account and the second address the creditor. The
                                // 35-character account field moves to the agent's Other Id, with
                                // the first address as the agent. Otherwise the account field and
                                // the first address describe the creditor directly.
                                if (!string.IsNullOrEmpty(iban) && creditorIn.HasData())
                                {
                                    trans.CreditorAccount = iban;
                                    trans.Creditor = new Party();
                                    FillAddress(creditorIn, trans.Creditor);
                                    trans.CreditorAgent = new Agent
                                    {
                                        Other = new Identification<string>
                                        {
                                            Id = creditorAccount
                                        }
                                    };
                                    FillAddress(debtorIn, trans.CreditorAgent);
                                }
                                else
                                {
                                    trans.CreditorAccount = creditorAccount;
                                    trans.Creditor = new Party();
                                    FillAddress(debtorIn, trans.Creditor);
                                }
                                try
                                {
                                    if (transType == TransactionType.ESR)
                                    {
                                        callbacks.EsrPayment(trans);
                                    }
                                    else
                                    {
                                        callbacks.PcPayment(trans);
                                    }
                                }
                                catch (Exception e)
                                {
                                    throw new CallbackException(e);
                                }

                                break;

                            case TransactionType.BA:
                                if (string.IsNullOrEmpty(creditorAccount))
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Clearing number is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1201", info, null, strTest, recordNr));
                                    return;
                                }

                                if (trans.CreditorAgent == null)
                                {
                                    trans.CreditorAgent = new Agent();
                                }
                                // For BA the account field is the agent's clearing number and the
                                // first address block is the agent's address.
                                trans.CreditorAgent.Csi = creditorAccount;
                                FillAddress(debtorIn, trans.CreditorAgent);
                                if (string.IsNullOrEmpty(iban))
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Creditor account is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1207", info, null, strTest, recordNr));
                                    return;
                                }
                                trans.CreditorAccount = iban;
                                // A BA record with an IBAN but an empty second address block stops
                                // with E1218.
                                if (!creditorIn.HasData())
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Creditor address is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1218", info, null, strTest, recordNr));
                                    return;
                                }
                                trans.Creditor = new Party();
                                FillAddress(creditorIn, trans.Creditor);
                                try
                                {
                                    callbacks.ChIntPayment(trans, PaymentCountry.HomeCountry);
                                }
                                catch (Exception e)
                                {
                                    throw new CallbackException(e);
                                }

                                break;

                            case TransactionType.IPI:
                                if (string.IsNullOrEmpty(creditorAccount))
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. IBAN is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1216", info, null, strTest, recordNr));
                                    return;
                                }

                                if (!creditorIn.HasData())
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Creditor address is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1218", info, null, strTest, recordNr));
                                    return;
                                }
                                if (!debtorIn.HasData())
                                {
                                    info = string.Format(
                                        "Incorrect FIOP format. Record {0}. Creditor agent address is required for {1} payment.",
                                        recordNr,
                                        transType);
                                    EarlyExit(new Error("E1203", info, null, strTest, recordNr));
                                    return;
                                }
                                // The account is upper-cased before its country prefix is tested.
                                // For example, "ch93…" becomes "CH93…" and is routed as
                                // HomeCountry.
                                trans.CreditorAccount = creditorAccount.ToUpper();
                                trans.Creditor = new Party();
                                FillAddress(creditorIn, trans.Creditor);
                                trans.CreditorAgent = new Agent();
                                FillAddress(debtorIn, trans.CreditorAgent);
                                // CH and LI accounts go to the home-country callback without a
                                // BIC; any other prefix needs a non-blank BIC, otherwise E1200
                                // applies.
                                if (trans.CreditorAccount.StartsWith("CH") ||
                                    trans.CreditorAccount.StartsWith("LI"))
                                {
                                    try
                                    {
                                        callbacks.ChIntPayment(trans, PaymentCountry.HomeCountry);
                                    }
                                    catch (Exception e)
                                    {
                                        throw new CallbackException(e);
                                    }

                                }
                                else
                                {
                                    if (bic.IsNullOrWhiteSpace())
                                    {
                                        info = string.Format(
                                            "Incorrect FIOP format. Record {0}. BIC is required for {1} payment (foreign country).",
                                            recordNr,
                                            transType);
                                        EarlyExit(new Error("E1200", info, null, strTest, recordNr));
                                        return;
                                    }
                                    trans.CreditorAgent.Bic = bic;
                                    try
                                    {
                                        callbacks.ChIntPayment(trans, PaymentCountry.ForeignCountries);
                                    }
                                    catch (Exception e)
                                    {
                                        throw new CallbackException(e);
                                    }
                                }
                                break;

                            case TransactionType.ZA:
                                // ZA records are not validated further; the account field and the
                                // first address block become the creditor as they are.
                                trans.CreditorAccount = creditorAccount;
                                trans.Creditor = new Party();
                                FillAddress(debtorIn, trans.Creditor);
                                try
                                {
                                    callbacks.MoneyOrder(trans);
                                }
                                catch (Exception e)
                                {
                                    throw new CallbackException(e);
                                }

                                break;
                        }
                    }
                }
                // Reached only after the loop ends without an early return, so Total is not
                // reported for a file that stopped on an error.
                try
                {
                    callbacks.Total(total);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            catch (CallbackException exc)
            {
                earlyExit = true;
                throw new Exception("Error processing data", exc.Inner);
            }
            catch (Exception exc)
            {
                // Any other exception, such as a malformed token, is reported as E9999 through
                // EndOfFile and is not rethrown, unless that callback itself fails.
                try
                {
                    EarlyExit(new Error("E9999", exc.ToText()));
                }
                catch (CallbackException stopExc)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", stopExc.Inner);
                }
            }
            finally
            {
                // The plain EndOfFile is skipped when an error was already sent with EndOfFile or
                // a callback failed, so success and error end notifications do not both reach the
                // sink.
                if (!earlyExit)
                {
                    callbacks.EndOfFile();                 
                }
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        // liest die naechste nicht leere Zeile aus dem File
        private string NextRecord(StreamReader sr, ref int recordCounter)
        {
            if (sr.EndOfStream)
            {
                return null;
            }
            var sb = new StringBuilder();
            // Both CR and LF end a line, so a CRLF pair produces an empty line in between, which
            // this outer loop skips. A file of only blank lines returns null and counts no record.
            while (!sr.EndOfStream)
            {
                sb.Length = 0;
                while (!sr.EndOfStream)
                {
                    var c = (char)sr.Read();
                    if (c == '\r' || c == '\n')
                    {
                        break;
                    }
                    sb.Append(c);
                }
                if (sb.Length != 0)
                {
                    var retVal = sb.ToString();
                    // The counter is raised only for non-empty lines, which is what the record
                    // numbers in error messages refer to.
                    recordCounter++;
                    return retVal;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an error when the text is not exactly length characters long. Otherwise it
        /// parses the text with FlatTextParser.DecTokenR and divides the result by 10^afterComma.
        /// For example, a parsed 12345 with two decimals gives 123.45.
        /// </summary>
        private DecimalResult GetAmount(string value, int length, int afterComma, int recordCounter)
        {
            var retVal = new DecimalResult();
            // The length check enforces the fixed field width; a shorter token, for example one
            // reduced by trimming, is rejected with E1010.
            if (value.Length != length)
            {
                retVal.Error = new Error("E1010", string.Format("Incorrect FIOP format. Record {0}. Amount has wrong format. Value = '{1}'",
                                              recordCounter, value));
                return retVal;
            }
            retVal = FlatTextParser.DecTokenR("ExchangeRate", value, '.');
            if (retVal.HasError)
            {
                return retVal;
            }

            if (afterComma > 0)
            {
                // Math.Pow gives a double, converted to decimal; for the 2 and 6 used here it is
                // exactly 100 and 1000000.
                var k = (decimal)Math.Pow(10, afterComma);
                retVal.Value = retVal.Value / k;
            }
            return retVal;
        }

        /// <summary>
        /// Reads one 140-character address block from iPos: name, two address lines and city of 35,
        /// 35 and 25 characters, with a 10-character zip after the lines. It leaves iPos after the
        /// block.
        /// </summary>
        private Address GetAddress(string @record, ref int iPos)
        {
            var retVal = new Address
            {
                Name = @record.StrToken(35, ref iPos, true),
                Addressline1 = @record.StrToken(35, ref iPos, true),
                Addressline2 = @record.StrToken(35, ref iPos, true),
                Zip = @record.StrToken(10, ref iPos, true)
            };
            // When fewer than 25 characters remain, the city is read with the single-argument
            // overload instead of a fixed width. This lets a 356-character record, with its city
            // starting at 355, pass.
            if (@record.Length >= iPos + 25)
            {
                retVal.City = @record.StrToken(25, ref iPos, true);
            }
            else
            {
                retVal.City = @record.StrToken(ref iPos);
            }
            return retVal;
        }

        /// <summary>
        /// Copies an address into a party; an empty address or a null party leaves the target
        /// unchanged.
        /// </summary>
        private void FillAddress(Address adr, Party p)
        {
            if (!adr.HasData() || p == null)
            {
                return;
            }
            p.Name = adr.Name;
            p.Address = FillAddress(adr);
        }

        /// <summary>
        /// Same as the Party overload, but for an agent.
        /// </summary>
        private void FillAddress(Address adr, Agent a)
        {
            if (!adr.HasData() || a == null)
            {
                return;
            }
            a.Name = adr.Name;
            a.Address = FillAddress(adr);
        }

        private PostalAddress FillAddress(Address adr)
        {
            var retVal = new PostalAddress
            {
                Zip = adr.Zip,
                City = adr.City
            };

            if (!string.IsNullOrEmpty(adr.Addressline1) && string.IsNullOrEmpty(adr.Addressline2))
            {
                retVal.Street = adr.Addressline1;
                return retVal;
            }
            if (!string.IsNullOrEmpty(adr.Addressline2) && string.IsNullOrEmpty(adr.Addressline1))
            {
                retVal.Street = adr.Addressline2;
                return retVal;
            }
            if (!string.IsNullOrEmpty(adr.Addressline1) && !string.IsNullOrEmpty(adr.Addressline1))
            {
                retVal.AddressLines = new List<string> {adr.Addressline1, adr.Addressline2};
            }
            return retVal;
        }

        /// <summary>
        /// Collects up to four message lines from iPos. A blank 35-character line is skipped
        /// without stopping, while the first tail of 35 characters or fewer is read to the end and
        /// ends the loop.
        /// </summary>
        private List<string> GetMessage(string record, ref int iPos)
        {
            var retVal = new List<string>();
            for (var k = 0; k < 4; k++)
            {
                // A record that ends before the message area yields an empty list, which leaves
                // the payment reason unset.
                if (iPos >= record.Length) break;
                string s;
                if (record.Length > iPos + 35)
                {
                    s = record.StrToken(35, ref iPos, true);
                    if (!string.IsNullOrEmpty(s))
                    {
                        retVal.Add(s);
                    }
                }
                else
                {
                    s = record.StrToken(ref iPos);
                    if (string.IsNullOrEmpty(s))
                    {
                        break;
                    }
                    retVal.Add(s);
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Marks the reader as stopped and delivers the single error through the error overload of
        /// EndOfFile. A failure there is wrapped as a CallbackException so it reaches the caller
        /// rather than being reported again as E9999.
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

        /// <summary>
        /// Holds one raw address block exactly as read from the record, before it is mapped to a
        /// Party or Agent.
        /// </summary>
        private class Address
        {
            public string Name { get; set; }
            public string Addressline1 { get; set; }
            public string Addressline2 { get; set; }
            public string Zip { get; set; }
            public string City { get; set; }
            
            /// <summary>
            /// True when any of the five fields is non-empty. It decides whether an address counts
            /// as present for the required-address checks and for FillAddress.
            /// </summary>
            public bool HasData()
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(Addressline1))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(Addressline2))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(Zip))
                {
                    return true;
                }
                return !string.IsNullOrEmpty(City);
            }
        }

        /// <summary>
        /// Record type codes accepted at offset 149; Unknown marks any other code and leads to
        /// E1355.
        /// </summary>
        private enum TransactionType
        {
            Unknown,
            BA,
            ESR,
            PC,
            IPI,
            ZA
        }
    }
}
