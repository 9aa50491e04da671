/*
 * Exposes a COM automation object that builds a pain.008 direct-debit document step by step and
 * reads camt.054 files into text rows. Callers run CreateDocument, then SetGroupHeader, then, for
 * each debit, CreateTransactionDirectDebit, the payment, creditor and debtor setters and
 * AddTransactionDirectDebit. GetPain008 then writes the XML, and GetPain008Identifier returns the
 * identifiers collected while writing. The document, transaction list, current transaction and
 * handlers live in static fields, so all instances in the process share one build in progress.
 * IBANToolInterface converts accounts to IBANs through a native library, or through a managed
 * fallback when the library cannot be loaded.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using SELLAZA.Logger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace DocHandlerInterface
{
    /// <summary>
    /// IDispatch-only interface: COM clients call its members by late binding. The methods return a
    /// 32-bit status, and strings cross as BSTRs.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _functionPain008
    {
        [return: MarshalAs(UnmanagedType.I4)]
        int CreateDocument();
        [return: MarshalAs(UnmanagedType.I4)]
        int CreateTransactionDirectDebit();
        [return: MarshalAs(UnmanagedType.I4)]
        int AddTransactionDirectDebit();
        [return: MarshalAs(UnmanagedType.I4)]
        int SetGroupHeader([MarshalAs(UnmanagedType.BStr)] string MsgId, [MarshalAs(UnmanagedType.BStr)] string InitiatorName, [MarshalAs(UnmanagedType.BStr)] string RSPID, [MarshalAs(UnmanagedType.BStr)] string CtctDtlsNm, [MarshalAs(UnmanagedType.BStr)] string CtctDtlsOther);
        [return: MarshalAs(UnmanagedType.I4)]
        int SetPaymentInformation([MarshalAs(UnmanagedType.BStr)] string PmtInfId, [MarshalAs(UnmanagedType.BStr)] string PmtMtd, [MarshalAs(UnmanagedType.BStr)] string SvcLvlPrtry, [MarshalAs(UnmanagedType.BStr)] string LclInstrmPrtry, [MarshalAs(UnmanagedType.BStr)] string ReqdColltnDt, [MarshalAs(UnmanagedType.BStr)] string amount, [MarshalAs(UnmanagedType.BStr)] string currency, [MarshalAs(UnmanagedType.BStr)] string EndToEndId);
        [return: MarshalAs(UnmanagedType.I4)]
        int SetCreditorInformation([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string AdrLine, [MarshalAs(UnmanagedType.BStr)] string PLZ, [MarshalAs(UnmanagedType.BStr)] string City, [MarshalAs(UnmanagedType.BStr)] string Ctry, [MarshalAs(UnmanagedType.BStr)] string IbanAccount, [MarshalAs(UnmanagedType.BStr)] string BC, [MarshalAs(UnmanagedType.BStr)] string RSId, [MarshalAs(UnmanagedType.BStr)] string SchmeNmPrtry);
        [return: MarshalAs(UnmanagedType.I4)]
        int SetDebtorInformation([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string AdrLine, [MarshalAs(UnmanagedType.BStr)] string PLZ, [MarshalAs(UnmanagedType.BStr)] string City, [MarshalAs(UnmanagedType.BStr)] string Ctry, [MarshalAs(UnmanagedType.BStr)] string IbanAccount, [MarshalAs(UnmanagedType.BStr)] string BC, [MarshalAs(UnmanagedType.BStr)] string RSId, [MarshalAs(UnmanagedType.BStr)] string SchmeNmPrtry);
        [return: MarshalAs(UnmanagedType.I4)]
        int GetPain008([MarshalAs(UnmanagedType.BStr)] out string pain);
        [return: MarshalAs(UnmanagedType.I4)]
        int GetPain008Identifier([MarshalAs(UnmanagedType.BStr)] out string identifier);
        
        [return: MarshalAs(UnmanagedType.I4)]
        int Convert2IBAN([MarshalAs(UnmanagedType.BStr)] ref string account, [MarshalAs(UnmanagedType.BStr)] string bc);
        [return: MarshalAs(UnmanagedType.I4)]
        int ReadCamt054([MarshalAs(UnmanagedType.BStr)] string file, [MarshalAs(UnmanagedType.I4)] int allocationLength, [MarshalAs(UnmanagedType.BStr)] ref string content, [MarshalAs(UnmanagedType.BStr)] ref string invoicesNumberList);
        
        void SetLogFileName([MarshalAs(UnmanagedType.BStr)] string logFileName);
    }
    /// <summary>
    /// No class interface is generated, so COM clients see only the members of _functionPain008.
    /// The ProgId is the name clients use to create the object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DocHandlerInterface.FunctionPain008")]
    public class FunctionPain008 : _functionPain008
    {
        /// <summary>
        /// Static, so every instance shares the document under construction. CreateDocument
        /// replaces it together with the list, the current transaction and the total.
        /// </summary>
        static DirectDebitDocument theDoc = null;
        static IdentifierPainTransaction theIdentifierPainTransaction = null;
        static List<TransactionDirectDebit> transationList = null;
        /// <summary>
        /// Every setter writes into this object. AddTransactionDirectDebit stores the reference
        /// itself, so setters called after adding still change the listed transaction until
        /// CreateTransactionDirectDebit replaces it.
        /// </summary>
        static TransactionDirectDebit theCurrentTransaction = null;
        static Total theTotal = null;
        /// <summary>
        /// Kept from the last GetPain008 call so that GetPain008Identifier can read the identifiers
        /// it collected.
        /// </summary>
        static Pain008Handler pain008Handler = null;
        static Camt054Handler camt054Handler = null;

        /// <summary>
        /// The name is static and shared by all instances, while logFile belongs to each instance
        /// and is opened lazily by the LogFile property.
        /// </summary>
        static string theLogFileName;
        LogFile logFile;

        /// <summary>
        /// Starts a new build, discarding any earlier document and transactions. SetGroupHeader,
        /// AddTransactionDirectDebit and GetPain008 need these objects, so before this runs they
        /// fail on null and return -1.
        /// </summary>
        public int CreateDocument()
        {
            try
            {
                theDoc = new DirectDebitDocument();
                transationList = new List<TransactionDirectDebit>();
                theCurrentTransaction = new TransactionDirectDebit();
                theTotal = new Total();
                return 0;
            }
            catch (Exception exc)
            {
                Log("CreateDocument caused an exception");
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Starts a fresh transaction without touching the list, so the transaction added before
        /// keeps its values.
        /// </summary>
        public int CreateTransactionDirectDebit()
        {
            try
            {
                theCurrentTransaction = new TransactionDirectDebit();
                return 0;
            }
            catch (Exception exc)
            {
                Log("CreateTransactionDirectDebit caused an exception");
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Appends the current transaction by reference. Calling this twice without
        /// CreateTransactionDirectDebit in between lists the same object twice.
        /// </summary>
        public int AddTransactionDirectDebit()
        {
            try
            {
                transationList.Add(theCurrentTransaction);
                return 0;
            }
            catch (Exception exc)
            {
                Log("AddTransactionDirectDebit caused an exception");
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Fills the group header. A serialized IdentifierPainDocument becomes the document
        /// identifier, which Pain008Handler.Document later parses as XML. The creation time is the
        /// local current time, and RSPID becomes the single "other" id of the initiating party.
        /// </summary>
        public int SetGroupHeader(string MsgId, string InitiatorName, string RSPID, string CtctDtlsNm, string CtctDtlsOther)
        {
            try
            {
                IdentifierPainDocument identifierPainDocument = new IdentifierPainDocument();
                identifierPainDocument.MsgId = "";
                theDoc.Identifier = identifierPainDocument.Serialize();
                theDoc.CreatedAt = DateTime.Now;

                InitiatingParty initiatorParty = new InitiatingParty();
                initiatorParty.Name = InitiatorName;
                OrganizationIdentification organistaionId = new OrganizationIdentification();
                organistaionId.Other = new List<Identification<string>>();
                Identification<string> other = new Identification<string>();
                other.Id = RSPID;
                organistaionId.Other.Add(other);
                initiatorParty.Id = organistaionId;
                theDoc.Initiator = initiatorParty;
                theDoc.Initiator.Id = organistaionId;
                theDoc.Initiator.ContactDetails = new NameOther();

                theDoc.Initiator.ContactDetails.Name = CtctDtlsNm;
                theDoc.Initiator.ContactDetails.Other = CtctDtlsOther;

                return 0;
            }
            catch (Exception exc)
            {
                Log("SetGroupHeader({0}, {1}, {2}, {3}, {4}) caused an exception", MsgId, InitiatorName, RSPID, CtctDtlsNm, CtctDtlsOther);
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Sets payment fields on the current transaction. If a later step fails, the fields
        /// already assigned stay set even though the method returns -1.
        /// </summary>
        public int SetPaymentInformation(string PmtInfId, string PmtMtd, string SvcLvlPrtry, string LclInstrmPrtry, string ReqdColltnDt, string amount, string currency, string EndToEndId)
        {
            try
            {
                theIdentifierPainTransaction = new IdentifierPainTransaction();
                theIdentifierPainTransaction.PmtInfId = PmtInfId;
                theCurrentTransaction.PaymentMethod = PmtMtd;
                theCurrentTransaction.ServiceLevel = new CodeProprietary<Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.ServiceLevelCode>();
                theCurrentTransaction.ServiceLevel.Proprietary = SvcLvlPrtry;
                theCurrentTransaction.LocalInstrument = new CodeProprietary<Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.LocalInstrumentCode>();
                theCurrentTransaction.LocalInstrument.Proprietary = LclInstrmPrtry;

                // DateTime.TryParse uses the current culture, so which date formats are accepted
                // depends on the machine's settings.
                DateTime theReqdColltnDt;
                // A date that cannot be parsed is logged and returns -1.
                if (!DateTime.TryParse(ReqdColltnDt, out theReqdColltnDt))
                {
                    Log("SetPaymentInformation: collection date {0} cannot be parsed", ReqdColltnDt);
                    return -1;
                }

                theCurrentTransaction.RequestedCollectionDate = theReqdColltnDt;
                theCurrentTransaction.Currency = currency;
                // The invariant culture makes "." the decimal separator whatever the locale, so
                // "1234.50" gives 1234.50. Text that is not a number throws FormatException, and
                // the method returns -1.
                decimal amountValue = Convert.ToDecimal(amount, CultureInfo.InvariantCulture);
                theCurrentTransaction.Amount = amountValue;
                theCurrentTransaction.EndToEndId = EndToEndId;
                return 0;
            }
            catch(Exception exc)
            {
                Log("SetPaymentInformation({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}) caused an exception", PmtInfId, PmtMtd, SvcLvlPrtry, LclInstrmPrtry, ReqdColltnDt, amount, currency, EndToEndId);
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Replaces the creditor with a new Party on each call, so repeated calls do not accumulate
        /// address lines. The clearing number BC goes into the creditor agent's Csi.
        /// </summary>
        public int SetCreditorInformation(string Name, string AdrLine, string strPLZ, string strCity, string Ctry, string IbanAccount, string BC, string RSId, string SchmeNmPrtry)
        {
            try
            {
                theCurrentTransaction.Creditor = new Party();
                theCurrentTransaction.Creditor.Name = Name;

                theCurrentTransaction.Creditor.Address = new PostalAddress();
                theCurrentTransaction.Creditor.Address.AddressLines.Add(AdrLine);
                theCurrentTransaction.Creditor.Address.Zip = strPLZ;
                theCurrentTransaction.Creditor.Address.City = strCity;
                theCurrentTransaction.Creditor.Address.Country = Ctry;

                theCurrentTransaction.CreditorAccount = IbanAccount;

                theCurrentTransaction.CreditorAgent = new Agent();
                theCurrentTransaction.CreditorAgent.Csi = BC;

                return 0;
            }
            catch (Exception exc)
            {
                Log("SetCreditorInformation({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}) caused an exception", Name, AdrLine, strPLZ, strCity, Ctry, IbanAccount, BC, RSId, SchmeNmPrtry);
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Mirrors SetCreditorInformation for the debtor side, with the same replace-on-each-call
        /// behaviour.
        /// </summary>
        public int SetDebtorInformation(string Name, string AdrLine, string strPLZ, string strCity, string Ctry, string IbanAccount, string BC, string RSId, string SchmeNmPrtry)
        {
            try
            {
                theCurrentTransaction.Debitor = new Party();
                theCurrentTransaction.Debitor.Name = Name;

                theCurrentTransaction.Debitor.Address = new PostalAddress();
                theCurrentTransaction.Debitor.Address.AddressLines.Add(AdrLine);
                theCurrentTransaction.Debitor.Address.Zip = strPLZ;
                theCurrentTransaction.Debitor.Address.City = strCity;
                theCurrentTransaction.Debitor.Address.Country = Ctry;

                theCurrentTransaction.DebitorAccount = IbanAccount;

                theCurrentTransaction.DebitorAgent = new Agent();
                theCurrentTransaction.DebitorAgent.Csi = BC;

                return 0;
            }
            catch (Exception exc)
            {
                Log("SetDebtorInformation({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}) caused an exception", Name, AdrLine, strPLZ, strCity, Ctry, IbanAccount, BC, RSId, SchmeNmPrtry);
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Writes the whole document into a fresh memory stream: the header first, then each listed
        /// transaction in list order, then the total. The bytes are returned decoded as UTF-8. For
        /// two debits of 100.00 and 50.25, the total written is 150.25. pain starts empty, so a
        /// failing call still yields an empty string.
        /// </summary>
        public int GetPain008(out string pain)
        {
            pain = String.Empty;
            try
            {
                Stream ms = new MemoryStream();
                byte[] data = null;

                // The handler forwards each callback to the writer for the "PAIN008" type and
                // records identifiers while it writes.
                pain008Handler = new Pain008Handler("PAIN008", ms);
                pain008Handler.Document(theDoc, data);

                theTotal.TotalAmount = 0;
                foreach (TransactionDirectDebit t in transationList)
                {
                    pain008Handler.Invoice(t, data);
                    // TotalAmount is reset before the loop, so each GetPain008 call sums the
                    // listed debits once.
                    theTotal.TotalAmount += t.Amount;
                }
                pain008Handler.Total(theTotal, data);
                ms.Flush();
                // ToArray copies the whole buffer regardless of the stream position, so no rewind
                // is needed.
                byte[] painBuffer = ((MemoryStream)ms).ToArray();
                string painStr = System.Text.Encoding.UTF8.GetString(painBuffer, 0, painBuffer.Length);
                pain = painStr;
                return 0;
            }
            catch (Exception exc)
            {
                Log("GetPain008(out string pain) caused an exception");
                Log(exc.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Returns the identifier text gathered by the most recent GetPain008. That call must have
        /// run first, because pain008Handler starts as null.
        /// </summary>
        public int GetPain008Identifier(out string identifier)
        {
            identifier = pain008Handler.Pain008Identifiers; 
            return 0;
        }


        /// <summary>
        /// On success, account is replaced by its IBAN and the method returns 0. Any other result
        /// from ConvertAccount, including a bad check digit, returns -1 and leaves account
        /// unchanged.
        /// </summary>
        public int Convert2IBAN(ref string account, string bc)
        {
            try
            {
                if(IBANToolInterface.ConvertAccount(ref account, bc) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                    return 0;
                return -1;
            }
            catch(Exception exc)
            {
                Log("Convert2IBAN({0}, {1}) caused an exception", account, bc);
                Log(exc.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Reads the file twice: the raw bytes feed the reader, while content receives the whole
        /// file as text. A new Camt054Handler per call keeps rows from earlier files out of the
        /// result. Rows are joined with commas, so rows "A;...;|" and "B;...;|" give
        /// "A;...;|,B;...;|". On failure, content may already hold the file text.
        /// </summary>
        public int ReadCamt054(string filePath, int allocationLength, ref string content, ref string invoicesNumberList)
        {
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                content = File.ReadAllText(filePath);
                invoicesNumberList = "";
                Stream stream = new MemoryStream(data);
                FileType fileType = new FileType();
                // The file type is detected from the stream before the matching reader is created
                // with camt054Handler as its callback target.
                fileType = ReaderFactory.GetFileType(stream);
                camt054Handler = new Camt054Handler();
                var reader = ReaderFactory.GetReader(fileType, camt054Handler);
                reader.ReadStream(stream, true);

                foreach(string invoice in camt054Handler.InvoiceList)
                {
                    if(invoicesNumberList == "")
                        invoicesNumberList = invoice;
                    else
                        invoicesNumberList += "," + invoice;
                }
                return 0;
            }
            catch(Exception exc)
            {
                Log("ReadCamt054({0}, {1}, {2}, {3}) caused an exception", filePath, allocationLength, content, invoicesNumberList);
                Log(exc.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Writes nothing until a log file name has been set, and skips null or empty messages.
        /// </summary>
        void Log(string logMsg)
        {
            if (LogFile != null)
            {
                if (!String.IsNullOrEmpty(logMsg))
                {
                    LogFile.Append(logMsg);
                }
            }
        }
        /// <summary>
        /// Formats and appends only when at least one parameter is given; a format string without
        /// arguments is dropped.
        /// </summary>
        void Log(string formatString, params object[] parameters)
        {
            if (LogFile != null)
            {
                if (!String.IsNullOrEmpty(formatString))
                {
                    if (parameters != null)
                        if (parameters.Length > 0)
                        {
                            LogFile.Append(formatString, parameters);
                        }
                }
            }
        }
        /// <summary>
        /// The name is static, so it applies to every instance. It only affects instances whose log
        /// file has not been opened yet, because LogFile keeps the first file it creates.
        /// </summary>
        public void SetLogFileName(string logFileName)
        {
            theLogFileName = logFileName;
        }

        /// <summary>
        /// Creates the log file on first use once a name exists and reuses it afterwards. It
        /// returns null while no name is set.
        /// </summary>
        LogFile LogFile
        {
            get
            {
                if (logFile == null)
                {
                    if (!String.IsNullOrEmpty(theLogFileName))
                        logFile = new LogFile(theLogFileName, "DocHandlerInterface.FunctionPain008");
                }
                return logFile;
            }
        }
    }
    /// <summary>
    /// Wraps a native IBAN kernel library, whose status codes below 10 count as success.
    /// </summary>
    public class IBANToolInterface
    {
        #region private fields for IBANTool

        /// <summary>
        /// The native side writes into each StringBuilder, and the paired length tells it the
        /// buffer size. Callers pass the builders' capacities for these lengths.
        /// </summary>
        [DllImport("IBANKernel.DLL", EntryPoint = "IT_IBANConvert")]
        private static extern int IT_IBANConvert(
            string sKonto,
            string sBCPC,
            StringBuilder lpszIBAN, int nIBANLen,
            StringBuilder lpszBC, int nBCLen,
            StringBuilder lpszPC, int nPCLen,
            StringBuilder lpszRESERVED, int nRESERVEDLen
        );
        [DllImport("IBANKernel.DLL", EntryPoint = "IT_IBANVersion")]
        public static extern int IT_IBANVersion(
            ref int pdwMajor,           // Major Version
            ref int pdwMinor,           // Minor Version
            StringBuilder lpszValidUntil,     // Valid until this Date
            int nValidLen               // Buffer-Size of valid-until-string
        );
        [DllImport("IBANKernel.DLL", EntryPoint = "IK_TransformToAccount")]
        public static extern int IK_TransformToAccount(
            string sBCPC,
            string sReference,
            StringBuilder lpszResult,
            int nResultLen
        );

        #endregion
        #region TransformAccount Methods

        /// <summary>
        /// Passes the clearing number and reference to the kernel's transform call with a
        /// 64-character result buffer. Only a status below 10 fills account.
        /// </summary>
        public static IBANToolResponse TransformToAccount(string comReference, string bc, out string account)
        {
            account = string.Empty;
            StringBuilder acct = new StringBuilder((int)64);

            int result = IK_TransformToAccount(bc, comReference, acct, acct.Capacity);
            if (result < 10)
            {
                account = acct.ToString();
                return IBANToolResponse.IbanConv_Converted;
            }
            return IBANToolResponse.IbanConv_NotConverted;
        }

        #endregion

        #region IBANToolResponse

        /// <summary>
        /// ConvertAccount returns Converted, NotConverted or NativePZBad. TransformToAccount
        /// returns Converted or NotConverted.
        /// </summary>
        public enum IBANToolResponse
        {
            // Für IT_IBANConvert
            IbanConv_Converted = 1,
            IbanConv_NotConverted = 2,

            // Für JustControl
            IbanConv_BadPZ = 3,
            IbanConv_Canceled = 4,
            IbanConv_BankUnknown = 5,
            IbanConv_FormatBad = 6,
            IbanConv_FormatOk = 7,

            // zusätzlich
            IbanConv_NativePZBad = 8,
            IbanConv_NotSwiss = 9
        }

        #endregion

        #region IBANConvert
        /// <summary>
        /// Converts account in place to IBAN text. The native status decides the result: below 10
        /// takes the IBAN buffer, 22 reports NativePZBad, and anything else gives NotConverted.
        /// Account changes only on success.
        /// </summary>
        public static IBANToolResponse ConvertAccount(ref string account, string bc)
        {
            int res = 0;
            StringBuilder lpszIBAN = new StringBuilder(64);     // erhält Konto-Nr im Format der IBAN-Norm
            StringBuilder lpszBC = new StringBuilder(32);       // erhält generierte oder übergebene BC
            StringBuilder lpszPC = new StringBuilder(32);       // erhält Prüfziffer der IBAN-Norm
            StringBuilder lpszRESERVED = new StringBuilder(32); // enthält Platzhalter für zusätzliche Ausgabeparameter!!!

            try
            {
                res = IT_IBANConvert(account,
                                 bc,
                                 lpszIBAN, lpszIBAN.Capacity,
                                 lpszBC, lpszBC.Capacity,
                                 lpszPC, lpszPC.Capacity,
                                 lpszRESERVED, lpszRESERVED.Capacity);
            }
            catch (DllNotFoundException)
            {
                // Without the native IBAN kernel (it exists only on Windows) the FormatHandler checks and converts the
                // account; an empty or malformed account (nothing but zeros, or longer than the 12 characters of a Swiss
                // IBAN's account part) and a postal account (clearing 9000) with a wrong check digit are refused as the
                // kernel does.
                var number = new string((account ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
                // Only letters and digits count. "000-000" leaves nothing once leading zeros are
                // removed and is refused, while "12-3456-7" keeps seven characters and passes this
                // check.
                if (number.TrimStart('0').Length == 0 || number.Length > 12)
                {
                    return IBANToolResponse.IbanConv_NotConverted;
                }
                // The clearing number is compared after trimming spaces and leading zeros, so "
                // 09000" also counts as 9000. The validation and conversion calls receive the
                // original account text, not the filtered characters.
                if (bc.Trim().TrimStart('0') == "9000" && !Sellaza.Welletro.Portable.FormatHandler.Account.IsValidPostalAccount(account))
                {
                    return IBANToolResponse.IbanConv_NativePZBad;
                }
                account = Sellaza.Welletro.Portable.FormatHandler.Account.ConvertToIBAN("CH", bc, account);
                return IBANToolResponse.IbanConv_Converted;
            }

            if (res < 10)
            {
                account = lpszIBAN.ToString();
                return IBANToolResponse.IbanConv_Converted;
            }
            if (res == 22)
            {
                return IBANToolResponse.IbanConv_NativePZBad;
            }
            return IBANToolResponse.IbanConv_NotConverted;
        }
        #endregion
    }
}
