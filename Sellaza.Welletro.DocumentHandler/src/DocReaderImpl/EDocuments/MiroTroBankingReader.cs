/*
 * Reads a MiroTroBanking export and turns each record whose SHME_MESSAGE_TYPE is "B" into an
 * EDocument with its attachments. The export is either a bare XML stream or a zip archive whose
 * first .xml entry holds the metadata. ReadStream checks the ErrorCode tag first: "-1" and "5000"
 * end the read with an error, while "0" and any unlisted value go on to the records. Each document
 * goes to callbacks.Document before its attachments go to callbacks.Attachment. EarlyExit and the
 * earlyExit flag make sure EndOfFile is called at most once per read: with an error list on early
 * exit, or with no arguments from the finally block otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using Ionic.Zip;
using DataContractError = Sellaza.Welletro.DocumentHandler.DataContracts.Error;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    /// <summary>
    /// Implements IReader for MiroTroBanking. The only state it keeps across calls is earlyExit and
    /// the callbacks it was built with.
    /// </summary>
    internal class MiroTroBankingReader : IReader
    {
        /// <summary>
        /// Tags looked up anywhere in the document to decide whether the export holds data or a
        /// status error.
        /// </summary>
        private const string ErrorCode = "ErrorCode";
        private const string ErrorDesc = "ErrorDescription";

        /// <summary>
        /// Child element names inside each record. ATTACHMENT_LIST holds one element per
        /// attachment, and each of those carries CONTENT_FILENAME and base64 CONTENT_DATA.
        /// </summary>
        private const string AttachmentList = "ATTACHMENT_LIST";
        private const string CreationDateTime = "SHME_SENT_AT";
        private const string Subject = "SHME_SUBJECT";
        private const string AttFileName = "CONTENT_FILENAME";
        private const string AttContent = "CONTENT_DATA";
        private const string DocumentType = "SHME_SOURCE_TYPE";
        private const string MessageType = "SHME_MESSAGE_TYPE";
        private const string AccountNumber = "SHME_ACCOUNT_NO";
        private const string DepotNumber = "SHME_CUSTODY_ACCOUNT_NO";

        /// <summary>
        /// Becomes true once an error list has been sent through EndOfFile or a callback has
        /// failed. It stops the no-argument EndOfFile in the finally block.
        /// </summary>
        private bool earlyExit;
        private readonly IEDocumentCallbacks callbacks;
        /// <summary>
        /// The only accepted shape for SHME_SENT_AT, with three-digit milliseconds. Any other shape
        /// makes the creation date fall back to DateTime.Now.
        /// </summary>
        private readonly string[] dateFormats = { "yyyy-MM-dd HH:mm:ss.fff" };

        public MiroTroBankingReader(IEDocumentCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Reading always starts from the beginning of the stream, wherever the caller left
                // it, so the input must be seekable.
                input.Position = 0;

                XDocument xDoc;
                // The archive check looks at the file named by fileName, not at the bytes of
                // input. A zip passed with a missing or wrong file name is therefore parsed as XML
                // and fails with E9999.
                if (ZipFile.IsZipFile(fileName))
                {
                    using (var zipFile = ZipFile.Read(input))
                    {
                        // The extension is upper-cased, so ".xml" and ".XML" both match. Only the
                        // first matching entry is used, and the other entries are ignored.
                        var xml =
                            zipFile.Entries.Where(x =>
                                Path.GetExtension(x.FileName.ToUpper()) == ".XML").FirstOrDefault();

                        if (xml == null)
                        {
                            // EarlyExit sets the flag, so the finally block will not send a
                            // second, plain EndOfFile.
                            this.EarlyExit(new DataContractError("E1900", "Xml file with metadata in zip archive is missing!"));
                            return;
                        }

                        using (var ms = new MemoryStream())
                        {
                            xml.Extract(ms);
                            ms.Position = 0;

                            // The whole entry is read into a string and then parsed.
                            using (TextReader reader = new NoCloseStreamReader(ms))
                            {
                                xDoc = XDocument.Parse(reader.ReadToEnd());
                            }
                        }
                    }
                }
                else
                {
                    using (XmlReader reader = XmlReader.Create(input))
                    {
                        xDoc = XDocument.Load(reader);
                    }
                }

                // The first ErrorCode element at any depth decides the outcome. Without it the
                // file is rejected as malformed.
                var err = xDoc.Descendants(ErrorCode).FirstOrDefault();

                if (err == null)
                {
                    this.EarlyExit(new DataContractError("E1500", string.Format("Incorrect MiroTroBanking format. Tag <{0}> not found!", ErrorCode), null, ErrorCode));
                    return;
                }

                switch (err.Value)
                {
                    // For "-1", the result depends only on whether ErrorDescription exists: if it
                    // does, E1903 is sent, and if not, E1500 names the missing tag. The
                    // description text itself is not passed on.
                    case "-1":
                        {
                            err = xDoc.Descendants(ErrorDesc).FirstOrDefault();
                            if (err != null)
                            {
                                this.EarlyExit(new DataContractError("E1903", "System is currently not available or the session is invalid!"));                              
                            }
                            else
                            {
                                this.EarlyExit(new DataContractError("E1500", string.Format("Incorrect MiroTroBanking format. Tag <{0}> not found!", ErrorDesc), null, ErrorDesc));
                            }

                            return;
                        }

                    case "0":
                        break;
                    // Same pattern as "-1": if ErrorDescription is present, E1902 is sent, and if
                    // it is absent, E1500 is sent.
                    case "5000":
                        {
                            err = xDoc.Descendants(ErrorDesc).FirstOrDefault();
                            if (err == null)
                            {
                                this.EarlyExit(new DataContractError("E1500", string.Format("Incorrect MiroTroBanking format. Tag <{0}> not found!", ErrorDesc), null, ErrorDesc));
                            }
                            else
                            {
                                this.EarlyExit(new DataContractError("E1902", "No up to date data available!"));
                            }                          
                            return;
                        }                   
                }

                // Records with any other message type are skipped without notice. If none are
                // left, E1901 is reported.
                var data = xDoc.Descendants("record").Where(x => x.Element(MessageType).Value == "B").ToList();

                if (data.Count == 0)
                {
                    this.EarlyExit(new DataContractError("E1901", "Xml file is invalid. Xml file contains no documents!"));
                    return;
                }

                foreach (var element in data)
                {
                    // These defaults stay in place when a record lacks SHME_SUBJECT,
                    // SHME_SOURCE_TYPE or a parseable SHME_SENT_AT.
                    var doc = new EDocument()
                    {
                        DownloadDateAndTime = DateTime.Now,
                        Subject = "MiroTroBanking - EDocument",
                        Type = EDocumentTypes.Other,
                        CreationDate = DateTime.Now
                    };

                    // The attachment list is kept before it is removed from the record. The
                    // metadata loop below then never sees it, and its base64 content does not end
                    // up as a metadata value.
                    var att = element.Descendants(AttachmentList).FirstOrDefault();
                    element.Descendants(AttachmentList).Remove();

                    foreach (var e in element.Elements())
                    {
                        // Every remaining child is copied as string metadata under its local name,
                        // including the fields that are also mapped to properties below.
                        doc.MetaData.Add(e.Name.LocalName, e.Value, MetaDataList.DataTypes.StringType);

                        switch (e.Name.LocalName)
                        {
                            case Subject:
                                doc.Subject = e.Value;
                                break;
                            case DocumentType:
                                // Only "3" gives StatementOfAccounts. The other listed codes and
                                // any unlisted value leave the type as Other.
                                switch (e.Value)
                                {
                                    case "1":
                                        doc.Type = EDocumentTypes.Other;
                                        break;
                                    case "2":
                                        doc.Type = EDocumentTypes.Other;
                                        break;
                                    case "3":
                                        doc.Type = EDocumentTypes.StatementOfAccounts;
                                        break;
                                    case "4":
                                        doc.Type = EDocumentTypes.Other;
                                        break;
                                    case "5":
                                        doc.Type = EDocumentTypes.Other;
                                        break;
                                    case "6":
                                        doc.Type = EDocumentTypes.Other;
                                        break;
                                }

                                break;
                            case CreationDateTime:
                                try
                                {
                                    doc.CreationDate = DateTime.ParseExact(e.Value, this.dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                                }
                                catch (Exception)
                                {
                                    doc.CreationDate = DateTime.Now;
                                }

                                break;
                            case AccountNumber:
                            case DepotNumber:
                                // The first non-empty value wins, in element order. For example,
                                // an empty SHME_ACCOUNT_NO followed by SHME_CUSTODY_ACCOUNT_NO "X"
                                // gives "X".
                                if (string.IsNullOrEmpty(doc.AccountNumber) && !string.IsNullOrEmpty(e.Value))
                                {
                                    doc.AccountNumber = e.Value;
                                }
                                break;
                        }
                    }

                    // Keys are converted only after all elements have been added.
                    doc.MetaData = EDocumentHelper.MetadataKeyConverter(doc.MetaData);
                    try
                    {
                        // Callback failures are wrapped so the outer handler rethrows them instead
                        // of reporting them as E9999 through EndOfFile.
                        this.callbacks.Document(doc);
                    }
                    catch (Exception e)
                    {
                        throw new CallbackException(e);
                    }

                    if (att != null)
                    {
                        foreach (var e in att.Elements())
                        {
                            var attachment = new Attachment()
                            {
                                Filename = XmlTextHelper.GetXmlValue(e, AttFileName),
                                Content = Convert.FromBase64String(XmlTextHelper.GetXmlValue(e, AttContent))
                            };

                            try
                            {
                                this.callbacks.Attachment(attachment);
                            }
                            catch (Exception exception)
                            {
                                throw new CallbackException(exception);
                            }
                        }
                    }
                }
                return;
            }
            catch (CallbackException cbEx)
            {
                // The flag stops EndOfFile in the finally block, and the caller gets the
                // callback's own exception as the inner exception.
                this.earlyExit = true;
                throw new Exception("Error processing data", cbEx.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Parse errors and any other failure are reported as one E9999 error with the
                    // exception text. If that report itself fails, it is rethrown like a callback
                    // failure.
                    this.EarlyExit(new DataContractError("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException cbEx)
                {
                    this.earlyExit = true;
                    throw new Exception("Error processing data", cbEx.Inner);
                }
            }
            finally
            {
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile();
                }

                // Rewinding happens even after an error, so the caller can reread the stream.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Sends the single error through EndOfFile and marks the read as finished. It is used for
        /// every error path except a failed callback.
        /// </summary>
        private void EarlyExit(DataContractError err)
        {
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<DataContractError> { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
    }
}
