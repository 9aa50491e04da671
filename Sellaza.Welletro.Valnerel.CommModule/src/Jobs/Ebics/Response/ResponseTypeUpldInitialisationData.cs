/*
 * Checks that an upload response has an ebicsResponse root and then has the platform EBICS manager
 * parse the stored XML. The parser fills five header and body result fields by reference. After
 * ParseResponse, GetResultDetails copies out all five, while GetHeaderReportText and GetHeaderRc
 * return only the report text and the header return code. Until a parse has run, every one of
 * these values is an empty string.
 */
using System;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Response
{
    /// <summary>
    /// Parses the response to an upload request. The return value and all result fields come from
    /// the platform parser.
    /// </summary>
    public class ResponseTypeUpldInitialisationData : ResponseBase
    {
        /// <summary>
        /// These fields are filled through ref arguments to the platform parser, so they keep their
        /// empty defaults until ParseResponse reaches that call.
        /// </summary>
        string _resultHeaderReturnCode = string.Empty;
        string _resultHeaderReportText = string.Empty;

        string _resultBodyReturnCode = string.Empty;

        string _resultTransactionId = string.Empty;
        string _resultTransactionPhase = string.Empty;

        private string _hostId;
        private readonly IHelperManager _specificPlatform;


        public ResponseTypeUpldInitialisationData(IHelperManager specificPlatform, string responseXML, ClientConfiguration config, string hostId, string ebicsVersion)
            : base(responseXML, config, ebicsVersion)
        {
            _hostId = hostId;
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// Only the local name ebicsResponse is accepted, in any case. Any other root throws.
        /// </summary>
        public int ParseResponse()
        {
            XDocument xDocumentResult = XDocument.Parse(ResponseXml, LoadOptions.PreserveWhitespace);
            if (xDocumentResult == null || xDocumentResult.Root == null)
            {
                throw new Exception("Response document is null");
            }

            if (xDocumentResult.Root.Name.LocalName.ToLower() == "ebicsresponse")
            {
                return ParseEbicsResponse();
            }

            throw new Exception(String.Format("Unknown Root-Element <{0}>" , xDocumentResult.Root.Name.LocalName));

        }

        /// <summary>
        /// This uses the namespace resolved in the base constructor. XML later loaded through
        /// LoadResponseXml is still parsed against the namespace of the original version.
        /// </summary>
        private int ParseEbicsResponse()
        {
            // The return value of the platform parser is passed straight back to the caller of
            // ParseResponse.
            return _specificPlatform.EbicsManager.ParseUploadEbicsResponse(ResponseXml, EbicsNameSpace, ref _resultHeaderReturnCode, ref _resultHeaderReportText, ref _resultBodyReturnCode, ref _resultTransactionId, ref _resultTransactionPhase);
        }

        internal void GetResultDetails(out string headerReturnCode, out string headerReportText, out string bodyReturnCode, out string transactionId, out string transactionPhase)
        {
            headerReturnCode = _resultHeaderReturnCode;
            headerReportText = _resultHeaderReportText;
            bodyReturnCode = _resultBodyReturnCode;
            transactionId = _resultTransactionId;
            transactionPhase = _resultTransactionPhase;
        }

        /// <summary>
        /// This returns the same value that GetResultDetails gives as headerReportText, without
        /// copying out the other four fields.
        /// </summary>
        internal string GetHeaderReportText()
        {
            return _resultHeaderReportText;
        }

        /// <summary>
        /// This returns the same value that GetResultDetails gives as headerReturnCode.
        /// </summary>
        internal string GetHeaderRc()
        {
            return _resultHeaderReturnCode;
        }
    }
}
