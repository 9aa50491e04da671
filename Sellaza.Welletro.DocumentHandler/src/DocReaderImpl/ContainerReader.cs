/*
 * Reads an XML container that wraps ISO 20022 pain messages and reports its contents through
 * IContainerCallbacks. ReadStream first validates the stream against the container schema, then
 * loads it into an XDocument, passes the container header to ReadDocument and each message element
 * to ReadMessage. Results go out through callbacks: Document once for the header, Message once per
 * embedded document, and EndOfFile at the end, with a list of errors or, when nothing failed, with
 * null. The earlyExit flag is the state shared by all steps: every EarlyExit call sets it, each
 * step checks it and stops, and the finally block reads it so that EndOfFile is not sent a second
 * time.
 */
namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using DataContracts;
    using Helper;
    using Sellaza.Welletro.Common.Constants;
    using Schemas;
    using DotNetExtensions.Exceptions;
    using DataContracts.Iso20022;
    using DocumentHandler.Interfaces;

    internal class ContainerReader : Iso20022Reader, IReader
    {
        #region Private fields
        /// <summary>
        /// Set by errors, and no method shown clears it, so use one instance per stream: a second
        /// ReadStream after an early exit returns right after validation without reading the
        /// document.
        /// </summary>
        private bool earlyExit;
        /// <summary>
        /// Receiver of every result and error; anything it throws is wrapped in CallbackException
        /// so that ReadStream can tell callback failures apart from parse errors.
        /// </summary>
        protected readonly IContainerCallbacks callbacks = null;
        #endregion

        #region Constructor
        public ContainerReader(IContainerCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }
        #endregion

        #region Public methods
        /// ****************************************************************************************************
        /// <summary>
        /// Reads the stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="rewind">if set to <c>true</c> [rewind].</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="defaultClearingNumber">The default clearing number.</param>
        /// <exception cref="System.Exception"></exception>
        public void ReadStream(Stream input, bool rewind, string fileName = null,
            string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // The result carries the schema errors and the namespace and version found; all
                // schema errors are reported together through the list overload of EarlyExit, and
                // the namespace and version are later used by ReadDocument to pick the schema
                // enum.
                var nsAndVer = SchemaHelper.Validate(input, FileFormat.ContainerIso, false);
                
                if (nsAndVer.HasError)
                {
                    EarlyExit(nsAndVer.ErrorList);
                }

                if (earlyExit)
                {
                    return;
                }

                using (XmlReader reader = XmlReader.Create(input))
                {
                    XDocument xDoc = XDocument.Load(reader);
                    // All fields are looked up in the root element's namespace, so the container's
                    // elements must share that namespace.
                    XNamespace ns = xDoc.Root.Name.Namespace;

                    ReadDocument(xDoc, ns, nsAndVer);

                    if (earlyExit)
                    {
                        return;
                    }

                    // Only one message kind is processed: MsgPain001 elements if any exist, else
                    // MsgPain002, else MsgPain008. Example: two MsgPain001 and one MsgPain008 give
                    // two ReadMessage calls and the MsgPain008 is not read.
                    var painMsgList = xDoc.Descendants(ns + "MsgPain001").ToList();
                    if (painMsgList.Count == 0)
                    {
                        painMsgList = xDoc.Descendants(ns + "MsgPain002").ToList();
                    }
                    if (painMsgList.Count == 0)
                    {
                        painMsgList = xDoc.Descendants(ns + "MsgPain008").ToList();
                    }

                    if (painMsgList.Count == 0)
                    {
                        EarlyExit(new Error("E2500", "Incorrect container format. Tag <MsgPain001> or <MsgPain002> or <MsgPain008> not found!"));
                    }

                    if (earlyExit)
                    {
                        return;
                    }

                    // Messages are reported in document order; an error in one stops the loop, and
                    // the messages before it have already been sent to the callback.
                    foreach (var elem in painMsgList)
                    {
                        ReadMessage(elem, xDoc, ns);

                        if (earlyExit)
                        {
                            return;
                        }
                    }
                }
            }
            catch (CallbackException ce)
            {
                // A callback threw: the flag keeps the finally block from sending EndOfFile(null),
                // and the caller gets the callback's own exception as the inner exception.
                earlyExit = true;
                throw new System.Exception("Error processing data", ce.Inner);
            }
            catch (System.Exception exc)
            {
                // Any other failure, such as malformed XML in XDocument.Load, becomes error E9999
                // reported through EndOfFile instead of being thrown; only a failure of that
                // callback itself escapes.
                try { EarlyExit(new Error("E9999", exc.ToText())); }
                catch (CallbackException ce)
                {
                    earlyExit = true;
                    throw new System.Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                // Runs on every path, success or error, so the caller can read the stream again
                // from the start.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
                // EndOfFile(null) marks a run without errors; after any EarlyExit it has already
                // been sent with the errors. It is not wrapped, so an exception from it propagates
                // as is.
                if (!earlyExit)
                {
                    callbacks.EndOfFile(null);
                }
            }
        }

        // ****************************************************************************************************
        /// <summary>
        /// Reads the document.
        /// </summary>
        /// <param name="xDoc">The x document.</param>
        /// <param name="ns">The ns.</param>
        /// <param name="info">The information.</param>
        private void ReadDocument(XDocument xDoc, XNamespace ns, SchemaHelper.NamespaceAndVersion info)
        {
            // ContainerId is optional, but when present SenderId and IdType must be non-blank and
            // TimeStamp must parse; each check stops at its first failure.
            ContainerDocument doc = new ContainerDocument();

            var containerIdElement = xDoc.Descendants(ns + "ContainerId").FirstOrDefault();
            if (containerIdElement != null)
            {
                doc.ContainerId = new ContainerIdentification();

                // GetXmlValue returns an empty string for a missing child, so an absent SenderId
                // is reported as E2501 just like a blank one.
                var senderId = GetXmlValue(containerIdElement, "SenderId", ns);
                if (senderId.IsNullOrWhiteSpace())
                {
                    EarlyExit(new Error("E2501", "Incorrect container format. Field 'SenderId' cannot be empty!"));
                }
                else
                {
                    doc.ContainerId.SenderId = senderId;
                }

                if (earlyExit)
                {
                    return;
                }

                var idType = GetXmlValue(containerIdElement, "IdType", ns);
                if (idType.IsNullOrWhiteSpace())
                {
                    EarlyExit(new Error("E2502", "Incorrect container format. Field 'IdType' cannot be empty!"));
                }
                else
                {
                    doc.ContainerId.IdentificationType = idType;
                }

                if (earlyExit)
                {
                    return;
                }
                //--- datetime -------------------------------
                DateTimeResult dtRes = null;
                var timeStamp = GetXmlValue(containerIdElement, "TimeStamp", ns);
                // TimeStamp uses the time-only pattern HHmmssfff, nine digits such as 134502123
                // for 13:45:02.123; a failure is reported with the error the parser builds.
                dtRes = FlatTextParser.DateTimeTokenR("TimeStamp", timeStamp, "HHmmssfff");
                if (dtRes.HasError)
                {
                    EarlyExit(dtRes.Error);
                }
                else
                {
                    doc.ContainerId.TimeStamp = dtRes.Value;
                }

                if (earlyExit)
                {
                    return;
                }
            }

            // The conxml element is required whether or not ContainerId is present.
            var conxmlElement = xDoc.Descendants(ns + "conxml").FirstOrDefault();
            if (conxmlElement == null)
            {
                EarlyExit(new Error("E2503", "Incorrect container format. Tag <conxml> not found!"));
            }

            if (earlyExit)
            {
                return;
            }
            //--- datetime -------------------------------
            DateTimeResult dtRes1 = null;
            var dateTime = GetXmlValue(conxmlElement, "CreDtTm", ns);
            // Unlike TimeStamp, CreDtTm is parsed with the parser's default pattern; a missing
            // conxml has already returned above, so conxmlElement is not null here.
            dtRes1 = FlatTextParser.DateTimeTokenR("CreationDateTime", dateTime);
            if (dtRes1.HasError)
            {
                EarlyExit(dtRes1.Error);
            }
            else
            {
                doc.CreatedAt = dtRes1.Value;
            }

            if (earlyExit)
            {
                return;
            }
            // The schema enum is derived from the namespace and version found during validation.
            doc.Schema = SchemaHelper.GetContainerSchemaEnum(info);

            // Wrapping lets ReadStream rethrow callback failures instead of turning them into
            // E9999.
            try { callbacks.Document(doc, null); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }
        #endregion

        #region Private methods

        private void ReadMessage(XElement xElem, XDocument xCnt, XNamespace ns)
        {
            // Each message needs a Document child; HashValue is optional and HashAlgorithm is
            // copied as text, empty when missing.
            ContainerMessage mess = new ContainerMessage();

            var hashElement = GetXmlValue(xElem, "HashValue", ns);
            if (hashElement.IsNullOrWhiteSpace())
            {
                mess.HashValue = null;
            }
            else
            {
                ByteArrayResult ms2Res = null;
                // A present HashValue must be hex text and is stored as the decoded bytes; a blank
                // one leaves HashValue null.
                ms2Res = FlatTextParser.HexStringTokenR("HashValue", hashElement);
                if (ms2Res.HasError)
                {
                    EarlyExit(ms2Res.Error);
                }
                else
                {
                    mess.HashValue = ms2Res.Value;
                }

                if (earlyExit)
                {
                    return;
                }
            }

            mess.HashAlgorithm = GetXmlValue(xElem, "HashAlgorithm", ns);

            // Matched by local name only, so the Document element is found in any namespace,
            // unlike the fields read through GetXmlValue.
            var documentElement = GetXmlElement(xElem, "Document");
            if (documentElement == null)
            {
                EarlyExit(new Error("E2504", "Incorrect container format. Tag <Document> not found!"));
            }

            if (earlyExit)
            {
                return;
            }

            // The embedded document is rebuilt as a standalone XML text. The container's
            // declaration is prepended and its declared encoding is used for the bytes, UTF-8 when it
            // declares none, as XML does. Without a declaration the system default code page is used.
            StringBuilder strBuilder = new StringBuilder();
            System.Text.Encoding encoding = System.Text.Encoding.Default;

            if (xCnt.Declaration != null)
            {
                strBuilder.Append(xCnt.Declaration);
                encoding = string.IsNullOrEmpty(xCnt.Declaration.Encoding) ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding(xCnt.Declaration.Encoding);
            }
            // The element's text follows the declaration directly, so the bytes form a complete
            // XML file for the embedded document alone.
            strBuilder.Append(documentElement.ToString());
            var binDoc = strBuilder.ToString().ToArray(encoding);
            mess.Document = binDoc;

            try { callbacks.Message(mess, null); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }


        // ****************************************************************************************************
        private string GetXmlValue(XElement xElem, string tree, XNamespace ns)
        {
            // Never returns null: a null xElem and a missing namespaced child both give an empty
            // string, the latter because the null reference exception from Value is caught.
            if (xElem == null)
            {
                return string.Empty;
            }

            try
            {
                return xElem.Element(ns + tree).Value;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        // ****************************************************************************************************
        private XElement GetXmlElement(XElement xElem, string name)
        {
            // Returns the first direct child with that local name, or null when there is none or
            // xElem is null.
            if (xElem == null)
            {
                return null;
            }

            try
            {
                return xElem.Elements().Where(x => x.Name.LocalName == name).FirstOrDefault();
            }
            catch (System.Exception)
            {
                return null;
            }
        }


        // ****************************************************************************************************
        /// <summary>
        /// Exits early with only one Error message.
        /// </summary>
        /// <param name="err">The error.</param>
        /// <exception cref="System.Exception"></exception>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback, so even if EndOfFile throws, the finally block
            // in ReadStream does not send EndOfFile again.
            earlyExit = true;

            try { callbacks.EndOfFile(new List<Error> { err }); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }

        // ****************************************************************************************************
        /// <summary>
        /// Exits early with multiple error messages.
        /// </summary>
        /// <param name="errList">The error list.</param>
        /// <exception cref="System.Exception"></exception>
        private void EarlyExit(List<Error> errList)
        {
            earlyExit = true;

            // Sends the validator's whole error list in one EndOfFile call.
            try { callbacks.EndOfFile(errList); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }
        #endregion
    }
}
