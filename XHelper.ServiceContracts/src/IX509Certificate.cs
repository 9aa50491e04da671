namespace XHelper.ServiceContracts
{
    /// <summary>
    /// Certificate facade; SetPassword must come before Sign, since signing needs the private key.
    /// </summary>
    public interface IX509Certificate
    {
        string GetFilename();

        string GetIssuerName();

        string GetSerialNumber();

        string GetSki();

        string GetSubjectName();

        string GetClr();

        /// <summary>
        /// Checks the signature against the exact original text, so any change to it fails
        /// verification.
        /// </summary>
        bool VerifySignature(string originalText, byte[] signature);

        byte[] Sign(string originalText);

        string GetCertificateBase64();

        void SetPassword(string pwd);

        /// <summary>
        /// For Backup and Restore purposes.
        /// Max 128 chars. Should Sparate into parts if longer
        /// and warn for security that private part
        /// requires also the password and
        /// the cert must be changed if password is changed
        /// Now password is required just to Sign and Decrypt,
        /// but not to implport
        /// </summary>
        /// <returns>
        /// base64encoded string:
        /// 1) base64 encoded
        /// 2) prefixed by Crypto Cert delimiter "!#CRYPTO!#"
        /// 3) followed by public part delimiter PUB!#
        /// 4) -- Public part of the certificate
        /// ... ...
        /// 5) Followed by private part inside tags like in DIGIPASS !#PRV!#
        ///    (which may be encoded with a second password)
        /// 6) ...
        /// 7) Oher Private parts required to handle the cert (password, ... )
        /// 8) Followed by final tag !#CRYPTO!#</returns>
        string GetBazoogaString();
    }
}
