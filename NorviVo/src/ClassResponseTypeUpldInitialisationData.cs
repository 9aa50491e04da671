/*
 * Parses the server's reply to one EBICS upload request and keeps its return codes, report text,
 * transaction ID and phase, and the segment number the reply confirms. ParseResponse must run
 * first; before it does, the getters return empty strings, -1 and null. Missing mandatory nodes
 * throw, while a missing segment number is tolerated when either return code is not "000000".
 * Callers then read the results through GetResultDetails, GetHeaderRc, GetHeaderReportText and
 * GetSegmentInformation.
 */
using System;
using System.Xml;

namespace NorviVo
{
    internal class ClassResponseTypeUpldInitialisationData : ClassResponseBase
    {
        /// <summary>
        /// Stored by the constructor; the parsing code here does not read it.
        /// </summary>
        private string hostId;
        /// <summary>
        /// Stays null unless a Transfer-phase reply carries a SegmentNumber.
        /// </summary>
        private bool? isLastSegment;
        private string resultHeaderReturnCode = string.Empty;
        private string resultHeaderReportText = string.Empty;
        private string resultBodyReturnCode = string.Empty;
        private string resultTransactionId = string.Empty;
        private string resultTransactionPhase = string.Empty;
        /// <summary>
        /// -1 means no segment number was read. A parsed value replaces it.
        /// </summary>
        private int confirmedUploadSegmentNr = -1;

        public ClassResponseTypeUpldInitialisationData(
          string responseXML,
          ClassClientConfiguration configUser,
          ClassClientConfiguration configTechUser,
          bool isTechUserUsed,
          string hostId,
          string ebicsVersion)
          : base(responseXML, configUser, configTechUser, isTechUserUsed, ebicsVersion)
        {
            this.hostId = hostId;
        }

        /// <summary>
        /// Accepts only an ebicsResponse root element, in any letter case. It returns 0 on success
        /// and throws otherwise.
        /// </summary>
        public int ParseResponse()
        {
            if (this.responseDoc.DocumentElement.LocalName.ToLower() == "ebicsresponse")
                return this.ParseEbicsResponse();
            throw new Exception(string.Format("Unknown Root-Element <{0}>", this.responseDoc.DocumentElement.LocalName));
        }

        /// <summary>
        /// Exactly one header, header ReturnCode, TransactionPhase, body, body ReturnCode and
        /// ReportText must exist. Because the search covers all depths, a duplicate anywhere also
        /// throws.
        /// </summary>
        private int ParseEbicsResponse()
        {
            XmlNodeList headerNodes = this.responseDoc.GetElementsByTagName("header", this.ebicsNameSpace);
            if (headerNodes == null || headerNodes.Count != 1)
                throw new Exception("Node <header> not found.");
            XmlElement header = (XmlElement)headerNodes[0];
            XmlNodeList headerReturnCodeNodes = header.GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (headerReturnCodeNodes == null || headerReturnCodeNodes.Count != 1)
                throw new Exception("Node <ReturnCode> (in <header>) not found.");
            this.resultHeaderReturnCode = headerReturnCodeNodes[0].InnerText;
            XmlNodeList transactionPhaseNodes = header.GetElementsByTagName("TransactionPhase", this.ebicsNameSpace);
            if (transactionPhaseNodes == null || transactionPhaseNodes.Count != 1)
                throw new Exception("Node <TransactionPhase> (in <header>) not found.");
            string transactionPhase = transactionPhaseNodes[0].InnerText;
            XmlNodeList bodyNodes = this.responseDoc.GetElementsByTagName("body", this.ebicsNameSpace);
            if (bodyNodes == null || bodyNodes.Count != 1)
                throw new Exception("Node <body>) not found.");
            XmlNodeList bodyReturnCodeNodes = ((XmlElement)bodyNodes[0]).GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (bodyReturnCodeNodes == null || bodyReturnCodeNodes.Count != 1)
                throw new Exception("Node <ReturnCode> (in <body>) not found.");
            this.resultBodyReturnCode = bodyReturnCodeNodes[0].InnerText;
            bool segmentNumberMissing = false;
            // The phase comparison is case-sensitive, so only the exact "Transfer" reads segment
            // data.
            if (transactionPhase == "Transfer")
            {
                XmlNodeList segmentNumberNodes = header.GetElementsByTagName("SegmentNumber", this.ebicsNameSpace);
                if (segmentNumberNodes == null || segmentNumberNodes.Count != 1)
                {
                    // A missing segment number is an error only when both codes are "000000". With
                    // any other code it is noted, and the lastSegment check is skipped.
                    if (this.resultHeaderReturnCode == "000000" && this.resultBodyReturnCode == "000000")
                        throw new Exception("Node <SegmentNumber> (in <header>) not found.");
                    segmentNumberMissing = true;
                }
                else
                    this.confirmedUploadSegmentNr = Convert.ToInt32(segmentNumberNodes[0].InnerText);
                if (!segmentNumberMissing)
                {
                    XmlElement segmentNumber = (XmlElement)segmentNumberNodes[0];
                    if (!segmentNumber.HasAttribute("lastSegment"))
                        throw new Exception("Attribue 'lastSegment' in node <SegmentNumber> (in <header>) not found.");
                    // Only the exact "true" gives true; for example, "True" or "1" give false.
                    this.isLastSegment = new bool?(segmentNumber.GetAttribute("lastSegment") == "true");
                }
            }
            XmlNodeList reportTextNodes = header.GetElementsByTagName("ReportText", this.ebicsNameSpace);
            if (reportTextNodes == null || reportTextNodes.Count != 1)
                throw new Exception("Node <ReportText> (in <header>) not found.");
            this.resultHeaderReportText = reportTextNodes[0].InnerText;
            // TransactionID is optional. When it is absent, both the ID and the phase stay empty
            // strings.
            XmlNodeList transactionIdNodes = header.GetElementsByTagName("TransactionID", this.ebicsNameSpace);
            if (transactionIdNodes == null || transactionIdNodes.Count == 0)
            {
                this.resultTransactionId = string.Empty;
            }
            else
            {
                this.resultTransactionId = transactionIdNodes[0].InnerText;
                // Repeats the TransactionPhase lookup done above, so the stored phase is filled
                // only when a TransactionID is present.
                XmlNodeList reportedPhaseNodes = header.GetElementsByTagName("TransactionPhase", this.ebicsNameSpace);
                if (reportedPhaseNodes == null || reportedPhaseNodes.Count == 0)
                    this.resultTransactionPhase = string.Empty;
                else
                    this.resultTransactionPhase = reportedPhaseNodes[0].InnerText;
            }
            return 0;
        }

        /// <summary>
        /// Copies the values parsed by ParseResponse. They are empty strings if it has not run, or
        /// if it threw before reaching them.
        /// </summary>
        internal void GetResultDetails(
          out string headerReturnCode,
          out string headerReportText,
          out string bodyReturnCode,
          out string transactionId,
          out string transactionPhase)
        {
            headerReturnCode = this.resultHeaderReturnCode;
            headerReportText = this.resultHeaderReportText;
            bodyReturnCode = this.resultBodyReturnCode;
            transactionId = this.resultTransactionId;
            transactionPhase = this.resultTransactionPhase;
        }

        internal string GetHeaderReportText() => this.resultHeaderReportText;

        internal string GetHeaderRc() => this.resultHeaderReturnCode;

        /// <summary>
        /// Returns -1 and null unless ParseResponse read a SegmentNumber in a Transfer-phase reply.
        /// </summary>
        internal void GetSegmentInformation(out int segmentNumber, out bool? isLastSegment)
        {
            segmentNumber = this.confirmedUploadSegmentNr;
            isLastSegment = this.isLastSegment;
        }
    }
}
