/*
 * Wraps a TCP/SSL client engine behind a Task-returning interface. Each engine-facing method
 * catches exceptions, logs them and reports a false Success flag or result instead of throwing,
 * and results come back in small property-bag classes. Initialize must run first: it builds a
 * fresh engine, hands the logger to the static LoggerCS used by every other member, and looks up a
 * 32-bit Java VM whose path is later used for signing. The two single-item download methods chain
 * three steps: create a signed request, send it to obtain a session id, then receive that
 * session's files. MbsipUtil supplies static compression, file and name helpers.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Newtonsoft.Json;
using XHelper.ServiceContracts;

namespace XHelper.Mbsip
{
    // concrete implementations here
    public class MbsipManager : IMbsipManager
    {
        /// <summary>
        /// Engine owned by this manager; null until Initialize and again after DisConnectTcpSsl,
        /// and every wrapper below then returns its default failure result without touching the
        /// network.
        /// </summary>
        private MbsipClientEngine _MbsipClientEngine;
        /// <summary>
        /// Kept alongside the copy written into LoggerCS, which is what the code here actually logs
        /// through.
        /// </summary>
        private ILogger _Ilogger;

        /// <summary>
        /// Set by Initialize and read by both download methods and CreateMbsXmlDSig; an empty or
        /// null value is passed on unchanged.
        /// </summary>
        private string PathTo32BitJavaVm;

        /// <summary>
        /// Returns true as soon as a new engine exists, even when no Java VM is found; only an
        /// exception during setup yields false. Calling it again replaces the engine after
        /// disconnecting the old one.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> Initialize(bool TurnOnAdvancedLogging, bool ForceCertificateIsValid, ILogger logger)
        {
            bool retBool = false;
            _Ilogger = logger;
            // LoggerCS is static, so this also changes the logger used by MbsipUtil and by any
            // other manager instance.
            LoggerCS._Ilogger = logger;
            try
            {
                // Drop any previous engine first so a repeated Initialize does not leave an open
                // TCP/SSL session behind.
                if (_MbsipClientEngine != null)
                {
                    _MbsipClientEngine.DisConnectTcpSsl();
                    _MbsipClientEngine = null;
                }
                _MbsipClientEngine = new MbsipClientEngine();
                // Both flags are set before any connection is made, since ConnectTcpSsl uses this
                // same engine instance.
                _MbsipClientEngine.ForceCertificateIsValid = ForceCertificateIsValid;
                _MbsipClientEngine.TurnOnAdvancedLogging = TurnOnAdvancedLogging;

                PathTo32BitJavaVm = "";
                // The lookup result is only logged here; the path (possibly empty) is stored for
                // the later Java-based steps.
                if (!MbsEngine.FindLocationOf32BitJavaJvm(out PathTo32BitJavaVm))
                {
                    LoggerCS.Logs_Info("Can not find location of 32 bit Java VM.");
                }
                else
                {
                    LoggerCS.Logs_Info("32 bit Java VM found at: " + PathTo32BitJavaVm);
                }

                retBool = true;
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        /// <summary>
        /// Returns false without an engine; otherwise returns the engine's own connect result.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ConnectTcpSsl(string hostName, int port)
        {
            bool retBool = false;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.ConnectTcpSsl(hostName, port);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        /// <summary>
        /// Reports true even when there was no engine, so it is safe to call twice; afterwards
        /// Initialize is needed before any other call succeeds.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> DisConnectTcpSsl()
        {
            bool retBool = false;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    _MbsipClientEngine.DisConnectTcpSsl();
                    // Nulling the field makes later calls take the no-engine path instead of
                    // reusing a closed connection.
                    _MbsipClientEngine = null;
                }
                retBool = true;
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        /// <summary>
        /// Logs in over an already opened TCP/SSL connection, so ConnectTcpSsl must have succeeded
        /// first.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> AggregateConnectMbsip(string serverId, string userId, string password)
        {
            bool retBool = false;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateConnectMbsip(serverId, userId, password);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        /// <summary>
        /// Same as AggregateConnectMbsip, but the password is handed to the engine as three
        /// separate parts.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> AggregateConnectMbsip2(string serverId, string userId,
           string PasswordFixedPart, string PasswordDynamicPart, string PasswordSessionId)
        {
            bool retBool = false;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateConnectMbsip2(serverId, userId, PasswordFixedPart, PasswordDynamicPart, PasswordSessionId);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        public async System.Threading.Tasks.Task<bool> AggregateDisConnectMbsip()
        {
            bool retBool = false;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateDisConnectMbsip();
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return retBool;
        }

        /// <summary>
        /// FileName carries the engine's out string; it stays null when there is no engine or the
        /// call throws.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults01> AggregateSendFile(byte[] FileBytes)
        {
            bool retBool = false;
            string retString = null;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateSendFile(FileBytes, out retString);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return new MbsipResults01() { Success = retBool, FileName = retString };
        }

        /// <summary>
        /// On failure FileBytes may be null; LastErrorCode holds whatever text the engine reported.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults02> AggregateReceiveFile(string fileName)
        {
            bool retBool = false;
            byte[] fileBytesOut = null;
            string retString = null;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateReceiveFile(fileName, out fileBytesOut, out retString);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return new MbsipResults02() { Success = retBool, FileBytes = fileBytesOut, LastErrorCode = retString };
        }

        /// <summary>
        /// The returned sessionId is the value to pass later as ManualyAssignedSessionId to
        /// AggregateReceiveMultipleFiles.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults03> AggregateSendMultipleFiles(List<byte[]> listOfFiles)
        {
            bool retBool = false;
            List<string> listOfFileNamesOut = null;
            string retString = null;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateSendMultipleFiles(listOfFiles, out listOfFileNamesOut, out retString);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return new MbsipResults03() { Success = retBool, FileNames = listOfFileNamesOut, sessionId = retString };
        }

        /// <summary>
        /// When AutomaticSessionIdDetection is false, the engine is given ManualyAssignedSessionId
        /// together with the LowerRange..UpperRange bounds; all outputs keep their defaults (null,
        /// 0) if the engine is missing or throws.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults04> AggregateReceiveMultipleFiles(bool AutomaticSessionIdDetection,
            string ManualyAssignedSessionId, int LowerRange, int UpperRange)
        {
            bool retBool = false;
            List<string> listOfRecivedFileNamesOut = null;
            List<byte[]> listOfRecivedFileBytesOut = null;
            int filesDownloadedOut = 0;
            string retString = null;
            try
            {
                if (_MbsipClientEngine != null)
                {
                    retBool = _MbsipClientEngine.AggregateReceiveMultipleFiles(AutomaticSessionIdDetection,
                     ManualyAssignedSessionId, LowerRange, UpperRange,
                     out listOfRecivedFileNamesOut, out listOfRecivedFileBytesOut, out filesDownloadedOut, out retString);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            return new MbsipResults04()
            {
                Success = retBool,
                ListOfRecivedFileNames = listOfRecivedFileNamesOut,
                ListOfRecivedFileBytes = listOfRecivedFileBytesOut,
                NumberOfFilesDownloaded = filesDownloadedOut,
                LastErrorCode = retString
            };
        }

        /// <summary>
        /// Builds one signed request from fixed account parameters, sends it, downloads the answer
        /// files for the returned session, and keeps the second file as the requested item. With
        /// exactly one answer file, that file is parsed as a failure response into StatusText and
        /// StatusNumber. With no engine, the direct engine calls throw and the catch turns that
        /// into Success false.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults05> GetSingleItemDownload(string FilePathOfItemToSave, string RequestType)
        {
            bool retBool = false;
            byte[] fileBytesOut = null;
            string statusTextOut = null;
            string statusNumberOut = null;
            try
            {
                // Working folder for copies of the signed request and of every received file; it
                // is separate from FilePathOfItemToSave.
                string pathToTmp = @"C:\Tmp" + @"\";
                string signedRequestFileName = null;

                string reportingBic = "12345";
                string reportingAccountNumberIban = "00000";
                string currencyIsoCode = "EUR";
                string copyServiceRequested = "1";
                string accountHolderAccountIban = "AT313200000000084400";
                // The filter start is always one month before the current local time.
                DateTime singleItemFilterBeginDate = @DateTime.Now.AddMonths(-1);
                string accountHolderName = "Test User";
                string accountNumberForSearchResult = "ELVIE32V4V024331";
                // The out string is XML text, not a path: it is UTF-8 encoded below and sent as
                // file content.
                retBool = MbsXmlRequests.CreateSignedXmlSingleItemRequest(out signedRequestFileName,
                    PathTo32BitJavaVm, reportingBic, reportingAccountNumberIban, copyServiceRequested,
                   currencyIsoCode, accountHolderAccountIban, singleItemFilterBeginDate, accountHolderName,
                   accountNumberForSearchResult, RequestType);
                string sessionIdOut = null;
                if (retBool)
                {
                    byte[] signedRequestData = System.Text.Encoding.UTF8.GetBytes(signedRequestFileName);
                    List<byte[]> listOfSignedRequestDataFiles = new List<byte[]>();
                    listOfSignedRequestDataFiles.Add(signedRequestData);
                    List<string> listOfSignedRequestNames = null;
                    bool retBool2 = _MbsipClientEngine.AggregateSendMultipleFiles(listOfSignedRequestDataFiles, out listOfSignedRequestNames, out sessionIdOut);
                    // A send only counts as successful if the engine also returned a non-empty
                    // session id, because the receive step needs it.
                    retBool = retBool && retBool2 && !string.IsNullOrEmpty(sessionIdOut);

                    string prettyFileNameBeforeSigning = MbsUtil.PrettyXml(signedRequestFileName);
                    string fileOutName;
                    string signedRequestFileNameOnly = "Signed_Request_" + RequestType + ".xml";
                    // The request copy is saved whether or not the send succeeded, as long as the
                    // request itself was created.
                    MbsUtil.SaveBytesIntoFileWithUniqueName(pathToTmp, signedRequestFileNameOnly, signedRequestData, out fileOutName);
                }

                List<string> listOfReceiveFileNames = null;
                List<byte[]> listOfReceiveFileBytes = null;
                if (retBool)
                {
                    int filesDownloadedOut = 0;
                    string returnString = "";
                    // Session id is passed manually (first argument false) with file range 1 to
                    // 1000; the success flag is not updated from this call, so the outcome depends
                    // on how many byte arrays came back.
                    _MbsipClientEngine.AggregateReceiveMultipleFiles(false, sessionIdOut, 1, 1000,
                        out listOfReceiveFileNames, out listOfReceiveFileBytes, out filesDownloadedOut, out returnString);
                    MbsipUtil.SaveListOfFileBytesIntoFiles(listOfReceiveFileBytes, listOfReceiveFileNames, pathToTmp);
                }

                if (retBool)
                {
                    // Two or more files mean the item is present: index 0 is skipped and index 1
                    // is written to the caller's path. For example, three received files return
                    // only the second, and the third is kept only in the temp folder.
                    if (listOfReceiveFileBytes.Count >= 2)
                    {
                        retBool = true;
                        fileBytesOut = listOfReceiveFileBytes[1];
                        MbsUtil.SaveBytesIntoFileWithOverwrite(FilePathOfItemToSave, fileBytesOut);
                        LoggerCS.Logs_Info("MbsipManager.GetSingleItemDownload saved file into: " + FilePathOfItemToSave);
                    }
                    else if (listOfReceiveFileBytes.Count == 1)
                    {
                        retBool = false;
                        MbsUtil.ParseTextFromResponseFailureXml(listOfReceiveFileBytes[0], out statusTextOut, out statusNumberOut);
                    }
                    else
                        retBool = false;
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            // Logged on every path; both status values are null unless the one-file failure branch
            // ran.
            LoggerCS.Logs_Info("GetSingleItemDownload, statusText:" + statusTextOut + " statusNumber:" + statusNumberOut);
            return new MbsipResults05() { Success = retBool, FileBytes = fileBytesOut, StatusText = statusTextOut, StatusNumber = statusNumberOut };
        }

        /// <summary>
        /// Same request, send and receive chain as GetSingleItemDownload, but every received file
        /// after the first is written to the matching entry of FilePathOfItemToSave.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults07> GetSingleItemDownload2(List<string> FilePathOfItemToSave,
            string RequestType)
        {
            bool retBool = false;
            // Starts empty rather than null, so callers get an empty list when nothing was
            // downloaded.
            List<byte[]> fileBytesOut = new List<byte[]>();
            string statusTextOut = null;
            string statusNumberOut = null;
            try
            {
                string pathToTmp = @"C:\Tmp" + @"\";
                string signedRequestFileName = null;

                string reportingBic = "12345";
                string reportingAccountNumberIban = "00000";
                string currencyIsoCode = "EUR";
                string copyServiceRequested = "1";
                string accountHolderAccountIban = "AT313200000000084400";
                DateTime singleItemFilterBeginDate = @DateTime.Now.AddMonths(-1);
                string accountHolderName = "Test User";
                string accountNumberForSearchResult = "ELVIE32V4V024331";
                retBool = MbsXmlRequests.CreateSignedXmlSingleItemRequest(out signedRequestFileName,
                    PathTo32BitJavaVm, reportingBic, reportingAccountNumberIban, copyServiceRequested,
                   currencyIsoCode, accountHolderAccountIban, singleItemFilterBeginDate, accountHolderName,
                   accountNumberForSearchResult, RequestType);
                string sessionIdOut = null;
                if (retBool)
                {
                    byte[] signedRequestData = System.Text.Encoding.UTF8.GetBytes(signedRequestFileName);
                    List<byte[]> listOfSignedRequestDataFiles = new List<byte[]>();
                    listOfSignedRequestDataFiles.Add(signedRequestData);
                    List<string> listOfSignedRequestNames = null;
                    bool retBool2 = _MbsipClientEngine.AggregateSendMultipleFiles(listOfSignedRequestDataFiles, out listOfSignedRequestNames, out sessionIdOut);
                    retBool = retBool && retBool2 && !string.IsNullOrEmpty(sessionIdOut);

                    string prettyFileNameBeforeSigning = MbsUtil.PrettyXml(signedRequestFileName);
                    string fileOutName;
                    string signedRequestFileNameOnly = "Signed_Request_" + RequestType + ".xml";
                    MbsUtil.SaveBytesIntoFileWithUniqueName(pathToTmp, signedRequestFileNameOnly, signedRequestData, out fileOutName);
                }

                List<string> listOfReceiveFileNames = null;
                List<byte[]> listOfReceiveFileBytes = null;
                if (retBool)
                {
                    int filesDownloadedOut = 0;
                    string returnString = "";
                    _MbsipClientEngine.AggregateReceiveMultipleFiles(false, sessionIdOut, 1, 1000,
                        out listOfReceiveFileNames, out listOfReceiveFileBytes, out filesDownloadedOut, out returnString);
                    MbsipUtil.SaveListOfFileBytesIntoFiles(listOfReceiveFileBytes, listOfReceiveFileNames, pathToTmp);
                }

                if (retBool)
                {
                    if (listOfReceiveFileBytes.Count >= 2)
                    {
                        retBool = true;

                        // Pairs path i with received file i+1 and stops at whichever runs out
                        // first. For example, 2 paths and 4 files write files 1 and 2 and leave
                        // file 3 unsaved; 3 paths and 2 files write only file 1. Success stays
                        // true in both cases.
                        for (int i = 0; i < FilePathOfItemToSave.Count && (i + 1) < listOfReceiveFileBytes.Count; i++)
                        {
                            byte[] val = listOfReceiveFileBytes[i + 1];
                            fileBytesOut.Add(val);
                            MbsUtil.SaveBytesIntoFileWithOverwrite(FilePathOfItemToSave[i], val);
                            LoggerCS.Logs_Info("MbsipManager.GetSingleItemDownload2 saved file into: " + FilePathOfItemToSave[i]);
                        }
                    }
                    else if (listOfReceiveFileBytes.Count == 1)
                    {
                        retBool = false;
                        MbsUtil.ParseTextFromResponseFailureXml(listOfReceiveFileBytes[0], out statusTextOut, out statusNumberOut);
                    }
                    else
                        retBool = false;
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }
            LoggerCS.Logs_Info("GetSingleItemDownload2, statusText:" + statusTextOut + " statusNumber:" + statusNumberOut);
            return new MbsipResults07() { Success = retBool, FileBytes = fileBytesOut, StatusText = statusTextOut, StatusNumber = statusNumberOut };
        }

        /// <summary>
        /// Starts the Java VM if needed, derives a MAC key from Pin, Tan and Disposer, and signs
        /// unsignedXmlFile with SignatureMethod; SignedXmlFile is null when any step throws.
        /// </summary>
        public async System.Threading.Tasks.Task<IMbsipResults06> CreateMbsXmlDSig(string SignatureMethod, string Pin,
            string Tan, string Disposer, string unsignedXmlFile)
        {
            bool retBool = false;
            string signedXmlFile = null;
            try
            {
                // Uses the Java path found by Initialize, so Initialize should run first; the
                // library folder is a relative path and resolves against the process's current
                // directory.
                MbsEngine.InitializeAndStartJvmIfNeeded(PathTo32BitJavaVm, @"Mbsip\JavaLIb\");
                MbsEngine.SetupClosingJavaOnProcessExitIfNeeded();

                string MacKey = MbsEngine.CreateMacKey(Pin, Tan, Disposer);
                retBool = MbsEngine.GenerateSignatureMAC(SignatureMethod, unsignedXmlFile, MacKey, out signedXmlFile);
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
                retBool = false;
            }

            return new MbsipResults06() { Success = retBool, SignedXmlFile = signedXmlFile };

        }

        /// <summary>
        /// Echoes its input without touching the engine, so it works before Initialize.
        /// </summary>
        public string PingTest(string input)
        {
            return "Input was: " + input;
        }
    }

    // transfer objects for serialization here that are RETURNED BY ABOVE INTERFACE here
    public class MbsipResults01 : IMbsipResults01
    {
        /// <summary>
        /// Result of AggregateSendFile; properties are only ever set from the engine's outputs or
        /// left at their defaults.
        /// </summary>
        public bool Success { get; set; }
        public string FileName { get; set; }
    }

    public class MbsipResults02 : IMbsipResults02
    {
        /// <summary>
        /// Result of AggregateReceiveFile.
        /// </summary>
        public bool Success { get; set; }
        public byte[] FileBytes { get; set; }
        public string LastErrorCode { get; set; }
    }

    public class MbsipResults03 : IMbsipResults03
    {
        /// <summary>
        /// Result of AggregateSendMultipleFiles; sessionId is the engine's out string.
        /// </summary>
        public bool Success { get; set; }
        public List<string> FileNames { get; set; }
        public string sessionId { get; set; }
    }

    public class MbsipResults04 : IMbsipResults04
    {
        /// <summary>
        /// Result of AggregateReceiveMultipleFiles; the two lists come from the engine and are not
        /// checked here to be the same length.
        /// </summary>
        public bool Success { get; set; }
        public List<string> ListOfRecivedFileNames { get; set; }
        public List<byte[]> ListOfRecivedFileBytes { get; set; }
        public int NumberOfFilesDownloaded { get; set; }
        public string LastErrorCode { get; set; }
    }

    public class MbsipResults05 : IMbsipResults05
    {
        /// <summary>
        /// Result of GetSingleItemDownload; StatusText and StatusNumber are filled only when the
        /// server returned a single failure file.
        /// </summary>
        public bool Success { get; set; }
        public byte[] FileBytes { get; set; }
        public string StatusText { get; set; }
        public string StatusNumber { get; set; }
    }

    public class MbsipResults06 : IMbsipResults06
    {
        /// <summary>
        /// Result of CreateMbsXmlDSig.
        /// </summary>
        public bool Success { get; set; }
        public string SignedXmlFile { get; set; }
    }

    public class MbsipResults07 : IMbsipResults07
    {
        /// <summary>
        /// Result of GetSingleItemDownload2; FileBytes is never null and holds only the files that
        /// were also written to disk.
        /// </summary>
        public bool Success { get; set; }
        public List<byte[]> FileBytes { get; set; }
        public string StatusText { get; set; }
        public string StatusNumber { get; set; }
    }

    /// <summary>
    /// Stateless helpers; most catch and log their own exceptions and signal failure by a null
    /// result or a false return value.
    /// </summary>
    public static class MbsipUtil
    {
        /// <summary>
        /// Uses Optimal level, unlike CompressDataGZip, which uses Fastest; returns null if input
        /// is null or compression throws.
        /// </summary>
        public static byte[] CompressDataDeflate(byte[] input)
        {
            byte[] retArray = null;
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                // leaveOpen is true so the memory stream is still usable after the deflate stream
                // is closed.
                System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionLevel.Optimal, true);
                ds.Write(input, 0, input.Length);
                // Closing the compressor flushes its final block; ToArray before this would miss
                // data.
                ds.Close();
                retArray = ms.ToArray();
                ms.Close();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retArray;
        }

        /// <summary>
        /// The GZip output is what CompressIfAboveLimit produces and what DeCompressDataGZip
        /// expects.
        /// </summary>
        public static byte[] CompressDataGZip(byte[] input)
        {
            byte[] retArray = null;
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.IO.Compression.GZipStream gs = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionLevel.Fastest, true);
                gs.Write(input, 0, input.Length);
                gs.Close();
                retArray = ms.ToArray();
                ms.Close();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retArray;
        }

        /// <summary>
        /// A negative COMPRESS_LIMIT turns compression off. Otherwise inputs at least that long are
        /// GZip-compressed: with limit 1024, 2000 bytes are compressed and 500 bytes are returned
        /// as the same array. A null input gives a null output.
        /// </summary>
        public static void CompressIfAboveLimit(byte[] InData, out byte[] CompressedData, int COMPRESS_LIMIT)
        {
            CompressedData = null;
            try
            {
                if (InData != null)
                {
                    int inLength = InData.Length;
                    // With limit 0 every non-null input, even an empty one, is compressed.
                    if ((COMPRESS_LIMIT >= 0) && (inLength >= COMPRESS_LIMIT))
                    {
                        CompressedData = CompressDataGZip(InData);
                    }
                    else
                    {
                        CompressedData = InData;
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
        }

        /// <summary>
        /// The receiver must pass the original size and the same limit the sender used, so both
        /// sides take the same branch; if a compressed buffer were treated as plain data it would
        /// be returned unchanged.
        /// </summary>
        public static void DeCompressIfAboveLimit(byte[] CompressedData, int OriginalFileSIze, out byte[] OutData, int COMPRESS_LIMIT)
        {
            OutData = null;
            try
            {
                if ((COMPRESS_LIMIT >= 0) && (OriginalFileSIze >= COMPRESS_LIMIT))
                {
                    OutData = DeCompressDataGZip(CompressedData);
                }
                else
                {
                    OutData = CompressedData;
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Returns null if input is null; a failure while reading is logged inside
        /// ReadStreamIntoMemStream and not rethrown, so partially read bytes can still be returned
        /// here.
        /// </summary>
        public static byte[] DeCompressDataDeflate(byte[] input)
        {
            byte[] retArray = null;
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(input);
                System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
                System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
                ReadStreamIntoMemStream(ds, ms2);
                ds.Close();
                ms.Close();
                retArray = ms2.ToArray();
                ms2.Close();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retArray;
        }

        /// <summary>
        /// GZip counterpart of DeCompressDataDeflate, with the same behavior on read errors.
        /// </summary>
        public static byte[] DeCompressDataGZip(byte[] input)
        {
            byte[] retArray = null;
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(input);
                System.IO.Compression.GZipStream ds = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
                System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
                ReadStreamIntoMemStream(ds, ms2);
                ds.Close();
                ms.Close();
                retArray = ms2.ToArray();
                ms2.Close();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retArray;
        }

        /// <summary>
        /// Copies in 1024-byte chunks until Read returns 0, then closes inStream. An IOException is
        /// rewrapped and caught by the outer handler, so callers never see it and the output keeps
        /// whatever was written so far.
        /// </summary>
        private static void ReadStreamIntoMemStream(System.IO.Stream inStream, System.IO.MemoryStream outputStream)
        {
            try
            {
                byte[] buffer = new byte[1024];
                int len;
                try
                {
                    do
                    {
                        len = inStream.Read(buffer, 0, buffer.Length);
                        if (len != 0)
                        {
                            outputStream.Write(buffer, 0, len);
                        }
                    }
                    while (len != 0);
                }
                catch (System.IO.IOException ex)
                {
                    inStream.Close();
                    throw new Exception(ex.ToString());
                }
                inStream.Close();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Returns false without logging when the file does not exist; on success fileBytes holds
        /// the whole file, and an empty file gives an empty array.
        /// </summary>
        public static bool LoadFileIntoBytes(string FilePathOfFileToSend, out byte[] fileBytes)
        {
            fileBytes = null;
            bool retBool = false;
            try
            {
                if (System.IO.File.Exists(FilePathOfFileToSend))
                {
                    // Read-only access; the file is read in 4096-byte chunks into memory.
                    System.IO.FileStream fs = new System.IO.FileStream(FilePathOfFileToSend, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    byte[] buffer = new byte[4096];
                    int len;
                    try
                    {
                        do
                        {
                            len = fs.Read(buffer, 0, buffer.Length);
                            if (len != 0)
                            {
                                ms.Write(buffer, 0, len);
                            }
                        }
                        while (len != 0);
                    }
                    catch (System.IO.IOException ex)
                    {
                        // The stream is closed before rethrowing so the file handle is not left
                        // open; the outer catch then reports false.
                        fs.Close();
                        retBool = false;
                        throw new Exception(ex.ToString());
                    }
                    fs.Close();
                    fs = null;
                    fileBytes = ms.ToArray();
                    ms.Close();
                    retBool = true;
                }
            }
            catch (Exception exc)
            {
                retBool = false;
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retBool;
        }

        /// <summary>
        /// Does nothing for null data; creates the target directory if needed. If the file already
        /// exists, a timestamp is inserted before the extension, so "a.xml" becomes
        /// "a_yyyy.MM.dd-HH.mm.ss.xml" and the existing file is kept.
        /// </summary>
        public static void SaveBytesIntoFileWithUniqueName(string FilePathAndNameWhereToSave, byte[] Data)
        {
            try
            {
                if (Data != null)
                {
                    if (!System.IO.File.Exists(FilePathAndNameWhereToSave))
                    {
                        string directory;
                        directory = System.IO.Path.GetDirectoryName(FilePathAndNameWhereToSave);
                        if (!System.IO.Directory.Exists(directory))
                        {
                            System.IO.Directory.CreateDirectory(directory);
                        }
                        System.IO.FileStream fileStream = System.IO.File.Create(FilePathAndNameWhereToSave);
                        fileStream.Write(Data, 0, Data.Length);
                        fileStream.Close();
                    }
                    else
                    {
                        DateTime currentDate = DateTime.Now;
                        string currentDateString = string.Format("{0:yyyy.MM.dd-HH.mm.ss}", currentDate);

                        string directory;
                        directory = System.IO.Path.GetDirectoryName(FilePathAndNameWhereToSave);
                        if (!System.IO.Directory.Exists(directory))
                        {
                            System.IO.Directory.CreateDirectory(directory);
                        }

                        string fileNameOnly = System.IO.Path.GetFileNameWithoutExtension(FilePathAndNameWhereToSave);
                        string fileExtensionOnly = System.IO.Path.GetExtension(FilePathAndNameWhereToSave);
                        // The timestamp has one-second resolution, so a second save of the same
                        // name within that second is passed to File.Create again, which replaces
                        // that timestamped file.
                        string alteredFilePathAndNameWhereToSave = fileNameOnly + "_" + currentDateString + fileExtensionOnly;
                        System.IO.FileStream fileStream = System.IO.File.Create(System.IO.Path.Combine(directory, alteredFilePathAndNameWhereToSave));
                        fileStream.Write(Data, 0, Data.Length);
                        fileStream.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
        }

        /// <summary>
        /// Replaces the ninth character with 'R', e.g. "ABCDEFGHSxyz" becomes "ABCDEFGHRxyz"; names
        /// shorter than nine characters throw, are logged, and return null.
        /// </summary>
        public static string ConvertSendToRecieveFileName(string sendName)
        {
            string retString = null;
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(sendName);
                sb[8] = 'R';
                retString = sb.ToString();
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retString;
        }

        /// <summary>
        /// Takes the first eight characters, e.g. "ABCDEFGHSxyz" gives "ABCDEFGH"; shorter names
        /// throw inside Substring and return null.
        /// </summary>
        public static string ExtractSessionIdFromFileName(string fileName)
        {
            string returnString = null;
            try
            {
                if (fileName != null)
                {
                    returnString = fileName.Substring(0, 8);
                }
            }
            catch (Exception exc)
            {
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return returnString;
        }

        /// <summary>
        /// Files that fail to load are left out, so the output can be shorter than the input and
        /// indexes may no longer match. The result is true only if every file loaded, and an empty
        /// input list gives true with an empty output.
        /// </summary>
        public static bool LoadFilesIntoBytes(List<string> filenamesInput, out List<byte[]> filesBytes)
        {
            bool retVal = true;
            filesBytes = new List<byte[]>();
            try
            {
                foreach (string a in filenamesInput)
                {
                    byte[] outBytes = null;
                    bool partRetVal = LoadFileIntoBytes(a, out outBytes);
                    if (partRetVal)
                    {
                        filesBytes.Add(outBytes);
                    }
                    // Using &= keeps going after a failure so later files are still loaded.
                    retVal &= partRetVal;
                }
            }
            catch (Exception exc)
            {
                retVal = false;
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Pairs bytes and names by index up to the shorter list. Names that resolve outside
        /// directory are skipped but still count as success, so true means the loop finished, not
        /// that every file was written.
        /// </summary>
        public static bool SaveListOfFileBytesIntoFiles(List<byte[]> listOfFileBytes, List<string> listOfFileNames, string directory)
        {
            bool retVal = false;
            try
            {
                for (int i = 0; (i < listOfFileBytes.Count) && (i < listOfFileNames.Count); i++)
                {
                    string fileName = listOfFileNames[i];
                    byte[] dataFiles = listOfFileBytes[i];
                    // Path.Combine returns fileName alone when it is rooted, and the containment
                    // check below then rejects it unless it lies inside directory.
                    string targetPath = System.IO.Path.Combine(directory, fileName);
                    if (!IsPathInsideDirectory(directory, targetPath))
                    {
                        LoggerCS.Logs_Exception("File name points outside of target directory, file not saved: " + fileName);
                        continue;
                    }
                    SaveBytesIntoFileWithUniqueName(targetPath, dataFiles);
                }
                retVal = true;
            }
            catch (Exception exc)
            {
                retVal = false;
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Compares full paths case-insensitively. For example, with directory "C:\Tmp" a name
        /// "..\a.xml" resolves to "C:\a.xml" and is rejected; a null or empty directory means the
        /// current directory.
        /// </summary>
        private static bool IsPathInsideDirectory(string directory, string filePath)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) &&
                !baseFull.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a sibling such as "C:\Tmp2\x" from matching the
                // prefix "C:\Tmp".
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }
            string fileFull = System.IO.Path.GetFullPath(filePath);
            return fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Skips element 0 and trims the rest, so {"CMD", " a ", "b"} gives ["a", "b"]. A null
        /// array or a null element throws, and the result is false; in the null-element case the
        /// list keeps the items added before it.
        /// </summary>
        public static bool ExtractParametersFromReplayIntoList(string[] rawParameters, out List<string> extractedStrings)
        {
            bool retVal = false;
            extractedStrings = new List<string>();
            try
            {
                for (int i = 1; i < rawParameters.Length; i++)
                {
                    string curOutString = rawParameters[i].Trim();
                    extractedStrings.Add(curOutString);
                }

                retVal = true;
            }
            catch (Exception exc)
            {
                retVal = false;
                LoggerCS.Logs_Exception(exc.ToString());
            }
            return retVal;
        }
    }
}
