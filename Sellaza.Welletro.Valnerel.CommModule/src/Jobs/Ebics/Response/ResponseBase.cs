/*
 * Gives response parsers the raw response XML, the client configuration and the EBICS namespace
 * for the version, plus GetBankKey to read stored bank public-key parts. LoadResponseXml swaps in
 * another response while keeping the configuration and namespace chosen at construction.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics;
using System;
using System.Linq;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Response
{
    public class ResponseBase
    {
        protected string EbicsNameSpace;
        protected const string EbicsDigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
        protected const string DsNameSpace = "http://www.w3.org/2000/09/xmldsig#";
        protected const string XmldsiGsharp = "http://www.w3.org/2000/09/xmldsig#";
        /// <summary>
        /// Passed by reference to the platform download parser, which can fill it.
        /// </summary>
        public string SignProofString = string.Empty;

        protected string ResponseXml;
        protected ClientConfiguration Config;
        protected string EbicsVersion;

        public ResponseBase(string responseXml, ClientConfiguration config, string ebicsVersion)
        {
            ResponseXml = responseXml;
            Config = config;
            EbicsVersion = ebicsVersion;
            EbicsNameSpace = EbicsNameSpaces.GetEbicsXmlns(ebicsVersion);
        }

        public void LoadResponseXml(string responseXml)
        {
            ResponseXml = responseXml;
        }

        /// <summary>
        /// Uses the first stored key row for hostId and decodes the selected base64 part. It throws
        /// when no row exists or the part is empty; BancsPubAuth and BancsPubCrypt match no case,
        /// so they also end in that exception. A leading zero byte is dropped only for 257- or
        /// 129-byte values, so 257 bytes starting with 0x00 become 256; all other lengths are
        /// returned as stored.
        /// </summary>
        protected byte[] GetBankKey(string hostId, RsaKeyType rsaKeyType)
        {
            DataTablePartnerKeys[] partnerKeys =
                Config.DataSetClientConfig.DataTablePartnerKeys.Where(pk => pk.HostID == hostId).ToArray();
            if (partnerKeys.Length == 0)
            {
                throw new Exception(string.Format("No keys for HostId '{0}' found.", hostId));
            }
            string searchedB64String = String.Empty;
            switch (rsaKeyType)
            {
                case RsaKeyType.PublicAuthExp:
                    searchedB64String = partnerKeys[0].ExponentAuthB64;
                    break;

                case RsaKeyType.PublicAuthModulus:
                    searchedB64String = partnerKeys[0].ModulusAuthB64;
                    break;

                case RsaKeyType.PublicCryptExp:
                    searchedB64String = partnerKeys[0].ExponentCryptB64;
                    break;

                case RsaKeyType.PublicCryptModulus:
                    searchedB64String = partnerKeys[0].ModulusCryptB64;
                    break;
            }

            if (string.IsNullOrEmpty(searchedB64String))
            {
                throw new Exception(string.Format("No keys for HostId '{0}' found. (Invalid 'searchedB64string')", hostId));
            }
            byte[] searchedKey = Convert.FromBase64String(searchedB64String);
            if ((searchedKey[0] == 0) && ((searchedKey.Length == 257) || (searchedKey.Length == 129)))
            {
                //For the public key of 2048 bit length: EBICS response format should contain the 256 significant bytes 
                //and not be prefixed with a redundant zero bye "00000100"
                searchedKey = searchedKey.Skip(1).ToArray();
            }
            return searchedKey;
        }

        protected enum RsaKeyType
        {
            BancsPubAuth,
            BancsPubCrypt,
            PublicAuthExp,
            PublicAuthModulus,
            PublicCryptExp,
            PublicCryptModulus
        }
    }

}
