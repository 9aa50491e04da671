/*
 * Unpacks an XML envelope whose FILE element holds a Base64-encoded zip of PDFs, and turns each
 * zip entry into an EDocument plus Attachment for the callbacks. The input may first be
 * gzip-unwrapped by GlobalFunctions.TryToUnzipStream, and a date prefix in the FILENAME element
 * supplies the default creation date. For each entry, the entry name can override date and
 * subject, and PdfHelper fills IBAN, clearing number and metadata from the PDF. The earlyExit
 * flag, shared by ReadStream and EarlyExit, keeps the finally block from sending EndOfFile(null)
 * once an error has been reported or a callback has failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.EDocuments;

using Sellaza.Welletro.DotNetExtensions.Exceptions;


using Ionic.Zip;

using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    internal class FinnovaReader : IReader
    {

        #region Private Fields

        /// <summary>
        /// Grouped IBAN layout: two letters, two digits, four blocks of four digits and one final
        /// digit, all separated by single spaces, e.g. "CH12 3456 7890 1234 5678 9".
        /// </summary>
        private const string IbanPattern = @"[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{1}";

        /// <summary>
        /// Set as soon as EndOfFile has been called with an error or a callback has thrown;
        /// ReadStream's finally block then skips EndOfFile(null).
        /// </summary>
        private bool earlyExit;
        private readonly IEDocumentCallbacks callbacks;
        /// <summary>
        /// The length of the first format (10 characters) also decides how much of the FILENAME
        /// text is cut off as the date prefix.
        /// </summary>
        private readonly string[] dateFormats = { "yyyy_MM_dd" };

        #endregion Private Fields

        #region Constructors

        public FinnovaReader(IEDocumentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// This function sends Statements and Attachments to Callback Handler.
        /// On any error it will notify Callback Handler receiving this error by using EOF function
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                var fileXml = string.Empty;
                // check for gzip
                var stream = GlobalFunctions.TryToUnzipStream(input, out fileXml);

                using (var reader = new NoCloseStreamReader(stream))
                {
                    DateTime? xmlDate = null;
                    var xml = XDocument.Load(reader);

                    // read data from xml -> FILENAME + FILE
                    var xmlFileName = xml.Descendants("FILENAME").FirstOrDefault();
                    // Only the first FILENAME and the first FILE element anywhere in the tree are
                    // used; a missing one is reported through EndOfFile and ends the read.
                    if (xmlFileName == null)
                    {
                        EarlyExit(new Error("E1911", "Xml file is invalid. Xml file contains no 'FILENAME' node!"));
                        // The finally block still runs after this return, but earlyExit is already
                        // set, so no second EndOfFile(null) is sent.
                        return;
                    }
                    var xmlFile = xml.Descendants("FILE").FirstOrDefault();
                    if (xmlFile == null)
                    {
                        EarlyExit(new Error("E1912", "Xml file is invalid. Xml file contains no 'FILE' node!"));
                        return;
                    }

                    //Parse Creation date from FILENAME: "2015_01_01-UBSS-umzug"
                    if (xmlFileName.Value.Length >= dateFormats[0].Length)
                    {
                        // For "2015_01_01-UBSS-umzug" this takes "2015_01_01", which parses to 1
                        // January 2015; a failed parse is swallowed, and xmlDate stays null so
                        // documents fall back to DateTime.Now.
                        var dString = xmlFileName.Value.Substring(0, dateFormats[0].Length);
                        try
                        {
                            xmlDate = DateTime.ParseExact(dString, dateFormats, 
                                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                        }
                        catch { }
                    }

                    //decode Base64 zip content
                    using (var zipMem = new MemoryStream(Convert.FromBase64String(xmlFile.Value)))
                    using (var zipfile = Ionic.Zip.ZipFile.Read(zipMem))
                    {
                        EDocument doc = null;
                        Attachment att = null; 

                        foreach (var entry in zipfile.Entries)
                        {
                            // Every entry in ZIP is a PDF/Attachment
                            doc = new EDocument
                            {
                                Subject = Path.GetFileNameWithoutExtension(entry.FileName),
                                Type = EDocumentTypes.Other,
                                DownloadDateAndTime = DateTime.Now,
                                CreationDate = (xmlDate.HasValue) ? xmlDate.Value : DateTime.Now
                            };

                            //update document information from filename "2015_01_01-UBSS-umzug" 
                            // date, ?, subject (=filename without extension)
                            var overFlow = doc.Subject.Split('-');
                            // Only names with exactly three dash-separated parts are split:
                            // "2015_01_01-UBSS-umzug" gives the subject "umzug" and tries
                            // "2015.01.01" with the current culture, replacing the FILENAME date
                            // when that parse succeeds.
                            if (overFlow.Length == 3)
                            {
                                DateTime dummyTime;
                                if (DateTime.TryParse(overFlow[0].Replace('_', '.'), out dummyTime))
                                {
                                    doc.CreationDate = dummyTime;
                                }
                                int dummyInt;
                                int.TryParse(overFlow[1], out dummyInt);
                                doc.Subject = overFlow[2];
                            }

                            //create attachment
                            att = new Attachment
                            {
                                Filename = entry.FileName
                            };

                            using (var attachmentMem = new MemoryStream())
                            {
                                entry.Extract(attachmentMem);
                                att.Content = attachmentMem.ToArray();

                                // Each entry is opened as a PDF; an entry that fails to open
                                // throws into the outer catch, which reports E9999 and stops the
                                // loop, while documents already sent for earlier entries stay
                                // delivered.
                                using (var attReader = new PdfReader(att.Content))
                                {
                                    // Only page 1 is searched. The IBAN step runs before the
                                    // metadata calls because GetMetadata reads the clearing number
                                    // it sets.
                                    PdfHelper.GetIbanInformation(PdfTextExtractor.GetTextFromPage(attReader, 1), doc, ibanPattern: IbanPattern);
                                    PdfHelper.GetMetadata(attReader.Info, doc, PdfHelper.FinancialInstitution.Unknown);
                                    if (attReader.Metadata != null)
                                    {
                                        PdfHelper.GetMetadataPdfA(attReader.Metadata, doc, PdfHelper.FinancialInstitution.Unknown);
                                    }
                                    
                                }
                            }

                            //Send data to callbacks - Document + Attachment
                            try
                            {
                                // For every entry the Document is sent before its Attachment;
                                // wrapping callback exceptions lets the outer handler tell them
                                // apart from reading failures.
                                callbacks.Document(doc);
                                callbacks.Attachment(att);
                            }
                            catch (Exception e)
                            {
                                throw new CallbackException(e);
                            }
                        }


                    }
                }
            }
            catch (CallbackException ex)
            {
                // A failing callback is not reported through EndOfFile; the flag suppresses
                // EndOfFile(null), and the inner exception is rethrown to the caller.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception e)
            {
                try
                {
                    // Reading failures such as bad XML, invalid Base64 or a corrupt zip are
                    // reported as E9999 through EndOfFile and are not rethrown.
                    EarlyExit(new Error("E9999", e.ToText(null, true, true)));
                }
                catch (CallbackException ex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ex.Inner);
                }
            }
            finally
            {
                if (!earlyExit)
                {
                    callbacks.EndOfFile(null);
                }

                // Rewinds the original input, not the possibly unzipped stream read above, so the
                // input must be seekable.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        #endregion Public Methods
        #region Private Methods

        /// <summary>
        /// This is a helper method to print Error text to Callback interface EndOfFile() method
        /// (and also sets the flag that everything from here is ok for the Callback Handler)
        /// </summary>
        /// <param name="err">Error object containing error code and error text properties</param>
        private void EarlyExit(Error err)
        {
            // The flag is set before calling EndOfFile, so even if that callback throws, the
            // finally block does not call EndOfFile a second time.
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

        #endregion Private Methods
    }
}
