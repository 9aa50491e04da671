/*
 * Converts bank account statement inputs, given as byte arrays, into one XML document of accounts
 * and transactions, and separately reads date, client and picture details from PostFinance XML
 * files inside tar.gz archives. On the conversion path, the public ExecuteDataConversion logs the
 * input and delegates to the private overload. That overload detects the formats in each entry
 * through GetListInputFiles, which recurses into archive entries, then hands each detected file to
 * the matching parser, merges the accepted accounts and counts failures. On the archive path,
 * GetListPostFinanceXmlInfo selects XML entries by file name prefix and builds one
 * PostFinanceXmlInfo per usable file. The class has no instance fields, and each call creates its
 * own parser objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using ZalroRix.Shared.Compression;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Utilities.AccountStatements.Input;
using ZalroRix.Utilities.AccountStatements.Input.Xml;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common;
using ZalroRix.Utilities.SwiftMessage.Mt940;
using ZalroRix.Utilities.SwiftMessage.Mt940.List;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;
using TargzFile = ZalroRix.Shared.Compression.Targz.TargzFile;

namespace ZalroRix.Utilities.AccountStatements
{
    public class AccountStatements
    {
        #region Public Fields and Constants

        /// <summary>
        /// Der Zeichensatz ist generell auf den Zeichensatz ISO-8859-1 definiert.
        /// </summary>
        public static readonly System.Text.Encoding DefaultEncodingFile = Encoding.GetEncoding(DefaultCharset);

        /// <summary>
        /// Der Zeichensatz der Eingabedaten ist auf den bei <see cref="DefaultEncodingFile">DefaultEncodingFile</see> angegebenen Zeichensatz ISO-8859-1 definiert.
        /// </summary>
        public static readonly System.Text.Encoding EncodingInputFile = DefaultEncodingFile;

        /// <summary>
        /// Der Zeichensatz der Ausgabedaten im csv-Format ist auf den bei <see cref="DefaultEncodingFile">DefaultEncodingFile</see> angegebenen Zeichensatz ISO-8859-1 definiert.
        /// </summary>
        public static readonly System.Text.Encoding EncodingOutputFileCsv = DefaultEncodingFile;

        public const string DataTypeBooked = "Booked";
        public const string DataTypeIntraDay = "IntraDay";
        public const string NodeSellazaDataType = "SellazaDataType";
        public const string NodeSellazaPicture = "SellazaPicture";

        #endregion

        #region Private Constants

        /// <summary>
        /// Being a const, it is available to the static initializer of DefaultEncodingFile above
        /// even though it is declared later.
        /// </summary>
        private const string DefaultCharset = "ISO-8859-1";
        /// <summary>
        /// Written into log details in place of a null value, so a null can be told apart from an
        /// empty string in the log.
        /// </summary>
        private const string NullString = "[NULL]";
        /// <summary>
        /// These prefixes are compared with StartsWith against the upper-cased file name only; the
        /// account statement prefix selects a different reading path than the three confirmation
        /// prefixes.
        /// </summary>
        private const string FileNamePrefixPostFinanceXmlAccountStatement = "ACC_200_";
        private const string FileNamePrefixPostFinanceXmlOrderConfirmation = "ORD_";
        private const string FileNamePrefixPostFinanceXmlPaymentConfirmation = "PAY_";
        private const string FileNamePrefixPostFinanceXmlProcessingConfirmation = "PRO_";

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Führt für die übergebenen Eingabedaten eine Datenkonvertierung durch.
        /// </summary>
        /// <param name="listInputData">Die übergebenen Eingabedaten.</param>
        /// <param name="xmlDocumentData">Gibt das XML Dokument mit den konvertierten Daten zurück.</param>
        /// <param name="errorMessage">Gibt die Fehlermeldung zurück, falls die Datenkonvertierung fehlschlug.</param>
        /// <returns>Gibt zurück, ob die Datenkonvertierung erfolgreich ausgeführt wurde (Ergebnis = true)
        /// oder fehlschlug (Ergebnis = false)</returns>
        public bool ExecuteDataConversion(List<byte[]> listInputData, out XmlDocument xmlDocumentData, out string errorMessage)
        {
            // Both outputs are cleared first so they hold null on every path, including the
            // null-input path that never reaches the conversion.
            xmlDocumentData = null;
            errorMessage = null;

            string mainMsg = Resource1.DataConversionStart;
            string details;

            // The details list every entry's content with its index; a null entry is logged as the
            // placeholder instead of being read.
            if (listInputData == null)
                details = "listInputData = null";
            else
            {
                details = string.Format("listInputData.Count = {0}", listInputData.Count);
                int i = 0;
                foreach(byte[] inputData in listInputData)
                {
                    details += string.Format(", InputData (Index {0}) = \"{1}\"", i,
                        inputData != null ? ZalroRix.Shared.Core.FileFormat.GetFileContentForLogging(inputData) : NullString);
                    i++;
                }
            }

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);
            // With null input ok stays false, so the method logs an error and returns false with a
            // null errorMessage and a null document.
            bool ok = false;
            if (listInputData != null)
            {
                string csvDocumentData;
                XmlDocument xmlDocumentError;
                // The error document and CSV text are discarded here; with IgnoreDataOfWholeFile,
                // an entry whose parse reported errors contributes no accounts to xmlDocumentData.
                ok = ExecuteDataConversion(listInputData, ErrorHandling.IgnoreDataOfWholeFile, out xmlDocumentData, out xmlDocumentError, out csvDocumentData, out errorMessage);
            }

            // Both branches log the same details; only the message text and the log level differ.
            if (ok)
            {
                mainMsg = Resource1.DataConversionOk;
                details = string.Format("xmlDocumentData = \"{0}\", errorMessage = \"{1}\"",
                    xmlDocumentData != null ? xmlDocumentData.InnerXml : NullString, errorMessage != null ? errorMessage : NullString);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);
            }
            else
            {
                mainMsg = string.Format(Resource1.DataConversionError);
                details = string.Format("xmlDocumentData = \"{0}\", errorMessage = \"{1}\"",
                    xmlDocumentData != null ? xmlDocumentData.InnerXml : NullString, errorMessage != null ? errorMessage : NullString);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.AccountStatementData, mainMsg, details);
            }

            return ok;
        }

        /// <summary>
        /// Liest die Informationen aus den PostFinance XML Dokumenten in der übergebenen tar.gz-Datei.
        /// </summary>
        /// <param name="memoryStreamTarGz">Die tar.gz-Datei.
        /// Die Methode provoziert einen #Lib.NET-Fehler, falls der Parameter <paramref name="memoryStreamTarGz"/> == <b>null</b>.
        /// </param>
        /// <returns>Die gelesenen Informationen aus den PostFinance XML Dokumenten; <b>null</b>, falls keine PostFinance XML Dokumente 
        /// in der übergebenen tar.gz-Datei enthalten sind.</returns>
        public List<PostFinanceXmlInfo> GetListPostFinanceXmlInfo(MemoryStream memoryStreamTarGz)
        {
            List<PostFinanceXmlInfo> listPostFinanceXmlInfo = null;

            memoryStreamTarGz.Flush();
            // Position is reset so the archive is read from its first byte, wherever the caller
            // left the stream.
            memoryStreamTarGz.Position = 0;

            // A null list from the archive reader gives a null result rather than an empty list.
            List<TargzFile> listTargzFile = Targz.GetListFiles(memoryStreamTarGz, EncodingInputFile);
            if (listTargzFile != null)
            {
                listPostFinanceXmlInfo = GetListPostFinanceXmlInfo(listTargzFile);
            }

            return listPostFinanceXmlInfo;
        }

        /// <summary>
        /// Liest die Informationen aus den PostFinance XML Dokumenten in den Dateien der tar.gz-Datei.
        /// </summary>
        /// <param name="listTargzFile">Die Dateien aus der tar.gz-Datei.</param>
        /// <returns>Die gelesenen Informationen aus den PostFinance XML Dokumenten; <b>null</b>, falls keine PostFinance XML Dokumente 
        /// in der übergebenen tar.gz-Datei enthalten sind.</returns>
        public List<PostFinanceXmlInfo> GetListPostFinanceXmlInfo(List<TargzFile> listTargzFile)
        {
            // Stays null until a first info object is produced, so callers get null, not an empty
            // list, when no entry matched.
            List<PostFinanceXmlInfo> listPostFinanceXmlInfo = null;

            if (listTargzFile != null)
            {
                foreach (TargzFile targzFile in listTargzFile)
                {
                    // Extension and file name are both upper-cased before comparing, so lower-case
                    // names match the same way; the directory part is removed before the prefix
                    // test.
                    if (Path.GetExtension(targzFile.targzFileInfo.fileName).ToUpper() == ".XML")
                    {
                        string xmlFileName = Path.GetFileName(targzFile.targzFileInfo.fileName).ToUpper();
                        if (xmlFileName.StartsWith(FileNamePrefixPostFinanceXmlAccountStatement))
                        {
                            // The entry stream is rewound before reading so the whole entry is
                            // read regardless of its current position.
                            targzFile.memoryStreamFile.Seek(0, SeekOrigin.Begin);

                            string fileContent = new StreamReader(targzFile.memoryStreamFile, AccountStatements.EncodingInputFile).ReadToEnd();

                            // The whole archive list is passed on together with the entry name as
                            // stored, not the upper-cased name used for matching.
                            PostFinanceXmlInfo postFinanceXmlInfo = GetPostFinanceXmlInfoAccountStatement(listTargzFile, targzFile.targzFileInfo.fileName, fileContent);
                            if (postFinanceXmlInfo != null)
                            {
                                if (listPostFinanceXmlInfo == null)
                                {
                                    listPostFinanceXmlInfo = new List<PostFinanceXmlInfo>();
                                }
                                listPostFinanceXmlInfo.Add(postFinanceXmlInfo);
                            }
                        }
                        else if ((xmlFileName.StartsWith(FileNamePrefixPostFinanceXmlOrderConfirmation)) ||
                            (xmlFileName.StartsWith(FileNamePrefixPostFinanceXmlPaymentConfirmation)) ||
                            (xmlFileName.StartsWith(FileNamePrefixPostFinanceXmlProcessingConfirmation)))
                        {
                            targzFile.memoryStreamFile.Seek(0, SeekOrigin.Begin);
                            string fileContent = new StreamReader(targzFile.memoryStreamFile, AccountStatements.EncodingInputFile).ReadToEnd();

                            PostFinanceXmlInfo postFinanceXmlInfo = GetPostFinanceXmlInfoConfirmation(listTargzFile, targzFile.targzFileInfo.fileName, fileContent);
                            if (postFinanceXmlInfo != null)
                            {
                                if (listPostFinanceXmlInfo == null)
                                {
                                    listPostFinanceXmlInfo = new List<PostFinanceXmlInfo>();
                                }
                                listPostFinanceXmlInfo.Add(postFinanceXmlInfo);
                            }
                        }
                    }
                }
            }

            return listPostFinanceXmlInfo;
        }

        /// <summary>
        /// Builds an account statement info from one file's content. It parses the XML into
        /// accounts and takes a client account reference only when exactly one account is present.
        /// It then collects every transaction picture that has a file name, across all accounts,
        /// and reads the statement dates with a separate call. It returns null only when none of
        /// these values was found.
        /// </summary>
        private PostFinanceXmlInfo GetPostFinanceXmlInfoAccountStatement(List<TargzFile> listTargzFile, string xmlFileName, string xmlFileContent)
        {
            PostFinanceXmlInfo postFinanceXmlInfo = null;

            string clientNumberAccountNumber = null;
            List<ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions.Picture> listPictures = null;
            DateTime? dateTime;
            DateTime? dateTimeFrom;
            DateTime? dateTimeTo;

            XmlPostfinance xmlPostfinance = new XmlPostfinance(listTargzFile);
            // The cast selects the TryLoadXml overload that takes an Encoding.
            XmlDocument xmlDocument = XmlFunctions.TryLoadXml(xmlFileContent, (Encoding)null);
            ListTransactionsAllAccounts allAccounts = xmlPostfinance.GetListAllAccountsTransactions(xmlDocument);
            // With several accounts no single reference is chosen, so clientNumberAccountNumber
            // stays null; for example, a file with two accounts still yields its pictures and
            // dates but no account reference.
            if ((allAccounts != null) && (allAccounts.Count == 1))
            {
                clientNumberAccountNumber = allAccounts[0].accountInfo.clientAccountNumber;
                if (string.IsNullOrEmpty(clientNumberAccountNumber))
                {
                    //Client-Account ist bei PostFinance immer (Disposition)
                    clientNumberAccountNumber = allAccounts[0].accountInfo.clientAccountIban.iban;
                }
            }
            if (allAccounts != null)
            {
                foreach (ListTransactionsOneAccount oneAccount in allAccounts)
                {
                    if ((oneAccount != null) &&
                        (oneAccount.listAccountTransactions != null))
                    {
                        foreach (AccountTransaction accountTransaction in oneAccount.listAccountTransactions)
                        {
                            // Only pictures with a file name are kept; the list is created on the
                            // first one, so it stays null when there are none.
                            if ((accountTransaction.picture != null) &&
                                (accountTransaction.picture.FileName != null))
                            {
                                if (listPictures == null)
                                {
                                    listPictures = new List<ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions.Picture>();
                                }
                                listPictures.Add(accountTransaction.picture);
                            }
                        }
                    }
                }
            }

            // The dates are read from the raw text by a separate call rather than from
            // allAccounts.
            xmlPostfinance.GetXmlInfosAccountStatements(xmlFileContent, out dateTime, out dateTimeFrom, out dateTimeTo);

            // Falls wir entweder einen Wert für einen Konto-Export und/oder Bild-Export haben, die PostFinanceXmlInfo zurückgeben
            if ((clientNumberAccountNumber != null) ||
                (listPictures != null) ||
                (dateTime != null) ||
                (dateTimeFrom != null) ||
                (dateTimeTo != null))
            {
                // dateTimeTo fills the argument slot that the confirmation path fills with the
                // creation time, and the last slot, which that path uses for the execution time,
                // is null here.
                postFinanceXmlInfo = new PostFinanceXmlInfo(
                    DalUserData.EDocDocument.TypeOfDocument.KontoExport,
                    xmlFileName,
                    xmlFileContent,
                    clientNumberAccountNumber,
                    dateTimeTo,
                    listPictures,
                    dateTime,
                    dateTimeFrom,
                    null);
            }

            return postFinanceXmlInfo;
        }

        /// <summary>
        /// Builds a confirmation info from the creation time, execution time and client id read
        /// from the raw text, and returns null only when all three are null. Pictures and the two
        /// statement-only dates are passed as null.
        /// </summary>
        private PostFinanceXmlInfo GetPostFinanceXmlInfoConfirmation(List<TargzFile> listTargzFile, string xmlFileName, string xmlFileContent)
        {
            PostFinanceXmlInfo postFinanceXmlInfo = null;

            XmlPostfinance xmlPostfinance = new XmlPostfinance(listTargzFile);
            DateTime? dateTimeCreated;
            DateTime? dateTimeExecuted;
            string clientId;
            xmlPostfinance.GetXmlInfosConfirmation(xmlFileContent, out dateTimeCreated, out dateTimeExecuted, out clientId);

            if ((dateTimeCreated != null) ||
                (dateTimeExecuted != null) ||
                (clientId != null))
            {
                postFinanceXmlInfo = new PostFinanceXmlInfo(
                    GetDocumentType(xmlFileName),
                    xmlFileName,
                    xmlFileContent,
                    clientId,
                    dateTimeCreated,
                    null,
                    null,
                    null,
                    dateTimeExecuted);
            }

            return postFinanceXmlInfo;
        }

        /// <summary>
        /// Maps the three characters at positions 4 to 6 of the name to a document type; null or
        /// empty names, names shorter than 7 characters and codes not listed all give Unknown. For
        /// example, a name starting with ORD_001 yields the substring 001 and so
        /// ZVConfirmationOrder, and one starting with ACC_200_ yields 200 and so KontoExport.
        /// </summary>
        private DalUserData.EDocDocument.TypeOfDocument GetDocumentType(string xmlFileName)
        {
            DalUserData.EDocDocument.TypeOfDocument documenttype = DalUserData.EDocDocument.TypeOfDocument.Unknown;
            if (!String.IsNullOrEmpty(xmlFileName))
            {
                if (xmlFileName.Length >= 7)
                {
                    // Positions are counted from the start of the string as passed, so any
                    // directory part in front of the file name shifts them.
                    switch (xmlFileName.Substring(4, 3))
                    {
                        case "200":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.KontoExport;
                            break;

                        case "000":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationOrderData;
                            break;

                        case "001":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationOrder;
                            break;

                        case "002":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationPre;
                            break;

                        case "003":
                        case "004":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationProcessing;
                            break;

                        case "005":
                        case "006":
                        case "007":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationPayment;
                            break;

                        case "010":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.ZVConfirmationRejection;
                            break;

                        case "100":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.AVConfirmationOrderData;
                            break;

                        case "101":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.AVConfirmationOrder;
                            break;

                        case "102":
                        case "103":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.AVConfirmationProcessing;
                            break;

                        case "110":
                            documenttype = DalUserData.EDocDocument.TypeOfDocument.AVConfirmationRejection;
                            break;
                    }
                }
            }

            return documenttype;
        }

        /// <summary>
        /// Writes each input entry as File_0001.dat, File_0002.dat and so on into a new folder
        /// under c:\temp. The folder name holds the start time as zero-padded year, month, day,
        /// hour, minute and second, followed by the entry count. A null list writes nothing.
        /// </summary>
        private void SaveAllFilesToHarddisk(List<byte[]> listInputData)
        {
            if (listInputData != null)
            {
                DateTime dateTimeStart = DateTime.Now;
                Directory.CreateDirectory(@"c:\temp");
                Directory.CreateDirectory(@"c:\temp\AccountStatements.ExecuteDataConversion");
                // The name has a resolution of one second, so two calls within the same second
                // with the same count use the same folder, and the later call's files overwrite
                // the earlier ones.
                string dirname = string.Format(@"c:\temp\AccountStatements.ExecuteDataConversion\{0:0000}-{1:00}-{2:00}  {3:00}-{4:00}-{5:00}   ({6} Dateien)", dateTimeStart.Year, dateTimeStart.Month, dateTimeStart.Day, dateTimeStart.Hour, dateTimeStart.Minute, dateTimeStart.Second, listInputData.Count);
                Directory.CreateDirectory(dirname);

                int i = 0;
                foreach(byte[] inputData in listInputData)
                {

                    // The number is the index plus one, so the first entry is File_0001.dat; the
                    // four digits are only padding, and larger counts simply widen the name.
                    string fileName = string.Format("File_{0:0000}.dat", (i + 1));
                    System.IO.File.WriteAllBytes(Path.Combine(dirname, fileName), inputData);

                    i++;
                }
            }
        }

        #endregion

        #region Öffentliche statische Methoden

        /// <summary>
        /// Konvertiert für den übergebenen Liste ID ein Teilnehmerverzeichnis
        /// </summary>
        /// <param name="inputAccountList"> Enthält den Inhalt der Listdatei, die gewandelt werden soll. </param>
        /// <param name="format">Enthält bei mehreren Formatvarianten das
        /// interne Datenformat der zu konvertierenden Datei: 
        /// null: default Variante, bzw. einzige Variante
        /// 'Classic': Future 7
        /// 'UserBase': Userbase
        /// </param>
        /// <param name="xmlAccountList">Enthält die konvertierte Accountliste als XML Document, wenn die Konvertierung erfolgreich durchgeführt wurde.</param>
        /// <param name="errorMessage">Enthält Informationen zu aufgetretenen Fehler.</param>
        /// <returns>Enthält das Ergebnis, ob die Konvertierung erfolgreich durchgeführt wurde (Ergebnis = true) 
        /// oder eine Fehler aufgetreten ist (Ergebnis = false).</returns>
        public static Boolean ConvertAccountList(string inputAccountList, string format, out XmlDocument xmlAccountList, out string errorMessage)
        {
            // Logs the raw list text and converts it through AccountList.ConvertAccountList. It
            // then logs the XML result at Info level on success or at Error level on failure; the
            // return value and outputs come unchanged from AccountList.
            string mainMsg = Resource1.AccountListConversionStart;
            string details;

            if (inputAccountList == null)
                details = "inputAccountList = null";
            else
                details = string.Format("listInputData = \"{0}\"", inputAccountList);

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementList, mainMsg, details);

            bool ok = AccountList.ConvertAccountList(inputAccountList, format, out xmlAccountList, out errorMessage);
            
            if (ok)
            {
                mainMsg = Resource1.AccountListConversionOk;
                details = string.Format("xmlAccountList = \"{0}\", errorMessage = \"{1}\"",
                    xmlAccountList != null ? xmlAccountList.InnerXml : NullString, errorMessage != null ? errorMessage : NullString);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementList, mainMsg, details);
            }
            else
            {
                mainMsg = string.Format(Resource1.AccountListConversionError);
                details = string.Format("xmlAccountList = \"{0}\", errorMessage = \"{1}\"",
                    xmlAccountList != null ? xmlAccountList.InnerXml : NullString, errorMessage != null ? errorMessage : NullString);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.AccountStatementList, mainMsg, details);
            }

            return ok;
        }

        #endregion

        #region Nicht-öffentliche Methoden

        /// <summary>
        /// Processes the list entries in order: it detects the formats in each entry, parses each
        /// detected file into accounts, merges the accepted accounts into one collection and
        /// finally serializes that collection into xmlDocumentData. numberFailed counts failures
        /// across entries and their inner files. Any failure makes the result false and sets
        /// errorMessage, yet xmlDocumentData is still filled from whatever was accepted.
        /// </summary>
        private bool ExecuteDataConversion(List<byte[]> listInputData, ErrorHandling errorHandling,
            out XmlDocument xmlDocumentData, out XmlDocument xmlDocumentError, out string csvDocumentData, out string errorMessage)
        {
            xmlDocumentData = null;
            xmlDocumentError = null;
            csvDocumentData = null;
            errorMessage = null;

            // numberFailedBefore holds the failure count as it stood at the start of the current
            // entry; comparing it with numberFailed shows whether anything in this entry has
            // failed so far.
            int numberFailed = 0;
            int numberFailedBefore = 0;

            // Accounts from all entries and files are merged here, each added with its info, its
            // transactions and its parse errors.
            ListTransactionsAllAccounts allAccounts = new ListTransactionsAllAccounts();

            int indexListEntry = 0;
            foreach (byte[] inputFileContent in listInputData)
            {
                if (inputFileContent != null)
                {
                    string mainMsg = string.Format(Resource1.DataConversionStartListEntry, indexListEntry);
                    string details = string.Format(Resource1.DataConversionStartDetails2, FileFormat.GetFileContentForLogging(inputFileContent));
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);

                    // An empty byte array counts as one failure without format detection; a null
                    // entry is counted the same way in the outer else branch.
                    if (inputFileContent.Length != 0)
                    {
                        bool okGetListInputFiles = true;
                        // A detection failure counts once here, but files that were still found
                        // are parsed. For example, an archive with one unrecognized .xml entry and
                        // one valid SWIFT entry counts one failure and still converts the SWIFT
                        // data.
                        IEnumerable<InputFile> listInputFiles = GetListInputFiles(inputFileContent, indexListEntry, 0, out okGetListInputFiles);

                        if (!okGetListInputFiles)
                        {
                            numberFailed++;
                        }

                        if (listInputFiles != null)
                        {
                            int indexFile = 0;
                            foreach (InputFile inputFile in listInputFiles)
                            {
                                mainMsg = string.Format(Resource1.DataConversionStartListEntry_File, indexListEntry, indexFile);
                                details = string.Format(Resource1.DataConversionStartDetails3, inputFile.ToLogString(), inputFile.DataFormat);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);

                                if ((inputFile is TextInputFile) && (string.IsNullOrEmpty(((TextInputFile)inputFile).Data)))
                                {
                                    // A text input file without data is counted as failed and is
                                    // not parsed.
                                    numberFailed++;
                                }
                                else
                                {
                                    // The same value is passed to ErrorsToXml for every file.
                                    ParseErrors.ErrorDetails errorDetails = ParseErrors.ErrorDetails.Parse;

                                    // Start time for the trace of this file's parsing and error
                                    // output.
                                    DateTime dateTime = DateTime.Now;

                                    bool ignoreFile = false;
                                    ListTransactionsAllAccounts listAccounts = null;

                                    switch (inputFile.DataFormat)
                                    {
                                        // NONE as the expected type means any SWIFT message type
                                        // is accepted; the results for all message types are
                                        // combined into one account list.
                                        case DataFormat.SwiftMessage:
                                            SwiftMessage.Common.SwiftMessage.SwiftMessageType swiftMessageTypeExpected = SwiftMessage.Common.SwiftMessage.SwiftMessageType.NONE;
                                            ListTransactionsAllAccountsAllMessageTypes listAccountsAllMessageTypes = ExecuteSwiftMessageConversion(
                                                ((TextInputFile)inputFile).Data, swiftMessageTypeExpected, inputFile.ListTargzFile);
                                            if (listAccountsAllMessageTypes != null)
                                                listAccounts = listAccountsAllMessageTypes.GetListTransactionsAllAccounts();
                                            break;

                                        // inputFile.ListTargzFile is set during detection only for
                                        // files taken from an archive.
                                        case DataFormat.XmlPostfinanceAccountStatements:
                                            XmlPostfinance xmlPostfinance = new XmlPostfinance(inputFile.ListTargzFile);
                                            listAccounts = xmlPostfinance.GetListAllAccountsTransactions(((XmlInputFile)inputFile).Document);
                                            break;

                                        // The XML parsers work on the document already loaded
                                        // during detection, so the bytes are not parsed again.
                                        case DataFormat.XmlValnerel:
                                            XmlValnerel xmlValnerel = new XmlValnerel();
                                            listAccounts = xmlValnerel.GetListAllAccountsTransactions(((XmlInputFile)inputFile).Document);
                                            break;

                                        case DataFormat.XmlInternalFormat:
                                            XmlInternalFormat xmlInternalFormat = new XmlInternalFormat();
                                            listAccounts = xmlInternalFormat.GetListAllAccountsTransactions(((XmlInputFile)inputFile).Document);
                                            break;

                                        // ignoreFile keeps the null listAccounts below from being
                                        // counted as a failure.
                                        case DataFormat.Pdf:
                                            ignoreFile = true;
                                            break;

                                        // The Alsaria parser receives the text returned by the
                                        // detector, not the raw bytes.
                                        case AccountStatements.DataFormat.AccountStatementsAlsaria:
                                            AccountStatementsAlsaria accountStatementsAlsaria = new AccountStatementsAlsaria();
                                            listAccounts = accountStatementsAlsaria.GetListAllAccountsTransactions(((TextInputFile)inputFile).Data);
                                            break;

                                        default:
                                            numberFailed++;
                                            break;
                                    }

                                    // A null account list from any parser counts as a failure
                                    // unless the file was marked as ignored.
                                    if (listAccounts != null)
                                    {
                                        // Under IgnoreDataOfWholeFile a file with any parse error
                                        // contributes no accounts; under
                                        // OnlyIgnoreDataOfFailedPart its accounts are merged
                                        // together with their parse errors.
                                        if (!((listAccounts.HasErrors()) && (errorHandling == ErrorHandling.IgnoreDataOfWholeFile)))
                                        {
                                            foreach (ListTransactionsOneAccount listTransactionsOneAccount in listAccounts)
                                            {
                                                ParseErrors listErrors = listTransactionsOneAccount.GetParseErrors();
                                                // listErrors is passed by reference, so Add may
                                                // replace the list that is stored with this account.
                                                allAccounts.Add(listTransactionsOneAccount.accountInfo, listTransactionsOneAccount.listAccountTransactions, ref listErrors);
                                            }
                                        }

                                        // Errorliste für Listenkonto und eventuelle Parsefehler in jedem Fall anlegen
                                        listAccounts.ErrorsToXml(ref xmlDocumentError, indexListEntry, indexFile, errorDetails);
                                        // Writes the elapsed milliseconds to the trace output; the
                                        // newline written below ends that trace line.
                                        TraceUsedTime(dateTime, "XML (Daten, Errors)");

                                        // A file with errors counts as failed even when its
                                        // accounts were merged under the other error mode.
                                        if (listAccounts.HasErrors())
                                        {
                                            numberFailed++;
                                        }

                                        System.Diagnostics.Trace.Write("\n", string.Empty);

                                        // True only if no failure has been counted in this entry
                                        // so far, so a valid file that follows a failed one in the
                                        // same archive is still logged as not ok.
                                        bool ok = numberFailedBefore == numberFailed;

                                        mainMsg = string.Format(Resource1.DataConversionEndListEntry_File, indexListEntry, indexFile);
                                        details = string.Format(Resource1.DataConversionEndDetails,
                                            ok, xmlDocumentError != null ? xmlDocumentError.InnerXml : NullString);
                                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);
                                    }
                                    else if (!ignoreFile)
                                    {
                                        numberFailed++;
                                    }
                                }

                                indexFile++;
                            }
                        }
                    }
                    else
                    {
                        numberFailed++;
                    }
                }
                else
                {
                    numberFailed++;
                }

                // Updated after every entry, including null and empty ones, so the next entry's
                // comparisons start from the current total.
                numberFailedBefore = numberFailed;
                indexListEntry++;
            }

            #region XML-Output

            // With no accepted accounts xmlDocumentData stays null, even if some files parsed
            // without error.
            if (allAccounts.Count > 0)
            {
                allAccounts.DataToXml(ref xmlDocumentData);
            }

            #endregion

            bool success = true;

            if (numberFailed > 0)
            {
                success = false;

                // The all-failed text is chosen when the failure count equals the number of
                // entries: 3 entries with 1 failure give the partial text, and 3 with 3 give the
                // full one. Inner archive files are counted too, so with 2 entries, one archive
                // holding 2 failing files already reaches the entry count.
                if (numberFailed == listInputData.Count)
                    errorMessage = Resource1.DataConversionFailed_All;
                else
                    errorMessage = Resource1.DataConversionFailed_Some;

                // The general failure text is appended to whichever of the two texts was chosen.
                errorMessage += Resource1.DataConversionFailed;
            }

            return success;
        }

        /// <summary>
        /// Writes the wall-clock milliseconds elapsed since startTime to the trace listeners, with
        /// an empty category.
        /// </summary>
        private void TraceUsedTime(DateTime startTime, string text)
        {
            TimeSpan timeSpan = (DateTime.Now - startTime);
            double msec = timeSpan.TotalMilliseconds;
            System.Diagnostics.Trace.Write(string.Format("    {0}: {1} milliseconds", text, msec), "");
        }

        /// <summary>
        /// Führt für die übergebenen Eingabedaten eine SwiftMessage Konvertierung durch.
        /// </summary>
        private ListTransactionsAllAccountsAllMessageTypes ExecuteSwiftMessageConversion(string swiftMessageText, SwiftMessage.Common.SwiftMessage.SwiftMessageType swiftMessageTypeExpected, List<TargzFile> listTargzFile)
        {
            // Null or empty text returns null without creating a parser.
            ListTransactionsAllAccountsAllMessageTypes listAccountsAllMessageTypes = null;

            // unsere Daten konvertieren
            if ((swiftMessageText != null) && (swiftMessageText.Length > 0))
            {
                SwiftMessage.Common.SwiftMessage message = new SwiftMessage.Common.SwiftMessage();
                listAccountsAllMessageTypes = message.GetListTransactionsAllAccountsAllMessageTypes(swiftMessageText, swiftMessageTypeExpected, listTargzFile);

                // With a specific expected type, a result whose first entry has another type is
                // dropped entirely; with NONE, as passed by the only caller, every result is kept.
                // Only the first entry's type is checked.
                if ((listAccountsAllMessageTypes != null) && 
                    (listAccountsAllMessageTypes.Count > 0) &&
                    (listAccountsAllMessageTypes[0].swiftMessageType != swiftMessageTypeExpected) && 
                    (swiftMessageTypeExpected != SwiftMessage.Common.SwiftMessage.SwiftMessageType.NONE))
                {
                    listAccountsAllMessageTypes = null;
                }
            }

            return listAccountsAllMessageTypes;
        }

        /// <summary>
        /// Detection order is XML (PostFinance, then VALNEREL, then the internal format), then tar.gz or
        /// tar, then Alsaria text, then SWIFT, then PDF. The first match wins, so a content that
        /// fits several formats is treated as the earliest one.
        /// </summary>
        private IEnumerable<InputFile> GetListInputFiles(byte[] inputFileContent, int indexListEntry, int offsetIndexFile, out bool ok)
        {
            // ok becomes false only when some content, here or in a nested archive entry, matched
            // no format; null or empty input returns null with ok true.
            ok = true;
            List<InputFile> listInputFiles = null;

            if ((inputFileContent != null) && (inputFileContent.Length > 0))
            {
                bool granted = false;
                listInputFiles = new List<InputFile>();

                // .xml-File / Preprocessing (Zeichensatz aufgrund der Header-Informationen, die trotzdem auszulese ist, ermitteln
                XmlDocument xmlDocument = XmlFunctions.TryLoadXml(inputFileContent, false);
                // A null document means the bytes are not treated as XML, and the archive and text
                // formats are tried next.
                if (xmlDocument != null)
                {
                    // Only the format tests run here, so no archive list is needed; the list is
                    // attached later for inputs taken from an archive.
                    XmlPostfinance xmlPostfinance = new XmlPostfinance(null);
                    if (xmlPostfinance.IsAccountStatement(xmlDocument))
                    {
                        InputFile inputFile = new XmlInputFile(xmlDocument, DataFormat.XmlPostfinanceAccountStatements);
                        listInputFiles.Add(inputFile);
                        granted = true;
                    }

                    if (!granted)
                    {
                        XmlValnerel xmlValnerel = new XmlValnerel();
                        if (xmlValnerel.IsAccountStatement(xmlDocument))
                        {
                            InputFile inputFile = new XmlInputFile(xmlDocument, DataFormat.XmlValnerel);
                            listInputFiles.Add(inputFile);
                            granted = true;
                        }
                    }

                    if (!granted)
                    {
                        XmlInternalFormat xmlInternalFormat = new XmlInternalFormat();
                        if (xmlInternalFormat.IsAccountStatement(xmlDocument))
                        {
                            InputFile inputFile = new XmlInputFile(xmlDocument, DataFormat.XmlInternalFormat);
                            listInputFiles.Add(inputFile);
                            granted = true;
                        }
                    }
                }

                // GetListFiles is tried first and GetListFilesTar only when it returns null, both
                // on the same stream.
                if (!granted)
                {
                    // .tar.gz-File
                    MemoryStream memoryStream = new MemoryStream(inputFileContent);
                    List<TargzFile> listTargzFile = Targz.GetListFiles(memoryStream, EncodingInputFile);
                    if (listTargzFile == null)
                    {
                        listTargzFile = Targz.GetListFilesTar(memoryStream, EncodingInputFile);
                    }
                    if (listTargzFile != null)
                    {
                        // Any archive counts as recognized even if none of its entries is usable;
                        // such an archive returns null with ok true, which the caller does not
                        // count as a failure.
                        granted = true;
                        foreach (TargzFile targzFile in listTargzFile)
                        {
                            string fileNameExtension = Path.GetExtension(targzFile.targzFileInfo.fileName);
                            targzFile.memoryStreamFile.Seek(0, SeekOrigin.Begin);
                            // The entry is copied into a byte array so it can run through this
                            // method again; the length is cast to int.
                            byte[] xmlContent = new byte[targzFile.memoryStreamFile.Length];
                            targzFile.memoryStreamFile.Read(xmlContent, 0, (int)targzFile.memoryStreamFile.Length);

                            if (string.Compare(fileNameExtension, ".xml", true) == 0)
                            {
                                string mainMsg = Resource1.TargzExtraction_ConvertFile;
                                string details = string.Format(Resource1.Targz_ConvertFile, targzFile.targzFileInfo.fileName, ZalroRix.Shared.Core.FileFormat.GetFileContentForLogging(xmlContent));
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);

                                bool okXml;
                                // Each .xml entry goes through the full detection again with
                                // offset 0, and every resulting input gets the whole archive list
                                // attached; an archive nested inside an entry is expanded the same
                                // way.
                                IEnumerable<InputFile> listInputFilesXml = GetListInputFiles(xmlContent, indexListEntry, 0, out okXml);
                                if (!okXml)
                                {
                                    ok = false;
                                }
                                if (listInputFilesXml != null)
                                {
                                    foreach (InputFile inputFile in listInputFilesXml)
                                    {
                                        inputFile.ListTargzFile = listTargzFile;
                                    }
                                    listInputFiles.AddRange(listInputFilesXml);
                                }
                            }
                            else if ((fileNameExtension == "") || (fileNameExtension == ".940"))
                            {
                                string errorMessageEncoding = null;
                                if (SwiftMessage.Common.SwiftMessage.IsSwiftMessage(xmlContent, EncodingInputFile, out errorMessageEncoding))
                                {
                                    bool okSwiftMessage;
                                    IEnumerable<InputFile> listInputFilesSwiftMessage = GetListInputFiles(xmlContent, indexListEntry, 0, out okSwiftMessage);
                                    if (!okSwiftMessage)
                                    {
                                        ok = false;
                                    }
                                    if (listInputFilesSwiftMessage != null)
                                    {
                                        foreach (InputFile inputFile in listInputFilesSwiftMessage)
                                        {
                                            inputFile.ListTargzFile = listTargzFile;
                                        }
                                        listInputFiles.AddRange(listInputFilesSwiftMessage);
                                    }

                                    string mainMsg1 = Resource1.TargzExtraction_ConvertFile;
                                    string details1 = string.Format(Resource1.Targz_ConvertFile, targzFile.targzFileInfo.fileName, xmlContent);
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg1, details1);
                                }
                            }
                            else
                            {
                                // Any other entry is only logged as ignored; it adds no input and
                                // leaves ok unchanged.
                                string mainMsg = Resource1.TargzExtraction_IgnoreFile;
                                string details = string.Format(Resource1.Targz_IgnoreFile, targzFile.targzFileInfo.fileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.AccountStatementData, mainMsg, details);
                            }
                        }
                    }
                }

                // .alsaria-Format / Preprocessing (Zeichensatz aufgrund der Header-Informationen, die trotzdem auszulese ist, ermitteln
                string inputDataText;
                // Alsaria is tried before SWIFT, so text that fits both is parsed as Alsaria.
                if ((!granted) && AccountStatementsAlsaria.IsAccountStatementsAlsariaFile(inputFileContent, AccountStatements.EncodingInputFile, out inputDataText))
                {
                    InputFile inputFile = new TextInputFile(inputDataText, DataFormat.AccountStatementsAlsaria);
                    listInputFiles.Add(inputFile);
                    granted = true;
                }

                if (!granted)
                {
                    // Swift-Message / Preprocessing
                    string text = null;
                    // The detector returns decoded text in its out argument, and that text, not
                    // the raw bytes, becomes the input's data.
                    if (SwiftMessage.Common.SwiftMessage.IsSwiftMessage(inputFileContent, EncodingInputFile, out text))
                    {
                        InputFile inputFile = new TextInputFile(text, DataFormat.SwiftMessage);
                        listInputFiles.Add(inputFile);
                        granted = true;
                    }
                }

                if (!granted) // PDF Files, die andere Formate enthalten, weglassen
                {
                    // PDF-File / Preprocessing
                    if (FileFormat.IsPdfFile(inputFileContent))
                    {
                        // A PDF counts as recognized but adds no input. It is only logged as a
                        // warning with the index it would have had, the current input count plus
                        // offsetIndexFile, which is 0 at every call shown.
                        granted = true;

                        DataFormat dataFormatPdf = DataFormat.Pdf;
                        int index = listInputFiles.Count + offsetIndexFile;

                        string mainMsg = string.Format(Resource1.DataConversionEndListEntry_File, indexListEntry, index);
                        string details = string.Format(Resource1.DataConversionEndIgnoreFileFormat, dataFormatPdf.ToString());
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.AccountStatementData, mainMsg, details);
                    }
                }

                if (!granted)
                {
                    // Unrecognized content sets ok to false and is logged as an error.
                    ok = false;
                    string mainMsg = Resource1.DataConversionError;
                    string details = string.Format(Resource1.ErrorUnknownDataFormat, inputFileContent);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.AccountStatementData, mainMsg, details);
                }

                // An empty list is turned into null, so callers see null whenever nothing was
                // added, for example for a PDF or for an archive with only ignored entries.
                if (listInputFiles.Count == 0)
                {
                    listInputFiles = null;
                }
            }

            return listInputFiles;
        }

        #endregion

        #region Private Enum Types

        /// <summary>
        /// Values start at 1, so the default value 0 of an unassigned DataFormat variable is not a
        /// named member.
        /// </summary>
        internal enum DataFormat
        {
            Unknown = 1,
            SwiftMessage = 2,
            XmlInternalFormat = 3,
            XmlPostfinanceAccountStatements = 4,
            XmlValnerel = 5,
            Pdf = 6,
            AccountStatementsAlsaria = 7
        }

        /// <summary>
        /// Selects whether a file whose parse reported errors still contributes its accounts; the
        /// public entry point always passes IgnoreDataOfWholeFile.
        /// </summary>
        internal enum ErrorHandling
        {
            IgnoreDataOfWholeFile = 1,
            OnlyIgnoreDataOfFailedPart = 2
        }

        #endregion
    }
}
