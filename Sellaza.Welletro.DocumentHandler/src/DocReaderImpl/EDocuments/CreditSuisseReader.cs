/*
 * Unpacks a zip archive that holds an XML metadata file and the files it lists, and reports them
 * through IEDocumentCallbacks. ReadStream parses the first XML entry and builds one EDocument per
 * 'document' element from its metadata properties. It sends each EDocument through Document, then
 * sends its main file and any enclosure files through Attachment. Validation runs per document
 * inside the loop, so documents already sent stay sent when a later one fails. A validation
 * failure or unexpected exception ends the run through EarlyExit, which passes one error to
 * EndOfFile; otherwise the finally block calls EndOfFile with null, and the earlyExit flag keeps
 * both from happening.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    class CreditSuisseReader : IReader
    {

        #region private fields

        /// <summary>
        /// Property names matched in 'metadata' elements: FileNameSubTag is looked up in
        /// enclosures, and the other four in the document's own metadata.
        /// </summary>
        private const string FileNameTag = "XC101_DOC_FILENAME";
        private const string FileNameSubTag = "XC109_SUP_FILENAME";
        private const string SubDocumentTag = "XC101_HAS_DOC_SUP";
        private const string CreationDateTime = "XC101_TS_INREP";
        /// <summary>
        /// Fixed clearing number given to every document this reader produces.
        /// </summary>
        private const string BcNoCreditSuisse = "4835";
        private const string Iban = "XC101_IBAN";
        /// <summary>
        /// ParseExact accepts either pattern, so timestamps with six or seven fractional-second
        /// digits both parse; anything else falls back to the current time.
        /// </summary>
        private readonly string[] dateFormats = {"yyyy-MM-dd-HH.mm.ss.ffffff", "yyyy-MM-dd-HH.mm.ss.fffffff"};

        /// <summary>
        /// Set once EndOfFile has been sent or a callback has failed, so the finally block in
        /// ReadStream does not call EndOfFile again. Only the constructor clears it, so it stays
        /// set for later calls on the same instance.
        /// </summary>
        private bool earlyExit;
        private readonly IEDocumentCallbacks callbacks;

        #endregion

        #region ctor

        public CreditSuisseReader(IEDocumentCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Marks the run as ended before calling EndOfFile with the single error, so the finally
        /// block skips its own EndOfFile even if that callback throws. Wrapping in
        /// CallbackException makes ReadStream rethrow the failure instead of reporting it as E9999.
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
                // Reads the archive from the start whatever the caller's position, which needs a
                // stream whose Position can be set.
                input.Position = 0;
                using (ZipFile archive = ZipFile.Read(input))
                {

                    // Uppercasing before the extension check lets '.xml' match in any case; when
                    // several XML entries exist, the first in archive order is taken, even from a
                    // subfolder.
                    var metadataXml = archive.Entries.Where(x => (Path.GetExtension(x.FileName.ToUpper()) == ".XML")).FirstOrDefault();

                    if (metadataXml == null)
                    {
                        EarlyExit(new Error("E1900", "Xml file with metadata in zip archive is missing!"));
                        return;
                    }

                    XDocument xmlContent;
                    using (var memoryStream = new MemoryStream())
                    {
                        metadataXml.Extract(memoryStream);
                        memoryStream.Position = 0;
                        using (TextReader reader = new NoCloseStreamReader(memoryStream))
                        {
                            // Malformed XML throws here and ends in the general catch, which
                            // reports E9999.
                            xmlContent = XDocument.Parse(reader.ReadToEnd());
                        }
                    }

                    string contractId = string.Empty;
                    var xContract = xmlContent.Descendants("contract").FirstOrDefault();
                    if (xContract != null)
                    {
                        // The explicit string cast yields null for a missing attribute, so
                        // contractId stays empty when the 'contract' element or its 'id' is
                        // absent; this one value is shared by every document.
                        contractId = (string)xContract.Attribute("id") ?? string.Empty;
                    }


                    // Descendants finds 'document' elements at any depth under the root.
                    var xDocuments = xmlContent.Descendants("document").ToList();

                    if (xDocuments.Count == 0)
                    {
                        EarlyExit(new Error("E1901", "Xml file is invalid. Xml file contains no documents!"));
                        return;
                    }

                    foreach (var xDocument in xDocuments)
                    {
                        // Defaults that the metadata below may override: Subject through the file
                        // name property, CreationDate through a parsable timestamp.
                        var doc = new EDocument
                        {
                            Subject = "CreditSuisse - EDocument",
                            Type = EDocumentTypes.Other,
                            ContractId = contractId,
                            ClearingNumber = BcNoCreditSuisse,
                            CreationDate = DateTime.Now,
                            DownloadDateAndTime = DateTime.Now
                        };

                        string attachementName = string.Empty;
                        bool hasSubDocuments = false;
                        // These checks run before the Document callback, so a failing document is
                        // never sent, though earlier ones already were.
                        if (xDocument.Element("metadata") == null)
                        {
                            this.EarlyExit(new Error("E1904", "Xml file is invalid. Element 'metadata' is missing!"));
                            return;
                        }

                        if (xDocument.Element("metadata").Descendants("property").Count() == 0)
                        {
                            this.EarlyExit(new Error("E1905", "Xml file is invalid. Element 'metadata' has no properties!"));
                            return;
                        }

                        foreach (var xProperty in xDocument.Element("metadata").Descendants("property"))
                        {
                            if (xProperty.Attribute("name") == null || xProperty.Attribute("value") == null)
                            {
                                this.EarlyExit(new Error("E1906", "Xml file is invalid. Attribute 'name' or 'value' is missing in the property!"));
                                return;
                            }
                            // Every property, recognised or not, is copied into MetaData as a
                            // string; if a recognised name repeats, the switch below keeps its
                            // last value.
                            doc.MetaData.Add(xProperty.Attribute("name").Value, xProperty.Attribute("value").Value, MetaDataList.DataTypes.StringType);

                            switch (xProperty.Attribute("name").Value)
                            {
                                case FileNameTag:
                                    attachementName = xProperty.Attribute("value").Value;
                                    doc.Subject = attachementName;
                                    break;
                                case SubDocumentTag:
                                    // Only the exact value 'Y' turns enclosure handling on; 'y' or
                                    // 'Yes' leave it off.
                                    hasSubDocuments = xProperty.Attribute("value").Value == "Y";
                                    break;
                                case CreationDateTime:
                                    try
                                    {
                                        // A value matching neither format throws, and the catch
                                        // keeps the current time instead of failing the document.
                                        doc.CreationDate = DateTime.ParseExact(xProperty.Attribute("value").Value, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch (Exception)
                                    {
                                        doc.CreationDate = DateTime.Now;
                                    }
                                    break;
                                case Iban:
                                    doc.AccountNumber = xProperty.Attribute("value").Value.RemoveSpaces();
                                    break;
                            }
                        }
                        try
                        {
                            // The document is sent before any of its files, so receivers see
                            // Document first and then its Attachment calls; a file found missing
                            // later ends the run after the document was already sent.
                            callbacks.Document(doc);
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }

                        // Without a non-blank file name property the document is sent with no main
                        // attachment.
                        if (!attachementName.IsNullOrWhiteSpace())
                        {
                            var attachement = new Attachment { Filename = attachementName };

                            // The main file is matched by its whole name at the end of the entry
                            // path and case-insensitively, so it may sit in a subfolder.
                            // Enclosures below are matched by exact, case-sensitive full path.
                            var attachmentFile = archive.Entries.Where(x => x.FileName.Equals(attachement.Filename, StringComparison.OrdinalIgnoreCase) || x.FileName.EndsWith("/" + attachement.Filename, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                            // Example: the name 'a.pdf' finds an entry 'a.pdf' or 'docs/A.PDF' but
                            // not 'xa.pdf', because a slash must come right before the name.
                            if (attachmentFile == null)
                            {
                                EarlyExit(new Error("E1907", string.Format("Attachement '{0}' is missing in zip archive!", attachement.Filename), null, attachement.Filename));
                                return;
                            }

                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                attachmentFile.Extract(memoryStream);
                                attachement.Content = memoryStream.ToArray();
                            }

                            try
                            {
                                callbacks.Attachment(attachement);
                            }
                            catch (Exception ex)
                            {
                                throw new CallbackException(ex);
                            }
                        }

                        if (hasSubDocuments)
                        {
                            // Reached only after the document and its main file were sent, so a
                            // missing enclosure still leaves those delivered.
                            if (xDocument.Descendants("enclosure").Count() == 0)
                            {
                                this.EarlyExit(new Error("E1908", "Xml file is invalid. Element(s) 'enclosure' is missing!"));
                                return;
                            }

                            // Descendants picks up enclosures nested at any depth under the
                            // document; only their file name property is used, and the rest of
                            // their metadata is not copied.
                            foreach (var xEnclosure in xDocument.Descendants("enclosure"))
                            {
                                if (xEnclosure.Element("metadata") == null)
                                {
                                    this.EarlyExit(new Error("E1904", "Xml file is invalid. Element 'metadata' is missing!"));
                                    return;
                                }

                                if (xEnclosure.Element("metadata").Descendants("property").Count() == 0)
                                {
                                    this.EarlyExit(new Error("E1905", "Xml file is invalid. Element 'metadata' has no properties!"));
                                    return;
                                }

                                // The string cast makes a property without a 'name' attribute
                                // compare as null and be skipped, while the main loop rejects such
                                // a property with E1906; the first matching property wins.
                                var xEnclosureProperty = xEnclosure.Element("metadata").Descendants("property").Where(x => (string)x.Attribute("name") == FileNameSubTag).FirstOrDefault();


                                if (xEnclosureProperty == null)
                                {
                                    this.EarlyExit(new Error("E1909", string.Format("Xml file is invalid. Property '{0}' in element 'enclosure' is missing!", FileNameSubTag), null, FileNameSubTag));
                                    return;
                                }

                                if (xEnclosureProperty.Attribute("value") == null)
                                {
                                    this.EarlyExit(new Error("E1910", string.Format("Xml file is invalid. Attribute 'value' in property '{0}' is missing!", FileNameSubTag), null, FileNameSubTag));
                                    return;
                                }

                                var attachement = new Attachment { Filename = xEnclosureProperty.Attribute("value").Value };

                                var attachmentFile = archive.Entries.Where(x => x.FileName == attachement.Filename).FirstOrDefault();

                                if (attachmentFile == null)
                                {
                                    EarlyExit(new Error("E1907", string.Format("Attachement '{0}' is missing in zip archive!", attachement.Filename), null, attachement.Filename));
                                    return;
                                }

                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    attachmentFile.Extract(memoryStream);
                                    attachement.Content = memoryStream.ToArray();
                                }

                                try
                                {
                                    callbacks.Attachment(attachement);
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
            catch (CallbackException ex)
            {
                // A callback failed, so no EndOfFile goes to the failing receiver, and the
                // receiver's own exception is rethrown as the inner exception.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other failure, such as a corrupt archive or bad XML, is reported as
                    // E9999 through EndOfFile and the method then returns normally; only a failure
                    // of that report is rethrown.
                    EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException ex2)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
            }
            finally
            {
                // Runs after every early return too; the flag lets EndOfFile(null) go out only
                // when no error or callback failure was recorded.
                if (!earlyExit) { callbacks.EndOfFile(null); }
                // Rewinding happens even after errors, leaving the stream at its start for the
                // caller.
                if (rewind) { input.Seek(0, SeekOrigin.Begin); }
            }
        }

        #endregion

    }
}
