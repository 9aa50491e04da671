using System;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Reads the reply that starts an upload. It keeps the return codes, the report text, the
    /// transaction data and the segment status for the caller.
    /// </summary>
    internal class ClassResponseTypeUpldInitialisationData : ClassResponseBase
    {
        private string hostId;
        private bool? isLastSegment;
        private string resultHeaderReturnCode = string.Empty;
        private string resultHeaderReportText = string.Empty;
        private string resultBodyReturnCode = string.Empty;
        private string resultTransactionId = string.Empty;
        private string resultTransactionPhase = string.Empty;
        /// <summary>
        /// The value -1 means no segment number was read. isLastSegment stays null in the same
        /// case.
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

        public int ParseResponse()
        {
            // Only the root's local name is compared, without regard to case or namespace. Any
            // other root throws.
            if (this.responseDoc.DocumentElement.LocalName.ToLower() == "ebicsresponse")
                return this.ParseEbicsResponse();
            throw new Exception(string.Format("Unknown Root-Element <{0}>", (object)this.responseDoc.DocumentElement.LocalName));
        }

        private int ParseEbicsResponse()
        {
            XmlNodeList elementsByTagName1 = this.responseDoc.GetElementsByTagName("header", this.ebicsNameSpace);
            if (elementsByTagName1 == null || elementsByTagName1.Count != 1)
                throw new Exception("Node <header> not found.");
            XmlElement xmlElement1 = (XmlElement)elementsByTagName1[0];
            XmlNodeList elementsByTagName2 = xmlElement1.GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (elementsByTagName2 == null || elementsByTagName2.Count != 1)
                throw new Exception("Node <ReturnCode> (in <header>) not found.");
            this.resultHeaderReturnCode = elementsByTagName2[0].InnerText;
            XmlNodeList elementsByTagName3 = xmlElement1.GetElementsByTagName("TransactionPhase", this.ebicsNameSpace);
            if (elementsByTagName3 == null || elementsByTagName3.Count != 1)
                throw new Exception("Node <TransactionPhase> (in <header>) not found.");
            string innerText = elementsByTagName3[0].InnerText;
            XmlNodeList elementsByTagName4 = this.responseDoc.GetElementsByTagName("body", this.ebicsNameSpace);
            if (elementsByTagName4 == null || elementsByTagName4.Count != 1)
                throw new Exception("Node <body>) not found.");
            XmlNodeList elementsByTagName5 = ((XmlElement)elementsByTagName4[0]).GetElementsByTagName("ReturnCode", this.ebicsNameSpace);
            if (elementsByTagName5 == null || elementsByTagName5.Count != 1)
                throw new Exception("Node <ReturnCode> (in <body>) not found.");
            this.resultBodyReturnCode = elementsByTagName5[0].InnerText;
            bool flag = false;
            // The segment number is read only in the Transfer phase.
            if (innerText == "Transfer")
            {
                XmlNodeList elementsByTagName6 = xmlElement1.GetElementsByTagName("SegmentNumber", this.ebicsNameSpace);
                if (elementsByTagName6 == null || elementsByTagName6.Count != 1)
                {
                    // A missing SegmentNumber is an error only when both return codes are
                    // "000000". A reply that reports a failure may omit it.
                    if (this.resultHeaderReturnCode == "000000" && this.resultBodyReturnCode == "000000")
                        throw new Exception("Node <SegmentNumber> (in <header>) not found.");
                    flag = true;
                }
                else
                    this.confirmedUploadSegmentNr = Convert.ToInt32(elementsByTagName6[0].InnerText);
                if (!flag)
                {
                    XmlElement xmlElement2 = (XmlElement)elementsByTagName6[0];
                    if (!xmlElement2.HasAttribute("lastSegment"))
                        throw new Exception("Attribue 'lastSegment' in node <SegmentNumber> (in <header>) not found.");
                    // Only the exact lowercase "true" sets the flag. "True" or "1" give false.
                    this.isLastSegment = new bool?(xmlElement2.GetAttribute("lastSegment") == "true");
                }
            }
            XmlNodeList elementsByTagName7 = xmlElement1.GetElementsByTagName("ReportText", this.ebicsNameSpace);
            if (elementsByTagName7 == null || elementsByTagName7.Count != 1)
                throw new Exception("Node <ReportText> (in <header>) not found.");
            this.resultHeaderReportText = elementsByTagName7[0].InnerText;
            XmlNodeList elementsByTagName8 = xmlElement1.GetElementsByTagName("TransactionID", this.ebicsNameSpace);
            // Without a TransactionID, the transaction phase is also reported as empty, even
            // though it was read above.
            if (elementsByTagName8 == null || elementsByTagName8.Count == 0)
            {
                this.resultTransactionId = string.Empty;
            }
            else
            {
                this.resultTransactionId = elementsByTagName8[0].InnerText;
                XmlNodeList elementsByTagName9 = xmlElement1.GetElementsByTagName("TransactionPhase", this.ebicsNameSpace);
                if (elementsByTagName9 == null || elementsByTagName9.Count == 0)
                    this.resultTransactionPhase = string.Empty;
                else
                    this.resultTransactionPhase = elementsByTagName9[0].InnerText;
            }
            // Always returns 0 when it returns. A malformed reply throws instead.
            return 0;
        }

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
        /// Returns -1 and null when the reply had no segment number.
        /// </summary>
        internal void GetSegmentInformation(out int segmentNumber, out bool? isLastSegment)
        {
            segmentNumber = this.confirmedUploadSegmentNr;
            isLastSegment = this.isLastSegment;
        }
    }
}
