/*
 * Parses EBICS XML responses for downloads, key management and uploads. Each method returns an int
 * and fills many ref or out fields. The download and upload parsers take ref parameters, so
 * callers pass in current values that the parse can overwrite. The key-management parser uses out
 * parameters, which are always assigned on a normal return.
 */
using System;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IXEbicsManager
    {
        /// <summary>
        /// The HIA crypt key arrives both as modulus and exponent strings and as an RSA provider,
        /// next to a separate exponent and modulus byte pair. The segment fields report the count,
        /// the current number and whether this is the last segment.
        /// </summary>
        int ParseDownloadEbicsResponse(
            string responseXml,
            string ebicsNameSpace,
            string expectedEncoding,
            string hostId,
            byte[] exponent,
            byte[] modulus,
            string keysHiaCrypModulusString,
            string keysHiaCrypExponentString,
            IRSACryptoServiceProvider keysHiaCrypRsaKeys,
            ref string resultHeaderReturnCode,
            ref string resultHeaderReportText,
            ref string resultBodyReturnCode,
            ref string resultTransactionId,
            ref string resultTransactionPhase,
            ref int resultNumSegments,
            ref int resultSegmentNumber,
            ref bool resultIsLastSegment,
            ref string resultOrderData,
            ref string signProofString);

        /// <summary>
        /// tsAccespted is nullable while tsReceived is not. Authentication and crypt keys each come
        /// with a base64 modulus, an exponent and a version.
        /// </summary>
        int ParseEbicsKeyManagementResponse(
            string responseXml,
            string ebicsNameSpace,
            string keysHiaCrypModulusString,
            string keysHiaCrypExponentString,
            IRSACryptoServiceProvider keysHiaCrypRsaKeys,
            out string xmlFragment,
            out string hostId,
            out string modulusAuthB64,
            out string exponentAuthB64,
            out string versionAuth,
            out string modulusCryptB64,
            out string exponentCryptB64,
            out string versionCrypt,
            out bool accepted,
            out DateTime tsReceived,
            out DateTime? tsAccespted);

        /// <summary>
        /// Fills only the header and body return codes and the transaction fields, with no segment
        /// or order data.
        /// </summary>
        int ParseUploadEbicsResponse(
            string responseXml,
            string ebicsNameSpace,
            ref string resultHeaderReturnCode,
            ref string resultHeaderReportText,
            ref string resultBodyReturnCode,
            ref string resultTransactionId,
            ref string resultTransactionPhase);
    }
}
