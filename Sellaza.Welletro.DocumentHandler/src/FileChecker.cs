/*
 * Detects the format of a financial data file (ISO 20022 XML, SWIFT-style text, fixed-position
 * records or e-document archives) from its content and, as a last resort, its file name, and maps
 * that format to a coarser FileFormatGroup. GetFileType reads the whole stream as text, unpacking
 * a tar.gz document entry first when one is found. It then runs an ordered list of marker tests
 * where the first match wins, and rewinds the stream so callers can read it again.
 * GetFileTypeEDocument does the same for e-documents, looking inside zip archives and at file-name
 * patterns, PDF Author metadata and text markers. The static HasIsrData and HasG11Data overloads
 * first require a camt.053 or camt.054 format, then feed the stream through a reader into
 * ImportHandlerHasData, which applies per-transaction rules to each batch of movement details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.Portable.FormatHandler;
using iTextSharp.text.pdf;
using Ionic.Zip;
using Iso20022 = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler
{
    /// <summary>
    /// Its only instance state is SearchString with its cached length, which GetFileFormat reuses
    /// between tests; the static Has...Data(Stream) checks each create a fresh instance.
    /// </summary>
    public class FileChecker
    {
        /// <summary>
        /// Result of a detection: Format is set first, and Group is always derived from it through
        /// GetFileFormatGroup.
        /// </summary>
        public class FileType
        {
            public FileFormat Format { get; set; }
            public FileFormatGroup Group { get; set; }
        }

        #region Fields

        private string searchString = string.Empty;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Setting this also stores the length, so IndexOf(SearchString, start, SearchStringLength)
        /// tests whether the text sits exactly at position start. Each use assigns it right before
        /// the search that reads the length.
        /// </summary>
        private string SearchString
        {
            get => searchString;

            set
            {
                searchString = value;
                SearchStringLength = searchString.Length;
            }
        }

        private int SearchStringLength { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// checkFile is rewound to the start after being read, so it must be seekable.
        /// checkFileName is only consulted by the last, name-based tests, and inside detection it
        /// is replaced by the name of a document found in a tar.gz archive.
        /// </summary>
        public FileType GetFileType(Stream checkFile, string checkFileName = null)
        {
            var retVal = new FileType
            {
                Format = GetFileFormat(checkFile, checkFileName),
            };
            // Group comes from the already detected Format, so the two always agree; a format the
            // mapping does not list gets FileFormatGroup.Unknown.
            retVal.Group = GetFileFormatGroup(retVal.Format);
            return retVal;
        }

        /// <summary>
        /// Callback sink handed to a statement reader. Only MovementDetails does work: it collects
        /// every transaction and latches the ISR or G11 flag. The other document callbacks ignore
        /// their input.
        /// </summary>
        internal class ImportHandlerHasData : Statements.IStatementCallbacks
        {
            /// <summary>
            /// Receives every transaction of every MovementDetails callback, whether or not it
            /// passed the checks.
            /// </summary>
            public List<Iso20022.TransactionDetails> TrxDetList;
            public bool HasIsrData;
            public bool HasG11Data;
            /// <summary>
            /// Exactly one of checkIsr and checkG11 is true, chosen by the constructor that runs,
            /// so an instance tests for one kind of data only.
            /// </summary>
            private readonly bool checkIsr;
            private readonly bool checkG11;
            private readonly string prefix = string.Empty;

            /// <summary>
            /// Used by HasIsrData(Stream); only the ISR rules are applied.
            /// </summary>
            public ImportHandlerHasData()
            {
                checkIsr = true;
                TrxDetList = new List<Iso20022.TransactionDetails>();
            }

            /// <summary>
            /// Used by HasG11Data(Stream); prefix is passed on to HasG11Data(list) as the converter
            /// prefix.
            /// </summary>
            public ImportHandlerHasData(string prefix)
            {
                this.prefix = prefix;
                checkG11 = true;
                TrxDetList = new List<Iso20022.TransactionDetails>();
            }

            public void Document(Iso20022.StatementDocument d, byte[] header, byte[] trailer)
            {
            }

            public void Statement(Iso20022.AccountStatement sta, byte[] data)
            {
            }

            public void CreditDebitNotification(Iso20022.AccountStatement n, byte[] data)
            {
            }

            public void AccountReport(Iso20022.AccountStatement rpt, byte[] data)
            {
            }

            public void Movement(Iso20022.Movement mov, byte[] data)
            {
            }

            /// <summary>
            /// Each call tests only the transactions of this one batch, so a flag turns true as
            /// soon as any single batch passes. Once true, it is not evaluated again, and later
            /// failing batches cannot reset it.
            /// </summary>
            public void MovementDetails(Iso20022.MovementDetails det, byte[] data)
            {
                if (!HasIsrData && checkIsr)
                {
                    HasIsrData = FileChecker.HasIsrData(det.TrxDetails);
                }

                if (!HasG11Data && checkG11)
                {
                    HasG11Data = FileChecker.HasG11Data(det.TrxDetails, prefix);
                }

                // A null TrxDetails adds nothing; both checks already return false for a null
                // list.
                det.TrxDetails?.ForEach(x =>
                {
                    TrxDetList.Add(x);
                });
            }

            public void EndOfFile(List<Error> errorList = null)
            {
            }

            /// <summary>
            /// A reader that calls this gets NotSupportedException. If the reader does not handle
            /// it, the catch in HasIsrData(Stream) or HasG11Data(Stream) turns it into false.
            /// </summary>
            public int BcNrFromSwift(string swift)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// No attachments are known here, so every lookup yields null.
            /// </summary>
            public Iso20022.Attachment FindPictureByReference(string reference, string[] extensions)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only when the list is non-empty and every transaction passes all rules
        /// below. The first failing transaction, or any exception, gives false.
        /// </summary>
        public static bool HasIsrData(List<Iso20022.TransactionDetails> trxDetList)
        {
            try
            {
                // Compared with TrxCodeParent.GetDomainString() through List.Contains, which
                // matches exactly and case-sensitively.
                var allowedTrxCodes = new List<string>
                    {
                        "PMNT.RCDT.VCOM",
                        "PMNT.ICDT.VCOM",
                        "PMNT.CNTR.CDPT",
                        "PMNT.RCDT.DMCT",
                        "PMNT.RCDT.AUTT",
                        "PMNT.RCDT.ATXN",
                        "PMNT.ICDT.DAJT",
                        "PMNT.RCDT.CAJT",
                        "PMNT.IDDT.PMDD",
                        "PMNT.IDDT.PRDD",
                    };

                // A null or empty list counts as no ISR data.
                if (trxDetList == null || !trxDetList.Any())
                {
                    return false;
                }

                if (!trxDetList.Any())
                {
                    return false;
                }

                foreach (var trx in trxDetList)
                {
                    if (string.IsNullOrEmpty(trx.ReferenceParent))
                    {
                        return false;
                    }

                    // Slashes are removed and surrounding spaces trimmed before the numeric test;
                    // for example, "12/34 " becomes "1234 " and then "1234".
                    if (!trx.ReferenceParent.Replace("/", "").Trim().IsNumeric())
                    {
                        return false;
                    }

                    // The currency must be exactly "CHF" or "EUR"; string inequality is ordinal,
                    // so "chf" fails.
                    if (trx.Currency != "CHF" && trx.Currency != "EUR")
                    {
                        return false;
                    }

                    // A missing TrxCodeParent fails here, before GetDomainString would be called
                    // on it.
                    if (trx.TrxCodeParent == null)
                    {
                        return false;
                    }

                    if (!allowedTrxCodes.Contains(trx.TrxCodeParent.GetDomainString()))
                    {
                        return false;
                    }

                    var reason = trx.PaymentReason;

                    if (reason == null)
                    {
                        return false;
                    }

                    // Only structured payment information qualifies; any other PaymentReason type
                    // fails the whole list.
                    var reasonStr = reason as Iso20022.PaymentInformationStructured;

                    if (reasonStr == null)
                    {
                        return false;
                    }

                    // The creditor reference block must exist, and its Reference must pass
                    // ESRNumber.IsValid.
                    if (reasonStr.CreditorRefInfo == null || !ESRNumber.IsValid(reasonStr.CreditorRefInfo.Reference))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                // Any exception raised while checking any transaction is reported as no ISR data.
                return false;
            }
        }

        /// <summary>
        /// Detects the stream's format. For the two camt formats only, it reads the whole stream
        /// through the matching reader into an ImportHandlerHasData and returns the handler's
        /// latched ISR flag.
        /// </summary>
        public static bool HasIsrData(Stream checkFile)
        {
            try
            {
                var checker = new FileChecker();
                // GetFileType rewinds checkFile after its read, which lets the reader below start
                // at the beginning.
                var fileType = checker.GetFileType(checkFile);

                // Any other format, including Unknown, gives false without reading the
                // transactions.
                if (fileType.Format != FileFormat.MES2V2_CAMT053 &&
                    fileType.Format != FileFormat.MES2V2_CAMT054)
                {
                    return false;
                }

                // Read Stream into temporary ImportHandler class
                var importHandlerTmp = new ImportHandlerHasData();
                // If the factory returns no reader, ReadStream is skipped and the untouched flag
                // yields false.
                var reader = DocReaderImpl.ReaderFactory.GetReader(fileType, importHandlerTmp);

                reader?.ReadStream(checkFile);

                return importHandlerTmp.HasIsrData;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Every transaction up to the first one whose PaymentInfId starts with converterPrefix
        /// must pass all rules; that transaction ends the loop with true, and later ones are not
        /// checked. If none carries the prefix but all pass, the result is also true. A null or
        /// empty list, a failing rule or any exception gives false.
        /// </summary>
        public static bool HasG11Data(List<Iso20022.TransactionDetails> trxDetList, string converterPrefix)
        {
            try
            {
                // Only these two domain codes qualify; both also appear in the ISR list.
                var allowedTrxCodes = new List<string>
                    {
                        "PMNT.IDDT.PMDD",
                        "PMNT.IDDT.PRDD",
                    };

                if (trxDetList == null || !trxDetList.Any())
                {
                    return false;
                }

                if (!trxDetList.Any())
                {
                    return false;
                }

                foreach (var trx in trxDetList)
                {
                    if (string.IsNullOrEmpty(trx.ReferenceParent))
                    {
                        return false;
                    }

                    // ReferenceParent is checked with Account.IsValidRsPid, instead of the numeric
                    // and ESR tests used for ISR.
                    if (!Account.IsValidRsPid(trx.ReferenceParent))
                    {
                        return false;
                    }

                    if (trx.Currency != "CHF" && trx.Currency != "EUR")
                    {
                        return false;
                    }

                    if (trx.TrxCodeParent == null)
                    {
                        return false;
                    }

                    if (!allowedTrxCodes.Contains(trx.TrxCodeParent.GetDomainString()))
                    {
                        return false;
                    }

                    if (trx.References == null)
                    {
                        return false;
                    }

                    // References must be present with a non-blank PaymentInfId before the prefix
                    // test can run.
                    if (trx.References.PaymentInfId.IsNullOrWhiteSpace())
                    {
                        return false;
                    }

                    // string.StartsWith(string) is culture-sensitive; a null converterPrefix
                    // throws ArgumentNullException, which the catch turns into false.
                    if (trx.References.PaymentInfId.StartsWith(converterPrefix))
                    {
                        return true;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as HasIsrData(Stream), except that the handler is built with the prefix, so
        /// only the G11 rules run and the G11 flag is returned.
        /// </summary>
        public static bool HasG11Data(Stream checkFile, string converterPrefix)
        {
            try
            {
                var checker = new FileChecker();
                var fileType = checker.GetFileType(checkFile);

                // As in HasIsrData(Stream), only the two camt formats are read further.
                if (fileType.Format != FileFormat.MES2V2_CAMT053 &&
                    fileType.Format != FileFormat.MES2V2_CAMT054)
                {
                    return false;
                }

                // Read Stream into temporary ImportHandler class
                var importHandlerTmp = new ImportHandlerHasData(converterPrefix);
                var reader = DocReaderImpl.ReaderFactory.GetReader(fileType, importHandlerTmp);

                reader?.ReadStream(checkFile);

                return importHandlerTmp.HasG11Data;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Like GetFileType, but uses the e-document detection, which looks inside zip archives and
        /// at PDF metadata. Format is Unknown when that detection throws.
        /// </summary>
        public FileType GetFileTypeEDocument(Stream checkFile, string checkFileName = null, bool searchOnlyEDoc = false)
        {
            var retVal = new FileType
            {
                Format = GetFileFormatEDocument(checkFile, checkFileName),
            };
            retVal.Group = GetFileFormatGroup(retVal.Format);
            return retVal;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Detection is an ordered list of tests on the whole text with leading white space
        /// removed. The first matching test decides, so moving a test can change the result for
        /// input that satisfies several. Name-based tests run last and only when checkFileName is
        /// given.
        /// </summary>
        private FileFormat GetFileFormat(Stream checkFile, string checkFileName = null)
        {
            StreamReader checkReader = null;
            // The pattern text covers names ending in txt, xml or dat and names without a dot.
            // When TarGzArchive.Open yields an archive with a Document entry, the first such
            // entry's content and name are used for every test below instead of the original
            // stream and name.
            var compressedContent = TarGzArchive.Open(checkFile, @".txt$|.xml$|.dat$|^[^\.]+$");

            if (compressedContent != null)
            {
                var compressedFile = compressedContent.Files.FirstOrDefault(x => x.Type == TarGzFile.Types.Document);
                if (compressedFile != null)
                {
                    checkReader = new StreamReader(compressedFile.Content);
                    checkFileName = compressedFile.Filename;
                }
            }

            if (checkReader == null)
            {
                checkReader = new StreamReader(checkFile);
            }

            // The whole input is read into memory as one string; every later test is a substring
            // search on it.
            var myTrimContainer = checkReader.ReadToEnd();
            // The outer stream is rewound so callers such as HasIsrData(Stream) can read it again
            // after detection.
            checkFile.Seek(0, SeekOrigin.Begin);

            // An empty char array makes TrimStart remove leading white space, so every offset
            // below counts from the first non-blank character.
            var myTrim = myTrimContainer.TrimStart(Array.Empty<char>());
            var myTrimLength = myTrim.Length;

            // Empty or whitespace-only input is Unknown.
            if (myTrimLength == 0)
            {
                return FileFormat.Unknown;
            }

            // TS1 (CredIT)
            if (myTrimLength > 300)
            {
                SearchString = "\r\n";
                // With the count equal to the length of SearchString, this tests whether CRLF sits
                // exactly at offsets 298 and 299. Together with a leading "0", that gives
                // CREDIT_TS1. It runs before every other test, so such input wins over any later
                // match.
                if (myTrim.IndexOf(SearchString, 298, SearchStringLength) != -1)
                {
                    if (myTrim.StartsWith("0"))
                    {
                        return FileFormat.CREDIT_TS1;
                    }
                }
            }

            // I) ISO20022 formats

            // 1) MES1
            if ((myTrim.IndexOf("<Document") != -1 && (myTrim.IndexOf("xmlns=") != -1 || myTrim.IndexOf("xmlns =") != -1)) ||
                (myTrim.IndexOf(":Document") != -1 && myTrim.IndexOf("xmlns:") != -1))
            {
                // This block runs only for XML-like text with a Document element and a namespace
                // declaration, either the default form (<Document with xmlns= or xmlns =) or the
                // prefixed form (:Document with xmlns:). The tests are plain substring searches,
                // not XML parsing, so each string may appear anywhere in the text.
                if (myTrim.IndexOf("container.nnn.00") != -1)
                {
                    // The container namespace alone is not enough: one of the Pain001, Pain002 or
                    // Pain008 message elements must also appear, with or without a prefix,
                    // otherwise detection continues.
                    if (myTrim.IndexOf("<MsgPain001") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }

                    if (myTrim.IndexOf(":MsgPain001") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }

                    if (myTrim.IndexOf("<MsgPain002") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }

                    if (myTrim.IndexOf(":MsgPain002") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }

                    if (myTrim.IndexOf("<MsgPain008") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }

                    if (myTrim.IndexOf(":MsgPain008") != -1)
                    {
                        return FileFormat.ISO20022CONTAINER;
                    }
                }

                // MES1 V2.0 (PAIN.001.001.02.con)
                if (myTrim.IndexOf("pain.001.00") != -1)
                {
                    // Inside pain.001 text, a credit-transfer root element is required. Once it is
                    // present, this block always returns, falling back to MES1V2_1_ELLELIA when no
                    // listed namespace matches.
                    if (myTrim.IndexOf("<CstmrCdtTrfInitn") != -1 || myTrim.IndexOf("<pain.001.001.02") != -1 ||
                        myTrim.IndexOf(":CstmrCdtTrfInitn") != -1 || myTrim.IndexOf(":pain.001.001.02") != -1)
                    {
                        // Namespace tests ignore case; text containing this namespace, including
                        // its .con and .grp forms, returns here.
                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.001.02", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        // Checked ahead of the generic ISO pain.001 namespace below, so text
                        // carrying both is classed as cash collection.
                        if (myTrim.IndexOf("iso:pain.001.001.03:apc:stuzza:", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2_CASH_COLLECTION;
                        }

                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.001.02.con", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.001.02.grp", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.002.02", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.002.03", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        if (myTrim.IndexOf("urn:sepade:xsd:pain.001.003.03", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.001.003.03.01", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        // Catch-all for any ISO 20022 pain.001 namespace not matched above.
                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.001.", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES1V2;
                        }

                        return FileFormat.MES1V2_1_ELLELIA;
                    }
                }

                // MES3 (PAIN.002)
                if (myTrim.IndexOf("pain.002.00") != -1)
                {
                    if (myTrim.IndexOf("<CstmrPmtStsRpt") != -1 || myTrim.IndexOf(":CstmrPmtStsRpt") != -1)
                    {
                        // A status report whose original message id is exactly EBICS is classed as
                        // the processing protocol, and any other status report as MES3. Without
                        // the report element, detection continues past this block.
                        if (myTrim.IndexOf("<OrgnlMsgId>EBICS</OrgnlMsgId>") != -1)
                        {
                            return FileFormat.EBICS_VERARBEITUNGSPROTOKOLL;
                        }

                        return FileFormat.MES3;
                    }
                }

                // MES2 V3.0 (PAIN.008.001.02.con)
                if (myTrim.IndexOf("pain.008.00") != -1)
                {
                    if (myTrim.IndexOf("<CstmrDrctDbtInitn") != -1 || myTrim.IndexOf(":CstmrDrctDbtInitn") != -1)
                    {
                        // Direct-debit initiation text gets MES2V3 for the listed namespaces, the
                        // cash-collection format for its own namespace, and MES2V2 otherwise.
                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.001.01.con", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("iso:pain.008.001.02:apc:stuzza", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3_CASH_COLLECTION;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.001.01.grp", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.001.01", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.002.01", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.002.02", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:pain.008.003.02", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        if (myTrim.IndexOf("urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.008.003.02.01", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return FileFormat.MES2V3;
                        }

                        return FileFormat.MES2V2;
                    }
                    else if (myTrim.IndexOf("<DrctDbtTxInf") != -1 || myTrim.IndexOf(":DrctDbtTxInf") != -1)
                    {
                        return FileFormat.MES2V2;
                    }
                }

                // MES2 V2.0 (CAMT.053.001.02.con)
                if (myTrim.IndexOf("camt.053.00") != -1)
                {
                    // camt.053, camt.052 and camt.054 each need both their namespace text and
                    // their own root element; otherwise detection leaves the XML block and tries
                    // the remaining tests.
                    if (myTrim.IndexOf("<BkToCstmrStmt") != -1 || myTrim.IndexOf(":BkToCstmrStmt") != -1)
                    {
                        return FileFormat.MES2V2_CAMT053;
                    }
                }

                // MES2 V2.0 (CAMT.052.001.02.con)
                if (myTrim.IndexOf("camt.052.00") != -1)
                {
                    if (myTrim.IndexOf("<BkToCstmrAcctRpt") != -1 || myTrim.IndexOf(":BkToCstmrAcctRpt") != -1)
                    {
                        return FileFormat.MES2V2_CAMT052;
                    }
                }

                // MES2 V2.0 (CAMT.054.001.02.con)
                if (myTrim.IndexOf("camt.054.00") != -1)
                {
                    if (myTrim.IndexOf("<BkToCstmrDbtCdtNtfctn") != -1 || myTrim.IndexOf(":BkToCstmrDbtCdtNtfctn") != -1)
                    {
                        return FileFormat.MES2V2_CAMT054;
                    }
                }
            }

            // These markers, like every test from here on, are checked whether or not the text
            // looked like ISO XML.
            if (myTrim.IndexOf("<HVZResponseOrderData") != -1)
            {
                return FileFormat.BSP_ZAHLUNG_ANFRAGE;
            }

            if (myTrim.IndexOf("<HVDResponseOrderData") != -1)
            {
                return FileFormat.BSP_ZAHLUNG_MELDUNG_DRUCKEN;
            }

            if (myTrim.IndexOf("<HTDResponseOrderData") != -1)
            {
                return FileFormat.BSP_BELASTUNGEN_LSV;
            }

            // V-charging (SICAP 875)
            if (myTrim.StartsWith("875"))
            {
                // Text starting with "875" is classed as BRIRITOR_LSV once it has at least five
                // characters; shorter text is Unknown.
                if (myTrimLength < 5)
                {
                    return FileFormat.Unknown;
                }

                myTrim.IndexOf("T", 4, 1);

                return FileFormat.BRIRITOR_LSV;
            }

            // V-refundSburse (SICAP 36/875)
            if (myTrimLength >= 839 && myTrim.Substring(70, 3) == "036" && myTrim.Substring(402, 4) == "DALDERIO")
            {
                return FileFormat.VREFUNDSB_875;
            }

            if (myTrimLength >= 703 && myTrim.Substring(70, 3) == "875" && myTrim.Substring(101, 4) == "DALDERIO")
            {
                return FileFormat.VREFUNDSB_R875;
            }

            // MES4 = GS=Gutschriftsauftrag in CSV
            if (myTrim.StartsWith("0256Q") && myTrim.IndexOf("0768T") != -1 && myTrim.IndexOf("0256Z") != -1)
            {
                return FileFormat.CSV_FIN;
            }

            // BGS= Kunden GK = Customer Credit
            if (myTrim.StartsWith("0128A") && myTrim.IndexOf("0128E") != -1 && myTrimLength >= 512)
            {
                // The two letters at offsets 5 and 6 follow the "0128A" prefix: GK and GB give
                // BGS_GK, LK and LB give BGS_LK, and any other pair falls through. The
                // 512-character minimum keeps Substring in range.
                if (myTrim.Substring(5, 2) == "GK")
                {
                    return FileFormat.BGS_GK;
                }

                if (myTrim.Substring(5, 2) == "GB")
                {
                    return FileFormat.BGS_GK;
                }

                if (myTrim.Substring(5, 2) == "LK")
                {
                    return FileFormat.BGS_LK;
                }

                if (myTrim.Substring(5, 2) == "LB")
                {
                    return FileFormat.BGS_LK;
                }
            }

            // DTA old
            if (myTrim.IndexOf("DTA DISKETTE") is var dtaDischettePos && dtaDischettePos != -1 && dtaDischettePos < 8)
            {
                // The marker must begin at one of the first eight positions, 0 to 7.
                return FileFormat.DTA;
            }

            // ISR
            if (myTrimLength > 200 && DocReaderImpl.IsrReader.IsIsrRecord(myTrim))
            {
                // Only text longer than 200 characters is handed to IsrReader.IsIsrRecord.
                return FileFormat.ISR;
            }

            // BRIRITOR_LSV
            SearchString = @"BRIRITOR-LSV-V01";
            // The length guard (more than 5 + 16 = 21 characters) keeps the bounded IndexOf in
            // range; the marker must begin exactly at offset 5.
            if (myTrimLength > 5 + SearchStringLength &&
                myTrim.IndexOf(SearchString, 5, SearchStringLength) != -1)
            {
                return FileFormat.BRIRITOR_LSV;
            }

            // Start of segment -> DTA new, Postbank
            if (myTrim.StartsWith("01"))
            {
                // Text starting with "01" always returns from this block. Under 18 characters it
                // is Unknown. Otherwise "032" exactly at offsets 2 to 4 leads to the DTAZAH/DTAUS
                // choice, and anything else is DTA.
                if (myTrimLength < 18)
                {
                    return FileFormat.Unknown;
                }

                SearchString = @"032";
                if (myTrim.IndexOf(SearchString, 2, SearchStringLength) != -1)
                {
                    // Transaktionstraeger,5 Blank/ A2-Satz,33 Blank
                    // Diskettenkopfrecord,3 Blank/ A2-Satz,26 text-schlüssel 032
                    SearchString = @"000000";
                    // Six zeros exactly at offsets 11 to 16 mean DTAZAH; otherwise the result is
                    // DTAUS.
                    if (myTrim.IndexOf(SearchString, 11, SearchStringLength) != -1)
                    {
                        return FileFormat.DTAZAH;
                    }
                    else
                    {
                        return FileFormat.DTAUS;
                    }
                }
                else
                {
                    return FileFormat.DTA;
                }
            }

            // Start of segment -> CREMUL
            if (myTrim.StartsWith("03"))
            {
                // Text starting with "03" always returns here. Five zeros exactly at offsets 9 to
                // 13 mean CREMULLSV, otherwise CREMUL. The 15-character minimum keeps the search
                // in range.
                if (myTrimLength < 15)
                {
                    return FileFormat.Unknown;
                }

                SearchString = @"00000";
                if (myTrim.IndexOf(SearchString, 9, SearchStringLength) != -1)
                {
                    return FileFormat.CREMULLSV;
                }
                else
                {
                    return FileFormat.CREMUL;
                }
            }

            // SWIFT-meldung
            if (myTrim.IndexOf("\r\n100 02\r\n") is var iniPosSwift6 && iniPosSwift6 != -1 && iniPosSwift6 < 40)
            {
                // This and the following SWIFT tests accept a marker only when it begins within
                // the first 40 characters; the three line-break variants cover CRLF, LF and CR
                // files.
                return FileFormat.SWIFTMESSB;
            }

            if (myTrim.IndexOf("\n100 02\n") is var iniPosSwift5 && iniPosSwift5 != -1 && iniPosSwift5 < 40)
            {
                return FileFormat.SWIFTMESSB;
            }

            if (myTrim.IndexOf("\r100 02\r") is var iniPosSwift4 && iniPosSwift4 != -1 && iniPosSwift4 < 40)
            {
                return FileFormat.SWIFTMESSB;
            }

            if (myTrim.IndexOf("{2:I100") is var iniPosSwift1 && iniPosSwift1 != -1 && iniPosSwift1 < 40)
            {
                return FileFormat.SWIFTMESSB;
            }

            // The ":01" form also needs CRLF followed by ":02" starting within the first 40
            // characters; ":01" alone falls through.
            if (myTrim.IndexOf(":01") is var iniPosSwift2 && iniPosSwift2 != -1 && iniPosSwift2 < 40)
            {
                if (myTrim.IndexOf("\r\n:02") is var iniPosSwift3 && iniPosSwift3 != -1 && iniPosSwift3 < 40)
                {
                    return FileFormat.SWIFTMESSB;
                }
            }

            // SWIFT MT940 or meldung MT900 or inward draft MT202
            if (myTrim.StartsWith(char.ConvertFromUtf32(1)))
            {
                // Text starting with the control character U+0001 needs at least 56 characters.
                // CRLF followed by "+" exactly at offsets 52 to 54 gives DTA; otherwise detection
                // continues.
                if (myTrimLength < 56)
                {
                    return FileFormat.Unknown;
                }

                SearchString = "\r\n+";
                if (myTrim.IndexOf(SearchString, 52, SearchStringLength) != -1)
                {
                    return FileFormat.DTA;
                }
            }

            // ":20:" together with ":25:" or ":25P:" marks MT94x text. With both ":28" and ":60F"
            // present it is MT940ONLY, otherwise MT94ONLY; text with ":20:" but no ":25" tag falls
            // through.
            if (myTrim.IndexOf(":20:") != -1)
            {
                if (myTrim.IndexOf(":25:") != -1 || myTrim.IndexOf(":25P:") != -1)
                {
                    if (myTrim.IndexOf(":28") != -1 && myTrim.IndexOf(":60F") != -1)
                    {
                        return FileFormat.MT940ONLY;
                    }
                    else
                    {
                        return FileFormat.MT94ONLY;
                    }
                }
            }

            if (myTrim.IndexOf("<DxiResponse") != -1)
            {
                return FileFormat.BEK_DXI;
            }

            if (myTrim.IndexOf("<DTAUPLOAD_RESPONSE>") != -1)
            {
                return FileFormat.BEK_WIN;
            }

            if (myTrim.IndexOf("<DTAUPLOAD_RESPONSE ") != -1)
            {
                return FileFormat.BEK_WIN;
            }

            // All three elements must be present, in any order.
            if (myTrim.IndexOf("<sourceSystem>ELink</sourceSystem>") != -1
                && myTrim.IndexOf("<formatVersion>2</formatVersion>") != -1
                && myTrim.IndexOf("<protokollTyp>ElleliaZahlungsdateiInfo</protokollTyp>") != -1
                )
            {
                return FileFormat.ELINK;
            }

            // A first CRLF at position 531 or later guarantees at least 533 characters, which
            // keeps every Substring in range (the last reads offsets 149 to 154). Those six
            // characters are trimmed before they are compared with the allowed codes.
            if (myTrim.IndexOf("\r\n") >= 531
                   && myTrim.StartsWith("F")
                   && myTrim.Substring(13, 4) == "1000"
                   && myTrim.Substring(27, 16) == "0000000000000000"
                   && new[] { "BA", "ESR", "PC", "IPI", "ZA" }.Contains(myTrim.Substring(149, 6).Trim()))
            {
                return FileFormat.BSU_BDE_1000;
            }

            // Name-based fallbacks are used only when no content test matched. Names are
            // upper-cased before comparing, so extensions and markers match in any case.
            if (string.IsNullOrWhiteSpace(checkFileName) == false)
            {
                SearchString = "UBSWCHZH";
                // An .ACK or .NAK file counts only if its content also contains SearchString.
                if ((checkFileName.ToUpper().EndsWith(".ACK") || checkFileName.ToUpper().EndsWith(".NAK")))
                {
                    if (myTrim.IndexOf(SearchString) != -1)
                    {
                        return FileFormat.BRIRITORFile;
                    }
                }

                if (checkFileName.ToUpper().Contains("AUTO.PTK.FIN"))
                {
                    return FileFormat.UKBCFIN;
                }

                if (checkFileName.ToUpper().Contains("AUTO.PTK.SELLAZA"))
                {
                    return FileFormat.BEK_WIN;
                }
            }

            // Input that matched no test, including unrecognised XML, is Unknown.
            return FileFormat.Unknown;
        }

        /// <summary>
        /// Zip input is classified by its entries, and anything else goes straight to
        /// GetFileFormatEDocumentFile. Any exception, such as from an unreadable archive, gives
        /// Unknown rather than EDOCUMENT_UNKNOWN, so the group becomes Unknown instead of
        /// EDocument.
        /// </summary>
        private FileFormat GetFileFormatEDocument(Stream checkFile, string checkFileName)
        {
            try
            {
                if (GlobalFunctions.IsStreamZipped(checkFile))
                {
                    using (var checkZip = ZipFile.Read(checkFile))
                    {
                        // Entry-name markers are checked in priority order (ELLELIA, then CS, then
                        // tar.gz). They match anywhere in a name, ignoring case, and one matching
                        // entry is enough.
                        var check = checkZip.Entries.Count(x => x.FileName.IndexOf("EDOC.CONTENT.ELLELIA", StringComparison.OrdinalIgnoreCase) != -1);
                        if (check > 0)
                        {
                            return FileFormat.EDOCUMENT_V3;
                        }

                        check = checkZip.Entries.Count(x => x.FileName.IndexOf("EDOC.CONTENT.CS", StringComparison.OrdinalIgnoreCase) != -1);
                        if (check > 0)
                        {
                            return FileFormat.EDOCUMENT_V2;
                        }

                        check = checkZip.Entries.Count(x => x.FileName.IndexOf("tar.gz", StringComparison.OrdinalIgnoreCase) != -1);
                        if (check > 0)
                        {
                            return FileFormat.EDOCUMENT_POSTQR;
                        }

                        // Without a marker, a single-entry archive is unpacked into memory and
                        // classified by that entry's own name and content.
                        if (checkZip.Entries.Count == 1)
                        {
                            var zFi = checkZip.FirstOrDefault();

                            using (var ms = new MemoryStream())
                            {
                                zFi.Extract(ms);
                                // The position is reset so classification reads the extracted
                                // bytes from the start.
                                ms.Position = 0;

                                return GetFileFormatEDocumentFile(ms, zFi.FileName);
                            }
                        }
                        else
                        {
                            // With several entries, the first one whose extension contains "pdf"
                            // in any case is unpacked and classified.
                            check = checkZip.Entries.Count(x => Path.GetExtension(x.FileName).IndexOf("PDF", StringComparison.OrdinalIgnoreCase) != -1);

                            if (check > 0)
                            {
                                var zFi = checkZip.Entries.Where(x => Path.GetExtension(x.FileName).IndexOf("PDF", StringComparison.OrdinalIgnoreCase) != -1).First();

                                using (var ms = new MemoryStream())
                                {
                                    zFi.Extract(ms);
                                    ms.Position = 0;

                                    return GetFileFormatEDocumentFile(ms, zFi.FileName);
                                }
                            }
                        }
                    }

                    // Multi-entry archives without a PDF entry end here, and so does an empty
                    // archive, which takes the multi-entry branch with no PDF.
                    return FileFormat.EDOCUMENT_UNKNOWN;
                }
                else
                {
                    // Non-zip input is classified directly, using the caller's file name.
                    return GetFileFormatEDocumentFile(checkFile, checkFileName);
                }
            }
            catch (Exception)
            {
                return FileFormat.Unknown;
            }
        }

        /// <summary>
        /// Name patterns are tried first in a fixed order, then the PDF Author metadata, then text
        /// markers in the content. The stream is rewound after each read so later steps and callers
        /// start at the beginning.
        /// </summary>
        private FileFormat GetFileFormatEDocumentFile(Stream checkFile, string checkFileName)
        {
            if (string.IsNullOrWhiteSpace(checkFileName) == false)
            {
                if (checkFileName.IndexOf("EDOC.CONTENT.ELLELIA", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return FileFormat.EDOCUMENT_V3;
                }

                // Matches a dddd-dd-dd date, then _ZDF_ and seven underscore-separated parts
                // ending in pdf. Because .+ can also span underscores, such names would also match
                // the shorter ZDF pattern at the end, so this test must stay ahead of it.
                var regex = new Regex(@"[0-9]{4}-[01][0-9]-[0123][0-9]_ZDF_.+_.+_.+_.+_.+_.+_.+.pdf$");
                if (regex.Match(checkFileName).Success)
                {
                    return FileFormat.EDOCUMENT_V3LC;
                }

                if (checkFileName.IndexOf("EDOC.CONTENT.CS", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return FileFormat.EDOCUMENT_V2;
                }

                // Matches an EDOC_ prefix, an eight-digit date without separators, and then four
                // more parts.
                regex = new Regex(@"EDOC_.+_[0-9]{4}[01][0-9][0123][0-9]_.+_.+_.+_.+.pdf$");
                if (regex.Match(checkFileName).Success)
                {
                    return FileFormat.EDOCUMENT_V2LC;
                }

                if (checkFileName.IndexOf("tar.gz", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return FileFormat.EDOCUMENT_POSTQR;
                }

                // One part must be CH, two digits, 09000 and twelve more characters; the last part
                // starts with an eight-digit date followed by further digits.
                regex = new Regex(@".+_.+_CH[0-9]{2}09000.{12}_.+_.+_[0-9]{4}[01][0-9][0123][0-9][0-9]+.pdf$");
                if (regex.Match(checkFileName).Success)
                {
                    return FileFormat.EDOCUMENT_FIS;
                }

                // The shortest ZDF form is tried last among the patterns.
                regex = new Regex(@"[0-9]{4}-[01][0-9]-[0123][0-9]_ZDF_.+_.+_.+.pdf$");
                if (regex.Match(checkFileName).Success)
                {
                    return FileFormat.EDOCUMENT_V3COMP;
                }
            }

            string lastToken;

            try
            {
                // The input is copied so PdfReader works on its own buffer; both streams are
                // rewound, so the text read below starts at byte 0.
                var ms1 = new MemoryStream();
                checkFile.CopyTo(ms1);
                checkFile.Seek(0, SeekOrigin.Begin);
                ms1.Seek(0, SeekOrigin.Begin);

                var pdfReader = new PdfReader(ms1);
                // An Author entry containing this text, ignoring case, marks POSTQR. Input that is
                // not a PDF, or any other failure here, is swallowed by the empty catch, and
                // detection moves on to the text markers.
                if (pdfReader.Info["Author"].ToString().IndexOf("postfinance", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    return FileFormat.EDOCUMENT_POSTQR;
                }
            }
            catch
            {
                // Nothing to catch on purpose
            }

            // The whole content is read as text, and the stream is rewound for the caller.
            using (var readStreamReader = new NoCloseStreamReader(checkFile))
            {
                lastToken = readStreamReader.ReadToEnd();
                checkFile.Seek(0, SeekOrigin.Begin);
            }

            // An empty stream is Unknown; content matching none of the markers below is
            // EDOCUMENT_UNKNOWN.
            if (lastToken.Length == 0)
            {
                return FileFormat.Unknown;
            }
            else
            {
                if (lastToken.IndexOf("<Finnova_EDocs>") != -1)
                {
                    return FileFormat.EDOCUMENT_V2PROD;
                }

                if (lastToken.IndexOf("MESSAGEDOWNLOAD_RESPONSE") != -1)
                {
                    return FileFormat.EDOCUMENT_V3HTDT2;
                }

                if (lastToken.IndexOf("Content-Type: multipart/mixed") != -1)
                {
                    return FileFormat.EDOCUMENT_V3TEST;
                }
            }

            return FileFormat.EDOCUMENT_UNKNOWN;
        }

        /// <summary>
        /// Maps each format to the group callers branch on. Formats not listed, such as CREDIT_TS1,
        /// DTAZAH, DTAUS and SWIFTMESSB, reach the default branch and get Unknown.
        /// </summary>
        private FileFormatGroup GetFileFormatGroup(FileFormat fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormat.DTA:
                case FileFormat.CSV_FIN:
                case FileFormat.BGS_GK:
                case FileFormat.CREMULLSV:
                case FileFormat.MES1V2_1_ELLELIA:
                case FileFormat.MES1V2:
                case FileFormat.MES1V2_CASH_COLLECTION:
                case FileFormat.BSU_BDE_1000:
                    return FileFormatGroup.SWIFT;

                case FileFormat.MES3:
                case FileFormat.EBICS_VERARBEITUNGSPROTOKOLL:
                case FileFormat.BRIRITORFile:
                case FileFormat.UKBCFIN:
                case FileFormat.BEK_WIN:
                case FileFormat.BEK_DXI:
                case FileFormat.ELINK:
                    return FileFormatGroup.ISO20022;

                case FileFormat.ISR:
                case FileFormat.MT940ISR:
                case FileFormat.MT94ISR:
                case FileFormat.MT202:
                case FileFormat.MAIL:
                case FileFormat.MT940ONLY:
                case FileFormat.MT94ONLY:
                case FileFormat.MES2V2_CAMT052:
                case FileFormat.MES2V2_CAMT053:
                case FileFormat.MES2V2_CAMT054:
                case FileFormat.CONTAINER:
                    return FileFormatGroup.Classic;

                case FileFormat.BGS_LK:
                case FileFormat.BRIRITOR_LSV:
                case FileFormat.CREMUL:
                case FileFormat.D88HJHVAUFTRAG:
                case FileFormat.DTALSV:
                case FileFormat.ATM_PPNFILE:
                case FileFormat.MES2V2:
                case FileFormat.MES2V3:
                case FileFormat.MES2V3_CASH_COLLECTION:
                case FileFormat.VREFUNDSB_875:
                case FileFormat.VREFUNDSB_R875:
                    return FileFormatGroup.CC_POST;

                // Every e-document format, including EDOCUMENT_UNKNOWN, maps to EDocument, while
                // the plain Unknown returned by a failed e-document check does not.
                case FileFormat.EDOCUMENT_V2:
                case FileFormat.EDOCUMENT_V2LC:
                case FileFormat.EDOCUMENT_V2PROD:
                case FileFormat.EDOCUMENT_V3:
                case FileFormat.EDOCUMENT_V3LC:
                case FileFormat.EDOCUMENT_V3HTDT2:
                case FileFormat.EDOCUMENT_V3TEST:
                case FileFormat.EDOCUMENT_V3COMP:
                case FileFormat.EDOCUMENT_POSTQR:
                case FileFormat.EDOCUMENT_FIS:
                case FileFormat.EDOCUMENT_UNKNOWN:
                    return FileFormatGroup.EDocument;

                case FileFormat.BSP_ZAHLUNG_ANFRAGE:
                case FileFormat.BSP_ZAHLUNG_MELDUNG_DRUCKEN:
                    return FileFormatGroup.Batch;

                case FileFormat.BSP_BELASTUNGEN_LSV:
                    return FileFormatGroup.LSV;

                case FileFormat.ISO20022CONTAINER:
                    return FileFormatGroup.CC;

                case FileFormat.Unknown:
                default:
                    return FileFormatGroup.Unknown;
            }
        }

        #endregion Private Methods
    }
}
