using System;
using System.Collections.Generic;
using System.IO;

using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.EDocuments;

using Sellaza.Welletro.DotNetExtensions.Exceptions;

using Ionic.Zip;

using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

using Sellaza.Welletro.Portable.FormatHandler;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    /// <summary>
    /// Fallback reader for e-documents no other reader interprets: each zip entry or the whole
    /// stream becomes one document and one attachment.
    /// </summary>
    internal class DefaultReader : IReader
    {

        #region Private Fields

        /// <summary>
        /// The official pattern expects the grouped print form, e.g. "CH93 0076 2011 6238 5295 7":
        /// two letters, two check digits, four groups of four, then one digit.
        /// </summary>
        private const string IbanPattern = @"[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{1}";
        /// <summary>
        /// Fallback for an unspaced Swiss IBAN, "CH" followed by exactly 19 digits, tried only when
        /// the spaced pattern yields no account number.
        /// </summary>
        private const string IbanAlternativPattern = @"CH[0-9]{19}";

        /// <summary>
        /// Set once EndOfFile has been reached or must not be reached; the finally block checks it
        /// so EndOfFile is called exactly once per ReadStream.
        /// </summary>
        private bool earlyExit;
        private readonly IEDocumentCallbacks callbacks;

        #endregion Private Fields

        #region Constructors

        public DefaultReader(IEDocumentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// This function sends Statements and Attachments to Callback Handler. 
        /// On any error it will notify Callback Handler receiving this error by using EOF function. 
        /// Clearing number is not used in this implemenation.
        /// In case of an edocument which cannot be interpreted we use this reader (Default).
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // In the zip branch each entry gets its own document object, so values from an
                // earlier entry do not carry over to a later one.
                var doc = new EDocument
                {
                    Subject = "E-Document (not interpreted)",
                    Type = EDocumentTypes.Other,
                    CreationDate = DateTime.Now,
                    DownloadDateAndTime = DateTime.Now
                };

                // A zip is expanded entry by entry; anything else is passed on as a single
                // attachment.
                if (GlobalFunctions.IsStreamZipped(input))
                {
                    using (var zipfile = ZipFile.Read(input))
                    {
                        foreach (var entry in zipfile.Entries)
                        {
                            var att = new Attachment { Filename = entry.FileName };

                            using (var attMem = new MemoryStream())
                            {
                                // Each entry is extracted into memory so the bytes can be read as
                                // a PDF and also handed to the callback.
                                entry.Extract(attMem);
                                att.Content = attMem.ToArray();
                            }

                            // update document information from attachment
                            doc = new EDocument
                            {
                                Type = EDocumentTypes.Other,
                                CreationDate = DateTime.Now,
                                DownloadDateAndTime = DateTime.Now
                            };
                            doc.Subject = Path.GetFileNameWithoutExtension(entry.FileName);
                            // Parse failures are swallowed inside, so non-PDF entries still reach
                            // the callbacks with only their file name as subject.
                            TryToGetInformationFromPDF(att.Content, doc);

                            // Send data to callbacks - Document + Attachment
                            try
                            {
                                callbacks.Document(doc);
                                callbacks.Attachment(att);
                            }
                            catch (Exception e)
                            {
                                // Wrapping marks errors raised by the callback handler so the
                                // outer catch rethrows them rather than reporting them back to
                                // that same handler.
                                throw new CallbackException(e);
                            }
                        }
                    }
                }
                else
                {
                    // Without a usable file name the attachment falls back to "UnknownFile.txt"
                    // and the subject stays at its default.
                    var att = new Attachment
                    {
                        Filename = (fileName.IsNullOrWhiteSpace()) ? "UnknownFile.txt" : fileName,
                        Content = input.ToArray()
                    };

                    // update document information from attachment
                    doc.Subject = (fileName.IsNullOrWhiteSpace()) ? "E-Document (not interpreted)" : Path.GetFileNameWithoutExtension(fileName);
                    TryToGetInformationFromPDF(att.Content, doc);

                    // Send data to callbacks - Document + Attachment
                    try
                    {
                        callbacks.Document(doc);
                        callbacks.Attachment(att);
                    }
                    catch (Exception e)
                    {
                        throw new CallbackException(e);
                    }
                }
            }
            catch (CallbackException ex)
            {
                // The handler itself failed, so EndOfFile is suppressed in finally and the inner
                // exception goes to the caller.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception e)
            {
                try
                {
                    // Reading errors are reported as E9999 through EndOfFile instead of being
                    // thrown; EarlyExit sets the flag first, so finally does not call EndOfFile
                    // again.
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

                // Rewinding occurs even after a failure so the caller can pass the same stream on;
                // it requires a seekable input.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Best effort: any failure to read the content as a PDF leaves the document unchanged.
        /// </summary>
        private void TryToGetInformationFromPDF(byte[] content, EDocument doc)
        {
            try
            {
                using (var pdfReader = new PdfReader(content))
                {
                    // Only the first page is searched for the account number.
                    var PageText = PdfTextExtractor.GetTextFromPage(pdfReader, 1);
                    PdfHelper.GetIbanInformation(PageText, doc, ibanPattern: IbanPattern);
                    if (doc.AccountNumber.IsNullOrWhiteSpace())
                    {
                        // (within PostFinance / Switzerland) we found a different pattern for the IBAN than the official one (above)
                        PdfHelper.GetIbanInformation(PageText, doc, ibanPattern: IbanAlternativPattern);
                    }
                    // Runs after the IBAN search so a clearing number found there can steer
                    // keyword parsing.
                    PdfHelper.GetMetadata(pdfReader.Info, doc);
                    if (pdfReader.Metadata != null)
                    {
                        PdfHelper.GetMetadataPdfA(pdfReader.Metadata, doc);
                    }
                }
            }
            catch
            { 
                // ignore exception
            }
        }

        /// <summary>
        /// This is a helper method to print Error text to Callback interface EndOfFile() method
        /// (and also sets the flag that everything from here is ok for the Callback Handler)
        /// </summary>
        /// <param name="err">Error object containing error code and error text properties</param>
        private void EarlyExit(Error err)
        {
            // Set before the callback so finally skips its own EndOfFile even if this call throws.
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
