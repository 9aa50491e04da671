/*
 * Parses the HPB key-management response and stores the bank public keys it carries in the client
 * configuration. The platform EbicsManager reads the response with the client's HIA encryption key
 * pair. It returns the host ID, the authentication and encryption key parts with their versions,
 * the acceptance state and the timestamps.
 */
using System;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using XHelper.ServiceContracts;
using System.Linq;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Response
{
    public class ResponseTypeHpbData : ResponseBase
    {
        private readonly IHelperManager _specificPlatform;

        public string TheXmlFragment;

        public ResponseTypeHpbData(IHelperManager specificPlatform, string responseXML, ClientConfiguration config, string ebicsVersion)
            : base(responseXML, config, ebicsVersion)
        {
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// Only an ebicsKeyManagementResponse root, matched case-insensitively, is accepted.
        /// Malformed XML or any other root throws, and success returns 0.
        /// </summary>
        public int ParseResponse()
        {
            XDocument xDocumentResult = XDocument.Parse(ResponseXml, LoadOptions.PreserveWhitespace);
            if (xDocumentResult == null || xDocumentResult.Root == null)
            {
                throw new Exception("Response document is null");
            }

            if (xDocumentResult.Root.Name.LocalName.ToLower() == "ebicskeymanagementresponse")
            {
                return ParseEbicsKeyManagementResponse();
            }

            throw new Exception(String.Format("Unknown Root-Element <{0}>", xDocumentResult.Root.Name.LocalName));
        }

        private int ParseEbicsKeyManagementResponse()
        {
            string exponentCryptB64 = Config.KeysHiaCryp.GetModulusString(false);
            string modulusCryptB64 = Config.KeysHiaCryp.GetExponentString(false);
            IRSACryptoServiceProvider privateKey = Config.KeysHiaCryp.RsaKeys; // HIA-Keys (private)

            string headerReturnCode;
            string exponentAuthB64;
            string modulusAuthB64;
            string hostId;
            string versionAuth;
            string versionCrypt;
            string modulusCryptB64Received;
            string exponentCryptB64Received;
            bool accepted;
            DateTime receiveEbicsTs;
            DateTime? acceptEbicsTs;

            _specificPlatform.EbicsManager.ParseEbicsKeyManagementResponse(ResponseXml, EbicsNameSpace, exponentCryptB64, modulusCryptB64, privateKey, out headerReturnCode, out hostId, out modulusAuthB64, out exponentAuthB64, out versionAuth,  out modulusCryptB64Received, out exponentCryptB64Received, out versionCrypt, out accepted, out receiveEbicsTs, out acceptEbicsTs);

            // TsAccespted holds the acceptance timestamp as a string, or null when the response
            // gives none.
            var dataTablePartnerKeys = new DataTablePartnerKeys()
            {
                ExponentAuthB64 = exponentAuthB64,
                ExponentCryptB64 = exponentCryptB64Received,
                HostID = hostId,
                ModulusAuthB64 = modulusAuthB64,
                ModulusCryptB64 = modulusCryptB64Received,
                TsAccespted = (acceptEbicsTs != null) ? acceptEbicsTs.ToString() : null,
                TsReceived = receiveEbicsTs,
                VersionAuth = versionAuth,
                VersionCrypt = versionCrypt,
                Accepted = accepted
            };

            // Only a row with the same host and both versions is replaced; rows with other
            // versions for the host stay. Since GetBankKey reads the first row for a host, the new
            // row appended here is what it returns only when no earlier row for that host remains.
            if (Config.DataSetClientConfig.DataTablePartnerKeys.Where(_ =>
                _.HostID == hostId && _.VersionAuth == versionAuth && _.VersionCrypt == versionCrypt).ToArray().Any())
            {
                //Bank keys exist - remove bank keys
                Config.DataSetClientConfig.DataTablePartnerKeys.RemoveAll(_ =>
                    _.HostID == hostId && _.VersionAuth == versionAuth && _.VersionCrypt == versionCrypt);
            }
            Config.DataSetClientConfig.DataTablePartnerKeys.Add(dataTablePartnerKeys);

            return 0;
        }
    }
}
