/*
 * Reads an ISO 20022 customer payment status report used for HAC messages and passes its parts to
 * the report callbacks in order: a header document, one group, then one HacReport per original
 * payment entry. ReadStream runs ReadDocumentHeader, then ReadGroupInformation, then
 * ReadPaymentInformation for each OrgnlPmtInfAndSts, and it stops after any step that sets
 * earlyExit. Validation failures go through EarlyExit, which reports one coded error via
 * EndOfFile; a clean run ends with EndOfFile(null). The trxCount field numbers the payment entries
 * so that errors point at the failing one, and GetInitParty and GetReturnInformations come from
 * the Iso20022Reader base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Ebics;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    internal class HacReader : Iso20022Reader, IReader
    {
        private readonly IPaymentReportCallbacks callbacks;
        private bool earlyExit;
        /// <summary>
        /// One-based position of the payment entry being read. It advances only after an entry
        /// passes validation, so errors cite the entry that failed.
        /// </summary>
        private int trxCount = 1;

        public HacReader(IPaymentReportCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                using (TextReader rd = new NoCloseStreamReader(input, Encoding.UTF8))
                {
                    // Bare element names used below match only elements outside any namespace.
                    XDocument xDoc = XDocument.Load(rd).RemoveNamespace();
                    this.ReadDocumentHeader(xDoc);
                    if (earlyExit == true)
                        return;
                    this.ReadGroupInformation(xDoc);
                    if (earlyExit == true)
                        return;

                    // Entries are handled in document order; when one fails, those before it have
                    // already been delivered.
                    foreach (XElement xPmtInfoOrg in xDoc.Descendants("OrgnlPmtInfAndSts").ToList<XElement>())
                    {
                        this.ReadPaymentInformation(xPmtInfoOrg);
                        if (earlyExit == true)
                            return;
                    }
                }
            }
            catch (CallbackException cex)
            {
                // The callback's own exception is rethrown as the inner exception, and earlyExit
                // stops the finally block from sending EndOfFile.
                earlyExit = true;
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (System.Exception ex)
            {
                try
                {
                    // Unexpected failures, such as an unparseable date or Base64 value, end the
                    // read with one E9999 error built from the exception text.
                    this.EarlyExit(new DataContracts.Error("E9999", ex.ToText()));		// Generic error in reader code
                }
                catch (CallbackException cex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                // Only a read without early exit sends EndOfFile(null); an exception thrown by
                // that call here is not wrapped.
                if (earlyExit == false)
                    this.callbacks.EndOfFile(null);

                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        private void ReadDocumentHeader(XDocument xDoc)
        {
            XElement xHacDoc = xDoc.Descendants("CstmrPmtStsRpt").FirstOrDefault();
            if (xHacDoc == null)
            {
                this.EarlyExit(new DataContracts.Error("E1500", $"Incorrect HAC format. Tag <{"CstmrPmtStsRpt"}> not found!", null, "CstmrPmtStsRpt"));
                return;
            }

            XElement xGrpHdr = xDoc.Descendants("GrpHdr").FirstOrDefault();
            if (xGrpHdr == null)
            {
                this.EarlyExit(new DataContracts.Error("E1500", $"Incorrect HAC format. Tag <{"GrpHdr"}> not found!", null, "GrpHdr"));
                return;
            }
            // The identifier stored on the document is this object serialized, carrying only the
            // group header's MsgId.
            var idPaymentDocument = new IdentifierPainDocument { MsgId = xGrpHdr.GetXmlValue("MsgId") };

            var hd = new HacDocument()
            {
                Type = FileFormat.Hac.ToString(),
                Identifier = idPaymentDocument.Serialize(),
                CreatedAt = Convert.ToDateTime(xGrpHdr.GetXmlValue("CreDtTm")),
                Initiator = GetInitParty(xGrpHdr.GetXElement("InitgPty"))
            };

            // The host id is taken from the first "Other" id of the initiating party; with none,
            // HostId is not assigned here.
            if (hd?.Initiator?.Id?.Other != null && hd.Initiator.Id.Other.Any())
            {
                hd.HostId = hd.Initiator.Id.Other.First().Id;
            }

            // A HostID for which IsInvisible is true aborts with E1801 before any callback runs.
            if (hd.HostId.IsInvisible())
            {
                this.EarlyExit(new DataContracts.Error("E1801", $"Incorrect HAC format. HostID cannot be empty"));
                return;
            }

            // Copies the Document element so the status sections can be stripped without changing
            // xDoc, which the group and payment steps still read. A file without a Document
            // element makes this constructor throw, which ends the read as E9999.
            XElement xReport = new XElement(xDoc.Descendants("Document").FirstOrDefault());
            // The header bytes exclude the group and payment sections, which reach the callbacks
            // separately through Group and Payment.
            xReport.Descendants("OrgnlGrpInfAndSts").Remove();
            xReport.Descendants("OrgnlPmtInfAndSts").Remove();

            try
            {
                this.callbacks.Document(hd, Encoding.Default.GetBytes(xReport.ToString()));
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void ReadGroupInformation(XDocument xDoc)
        {
            XElement xOrgnlGrpInfAndSts = xDoc.Descendants("OrgnlGrpInfAndSts").FirstOrDefault();
            if (xOrgnlGrpInfAndSts == null)
            {
                this.EarlyExit(new DataContracts.Error("E1500", $"Incorrect HAC format. Tag <{"OrgnlGrpInfAndSts"}> not found!", null, "OrgnlGrpInfAndSts"));
                return;
            }

            PaymentGroupReport gr = new PaymentGroupReport()
            {
                MessageIdentification = xOrgnlGrpInfAndSts.GetXmlValue("OrgnlMsgId"),
                MessageNameIdentification = xOrgnlGrpInfAndSts.GetXmlValue("OrgnlMsgNmId"),
                HasPaymentInformation = xDoc.Descendants("OrgnlPmtInfAndSts").ToList().Count > 0
            };

            // Both ids must equal "EBICS" exactly, case included; if either differs, the read
            // aborts with E1802 before the group is delivered.
            if (gr.MessageIdentification != "EBICS" || gr.MessageNameIdentification != "EBICS")
            {
                this.EarlyExit(new DataContracts.Error("E1802", "Incorrect HAC format. <OrgnlMsgId> and <OrgnlMsgNmId> must have the value 'EBICS'"));
                return;
            }

            try
            {
                // The group callback receives only this group element's XML.
                this.callbacks.Group(gr, Encoding.Default.GetBytes(xOrgnlGrpInfAndSts.ToString()));
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);    // We don't need to catch this - just let it bubble to the real starting-point.
            }
        }

        private void ReadPaymentInformation(XElement xElem)
        {
            // The lookups below run on a copy without the TxInfAndSts children, while the
            // untouched xElem is what the Payment callback receives as raw bytes.
            XElement xPmtInf = new XElement(xElem);
            xPmtInf.Descendants("TxInfAndSts").Remove();
            HacReport pmt = new HacReport();

            // Original Payment Information Identification
            pmt.PaymentInformationId = xPmtInf.GetXmlValue("OrgnlPmtInfId");
            // OrgnlPmtInfId must name a HacActionType member with matching case; Enum.TryParse
            // also accepts a numeric string.
            if (Enum.TryParse<HacActionType>(pmt.PaymentInformationId, out HacActionType action))
            {
                pmt.Action = action;
            }
            else            //The action does not correspond to a HAC action type
            {
                // The error carries the entry's position from trxCount. Entries before it have
                // been delivered, and later ones are not read.
                EarlyExit(new DataContracts.Error("E1803", $"Incorrect HAC format. Not supported action type '{pmt.PaymentInformationId}'", null, pmt.PaymentInformationId, this.trxCount));
                return;
            }

            // Reason action or status (only one expected)
            pmt.StatusReasonInformations = GetReturnInformations(xPmtInf, "StsRsnInf");

            // Exactly one status reason is required; none, or two or more, abort with E1804.
            if (!pmt.StatusReasonInformations.HasData() || pmt.StatusReasonInformations.Count > 1)
            {
                EarlyExit(new DataContracts.Error(
                    "E1804", 
                    "Incorrect HAC format. Element <StsRsnInf> must occur once",
                    this.trxCount));
                return;
            }

            var info = pmt.StatusReasonInformations.First();
            // The originator supplies the customer name and the EBICS ids below, so it is
            // mandatory.
            if (info.ReturnOriginator == null)
            {
                EarlyExit(new DataContracts.Error(
                    "E1805",
                    "Incorrect HAC format. Orginator <Orgtr> cannot be empty",
                    this.trxCount));
                return;
            }
            // Name, reason code and reason text come straight from the single status reason.
            pmt.CustomerName = info.ReturnOriginator.Name;
            pmt.ReasonCode = info.ReturnReason;
            pmt.ReasonText = info.ReasonText;

            #region "parse EBICS reason"
            // Parse reason info according to EBICS standard
            if (info.ReturnOriginator.Id?.Other != null && info.ReturnOriginator.Id.Other.HasData())
            {
                // Each id is routed by its scheme name to one field; a repeated scheme name
                // overwrites the earlier value.
                foreach (var id in info.ReturnOriginator.Id.Other)
                {
                    // Scheme names match exactly and with case, so the timestamp id must be
                    // written "TimeStamp" with a capital S.
                    switch (id.SchemeName)
                    {
                        // UserId: Unique id of the user within the bank system
                        case "UserID":
                            pmt.UserId = id.Id;
                            break;

                        // PartnerID: Partner to which the user is assigned
                        case "PartnerID":
                            pmt.PartnerId = id.Id;
                            break;

                        // SystemID: Unique system id within the bank system
                        case "SystemID":
                            pmt.SystemId = id.Id;
                            break;

                        // OrderId: Order id "A###"
                        case "OrderID":
                            pmt.OrderId = id.Id;
                            break;

                        // OrderType: Order ID in format "XTC"
                        case "OrderType":
                            pmt.OrderType = id.Id;
                            break;

                        // FileFormat: EBICS-Fileformat
                        case "FileFormat":
                            pmt.FileFormat = id.Id;
                            break;

                        // AdminOrderTypeServiceName: Admin order type
                        case "AdminOrderTypeServiceName":
                            pmt.AdminOrderTypeServiceName = id.Id;
                            break;

                        // Scope: Region in case of country specific SWIFT standard
                        case "Scope":
                            pmt.Scope = id.Id;
                            break;

                        // ServiceOption: Version nr
                        case "ServiceOption":
                            pmt.ServiceOption = id.Id;
                            break;

                        // ContainerType: "ZIP" means the payment order is compressed
                        case "ContainerType":
                            pmt.ContainerType = id.Id;
                            break;

                        // MsgName: Message Type
                        case "MsgName":
                            pmt.MsgName = id.Id;
                            break;

                        // Timestamp: EDS timestamp
                        case "TimeStamp":
                            // Parsed with the current culture; a value it cannot read throws and
                            // ends the whole file as E9999.
                            pmt.Timestamp = DateTime.Parse(id.Id);
                            break;

                        // Hash: Hash of the ordering file
                        case "DataDigest":
                            // A value that is not valid Base64 throws FormatException and ends the
                            // whole file as E9999.
                            pmt.Hash = Convert.FromBase64String(id.Id);
                            break;

                        case "PartnerIDRef":
                            pmt.PartnerIdRef = id.Id;
                            break;

                        case "OrderIDRef":
                            pmt.OrderIdRef = id.Id;
                            break;

                        case "OrderTypeRef":
                            pmt.OrderTypeRef = id.Id;
                            break;

                        case "AdminOrderTypeRef":
                            pmt.AdminOrderTypeRef = id.Id;
                            break;

                        case "ServiceNameRef":
                            pmt.ServiceNameRef = id.Id;
                            break;

                        case "ScopeRef":
                            pmt.ScopeRef = id.Id;
                            break;

                        case "ServiceOptionRef":
                            pmt.ServiceOptionRef = id.Id;
                            break;

                        case "ContainerTypeRef":
                            pmt.ContainerTypeRef = id.Id;
                            break;

                        case "MsgNameRef":
                            pmt.MsgNameRef = id.Id;
                            break;

                        // Scheme Name not supported
                        default: 
                            // An unknown scheme name does not stop the read: the error is kept on
                            // the payment, which is still delivered.
                            pmt.ErrorList.Add(new DataContracts.Error("E1806", $"Incorrect HAC format. Not supported scheme name '{id.SchemeName}'", null, id.SchemeName));
                            break;
                    }
                }
            }
            #endregion

            // If additional information exists
            if (info.AdditionalInfo.HasData())
            {
                // The originator's extra texts are appended to the report's AdditionalInfo list.
                pmt.AdditionalInfo.AddRange(info.AdditionalInfo);
            }

            // Incremented only after all validation has passed, so the next entry is numbered one
            // higher.
            this.trxCount++;

            try
            {
                // The raw bytes are the full original entry, including its TxInfAndSts elements,
                // encoded with Encoding.Default.
                this.callbacks.Payment(pmt, Encoding.Default.GetBytes(xElem.ToString()));
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void EarlyExit(DataContracts.Error err)
        {
            // Set before the callback so that a throwing EndOfFile is not followed by a second
            // call from the finally block.
            earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<DataContracts.Error>() { err });
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void EarlyExit(List<DataContracts.Error> errorList)
        {
            earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(errorList);
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
    }
}
