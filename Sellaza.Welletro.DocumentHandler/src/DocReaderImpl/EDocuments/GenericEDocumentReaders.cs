/*
 * Five readers turn a downloaded stream into EDocument records plus their file bytes as Attachment
 * records, delivered through IEDocumentCallbacks by calling Document and then Attachment for each
 * item. The inputs are zipped or tar.gz archives with XML documents, a multipart text stream with
 * base64 bodies, and single PDF files. For PDFs, iTextSharp supplies the first-page text for the
 * IBAN search and the Info and XMP metadata, all passed to PdfHelper. The three readers with error
 * handling end every run with exactly one EndOfFile call: null on success, or a one-error list
 * sent by EarlyExit. Callback failures are wrapped in CallbackException so ReadStream can rethrow
 * them, while other failures are reported as error E9999.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    /// <summary>
    /// Accepts either a zip of several files or one raw file. PDF entries go to ParsePdfFormat, and
    /// every other entry is opened as a tar.gz archive whose XML documents go to ParseOldFormat.
    /// The archive field carries the currently opened archive from ReadStream into ParseOldFormat.
    /// </summary>
    internal class PostFinanceReader : IReader
    {
        #region Constructors

        public PostFinanceReader(IEDocumentCallbacks cb)
        {
            // Must start false so that the finally block in ReadStream sends the normal
            // EndOfFile(null).
            earlyExit = false;
            callbacks = cb;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Results are delivered only through the callbacks. A failing callback is rethrown, with
        /// its own exception as the inner one. Any other exception is reported as E9999 through
        /// EndOfFile and then swallowed. When rewind is true, the input is moved back to its start
        /// in every case.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                var files = GlobalFunctions.GetFilesFromZip(input);
                // Null or no entries means the input is not a zip, so the whole input is wrapped
                // as a single entry.
                if (files == null || files.Count == 0)
                {
                    files = new Dictionary<string, MemoryStream>();
                    var ms = new MemoryStream();
                    input.CopyTo(ms);
                    // The copy is rewound so that the archive and PDF readers see it from its
                    // first byte. The fallback key has no extension, so a nameless input is never
                    // treated as a PDF and is tried as a tar.gz archive.
                    ms.Seek(0, SeekOrigin.Begin);
                    files.Add(fileName.IsNullOrWhiteSpace() ? "E-Document PostFinance" : fileName, ms);
                }

                foreach (var file in files)
                {
                    // Extensions are compared in upper case, so ".del", ".Txt" and ".pdf" all
                    // match regardless of case.
                    if (Path.GetExtension(file.Key).ToUpper() == ".DEL" || Path.GetExtension(file.Key).ToUpper() == ".TXT")
                        continue;      // Skip .del and .txt files since they do not contains anything usefull
                    if (Path.GetExtension(file.Key).ToUpper() == ".PDF")
                    {
                        ParsePdfFormat(file);
                        // Stop at once if an error end was already sent, so no further documents
                        // follow an EndOfFile.
                        if (earlyExit)
                            return;
                        continue;
                    }
                    // regExOldFormat is handed to the archive opener. Only an archive with at
                    // least one entry typed Document is accepted below.
                    archive = TarGzArchive.Open(file.Value, regExOldFormat);
                    if (archive != null && archive.Files.Any(x => x.Type == TarGzFile.Types.Document))
                    {
                        ParseOldFormat(file);
                        if (earlyExit)
                            return;
                        continue;
                    }
                    
                    // An entry that is neither skipped, nor a PDF, nor an archive with documents
                    // ends the whole run with E1913. Documents already delivered stay delivered,
                    // and later entries are not read.
                    EarlyExit(new Error("E1913", "Incorrect format. TarGzFile can not be open or does not includes any documents"));
                    return;
                }
            }
            catch(CallbackException ce)
            {
                // A callback threw. earlyExit keeps the finally block from calling EndOfFile again
                // on the failing consumer.
                earlyExit = true; // Eveything is already done
                throw new Exception("Error processing data", ce.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Parse and I/O errors become an E9999 error end carrying the exception text.
                    // They are rethrown only if that EndOfFile callback itself fails.
                    EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true; // Eveything is already done
                    throw new Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                // Sends the normal end only when no error end was sent, so the consumer never sees
                // both.
                if (!earlyExit)
                    callbacks.EndOfFile(null);
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }
        #endregion

        #region Privates

        /// <summary>
        /// Parse the file with old Postfinance format
        /// Reading attachments as a last attachment with more specific file name.
        /// </summary>
        /// <param name="tarGz">Key value pair of file name and Filestream of file</param>
        private void ParseOldFormat(KeyValuePair<string, MemoryStream> tarGz)
        {
            // Only the first six characters of the entry name are tried, so only the "yyMMdd"
            // format can match. A name shorter than six characters, or one whose start is not a
            // date, keeps the current time. The reassignment is needed because a failed
            // TryParseExact leaves dt at DateTime.MinValue.
            DateTime dt = DateTime.Now;
            if (!tarGz.Key.IsNullOrWhiteSpace() && tarGz.Key.Length >= 6 && !DateTime.TryParseExact(tarGz.Key.Substring(0, 6), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                dt = DateTime.Now;
            // Each Document entry yields one EDocument. All of them share the outer entry name as
            // DocumentId and the same CreationDate.
            var docFiles = archive.Files.Where(x => x.Type == TarGzFile.Types.Document);
            foreach (var docfile in docFiles)
            {
                using (TextReader tr = new NoCloseStreamReader(docfile.Content))
                {
                    var docData = XDocument.Load(tr);
                    XElement xe = null;

                    // This format carries no document type, so Type is always Other.
                    EDocument edoc = new EDocument()
                    {
                        DocumentId = tarGz.Key,
                        CreationDate = dt,
                        DownloadDateAndTime = DateTime.Now,
                        ClearingNumber = ClearingNumber,
                        Type = EDocumentTypes.Other
                    };

                    // The subject is the value of the first element named by SubjectField anywhere
                    // in the XML. If it is missing, the run ends with E1914, but documents of this
                    // archive that were already delivered stay delivered.
                    xe = docData.Descendants(SubjectField).FirstOrDefault();
                    if (xe == null)
                    {
                        EarlyExit(new Error("E1914", $"Incorrect format. Subject node '{SubjectField}' is missing", null, SubjectField));
                        return;
                    }
                    edoc.Subject = xe.Value;
                    try
                    {
                        callbacks.Document(edoc);
                    }
                    catch (Exception ex)
                    {
                        // Wrapping tells ReadStream that the consumer failed, so the failure is
                        // rethrown rather than reported as E9999.
                        throw new CallbackException(ex);
                    }

                    // The XML document itself is always the first attachment after its Document
                    // call.
                    Attachment at = new Attachment()
                    {
                        Filename = docfile.Filename,
                        Content = docfile.Content.ToArray()
                    };
                    try
                    {
                        callbacks.Attachment(at);
                    }
                    catch (Exception ex)
                    {
                        throw new CallbackException(ex);
                    }

                    // Now find any attachment for this document
                    var attFiles = archive.Files.Where(x => x.Type == TarGzFile.Types.Other);
                    // Every Other entry of the archive is tested against each document. An entry
                    // that matches several documents is therefore sent once per document.
                    foreach (var attFile in attFiles)
                    {
                        // Entries whose first three characters differ from the document's are
                        // always sent. Entries sharing those three characters are sent only if the
                        // first seven also match. Example: for document "abc_123_x_..." an entry
                        // "abc_123..." is sent, "abc_999..." is skipped, and "xyz..." is sent.
                        bool found = true;
                        // Skip wrong files. Should be the prefix EAU or EI5
                        if (attFile.Filename.StartsWith(docfile.Filename.Substring(0, 3)))
                        {
                            found = attFile.Filename.StartsWith(docfile.Filename.Substring(0, 7));
                        }
                        if (found)
                        {
                            at = new Attachment()
                            {
                                Filename = attFile.Filename,
                                Content = attFile.Content.ToArray(),
                            };
                            try
                            {
                                callbacks.Attachment(at);
                            }
                            catch (Exception ex)
                            {
                                throw new CallbackException(ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read a file with the PDF format from Postfinance. same file for debit and credit advice
        /// This file does now have any metadata. 
        /// Reading the IBAN from the document. We allow only one file per download
        /// </summary>
        /// <param name="file">Name and Stream of the PDF file</param>
        private void ParsePdfFormat(KeyValuePair<string, MemoryStream> file)
        {
            // The subject is the file name without its extension. CreationDate is not assigned in
            // this method.
            EDocument edoc = new EDocument()
            {
                Subject = Path.GetFileNameWithoutExtension(file.Key),
                ClearingNumber = ClearingNumber,
                DownloadDateAndTime = DateTime.Now,
                Type = EDocumentTypes.Other
            };

            // The switch is case sensitive, so "deb_1.pdf" becomes DebitAdvice but "Deb_1.pdf"
            // stays Other. Names shorter than three characters also stay Other.
            if (file.Key.Length >= 3)
            {
                switch (file.Key.Substring(0, 3))
                {
                    case "rep":
                        edoc.Type = EDocumentTypes.StatementOfAccounts;
                        break;
                    case "deb":
                        edoc.Type = EDocumentTypes.DebitAdvice;
                        break;
                    case "dpo":
                        edoc.Type = EDocumentTypes.DebitOrderConfirmation;
                        break;
                    case "cre":
                        edoc.Type = EDocumentTypes.CreditAdvice;
                        break;
                    default:
                        edoc.Type = EDocumentTypes.Other;
                        break;
                }
            }

            Attachment at = new Attachment()
            {
                Filename = file.Key,
                Content = file.Value.ToArray()
            };

            using (PdfReader reader = new PdfReader(at.Content))
            {
                // iTextSharp numbers pages from 1, so only the first page is searched for the
                // IBAN.
                string text = PdfTextExtractor.GetTextFromPage(reader, 1);
                PdfHelper.GetIbanInformation(text, edoc, IbanPattern);
                PdfHelper.GetMetadata(reader.Info, edoc, PdfHelper.FinancialInstitution.Unknown);
                // XMP metadata is read only when the PDF has any, after the Info dictionary has
                // been read.
                if (reader.Metadata != null)
                    PdfHelper.GetMetadataPdfA(reader.Metadata, edoc, PdfHelper.FinancialInstitution.Unknown);
            }
            try
            {
                // Document must come before Attachment so that the consumer can link the bytes to
                // the record just sent. A failure in either call is wrapped.
                callbacks.Document(edoc);
                callbacks.Attachment(at);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Early exit on fatal error
        /// </summary>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback, so even if EndOfFile throws, the finally block
            // in ReadStream will not also send EndOfFile(null).
            earlyExit = true; // Eveything is already done
            try
            {
                callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        #region Local Data
        /// <summary>
        /// True once an error end has been sent or a callback has failed. It suppresses the normal
        /// EndOfFile(null).
        /// </summary>
        private bool earlyExit;
        /// <summary>
        /// Set per entry in ReadStream and read by ParseOldFormat for the same entry.
        /// </summary>
        private TarGzArchive archive;
        #endregion
        #endregion

        #region Constants
        /// <summary>
        /// Name of the XML element whose text becomes the document subject.
        /// </summary>
        private const string SubjectField = "ICHDR";
        /// <summary>
        /// Fixed clearing number stamped on every document from this reader.
        /// </summary>
        private const string ClearingNumber = "9000";
        private const string regExOldFormat = @"[a-z]{3}_[0-9]{3}_[a-z]_[0-9]{10}.xml";
        /// <summary>
        /// Matches two letters, two digits, four space-separated groups of four digits and one
        /// final digit, for example "XX12 3456 7890 1234 5678 9".
        /// </summary>
        private const string IbanPattern = "[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{1}";
        #endregion
        #region readonly
        /// <summary>
        /// Only "yyMMdd" can parse the six-character prefix tried in ParseOldFormat.
        /// </summary>
        private readonly string[] dateFormats = new string[] { "yyMMdd", "yyyyMMdd" };
        private readonly IEDocumentCallbacks callbacks;
        #endregion
    }

    /// <summary>
    /// PDF parser for BRIRITOR E-Document pdf.
    /// This can be called either for E-Document or from KSF parser for all extracted PDF files
    /// </summary>
    internal class BriritorPdfReader : IReader
    {
        /// <summary>
        /// Same role as in the other readers: it keeps EndOfFile(null) from being sent after an
        /// error end or a callback failure.
        /// </summary>
        private bool earlyExit;

        #region Constructors
        public BriritorPdfReader(IEDocumentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Reads one PDF and emits one document. The type comes from the fourth
        /// underscore-separated part of fileName, compared exactly and case sensitively. Example:
        /// "a_b_c_Belastungsanzeige_d.pdf" gives DebitAdvice. A name with fewer than four parts
        /// throws, and that failure is reported as E9999.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                EDocument edoc = new EDocument()
                {
                    Subject = Path.GetFileNameWithoutExtension(fileName),
                    CreationDate = DateTime.Now,
                    DownloadDateAndTime = DateTime.Now,
                };
                switch(fileName.Split('_')[3])
                {
                    case "Gutschriftsanzeige":
                    case "Total-Gutschriftsanzeige":
                        edoc.Type = EDocumentTypes.CreditAdvice;
                        break;
                    case "Belastungsanzeige":
                        edoc.Type = EDocumentTypes.DebitAdvice;
                        break;
                    default:
                        edoc.Type = EDocumentTypes.Other;
                        break;
                }

                MemoryStream newStream = new MemoryStream();
                input.CopyTo(newStream);
                // The input is copied from its current position. These bytes are both the
                // attachment and the source for PdfReader, while the input itself is rewound only
                // in finally.
                newStream.Seek(0, SeekOrigin.Begin);
                Attachment at = new Attachment()
                {
                    Filename = fileName,
                    Content = newStream.ToArray()
                };
                using (PdfReader reader = new PdfReader(at.Content))
                {
                    string text = PdfTextExtractor.GetTextFromPage(reader, 1);
                    PdfHelper.GetIbanInformation(text, edoc, IbanPattern);
                    // The spaced pattern is tried first, and the compact pattern only when no
                    // account number was found.
                    if (edoc.AccountNumber.IsNullOrWhiteSpace())
                        PdfHelper.GetIbanInformation(text, edoc, IbanAlternativPattern);
                    PdfHelper.GetMetadata(reader.Info, edoc, PdfHelper.FinancialInstitution.Unknown);
                    if (reader.Metadata != null)
                        PdfHelper.GetMetadataPdfA(reader.Metadata, edoc,PdfHelper.FinancialInstitution.BRIRITOR);
                }
                // Set after the metadata helpers, so this fixed value replaces any clearing number
                // they may have written.
                edoc.ClearingNumber = ClearingNumber;
                try
                {
                    callbacks.Document(edoc);
                    callbacks.Attachment(at);
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }
            }
            catch (CallbackException ce)
            {
                // A callback failed, so no further EndOfFile is sent and the original exception is
                // rethrown as inner.
                earlyExit = true; // Eveything is already done
                throw new Exception("Error processing data", ce.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other failure, such as a bad name or an unreadable PDF, becomes an E9999
                    // error end.
                    EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true; // Eveything is already done
                    throw new Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                // Exactly one end reaches the consumer: the error end or this normal one.
                if (!earlyExit)
                    callbacks.EndOfFile(null);
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Early exit on fatal error
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true; // Eveything is already done
            try
            {
                callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
        #endregion

        #region Constants
        private const string ClearingNumber = "230";
        /// <summary>
        /// Spaced IBAN form whose last character may be a digit or a capital letter.
        /// </summary>
        private const string IbanPattern = "[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9A-Z]{1}";
        /// <summary>
        /// Compact form with no spaces: two letters, 18 digits and one digit or capital letter, 21
        /// characters in all.
        /// </summary>
        private const string IbanAlternativPattern = "[A-Z]{2}[0-9]{18}[0-9A-Z]{1}";
        #endregion
        #region readonly
        private readonly IEDocumentCallbacks callbacks;
        #endregion
    }

    /// <summary>
    /// Parser for BRIRITOR Key Direct.
    /// </summary>
    internal class BriritorKeyDirectReader : IReader
    {
        /// <summary>
        /// Set by EarlyExit or a callback failure. ReadStream checks it after each step that can
        /// fail.
        /// </summary>
        private bool earlyExit;

        #region Constructors
        public BriritorKeyDirectReader(IEDocumentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Parses a multipart text stream. The header names a boundary. Each section between
        /// boundary lines holds Content-* header lines and base64 body lines. A section is emitted
        /// only when a later boundary line closes it, so the closing "--boundary--" line, which
        /// also starts with "--boundary", delivers the last section.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                string zipName = string.Empty;
                // The stream is unzipped if possible. Lines are read with the system default
                // encoding.
                using (NoCloseStreamReader sr = new NoCloseStreamReader(GlobalFunctions.TryToUnzipStream(input, out zipName), Encoding.Default))
                {
                    // Consumes the header up to the first blank line and sets boundaryKey, or ends
                    // the run with E1500.
                    ReadHeader(sr);
                    if (earlyExit)
                        return;

                    string currentLine = string.Empty;

                    bool foundBoundary = false;
                    string base64Image = string.Empty;
                    EDocument edoc = new EDocument();
                    Attachment at = new Attachment();
                    while (!sr.EndOfStream)
                    {
                        currentLine = NextLine(sr);
                        if (earlyExit)
                            return;

                        // Blank lines are skipped, so the empty line between a section's headers
                        // and its body has no effect.
                        if (!string.IsNullOrEmpty(currentLine))
                        {
                            if (currentLine.StartsWith($"--{boundaryKey}"))
                            {
                                if (foundBoundary)
                                {
                                    //end of section
                                    at.Content = Convert.FromBase64String(base64Image);
                                    // Fills dates, clearing number and subject from the attachment
                                    // file name. On failure it has already sent E1915, so parsing
                                    // stops here.
                                    WriteMetaData(edoc, at);
                                    if (earlyExit)
                                        return;
                                    try
                                    {
                                        callbacks.Document(edoc);
                                        callbacks.Attachment(at);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new CallbackException(ex);
                                    }
                                    // Resets the per-section state so that fields of one section
                                    // never leak into the next.
                                    base64Image = string.Empty;
                                    edoc = new EDocument();
                                    at = new Attachment();
                                }
                                foundBoundary = true;
                            }
                            else if (currentLine.StartsWith("Content"))
                            {
                                if (currentLine.StartsWith(ContentDescription))
                                {
                                    // The extra character skipped is the colon after the header
                                    // name. Example: "Content-Description: Statement" gives
                                    // "Statement".
                                    edoc.Subject = currentLine.Substring(ContentDescription.Length + 1).Trim();
                                }
                                if (currentLine.StartsWith(ContentDisposition) && currentLine.IndexOf("filename") != -1)
                                {
                                    // Adding 9 skips "filename=", and the quotes are removed.
                                    // Example: 'attachment; filename="x_y.pdf"' gives x_y.pdf.
                                    at.Filename = currentLine.Substring(currentLine.IndexOf("filename") + 9);
                                    at.Filename = at.Filename.Replace("\"", "");
                                }
                                if (currentLine.StartsWith(ContentId))
                                {
                                    // Same colon skip as above. The value becomes the DocumentId.
                                    edoc.DocumentId = currentLine.Substring(ContentId.Length + 1).Trim();
                                }
                            }
                            else
                            {
                                base64Image += currentLine;
                            }
                        }
                    }
                }
            }
            catch (CallbackException ce)
            {
                earlyExit = true; // Eveything is already done
                throw new Exception("Error processing data", ce.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true; // Eveything is already done
                    throw new Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                if (!earlyExit)
                    callbacks.EndOfFile(null);
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Parses the header and reads the boundary key
        /// </summary>
        /// <param name="sr"></param>
        private void ReadHeader(NoCloseStreamReader sr)
        {
            // Reads header lines until the first blank line or the end of the stream. NextLine
            // returns null at the end, which IsNullOrWhiteSpace treats as blank. When several
            // lines name a boundary, the last one wins. Example: 'Content-Type: multipart/mixed;
            // boundary="XYZ"' gives XYZ.
            string currentLine = NextLine(sr);
            while (!currentLine.IsNullOrWhiteSpace() && !sr.EndOfStream)
            {
                if (currentLine.IndexOf(BoundaryField) != -1)
                {
                    boundaryKey = currentLine.Substring(currentLine.IndexOf(BoundaryField) + BoundaryField.Length + 1);
                    boundaryKey = boundaryKey.Replace("\"", "");
                }
                currentLine = NextLine(sr);
            }
            if (String.IsNullOrEmpty(boundaryKey))
            {
                // Without a boundary no section can be recognised, so the run ends with E1500
                // before any body is read.
                EarlyExit(new Error("E1500", string.Format("Incorrect KeyDirect format. Field <{0}> not found!", BoundaryField), null, BoundaryField));
                return;
            }
        }

        /// <summary>
        /// Parse the Filename from the KeyDirect Header
        /// </summary>
        /// <param name="doc">Document to add the data</param>
        /// <param name="att">Attachment with the filename</param>
        private void WriteMetaData(EDocument doc, Attachment att)
        {
            // The defaults are set first, so a section without a file name still has both dates
            // and Type Other.
            doc.DownloadDateAndTime = DateTime.Now;
            doc.CreationDate = DateTime.Now;
            doc.Type = EDocumentTypes.Other;

            if (!att.Filename.IsNullOrWhiteSpace())
            {
                try
                {
                    string org = string.Empty;
                    string fileName = Path.GetFileNameWithoutExtension(att.Filename);

                    // The first four characters before the first underscore become the clearing
                    // number if they are numeric, with leading zeros removed. Example:
                    // "0123_Account_Statement_<20-digit stamp>" gives clearing "123" and subject
                    // "Account Statement". A name without an underscore, or with a first part
                    // under four characters, throws and ends the run with E1915.
                    org = fileName.Substring(0, fileName.IndexOf('_')).Substring(0, 4);
                    if (org.IsNumeric())
                        doc.ClearingNumber = org.TrimStart(new char[] { '0' });

                    // The text between the first and last underscore becomes the subject, with its
                    // underscores turned into spaces.
                    org = fileName.Substring(fileName.IndexOf('_') + 1);
                    org = org.Substring(0, org.LastIndexOf('_'));
                    org = org.Replace('_', ' ');

                    if (!org.IsNullOrWhiteSpace())
                        doc.Subject = org;

                    // The part after the last underscore must be exactly the 20-digit stamp in
                    // dateFormats, or parsing fails with E1915.
                    doc.CreationDate = DateTime.ParseExact(fileName.Substring(fileName.LastIndexOf('_') + 1), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                    using (PdfReader reader = new PdfReader(att.Content))
                    {
                        PdfHelper.GetMetadata(reader.Info, doc, PdfHelper.FinancialInstitution.BRIRITOR);
                        if (reader.Metadata != null)
                            PdfHelper.GetMetadataPdfA(reader.Metadata, doc, PdfHelper.FinancialInstitution.BRIRITOR);
                    }
                }
                catch (Exception)
                {
                    // Values already written to doc before the failure remain, but the error end
                    // stops ReadStream before this document is delivered.
                    EarlyExit(new Error("E1915", string.Format("Incorrect KeyDirect format. Cannot read informations from filename. ({0})", att.Filename), null, att.Filename));
                }
            }
        }

        /// <summary>
        /// Get the next line from the file.
        /// </summary>
        /// <returns>or null</returns>
        private string NextLine(NoCloseStreamReader sr)
        {
            // Acts as an if: it returns one line split at Delimiter, or null once the stream is
            // exhausted.
            while (!sr.EndOfStream)
            {
                return sr.ReadLine(Delimiter);
            }
            return null;
        }

        /// <summary>
        /// Early exit on fatal error
        /// </summary>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback so that a throwing EndOfFile still suppresses
            // the normal end.
            earlyExit = true; // Eveything is already done
            try
            {
                callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
        #endregion

        #region Constants
        private const string BoundaryField = "boundary";
        private const string ContentDescription = "Content-Description";
        private const string ContentDisposition = "Content-Disposition";
        private const string ContentId = "Content-CCID";
        /// <summary>
        /// Passed to ReadLine as the line separator.
        /// </summary>
        private const string Delimiter = "\r\n";
        #endregion
        #region Local data
        /// <summary>
        /// Set by ReadHeader and compared against every line in ReadStream to detect section
        /// boundaries.
        /// </summary>
        private string boundaryKey;
        #endregion
        #region readonly
        private readonly IEDocumentCallbacks callbacks;
        /// <summary>
        /// Four-digit year, month, day, hour, minute, second and six fraction digits, 20 characters
        /// in all.
        /// </summary>
        private readonly string[] dateFormats = new string[] { "yyyyMMddHHmmssffffff" };
        #endregion
    }

    /// <summary>
    /// PDF parser for Credit Suisse E-Document pdf.
    /// This can be called either for E-Document or from KSF parser for all extracted PDF files
    /// </summary>
    internal class CreditSuissePdfReader : IReader
    {
        #region Constructors
        public CreditSuissePdfReader(IEDocumentCallbacks cb)
        {
            callbacks = cb;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Reads one PDF into one document of type Other. There is no try/catch and no EndOfFile
        /// call here, so every exception, including one from a callback, reaches the caller
        /// unwrapped.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            EDocument edoc = new EDocument()
            {
                Subject = Path.GetFileNameWithoutExtension(fileName),
                CreationDate = DateTime.Now,
                DownloadDateAndTime = DateTime.Now,
            };
            edoc.Type = EDocumentTypes.Other;

            MemoryStream newStream = new MemoryStream();
            input.CopyTo(newStream);
            newStream.Seek(0, SeekOrigin.Begin);
            Attachment at = new Attachment()
            {
                Filename = fileName,
                Content = newStream.ToArray()
            };
            using (PdfReader reader = new PdfReader(at.Content))
            {
                string text = PdfTextExtractor.GetTextFromPage(reader, 1);
                PdfHelper.GetIbanInformation(text, edoc, IbanPattern);
                // The compact pattern is tried only when the spaced one found no account number.
                if (edoc.AccountNumber.IsNullOrWhiteSpace())
                    PdfHelper.GetIbanInformation(text, edoc, IbanAlternativPattern);
                PdfHelper.GetMetadata(reader.Info, edoc, PdfHelper.FinancialInstitution.Unknown);
                if (reader.Metadata != null)
                    PdfHelper.GetMetadataPdfA(reader.Metadata, edoc, PdfHelper.FinancialInstitution.Unknown);
            }
            // Assigned after the metadata helpers, so this constant replaces any clearing number
            // they may have set.
            edoc.ClearingNumber = ClearingNumber;
            callbacks.Document(edoc);
            callbacks.Attachment(at);
        }
        #endregion

        #region Constants
        private const string ClearingNumber = "4835";
        private const string IbanPattern = "[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9A-Z]{1}";
        /// <summary>
        /// Compact form: two letters followed by 19 digits, with no spaces.
        /// </summary>
        private const string IbanAlternativPattern = "[A-Z]{2}[0-9]{19}";
        #endregion
        #region readonly
        private readonly IEDocumentCallbacks callbacks;
        #endregion
    }

    /// <summary>
    /// PDF parser for ELLELIA E-Document pdf.
    /// This can be called either for E-Document or from KSF parser for all extracted PDF files
    /// </summary>
    internal class ElleliaPdfReader : IReader
    {
        #region Constructors
        public ElleliaPdfReader(IEDocumentCallbacks cb)
        {
            callbacks = cb;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Like the other single-PDF readers, but the type comes from the start of the fourth
        /// underscore-separated part of fileName. There is no try/catch and no EndOfFile call, so a
        /// name with fewer than four parts throws straight to the caller.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            EDocument edoc = new EDocument()
            {
                Subject = Path.GetFileNameWithoutExtension(fileName),
                CreationDate = DateTime.Now,
                DownloadDateAndTime = DateTime.Now,
            };
            var tmp = fileName.Split('_');
            // Prefix match, so "Gutschriftsanzeige" counts as CreditAdvice and "Auszug..." as
            // StatementOfAccounts. Case matters.
            if (tmp[3].StartsWith("Gutschrift"))
                edoc.Type = EDocumentTypes.CreditAdvice;
            else if (tmp[3].StartsWith("Auszug"))
                edoc.Type = EDocumentTypes.StatementOfAccounts;
            else
                edoc.Type = EDocumentTypes.Other;

            MemoryStream newStream = new MemoryStream();
            input.CopyTo(newStream);
            newStream.Seek(0, SeekOrigin.Begin);
            Attachment at = new Attachment()
            {
                Filename = fileName,
                Content = newStream.ToArray()
            };
            using (PdfReader reader = new PdfReader(at.Content))
            {
                string text = PdfTextExtractor.GetTextFromPage(reader, 1);
                PdfHelper.GetIbanInformation(text, edoc, IbanPattern);
                if (edoc.AccountNumber.IsNullOrWhiteSpace())
                    PdfHelper.GetIbanInformation(text, edoc, IbanAlternativPattern);
                PdfHelper.GetMetadata(reader.Info, edoc, PdfHelper.FinancialInstitution.Unknown);
                if (reader.Metadata != null)
                    PdfHelper.GetMetadataPdfA(reader.Metadata, edoc, PdfHelper.FinancialInstitution.Unknown);
            }
            // Set after the metadata helpers, so this fixed value replaces whatever they may have
            // written.
            edoc.ClearingNumber = ClearingNumber;
            callbacks.Document(edoc);
            callbacks.Attachment(at);
        }
        #endregion

        #region Constants
        private const string ClearingNumber = "700";
        /// <summary>
        /// Spaced IBAN form whose last character may be a digit or a capital letter.
        /// </summary>
        private const string IbanPattern = "[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9A-Z]{1}";
        private const string IbanAlternativPattern = "[A-Z]{2}[0-9]{19}";
        #endregion
        #region readonly
        private readonly IEDocumentCallbacks callbacks;
        #endregion
    }
}
