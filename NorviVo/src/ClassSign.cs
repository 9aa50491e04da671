using System;
using System.IO;
using System.Security.Cryptography;

namespace NorviVo
{
    /// <summary>Class to sign an EBICS message (created by SignerXML) or a normal file.</summary>
    class ClassSign
    {
        protected ClassKeyHandling euKey;
        protected ClassKeyHandling authKey;

        public ClassSign(ClassKeyHandling euKey, ClassKeyHandling authKey)
        {
            this.euKey = euKey;
            this.authKey = authKey;
        }
        #region similar signing methods on different types of input params

        /// <summary>
        /// Actual signing procedure...
        /// </summary>
        /// <param name="DataToSign"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        protected static byte[] HashAndSignBytes(byte[] DataToSign, RSAParameters Key)
        {
            try
            {
                // Every call builds a new RSA object from the given parameters. PKCS#1 v1.5 padding
                // with SHA-256 is used, as in A005.
                RSA rsaCng = RSA.Create();
                rsaCng.ImportParameters(Key);
                return rsaCng.SignData(DataToSign, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (CryptographicException e)
            {
                // Pass the exception
                throw new Exception("Cannot " + System.Reflection.MethodBase.GetCurrentMethod().Name + "(byte[] DataToSign, RSAParameters Key).", e);
            }
            catch
            {
                // A bare throw rethrows anything other than CryptographicException with its stack
                // trace intact.
                throw;
            }
        }

        /// <summary>
        /// For signature version A005 use PKCS1 --- Is used by ClassSignFile and SignerXML!
        /// </summary>
        /// <param name="FileToSign"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        protected static byte[] HashAndSignBytesA005(System.IO.Stream FileToSign, RSAParameters Key)
        {
            try
            {
                RSA rsaCng = RSA.Create();
                rsaCng.ImportParameters(Key);
                // SignData reads the stream to its end while hashing, so the stream position is at
                // the end afterwards.
                return rsaCng.SignData(FileToSign, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (CryptographicException e)
            {
                // Pass the exception
                throw new Exception("Cannot " + System.Reflection.MethodBase.GetCurrentMethod().Name + "(Stream FileToSign, RSAParameters Key)", e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// For signature version A006 use PSS  --- Is used by ClassSignFile and SignerXML!
        /// </summary>
        /// <param name="fileToSign"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected static byte[] HashAndSignBytesA006(System.IO.Stream fileToSign, RSAParameters key)
        {
            try
            {
                RSACng rsaCng = new RSACng();
                rsaCng.ImportParameters(key);

                SHA256Managed sha512 = new SHA256Managed();
                byte[] fileHash = sha512.ComputeHash(fileToSign);
                // The stream is hashed into fileHash first, and SignData then hashes that 32-byte
                // digest again before PSS signing. The A005 path instead hashes the stream only
                // once.
                return rsaCng.SignData(fileHash, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
            }
            catch (CryptographicException e)
            {
                // Pass the exception
                throw new Exception("Cannot HashAndSignBytesA006(Stream FileToSign, RSAParameters Key)", e);
            }
        }
        #endregion

        #region sign XML document
        /// <summary> 
        /// Create the UserSignatureData xml
        /// for EBICS version 2
        /// </summary>
        /// <param name="part">Part number for the XML-Document: 0 = Header + Content, 1 = Header, 2 = Content, 3 = Footer</param>
        /// <param name="signatureVersion">signature version</param>
        /// <param name="signatureValue">Base64 encoded signature value</param>
        /// <param name="partnerId">id of the partner</param>
        /// <param name="userId">id of the customer</param>
        /// <param name="signVersion">right now only A005 or A006 possible</param>
        /// <returns>well formed UserSignatureData XML-Document</returns>
        /// <remarks>
        /// <UserSignatureData xmlns="http://www.ebics.org/S001"
        /// xmlns:xsi = "http://www.w3.org/2001/XMLSchema-instance"
        /// xsi:schemaLocation="http://www.ebics.org/S001 http://www.ebics.org/S001/ebics_signature.xsd">
        /// <OrderSignatureData>
        ///     <SignatureVersion>A005</SignatureVersion>
        ///     <SignatureValue>8TvxoI</SignatureValue>
        ///     <PartnerID>12345678</PartnerID>
        ///     <UserID>87654321</UserID>
        /// </OrderSignatureData>
        /// </UserSignatureData>
        /// </remarks>
        public String CreateSignatureDataXml_V2x(int part, string signatureVersion, string signatureValue, string partnerId, string userId, SignVersion signVersion)
        {
            string xmlpart = string.Empty;

            switch (part)
            {
                case (0):
                    // '°' stands in for a double quote inside the literals, and Replace runs
                    // before string.Format. Placeholders {0} to {3} are filled at the end of the
                    // method, so caller values containing '°' are left untouched.
                    xmlpart = "<?xml version=°1.0° encoding=°UTF-8°?>".Replace('°', '\"') +
                     "<UserSignatureData xmlns=°http://www.ebics.org/S001° ".Replace('°', '\"') +
                     "xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance° ".Replace('°', '\"') +
                     "xsi:schemaLocation=°http://www.ebics.org/S001 http://www.ebics.org/S001/ebics_signature.xsd°>".Replace('°', '\"') +
                     "<OrderSignatureData><SignatureVersion>{0}</SignatureVersion><SignatureValue>{1}</SignatureValue><PartnerID>{2}</PartnerID><UserID>{3}</UserID></OrderSignatureData></UserSignatureData>";
                    break;
                // Parts 1 and 3 return here without formatting or logging. They hold no
                // placeholders, and the A005 verification below runs only for parts 0 and 2.
                case 1:
                    xmlpart = "<?xml version=°1.0° encoding=°UTF-8°?>".Replace('°', '\"') +
                     "<UserSignatureData xmlns=°http://www.ebics.org/S001° ".Replace('°', '\"') +
                     "xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance° ".Replace('°', '\"') +
                     "xsi:schemaLocation=°http://www.ebics.org/S001 http://www.ebics.org/S001/ebics_signature.xsd°>".Replace('°', '\"');
                    return xmlpart;
                case 2:
                    xmlpart = "<OrderSignatureData><SignatureVersion>{0}</SignatureVersion><SignatureValue>{1}</SignatureValue><PartnerID>{2}</PartnerID><UserID>{3}</UserID></OrderSignatureData>";
                    break;
                case 3:
                    xmlpart = "</UserSignatureData>";
                    return xmlpart;
                default:
                    return string.Empty;
            }
            // This debug log writes the Base64 signature value and the partner and user ids.
            ClassLogger.DebugLog("UserSignatureData:\r\n" + string.Format(xmlpart, signVersion.ToString(), signatureValue, partnerId, userId));

            // A005, verification of signature:
            if (signVersion == SignVersion.A005)
            {
                // The signature is checked against a single blank (0x20) using the public part of
                // euKey. The result only reaches the debug log and never changes the returned XML.
                byte[] signatureByteArray = Convert.FromBase64String(signatureValue);
                byte[] fileContentByteArray = new byte[] { 32 };
                RSA rsaCng = RSA.Create();
                RSAParameters euKeyParameters = new RSAParameters();

                byte[] userSigPubKey_Modulus;
                byte[] userSigPubKey_Exponent;
                euKey.GetPubKeyParameter(out userSigPubKey_Modulus, out userSigPubKey_Exponent);

                euKeyParameters.Modulus = userSigPubKey_Modulus;
                euKeyParameters.Exponent = userSigPubKey_Exponent;

                rsaCng.ImportParameters(euKeyParameters);
                Boolean rcBool = rsaCng.VerifyData(fileContentByteArray, signatureByteArray, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

                string fileContentB64 = Convert.ToBase64String(fileContentByteArray);
                string signatureB64 = Convert.ToBase64String(signatureByteArray);
                string pubModB64 = Convert.ToBase64String(userSigPubKey_Modulus);
                string pubExpB64 = Convert.ToBase64String(userSigPubKey_Exponent);

                ClassLogger.DebugLog(string.Format("==============================\r\n\t=== VERIFY A005 ===\r\n\t=============================="));
                ClassLogger.DebugLog(string.Format("Public Modulus: {0}", pubModB64));
                ClassLogger.DebugLog(string.Format("Public Exponent: {0}", pubExpB64));
                ClassLogger.DebugLog(string.Format("File Content: {0}", fileContentB64));
                ClassLogger.DebugLog(string.Format("Signature: {0}", signatureB64));
                ClassLogger.DebugLog("rcBool = rsaCng.VerifyData(fileContentByteArray, signatureByteArray, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);");
                ClassLogger.DebugLog(string.Format("rcBool == {0}", (rcBool ? "true" : "false")));
            }

            // {0} is filled from signVersion, not from the signatureVersion argument, so the
            // SignatureVersion element always matches the enum the signature was made with.
            return string.Format(xmlpart, signVersion.ToString(), signatureValue, partnerId, userId);
        }

        // EBICS V3
        public String CreateSignatureDataXml_V3(int part, string signatureVersion, string signatureValue, string partnerId, string userId, SignVersion signVersion)
        {
            string xmlpart = string.Empty;

            switch (part)
            {
                case 0:
                    xmlpart = "<?xml version=°1.0° encoding=°UTF-8°?>".Replace('°', '\"') +
                     "<UserSignatureData xmlns=°http://www.ebics.org/S002° ".Replace('°', '\"') +
                     "xmlns:ds=°http://www.w3.org/2000/09/xmldsig#° ".Replace('°', '\"') +
                     "xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance° ".Replace('°', '\"') +
                    "xsi:schemaLocation=°http://www.ebics.org/S002 ebics_signature_S002.xsd°>".Replace('°', '\"');
                    // Unlike the V2.x builder, this one formats at once with signVersion. Every
                    // part, including header and footer, is logged before it is returned.
                    xmlpart += string.Format("<OrderSignatureData><SignatureVersion>{0}</SignatureVersion><SignatureValue>{1}</SignatureValue><PartnerID>{2}</PartnerID><UserID>{3}</UserID></OrderSignatureData></UserSignatureData>", signVersion, signatureValue, partnerId, userId);
                    break;
                case 1:
                    xmlpart = "<?xml version=°1.0° encoding=°UTF-8°?>".Replace('°', '\"') +
                     "<UserSignatureData xmlns=°http://www.ebics.org/S002° ".Replace('°', '\"') +
                     "xmlns:ds=°http://www.w3.org/2000/09/xmldsig#° ".Replace('°', '\"') +
                     "xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance° ".Replace('°', '\"') +
                    "xsi:schemaLocation=°http://www.ebics.org/S002 ebics_signature_S002.xsd°>".Replace('°', '\"');
                    break;
                case 2:
                    xmlpart = string.Format("<OrderSignatureData><SignatureVersion>{0}</SignatureVersion>" +
                        "<SignatureValue>{1}</SignatureValue><PartnerID>{2}</PartnerID><UserID>{3}</UserID></OrderSignatureData>",
                        signVersion, signatureValue, partnerId, userId);
                    break;
                case 3:
                    xmlpart = "</UserSignatureData>";
                    break;
                default:
                    return string.Empty;
            }

            // All four parts are logged here, including parts 1 and 3, which the V2.x builder
            // returns without logging.
            ClassLogger.DebugLog(string.Format("UserSignatureData (Part code: {0}):\r\n", part) + xmlpart);

            return xmlpart;
        }
        #endregion
    }

    /// <summary>Class that provides functions for signature creation from a file.</summary>
    class ClassSignFile: ClassSign
    {
        private string ebicsVersion;
        private const string SignatureVersion = "A005";

        /// <summary>
        /// cryptKey is accepted but not stored. Only the signing and authentication keys reach the
        /// base class.
        /// </summary>
        public ClassSignFile(ClassKeyHandling euKey, ClassKeyHandling authKey, ClassKeyHandling cryptKey, string ebicsVersion):
            base(euKey, authKey)
        {
            this.ebicsVersion = ebicsVersion;
        }

        private string SignFile(string filename, SignVersion signVersion)
        {
            // StepNumber records the last step reached and goes into the wrapping exception text.
            // For example, "Cannot SignFile (40)" means the failure came from the A005/A006
            // signing call, and 37 means the private key export failed.
            int StepNumber = 24;
            byte[] signResult = null;
            try
            {
                StepNumber = 28;
                if (!System.IO.File.Exists(filename)) throw new System.IO.FileNotFoundException("File not found.", filename);
                StepNumber = 32;
                // The stream is disposed at the end of this using block, before the null check on
                // signResult. Any failure inside is rewrapped with the current StepNumber.
                using (System.IO.Stream stream = new ClassFilteredStream(new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read), "\r\n\x1A"))
                {
                    StepNumber = 35;
                    if (stream == null) throw new Exception(string.Format("Cannot open file '{0}'.", filename));
                    StepNumber = 37;
                    // ExportParameters(true) includes the private exponent and CRT values. A key
                    // that cannot be exported throws here (step 37).
                    RSAParameters key = euKey.RsaKeys.ExportParameters(true);
                    StepNumber = 40;
                    if (signVersion == SignVersion.A005)
                        signResult = HashAndSignBytesA005(stream, key);
                    else
                        signResult = HashAndSignBytesA006(stream, key);
                    StepNumber = 45;
                }
                StepNumber = 47;
                if (signResult == null) throw new Exception("'signResult' is null.");
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Cannot SignFile ({0})", StepNumber), ex);
            }
            return Convert.ToBase64String(signResult);
        }

        /// <summary>Get the SignatureData XML string in the specified version.</summary>
        /// <param name="part">Part number for the XML-Document: 0 = Header + Content, 1 = Header, 2 = Content, 3 = Footer</param>
        public string GetFileSignatureDataDoc(int part, string toSignFilename, string partnerId, string userId, SignVersion signVersion)
        {
            // An ordinal-looking string comparison picks the layout. "H003" and "H004" compare at
            // or below "H004" and get the version 2.x S001 XML, while "H005" compares above it and
            // gets the version 3 S002 XML.
            if (ebicsVersion.CompareTo("H004") <= 0)
            {
                return CreateSignatureDataXml_V2x(part, SignatureVersion, SignFile(toSignFilename, signVersion), partnerId, userId, signVersion);
            }
            return CreateSignatureDataXml_V3(part, SignatureVersion, SignFile(toSignFilename, signVersion), partnerId, userId, signVersion);
        }

        /// <summary>Get the complete SignatureData XML string in the specified version.</summary>
        public string GetFileSignatureDataDoc(string toSignFilename, string partnerId, string userId, SignVersion signVersion)
        {
            if (ebicsVersion.CompareTo("H004") <= 0)
            {
                return CreateSignatureDataXml_V2x(0, SignatureVersion, SignFile(toSignFilename, signVersion), partnerId, userId, signVersion);
            }
            return CreateSignatureDataXml_V3(0, SignatureVersion, SignFile(toSignFilename, signVersion), partnerId, userId, signVersion);
        }

        /// <summary>
        /// Returns the SHA256 hash of a single blank (0x20) as Base64 encoded String.
        /// </summary>
        /// <returns></returns>
        internal string GetHashOfOneBlank()
        {
            try
            {
                SHA256Managed sha512 = new SHA256Managed();
                // The SHA-256 of the single byte 0x20 is returned as Base64.
                MemoryStream x20Stream = new MemoryStream(new byte[] { 0x20 });
                return Convert.ToBase64String(sha512.ComputeHash(x20Stream));
            }
            catch (CryptographicException e)
            {
                throw new Exception("Cannot GetHashOfOneBlank()", e);
            }
        }

        /// <summary>
        /// Returns a single blank (0x20) as Base64 encoded String.
        /// </summary>
        /// <returns></returns>
        internal string GetOneBlankByteArray()
        {
            // A single 0x20 byte in Base64 is "IA==".
            return Convert.ToBase64String(new byte[] { 0x20 });
        }

        /// <summary>
        /// Generate Data for Versions A005, A006
        /// </summary>
        /// <param name="partnerId"></param>
        /// <param name="userId"></param>
        /// <param name="signVersion">EBICS Signing version for V2 and V3 can be only A005 or A006! Vers. A004 not allowed in Signing process!</param>
        /// <param name="fileHashOrContent">Base64 encoded file hash or file content</param>
        /// <param name="hostId">Host Identification from KeyRingManager or INI/HIA/HPB</param>
        /// <param name="isFileContent">true if fileHashOrContent holds the file content</param>
        /// <returns></returns>
        public string GetFileSignatureDataDoc(string partnerId, string userId, SignVersion signVersion, string fileHashOrContent, string hostId, bool isFileContent = false)
        {
            if (ebicsVersion.CompareTo("H004") <= 0)
            {
                return CreateSignatureDataXml_V2x(0, SignatureVersion, SignFileHash(fileHashOrContent, signVersion, hostId, partnerId, isFileContent), partnerId, userId, signVersion);
            }
            return CreateSignatureDataXml_V3(0, SignatureVersion, SignFileHash(fileHashOrContent, signVersion, hostId, partnerId, isFileContent), partnerId, userId, signVersion);
        }

        // The same method as SignFile but string as input instead data stream
        private string SignFileHash(string fileHashOrContent, SignVersion signVersion, string hostId, string partnerId, bool isFileContent)
        {
            // sign filecontent
            byte[] signResult = null;

            if (signVersion == SignVersion.A005)
            {
                signResult = SignBytesA005(fileHashOrContent, euKey.RsaKeys.ExportParameters(true), isFileContent);
            }
            else
            {
                signResult = SignBytesA006(fileHashOrContent, euKey.RsaKeys.ExportParameters(true));
            }
            return Convert.ToBase64String(signResult);
        }

        /// <summary>
        /// Actual signing procedure in case of changed order data!
        /// </summary>
        /// <param name="fileHashB64">Byte-Array in Base64 representation of SHA256 Hash of reduced or full file based on value of EBICSVersion variable (V2/V3)</param>
        /// <param name="key">RSA parameters of key</param>
        /// <returns>Signature in a Byte-Array</returns>
        protected static byte[] SignBytesA006(string fileHashB64, RSAParameters key)
        {
            try
            {
                RSACng rsaCng = new RSACng();
                rsaCng.ImportParameters(key);
                // SignData hashes the decoded bytes with SHA-256 before PSS padding, so whatever
                // the Base64 string decodes to is hashed once more here.
                return rsaCng.SignData(Convert.FromBase64String(fileHashB64), HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
            }
            catch (CryptographicException e)
            {
                // Pass the exception
                throw new Exception("Cannot SignBytesA006(string fileHash, RSAParameters Key)", e);
            }
            catch
            {
                throw;
            }
        }

        #region MESSAGE DIGEST COMPUTATION
        public static byte[] Debug_ComputeSHA256Hash(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            using (SHA256 sha256 = new SHA256Managed())
            {
                byte[] res = sha256.ComputeHash(data);
                // Clear releases the hash state before the using block disposes the object.
                sha256.Clear();
                return res;
            }
        }
        #endregion

        /// <summary>
        /// Actual signing procedure in case of changed order data!
        /// </summary>
        /// <param name="fileContentB64OrHashB64">Base64 encoded file content or SHA256 hash</param>
        /// <param name="key">RSA parameters of key</param>
        /// <param name="isFileContent">true if the content is given, false if the hash is given</param>
        /// <returns></returns>
        private byte[] SignBytesA005(string fileContentB64OrHashB64, RSAParameters key, bool isFileContent)
        {
            try
            {
                RSA rsaCng = RSA.Create();
                rsaCng.ImportParameters(key);

                if (isFileContent)
                    return rsaCng.SignData(Convert.FromBase64String(fileContentB64OrHashB64), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

                byte[] fileHashB64 = Convert.FromBase64String(fileContentB64OrHashB64);
                // SignHash does not hash again, so the decoded Base64 must already be the 32-byte
                // SHA-256 digest (44 Base64 characters). For content, SignData above computes the
                // SHA-256 itself.
                return rsaCng.SignHash(fileHashB64, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (CryptographicException e)
            {
                // Pass the exception
                throw new Exception("Cannot SignBytesA005(string fileContentB64OrHashB64, RSAParameters Key)", e);
            }
            catch
            {
                throw;
            }
        }
    }
}
