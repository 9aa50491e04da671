/*
 * Parses an EBICS response into an XmlDocument and gives derived response classes shared helpers
 * to check the bank's XML signature, fetch the bank's RSA keys, hash a public key and decrypt RSA
 * and AES payloads. The constructor or LoadResponseXml must load the document first, because
 * CheckAuthSignature verifies the whole responseDoc, not just the fragment passed in. Key lookups
 * read the partner key table of configUser for a given host ID. CheckAuthSignature checks the
 * algorithm URIs, loads the bank authentication key through GetBankKey and then verifies the
 * digest and the signature. It records the failing signed string in SignProofString.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NorviVo
{
    internal class ClassResponseBase
    {
        /// <summary>
        /// Selects which Base64 field GetBankKey decodes. Only the four Public* members have a case
        /// in its switch, so asking for a Bancs* member leaves the search string empty and raises
        /// the "Invalid 'searchedB64string'" exception.
        /// </summary>
        protected enum RsaKeyType
        {
            BancsPubAuth,
            BancsPubCrypt,
            PublicAuthExp,
            PublicAuthModulus,
            PublicCryptExp,
            PublicCryptModulus
        }

        protected string           ebicsVersion;
        protected string           ebicsNameSpace;

        /// <summary>
        /// Compared against the lower-cased DigestMethod Algorithm attribute, so it must stay all
        /// lower case for the match to succeed.
        /// </summary>
        protected readonly string  EbicsDigestMethod    ="http://www.w3.org/2001/04/xmlenc#sha256";
        protected const string     DsNameSpace          ="http://www.w3.org/2000/09/xmldsig#";
        protected const string     XmldsiGsharp         = "http://www.w3.org/2000/09/xmldsig#";

        protected          XmlDocument responseDoc;
        protected          ClassClientConfiguration configUser;
        protected          ClassClientConfiguration configTechUser;
        protected          bool isTechUserUsed;

        public ClassResponseBase(string responseXml,  ClassClientConfiguration configUser, ClassClientConfiguration configTechUser, bool isTechUserUsed, string ebicsVersion)
        {
            try
            {
                this.ebicsVersion            = ebicsVersion;
                this.ebicsNameSpace          = ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion);

                // Whitespace is kept because canonical XML and the digest are computed over the
                // text as received. Dropping whitespace would change the bytes and fail the digest
                // check.
                responseDoc            = new XmlDocument();
                responseDoc.PreserveWhitespace = true;

                // An XmlException here is caught below and wrapped separately from other failures.
                // Both paths log the raw response and put it into the new exception's message, and
                // the original exception becomes the InnerException.
                responseDoc.LoadXml(responseXml);

                // Configurations are assigned only after a successful parse, so a constructor that
                // throws leaves no object behind.
                this.configUser        = configUser    ;
                this.configTechUser    = configTechUser;
                this.isTechUserUsed    = isTechUserUsed;
            }
            catch (XmlException xex)
            {
                ClassLogger.DebugLog("Invalid EBICS response:\r\n'" + responseXml + "'\r\n");
                Exception e = new Exception("Cannot XML parse the response:\r\n(\"" + responseXml + "\")", xex);

                throw e;
            }
            catch (Exception ex)
            {
                ClassLogger.DebugLog("Cannot load XmlDocument.LoadXml(EBICS response):\r\n'" + responseXml + "'\r\n");
                Exception e = new Exception("Cannot XML load/parse the response:\r\n(\"" + responseXml + "\")", ex);

                throw e;
            }
        }

        /// <summary>
        /// Replaces the parsed document but keeps the configuration and version given to the
        /// constructor. Unlike the constructor, parse errors propagate unwrapped.
        /// </summary>
        public void LoadResponseXml(string responseXml)
        {
            responseDoc            = new XmlDocument();
            responseDoc.PreserveWhitespace = true;

            responseDoc.LoadXml(responseXml);
        }

        /// <summary>
        /// Stays empty after a successful verification. When the signature check fails, it holds
        /// the string that was verified, for diagnosis.
        /// </summary>
        public string SignProofString = string.Empty;

        /// <summary>
        /// Verify-sign of a certain XML fragment the signature is located in
        /// </summary>
        /// <param name="authSigElement">pointer to the XML element </param>
        /// <returns>none</returns>
        protected void CheckAuthSignature(XmlElement authSigElement, string hostId)
        {
            // SignatureValueType Value B64
            string sigValueB64    = this.GetFirstNode(authSigElement, "SignatureValue", DsNameSpace).InnerText;
            // RSA-sha256 for signing or decrypting
            byte[] signatureValBlob = Convert.FromBase64String(sigValueB64);

            // CanonicalizationMethod
            string algoString     = string.Empty;
            // Each lookup below demands exactly one match anywhere under authSigElement, so a
            // missing element or a second one (for example two Transform elements) throws before
            // any algorithm is compared.
            XmlNode tmpNode       = this.GetFirstNode(authSigElement, "CanonicalizationMethod", DsNameSpace);

            if (tmpNode.NodeType == XmlNodeType.Element)
            {
                XmlElement el     = (XmlElement)tmpNode;
                algoString        = el.HasAttribute("Algorithm") ? el.GetAttribute("Algorithm") : string.Empty;
            }

            if (algoString.ToLower() != "http://www.w3.org/tr/2001/rec-xml-c14n-20010315")
            {
                throw new Exception(string.Format("Invalid CanonicalizationMethod ({0})", algoString));
            }

            // SignatureMethod
            algoString            = string.Empty;
            tmpNode               = this.GetFirstNode(authSigElement, "SignatureMethod", DsNameSpace);

            if (tmpNode.NodeType == XmlNodeType.Element)
            {
                XmlElement el     = (XmlElement)tmpNode;
                algoString        = el.HasAttribute("Algorithm") ? el.GetAttribute("Algorithm") : string.Empty;
            }

            // Only RSA with SHA-256 is accepted as the signature algorithm.
            if (algoString.ToLower() != "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256")
            {
                throw new Exception(string.Format("Invalid SignatureMethod ({0})", algoString));
            }
                          
            // Transform
            algoString            = string.Empty;
            tmpNode               = this.GetFirstNode(authSigElement, "Transform", DsNameSpace);

            if (tmpNode.NodeType == XmlNodeType.Element)
            {
                XmlElement el     = (XmlElement)tmpNode;
                algoString        = el.HasAttribute("Algorithm") ? el.GetAttribute("Algorithm") : string.Empty;
            }

            if (algoString.ToLower() != "http://www.w3.org/tr/2001/rec-xml-c14n-20010315")
            {
                throw new Exception(string.Format("Invalid Transform ({0})", algoString));
            }

            // Digest-method
            algoString            = string.Empty;
            tmpNode               = this.GetFirstNode(authSigElement, "DigestMethod", DsNameSpace);

            if (tmpNode.NodeType == XmlNodeType.Element)
            {
                XmlElement el     = (XmlElement)tmpNode;
                algoString        = el.HasAttribute("Algorithm") ? el.GetAttribute("Algorithm") : string.Empty;
            }

            // Only SHA-256 is accepted as the digest method.
            if (algoString.ToLower() != EbicsDigestMethod)
            {
                throw new Exception(string.Format("Invalid DigestMethod ({0})", algoString));
            }

            // Public-Auth-Key  des Bank-HOST laden
            RSAParameters rsaBankAuthPar = new RSAParameters();

            // The exponent and modulus come from the first partner-key row for hostId, with any
            // 0x00 sign byte already stripped by GetBankKey.
            rsaBankAuthPar.Exponent = this.GetBankKey(hostId, RsaKeyType.PublicAuthExp);
            rsaBankAuthPar.Modulus = this.GetBankKey(hostId, RsaKeyType.PublicAuthModulus);

            // Diagnostic dump: if the marker file exists, the response document, the Base64
            // signature value and the Base64 key parts are written next to it, replacing earlier
            // copies. Verification itself does not depend on this block.
            if (File.Exists(@"c:\_transfer\debug.sign.txt"))
            {
                this.responseDoc.Save(@"c:\_transfer\debug.sign.responseDoc.xml");

                using (TextWriter writer = File.CreateText(@"c:\_transfer\debug.sign.signatureValueB64.txt"))
                {
                    writer.Write(sigValueB64);
                }
                using (TextWriter writer = File.CreateText(@"c:\_transfer\debug.sign.key-Exponent-B64.txt"))
                {
                    writer.Write(Convert.ToBase64String(rsaBankAuthPar.Exponent));
                }
                using (TextWriter writer = File.CreateText(@"c:\_transfer\debug.sign.key-Modulus-B64.txt"))
                {
                    writer.Write(Convert.ToBase64String(rsaBankAuthPar.Modulus));
                }
            }

            // Verify
            ClassXmlSignaturesAndDigests responseSignObj = new ClassXmlSignaturesAndDigests(responseDoc);

            bool   isDigestOk;
            bool   isSignOk;

            // Returns an overall result and reports the digest and signature results separately.
            // The digest result is tested first, so a changed signed fragment shows up as "Wrong
            // DigestValue" even when the signature is also wrong.
            bool signOk = responseSignObj.VerifyDigestAndSignature(rsaBankAuthPar, out isDigestOk, out isSignOk);

            if (!isDigestOk)
            {
                string cr = responseSignObj.GetSavedString2CheckDigest();
                ClassLogger.DebugLog("Invalid fragment for digest:\r\n'" + cr + "'");

                throw new Exception("Wrong DigestValue");
            }

            // Filled only when the overall result is false, so a caller can read the string that
            // failed verification after catching the exception below.
            this.SignProofString = signOk ? string.Empty : responseSignObj.GetSavedString2Verify2();

            if (File.Exists(@"c:\_transfer\debug.sign.txt"))
            {
                using (TextWriter writer = File.CreateText(@"c:\_transfer\debug.sign.string2Verify2.txt"))
                {
                    writer.Write(responseSignObj.GetSavedString2Verify2());
                }
            }

            // Both the overall result and the separate signature flag must be true for the method
            // to return normally.
            if (!signOk || !isSignOk)
            {
                ClassLogger.DebugLog("Invalid signature of the response:\r\n'" + this.SignProofString + "'");

                throw new Exception("Wrong SignatureValue");
            }
        }

        /// <summary>
        /// liest das erste gefundene XML-Node aus sourceFragment
        /// </summary>
        private XmlNode GetFirstNode(XmlElement sourceFragment, string localName, string namespaceUri)
        {
            // GetElementsByTagName searches all descendants, not only direct children. The
            // namespace must match as well as the local name.
            XmlNodeList localList   = sourceFragment.GetElementsByTagName(localName, namespaceUri);

            if (localList == null                       ||
                localList.Count != 1                      
               )
            {                                          
                throw new Exception(string.Format("Invalid Request ({0} ({1}))", localName, namespaceUri));
            }

            return localList[0];
        }

        /// <summary>
        /// Walks from xmlNode up through its ancestors and fills each ref string from the first
        /// xmlns:ds or xmlns:xsi declaration found, so the nearest declaration wins. A string that
        /// is already non-empty is never overwritten. The walk stops once both are filled or the
        /// document root is passed.
        /// </summary>
        private void GetParentAttributes(XmlNode xmlNode, ref string xmlndDsString, ref string xmlnsXsiString)
        {
            if (!string.IsNullOrEmpty(xmlndDsString) &&
                !string.IsNullOrEmpty(xmlnsXsiString)
               )
            {
                return;
            }

            if(xmlNode==null)
            {
                return;
            }

            if(xmlNode.NodeType == XmlNodeType.Element)
            {
                XmlElement el = xmlNode as XmlElement;

                if(string.IsNullOrEmpty(xmlndDsString) && el.HasAttribute("xmlns:ds"))
                {
                    xmlndDsString = el.GetAttribute("xmlns:ds");
                }

                if(string.IsNullOrEmpty(xmlnsXsiString) && el.HasAttribute("xmlns:xsi"))
                {
                    xmlnsXsiString = el.GetAttribute("xmlns:xsi");
                }

                if (!string.IsNullOrEmpty(xmlndDsString) &&
                    !string.IsNullOrEmpty(xmlnsXsiString)
                    )
                {
                    return;
                }
            }

            if (xmlNode.ParentNode != null)
            {
                this.GetParentAttributes(xmlNode.ParentNode, ref xmlndDsString, ref xmlnsXsiString);
            }
        }

        protected byte[] GetBankKey(string hostId, RsaKeyType rsaKeyType)
        {
            // Reads from configUser's table only. When several rows share the host ID, only the
            // first one is used below.
            var bankKeys = (from pk in configUser.dataSetClientConfig.DataTablePartnerKeys
                            where pk.HostID == hostId
                            select pk).ToArray();

            if (bankKeys.Length == 0)
            {
                throw new Exception(string.Format("No keys for HostId '{0}' found.", hostId));
            }

            string searchedB64string = string.Empty;

            switch (rsaKeyType)
            {
                case RsaKeyType.PublicAuthExp:		searchedB64string = bankKeys[0].ExponentAuthB64;	break;
                case RsaKeyType.PublicAuthModulus:	searchedB64string = bankKeys[0].ModulusAuthB64;		break;
                case RsaKeyType.PublicCryptExp   :	searchedB64string = bankKeys[0].ExponentCryptB64;	break;
                case RsaKeyType.PublicCryptModulus:	searchedB64string = bankKeys[0].ModulusCryptB64;	break;
            }

            if(string.IsNullOrEmpty(searchedB64string))
            {
                throw new Exception(string.Format("No keys for HostId '{0}' found. (Invalid 'searchedB64string')", hostId));
            }

            // Example: a 2048-bit modulus stored with a leading 0x00 sign byte decodes to 257
            // bytes and is cut to 256. A 1024-bit modulus goes from 129 to 128. Other lengths,
            // such as a three-byte exponent, are returned as decoded.
            byte[] resByte   = Convert.FromBase64String(searchedB64string);

            if (resByte[0] == 0)
            {
                if (resByte.Length == 129 || // 1024 Bit für den modulus
                   resByte.Length == 257    //2048Bit für den modulus
                    )
                {
                    byte[] tmpRes = new byte[resByte.Length - 1];
                    Array.Copy(resByte, 1, tmpRes, 0, tmpRes.Length);

                    resByte = tmpRes;
                }
            }
            
            return resByte;
        }

        /// <summary>
        /// Builds the key hash as Base64(SHA-256(ASCII(exponent + " " + modulus))), as the formula
        /// below notes. Leading '0' characters are stripped first, so exponent "010001" is hashed
        /// as "10001".
        /// </summary>
        protected string CreateHash(string exponent, string modulus)	
        {
            byte[] key;

            while (exponent[0] == '0')
                exponent = exponent.Substring(1);
            while (modulus[0] == '0')
                modulus = modulus.Substring(1);

            //%b64(%sha256(%pubkeyToStr(%getAuth()$)))
            //sha256(pubkey-token)
            string str = exponent + " " + modulus;
            key = Encoding.ASCII.GetBytes(str);

            SHA256Managed shaM = new SHA256Managed();

            byte[] hash = shaM.ComputeHash(key);

            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Decrypts with the given key parameters, so they must include the private parts. The flag
        /// chooses between OAEP with SHA-1 and PKCS#1 v1.5 padding. Any failure, including a
        /// padding or key mismatch, is rethrown as "Cannot Rsa-Decrypt" with the cause as
        /// InnerException.
        /// </summary>
        protected byte[] RsaDecrypt(byte[] cryptedText, RSAParameters schluessel, bool mitOaepPadding)
        {
            try
            {
                RSA rsaCryptoServiceProvider = RSA.Create();
                rsaCryptoServiceProvider.ImportParameters(schluessel);
                byte[] hashedText = rsaCryptoServiceProvider.Decrypt(cryptedText, mitOaepPadding ? RSAEncryptionPadding.OaepSHA1 : RSAEncryptionPadding.Pkcs1);
                rsaCryptoServiceProvider.Clear();

                return hashedText;
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot Rsa-Decrypt", ex);
            }
        }

        /// <summary>
        /// Tries padding modes in a fixed order and returns the first result that decrypts without
        /// an exception. Errors from earlier modes are discarded, and only ANSIX923, tried last,
        /// can throw to the caller. Because PaddingMode.None strips nothing, data that fails
        /// ISO10126 but decrypts unpadded comes back with its padding bytes still attached, and the
        /// later modes are never reached.
        /// </summary>
        protected byte[] DecryptToBytesAes(byte[] cipheredText, byte[] key, byte[] iV)
        {
            try
            {
                return DecryptToBytesAes(cipheredText, key, iV, PaddingMode.ISO10126);
            }
            catch (Exception)
            {
            }

            try
            {
                return DecryptToBytesAes(cipheredText, key, iV, PaddingMode.None);
            }
            catch (Exception)
            {
            }

            try
            {
                return DecryptToBytesAes(cipheredText, key, iV, PaddingMode.PKCS7);
            }
            catch (Exception)
            {
            }

            try
            {
                return DecryptToBytesAes(cipheredText, key, iV, PaddingMode.Zeros);
            }
            catch (Exception)
            {
            }

            return DecryptToBytesAes(cipheredText, key, iV, PaddingMode.ANSIX923);
        }

        /// <summary>
        /// Decrypts in CBC mode, the RijndaelManaged default, with a 128-bit block size, which is
        /// AES. The key length decides AES-128, AES-192 or AES-256. Empty or null input, key or IV
        /// throws ArgumentNullException.
        /// </summary>
        private byte[] DecryptToBytesAes(byte[] cipheredText, byte[] key, byte[] iV, System.Security.Cryptography.PaddingMode paddingMode)
        {
            if (cipheredText == null || cipheredText.Length == 0) throw new ArgumentNullException("cipherText");
            if (key          == null || key         .Length == 0) throw new ArgumentNullException("Key");
            if (iV           == null || iV          .Length == 0) throw new ArgumentNullException("Key");

            byte[]         decryptedText = null;
            MemoryStream   memStream     = null;
            CryptoStream   csDecryptor   = null;
            RijndaelManaged aesAlg       = null;

            try
            {
                // Create a RijndaelManaged object
                // with the specified key and IV.
                aesAlg       = new System.Security.Cryptography.RijndaelManaged();
                aesAlg.Key   = key;
                aesAlg.IV    = iV;
                aesAlg.Padding = paddingMode;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                memStream     = new MemoryStream(cipheredText);
                csDecryptor   = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read);

                // The plaintext is never longer than the ciphertext, so the buffer is sized to the
                // input. It is trimmed below to the bytes actually produced once padding is
                // removed.
                decryptedText = new byte[cipheredText.Length];
                int bytesRead = 0;
                int chunkRead;
                // CryptoStream may return fewer bytes than requested, so reading loops until Read
                // returns 0.
                while ((chunkRead = csDecryptor.Read(decryptedText, bytesRead, decryptedText.Length - bytesRead)) > 0)
                {
                    bytesRead += chunkRead;
                }
                // Example: 32 cipher bytes with PKCS7 padding of 5 bytes yield 27 bytes here.
                Array.Resize(ref decryptedText, bytesRead);

                return decryptedText;
            }
            finally
            {
                // Close the streams.
                if (csDecryptor != null) csDecryptor.Close();
                // The finally block closes the streams and clears the algorithm on both success
                // and failure. A failing padding check therefore leaves nothing open before the
                // next mode is tried.
                if (memStream   != null) memStream.Close();
                if (aesAlg      != null) aesAlg.Clear();

            }
        }
    }
}
