/*
 * Reads a zip archive whose 'Content.xml' lists PDF files, and reports each one as an EDocument
 * plus its PDF through IEDocumentCallbacks. ReadStream takes the creation date once from the XML.
 * For each 'Datei' element it finds the PDF named after the document id, fills the account number
 * and metadata from that PDF, and sends Document followed by Attachment. Errors go to EndOfFile
 * through EarlyExit, callback failures are rethrown, and the finally block sends EndOfFile(null)
 * when the earlyExit flag is still clear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using Ionic.Zip;
using iTextSharp.text.pdf;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    class ELLELIAReader : IReader
    {

        #region private fields

        private readonly IEDocumentCallbacks callbacks;
        /// <summary>
        /// Both patterns cover a 21-character IBAN, CH plus 19 digits: the first has the digits in
        /// four groups of four and a final single digit separated by spaces, the second has no
        /// spaces.
        /// </summary>
        private const string IbanPattern = "CH[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{1}";
        private const string IbanAlternativPattern = "CH[0-9]{19}";

        /// <summary>
        /// Set once EndOfFile has been sent or a callback failed, so the finally block does not
        /// send EndOfFile again; only the constructor clears it.
        /// </summary>
        private bool earlyExit;

        #endregion

        #region ctor

        public ELLELIAReader(IEDocumentCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Sets the flag before calling EndOfFile so a throwing callback cannot cause a second
        /// EndOfFile; wrapping in CallbackException makes ReadStream rethrow rather than report
        /// E9999.
        /// </summary>
        private void EarlyExit(Error err)
        {
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        #endregion

        #region public methods

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                using (ZipFile archive = ZipFile.Read(input))
                {
                    // Matches any entry whose path contains 'Content.xml' in any case, so
                    // 'sub/content.xml' or 'Content.xml.bak' qualify; the first in archive order
                    // is used.
                    var metadataXml = archive.Entries.FirstOrDefault(x => x.FileName.IndexOf(@"Content.xml", StringComparison.OrdinalIgnoreCase) != -1);

                    if (metadataXml == null)
                    {
                        EarlyExit(new Error("E1916", "Incorrect ELLELIA format. Can't find file 'content.xml'"));
                        return;
                    }

                    XDocument xmlContent;
                    using (var memoryStream = new MemoryStream())
                    {
                        metadataXml.Extract(memoryStream);
                        memoryStream.Position = 0;
                        using (TextReader reader = new NoCloseStreamReader(memoryStream))
                        {
                            xmlContent = XDocument.Parse(reader.ReadToEnd());
                        }
                    }

                    // Each "Datei" gets a fresh EDocument that takes only the type, creation date
                    // and download time from this template. If "erstelltAm" is
                    // missing, the current time is formatted and parsed back in the current
                    // culture.
                    var doc = new EDocument
                        {
                            Type = EDocumentTypes.Other,
                            CreationDate = DateTime.Parse(XmlTextHelper.GetXmlValueByDesc(xmlContent.ToString(), "erstelltAm", DateTime.Now.ToString())),
                            DownloadDateAndTime = DateTime.Now
                        };

                    // With no 'Datei' elements nothing is sent and the finally block reports a
                    // clean end of file.
                    foreach (XElement document in xmlContent.Descendants("Datei"))
                    {
                        doc = new EDocument { Type = doc.Type, CreationDate = doc.CreationDate, DownloadDateAndTime = doc.DownloadDateAndTime };
                        doc.DocumentId = XmlTextHelper.GetXmlValue(document, "dokumentId", "", "");
                        doc.Subject = XmlTextHelper.GetXmlValue(document, "betreff", "", "");

                        string fileNameInArchive = $"{doc.DocumentId}.{"pdf"}";

                        // A substring match in any case: the id '12' gives '12.pdf', which the
                        // entry 'x112.PDF' also satisfies, and an empty id gives '.pdf', which any
                        // PDF entry satisfies.
                        var attachmentFile = archive.Entries.FirstOrDefault(x => x.FileName.IndexOf(fileNameInArchive, StringComparison.OrdinalIgnoreCase) != -1);

                        if (attachmentFile == null)
                        {
                            EarlyExit(new Error("E1917", string.Format("incorrect ELLELIA format. Can't find file '{0}'", fileNameInArchive), null, fileNameInArchive));
                            return;
                        }

                        var attachment = new Attachment
                        {
                            Filename = fileNameInArchive
                        };

                        byte[] fileContent;
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            attachmentFile.Extract(memoryStream);
                            fileContent = memoryStream.ToArray();

                        }
                        attachment.Content = fileContent;

                        // A PDF that iTextSharp cannot open throws here and is reported as E9999
                        // through the general catch.
                        using (PdfReader reader = new PdfReader(attachment.Content))
                        {
                            // Only the first page is searched; iTextSharp numbers pages from 1.
                            string text = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(reader, 1);
                            PdfHelper.GetIbanInformation(text, doc, IbanPattern);

                            // The compact pattern is tried only when the spaced one left
                            // AccountNumber blank.
                            if (doc.AccountNumber.IsNullOrWhiteSpace())
                            {
                                PdfHelper.GetIbanInformation(text, doc, IbanAlternativPattern);
                            }

                            // The Info dictionary is read first, then the XMP metadata, which is
                            // null for PDFs without it.
                            PdfHelper.GetMetadata(reader.Info, doc, PdfHelper.FinancialInstitution.Unknown);

                            if (reader.Metadata != null)
                            {
                                PdfHelper.GetMetadataPdfA(reader.Metadata, doc, PdfHelper.FinancialInstitution.Unknown);
                            }
                        }

                        try
                        {
                            // Document is sent before Attachment; if it throws, the attachment is
                            // not sent and the run stops with the callback's exception rethrown.
                            this.callbacks.Document(doc);
                            this.callbacks.Attachment(attachment);
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }
                    }
                }
            }
            catch (CallbackException ex)
            {
                this.earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Other failures, such as an unparsable 'erstelltAm' date, are reported as
                    // E9999 and the method returns normally.
                    this.EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException ex2)
                {
                    this.earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
            }
            finally
            {
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }

                if (rewind)
                {
                    // Rewinds even after errors so the caller gets the stream back at its start.
                    input.Seek(0L, SeekOrigin.Begin);
                }
            }
        }

        #endregion
    }
}
