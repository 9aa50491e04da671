/*
 * Parses an XML payment protocol that has a DateiInfo header and reports it through
 * IPaymentReportCallbacks. It produces one document, one overall group status and, for accepted
 * files, one rejected PaymentReport per group that is not accepted. ReadStream stores header
 * values in instance fields, which ReadDocumentHeader and ReadGroupInformation read afterwards, so
 * those two must run after the fields are set and in that order. Payments from zahlung elements
 * are attached to zahlungsgruppe groups by equal status string. IsPaymentGroupAccepted splits the
 * groups to choose the overall status. earlyExit decides whether the finally block sends the plain
 * EndOfFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using Sellaza.Welletro.DocumentHandler.Payments;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    /// <summary>
    /// Implements IReader for this protocol. The header fields are refilled on each ReadStream
    /// call.
    /// </summary>
    internal class ElleliaELink : IReader
    {
        private readonly IPaymentReportCallbacks callbacks;
        /// <summary>
        /// Values taken from DateiInfo during ReadStream and used later when the document and group
        /// are built.
        /// </summary>
        private string sourceSystem;
        private string orderId;
        private string fileId;
        private string fileStatus;
        private int? anzahlZahlungen;
        private DateTime? creationDate;

        private bool earlyExit;

        public ElleliaELink(IPaymentReportCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            // These are reset so a reused instance does not keep a flag, date or count from an
            // earlier read.
            this.earlyExit = false;
            this.creationDate = null;
            this.anzahlZahlungen = null;
            try
            {
                // Text is decoded with Encoding.Default. ReadDocumentHeader uses the same encoding
                // to turn the document back into bytes.
                using (TextReader reader = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // Namespaces are stripped so that lookups by plain names such as "DateiInfo"
                    // and "zahlung" match.
                    var xDoc = XmlTextHelper.RemoveNamespace(XDocument.Load(reader));
                    var info = xDoc.Descendants("DateiInfo").FirstOrDefault();
                    this.sourceSystem = XmlTextHelper.GetXmlValue(info, "sourceSystem");
                    this.orderId = XmlTextHelper.GetXmlValue(info, "auftragId");
                    this.fileId = XmlTextHelper.GetXmlValue(info, "dateiId");
                    this.fileStatus = XmlTextHelper.GetXmlValue(info, "dateiStatus");

                    var c = XmlTextHelper.GetXmlValue(info, "anzahlZahlungen");
                    int ic;
                    // A non-numeric count leaves anzahlZahlungen null.
                    if (Int32.TryParse(c, out ic))
                    {
                        this.anzahlZahlungen = ic;
                    }

                    DateTime dt;
                    // A failed parse leaves dt at DateTime.MinValue, which is treated as missing.
                    // CreatedAt then falls back to DateTime.Now.
                    DateTime.TryParse(XmlTextHelper.GetXmlValue(info, "einlieferdatum"), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
                    if (dt != DateTime.MinValue)
                    {
                        this.creationDate = dt;
                    }

                    // The header document must reach the callbacks before the group and payment
                    // reports. Each step is checked for an early exit before the next one starts.
                    this.ReadDocumentHeader(xDoc);
                    if (this.earlyExit)
                    {
                        return;
                    }

                    this.ReadGroupInformation(xDoc);
                    if (this.earlyExit)
                    {
                        return;
                    }
                }
            }
            catch (CallbackException ex)
            {
                // The flag stops EndOfFile in the finally block, and the callback's exception is
                // passed up as the inner exception.
                this.earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other failure, such as malformed XML, is reported as one E9999 error
                    // through EndOfFile.
                    this.EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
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
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Sends the document together with the bytes of the namespace-stripped XML. Those bytes
        /// are a re-serialisation, not a copy of the input.
        /// </summary>
        private void ReadDocumentHeader(XDocument xDoc)
        {
            var doc = new PaymentReportDocument
            {
                Type = FileFormat.ElleliaElink.ToString(),
                CreatedAt = this.creationDate ?? DateTime.Now,
                Initiator = new InitiatingParty { Name = this.sourceSystem }
            };

            try
            {
                this.callbacks.Document(doc, Encoding.Default.GetBytes(xDoc.ToString()));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Works out one overall group status and then reports every group that is not accepted as
        /// a rejected payment report.
        /// </summary>
        private void ReadGroupInformation(XDocument xDoc)
        {
            var grp = new PaymentGroupReport();
            // The file status is upper-cased before the comparison. Any value other than
            // "AKZEPTIERT" gives a single Rejected group, and the payments are not read.
            if (this.fileStatus.ToUpper() != "AKZEPTIERT")
            {
                grp.GroupStatus = TransactionGroupStatusCode.Rejected;

                try
                {
                    this.callbacks.Group(grp);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            else
            {
                var pList = this.ReadPayments(xDoc.Descendants("zahlung").ToList());
                if (this.earlyExit) return;

                var pgList = this.ReadPaymentGroups(xDoc.Descendants("zahlungsgruppe").ToList(), pList);
                if (this.earlyExit) return;

                // If there are no zahlungsgruppe elements, ReadPaymentGroups returns null, and the
                // read ends with E1018.
                if (pgList == null || !pgList.Any())
                {
                    this.EarlyExit(new Error("E1018", "Error during reading of the protocol (no groups found)"));
                    return;
                }

                // Both lists are lazy queries, evaluated again on each Any and foreach.
                // IsPaymentGroupAccepted depends only on the group's status, so the results stay
                // the same.
                var independentPaymentGrpList = pgList.Where(x => this.IsPaymentGroupAccepted(x));
                var dependentPaymentGrpList = pgList.Where(x => !this.IsPaymentGroupAccepted(x));

                // A mix of accepted and not-accepted groups gives PartiallyAccepted, only
                // not-accepted groups gives Rejected, and only accepted groups gives
                // AcceptedCustomerProfile. For example, three groups with one "FEHLERHAFT" give
                // PartiallyAccepted.
                if (dependentPaymentGrpList.Any())
                {
                    if (independentPaymentGrpList.Any())
                    {
                        grp.GroupStatus = TransactionGroupStatusCode.PartiallyAccepted;
                    }
                    else
                    {
                        grp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    }
                }
                else
                {
                    if (independentPaymentGrpList.Any())
                    {
                        grp.GroupStatus = TransactionGroupStatusCode.AcceptedCustomerProfile;
                    }
                    else
                    {
                        grp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    }
                }

                try
                {
                    this.callbacks.Group(grp);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }

                // Send "rejected" payments
                foreach (var g in dependentPaymentGrpList)
                {
                    // Each payment in the rejected group becomes a rejected transaction that keeps
                    // its sequence number.
                    var rg = new PaymentReport
                    {
                        PaymentStatus = TransactionGroupStatusCode.Rejected,
                        TransactionInformations = new List<PaymentTransactionInformation>()
                    };

                    foreach (var rpg in g.Payments)
                    {
                        var txInf = new PaymentTransactionInformation
                        {
                            TransactionStatus = TransactionIndividualStatusCode.Rejected,
                            SequenceNumber = rpg.SequenceNumber
                        };

                        // All collected messages for the payment go into one narrative return
                        // reason. A payment without messages gets no reason.
                        if (rpg.Messages.Any())
                        {
                            txInf.StatusReasonInformations = new List<ReturnInformation>();
                            var ri = new ReturnInformation
                            {
                                ReturnReason = StatusReasonCode.Narrative,
                                AdditionalInfo = new List<string>()
                            };
                            ri.AdditionalInfo.AddRange(rpg.Messages);
                            txInf.StatusReasonInformations.Add(ri);
                        }

                        rg.TransactionInformations.Add(txInf);
                    }

                    try
                    {
                        this.callbacks.Payment(rg);
                    }
                    catch (Exception e)
                    {
                        throw new CallbackException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Only these five exact, case-sensitive statuses count as not accepted. Any other value,
        /// including null or empty, counts as accepted.
        /// </summary>
        private bool IsPaymentGroupAccepted(PaymentGroup grp)
        {
            if (grp.Status == "FEHLERHAFT")
            {
                return false;
            }

            if (grp.Status == "ERSTE_LOESCHUNG_EIGEN")
            {
                return false;
            }

            if (grp.Status == "ERSTE_LOESCHUNG_FREMD")
            {
                return false;
            }

            if (grp.Status == "GELOESCHT")
            {
                return false;
            }

            if (grp.Status == "BLOCKIERT")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when there are no group elements. Payments are matched by exact status
        /// equality, so groups sharing a status all get the same payments, and payments whose
        /// status matches no group are left out.
        /// </summary>
        private List<PaymentGroup> ReadPaymentGroups(List<XElement> elems, List<Payment> paymentList)
        {
            if (elems == null || !elems.Any())
            {
                return null;
            }

            var paymentGroups = new List<PaymentGroup>();

            foreach (var elem in elems)
            {
                var pm = new PaymentGroup
                {
                    Status = XmlTextHelper.GetXmlValue(elem, "zahlungStatus"),
                    Count = XmlTextHelper.GetXmlValue(elem, "anzahlZahlungen"),
                    Total = XmlTextHelper.GetXmlValue(elem, "totalbetrag"),
                    Currency = XmlTextHelper.GetXmlValue(elem, "waehrungsCode")
                };

                if (paymentList != null && paymentList.Any())
                {
                    pm.Payments.AddRange(paymentList.Where(x => x.Status == pm.Status));
                }

                paymentGroups.Add(pm);
            }

            return paymentGroups;
        }

        /// <summary>
        /// Returns null when there are no zahlung elements, which ReadPaymentGroups treats as no
        /// payments.
        /// </summary>
        private List<Payment> ReadPayments(List<XElement> elems)
        {
            if (elems == null || !elems.Any())
            {
                return null;
            }

            var paymentList = new List<Payment>();

            foreach (var elem in elems)
            {
                var pm = new Payment
                {
                    Status = XmlTextHelper.GetXmlValue(elem, "zahlungStatus")
                };

                var c = XmlTextHelper.GetXmlValue(elem, "sequenzId");
                int ic;
                // A missing or non-numeric sequenzId leaves SequenceNumber at 0.
                if (Int32.TryParse(c, out ic))
                {
                    pm.SequenceNumber = ic;
                }

                pm.Amount = XmlTextHelper.GetXmlValue(elem, "betrag");
                pm.Currency = XmlTextHelper.GetXmlValue(elem, "waehrungCode");
                pm.ExecutionDate = XmlTextHelper.GetXmlValue(elem, "ausfuehrungsdatum");
                pm.Account = XmlTextHelper.GetXmlValue(elem, "auftraggeberKontoNummer");

                // Precedence is fehler, then warnungen, then korrekturen; the first one found with
                // content sets MessageType. An element written without content, such as <fehler/>,
                // does not count.
                XElement elemInsight = null;
                elemInsight = elem.Descendants("fehler").FirstOrDefault();
                if (elemInsight != null && !elemInsight.IsEmpty)
                {
                    pm.MessageType = Payment.MessageTypeCode.Error;
                }

                if (pm.MessageType == Payment.MessageTypeCode.Undefinied)
                {
                    elemInsight = elem.Descendants("warnungen").FirstOrDefault();
                    if (elemInsight != null && !elemInsight.IsEmpty)
                    {
                        pm.MessageType = Payment.MessageTypeCode.Warning;
                    }
                }

                if (pm.MessageType == Payment.MessageTypeCode.Undefinied)
                {
                    elemInsight = elem.Descendants("korrekturen").FirstOrDefault();
                    if (elemInsight != null && !elemInsight.IsEmpty)
                    {
                        pm.MessageType = Payment.MessageTypeCode.Correction;
                    }
                }

                // Messages are collected only when one of the three kinds was found. They come
                // from every meldung below the payment, and blank inhalt values are skipped.
                if (pm.MessageType != Payment.MessageTypeCode.Undefinied)
                {
                    var messages = elem.Descendants("meldung").ToList();
                    if (messages != null && messages.Any())
                    {
                        foreach (var m in messages)
                        {
                            var val = XmlTextHelper.GetXmlValue(m, "inhalt");
                            if (!val.IsNullOrWhiteSpace())
                            {
                                pm.Messages.Add(val);
                            }
                        }
                    }
                }

                paymentList.Add(pm);
            }

            return paymentList;
        }

        /// <summary>
        /// Sends the single error through EndOfFile and marks the read as finished so the finally
        /// block does not send a second EndOfFile.
        /// </summary>
        private void EarlyExit(Error err)
        {
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
    }

    /// <summary>
    /// Group values are kept as the raw strings from the XML. The constructor creates Payments, so
    /// it is never null for a new instance.
    /// </summary>
    internal class PaymentGroup
    {
        public string Status { get; set; }

        public string Count { get; set; }

        public string Total { get; set; }

        public string Currency { get; set; }
        public List<Payment> Payments { get; set; }

        public PaymentGroup()
        {
            this.Payments = new List<Payment>();
        }
    }

    /// <summary>
    /// Raw payment values from one zahlung element. The constructor creates Messages, so the code
    /// can add to it without a null check.
    /// </summary>
    internal class Payment
    {
        public enum MessageTypeCode
        {
            /// <summary>
            /// Default value, meaning no fehler, warnungen or korrekturen element with content was
            /// found.
            /// </summary>
            Undefinied = 0,
            Error,
            Warning,
            Correction
        }

        public string Status { get; set; }

        /// <summary>
        /// Stays 0 when sequenzId cannot be parsed.
        /// </summary>
        public int SequenceNumber { get; set; } = 0;

        public string Amount { get; set; }

        public string Currency { get; set; }

        public string ExecutionDate { get; set; }

        public string Account { get; set; }

        public List<string> Messages { get; set; }

        public MessageTypeCode MessageType { get; set; }

        public Payment()
        {
            this.Messages = new List<string>();
        }
    }
}
