/*
 * Turns an XML response holding one or more HVDResponseOrderData blocks into OrderState objects
 * and hands them one by one to an ISignatureFileCallbacks sink. Each OrderState carries a data
 * digest, a display file, availability flags, a size and an optional signer list. ReadStream loads
 * the whole document, strips namespaces and checks each block in order, stopping at the first
 * failure. Blocks already delivered stay delivered when a later block fails. The earlyExit flag,
 * set by EarlyExit and the catch blocks, decides whether finally still sends EndOfFile(null), so a
 * read ends with at most one EndOfFile call. Sink failures are rethrown, and other exceptions are
 * reported as E9999.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Ebics;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Ebics
{
    /// <summary>
    /// HVDResponseData File Reader.
    /// </summary>
    internal class HVDResponseReader : IReader
    {
        public HVDResponseReader(ISignatureFileCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }
        
        /// <summary>
        /// Reads the stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="rewind">if set to <c>true</c> [rewind].</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="defaultClearingNumber">
        /// Leave means take it from the file.
        /// </param>
        public void ReadStream(
            Stream input,
            bool rewind,
            string fileName = null,
            string culture = null,
            string defaultClearingNumber = null)
        {
            try
            {
                // XmlReader.Create throws on a null stream; that exception, malformed XML and any
                // other non-sink exception end in the generic catch as E9999.
                using (XmlReader xmlReader = XmlReader.Create(input))
                {
                    // strTemp holds each field's text and is then reused as the error message of
                    // whichever check fails.
                    string strTemp = string.Empty;

                    // Required, multipartial
                    foreach (
                        XElement orderData in
                        XmlTextHelper.RemoveNamespace(XDocument.Load(xmlReader)).Descendants("HVDResponseOrderData").ToList())
                    {
                        // One OrderState is built per HVDResponseOrderData block, found at any
                        // depth; a document with no such block produces no OrderState call, only
                        // EndOfFile(null).
                        OrderState orderState = new OrderState();

                        // Required, multipartial
                        XElement item = XmlTextHelper.GetXElement(orderData, "DataDigest");
                        // DataDigest and DisplayFile both use error code E1602 and differ only in
                        // the message; a missing element and a self-closing one both fail.
                        if (item == null || item.IsEmpty)
                        {
                            strTemp = "Invalid Format. Field 'DataDigest' cannot be empty!";

                            this.EarlyExit(
                                new Error(
                                    "E1602",
                                    strTemp));

                            return;
                        }

                        // The digest text is Base64-decoded into bytes; invalid Base64 throws
                        // FormatException, which ends the read as E9999 instead of a
                        // field-specific code.
                        orderState.DataDigest = new DataDigestType
                        {
                            Hash = Convert.FromBase64String(item.Value)
                        };

                        // SignatureVersion is optional and left unset when absent.
                        if (item.HasAttributes && item.Attribute("SignatureVersion") != null)
                        {
                            orderState.DataDigest.SignatureVersion = item.Attribute("SignatureVersion").Value;
                        }

                        // Required, multipartial
                        item = XmlTextHelper.GetXElement(orderData, "DisplayFile");
                        if (item == null || item.IsEmpty)
                        {
                            strTemp = "Invalid Format. Field 'DisplayFile' cannot be empty!";

                            this.EarlyExit(
                                new Error(
                                    "E1602",
                                    strTemp));

                            return;
                        }

                        // Same Base64 decoding as the digest, with the same E9999 outcome for text
                        // that is not valid Base64.
                        orderState.DisplayFile = Convert.FromBase64String(item.Value);

                        // Required, multipartial
                        strTemp = XmlTextHelper.GetXmlValue(orderData, "OrderDataAvailable", string.Empty, string.Empty);
                        // An element that is present but holds only whitespace fails here with
                        // E1603, before any token parsing.
                        if (strTemp.IsNullOrWhiteSpace())
                        {
                            strTemp = "Invalid Format. Field 'OrderDataAvailable' cannot be empty!";

                            this.EarlyExit(
                                new Error(
                                    "E1603",
                                    strTemp));

                            return;
                        }

                        // Text that BoolTokenR cannot read as a boolean ends the read with the
                        // error it returns.
                        BoolResult bResult = FlatTextParser.BoolTokenR("OrderDataAvailable", strTemp);
                        if (bResult.HasError)
                        {
                            this.EarlyExit(bResult.Error);
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        orderState.OrderDataAvailable = bResult.Value;

                        // Required, multipartial
                        strTemp = XmlTextHelper.GetXmlValue(orderData, "OrderDataSize", string.Empty, string.Empty);
                        if (strTemp.IsNullOrWhiteSpace())
                        {
                            strTemp = "Invalid Format. Field 'OrderDataSize' cannot be empty!";

                            this.EarlyExit(
                                new Error(
                                    "E1604",
                                    strTemp));

                            return;
                        }

                        // Int32TokenR converts the size; text it cannot parse ends the read with
                        // the error it returns.
                        Sellaza.Welletro.DocumentHandler.Helper.IntResult intResult = FlatTextParser.Int32TokenR("OrderDataSize", strTemp);
                        if (intResult.HasError)
                        {
                            this.EarlyExit(intResult.Error);
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        orderState.OrderDataSize = intResult.Value;

                        // Required, multipartial
                        strTemp = XmlTextHelper.GetXmlValue(orderData, "OrderDetailsAvailable", string.Empty, string.Empty);
                        if (strTemp.IsNullOrWhiteSpace())
                        {
                            strTemp = "Invalid Format. Field 'OrderDetailsAvailable' cannot be empty!";

                            this.EarlyExit(
                                new Error(
                                    "E1605",
                                    strTemp));

                            return;
                        }

                        bResult = FlatTextParser.BoolTokenR("OrderDetailsAvailable", strTemp);
                        if (bResult.HasError)
                        {
                            this.EarlyExit(bResult.Error);
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        orderState.OrderDetailsAvailable = bResult.Value;

                        // optional but if it is data so many elements a required
                        System.Collections.Generic.List<XElement> info = orderData.Descendants("SignerInfo")
                                .ToList();
                        // SignerInfo is optional: elements at any depth below the block are read,
                        // and without any, SignerInfo stays unset rather than empty. Once a
                        // SignerInfo exists, PartnerID, UserID, Timestamp and a Permission with
                        // AuthorisationLevel are required in it, but Name is not.
                        if (info != null && info.Any())
                        {
                            orderState.SignerInfo =
                                new System.Collections.Generic.List<SignerInfoType>();

                            foreach (XElement temp in info)
                            {
                                SignerInfoType signerInfo = new SignerInfoType();

                                // Required, multipartial
                                strTemp = XmlTextHelper.GetXmlValue(temp, "PartnerID", string.Empty, string.Empty);
                                if (strTemp.IsNullOrWhiteSpace())
                                {
                                    strTemp = "Invalid Format. Note 'SignerInfo' field 'PartnerID' cannot be empty!";

                                    this.EarlyExit(
                                        new Error(
                                            "E1610",
                                            strTemp));

                                    return;
                                }

                                signerInfo.PartnerID = strTemp;

                                // Required, multipartial
                                strTemp = XmlTextHelper.GetXmlValue(temp, "UserID", string.Empty, string.Empty);
                                if (strTemp.IsNullOrWhiteSpace())
                                {
                                    strTemp = "Invalid Format. Note 'SignerInfo' field 'UserID' cannot be empty!";

                                    this.EarlyExit(
                                        new Error(
                                            "E1611",
                                            strTemp));

                                    return;
                                }

                                signerInfo.UserID = strTemp;

                                signerInfo.Name = XmlTextHelper.GetXmlValue(temp, "Name", string.Empty, string.Empty);

                                // Required, multipartial
                                strTemp = XmlTextHelper.GetXmlValue(temp, "Timestamp", string.Empty, string.Empty);
                                if (strTemp.IsNullOrWhiteSpace())
                                {
                                    strTemp = "Invalid Format. Note 'SignerInfo' field 'Timestamp' cannot be empty!";

                                    this.EarlyExit(
                                        new Error(
                                            "E1612",
                                            strTemp));

                                    return;
                                }

                                // DateTimeTokenR decides which timestamp texts are accepted; a
                                // failure ends the read with its error.
                                DateTimeResult DateTimeResult = FlatTextParser.DateTimeTokenR("Timestamp", strTemp);
                                if (DateTimeResult.HasError)
                                {
                                    this.EarlyExit(DateTimeResult.Error);
                                }

                                if (this.earlyExit)
                                {
                                    return;
                                }

                                signerInfo.Timestamp = DateTimeResult.Value;

                                // Required, multipartial
                                item = XmlTextHelper.GetXElement(temp, "Permission");
                                // Permission must exist and carry an AuthorisationLevel attribute;
                                // an element without that attribute fails with E1613 just like a
                                // missing one.
                                if (item == null || !item.HasAttributes || item.Attribute("AuthorisationLevel") == null)
                                {
                                    strTemp = "Invalid Format. Note 'SignerInfo' field 'Permission' cannot be empty!";

                                    this.EarlyExit(
                                        new Error(
                                            "E1613",
                                            strTemp));

                                    return;
                                }

                                signerInfo.PermissionAuthorisationLevel = item.Attribute("AuthorisationLevel").Value;

                                orderState.SignerInfo.Add(signerInfo);
                            }
                        }

                        // OrderData read -> call back
                        try
                        {
                            // Each block is delivered as soon as it is complete, before later
                            // blocks are checked; sink exceptions are wrapped so the outer catch
                            // rethrows them.
                            this.callbacks.OrderState(orderState);
                        }
                        catch (Exception cbEx)
                        {
                            throw new CallbackException(cbEx);
                        }
                    }
                }
            }
            catch (CallbackException cbEx)
            {
                // Setting the flag stops the finally block from sending EndOfFile(null) after a
                // sink failure; the caller receives a plain Exception with the sink's exception as
                // inner.
                this.earlyExit = true;

                throw new Exception("Error processing data", cbEx.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Non-sink failures are sent to EndOfFile as E9999 and swallowed; only a
                    // failure of that EndOfFile call escapes, through the catch below.
                    this.EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException cbEx)
                {
                    this.earlyExit = true;

                    throw new Exception("Error processing data", cbEx.Inner);
                }

                return;
            }
            finally
            {
                // Runs on every exit, including the early returns, which have already sent their
                // error.
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }

                if (rewind)
                {
                    // Rewinds the input whatever the outcome, after EndOfFile.
                    input.Seek(0, System.IO.SeekOrigin.Begin);
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Earlies the exit.
        /// </summary>
        /// <param name="err">The err.</param>
        private void EarlyExit(Error err)
        {
            // Set before calling the sink so that, even if EndOfFile throws, the finally block
            // does not call it again.
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new System.Collections.Generic.List<Error>
                {
                    err
                });
            }
            catch (Exception callEx)
            {
                // Wrapped so ReadStream rethrows it rather than reporting it through the same
                // failing sink.
                throw new CallbackException(callEx);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Necessary actions.
        /// </summary>
        private readonly ISignatureFileCallbacks callbacks;

        /// <summary>
        /// Stop reading from the input.
        /// </summary>
        private bool earlyExit;

        #endregion
    }
}
