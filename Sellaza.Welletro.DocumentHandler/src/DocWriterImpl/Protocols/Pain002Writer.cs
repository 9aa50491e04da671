/*
 * Builds a customer payment status report (CstmrPmtStsRpt) in XML from the callbacks of a payment
 * report reader. Document fills the group header, each Group call appends an original group block,
 * and each Payment call appends one or more original payment blocks, so the XML order follows the
 * order of the calls. When a payment protocol is supplied, a PaymentProtocolMerger sees each
 * Document, Group and Payment call first and may expand one payment into several reports.
 * EndOfFile must come last: it fixes namespaces, saves the document and rewinds the stream.
 */
namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols
{
    #region Using Directives

    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using System.Collections.Generic;
    using Sellaza.Welletro.Common.Constants;
    using Sellaza.Welletro.DocumentHandler.Payments;
    using Sellaza.Welletro.DocumentHandler.Resources;
    using Sellaza.Welletro.DocumentHandler.Helper;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using Helper.Merger;
    using Sellaza.Welletro.DocumentHandler.Schemas;

    #endregion
    internal class Pain002Writer : Pain00xWriter, IWriter, IPaymentReportCallbacks
    {
        #region Members

        /// <summary>
        /// Null when no protocol is passed; every callback checks for that before merging.
        /// </summary>
        private PaymentProtocolMerger ppMerger;
        #endregion

        #region Constructors

        public Pain002Writer(Stream output, PaymentProtocol protocol, IPaymentReportInfo cb, SchemaPaymentReport schema)
            : base(output, SchemaHelper.GetSchemaInfo(schema), "CstmrPmtStsRpt")
        {
            // Merge payment protocol
            if (protocol != null)
            {
                this.ppMerger = new PaymentProtocolMerger(protocol);
            }
        }
        #endregion

        #region IPaymentReportCallbacks

        public void Document(DataContracts.Iso20022.PaymentReportDocument d, byte[] data)
        {
            // Merge payment protocol
            if (this.ppMerger != null)
            {
                this.ppMerger.Document(d);
            }

            // Read Identifier
            IdentifierPainDocument id = new IdentifierPainDocument();
            id.Deserialize(d.Identifier);

            // Add group data
            if (!string.IsNullOrWhiteSpace(id.MsgId))
            {
                // Without a message id from the identifier, a fresh GUID in "N" format (32 hex
                // digits, no hyphens) is used. The creation time that follows treats
                // DateTime.MinValue as not set, falls back to the current local time, and is
                // written in the sortable "s" format.
                this.grpHdr.Add(new XElement(Elements.MsgId, id.MsgId.ConvertToIso20022().Cut(35)));
            }
            else
            {
                this.grpHdr.Add(new XElement(Elements.MsgId, Guid.NewGuid().ToString("N").Cut(35)));
            }

            // Created at
            this.grpHdr.Add(new XElement(Elements.CreDtTm,
                 d.CreatedAt == DateTime.MinValue ? DateTime.Now.ToString("s") : d.CreatedAt.ToString("s")));

            // Initiator
            if (d.Initiator != null)
            {
                Iso20022Writer.WriteInitiatingParty(d.Initiator, this.grpHdr, null);
            }
            else
            {
                // A missing initiator is replaced on the passed document itself with a party named
                // UNKNOWN, so the caller's object changes and the group header always gets an
                // initiating party.
                d.Initiator = new DataContracts.Iso20022.InitiatingParty
                {
                    Name = "UNKNOWN"
                };
                Iso20022Writer.WriteInitiatingParty(d.Initiator, this.grpHdr, null);
            }

            // FwdgAgt
            if (d.ForwardingAgent != null)
            {
                // The agents are optional and, when present, are written in a fixed order:
                // forwarding, debtor, creditor.
                Iso20022Writer.WriteAgent(Elements.FwdgAgt, d.ForwardingAgent, this.grpHdr, null, "CH", true);
            }

            // DbtrAgt
            if (d.DebtorAgent != null)
            {
                Iso20022Writer.WriteAgent(Elements.DbtrAgt, d.DebtorAgent, this.grpHdr, null, "CH", true);
            }

            // CdtrAgt
            if (d.CreditorAgent != null)
            {
                Iso20022Writer.WriteAgent(Elements.CdtrAgt, d.CreditorAgent, this.grpHdr, null, "CH", true);
            }
        }

        public void Group(DataContracts.Iso20022.PaymentGroupReport g, byte[] data)
        {
            // Merge payment protocol
            if (this.ppMerger != null)
            {
                this.ppMerger.Group(g);
            }

            //ORIGINAL GROUP INFORMATION AND STATUS
            XElement orgnlGrpInfAndSts = new XElement(Elements.OrgnlGrpInfAndSts);
            // The element is attached to the frame before its children are added; LINQ to XML
            // keeps the reference, so the children added below still appear in the output.
            this.frame.Add(orgnlGrpInfAndSts);

            // Additional group information
            if (!string.IsNullOrWhiteSpace(g.MessageIdentification))
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlMsgId, g.MessageIdentification.ConvertToIso20022().Cut(35)));
            }
            else
            {
                // Message id and message name id fall back to UNKNOWN. Creation time, transaction
                // count, control sum and a status of Undefined are simply left out.
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlMsgId, "UNKNOWN"));
            }

            if (!string.IsNullOrWhiteSpace(g.MessageNameIdentification))
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlMsgNmId, g.MessageNameIdentification.ConvertToIso20022().Cut(35)));
            }
            else
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlMsgNmId, "UNKNOWN"));
            }

            if (g.CreatedAt.HasValue)
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlCreDtTm, g.CreatedAt.Value.ToString("s")));
            }

            if (g.NumberOfTrx.HasValue)
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlNbOfTxs, g.NumberOfTrx.Value.ToString().Cut(15)));
            }

            if (g.TotalAmount.HasValue)
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.OrgnlCtrlSum, g.TotalAmount.Value.ToStringWithPoint(2)));
            }

            if (g.GroupStatus != Enums.TransactionGroupStatusCode.Undefined)
            {
                orgnlGrpInfAndSts.Add(new XElement(Elements.GrpSts, g.GroupStatus.GetEnumDescription()));
            }

            Iso20022Writer.WriteStatusReasonInformations(g.StatusReasonInformations, orgnlGrpInfAndSts, null);
            Iso20022Writer.WriteNumberOfTransactionStates(g.NumberOfTransactionsStates, orgnlGrpInfAndSts);
        }

        public void Payment(DataContracts.Iso20022.PaymentReport p, byte[] data)
        {
            // Merge payment protocol
            List<DataContracts.Iso20022.PaymentReport> reportList = new List<DataContracts.Iso20022.PaymentReport>();
            if (this.ppMerger != null)
            {
                // The merger may return several reports for one payment. A null or empty result
                // falls back to the original payment, so each call writes at least one block.
                reportList = this.ppMerger.Payment(p);
            }

            if (reportList == null || !reportList.Any())
            {
                reportList = new List<DataContracts.Iso20022.PaymentReport>()
                {
                    p
                };
            }

            foreach (DataContracts.Iso20022.PaymentReport item in reportList)
            {
                XElement orgnlPmtInfAndStsElement = new XElement(Elements.OrgnlPmtInfAndSts);
                this.frame.Add(orgnlPmtInfAndStsElement);

                if (!string.IsNullOrWhiteSpace(item.PaymentInformationId))
                {
                    orgnlPmtInfAndStsElement.Add(new XElement(Elements.OrgnlPmtInfId, item.PaymentInformationId.ConvertToIso20022().Cut(35)));
                }
                else
                {
                    // A missing payment information id is written as NOTPROVIDED instead of
                    // leaving the element out.
                    orgnlPmtInfAndStsElement.Add(new XElement(Elements.OrgnlPmtInfId, "NOTPROVIDED"));
                }

                if (item.NumberOfTrx.HasValue)
                {
                    orgnlPmtInfAndStsElement.Add(new XElement(Elements.OrgnlNbOfTxs, item.NumberOfTrx.Value.ToString().Cut(15)));
                }

                if (item.TotalAmount.HasValue)
                {
                    orgnlPmtInfAndStsElement.Add(new XElement(Elements.OrgnlCtrlSum, item.TotalAmount.Value.ToStringWithPoint(2)));
                }

                if (item.PaymentStatus != Enums.TransactionGroupStatusCode.Undefined)
                {
                    orgnlPmtInfAndStsElement.Add(new XElement(Elements.PmtInfSts, item.PaymentStatus.GetEnumDescription()));
                }

                Iso20022Writer.WriteStatusReasonInformations(item.StatusReasonInformations, orgnlPmtInfAndStsElement, null);
                Iso20022Writer.WriteNumberOfTransactionStates(item.NumberOfTransactionsStates, orgnlPmtInfAndStsElement);
                Iso20022Writer.WritwelleTroTransactionInformations(item.TransactionInformations, orgnlPmtInfAndStsElement, null, null);
            }
        }

        /// <summary>
        /// Raw records carry nothing into this report and are ignored.
        /// </summary>
        public void Record(string record)
        {
        }

        public void EndOfFile(List<DataContracts.Error> errorList = null)
        {
            // Repair all namespaces
            foreach (var e in this.root.Descendants())
            {
                // Namespaces are fixed on every descendant of the root, not on the root itself,
                // before the document is saved.
                FixNameSpace(e, this.xmlns);
            }

            // Save document
            var streamWriter = new StreamWriter(this.output);
            // The StreamWriter is flushed but not disposed, because disposing it would close the
            // output stream. Seeking back to 0 lets the caller read the XML from the start.
            this.doc.Save(streamWriter, SaveOptions.DisableFormatting);
            streamWriter.Flush();
            this.output.Seek(0, SeekOrigin.Begin);
        }

        #endregion
    }
}
