/*
 * Reads bank files and stores their contents as accounts and transactions. These are MT940/MT942,
 * camt.052/053/054 and MR12 statements, plus pain.002 payment status reports, and a file may also
 * arrive as a zip archive. ImportStream detects the format through ReaderFactory and hands the
 * stream to one of four routines: ImportStatement for booked statements, ReportStatement for
 * intraday reports, CrDbNotification for credit/debit notifications and PaymentReport for
 * pain.002. For each account statement the code finds or inserts the account with
 * UpdateAccountRecord, binds it to the current mandator, and imports the items that follow that
 * statement in the reader's flat item list. The results go into static fields that InitImport
 * resets (newAccounts, deletedAccounts, accountTable, isrFileList, currency), so InitImport must
 * run before any import that adds to isrFileList or accountTable. Callers then read those fields
 * or the IsrFile* and HasNoEsrFiles helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;
using Ionic.Zip;
using System.Windows.Forms;
using System.Data;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Utilities.EsrStatements;
using Sellaza.Welletro.Portable.FormatHandler;
using DocHandlerInterface;
using Account = ZalroRix.Shared.DAL.DalUserData.Account;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

namespace ZalroRix.Shared.FinancialBusinessFunctions.ImportExport
{
    /// <summary>
    /// Summary description for Import
    /// </summary>
    public static class Import
    {
        /// <summary>
        /// Overwritten by every ImportStream call with the caller's list, which may be null.
        /// </summary>
        public static List<string> ListBesrIds;

        /// <summary>
        /// Ids of the accounts inserted during the current import. MT940, Camt054 and InitImport
        /// reset it, and each statement loop appends to it whenever UpdateAccountRecord reports an
        /// insert.
        /// </summary>
        public static List<Guid> newAccounts;

        /// <summary>
        /// Passed by ref to AccountTransaction.ImportTransactionsFromDocumentHandler for every
        /// imported statement. InitImport resets it to an empty list.
        /// </summary>
        public static List<Guid> deletedAccounts;

        /// <summary>
        /// Summary table with one row per booked statement account that received at least one
        /// transaction. It stays null until InitImport defines its columns, and AddToAccountTable
        /// would throw on null.
        /// </summary>
        public static DataTable accountTable = null;

        /// <summary>
        /// One entry per credit/debit notification read by CrDbNotification, whether or not it
        /// carried ISR data. ImportStatement also adds an entry when its reader yields ISR data. It
        /// is null until InitImport creates it, and the Add calls in the import routines need it
        /// non-null.
        /// </summary>
        public static List<IsrFileAndAccountId> isrFileList;
        
        /// <summary>
        /// Currency of the last Movement seen by any statement loop. Each Movement overwrites it,
        /// so after a multi-currency file it holds the final movement's currency. InitImport clears
        /// it.
        /// </summary>
        public static string currency;

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <returns></returns>
        public static string GetFileName()
        {
            // Shows a modal, single-selection open dialog. It returns the chosen full path, or
            // null when the user cancels.
            var openFileDialog = new OpenFileDialog();
            // The filter string is one display-text/pattern pair separated by '|', here "All
            // Files" and "*.*".
            var all = $"{"All Files"}|{"*.*"}";
            openFileDialog.Filter = all;
            openFileDialog.Title = "Files";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.ValidateNames = true;
            openFileDialog.Multiselect = false;
            openFileDialog.SupportMultiDottedExtensions = true;
            // With both existence checks on, the dialog cannot return OK for a path that does not
            // exist, so callers get an existing file or null.
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            string returnValue = null;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Multiselect is off, so FileNames holds at most one entry, and FileName is that
                // entry.
                if (openFileDialog.FileNames.Length > 0)
                {
                    returnValue = openFileDialog.FileName;
                }

            }
            return returnValue;
        }

        /// <summary>
        /// Returns 0 both before InitImport has created the list and after an import that
        /// registered nothing.
        /// </summary>
        public static int IsrFileListCount()
        {
            if (isrFileList == null || !isrFileList.Any())
            {
                return 0;
            }

            return isrFileList.Count;
        }

        /// <summary>
        /// True when some entry has non-empty ISR data and its camt file carries no QR reference
        /// marker. For example, an entry with 120 bytes of ISR data and a null CamtFile counts,
        /// because FileHasQr(null) is false. The same entry with a camt file containing
        /// "&gt;QRR&lt;" does not count.
        /// </summary>
        public static bool IsrFileHasData()
        {
            if (isrFileList == null || !isrFileList.Any())
            {
                return false;
            }

            foreach (var item in isrFileList)
            {
                // The null-conditional makes a null IsrFile compare as not greater than zero, so
                // such entries are skipped.
                if (item.IsrFile?.Length > 0 && !FileHasQr(item.CamtFile))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decides QR content by plain text search rather than by parsing XML. The markers are the
        /// element text QRR or SCOR, with the angle brackets on both sides.
        /// </summary>
        public static bool FileHasQr(MemoryStream file)
        {
            if (file == null || file.Length == 0)
            {
                return false;
            }

            // Rewinds first because the stream may be the one a reader has just consumed. The
            // stream must be seekable. Afterwards Position is left at the end of the data, so
            // later readers must rewind again.
            file.Position = 0;
            var data = new StreamReader(file).ReadToEnd();
            // Only exact element contents match. For example, "<Prtry>SCOR</Prtry>" matches, but
            // "SCOR" with surrounding spaces inside the element does not.
            if (data != null && (data.Contains(">QRR<") || data.Contains(">SCOR<")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The counterpart of IsrFileHasData. True when some entry is a camt file with no ISR data,
        /// or has ISR data whose camt file carries QR markers. It returns false for a null or empty
        /// list, so "no entries" is not reported as "no ESR files".
        /// </summary>
        public static bool HasNoEsrFiles()
        {
            if (isrFileList == null || !isrFileList.Any())
            {
                return false;
            }

            foreach (var item in isrFileList)
            {
                // An entry added by ImportStatement has no CamtFile, so it can never satisfy this
                // test.
                if (item.IsrFile == null && item.CamtFile?.Length > 0)
                {
                    return true;
                }

                if (item.IsrFile?.Length > 0 && FileHasQr(item.CamtFile))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads a pain.002 file from memory and returns its own message id and the id of the
        /// original message it reports on. It returns false without reading when the detected
        /// format is not pain.002.
        /// </summary>
        public static bool GetPain002Infos(byte[] pain002FileContent, out string messageIdentification, out string originalMessageIdentification)
        {
            // Both outputs start as null so every early return leaves them defined.
            messageIdentification = null;
            originalMessageIdentification = null;
            var returnValue = false;
            var handler = new ImportPain002Handler();
            var stream = new MemoryStream(pain002FileContent);
            var fileType = new FileType();
            fileType = ReaderFactory.GetFileType(stream);
            if (fileType.Format != FileFormat.Pain002)
            {
                return false;
            }

            var reader = ReaderFactory.GetReader(fileType, handler);
            if (null == reader)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import Pain002 with DocumentHandler:Format not found ");
            }

            // Reading happens outside the try block, so exceptions thrown while parsing reach the
            // caller instead of being logged here.
            reader.ReadStream(stream, true);

            try
            {
                var messageId = new IdentifierPainDocument();
                // The message id comes from the first payment document report's Identifier,
                // deserialized through IdentifierPainDocument. The original id comes from the
                // first group report. An empty report list throws at index 0; the exception is
                // logged and false is returned. If only the group list is empty,
                // messageIdentification has already been set by then.
                messageId.Deserialize(handler.PaymentDocumentReports[0].Identifier);
                messageIdentification = messageId.MsgId;
                originalMessageIdentification =
                    handler.PaymentGroupReports[0].MessageIdentification;

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, "Pain.002 read");
                returnValue = true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// True when the file is one the statement import reads (MT940/MT942, camt.052/053/054,
        /// MR12), or a zip archive, whose entries the import reads one by one.
        /// </summary>
        public static bool IsAccountStatement(string filePath)
        {
            try
            {
                // The whole file is loaded into memory, so format detection and the zip check work
                // on a seekable copy and never lock the file.
                using (var stream = new MemoryStream(File.ReadAllBytes(filePath)))
                {
                    // Any readable zip archive counts, whatever its entries hold. IsFileZipped
                    // rewinds the stream, so format detection starts at byte 0.
                    if (IsFileZipped(stream))
                        return true;
                    var format = ReaderFactory.GetFileType(stream).Format;
                    if (format == FileFormat.Mt940 || format == FileFormat.Mt942 || format == FileFormat.Camt052
                        || format == FileFormat.Camt053 || format == FileFormat.Camt054 || format == FileFormat.Mr12)
                        return true;
                    // Recognised but unsupported formats, such as pain.002, are logged as warnings
                    // and yield false.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, "Not an account statement (" + format + "): " + filePath);
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable file, or a detection error, is logged as a warning and
                // reported as false rather than thrown.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, ex);
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified [file path] is intraday.
        /// </summary>
        /// <param name="FilePath">The file path.</param>
        /// <returns>
        ///   <c>true</c> if the specified [file path] is intraday; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsIntradays(string FilePath)
        {
            // True for exactly the two formats that ImportStream sends to ReportStatement. Unlike
            // IsAccountStatement, this catches nothing, so a missing file throws to the caller.
            var stream = new MemoryStream(File.ReadAllBytes(FilePath));
            var fileType = new FileType();
            fileType = ReaderFactory.GetFileType(stream);
            if (fileType.Format == FileFormat.Camt052 || fileType.Format == FileFormat.Mr12)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is file zipped] [the specified check file].
        /// </summary>
        /// <param name="checkFile">The check file.</param>
        /// <returns>
        ///   <c>true</c> if [is file zipped] [the specified check file]; otherwise, <c>false</c>.
        /// </returns>
        static bool IsFileZipped(Stream checkFile)
        {
            try
            {
                // Ionic's ZipFile.Read throws on data that is not a zip archive. The catch turns
                // any such failure into false.
                using (ZipFile.Read(checkFile))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on both outcomes, so the caller's next reader starts at byte 0. The stream
                // therefore must be seekable.
                checkFile.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Mt940 imports the specified work command.
        /// </summary>
        /// <param name="workCommand">The work command.</param>
        /// <param name="FilePath">The file path.</param>
        /// <param name="newAccts">The new accts.</param>
        /// <returns></returns>
        public static bool MT940(WorkCommand workCommand, string FilePath, out List<Guid> newAccts)
        {
            // Imports one file from disk: each entry separately if it is a zip archive, otherwise
            // the file itself. newAccts receives the ids of accounts inserted along the way.
            var returnvalue = false;
            newAccts = new List<Guid>();
            newAccounts = new List<Guid>();
            // The full bytes serve as the original data handed on for notification imports, while
            // the FileStream opened below is what the readers parse.
            var byteData = File.ReadAllBytes(FilePath);

            var needToFireExternalAccountListModifiedEvent = false;
            Guid? fileId = null;

            using (var checkFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                // Clears all shared state so the summaries and the ISR list describe only this
                // file. It runs after newAccts is created, and it also resets newAccounts a second
                // time.
                InitImport();
                if (IsFileZipped(checkFile))
                {
                    using (var unzip = ZipFile.Read(checkFile))
                    {
                        if (unzip.Entries == null || !unzip.Entries.Any())
                        {
                            // An archive with no entries returns false, with the shared state
                            // already reset.
                            return false;
                        }

                        // Each entry is extracted into its own MemoryStream and imported
                        // independently, and returnvalue holds the result of the last entry only.
                        foreach (var item in unzip.Entries)
                        {
                            var memoryStream = new MemoryStream();
                            {
                                item.Extract(memoryStream);
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                // A zipped entry passes its own extracted content as original
                                // data.
                                returnvalue = ImportStream(workCommand, memoryStream, memoryStream.ToArray(), null, out needToFireExternalAccountListModifiedEvent, out fileId);
                                // Copies the ids that the statement loops appended to the shared
                                // newAccounts list into the caller's list.
                                newAccts.AddRange(newAccounts);
                            }
                        }
                    }
                }
                else
                {
                    // The FileStream itself is parsed; IsFileZipped has already rewound it. The QR
                    // flag and file id returned by ImportStream are not passed on to the caller.
                    returnvalue = ImportStream(workCommand, checkFile, byteData, null, out needToFireExternalAccountListModifiedEvent, out fileId);
                    newAccts.AddRange(newAccounts);
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Camt054s the specified work command.
        /// </summary>
        /// <param name="workCommand">The work command.</param>
        /// <param name="origninalData">The origninal data.</param>
        /// <returns></returns>
        public static bool Camt054(WorkCommand workCommand, byte[] origninalData)
        {
            // Imports a file that is already in memory. The same byte array backs the parsed
            // stream and is passed as the original data. Zip archives are not unpacked here.
            newAccounts = new List<Guid>();
            var returnvalue = false;
            var needToFireExternalAccountListModifiedEvent = false;
            Guid? fileId = null;

            var stream = new MemoryStream(origninalData);
            // Must come before ImportStream, because the notification routine adds to isrFileList.
            InitImport();
            returnvalue = ImportStream(workCommand, stream, origninalData, null, out needToFireExternalAccountListModifiedEvent, out fileId);

            return returnvalue;
        }

        /// <summary>
        /// Picks the import routine from the detected format and checks it against the work
        /// command. A mismatch for pain.002 stops the import. A mismatch for camt.054 or MT942 is
        /// only logged and the import goes on. fileIsQr and fileId are set only on the notification
        /// path; other paths leave them false and null.
        /// </summary>
        public static bool ImportStream(WorkCommand workCommand, Stream stream, byte[] origninalData, List<string> listBesrIds, out bool fileIsQr, out Guid? fileId)
        {
            fileId = null;
            fileIsQr = false;
            // Every call replaces the shared list, including with null.
            ListBesrIds = listBesrIds;
            var fileType = new FileType();
            fileType = ReaderFactory.GetFileType(stream);
            if (fileType.Format == FileFormat.Pain002)
            {
                if (workCommand != WorkCommand.DTAProtocolDownload
                    && workCommand != WorkCommand.ESRDownload)
                {
                    var msg =
                        "DocumentHandler unexpected FileFormat:" + fileType.Format.ToString();
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, msg);
                    return false;
                }

                var handler = new ImportPain002Handler();
                var reader = ReaderFactory.GetReader(fileType, handler);
                if (null == reader)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import Pain002 with DocumentHandler:Format not found ");
                }
                // PaymentReport builds its own handler and reader, so the ones created just above
                // are not what reads the stream.
                return PaymentReport(stream, origninalData, fileType);
            }
            if (fileType.Format == FileFormat.Camt054)
            {
                if (workCommand != WorkCommand.ESRDownload
                    && workCommand != WorkCommand.MT940Import)
                {
                    var msg =
                        "DocumentHandler unexpected File Format:" + fileType.Format.ToString();
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, msg);
                }

                // The import continues even though the command mismatch above was logged at Error
                // level.
                return CrDbNotification(stream, origninalData, fileType, out fileIsQr, out fileId);
            }
            if (fileType.Format == FileFormat.Mt942)
            {
                if (workCommand != WorkCommand.ESRDownload
                    && workCommand != WorkCommand.MT940Download
                    && workCommand != WorkCommand.DTAProtocolDownload
                    && workCommand != WorkCommand.EDocsDownload)
                {
                    var msg =
                        "DocumentHandler unexpected File Format:" + fileType.Format.ToString();
                    // The mismatch is logged at Info level only, and the file is imported as a
                    // notification like camt.054.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                }

                return CrDbNotification(stream, origninalData, fileType, out fileIsQr, out fileId);
            }
            // Intraday formats are imported as information-only movements.
            if (fileType.Format == FileFormat.Camt052 || fileType.Format == FileFormat.Mr12)
            {
                return ReportStatement(stream, fileType);
            }
            if (fileType.Format == FileFormat.Camt053 || fileType.Format == FileFormat.Mt940)
            {
                // End-of-day formats are imported as booked movements with a balance update.
                return ImportStatement(stream, fileType);
            }
            else
            {
                // Any other detected format, including an unknown one, is logged and rejected with
                // false.
                var msg = "DocumentHandler FileFormat not handled:" + fileType.Format.ToString();
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, msg);
                return false;
            }
        }

        /// <summary>
        /// Imports booked camt.053/MT940 statements. For each statement it may derive ESR info,
        /// resolves or inserts the account, marks that statement's movements Booked, imports them
        /// with a balance update, adds a summary row and checks the mandator binding. It returns
        /// true once the reader has run; returnvalue only decides whether the external account list
        /// event is re-fired at the end.
        /// </summary>
        public static bool ImportStatement(Stream stream, FileType fileType
            )
        {
            var returnvalue = false;

            var handler = new ImportStatementsHandler();
            var reader = ReaderFactory.GetReader(fileType, handler);
            if (null == reader)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import MT940/Camt053 with DocumentHandler:Format not found ");
            }

            // Maps the UI language to the two-letter code handed to the reader. Languages outside
            // the four listed fall back to "de".
            var lang = UserContext.Instance.Language;
            var language = "de";
            switch (lang)
            {
                case UserLanguage.English:
                    language = "en";
                    break;
                case UserLanguage.French:
                    language = "fr";
                    break;
                case UserLanguage.German:
                    language = "de";
                    break;
                case UserLanguage.Italian:
                    language = "it";
                    break;
                default:
                    language = "de";
                    break;
            }

            // The reader gets the mapped language. The last argument is the same literal that the
            // statement loop uses below as its starting clearing-number value.
            reader.ReadStream(stream, true, null, language, "99");

            var outputTest = handler.OutputTest;

            var hasIsrFile = false;
            var esrInfo = string.Empty;
            // ISR data found in the file is registered as a new list entry with no CamtFile. Its
            // AccountId is filled in below by a statement for which ESR info is found.
            if (handler.isrFile != null && handler.isrFile.Length > 0)
            {
                var fileListItem = new IsrFileAndAccountId();
                fileListItem.IsrFile = handler.isrFile;
                isrFileList.Add(fileListItem);
                hasIsrFile = true;
            }

            // Each statement in handler.accountStatements is resolved and imported on its own; ESR
            // info is reset per statement.
            foreach (var item in handler.accountStatements)
            {
                esrInfo = string.Empty;
                string clearingNo;
                string accountNumber;

                // Passed by ref into UpdateAccountRecord, where it is used only when no clearing
                // number can be taken from the statement or its IBAN.
                var valnerelClearingNo = "99";

                var accountInserted = false;

                // The ESR scan runs only when the file carried ISR data. handler.items is a flat
                // sequence: each AccountStatement is followed by its Movement and MovementDetails
                // objects until the next AccountStatement. statementFound marks the run that
                // belongs to the current statement.
                if (hasIsrFile && handler.items != null && handler.items.Any())
                {
                    var statementFound = false;
                    var isPostFinance = true;

                    // A statement with no IBAN stays on the postal path. Only an IBAN that is not
                    // a Swiss postal account switches it to the structured-reference path.
                    if (item.Acc != null && item.Acc.IBAN != null && !Sellaza.Welletro.Portable.FormatHandler.Account.IsIBANSwissPostalAccount(item.Acc.IBAN))
                    {
                        isPostFinance = false;
                    }

                    foreach (object obj in handler.items)
                    {
                        if (obj is AccountStatement && obj == item)
                        {
                            statementFound = true;
                        }

                        if (obj is AccountStatement && obj != item)
                        {
                            statementFound = false;
                        }

                        // Postal path: a movement's Reference is converted to technical ESR
                        // account form and checked. An invalid one becomes null and the scan moves
                        // on to later movements; the first valid one ends the scan.
                        if (isPostFinance & statementFound && obj is Movement)
                        {
                            esrInfo = ((Movement)obj).Reference;
                            if (!esrInfo.IsNullOrWhiteSpace())
                            {
                                esrInfo = Sellaza.Welletro.Portable.FormatHandler.Account.GetTechnicalFormatEsrAccount(esrInfo);
                            }
                            if (!ESRNumber.IsValid(esrInfo))
                            {
                                esrInfo = null;
                            }

                            if (!string.IsNullOrEmpty(esrInfo))
                            {
                                break;
                            }
                        }

                        // Non-postal path: uses the first transaction of a MovementDetails whose
                        // payment reason is exactly PaymentInformationStructured and whose
                        // creditor reference passes ESRNumber.IsValid.
                        if (!isPostFinance & statementFound && obj is MovementDetails)
                        {
                            var mov = (MovementDetails)obj;
                            if (mov.TrxDetails != null
                              && mov.TrxDetails.First().PaymentReason != null
                              && mov.TrxDetails.First().PaymentReason.GetType() == typeof(PaymentInformationStructured))
                            {
                                var pay = (PaymentInformationStructured)mov.TrxDetails.First().PaymentReason;
                                if (pay.CreditorRefInfo != null && ESRNumber.IsValid(pay.CreditorRefInfo.Reference))
                                {
                                    // Keeps at most the first six characters. A 27-character
                                    // reference yields characters 0 to 5, while a shorter valid
                                    // reference is kept whole.
                                    if (pay.CreditorRefInfo.Reference.Length >= 6)
                                    {
                                        esrInfo = pay.CreditorRefInfo.Reference.Substring(0, 6);
                                        break;
                                    }
                                    else
                                    {
                                        esrInfo = pay.CreditorRefInfo.Reference;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                var needToRefireExternalAccountListModifiedEvent = false;
                // A fresh empty dictionary is passed, so the dictionary lookups inside
                // UpdateAccountRecord find nothing, and matching rests on the database queries.
                var accGuid = UpdateAccountRecord(ref valnerelClearingNo, item, new Dictionary<string, Guid>(), out accountNumber, out clearingNo, ref accountInserted, esrInfo, out needToRefireExternalAccountListModifiedEvent);

                // Set when UpdateAccountRecord stored ESR info but its immediate external-list
                // notification returned false, so the event is fired again once after the loop.
                if (needToRefireExternalAccountListModifiedEvent)
                {
                    returnvalue = true;
                }

                // Links the entry registered above to this statement's account, but only when ESR
                // info was found for it. A later statement with ESR info overwrites the link.
                if (hasIsrFile && !string.IsNullOrEmpty(esrInfo))
                {
                    isrFileList.Last().AccountId = accGuid;
                }

                if (accountInserted)
                {
                    if (newAccounts == null)
                    {
                        newAccounts = new List<Guid>();
                    }

                    newAccounts.Add(accGuid);
                }

                // Guid.Empty means no account could be found or inserted. Transactions are then
                // skipped, but the binding check below still runs.
                if (accGuid != Guid.Empty)
                {
                    var itemsForAccountStatement = new List<object>();
                    var statementFound = false;


                    // Collects the statement object itself plus every item up to the next
                    // AccountStatement, in file order.
                    foreach (object obj in handler.items)
                    {
                        if (obj is AccountStatement && obj == item)
                        {
                            statementFound = true;
                        }

                        if (obj is AccountStatement && obj != item)
                        {
                            statementFound = false;
                        }

                        if (statementFound)
                        {
                            if (obj is Movement)
                            {
                                ((Movement)obj).State = Movement.MovementState.Booked;
                                // Each movement overwrites the shared currency, so the last
                                // movement of the last imported statement wins.
                                currency = ((Movement)obj).Currency;
                            }
                            itemsForAccountStatement.Add(obj);
                        }
                    }

                    DateTime dateFrom, dateTo;
                    int trxCount;

                    // Passing true makes ImportAccountTransactions update the stored balance after
                    // a successful import.
                    ImportAccountTransactions(true, accGuid, accountNumber, item, itemsForAccountStatement, out dateFrom, out dateTo, out trxCount, fileType);
                    // Only accounts that actually received transactions appear in the summary
                    // table.
                    if (trxCount > 0)
                    {
                        AddToAccountTable(accGuid, dateFrom, dateTo, trxCount, accountTable);
                    }
                }

                // CheckAccountBindingToMandant is the left operand, so it always runs and may
                // create the binding itself. The block then runs whenever that check fails or the
                // account id is non-empty.
                if (!CheckAccountBindingToMandant(accGuid, UserContext.Instance.CurrentMandatorId, accountInserted) || accGuid != Guid.Empty)
                {
                    // An empty or null collection means no mandator uses the account yet.
                    var accountPerMandatorCollection = AccountPerMandator.GetCollection(accGuid, 0);

                    if (accountPerMandatorCollection == null || accountPerMandatorCollection.Count == 0)
                    {
                        var msg = "No Mandator for existing Account: " + accountNumber;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                        var mand = Mandator.GetMandator(UserContext.Instance.CurrentMandatorId);
                        msg = "Current Mandator: " + mand.Name;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);

                        // Only administrators bind an existing account to the current mandator.
                        // Other users get a log entry and the account stays unbound.
                        if (UserContext.Instance.UserIsAdmin)
                        {
                            msg = "Binding existing Account to current Mandator";
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                            AccountPerMandator.BindAccountPerMandator(accGuid, UserContext.Instance.CurrentMandatorId, true);
                        }
                        else
                        {
                            msg = "Data not bound for current user:" + UserContext.Instance.UserName;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                        }
                    }
                }
            }

            // Fired at most once per file, after all statements, when at least one immediate
            // notification inside UpdateAccountRecord returned false.
            if (returnvalue)
            {
                // Update Account List because we saved an ESR info into the account story
                EventCenter.FireExternalAccountListModified(Guid.Empty);
            }

            // The return value reports only that reading completed; it does not report whether any
            // statement was imported.
            return true;
        }

        /// <summary>
        /// Imports intraday camt.052/MR12 reports with the same account resolution and binding as
        /// ImportStatement, but with several differences. It does no ESR scan and no ISR
        /// registration. Movements are marked Information, balances come from the file only for
        /// MR12, and no summary row is written. Binding an account here also fires the account list
        /// event.
        /// </summary>
        public static bool ReportStatement(Stream stream, FileType fileType
            )
        {
            var returnvalue = false;

            var handler = new ImportStatementsHandler();
            var reader = ReaderFactory.GetReader(fileType, handler);
            if (null == reader)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import MT940/Camt053 with DocumentHandler:Format not found ");
            }
            var lang = UserContext.Instance.Language;
            var language = "de";
            switch (lang)
            {
                case UserLanguage.English:
                    language = "en";
                    break;
                case UserLanguage.French:
                    language = "fr";
                    break;
                case UserLanguage.German:
                    language = "de";
                    break;
                case UserLanguage.Italian:
                    language = "it";
                    break;
                default:
                    language = "de";
                    break;
            }

            reader.ReadStream(stream, true, null, language, "99");

            var outputTest = handler.OutputTest;


            // Reports come from handler.reportStatements, while their movements are still taken
            // from the shared handler.items sequence.
            foreach (var item in handler.reportStatements)
            {
                string clearingNo;
                string accountNumber;

                var valnerelClearingNo = "99";

                var accountInserted = false;
                var needToRefireExternalAccountListModifiedEvent = false;

                // Null ESR info counts as blank inside UpdateAccountRecord, so a new account is
                // inserted with empty ESR info and an existing account's ESR info is left as it
                // is.
                var accGuid = UpdateAccountRecord(ref valnerelClearingNo, item, new Dictionary<string, Guid>(), out accountNumber, out clearingNo, ref accountInserted, null, out needToRefireExternalAccountListModifiedEvent);

                if (needToRefireExternalAccountListModifiedEvent)
                {
                    returnvalue = true;
                }

                if (accountInserted)
                {
                    if (newAccounts == null)
                    {
                        newAccounts = new List<Guid>();
                    }

                    newAccounts.Add(accGuid);
                }

                if (accGuid != Guid.Empty)
                {
                    var itemsForAccountStatement = new List<object>();
                    var statementFound = false;


                    foreach (object obj in handler.items)
                    {
                        if (obj is AccountStatement && obj == item)
                        {
                            statementFound = true;
                        }

                        if (obj is AccountStatement && obj != item)
                        {
                            statementFound = false;
                        }

                        if (statementFound)
                        {
                            if (obj is Movement)
                            {
                                ((Movement)obj).State = Movement.MovementState.Information;
                                currency = ((Movement)obj).Currency;
                            }
                            itemsForAccountStatement.Add(obj);
                        }
                    }

                    DateTime dateFrom, dateTo;
                    int trxCount;

                    // Passing false skips the balance update in ImportAccountTransactions.
                    ImportAccountTransactions(false, accGuid, accountNumber, item, itemsForAccountStatement, out dateFrom, out dateTo, out trxCount, fileType);

                    // Update Account Balance for MR12
                    if (fileType.Format == FileFormat.Mr12)
                    {
                        // MR12 uses the two-argument overload, with no amount or date given, after
                        // the information movements are stored.
                        Account.UpdateAccountBalance(KindOfDB.StoryCashDb, accGuid);
                    }
                }

                if (!CheckAccountBindingToMandant(accGuid, UserContext.Instance.CurrentMandatorId, accountInserted) || accGuid != Guid.Empty)
                {
                    var accountPerMandatorCollection = AccountPerMandator.GetCollection(accGuid, 0);

                    if (accountPerMandatorCollection == null || accountPerMandatorCollection.Count == 0)
                    {
                        var msg = "No Mandator for existing Account: " + accountNumber;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                        var mand = Mandator.GetMandator(UserContext.Instance.CurrentMandatorId);
                        msg = "Current Mandator: " + mand.Name;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);

                        if (UserContext.Instance.UserIsAdmin)
                        {
                            msg = "Binding existing Account to current Mandator";
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                            AccountPerMandator.BindAccountPerMandator(accGuid, UserContext.Instance.CurrentMandatorId, true);

                            // Update Account List because we bound an account to the current mandator
                            EventCenter.FireAccountListModified();

                        }
                        else
                        {
                            msg = "Data not bound for current user:" + UserContext.Instance.UserName;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                        }
                    }
                }
            }

            if (returnvalue)
            {
                // Update Account List because we saved an ESR info into the account story
                EventCenter.FireExternalAccountListModified(Guid.Empty);
            }

            return true;
        }

        /// <summary>
        /// Crs the db notification.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="originalData"></param>
        /// <param name="fileType"></param>
        /// <param name="fileIsQR">Returns true if QR contains QR statements with a reference starting with scor or qrr</param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static bool CrDbNotification(Stream stream, byte[] originalData, FileType fileType, out bool fileIsQR, out Guid? fileId)
        {
            // Imports camt.054/MT942 credit/debit notifications. After reading, it registers the
            // file in isrFileList, with or without ISR data, then leaves the per-statement work to
            // ExtractStatements. It returns true once reading is done. fileIsQR and fileId come
            // from the last statement that resolved to an account.
            fileId = null;
            fileIsQR = false;
            var returnvalue = false;

            var handler = new ImportStatementsHandler();
            var reader = ReaderFactory.GetReader(fileType, handler);
            if (null == reader)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import V11/camt.054 with DocumentHandler:Format not found ");
            }

            // The reader gets no language or clearing arguments, unlike the statement imports.
            reader.ReadStream(stream, true);

            var outputTest = handler.OutputTest;

            var hasIsrFile = false;
            var esrInfo = string.Empty;
            if (handler.isrFile != null && handler.isrFile.Length > 0)
            {
                var fileListItem = new IsrFileAndAccountId();
                // A FileStream is copied into a new MemoryStream, while any other stream must
                // already be a MemoryStream or the cast throws. The stored stream is the one just
                // read, so FileHasQr has to rewind it.
                fileListItem.CamtFile = stream is FileStream ? new MemoryStream(stream.ToArray()) : (MemoryStream)stream;
                fileListItem.IsrFile = handler.isrFile;
                isrFileList.Add(fileListItem);
                hasIsrFile = true;
            }
            else
            {
                // Files without ISR data still get an entry, with only CamtFile set. HasNoEsrFiles
                // relies on such entries.
                var fileListItem = new IsrFileAndAccountId();
                fileListItem.CamtFile = stream is FileStream ? new MemoryStream(stream.ToArray()) : (MemoryStream)stream;
                isrFileList.Add(fileListItem);
            }

            // returnvalue comes back true when an ESR info notification has to be fired again.
            ExtractStatements(originalData, fileType, ref returnvalue, handler, hasIsrFile, ref esrInfo, out fileIsQR, out fileId);

            if (returnvalue)
            {
                // Update Account List because we saved an ESR info into the account story
                EventCenter.FireExternalAccountListModified(Guid.Empty);
            }

            return true;
        }
        /// <summary>
        /// Decides whether the transactions of one MovementDetails use QR references. A non-empty
        /// ReferenceParent decides at once. With a '/', the result is whether the part before the
        /// first '/' is a Swiss QR-IBAN. Without one, a valid ESR account gives false and a QR-IBAN
        /// gives true. Otherwise a structured creditor reference typed SCOR or QRR counts as QR.
        /// </summary>
        private static bool HasQrStatements(MovementDetails mov)
        {
            var returnValue = false;
            foreach (var transaction in mov.TrxDetails)
            {
                if (!string.IsNullOrWhiteSpace(transaction.ReferenceParent))
                {
                    if (transaction.ReferenceParent.Contains("/"))
                    {
                        // Only the first segment is tested. For "X/Y", the result is
                        // IsSwissQRIBAN("X"), and later transactions are not looked at.
                        return IBANFunc.IsSwissQRIBAN(transaction.ReferenceParent.Split('/')[0]);
                    }

                    if (Sellaza.Welletro.Portable.FormatHandler.Account.IsValidEsrAccount(transaction.ReferenceParent))
                    {
                        return false;
                    }

                    if (IBANFunc.IsSwissQRIBAN(transaction.ReferenceParent))
                    {
                        return true;
                    }
                }

                // Only structured or unstructured reasons are kept. Any other type, or no reason
                // at all, leaves pay null.
                PaymentInformation pay = transaction.PaymentReason as PaymentInformationStructured;

                if (pay == null)
                {
                    pay = transaction.PaymentReason as PaymentInformationUnstructured;

                }

                if (pay is PaymentInformationStructured)
                {
                    // A structured reason without a reference type is not counted, and the loop
                    // moves on to the next transaction.
                    if (((PaymentInformationStructured)pay)?.CreditorRefInfo?.Type == null)
                    {
                        returnValue = false;
                        continue;
                    }
                }

                // Unstructured or missing reasons yield "NON", which never matches. A structured
                // reason uses Proprietary when it is non-blank, otherwise Code. For example, a
                // blank Proprietary with Code "QRR" gives "QRR".
                var proprietary = ((pay is PaymentInformationStructured) ? !string.IsNullOrWhiteSpace(((PaymentInformationStructured)pay)?.CreditorRefInfo.Type?.Proprietary) ? ((PaymentInformationStructured)pay)?.CreditorRefInfo.Type?.Proprietary : ((PaymentInformationStructured)pay)?.CreditorRefInfo.Type?.Code : "NON");
                if (proprietary == "SCOR" || proprietary == "QRR")
                {
                    returnValue = true;
                }

            }

            return returnValue;
        }

        /// <summary>
        /// Runs the per-statement work for notifications: ESR scan, account resolution, new-account
        /// bookkeeping, QR detection, ISR transaction import and mandator binding.
        /// needToFireExternalAccountListModifiedEvent becomes true when any statement needs the
        /// event re-fired.
        /// </summary>
        private static void ExtractStatements(byte[] originalData, FileType fileType, ref bool needToFireExternalAccountListModifiedEvent, ImportStatementsHandler handler, bool hasIsrFile, ref string esrInfo, out bool fileIsQR, out Guid? fileId)
        {
            fileId = null;
            fileIsQR = false;
            // Each statement from handler.creditDebitNotification is handled in turn; esrInfo is
            // cleared for each one.
            foreach (AccountStatement item in handler.creditDebitNotification)
            {
                esrInfo = string.Empty;
                DateTime dateFrom;
                DateTime dateTo;
                int trxCount;

                string clearingNo;
                string accountNumber;

                var valnerelClearingNo = "99";

                var accountInserted = false;

                if (hasIsrFile && handler.items != null && handler.items.Any())
                {
                    var statementFound = false;
                    var isPostFinance = true;

                    if (item.Acc != null && item.Acc.IBAN != null && !Sellaza.Welletro.Portable.FormatHandler.Account.IsIBANSwissPostalAccount(item.Acc.IBAN))
                    {
                        isPostFinance = false;
                    }

                    foreach (object obj in handler.items)
                    {
                        if (obj is AccountStatement && obj == item)
                        {
                            statementFound = true;
                        }

                        if (obj is AccountStatement && obj != item)
                        {
                            statementFound = false;
                        }

                        // Unlike ImportStatement, the postal path stops at the first movement
                        // whether its reference is valid or not. An invalid one leaves null.
                        if (isPostFinance & statementFound && obj is Movement)
                        {
                            esrInfo = ((Movement)obj).Reference;
                            if (!esrInfo.IsNullOrWhiteSpace())
                            {
                                esrInfo = Sellaza.Welletro.Portable.FormatHandler.Account.GetTechnicalFormatEsrAccount(esrInfo);
                            }
                            if (ESRNumber.IsValid(esrInfo))
                            {
                                break;
                            }
                            else
                            {
                                esrInfo = null;
                                break;
                            }
                        }

                        if (!isPostFinance & statementFound && obj is MovementDetails)
                        {
                            var mov = (MovementDetails)obj;
                            if (mov.TrxDetails != null
                              && mov.TrxDetails.First().PaymentReason != null
                              && mov.TrxDetails.First().PaymentReason.GetType() == typeof(PaymentInformationStructured))
                            {
                                var pay = (PaymentInformationStructured)mov.TrxDetails.First().PaymentReason;
                                if (pay.CreditorRefInfo != null && ESRNumber.IsValid(pay.CreditorRefInfo.Reference))
                                {
                                    // At most six leading characters are kept, or the whole
                                    // reference when it is shorter.
                                    if (pay.CreditorRefInfo.Reference.Length >= 6)
                                    {
                                        esrInfo = pay.CreditorRefInfo.Reference.Substring(0, 6);
                                        break;
                                    }
                                    else
                                    {
                                        esrInfo = pay.CreditorRefInfo.Reference;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                var needToRefireExternalAccountListModifiedEvent = false;
                var accGuid = UpdateAccountRecord(ref valnerelClearingNo, item, new Dictionary<string, Guid>(), out accountNumber, out clearingNo, ref accountInserted, esrInfo, out needToRefireExternalAccountListModifiedEvent);

                if (needToRefireExternalAccountListModifiedEvent)
                {
                    needToFireExternalAccountListModifiedEvent = true;
                }

                // Both branches assign, so the entry CrDbNotification added for this file takes
                // each statement's account id in turn and ends with the last one's.
                if (hasIsrFile && !string.IsNullOrEmpty(esrInfo))
                {
                    isrFileList.Last().AccountId = accGuid;
                }
                else
                {
                    isrFileList.Last().AccountId = accGuid;
                }

                if (accountInserted)
                {
                    if (newAccounts == null)
                    {
                        newAccounts = new List<Guid>();
                    }

                    newAccounts.Add(accGuid);
                }

                if (accGuid != Guid.Empty)
                {
                    var itemsForAccountStatement = new List<object>();
                    var statementFound = false;
                    // Only MovementDetails are tested for QR until one returns true; after that
                    // the test is skipped for this statement.
                    var qr = false;

                    foreach (object obj in handler.items)
                    {
                        if (obj is AccountStatement && obj == item)
                        {
                            statementFound = true;
                        }

                        if (obj is AccountStatement && obj != item)
                        {
                            statementFound = false;
                        }

                        if (statementFound)
                        {
                            if (obj is Movement)
                            {
                                ((Movement)obj).State = Movement.MovementState.Information;
                                currency = ((Movement)obj).Currency;
                            }
                            else if (obj is MovementDetails && !qr)
                            {
                                qr = HasQrStatements(obj as MovementDetails);
                            }
                            itemsForAccountStatement.Add(obj);
                        }
                    }

                    // Overwritten for every statement that resolved to an account, so the last
                    // such statement decides the reported flag.
                    fileIsQR = qr;

                    // The ISR import receives the complete original file bytes and this
                    // statement's clearing number. The file id it returns replaces the one from
                    // any earlier statement.
                    ImportIsrTransactions(accGuid, accountNumber, item, itemsForAccountStatement, originalData, clearingNo, out dateFrom, out dateTo, out trxCount, fileType, out fileId);
                }

                // Same binding condition as in the statement imports. The decision to bind is left
                // to BindAccountToMandator, whose return value is not used here.
                if (!CheckAccountBindingToMandant(accGuid, UserContext.Instance.CurrentMandatorId, accountInserted) || accGuid != Guid.Empty)
                {
                    var accountPerMandatorCollection = AccountPerMandator.GetCollection(accGuid, 0);
                    BindAccountToMandator(accountNumber, accGuid, accountPerMandatorCollection);

                }
            }
        }

        /// <summary>
        /// Binds the account to the current mandator only when it has no binding at all and the
        /// user is an administrator. It returns the account id when it bound, otherwise Guid.Empty.
        /// </summary>
        private static Guid BindAccountToMandator(string accountNo, Guid accountId, AccountPerMandatorCollection listOfAccountUse)
        {
            Guid returnValue = Guid.Empty;
            if (listOfAccountUse == null || listOfAccountUse.Count == 0)
            {
                var msg = "No Mandator for existing Account: " + accountNo;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                // The current mandator is looked up only so its name can be logged.
                var mand = Mandator.GetMandator(UserContext.Instance.CurrentMandatorId);
                msg = "Current Mandator: " + mand.Name;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);

                if (UserContext.Instance.UserIsAdmin)
                {
                    msg = "Binding existing Account to current Mandator";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                    AccountPerMandator.BindAccountPerMandator(accountId, UserContext.Instance.CurrentMandatorId, true);

                    // Update Account List because we bound an account to the current mandator
                    returnValue = accountId;
                    // Announces the change so account lists reflect the new binding.
                    EventCenter.FireAccountListModified();
                }
                else
                {
                    msg = "Data not bound for current user:" + UserContext.Instance.UserName;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, msg);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Finds the statement and fills esr info.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="esrInfo">The esr information.</param>
        /// <param name="item">The item.</param>
        /// <param name="statementFound">if set to <c>true</c> [statement found].</param>
        /// <param name="isPostFinance">if set to <c>true</c> [is post finance].</param>
        private static void FindStatementAndFillEsrInfo(ImportStatementsHandler handler, ref string esrInfo, AccountStatement item, ref bool statementFound, bool isPostFinance)
        {
            // Uses the same selection rules as the inline ESR scans: a movement reference on the
            // postal path, or the first six characters of a structured creditor reference
            // otherwise. statementFound is reassigned for every item, so on return it holds the
            // value for the last item examined.
            foreach (object obj in handler.items)
            {
                statementFound = obj is AccountStatement && obj == item;

                if (isPostFinance & statementFound && obj is Movement)
                {
                    esrInfo = ((Movement)obj).Reference;
                    if (!esrInfo.IsNullOrWhiteSpace())
                    {
                        esrInfo = Sellaza.Welletro.Portable.FormatHandler.Account.GetTechnicalFormatEsrAccount(esrInfo);
                    }
                    if (ESRNumber.IsValid(esrInfo))
                    {
                        break;
                    }
                    else
                    {
                        esrInfo = null;
                        return;
                    }
                }

                if (!isPostFinance & statementFound && obj is MovementDetails)
                {
                    var mov = (MovementDetails)obj;
                    if (mov.TrxDetails != null
                        && mov.TrxDetails.First().PaymentReason != null
                        && mov.TrxDetails.First().PaymentReason.GetType() == typeof(PaymentInformationStructured))
                    {
                        var pay = (PaymentInformationStructured)mov.TrxDetails.First().PaymentReason;
                        if (pay.CreditorRefInfo != null && ESRNumber.IsValid(pay.CreditorRefInfo.Reference))
                        {
                            if (pay.CreditorRefInfo.Reference.Length >= 6)
                            {
                                esrInfo = pay.CreditorRefInfo.Reference.Substring(0, 6);
                                return;
                            }
                            else
                            {
                                esrInfo = pay.CreditorRefInfo.Reference;
                                return;
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Updates the account record.
        /// </summary>
        /// <param name="valnerelClearingNo">The VALNEREL clearing no.</param>
        /// <param name="newaccount">The newaccount.</param>
        /// <param name="ibanAccounts">The iban accounts.</param>
        /// <param name="accountNo">The account no.</param>
        /// <param name="bc">The bc.</param>
        /// <param name="accountInserted">if set to <c>true</c> [account inserted].</param>
        /// <param name="needToRefireExternalAccountListModifiedEvent"></param>
        /// <returns></returns>
        private static Guid UpdateAccountRecord(ref string valnerelClearingNo, AccountStatement newaccount, Dictionary<string, Guid> ibanAccounts, out string accountNo, out string bc, ref bool accountInserted, string esrInfo, out bool needToRefireExternalAccountListModifiedEvent)
        {
            // Resolves the statement's account to a database id, inserting a new account when none
            // matches. Lookups run in order: by IBAN and number, by an IBAN converted from number
            // and clearing, through the dictionary by IBAN, then for clearing 9000 by a number cut
            // from the IBAN. accountNo returns the IBAN or, without one, the account number, and
            // bc returns the clearing number. newaccount.Acc must be non-null, since it is read
            // without a check.
            needToRefireExternalAccountListModifiedEvent = false;

            var accountNumber = string.Empty;
            var iban = string.Empty;
            var structuredAddress = new StructuredAddress();
            var clearingNumber = string.Empty;
            var currency = string.Empty;
            var description = string.Empty;

            accountInserted = false;

            var bic = string.Empty;

            if (!string.IsNullOrEmpty(newaccount.Acc.IBAN))
            {
                iban = newaccount.Acc.IBAN;
            }

            if (newaccount.Acc.Other != null)
            {
                accountNumber = newaccount.Acc.Other.Id;
            }

            if (newaccount.Acc.Servicer != null)
            {
                clearingNumber = newaccount.Acc.Servicer.Csi;
                bic = newaccount.Acc.Servicer.Bic;

                if (!string.IsNullOrEmpty(clearingNumber))
                {
                    // Leading zeros are dropped, so a servicer code of "00235" becomes "235" and
                    // "0001" becomes "1".
                    clearingNumber = clearingNumber.TrimStart('0');
                }
            }

            if (!string.IsNullOrEmpty(newaccount.Acc.IBAN))
            {
                iban = newaccount.Acc.IBAN;
            }

            if (newaccount.Acc.Other != null && !string.IsNullOrEmpty(newaccount.Acc.Other.Id))
            {
                accountNumber = newaccount.Acc.Other.Id;
            }
            else
            {
                accountNumber = "";
            }

            // After trimming, "1" is rewritten to "9000", which the insert branch maps to
            // DebitAccountType.Post.
            if (clearingNumber == "1")
            {
                clearingNumber = "9000";
            }

            // Without a servicer code, the clearing number is taken from the IBAN.
            if (string.IsNullOrEmpty(clearingNumber) && !string.IsNullOrEmpty(iban))
            {
                clearingNumber = IBANFunc.ExtractClearing(iban);
            }

            // A nameless account is described by its account number, which may be empty.
            if (string.IsNullOrEmpty(newaccount.Acc.Name))
            {
                description = accountNumber;
            }
            else
            {
                description = newaccount.Acc.Name;
            }

            if (newaccount.Acc.Owner != null)
            {
                structuredAddress.Name = newaccount.Acc.Owner.Name;
            }

            currency = "";
            if (!string.IsNullOrEmpty(newaccount.Acc.Currency))
            {
                currency = newaccount.Acc.Currency;
            }

            // The caller's fallback code is looked up only when neither the servicer nor the IBAN
            // gave a clearing number.
            if (string.IsNullOrEmpty(clearingNumber) && !string.IsNullOrEmpty(valnerelClearingNo))
            {
                clearingNumber = BankClearing.Instance.GetHauptsitzClearingNo(valnerelClearingNo);
            }

            // When the clearing number is still "99" or empty, the code tries to borrow it from an
            // existing account, first through the dictionary for alphanumeric IBANs, then through
            // the database.
            if (clearingNumber == "99" || string.IsNullOrEmpty(clearingNumber))
            {
                var accountId = Guid.Empty;
                if (!string.IsNullOrEmpty(iban) && IBANFunc.IsIBAN(iban) == IBANType.Alnum)
                {
                    var transferFormat = IBANFunc.TransferFormat(iban);
                    if (!ibanAccounts.TryGetValue(transferFormat, out accountId))
                    {
                        accountId = Guid.Empty;
                    }
                }

                if (accountId == Guid.Empty)
                {
                    accountId = Account.GetAccountId(KindOfDB.StoryCashDb, iban, accountNumber, false);
                }

                // With no existing account, the clearing number is cleared so the block below sets
                // "99".
                if (accountId == Guid.Empty)
                {
                    clearingNumber = null;
                }
                else
                {
                    var xxx = Account.GetAccount(KindOfDB.StoryCashDb, accountId);
                    if (xxx != null)
                    {
                        clearingNumber = xxx.Bc;
                    }
                }

                // An existing account without a stored clearing number also ends up with "99".
                if (string.IsNullOrEmpty(clearingNumber))
                {
                    clearingNumber = "99";

                    if (string.IsNullOrEmpty(iban))
                    {
                        accountNo = accountNumber;
                    }
                    else
                    {
                        accountNo = iban;
                    }
                }
            }
            // The main lookup by IBAN and account number happens regardless of the clearing block
            // above.
            var accGuid = Account.GetAccountId(KindOfDB.StoryCashDb, iban, accountNumber, false);
            if (accGuid == Guid.Empty)
            {
                // fall back to accountNumber: is it a Swiss account number?
                var ibanNumber = "";
                ibanNumber = accountNumber;
                // Tries to turn the account number plus clearing number into an IBAN. On success
                // the IBAN is replaced, so later steps and the insert use the converted one.
                if (IBANToolInterface.ConvertAccount(ref ibanNumber, clearingNumber) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                {
                    iban = ibanNumber;
                    accGuid = Account.GetAccountId(KindOfDB.StoryCashDb, ibanNumber, accountNumber, false);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.RunTime, "iban conversion not found for: " + clearingNumber + "/" + accountNumber);
                }
            }
            // Looks up the transfer format of the IBAN, which may now be the converted one.
            if (accGuid == Guid.Empty && ibanAccounts.TryGetValue(IBANFunc.TransferFormat(iban), out var guidFromIban))
            {
                accGuid = guidFromIban;
            }
            
            // For clearing 9000 with an alphanumeric IBAN of at least 21 characters in transfer
            // format, characters 12 to 20 are tried as the account number. A match also replaces
            // accountNumber for the update below.
            if (accGuid == Guid.Empty && !string.IsNullOrEmpty(iban) && !string.IsNullOrEmpty(clearingNumber) && clearingNumber == "9000" && IBANFunc.IsIBAN(iban) == IBANType.Alnum)
            {
                var l = IBANFunc.TransferFormat(iban);
                if (l.Length >= 21)
                {
                    var x = l.Substring(12, 9);
                    accGuid = Account.GetAccountId(KindOfDB.StoryCashDb, iban, x, false);
                    if (accGuid != Guid.Empty)
                    {
                        accountNumber = x;
                    }
                }
            }

            if (string.IsNullOrEmpty(iban))
            {
                BankFeature.IBANConverterForDebit(clearingNumber);
            }

            // The IBAN is preferred as the account identifier handed back to the caller.
            if (string.IsNullOrEmpty(iban))
            {
                accountNo = accountNumber;
            }
            else
            {
                accountNo = iban;
            }

            bc = clearingNumber;

            if (accGuid == Guid.Empty)
            {
                // Takes the clearing number from the IBAN once more if the number is empty at this
                // point.
                if (clearingNumber.Length == 0 && iban.Length > 0)
                {
                    clearingNumber = IBANFunc.ExtractClearing(iban);
                }

                bc = clearingNumber;

                // The account type follows the clearing number: 9000 gives Post, 8391 gives WIR,
                // 99 gives Unknown, and anything else gives Bank.
                var debitAccountType = DebitAccountType.Bank;
                if (clearingNumber == "9000")
                {
                    debitAccountType = DebitAccountType.Post;
                }
                else if (clearingNumber == "8391")
                {
                    debitAccountType = DebitAccountType.WIR;
                }
                else if (clearingNumber == "99")
                {
                    debitAccountType = DebitAccountType.Unknown;
                }

                accountInserted = true;
                // Blank or null ESR info is stored as an empty string.
                if (esrInfo.IsNullOrWhiteSpace())
                {
                    esrInfo = string.Empty;
                }

                return Account.InsertAccount(KindOfDB.StoryCashDb, iban, debitAccountType, accountNumber, clearingNumber, description, structuredAddress, currency, esrInfo);
            }
            else
            {
                // ESR info is written only when the stored account has none, so an existing value
                // is never overwritten.
                if (!esrInfo.IsNullOrWhiteSpace())
                {
                    var acc = Account.GetAccount(KindOfDB.StoryCashDb, accGuid);
                    if (acc != null
                        && acc.ESRInfo.IsNullOrWhiteSpace()
                        )
                    {
                        // Save valid ESR-Reference in Account Story
                        acc.ESRInfo = esrInfo;
                        acc.Save();

                        // A false return from the event asks the caller to fire the external
                        // account list event again after the whole import.
                        if (!EventCenter.FireExternalAccountListModified(acc.AccountId.Value))
                        {
                            needToRefireExternalAccountListModifiedEvent = true;
                        }
                    }
                }

                // Existing accounts get the IBAN, number, description and currency from the file.
                // The id UpdateAccount returns becomes the caller's account id.
                return Account.UpdateAccount(KindOfDB.StoryCashDb, accGuid, iban, accountNumber, description, currency);
            }
        }

        /// <summary>
        /// Checks the account binding to mandant.
        /// </summary>
        /// <param name="accId">The acc id.</param>
        /// <param name="mandatorId">The mandator id.</param>
        /// <param name="accountInserted">if set to <c>true</c> [account inserted].</param>
        /// <returns></returns>
        private static bool CheckAccountBindingToMandant(Guid accId, int mandatorId, bool accountInserted)
        {
            // True when the account is already bound to the mandator, or has just been bound here.
            // When it is unbound and the profile setting "DisableAccountBindingDialog" is true for
            // the key "<mandatorId>_<accountId>", it returns false and creates no binding; for
            // example, mandator 3 gives "3_" followed by the account id.
            var accountPerMandatorEntity = AccountPerMandator.GetEntity(accId, mandatorId);
            bool returnvalue = false;
            if (accountPerMandatorEntity == null)
            {
                var keySuffix = mandatorId + "_" + accId;
                var disableBinding = Settings.GetProfileBool("DisableAccountBindingDialog", keySuffix, false);

                if (!disableBinding)
                {
                    AccountPerMandator.BindAccountPerMandator(accId, mandatorId, true);
                    returnvalue = true;
                }
            }
            else
            {
                returnvalue = true;
            }

            return returnvalue;
        }

        /// <summary>
        /// Imports the account transactions.
        /// </summary>
        /// <param name="accountId">The account id.</param>
        /// <param name="accountNumber">The account number.</param>
        /// <param name="accountStatement">The account statement.</param>
        /// <param name="items">The items.</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <param name="trxCount">The TRX count.</param>
        private static void ImportAccountTransactions(bool updateBalance, Guid accountId, string accountNumber, AccountStatement accountStatement, List<object> items, out DateTime dateFrom, out DateTime dateTo, out int trxCount, FileType fileType)
        {
            // The dates start at MinValue and the count at zero, and keep those values when the
            // import adds nothing.
            dateFrom = DateTime.MinValue;
            dateTo = DateTime.MinValue;
            trxCount = 0;

            var accountDisplayFormat = IBANFunc.DisplayFormat(accountNumber);
            var displayString = $"Start importing transaction for account {accountDisplayFormat} with DocumentHandler";
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, displayString);
            // deletedAccounts is passed by ref, so the import may replace or fill the shared list.
            var accountTransactionImported = AccountTransaction.ImportTransactionsFromDocumentHandler(KindOfDB.StoryCashDb, accountId, items, ref dateFrom, ref dateTo, ref trxCount, null, fileType, ref deletedAccounts);
            if (accountTransactionImported)
            {
                if (updateBalance)
                {
                    // The balance is the last one already stored for the account. Only when there
                    // is none is the statement's PreviouslyClosedBooked balance used, and the last
                    // such entry in the list wins.
                    var accountBalance = AccountTransaction.SearchLastBalance(KindOfDB.StoryCashDb, accountId);
                    if (!accountBalance.HasValue && accountStatement.Balances != null)
                    {
                        foreach (var balance in accountStatement.Balances)
                        {
                            if (balance.Type.Code == BalanceTypeCode.PreviouslyClosedBooked)
                            {
                                accountBalance = balance.Amount;
                            }
                        }
                    }

                    if (accountBalance.HasValue)
                    {
                        var balance = accountBalance.Value;
                        // The balance is stamped with the current time, not with a date from the
                        // statement.
                        var balanceDate = DateTime.Now;

                        Account.UpdateAccountBalance(KindOfDB.StoryCashDb, accountId, balance, balanceDate);
                    }
                }

                displayString = $"End successfully importing transaction for account {accountDisplayFormat} with DocumentHandler";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, displayString);
            }
        }

        /// <summary>
        /// Resets every shared field at the start of a file. It must run before ImportStatement or
        /// CrDbNotification, which add to isrFileList and accountTable.
        /// </summary>
        public static void InitImport()
        {
            deletedAccounts = new List<Guid>();
            newAccounts = new List<Guid>();
            accountTable = new DataTable();
            isrFileList = new List<IsrFileAndAccountId>();
            currency = string.Empty;

            accountTable.Columns.Add("AccountId", typeof(Guid));
            accountTable.Columns.Add("Account", typeof(string));
            accountTable.Columns.Add("Bc", typeof(string));
            accountTable.Columns.Add("DateFrom", typeof(DateTime));
            accountTable.Columns.Add("DateTo", typeof(DateTime));
            accountTable.Columns.Add("Count", typeof(int));
            // AddToAccountTable fills this with the assigned transaction count for the imported
            // date range.
            accountTable.Columns.Add("AssignmentCount", typeof(int));
        }

        /// <summary>
        /// Appends one summary row. The account must exist, because its Number and Bc are read
        /// without a null check. The parameter hides the static field; ImportStatement passes that
        /// field.
        /// </summary>
        private static void AddToAccountTable(Guid accGuid, DateTime dateFrom, DateTime dateTo, int trxCount, DataTable accountTable)
        {
            var acc = Account.GetAccount(KindOfDB.StoryCashDb, accGuid);
            var dataRow = accountTable.NewRow();
            dataRow["AccountId"] = accGuid;
            dataRow["Account"] = acc.Number;
            dataRow["Bc"] = acc.Bc;
            dataRow["Count"] = trxCount;
            dataRow["DateFrom"] = dateFrom;
            dataRow["DateTo"] = dateTo;
            // Counts the account's already assigned transactions between dateFrom and dateTo.
            dataRow["AssignmentCount"] = VWAccountTransaction.GetAssignedTransactions(KindOfDB.StoryCashDb, accGuid, dateFrom, dateTo);
            accountTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Imports the isr transactions.
        /// </summary>
        /// <param name="accountId">The account id.</param>
        /// <param name="accountNumber">The account number.</param>
        /// <param name="accountStatement">The account statement.</param>
        /// <param name="items">The items.</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <param name="trxCount">The TRX count.</param>
        private static void ImportIsrTransactions(Guid accountId, string accountNumber, AccountStatement accountStatement, List<object> items, byte[] originalData, string bc, out DateTime dateFrom, out DateTime dateTo, out int trxCount, FileType fileType, out Guid? fileId)
        {
            // The date and count outputs are never changed after these assignments, so callers
            // always get MinValue and zero from this method.
            dateFrom = DateTime.MinValue;
            dateTo = DateTime.MinValue;
            trxCount = 0;
            fileId = null;

            var accountDisplayFormat = IBANFunc.DisplayFormat(accountNumber);
            var displayString = $"Start importing transaction for account {accountDisplayFormat} from FI (XML)";
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, displayString);

            var esrStatements = new EsrStatements();
            var esrAccountList = new List<EsrStatements.InputData>();

            XmlDocument Pain002File = null;
            string ErrorMsg = null;
            // Converts the statement's items with EsrStatements, passing the original file bytes,
            // the clearing number and an empty input list. fileId comes from this conversion.
            var isrImported = esrStatements.ExecuteDataConversionWithDocumentHandler(items, originalData, bc, esrAccountList, out Pain002File, out ErrorMsg, out fileId);
            if (isrImported)
            {
                displayString = $"End successfully importing transaction for account {accountDisplayFormat} from FI (XML)";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.RunTime, displayString);
            }
        }

        /// <summary>
        /// Reads a payment status report.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="originalData">The original data.</param>
        /// <param name="fileType">The file type.</param>
        public static bool PaymentReport(Stream stream, byte[] originalData, FileType fileType)
        {
            // Reads a pain.002 report into a fresh handler and returns true once ReadStream
            // returns. Nothing read is kept by this method.
            var handler = new ImportPain002Handler();
            var reader = ReaderFactory.GetReader(fileType, handler);
            if (null == reader)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.RunTime, "Import Pain002 with DocumentHandler:Format not found ");
            }
            reader.ReadStream(stream, true);
            var outputTest = handler.OutputTest;

            return true;
        }

        /// <summary>
        /// Ties ISR data and the camt file it came from to the account it was matched to.
        /// </summary>
        public class IsrFileAndAccountId
        {
            /// <summary>
            /// Guid.Empty until a statement import assigns the matched account.
            /// </summary>
            public Guid AccountId { get; set; }

            public Guid? FileId { get; set; }

            /// <summary>
            /// ISR data produced by the reader; null for camt files without ISR data.
            /// </summary>
            public MemoryStream IsrFile { get; set; }

            /// <summary>
            /// The notification stream itself, set only by CrDbNotification. FileHasQr reads it to
            /// spot QR references.
            /// </summary>
            public MemoryStream CamtFile { get; set; }
        }
    }

}
