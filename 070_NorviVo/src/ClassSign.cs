using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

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

    class ClassTestEbicsMessage1
    {
        /// <summary>
        /// These fields are static and shared by every instance. Constructing another
        /// ClassTestEbicsMessage1 replaces the message, the root name, the version and the counters
        /// for all instances.
        /// </summary>
        private static string origEbicsMessage;
        private static string rootNodeName = string.Empty;
        private DataSetTestXml1 dataSetTestXml1;
        private readonly bool isClassTestEbicsMessage1Active;
        private readonly bool displayErrorsOnly;
        private static string ebicsVersion = string.Empty;
        private bool analyseValid;
        private bool noError;
        private bool noWarning;
        private Exception lastException;
        private static string xsdPartialPath = string.Empty;
        private static string xsdSourceFile = string.Empty;
        private static string xsdDSigCoreSchemaFile = string.Empty;
        private static int xmlValidationErrors = 0;
        private static int xmlValidationWarnings = 0;
        private enum TestType
        {
            StateBeforTests, IsValidXml, CanFindRootElement, ValidateXml
        }

        public ClassTestEbicsMessage1(string ebicsMessage)
        {
            // Validation is active only when InternXsdValidation is exactly "true", which is
            // case-sensitive. If that key is missing, DisplayErrorsOnly is not read and stays
            // false.
            object AppSettingsValue = System.Configuration.ConfigurationManager.AppSettings["InternXsdValidation"];
            if (AppSettingsValue != null)
            {
                isClassTestEbicsMessage1Active = (AppSettingsValue.ToString() == "true");
                AppSettingsValue = System.Configuration.ConfigurationManager.AppSettings["DisplayErrorsOnly"];
                displayErrorsOnly = (AppSettingsValue != null && AppSettingsValue.ToString() == "true");
            }
            else
                isClassTestEbicsMessage1Active = false;

            origEbicsMessage = ebicsMessage;
        }

        public bool IsClassTestEbicsMessage1Active()
        {
            return isClassTestEbicsMessage1Active;
        }

        public string GetRootElementName(bool throwExceptionIfError)
        {
            if (throwExceptionIfError && string.IsNullOrEmpty(rootNodeName))
                throw new Exception("Root element is not found/known.");
            return rootNodeName;
        }

        public void GetDetailedState(out bool boolAnalyseValid, out bool withError, out bool withWarning, out Exception lastException, out uint validationListErrorsCount, out uint validationListWarningsCount)
        {
            // When validation is inactive, every output is zero, false or null, so callers see no
            // state at all.
            if (!isClassTestEbicsMessage1Active)
            {
                boolAnalyseValid = false;
                withError = false;
                withWarning = false;
                lastException = null;
                validationListErrorsCount = 0;
                validationListWarningsCount = 0;
                return;
            }
            // withError and withWarning are forced to true when analysis was not valid.
            // lastException is reported only while analyseValid is true.
            boolAnalyseValid = this.analyseValid;
            withError = (!this.analyseValid || !noError);
            withWarning = (!this.analyseValid || !noWarning);
            lastException = analyseValid ? this.lastException : null;
            validationListErrorsCount = Convert.ToUInt32(xmlValidationErrors);
            validationListWarningsCount = Convert.ToUInt32(xmlValidationWarnings);
        }

        public string GetXmlValidationMessage(bool getError, int index)
        {
            if (!isClassTestEbicsMessage1Active)
                return string.Empty;
            if (!analyseValid)
                throw new Exception("Invalid call of GetXmlValidationMessage() without having calles AnalyseMessage().");
            // && binds tighter than ||, so each index is checked only against the counter of the
            // list that was requested.
            if (getError && index >= xmlValidationErrors || !getError && index >= xmlValidationWarnings)
                throw new ArgumentException("Index out of range.", "index");

            // A document that failed to load never creates the data set, so a fixed text is
            // returned instead of a lookup.
            if (dataSetTestXml1 == null)
                return "Request/Result seems to be not an XML (XML reader cannot read the data.)";

            string[] messages = null;
            if (getError)
            {
                if (dataSetTestXml1.TableValidationErrors.Rows.Count == 0)
                    throw new Exception("No data found.");
                // Row IDs are the counter values at insertion time (0, 1, 2, ...), so each valid
                // index matches exactly one row.
                messages = (from e in dataSetTestXml1.TableValidationErrors where e.ID == index select e.Message).ToArray<string>();
            }
            else
            {
                if (dataSetTestXml1.TableValidationWarnings.Rows.Count == 0)
                    throw new Exception("No data found.");
                messages = (from e in dataSetTestXml1.TableValidationWarnings where e.ID == index select e.Message).ToArray<string>();
            }
            if (messages.Length != 1)
                throw new Exception(string.Format("Unexpected query result. Expected records: 1 instead of {0} recoord(s).", messages.Length));
            return messages[0];
        }

        public bool AnalyseMessage()
        {
            if (!isClassTestEbicsMessage1Active)
                return true;

            // analyseValid is set before parsing, so it stays true even when parsing fails below.
            // After any AnalyseMessage call on an active instance, GetXmlValidationMessage no
            // longer rejects the call.
            analyseValid = true;

            XmlDocument ebicsDoc = new XmlDocument();
            try
            {
                ebicsDoc.LoadXml(origEbicsMessage);
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            XmlNode rootNode = null;
            try
            {
                // The message must start with an XML declaration. The first element after it is
                // taken as root, and comments and whitespace in between are skipped.
                if (ebicsDoc.FirstChild == null)
                    throw new Exception("Xml without FirstChild (XmlDeclaration).");
                if (ebicsDoc.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
                    throw new Exception("Xml FirstChild is not XmlDeclaration.");
                if (ebicsDoc.FirstChild.NextSibling == null)
                    throw new Exception("Xml without FirstSibling of XmlDeclaration.");
                rootNode = ebicsDoc.FirstChild.NextSibling;
                while (rootNode.NodeType != XmlNodeType.Element)
                {
                    if (rootNode.NextSibling == null)
                        throw new Exception("Xml without root element.");
                    rootNode = rootNode.NextSibling;
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            // rootNodeName is kept even if validation fails below, so GetRootElementName and the
            // log file name still use it.
            rootNodeName = rootNode.LocalName;
            try
            {
                // Only these six root elements are schema-checked. Any other root is reported as
                // an unknown message type through lastException.
                switch (rootNodeName)
                {
                    case "ebicsUnsecuredRequest":
                    case "ebicsUnsignedRequest":
                    case "ebicsNoPubKeyDigestsRequest":
                    case "ebicsKeyManagementResponse":
                    case "ebicsRequest":
                    case "ebicsResponse":
                        XmlValidateEbicsMessage(rootNodeName, ebicsDoc);
                        break;
                    default:
                        throw new Exception(string.Format("Unknown EBICS message type '{0}'.", rootNodeName));
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }
            // This line is reached only when the root is known and schema validation reported no
            // error.
            noError = true;
            return noError;
        }

        // see: https://msdn.microsoft.com/en-us/library/aa468557.aspx
        private void XmlValidateEbicsMessage(string rootNodeName, XmlDocument ebicsDoc)
        {
            // This reads the namespace of the node after the declaration, or of the first child if
            // nothing follows it. The indexer then finds the root by local name and that
            // namespace.
            string rootNodeNamespace = (ebicsDoc.FirstChild.NextSibling == null ? ebicsDoc.FirstChild : ebicsDoc.FirstChild.NextSibling).NamespaceURI;
            XmlElement el = ebicsDoc[rootNodeName, rootNodeNamespace];
            // The root's Version attribute chooses the xsd folder under the executable directory.
            // Only H003, H004 and H005 are accepted.
            if (!el.HasAttribute("Version")) throw new Exception("Version attribute missing.");

            ebicsVersion = el.GetAttribute("Version");
            string ebicsSchemeFileName = string.Empty;
            string ebicsSchemeDSigCoreSchemaDSigFileName = string.Empty;
            switch (ebicsVersion)
            {
                case "H003":
                    xsdPartialPath = @"xsd\EBICS_H003";
                    ebicsSchemeFileName = "ebics.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                case "H004":
                    xsdPartialPath = @"xsd\EBICS_H004";
                    ebicsSchemeFileName = "ebics_H004.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                case "H005":
                    xsdPartialPath = @"xsd\EBICS_H005";
                    ebicsSchemeFileName = "ebics_H005.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                default: throw new Exception("Unkown EBICS version '" + ebicsVersion + "' found.");
            }

            string directoryName = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).DirectoryName;

            xsdSourceFile = System.IO.Path.Combine(directoryName, xsdPartialPath, ebicsSchemeFileName);
            if (!System.IO.File.Exists(xsdSourceFile))
                throw new Exception("Cannot find file '" + xsdSourceFile + "'.");

            xsdDSigCoreSchemaFile = System.IO.Path.Combine(directoryName, xsdPartialPath, ebicsSchemeDSigCoreSchemaDSigFileName);
            if (!System.IO.File.Exists(xsdDSigCoreSchemaFile))
                throw new Exception("Cannot find file '" + xsdDSigCoreSchemaFile + "'.");

            bool hasAttributeXmlns = false;
            bool hasAttributeXmlnsDS = false;
            bool hasAttributeXmlnsXsi = false;
            if (el.HasAttributes)
            {
                for (int ii = 0; ii < el.Attributes.Count; ii++)
                {
                    // Matching is by the literal attribute name, so a prefix other than "ds" or
                    // "xsi" does not count, and the default declaration is added again.
                    switch (el.Attributes.Item(ii).Name)
                    {
                        case "xmlns":
                            hasAttributeXmlns = true;
                            break;
                        case "xmlns:ds":
                            hasAttributeXmlnsDS = true;
                            break;
                        case "xmlns:xsi":
                            hasAttributeXmlnsXsi = true;
                            break;
                    }
                }
            }
            // Missing namespace declarations are added to the in-memory document only. The
            // original message string that is logged later stays unchanged.
            if (hasAttributeXmlns == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns");
                newAttribute.Value = ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion);
                el.Attributes.Append(newAttribute);
            }
            if (hasAttributeXmlnsDS == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns:ds");
                newAttribute.Value = "http://www.w3.org/2000/09/xmldsig#";
                el.Attributes.Append(newAttribute);
            }
            if (hasAttributeXmlnsXsi == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns:xsi");
                newAttribute.Value = "http://www.w3.org/2001/XMLSchema-instance";
                el.Attributes.Append(newAttribute);
            }

            string lastReadSchemaFilename = string.Empty;
            try
            {
                lastReadSchemaFilename = xsdDSigCoreSchemaFile;
                XmlTextReader readerXmlDSigCore = new XmlTextReader(xsdDSigCoreSchemaFile);
                // A null XmlResolver keeps the reader from fetching external resources, while
                // DtdProcessing.Parse still lets a schema file carry a DOCTYPE.
                readerXmlDSigCore.XmlResolver = null;
                readerXmlDSigCore.DtdProcessing = DtdProcessing.Parse;
                // The signature core schema is added before the EBICS schema, so the ds: types the
                // EBICS schema refers to are already present.
                ebicsDoc.Schemas.Add("http://www.w3.org/2000/09/xmldsig#", readerXmlDSigCore);

                lastReadSchemaFilename = xsdSourceFile;
                XmlTextReader readerEbics = new XmlTextReader(xsdSourceFile);
                readerEbics.XmlResolver = null;
                readerEbics.DtdProcessing = DtdProcessing.Parse;
                ebicsDoc.Schemas.Add(ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion), readerEbics);
            }
            catch (Exception ex)
            {
                // lastReadSchemaFilename names whichever of the two schema files was being read
                // when loading failed.
                throw new Exception("Cannot load XmlScheme from file '" + lastReadSchemaFilename + "'.", ex);
            }

            try
            {
                System.Xml.Schema.ValidationEventHandler eventHandler = new System.Xml.Schema.ValidationEventHandler(ValidationEventHandler);
                dataSetTestXml1 = new DataSetTestXml1();
                // The counters are reset and a fresh data set is created right before Validate,
                // because the handler uses the counters as row IDs.
                xmlValidationErrors = xmlValidationWarnings = 0;
                // Errors and warnings arrive through the handler rather than as exceptions. An
                // exception here comes from the validation itself, not from a schema violation.
                ebicsDoc.Validate(eventHandler);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot validate XmlDocument.", ex);
            }

            // Warnings alone do not fail the analysis. Any error count above zero throws, and
            // AnalyseMessage turns that into false.
            noWarning = (xmlValidationWarnings == 0);
            if (xmlValidationErrors > 0)
                throw new Exception(string.Format("Validation Errors: Detected {0} errors and {1} warnings.", xmlValidationErrors, xmlValidationWarnings));
        }

        private void ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case System.Xml.Schema.XmlSeverityType.Error:
                    // The counter is used as the row ID before it is incremented, so IDs run from
                    // 0 to count minus 1.
                    DataSetTestXml1.TableValidationErrorsRow er = dataSetTestXml1.TableValidationErrors.NewTableValidationErrorsRow();
                    er.ID = xmlValidationErrors;
                    er.Message = e.Message;
                    dataSetTestXml1.TableValidationErrors.AddTableValidationErrorsRow(er);
                    xmlValidationErrors++;
                    break;
                case System.Xml.Schema.XmlSeverityType.Warning:
                    DataSetTestXml1.TableValidationWarningsRow wr = dataSetTestXml1.TableValidationWarnings.NewTableValidationWarningsRow();
                    wr.ID = xmlValidationWarnings;
                    wr.Message = e.Message;
                    dataSetTestXml1.TableValidationWarnings.AddTableValidationWarningsRow(wr);
                    xmlValidationWarnings++;
                    break;
            }
        }

        internal void DisplayDebugResult(string msgBoxTitle)
        {
            // Rules: [If this class is not used (assembly value) => return]
            //        If error-only and no error => return

            if (!isClassTestEbicsMessage1Active)
                return;
            Exception lastException;
            bool boolAnalyseValid;
            bool withError;
            bool withWarning;
            uint validationListErrorsCount, validationListWarningsCount;
            GetDetailedState(out boolAnalyseValid, out withError, out withWarning, out lastException, out validationListErrorsCount, out validationListWarningsCount);
            // With DisplayErrorsOnly, a message that passed validation shows no dialog, even if it
            // has warnings.
            if (displayErrorsOnly && noError)
                return;

            string msg = string.Format("Message is: {0}\r\n", noError ? "OK" : "NOT OK");
            msg += string.Format("\r\n" + "Has Errors: {0}" + "\r\n", withError ? "YES !" : "no");
            msg += string.Format("Has Warnings: {0}" + "\r\n", withWarning ? "YES !" : "no");
            // 'H004' is labelled V 2.5 and 'H005' V 3.0 in the dialog. H003 has no label.
            msg += string.Format("EBICS Version: {0}" + "\t" + "('H004':V 2.5; 'H005': V 3.0)", ebicsVersion);
            if (lastException != null)
                msg += string.Format("\r\n" + "\r\n" + "Last Exception:" + "\r\n" + "{0}", lastException.ToString());
            if (validationListErrorsCount > 0 || validationListWarningsCount > 0)
            {
                msg += string.Format("\r\n" + "\r\n" + "# of validation errors: {0}" + "\r\n" + "# of validation warnings: {1}", validationListErrorsCount, validationListWarningsCount);
                if (validationListErrorsCount > 0)
                {
                    msg += "\r\n" + "\r\n" + "Validation Errors:";
                    for (int ii = 0; ii < validationListErrorsCount; ii++)
                        msg += string.Format("\r\n" + "\t{0}\t{1}", ii, GetXmlValidationMessage(true, ii));
                }
                if (validationListWarningsCount > 0)
                {
                    msg += "\r\n" + "\r\n" + "Validation Warnings:";
                    for (int ii = 0; ii < validationListWarningsCount; ii++)
                        msg += string.Format("\r\n" + "\t{0}\t{1}", ii, GetXmlValidationMessage(false, ii));
                }
            }
            // The icon is Error when validation did not pass, Warning when it passed with
            // warnings, and Information otherwise. Answering No ends the method without writing a
            // file.
            if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(msg + "\r\n- - - - - - - \r\nShow this XML?", msgBoxTitle,
                MessageBoxButtons.YesNo, noError ? (validationListWarningsCount == 0 ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Warning) : System.Windows.Forms.MessageBoxIcon.Error))
                return;

            string finalInputXmlLogDir = Path.Combine(new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).DirectoryName, "log");
            if (!Directory.Exists(finalInputXmlLogDir)) Directory.CreateDirectory(finalInputXmlLogDir);
            string filenamePattern = Path.Combine(finalInputXmlLogDir, @"EBICS.{0}.{1}.Xml");
            string tmpLogName = string.Empty;
            // The first unused number is taken, so files are named EBICS.<root>.000.Xml, 001, and
            // so on. Past 999, ToString("000") gives four digits.
            for (int ii = 0; ; ii++)
            {
                tmpLogName = string.Format(filenamePattern, rootNodeName, ii.ToString("000"));
                if (!File.Exists(tmpLogName)) break;
            }
            try
            {
                // The original message text is written, not the document with added namespace
                // declarations. Write errors are ignored and the file is still opened below.
                using (StreamWriter w = new StreamWriter(tmpLogName, false))
                {
                    w.Write(origEbicsMessage);
                    w.Close();
                    w.Dispose();
                }
            }
            catch (Exception)
            {
            }
            System.Diagnostics.Process assocApp = new System.Diagnostics.Process();
            assocApp.StartInfo.FileName = tmpLogName;
            // Starting a Process with a file name opens the file with the application registered
            // for its extension.
            assocApp.Start();
        }
    }
}
