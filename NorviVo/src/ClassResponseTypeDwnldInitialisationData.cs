/*
 * Parses an EBICS download response: it checks the header and body return codes and the
 * AuthSignature, then turns the order data into either an in-memory byte array or a decompressed
 * file on disk. ParseResponse checks the root element and hands off to ParseEbicsResponse, which
 * fills the result fields. For segment 0 or 1 it also recovers the AES key: it first matches the
 * local encryption key digest, then RSA-decrypts the TransactionKey. In a multi-segment download,
 * each segment's base64 text is appended to orderDataBuffer and nothing is decrypted until the
 * last segment arrives. The assembled data is then decoded in one streaming pass, or, after a
 * CryptographicException, staged through numbered temp files.
 */
using Ionic.Zlib;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Holds the parsed result of one response; orderDataBuffer and aesAlg carry the state that the
    /// later segment branches depend on.
    /// </summary>
    class ClassResponseTypeDwnldInitialisationData : ClassResponseBase
    {
        /// <summary>
        /// Base64 order text concatenated in segment order: created on segment 1, appended on
        /// middle and last segments, written to a temp file on the last segment and then set to
        /// null.
        /// </summary>
        public StringBuilder orderDataBuffer;

        public string theXmlFragment = string.Empty;
        /// <summary>
        /// Host ID handed to CheckAuthSignature together with the AuthSignature element.
        /// </summary>
        private string hostId;

        /// <summary>
        /// The result fields are filled by ParseEbicsResponse and copied out by GetResultDetails;
        /// the string fields start empty, so values that are never set read as empty strings rather
        /// than null.
        /// </summary>
        private string resultHeaderReturnCode = string.Empty;
        private string resultHeaderReportText = string.Empty;
        private string resultBodyReturnCode = string.Empty;
        private string resultTransactionId = string.Empty;
        private string resultTransactionPhase = string.Empty;
        /// <summary>
        /// Decrypted and decompressed order data; it is null when the result was left in a file
        /// instead.
        /// </summary>
        private byte[] resultOrderByteArray;
        private int resultNumSegments = 0;
        private int resultSegmentNumber = 0;
        /// <summary>
        /// Holds "ByteArray", "TargetFile:" followed by a path, or an empty string for a partial or
        /// unsuccessful response.
        /// </summary>
        private string resultOrderData = string.Empty;

        /// <summary>
        /// The AES key comes from the RSA-decrypted TransactionKey, and the IV comes from a freshly
        /// allocated 16-byte array; the decode helpers copy both into their own RijndaelManaged
        /// instances.
        /// </summary>
        private RijndaelManaged aesAlg;
        /// <summary>
        /// Defaults to true, so a response without a SegmentNumber element is handled as a complete
        /// single-segment download.
        /// </summary>
        private bool resultLastSegment = true;

        /// <summary>
        /// Only the directory of this name is used, as the place where temp files are created.
        /// </summary>
        private string theJobsTargetFilename = string.Empty;

        public ClassResponseTypeDwnldInitialisationData(string responseXML, ClassClientConfiguration configUser,
            ClassClientConfiguration configTechUser, bool techUserUsed, string hostId, string ebicsVersion) :
            base(responseXML, configUser, configTechUser, techUserUsed, ebicsVersion)
        {
            this.hostId = hostId;
            resultNumSegments = 0;
        }

        //--

        public int ParseResponse(string targetFilename)
        {
            // Kept for the last-segment branch, which needs it to place the temp file.
            theJobsTargetFilename = targetFilename;

            // The local name is lower-cased, so "EbicsResponse" and "ebicsResponse" both match;
            // the namespace is not checked at this point.
            if (responseDoc.DocumentElement.LocalName.ToLower() == "ebicsresponse")
            {
                return ParseEbicsResponse();
            }
            else
            {
                // Any other root element stops parsing before any field is filled.
                throw new Exception(string.Format("Unknown Root-Element <{0}>", responseDoc.DocumentElement.LocalName));
            }
        }

        //--

        private int ParseEbicsResponse()
        {
            XmlNodeList nodeList;
            XmlElement header;
            XmlElement body;
            XmlElement dataTransfer;

            // --- Header ---

            nodeList = responseDoc.GetElementsByTagName("header", ebicsNameSpace);
            // Exactly one header is required; a missing header and a duplicated header are both
            // rejected.
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <header> not found.");
            }

            header = (XmlElement)nodeList[0];

            nodeList = header.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <ReturnCode> (in <header>) not found.");
            }

            // The header ReturnCode is stored as text and is compared later with "000000".
            resultHeaderReturnCode = nodeList[0].InnerText;

            nodeList = header.GetElementsByTagName("ReportText", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <ReportText> (in <header>) not found.");
            }

            resultHeaderReportText = nodeList[0].InnerText;

            // --- Body ---

            nodeList = responseDoc.GetElementsByTagName("body", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <body>) not found.");
            }

            body = (XmlElement)nodeList[0];

            nodeList = body.GetElementsByTagName("ReturnCode", ebicsNameSpace);
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <ReturnCode> (in <body>) not found.");
            }

            // The body ReturnCode must also equal "000000" before the order data is touched.
            resultBodyReturnCode = nodeList[0].InnerText;

            // --- In Header again ---

            nodeList = responseDoc.GetElementsByTagName("AuthSignature", ebicsNameSpace);
            // The search runs over the whole document, not only the header or body, and exactly
            // one match is required.
            if (nodeList == null || nodeList.Count != 1)
            {
                throw new Exception("Node <AuthSignature> (in <body>) not found.");
            }

            XmlElement xmlSignedInfo = (XmlElement)nodeList[0];

            // The signature check runs before any transaction fields or order data are read.
            CheckAuthSignature(xmlSignedInfo, hostId);

            // --- end of Header again ---

            string numSegments = string.Empty;
            string segmentNumber = string.Empty;

            nodeList = header.GetElementsByTagName("TransactionID", ebicsNameSpace);
            if (nodeList == null || nodeList.Count == 0)
            {
                // TransactionID is optional; when it is empty, the order data branch below is
                // skipped.
                resultTransactionId = string.Empty;
            }
            else
            {
                resultTransactionId = nodeList[0].InnerText;
            }

            nodeList = header.GetElementsByTagName("NumSegments", ebicsNameSpace);
            // NumSegments is optional. When it is absent or empty it stays 0 from the constructor;
            // a value such as "x" makes Convert throw, and that FormatException is wrapped.
            if (nodeList != null && nodeList.Count != 0)
            {
                numSegments = nodeList[0].InnerText;
                if (!string.IsNullOrEmpty(numSegments))
                {
                    try
                    {
                        resultNumSegments = Convert.ToInt32(numSegments);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Invalid <NumSegments>", e);
                    }
                }
            }

            nodeList = header.GetElementsByTagName("TransactionPhase", ebicsNameSpace);
            if (nodeList == null || nodeList.Count == 0)
            {
                resultTransactionPhase = string.Empty;
            }
            else
            {
                resultTransactionPhase = nodeList[0].InnerText;
            }

            nodeList = header.GetElementsByTagName("SegmentNumber", ebicsNameSpace);
            if (nodeList == null || nodeList.Count == 0)
            {
                // Without a SegmentNumber element the segment number is 0 and resultLastSegment
                // keeps its default of true.
                resultSegmentNumber = 0;
            }
            else
            {
                segmentNumber = nodeList[0].InnerText;
                if (!string.IsNullOrEmpty(segmentNumber))
                {
                    try
                    {
                        resultSegmentNumber = Convert.ToInt32(segmentNumber);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Invalid <SegmentNumber>", e);
                    }
                }

                string lastImg = ((XmlElement)nodeList[0]).GetAttribute("lastSegment");
                // lastSegment="true" gives true; "false" or a missing attribute gives false,
                // because an empty value fails the first test.
                resultLastSegment = !string.IsNullOrEmpty(lastImg) && lastImg.ToLower() != "false" ? true : false;
            }

            // ---

            if (resultHeaderReturnCode == "000000"
                && resultBodyReturnCode == "000000"
                && !string.IsNullOrEmpty(resultTransactionId)
                )
            {
                // Reached only when both return codes are "000000" and a TransactionID exists;
                // otherwise resultOrderData is cleared in the else branch below.
                XmlElement xmlOrderData;

                // ATTENTION: Just the first segment has a TransactionKey

                if (resultSegmentNumber < 2)
                {
                    //
                    // Get and RSA-decrypt the TransactionKey which is:
                    //   TransactionKey -> used for DOWNLOADING FIRST SEGMENT
                    //

                    nodeList = body.GetElementsByTagName("TransactionKey", ebicsNameSpace);
                    // This block runs for segment number 0 or 1; later segments rely on aesAlg
                    // having been set by the call that parsed the first segment.
                    if (nodeList == null || nodeList.Count != 1)
                    {
                        throw new Exception("Node <TransactionKey> not found.");
                    }

                    // The base64 text of the RSA-encrypted symmetric key, which is decrypted only
                    // after the key digest has matched.
                    byte[] encJntKey = Convert.FromBase64String(nodeList[0].InnerText);

                    //
                    // cmp with local EncryptionPubKeyDigest
                    //

                    nodeList = body.GetElementsByTagName("EncryptionPubKeyDigest", ebicsNameSpace);
                    if (nodeList == null || nodeList.Count != 1)
                    {
                        throw new Exception("Node <EncryptionPubKeyDigest> not found.");
                    }

                    XmlElement EncPubKeyDigestNode = (XmlElement)nodeList[0];

                    string value = EncPubKeyDigestNode.InnerText;
                    string digestAlg = EncPubKeyDigestNode.GetAttribute("Algorithm");
                    string version = EncPubKeyDigestNode.GetAttribute("Version");

                    // The Version attribute is compared case-insensitively, so "e002" is also
                    // accepted.
                    if (version.ToUpper() != "E002")
                    {
                        throw new Exception(string.Format("Invalid Digest Version (received: {0}, expected: {1}",
                            version, "E002"));
                    }

                    // The Algorithm attribute must equal EbicsDigestMethod, ignoring case.
                    if (digestAlg.ToLower() != EbicsDigestMethod.ToLower())
                    {
                        throw new Exception(string.Format("Invalid Digest Algorithm (received: {0}, expected: {1}",
                            digestAlg, EbicsDigestMethod));
                    }

                    string keyMod;
                    string keyExp;
                    RSAParameters rsaParams;

                    // The technical user's or the regular user's encryption key pair is chosen;
                    // ExportParameters(true) includes the private part that RsaDecrypt needs.
                    if (isTechUserUsed)
                    {
                        keyMod = configTechUser.keysHiaCryp.GetModulusString(false);
                        keyExp = configTechUser.keysHiaCryp.GetExponentString(false);
                        rsaParams = configTechUser.keysHiaCryp.RsaKeys.ExportParameters(true);
                    }
                    else
                    {
                        keyMod = configUser.keysHiaCryp.GetModulusString(false);
                        keyExp = configUser.keysHiaCryp.GetExponentString(false);
                        rsaParams = configUser.keysHiaCryp.RsaKeys.ExportParameters(true);
                    }

                    // The digest is built from the exponent and modulus strings and must match the
                    // received text exactly, with case and whitespace significant, which ties the
                    // TransactionKey to this local key.
                    string hash = CreateHash(keyExp, keyMod);

                    if (value != hash)
                    {
                        throw new Exception("Invalid EncryptionPubKeyDigest");
                    }

                    bool useOaep = false;

                    //
                    // key
                    //
                    this.aesAlg = new RijndaelManaged();
                    //
                    // Init. Vector
                    //
                    byte[] iv = new byte[16];
                    // Every decode path reads aesAlg.Key and aesAlg.IV, so both must be set here
                    // before any segment is decrypted.
                    aesAlg.IV = iv;
                    aesAlg.Key = RsaDecrypt(encJntKey, rsaParams, useOaep);
                }

                // --- Get the segment ---

                dataTransfer = (XmlElement)body["DataTransfer", ebicsNameSpace];
                // OrderData is looked up as a direct child of DataTransfer; the indexer returns
                // the first matching child or null.
                xmlOrderData = (XmlElement)dataTransfer["OrderData", ebicsNameSpace];

                if (xmlOrderData == null)
                {
                    throw new Exception("Node <OrderData> not found.");
                }

                // The last segment is decoded here; earlier segments only collect text in the
                // branches below.
                if (resultLastSegment)
                {
                    // ATTENTION ...
                    // #OrderDataBuffer# now contains #ALL# segments
                    // since we got a multi-segment initial-response and are now 
                    // downloading the last segment
                    //
                    byte[] decryptedByteData = null;
                    string tempName = null;

                    // decode & decompres the segment / the data ...
                    if (resultSegmentNumber > 1)
                    {
                        // append to the buffer ...
                        orderDataBuffer.Append(xmlOrderData.InnerText);

                        // The target name is required because the temp file is created in its
                        // directory.
                        if (string.IsNullOrWhiteSpace(theJobsTargetFilename))
                        {
                            throw new Exception("'theJobsTargetFilename' is not defined.");
                        }

                        FileInfo fi = new FileInfo(theJobsTargetFilename);
                        // For a target such as out/data.xml, the temp file becomes out/Temp~.<new
                        // GUID>, so concurrent downloads into the same folder do not collide.
                        tempName = Path.Combine(fi.DirectoryName, "Temp~." + Guid.NewGuid().ToString());

                        // we have not enough memory to process the whole byte-array, so 
                        // create a temp file ...

                        using (StreamWriter tempFileWriter = new StreamWriter(tempName, false))
                        {
                            try
                            {
                                // Below 10 segments the whole buffer is written with one ToString.
                                // From 10 on it is copied in 5 MiB slices, so one huge string is
                                // never built; for 12,000,000 characters the loop writes two
                                // slices of 5,242,880 and then the rest of 1,514,240.
                                if (resultSegmentNumber < 10)
                                {
                                    tempFileWriter.Write(orderDataBuffer.ToString());
                                }
                                else
                                {
                                    // we first have to split the whole amount of data 
                                    // into junks of 5M ...
                                    int junkSize = 1024 * 1024 * 5; // 5M
                                    int ofs = 0;

                                    for (; orderDataBuffer.Length - ofs > junkSize; ofs = ofs + junkSize)
                                    {
                                        // write ONE junk of 5M ...
                                        tempFileWriter.Write(orderDataBuffer.ToString(ofs, junkSize));
                                    }

                                    // write the rest of data ...
                                    tempFileWriter.Write(orderDataBuffer.ToString(ofs, orderDataBuffer.Length - ofs));
                                }

                                // The file must be complete and released before the decode step
                                // reopens it by name.
                                tempFileWriter.Close();
                                tempFileWriter.Dispose();
                            }
                            catch (Exception e)
                            {
                                throw new Exception(string.Format("Cannot create temp file ({0})", tempName), e);
                            }
                        }

                        // Dropping the buffer frees the base64 text before the memory-heavy decode
                        // starts.
                        orderDataBuffer = null;

                        bool useSingleStreamAction = true;

                        try
                        {
                            // The streaming pass is tried first; only a CryptographicException
                            // switches to the staged pass, and any other exception propagates to
                            // the caller.
                            DecodeUsingSingleStreamAction(tempName, PaddingMode.ISO10126);
                            useSingleStreamAction = false;
                        }
                        catch (CryptographicException)
                        {
                            useSingleStreamAction = true;
                        }

                        if (useSingleStreamAction)
                        {
                            // The staged pass restarts from tempName, which still exists because
                            // the streaming pass deletes it only after finishing.
                            DecodeUsingMultiFileSaveAction(tempName, PaddingMode.ISO10126);
                        }
                    }
                    else
                    {
                        // This is just for single-segment responses ...
                        //

                        byte[] inputData2 = Convert.FromBase64String(xmlOrderData.InnerText);
                        // For a single segment, or a response without segment numbers, the whole
                        // payload is decrypted in memory with the key set above.
                        decryptedByteData = DecryptToBytesAes(inputData2, aesAlg.Key, aesAlg.IV);

                        // now we have a compressed byte[] buffer ...
                        // unzip it ...

                        resultOrderByteArray = ZlibStream.UncompressBuffer(decryptedByteData);
                    }

                    // Result is in the byte array unless a target file holds it
                    if (resultOrderByteArray != null || !resultOrderData.StartsWith("TargetFile:"))
                    {
                        // After the staged pass or the in-memory path the array is set, giving
                        // "ByteArray"; after the streaming pass the array is null and
                        // "TargetFile:..." is kept.
                        resultOrderData = "ByteArray";
                    }
                }
                else if (resultSegmentNumber == 1)
                {
                    // at startup we collect the whole amount of data in a StringBuilder and
                    // - nothing else ...
                    // later, AFTER all the downloads have been done, we create 
                    // the temp file and start DEcripting ...

                    string firstSegmentData = xmlOrderData.InnerText;

                    // The builder is sized to the first segment; later segments grow it as they
                    // are appended.
                    orderDataBuffer = new StringBuilder(firstSegmentData.Length);
                    orderDataBuffer.Clear();
                    orderDataBuffer.Append(firstSegmentData);

                    // A partial download reports empty order data until the last segment arrives.
                    resultOrderData = string.Empty;
                }
                else
                {
                    // we're in the middle of downloading multiple segments, nothing to
                    // do but append and ...
                    orderDataBuffer.Append(xmlOrderData.InnerText);
                    resultOrderData = string.Empty;
                }
            }
            else
            {
                // Without success codes or a TransactionID, no order data is reported.
                resultOrderData = string.Empty;
            }

            // Returns 0 on every path; failures are signalled only by exceptions.
            return 0;
        }

        /// <summary>
        /// Chains base64 decoding, AES decryption and zlib decompression in one streaming pass from
        /// tempName1 into tempName1 + ".2". It deletes the input afterwards and leaves the result
        /// on disk, reported as "TargetFile:" plus that path.
        /// </summary>
        private void DecodeUsingSingleStreamAction(string tempName1, PaddingMode padding)
        {
            string tempName2 = tempName1 + ".2";
            byte[] buffer = new byte[1024];
            int size;

            using (Stream fileStream = System.IO.File.Open(tempName1, FileMode.Open, FileAccess.ReadWrite))
            {
                // FromBase64Transform ignores whitespace by default, so line breaks inside the XML
                // text do not disturb decoding; the StreamWriter's UTF-8 output is identical to
                // ASCII for base64 characters.
                using (Stream base64Stream = new CryptoStream(fileStream, new FromBase64Transform(), CryptoStreamMode.Read))
                {
                    using (RijndaelManaged aes = new RijndaelManaged())
                    {
                        aes.Key = aesAlg.Key;
                        aes.IV = aesAlg.IV;
                        // The padding mode comes from the caller, which passes ISO10126 on both
                        // decode paths.
                        aes.Padding = padding;

                        ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                        using (CryptoStream cryptoStream = new CryptoStream(base64Stream, decryptor, CryptoStreamMode.Read))
                        {
                            using (ZlibStream read = new ZlibStream(cryptoStream, CompressionMode.Decompress))
                            {
                                using (Stream write = System.IO.File.OpenWrite(tempName2))
                                {
                                    // The data is pulled through the whole chain in 1024-byte
                                    // blocks, so the decoded data never sits in memory as a whole.
                                    while ((size = read.Read(buffer, 0, buffer.Length)) != 0)
                                    {
                                        write.Write(buffer, 0, size);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The input file is deleted only after the entire chain has succeeded.
            if (System.IO.File.Exists(tempName1))
            {
                System.IO.File.Delete(tempName1);
            }

            // A null array together with the TargetFile marker tells ParseEbicsResponse not to
            // overwrite resultOrderData with "ByteArray".
            resultOrderByteArray = null;
            resultOrderData = "TargetFile:" + tempName2;
        }

        /// <summary>
        /// Decodes in separate stages: base64 into ".2", AES into ".3" and zlib into ".4". It then
        /// loads ".4" into resultOrderByteArray and deletes all four files, so a failing stage can
        /// be told apart from the others.
        /// </summary>
        private void DecodeUsingMultiFileSaveAction(string tempName1, PaddingMode padding)
        {
            string tempName2 = tempName1 + ".2";
            string tempName3 = tempName1 + ".3";
            string tempName4 = tempName1 + ".4";

            byte[] buffer = new byte[1024];
            int size = -1;
            long totalFilesize = -1;
            long inputDataReaded = -1;
            long inputDataRemaining = -1;
            Exception exception = null;
            Stream originFileInputStream = null;
            Stream decryptedFileOutputStream = null;

            // Leftovers are removed because File.OpenWrite does not truncate an existing file, so
            // a longer partial ".2" from the streaming pass would otherwise keep stale trailing
            // bytes.
            if (System.IO.File.Exists(tempName2))
            {
                System.IO.File.Delete(tempName2);
            }

            if (System.IO.File.Exists(tempName3))
            {
                System.IO.File.Delete(tempName3);
            }

            if (System.IO.File.Exists(tempName4))
            {
                System.IO.File.Delete(tempName4);
            }

            // step 1 -- base 64 decode
            // copy from input file to output file without (!) base64
            try
            {
                using (Stream fileStream = System.IO.File.Open(tempName1, FileMode.Open, FileAccess.ReadWrite))
                {
                    using (Stream read = new CryptoStream(fileStream, new FromBase64Transform(), CryptoStreamMode.Read))
                    {
                        using (Stream write = System.IO.File.OpenWrite(tempName2))
                        {
                            while ((size = read.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                write.Write(buffer, 0, size);
                                // Flushing after each block pushes the decoded bytes to disk as
                                // they are produced.
                                write.Flush();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Cannot Base64-Decode.", e);
            }

            // step 2 -- decryption
            // copy from (temporary) input file to output file while decoding
            FileInfo fileInfo = new FileInfo(tempName2);
            // The size and counters feed only the error dump below.
            totalFilesize = fileInfo.Length;
            inputDataReaded = 0;
            inputDataRemaining = totalFilesize;

            try
            {
                originFileInputStream = System.IO.File.Open(tempName2, FileMode.Open, FileAccess.ReadWrite);

                using (RijndaelManaged aes = new RijndaelManaged())
                {
                    aes.Key = aesAlg.Key;
                    aes.IV = aesAlg.IV;
                    aes.Padding = padding;

                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                    using (CryptoStream read = new CryptoStream(originFileInputStream, decryptor, CryptoStreamMode.Read))
                    {
                        // This stream is opened outside a using block and released in step 3, both
                        // after success and after failure.
                        decryptedFileOutputStream = System.IO.File.OpenWrite(tempName3);

                        while ((size = read.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            inputDataReaded += size;
                            inputDataRemaining = inputDataRemaining - size;
                            decryptedFileOutputStream.Write(buffer, 0, size);
                            decryptedFileOutputStream.Flush();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The dump adds the sizes to the error, for example "Filesize: 1,048,576" and
                // "Read: 1,047,552", which shows how far decryption got.
                string dump = string.Format("\r\n\r\n" +
                    "Filesize: {0}\r\n" +
                    "Read: {1}\r\n" +
                    "To read: {2}\r\n" +
                    "Last block len: {3}\r\n" +
                    "Source: {4}\r\n" +
                    "target: {5}\r\n" +
                    "Padding: {6}\r\n" +
                    "\r\n\r\n",
                    totalFilesize.ToString("#,##0"),
                    inputDataReaded.ToString("#,##0"),
                    inputDataRemaining.ToString("#,##0"),
                    size.ToString("#,##0"),
                    tempName2,
                    tempName3,
                    padding.ToString()
                    );

                exception = new Exception("Cannot Decrypt." + dump, e);
            }

            // step 3 -- closing
            // release resources of input and output file (similar to OpenFile(/WriteOpenFile)/CloseFile)
            try
            {
                // Both streams are closed before anything is rethrown; the first recorded error
                // wins, so a close failure never hides a decryption error.
                if (originFileInputStream != null)
                {
                    originFileInputStream.Close();
                    originFileInputStream.Dispose();
                    originFileInputStream = null;
                }
            }
            catch (Exception e)
            {
                if (exception == null)
                {
                    exception = new Exception("Cannot close/dispose input stream.", e);
                }
            };
            try
            {
                if (decryptedFileOutputStream != null)
                {
                    decryptedFileOutputStream.Close();
                    decryptedFileOutputStream.Dispose();
                    decryptedFileOutputStream = null;
                }
            }
            catch (Exception e)
            {
                if (exception == null)
                {
                    exception = new Exception("Cannot close/dispose output stream.", e);
                }
            };

            if (exception != null)
            {
                // The decryption error, or the first close error, is raised only now, once both
                // files have been released.
                throw exception;
            }

            // step 4 -- decompression
            // copy from input file to output file while decompressing
            try
            {
                using (Stream fileStream = System.IO.File.Open(tempName3, FileMode.Open, FileAccess.ReadWrite))
                {
                    using (ZlibStream read = new ZlibStream(fileStream, CompressionMode.Decompress))
                    {
                        using (Stream write = System.IO.File.OpenWrite(tempName4))
                        {
                            while ((size = read.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                // The counters continue from their step 2 values and are not
                                // reported afterwards.
                                inputDataReaded += size;
                                inputDataRemaining -= size;
                                write.Write(buffer, 0, size);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Cannot decompress.", e);
            }

            // The decompressed file is read fully into memory, which is what lets
            // ParseEbicsResponse report "ByteArray".
            resultOrderByteArray = System.IO.File.ReadAllBytes(tempName4);

            // step 5 -- delete all the temporary files ...
            if (System.IO.File.Exists(tempName1))
            {
                // All temp files are removed only on success; an exception thrown by an earlier
                // step leaves them in place.
                System.IO.File.Delete(tempName1);
            }

            if (System.IO.File.Exists(tempName2))
            {
                System.IO.File.Delete(tempName2);
            }

            if (System.IO.File.Exists(tempName3))
            {
                System.IO.File.Delete(tempName3);
            }

            if (System.IO.File.Exists(tempName4))
            {
                System.IO.File.Delete(tempName4);
            }
        }

        /// <summary>
        /// Copies the stored fields as they were left by the most recent ParseResponse call.
        /// </summary>
        public void GetResultDetails(out string headerReturnCode, out string headerReportText,
            out string bodyReturnCode, out string transactionId, out string transactionPhase,
            out int numSegments, out int segmentNumber, out bool isLastSegment, out string orderData)
        {
            headerReturnCode = resultHeaderReturnCode;
            headerReportText = resultHeaderReportText;
            bodyReturnCode = resultBodyReturnCode;

            transactionId = resultTransactionId;
            transactionPhase = resultTransactionPhase;

            numSegments = resultNumSegments;
            segmentNumber = resultSegmentNumber;
            isLastSegment = resultLastSegment;

            orderData = resultOrderData;
        }

        internal int GetResultOrderByteArraySize()
        {
            // Throws NullReferenceException when the array is null, either before parsing or after
            // the result was left in a target file.
            return resultOrderByteArray.Length;
        }

        internal byte[] GetResultOrderByteArray()
        {
            return resultOrderByteArray;
        }

        internal bool IsResultOrderByteArrayZipped()
        {
            // Needs at least three bytes and returns true only when the array starts with 0x50
            // followed by 0x4b.
            return GetResultOrderByteArraySize() > 2 && resultOrderByteArray[0] == 0x50
                && resultOrderByteArray[1] == 0x4b;
        }
    }
}
