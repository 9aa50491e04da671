/*
 * Holds the signature, authentication and encryption key holders. Builds the UserSignatureData XML
 * that carries an order's signature version, signature value, partner ID and user ID.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto
{
	class Sign
    {
        protected KeyHandling euKey;
        protected KeyHandling authKey;
        protected KeyHandling cryptKey;
        public Sign(KeyHandling euKey, KeyHandling authKey, KeyHandling cryptKey)
        {
            this.euKey = euKey;
            this.authKey = authKey;
            this.cryptKey = cryptKey;
        }


        /// <summary>
        /// Values go into the template through string.Format as they are, without XML escaping, so
        /// callers must pass text that is valid XML content. The '°' characters are replaced by
        /// double quotes, which keeps the literal free of escaped quotes. The declaration says
        /// UTF-8, but the result is returned as a .NET string.
        /// </summary>
        public string CreateSignatureDataDocument(string signatureVersion, string signatureValue, string partnerId, string userId)
        {
            return string.Format(
                "<?xml version=°1.0° encoding=°UTF-8°?>".Replace('°', '"') +
                "<UserSignatureData xmlns=°http://www.ebics.org/S001° ".Replace('°', '"') +
                "xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance° ".Replace('°', '"') +
                "xsi:schemaLocation=°http://www.ebics.org/S001 http://www.ebics.org/S001/ebics_signature.xsd°>".Replace('°', '"') +
                "<OrderSignatureData><SignatureVersion>{0}</SignatureVersion><SignatureValue>{1}</SignatureValue><PartnerID>{2}</PartnerID><UserID>{3}</UserID></OrderSignatureData></UserSignatureData>",
                signatureVersion,
                signatureValue,
                partnerId,
                userId
              );
        }
    }
}
