/*
 * Reads an XML response into OrderDetail objects and passes them to an ISignatureFileCallbacks
 * sink. ReadStream loads the whole document, strips namespaces, and for each OrderDetails element
 * validates fields in a fixed order, handing every completed object to callbacks.OrderDetail
 * before parsing the next. The first missing or unparsable value goes through EarlyExit, which
 * sets the shared earlyExit flag and sends a single error to callbacks.EndOfFile. The finally
 * block calls EndOfFile(null) only while that flag is clear, so the sink gets at most one
 * end-of-file call per read. Exceptions thrown by the sink are wrapped in CallbackException so
 * they stay distinct from parsing failures.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Ebics;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Ebics
{
    internal class HVZResponseReader : IReader
    {
        /// <summary>
        /// Receives each completed OrderDetail and the closing EndOfFile call.
        /// </summary>
        ISignatureFileCallbacks callbacks;
        /// <summary>
        /// Becomes true once an error has been sent to the sink or the sink has thrown.
        /// ReadStream's finally block reads it to decide whether the normal EndOfFile(null) is
        /// still owed.
        /// </summary>
        bool earlyExit;

        public HVZResponseReader(ISignatureFileCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }

        /// <summary>
        /// When rewind is true, the finally block seeks input back to the start on success and on
        /// error paths alike, after the end-of-file callback. A stream that cannot seek would throw
        /// NotSupportedException there.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Malformed XML makes XDocument.Load throw XmlException, which the generic catch
                // below reports to the sink as E9999.
                using (XmlReader rdr = XmlReader.Create(input))
                {
                    string str = string.Empty;
                    string msg;
                    XElement xemp;

                    // The lookups below use names without a namespace, which in LINQ to XML match
                    // only elements that have none, so the namespaces are removed first.
                    // Descendants searches every depth, and ToList takes a snapshot before any
                    // callback runs.
                    XElement xel = XmlTextHelper.RemoveNamespace(XDocument.Load(rdr)).Root;
                    // Each element is delivered as soon as it passes validation. If the third
                    // OrderDetails fails, the first two have already reached callbacks.OrderDetail
                    // before EndOfFile receives the error.
                    foreach (XElement xe in xel.Descendants("OrderDetails").ToList())
                    {
                        OrderDetail orderDetail = new OrderDetail ();

                        // OrderType and OrderID are mandatory (E1600, E1601), while FileFormat
                        // between them is stored without any check.
                        orderDetail.OrderType = XmlTextHelper.GetXmlValue(xe, "OrderType", string.Empty, string.Empty);
                        if (orderDetail.OrderType.IsNullOrWhiteSpace()) 
                        { 
                            msg = "Invalid Format. Field 'OrderType' cannot be empty!";
                            // Each failed check reports its own code and returns at once. Because
                            // the return sits inside the try, the finally block still runs, sees
                            // earlyExit set and skips EndOfFile(null).
                            EarlyExit(new DataContracts.Error("E1600", msg));
                            return;
                        }

                        orderDetail.FileFormat = XmlTextHelper.GetXmlValue(xe, "FileFormat", string.Empty, string.Empty);

                        orderDetail.OrderID = XmlTextHelper.GetXmlValue(xe, "OrderID", string.Empty, string.Empty);
                        if (orderDetail.OrderID.IsNullOrWhiteSpace()) 
                        { 
                            msg = "Invalid Format. Field 'OrderID' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1601", msg));
                            return;
                        }

                        XElement xem = XmlTextHelper.GetXElement(xe, "DataDigest");
                        // XElement.IsEmpty is true only for an element with no content at all. So
                        // <DataDigest/> is rejected with E1602, while <DataDigest></DataDigest>
                        // passes and yields a zero-length hash.
                        if ((xem == null) || (xem.IsEmpty))
                        { 
                            msg = "Invalid Format. Field 'DataDigest' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1602", msg));
                            return;
                        }
                        orderDetail.DataDigest = new DataDigestType ();
                        // Text that is not valid Base64 makes Convert.FromBase64String throw
                        // FormatException, which is reported as E9999 rather than as a
                        // field-specific code.
                        orderDetail.DataDigest.Hash = Convert.FromBase64String(xem.Value);
                        // SignatureVersion is optional, and its value is copied as text.
                        if (((xem.HasAttributes) && (xem.Attribute("SignatureVersion") != null)))
                        {
                            orderDetail.DataDigest.SignatureVersion = xem.Attribute("SignatureVersion").Value;
                        }

                        str = XmlTextHelper.GetXmlValue(xe, "OrderDataAvailable", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Field 'OrderDataAvailable' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1603", msg));
                            return;
                        }
                        // The parser result carries its own Error object. EarlyExit only sets the
                        // flag and calls the sink, so the earlyExit test that follows is what
                        // actually stops processing.
                        BoolResult boolResult = FlatTextParser.BoolTokenR("OrderDataAvailable", str);
                        if (boolResult.HasError)
                        {
                            EarlyExit(boolResult.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.OrderDataAvailable = boolResult.Value;

                        str = XmlTextHelper.GetXmlValue(xe, "OrderDataSize", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Field 'OrderDataSize' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1604", msg));
                            return;
                        }
                        // OrderDataSize must be present (E1604). A value the parser rejects is
                        // reported with the Error the parser returns.
                        IntResult intResult = FlatTextParser.Int32TokenR("OrderDataSize", str);
                        if (intResult.HasError)
                        {
                            EarlyExit(intResult.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.OrderDataSize = intResult.Value;

                        str = XmlTextHelper.GetXmlValue(xe, "OrderDetailsAvailable", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Field 'OrderDetailsAvailable' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1605", msg));
                            return;
                        }
                        boolResult = FlatTextParser.BoolTokenR("OrderDetailsAvailable", str);
                        if (boolResult.HasError)
                        {
                            EarlyExit(boolResult.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.OrderDetailsAvailable = boolResult.Value;

                        // TotalOrders is optional, so a missing or blank value leaves the property
                        // untouched. A non-blank value that fails to parse still ends the read.
                        str = XmlTextHelper.GetXmlValue(xe, "TotalOrders", string.Empty, string.Empty);
                        if (!str.IsNullOrWhiteSpace()) 
                        {
                            intResult = FlatTextParser.Int32TokenR("TotalOrders", str);
                            if (intResult.HasError)
                            {
                                EarlyExit(intResult.Error);
                            }
                            if (earlyExit)
                            {
                                return;
                            }
                            orderDetail.TotalOrders = intResult.Value;
                        }

                        // TotalAmount is optional and is parsed with '.' passed as the decimal
                        // separator. The isCredit attribute is examined only inside this branch,
                        // so it is ignored when TotalAmount is missing or empty.
                        xem = XmlTextHelper.GetXElement(xe, "TotalAmount");
                        if ((xem != null) && (!xem.IsEmpty))
                        {
                            DecimalResult decimalResult = FlatTextParser.DecTokenR("TotalAmount", xem.Value, '.');
                            if (decimalResult.HasError)
                            {
                                EarlyExit(decimalResult.Error);
                            }
                            if (earlyExit)
                            {
                                return;
                            }
                            orderDetail.TotalAmount = decimalResult.Value;
                            if (((xem.HasAttributes) && (xem.Attribute("isCredit") != null)))
                            {
                                boolResult = FlatTextParser.BoolTokenR("isCredit", xem.Attribute("isCredit").Value);
                                if (boolResult.HasError)
                                {
                                    EarlyExit(boolResult.Error);
                                }
                                if (earlyExit)
                                {
                                    return;
                                }
                                orderDetail.IsCredit = boolResult.Value;
                            }
                        }

                        // Currency is optional and is stored as read, with no validation.
                        orderDetail.Currency = XmlTextHelper.GetXmlValue(xe, "Currency", string.Empty, string.Empty);

                        // FirstOrderInfo and everything under it is optional. Each sub-object is
                        // created only when its element has content, so absent parts stay unset on
                        // the OrderDetail.
                        xem = XmlTextHelper.GetXElement(xe, "FirstOrderInfo");
                        if ((xem != null) && (!xem.IsEmpty))
                        {
                            orderDetail.FirstOrderInfo = new OrderInfoType();

                            str = XmlTextHelper.GetXmlValue(xem, "OrderPartyInfo", string.Empty, string.Empty);
                            if (!str.IsNullOrWhiteSpace()) 
                            {
                                // Multi-line party text becomes one list entry per non-empty line,
                                // as split by GetListOfStrings.
                                orderDetail.FirstOrderInfo.OrderPartyInfo = GetListOfStrings(str);
                            }

                            XElement xac = XmlTextHelper.GetXElement(xem, "AccountInfo");
                            if ((xac != null) && (!xac.IsEmpty))
                            {
                                orderDetail.FirstOrderInfo.AccountInfo = new AccountInfoType();

                                XElement accNoxem = XmlTextHelper.GetXElement(xac, "AccountNumber");
                                if ((accNoxem != null) && (!accNoxem.IsEmpty))
                                {
                                    orderDetail.FirstOrderInfo.AccountInfo.AccountNumber = new AccountNumberType();
                                    orderDetail.FirstOrderInfo.AccountInfo.AccountNumber.Value = accNoxem.Value ;
                                    // The international flag is parsed only when the attribute is
                                    // present and not blank. A value the parser rejects still ends
                                    // the whole read.
                                    if ((accNoxem.HasAttributes) && (accNoxem.Attribute("international") != null))
                                    {
                                        str = accNoxem.Attribute("international").Value;
                                        if (!str.IsNullOrWhiteSpace()) 
                                        {
                                            boolResult = FlatTextParser.BoolTokenR("AccountNumber", str);
                                            if (boolResult.HasError)
                                            {
                                                EarlyExit(boolResult.Error);
                                            }
                                            if (earlyExit)
                                            {
                                                return;
                                            }
                                            orderDetail.FirstOrderInfo.AccountInfo.AccountNumber.International = boolResult.Value;
                                        }
                                    }
                                }

                                accNoxem = XmlTextHelper.GetXElement(xac, "BankCode");
                                if ((accNoxem != null) && (!accNoxem.IsEmpty))
                                {
                                    orderDetail.FirstOrderInfo.AccountInfo.BankCode = new BankCodeType();
                                    orderDetail.FirstOrderInfo.AccountInfo.BankCode.Value = accNoxem.Value;
                                    if ((accNoxem.HasAttributes) && (accNoxem.Attribute("international") != null))
                                    {
                                        str = accNoxem.Attribute("international").Value;
                                        if (!str.IsNullOrWhiteSpace())
                                        {
                                            boolResult = FlatTextParser.BoolTokenR("AccountNumber", str);
                                            if (boolResult.HasError)
                                            {
                                                EarlyExit(boolResult.Error);
                                            }
                                            if (earlyExit)
                                            {
                                                return;
                                            }
                                            orderDetail.FirstOrderInfo.AccountInfo.BankCode.International = boolResult.Value;
                                        }
                                    }
                                    // Prefix is copied as text whenever the attribute exists.
                                    if ((accNoxem.HasAttributes) && (accNoxem.Attribute("Prefix") != null))
                                    {
                                        orderDetail.FirstOrderInfo.AccountInfo.BankCode.Prefix = accNoxem.Attribute("Prefix").Value;
                                    }
                                }

                                accNoxem = XmlTextHelper.GetXElement(xac, "NationalAccountNumber");
                                if ((accNoxem != null) && (!accNoxem.IsEmpty))
                                {
                                    orderDetail.FirstOrderInfo.AccountInfo.NationalAccountNumber = new NationalAccountNumberType();
                                    orderDetail.FirstOrderInfo.AccountInfo.NationalAccountNumber.Value = accNoxem.Value;
                                    // The format attribute is optional and is copied as text.
                                    if ((accNoxem.HasAttributes) && (accNoxem.Attribute("format") != null))
                                    {
                                        orderDetail.FirstOrderInfo.AccountInfo.NationalAccountNumber.Format = accNoxem.Attribute("format").Value;
                                    }
                                }

                                accNoxem = XmlTextHelper.GetXElement(xac, "NationalBankCode");
                                if ((accNoxem != null) && (!accNoxem.IsEmpty))
                                {
                                    orderDetail.FirstOrderInfo.AccountInfo.NationalBankCode = new NationalBankCodeType();
                                    orderDetail.FirstOrderInfo.AccountInfo.NationalBankCode.Value = accNoxem.Value;
                                    if ((accNoxem.HasAttributes) && (accNoxem.Attribute("format") != null))
                                    {
                                        orderDetail.FirstOrderInfo.AccountInfo.NationalBankCode.Format = accNoxem.Attribute("format").Value;
                                    }
                                }
                            }
                        }

                        // SigningInfo is required and must carry attributes (E1606). Then
                        // readyToBeSigned, NumSigRequired and NumSigDone are each required and
                        // parsed in that order (E1607 to E1609), so the first missing one decides
                        // the reported code.
                        xem = XmlTextHelper.GetXElement(xe, "SigningInfo");
                        if ((xem == null) || (!xem.HasAttributes))
                        { 
                            msg = "Invalid Format. Field 'SigningInfo' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1606", msg));
                            return;
                        }
                        // The object is attached before its attributes are checked. On failure the
                        // OrderDetail is never passed to the sink, so the partial state goes
                        // nowhere.
                        orderDetail.SigningInfo = new SigningInfoType();
                        if (xem.Attribute("readyToBeSigned") == null)
                        {
                            msg = "Invalid Format. Field 'SigningInfo' attribute 'readyToBeSigned' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1607", msg));
                            return;
                        }
                        BoolResult boolResult1 = FlatTextParser.BoolTokenR("readyToBeSigned", xem.Attribute("readyToBeSigned").Value);
                        if (boolResult1.HasError)
                        {
                            EarlyExit(boolResult1.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.SigningInfo.ReadyToBeSigned = boolResult1.Value;

                        if (xem.Attribute("NumSigRequired") == null)
                        {
                            msg = "Invalid Format. Field 'SigningInfo' attribute 'NumSigRequired' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1608", msg));
                            return;
                        }
                        IntResult intResult1 = FlatTextParser.Int32TokenR("NumSigRequired", xem.Attribute("NumSigRequired").Value);
                        if (intResult1.HasError)
                        {
                            EarlyExit(intResult1.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.SigningInfo.NumSigRequired = intResult1.Value;

                        if (xem.Attribute("NumSigDone") == null)
                        {
                            msg = "Invalid Format. Field 'SigningInfo' attribute 'NumSigDone' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1609", msg));
                            return;
                        }
                        intResult1 = FlatTextParser.Int32TokenR("NumSigDone", xem.Attribute("NumSigDone").Value);
                        if (intResult1.HasError)
                        {
                            EarlyExit(intResult1.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.SigningInfo.NumSigDone = intResult1.Value;


                        // Descendants finds SignerInfo elements at any depth under this
                        // OrderDetails, not only direct children. When there are none, SignerInfo
                        // stays unset rather than becoming an empty list.
                        List<XElement> xSigners = xe.Descendants("SignerInfo").ToList();
                        if (xSigners != null && xSigners.Any())
                        {
                            orderDetail.SignerInfo = new List<SignerInfoType>();
                            foreach (XElement xsign in xSigners) 
                            {
                                // Each signer needs PartnerID, UserID, Timestamp and a Permission
                                // element carrying AuthorisationLevel (E1610 to E1613), while Name
                                // is optional. One bad signer stops the read, even if earlier
                                // signers were valid.
                                SignerInfoType signInfo = new SignerInfoType ();

                                str = XmlTextHelper.GetXmlValue(xsign, "PartnerID", string.Empty, string.Empty);
                                if (str.IsNullOrWhiteSpace())
                                {
                                    msg = "Invalid Format. Note 'SignerInfo' field 'PartnerID' cannot be empty!";
                                    EarlyExit(new DataContracts.Error("E1610", msg));
                                    return;
                                }
                                signInfo.PartnerID = str;

                                str = XmlTextHelper.GetXmlValue(xsign, "UserID", string.Empty, string.Empty);
                                if (str.IsNullOrWhiteSpace())
                                {
                                    msg = "Invalid Format. Note 'SignerInfo' field 'UserID' cannot be empty!";
                                    EarlyExit(new DataContracts.Error("E1611", msg));
                                    return;
                                }
                                signInfo.UserID = str;
                                signInfo.Name = XmlTextHelper.GetXmlValue(xsign, "Name", string.Empty, string.Empty);

                                str = XmlTextHelper.GetXmlValue(xsign, "Timestamp", string.Empty, string.Empty);
                                if (str.IsNullOrWhiteSpace())
                                {
                                    msg = "Invalid Format. Note 'SignerInfo' field 'Timestamp' cannot be empty!";
                                    EarlyExit(new DataContracts.Error("E1612", msg));
                                    return;
                                }
                                // The timestamp text goes to FlatTextParser with no explicit
                                // format. A value it rejects is reported through the Error it
                                // returns.
                                DateTimeResult dtResult = FlatTextParser.DateTimeTokenR("Timestamp", str);
                                if (dtResult.HasError)
                                {
                                    EarlyExit(dtResult.Error);
                                }
                                if (earlyExit)
                                {
                                    return;
                                }
                                signInfo.Timestamp = dtResult.Value;

                                xemp = XmlTextHelper.GetXElement(xsign, "Permission");
                                // E1613 is raised when Permission is missing, has no attributes or
                                // lacks AuthorisationLevel. Only that attribute's text is kept.
                                if ((xemp == null) || (!xemp.HasAttributes) || (xemp.Attribute("AuthorisationLevel") == null))
                                {
                                    msg = "Invalid Format. Note 'SignerInfo' field 'Permission' cannot be empty!";
                                    EarlyExit(new DataContracts.Error("E1613", msg));
                                    return;
                                }
                                signInfo.PermissionAuthorisationLevel = xemp.Attribute("AuthorisationLevel").Value;

                                orderDetail.SignerInfo.Add (signInfo);
                            }
                        }

                        // OriginatorInfo must exist with content (E1614). It also needs PartnerID,
                        // UserID and Timestamp (E1615 to E1617), with Name optional, mirroring the
                        // signer checks.
                        xem = XmlTextHelper.GetXElement(xe, "OriginatorInfo");
                        if ((xem == null) || (xem.IsEmpty))
                        { 
                            msg = "Invalid Format. Field 'OriginatorInfo' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1614", msg));
                            return;
                        }
                        orderDetail.OriginatorInfo = new OriginatorInfoType();

                        str = XmlTextHelper.GetXmlValue(xem, "PartnerID", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Note 'OriginatorInfo' field 'PartnerID' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1615", msg));
                            return;
                        }
                        orderDetail.OriginatorInfo.PartnerID = str;

                        str = XmlTextHelper.GetXmlValue(xem, "UserID", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Note 'OriginatorInfo' field 'UserID' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1616", msg));
                            return;
                        }
                        orderDetail.OriginatorInfo.UserID = str;
                        orderDetail.OriginatorInfo.Name = XmlTextHelper.GetXmlValue(xem, "Name", string.Empty, string.Empty);

                        str = XmlTextHelper.GetXmlValue(xem, "Timestamp", string.Empty, string.Empty);
                        if (str.IsNullOrWhiteSpace())
                        {
                            msg = "Invalid Format. Note 'OriginatorInfo' field 'Timestamp' cannot be empty!";
                            EarlyExit(new DataContracts.Error("E1617", msg));
                            return;
                        }
                        DateTimeResult dtResult1 = FlatTextParser.DateTimeTokenR("Timestamp", str);
                        if (dtResult1.HasError)
                        {
                            EarlyExit(dtResult1.Error);
                        }
                        if (earlyExit)
                        {
                            return;
                        }
                        orderDetail.OriginatorInfo.Timestamp = dtResult1.Value;

                        // The OrderDetail reaches the sink only after every check has passed. Any
                        // exception the sink throws is wrapped in CallbackException, so the outer
                        // handlers can tell a sink failure from bad input and avoid calling
                        // EndOfFile again.
                        try
                        { 
                            callbacks.OrderDetail(orderDetail);
                        }
                        catch (Exception e)
                        {
                            throw new CallbackException(e);
                        }
                    }
                }
            }
            catch (CallbackException call)
            {
                // A sink failure, whether raised by OrderDetail or from EndOfFile inside
                // EarlyExit, is rethrown as a plain Exception carrying the sink's original
                // exception. The flag is set so that finally does not call EndOfFile(null) on a
                // sink that has just failed.
                earlyExit = true;
                throw new Exception("Error processing data", call.Inner);
            }
            catch (Exception e)
            {
                // Any other failure, such as malformed XML or bad Base64, is sent to the sink as
                // E9999 with the exception's text and then swallowed, so ReadStream returns
                // normally. If EndOfFile itself throws here, the inner exception is rethrown the
                // same way as above.
                try
                { 
                    EarlyExit(new DataContracts.Error("E9999", e.ToText()));
                }
                catch (CallbackException call)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", call.Inner);
                }
            }
            finally
            {
                // This runs on every path, including the early returns. EndOfFile(null) signals a
                // clean end only when no error was reported and no callback failed, and the rewind
                // follows it.
                if (!earlyExit)
                    callbacks.EndOfFile(null);
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// The flag is set before the sink is called, so even when EndOfFile throws, ReadStream's
        /// finally does not send a second end-of-file. A throwing sink is wrapped in
        /// CallbackException, which the catches in ReadStream turn into a plain Exception.
        /// </summary>
        private void EarlyExit(DataContracts.Error err)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<DataContracts.Error> { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Splits on CRLF or LF and drops zero-length entries, so "A\r\nB\n\nC" gives A, B and C. A
        /// lone CR stays inside an entry, and a line holding only spaces is kept.
        /// </summary>
        private List<string> GetListOfStrings(string value)
        {
            return value.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

     }

}
