/*
 * Parses the reply to a download initialisation request and holds its results. ParseResponse
 * accepts only an ebicsResponse root, matched case-insensitively, and hands the XML to the
 * platform EbicsManager with the stored bank authentication key and the client's HIA encryption
 * keys. The manager fills the result fields by reference, and GetResultDetails copies them out, so
 * it reports parsed values only after ParseResponse.
 */
using System;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Response
{
    internal class ResponseTypeDwnldInitialisationData : ResponseBase
    {
        string _resultHeaderReturnCode = string.Empty;
        string _resultHeaderReportText = string.Empty;

        string _resultBodyReturnCode = string.Empty;

        string _resultTransactionId = string.Empty;
        string _resultTransactionPhase = string.Empty;

        /// <summary>
        /// These defaults (zero segments, lastSegment true) are passed by reference to the manager,
        /// so they are the values it starts from.
        /// </summary>
        int _resultNumSegments;
        int _resultSegmentNumber;
        bool _resultLastSegment = true;

        string _resultOrderData = string.Empty;
        private readonly IHelperManager _specificPlatform;

        private string _hostId;


        public ResponseTypeDwnldInitialisationData(IHelperManager specificPlatform, string responseXML, ClientConfiguration config, string hostId, string ebicsVersion)
            : base(responseXML, config, ebicsVersion)
		{
            _hostId = hostId;
            _resultNumSegments = 0;
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// XDocument.Parse throws on malformed XML, and any other root name throws. On success the
        /// return value is always 0, and every failure surfaces as an exception.
        /// </summary>
        public int ParseResponse(ExpectedEncoding expectedEncoding)
        {
			XDocument xDocumentResult = XDocument.Parse(ResponseXml, LoadOptions.PreserveWhitespace);
			if (xDocumentResult == null || xDocumentResult.Root == null)
			{
				throw new Exception("Response document is null");
			}

			if (xDocumentResult.Root.Name.LocalName.ToLower() == "ebicsresponse")
			{
                return ParseEbicsResponse(expectedEncoding);
            }
			throw new Exception(String.Format("Unknown Root-Element <{0}>" , xDocumentResult.Root.Name.LocalName));
        }

        /// <summary>
        /// GetBankKey runs first, so missing bank keys for the host throw before the manager parses
        /// anything. Iso8859dash1 selects "ISO-8859-1", and every other value selects "UTF-8".
        /// </summary>
        private int ParseEbicsResponse(ExpectedEncoding expectedEncoding)
        {
            string ebicsNamespace = EbicsNameSpaces.GetEbicsXmlns(EbicsVersion);
            byte[] bankKeyAuthExp = GetBankKey(_hostId, RsaKeyType.PublicAuthExp);
            byte[] bankKeyAuthModulus = GetBankKey(_hostId, RsaKeyType.PublicAuthModulus);
            string exponentCryptB64 = Config.KeysHiaCryp.GetModulusString(false);
            string modulusCryptB64 = Config.KeysHiaCryp.GetExponentString(false);

            string encoding = string.Empty;
            if (expectedEncoding == ExpectedEncoding.Iso8859dash1)
            {
                encoding = "ISO-8859-1";
            }
            else
            {
                encoding = "UTF-8";
            }
            _specificPlatform.EbicsManager.ParseDownloadEbicsResponse(ResponseXml, ebicsNamespace, encoding, _hostId, bankKeyAuthExp, bankKeyAuthModulus, exponentCryptB64, modulusCryptB64, Config.KeysHiaCryp.RsaKeys, ref _resultHeaderReturnCode, ref _resultHeaderReportText, ref _resultBodyReturnCode, ref _resultTransactionId, ref _resultTransactionPhase, ref _resultNumSegments, ref _resultSegmentNumber, ref _resultLastSegment, ref _resultOrderData, ref SignProofString);
            return 0;
        }

        /// <summary>
        /// Copies the stored results without parsing; before ParseResponse it yields the
        /// constructor defaults.
        /// </summary>
        public void GetResultDetails(out string headerReturnCode, out string headerReportText, out string bodyReturnCode, out string transactionId, out string transactionPhase, out int numSegments, out int segmentNumber, out bool isLastSegment, out string orderData)
        {
            headerReturnCode = _resultHeaderReturnCode;
            headerReportText = _resultHeaderReportText;
            bodyReturnCode = _resultBodyReturnCode;
            transactionId = _resultTransactionId;
            transactionPhase = _resultTransactionPhase;
            numSegments = _resultNumSegments;
            segmentNumber = _resultSegmentNumber;
            isLastSegment = _resultLastSegment;
            orderData = _resultOrderData;
        }

        public enum ExpectedEncoding
        {
            Iso8859dash1,
            defaultEncoding
        }
    }

}
