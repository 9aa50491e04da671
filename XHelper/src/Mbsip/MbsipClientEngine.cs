/*
 * Drives a line-based request/reply client protocol over a TLS 1.2 TCP connection, covering login,
 * single and batch file transfers, certificate downloads and logout. ConnectTcpSsl must run first,
 * because it creates the socket and SslStream that every other method shares. Each Aggregate
 * method checks CheckIfCommunicationIsValid, fills command objects and passes them to the
 * RunCommand overload for their type. That overload writes a CRLF-terminated text line, reads
 * replies through ReadInMbsipReplay and, for transfers, moves binary data raw or escaped depending
 * on COMPRESS_LIMIT. Any read failure latches FatalCommunicationError, which blocks further
 * commands until the next reconnect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace XHelper.Mbsip
{

    #region MbsipClientEngine
    /// <summary>
    /// Holds one connection at a time. All methods share the same stream, receive buffer and
    /// COMPRESS_LIMIT, so calls on one instance must not overlap and must follow the protocol
    /// order: connect, login, transfers, logout, disconnect.
    /// </summary>
    class MbsipClientEngine
    {
        //  NETWORK AND DATA
        private SslStream _sslStream;
        /// <summary>
        /// _sslStream and _TcpClient are both non-null only after ConnectTcpSsl completed the
        /// handshake. Any failure there clears both again, and DisConnectTcpSsl clears both.
        /// </summary>
        private TcpClient _TcpClient;
        // Default RX_BUFFER_SIZE
        private static int RX_BUFFER_SIZE = 4096;  //default size
        /// <summary>
        /// Scratch buffer for the two line readers. Each line overwrites it from index 0, and a
        /// line stops at RX_BUFFER_SIZE bytes even when no line end has arrived. The array is sized
        /// once, when the instance is constructed.
        /// </summary>
        private byte[] _Rx_buffer = new byte[RX_BUFFER_SIZE];

        // PROTOCOL  (note test of various character)
        private static int CHAR_LF = 10;
        /// <summary>
        /// The line readers compare received bytes against these values. In the strict reader LF
        /// ends a line; in the tolerant reader only CR directly followed by LF ends it.
        /// </summary>
        private static int CHAR_CR = 13;

        // Transfer status
        public const int _150_START_DATA_TRANSFER = 150;
        /// <summary>
        /// 150 must be the first token of the reply that the transfer RunCommand overloads receive
        /// before any binary data moves in either direction.
        /// </summary>
        public const int _84_FILE_IS_NO_LONGER_AVAILABLE_OR_UNKNOWN = 84;

        public const int _70_ERROR = 70;
        public const int _80_ERROR = 80;
        public const int _82_ERROR = 82;
        public const int _87_ERROR = 87;

        /// <summary>
        /// Applied to SslStream.ReadTimeout after the handshake, so every blocking ReadByte waits
        /// at most 60 seconds. A timeout surfaces as an IOException, which the read helpers turn
        /// into end of data plus FatalCommunicationError.
        /// </summary>
        public const int _READ_TIMEOUT_MS_FOR_SSL_STREAM = 60000;
        /// <summary>
        /// Read by ValidateServerCertificate. When true, a server certificate with policy errors is
        /// still accepted, and a log line records the forcing.
        /// </summary>
        public bool ForceCertificateIsValid = false;

        /// <summary>
        /// Set during login from the ELCHECKCOMPRESS reply, or to -1 when that reply is not OK.
        /// Every transfer copies this value into its command. A value of 0 or more selects the
        /// escaped transport format for binary data, while -1 selects raw bytes. For example, a
        /// server limit of 1000 makes all later uploads and downloads use the escaped format.
        /// </summary>
        public int COMPRESS_LIMIT = -1;

        #region Customization of behavior for specific test cases
        /// <summary>
        /// Set to true by any IOException in a read helper and reset only by ConnectTcpSsl. Once it
        /// is set, CheckIfCommunicationIsValid fails and every Aggregate method returns false
        /// without sending anything.
        /// </summary>
        private bool FatalCommunicationError = false;
        /// <summary>
        /// When true, adds per-command dumps through LogCommand, TLS details at connect time and
        /// hex dumps of binary payloads. Plain Tx/Rx line logging happens regardless of this flag.
        /// </summary>
        public bool TurnOnAdvancedLogging;
        #endregion

        #region TCP-SSL functions
        /// <summary>
        /// Opens a fresh TCP connection and authenticates it as a TLS 1.2 client against hostName,
        /// returning true only when the handshake finished. Any previous connection is dropped
        /// first and FatalCommunicationError is reset, so calling this again is how the engine
        /// recovers after a read failure. On any exception both fields are cleared again, which
        /// leaves the engine in the same disconnected state it had before the first call.
        /// </summary>
        public bool ConnectTcpSsl(string hostName, int port)
        {
            bool rez = false;

            try
            {

                // Dropping the old stream reference and closing the old client first keeps later
                // commands from running on a socket left over from an earlier session.
                if (this._sslStream != null)
                {
                    _sslStream = null;
                }
                if (this._TcpClient != null)
                {
                    this._TcpClient.Close();
                    this._TcpClient = null;
                }
                // Clearing the latch here is what makes a reconnect usable again after a timeout.
                FatalCommunicationError = false;

                // make TCP and SSL conenction
                LoggerCS.Logs_Info("About to make TCP connection");
                LoggerCS.Logs_Info("Input parameters: HostName: " + hostName + " ; port: " + port);
                // The constructor resolves the host and connects synchronously. DNS failures and
                // refused connections throw into the catch below.
                this._TcpClient = new TcpClient(hostName, port);
                var localEndPoint = this._TcpClient.Client.LocalEndPoint.ToString();
                var remoteEndPoint = this._TcpClient.Client.RemoteEndPoint.ToString();
                LoggerCS.Logs_Info("Have TCP connection. LocalIP: " + localEndPoint + " ;RemoteIP: " + remoteEndPoint);

                LoggerCS.Logs_Info("Now making SSL");
                // With leaveInnerStreamOpen set to false, the SSL stream owns the network stream.
                // The callback decides whether the server certificate is accepted.
                this._sslStream = new SslStream(this._TcpClient.GetStream(), false,
                                                new RemoteCertificateValidationCallback(this.ValidateServerCertificate));
                // The server certificate is checked against hostName. No client certificates are
                // offered, only TLS 1.2 is allowed, and revocation is not checked because the last
                // argument is false.
                this._sslStream.AuthenticateAsClient(hostName, null, SslProtocols.Tls12, false);

                LoggerCS.Logs_Info("Have TCP-SSL connection");
                // Set after the handshake, so it governs protocol reads but not the authentication
                // itself.
                this._sslStream.ReadTimeout = _READ_TIMEOUT_MS_FOR_SSL_STREAM;
                rez = true;

                // These diagnostics run after rez is already true. An exception inside them still
                // lands in the catch, which resets rez and tears the connection down.
                if (TurnOnAdvancedLogging)
                {
                    LoggerCS.Logs_Info("SSL IsAuthenticated: " + this._sslStream.IsAuthenticated);
                    LoggerCS.Logs_Info("TCP IsConnected: " + _TcpClient.Connected);
                    LoggerCS.Logs_Info("--------------------");
                    this.DisplaySecurityLevel(this._sslStream);
                    this.DisplaySecurityServices(this._sslStream);
                    this.DisplayCertificateInformation(this._sslStream);
                    this.DisplayStreamProperties(this._sslStream);
                    LoggerCS.Logs_Info("--------------------");
                }

            }
            catch (Exception ex)
            {
                // Handshake failures, certificate rejections, DNS errors and socket errors all end
                // here. Only the text of the exception is logged.
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }

            // Shared cleanup for every failure path, so a half-built connection is never left in
            // the fields.
            if (!rez)
            {
                if (this._sslStream != null)
                {
                    this._sslStream = null;
                }
                if (this._TcpClient != null)
                {
                    this._TcpClient.Close();
                    this._TcpClient = null;
                }
            }
            return rez;
        }
        /// <summary>
        /// Returns true only when both stream objects exist, the socket reports connected and no
        /// read has failed since the last connect. TcpClient.Connected reflects the last socket
        /// operation, so a peer that closed quietly can still pass this check until a read fails.
        /// </summary>
        public bool CheckIfCommunicationIsValid()
        {
            bool rez = false;

            try
            {
                rez = (this._sslStream != null) &&
                      (this._TcpClient != null) &&
                      (this._TcpClient.Connected) &&
                      (!FatalCommunicationError);
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }

            return rez;
        }
        /// <summary>
        /// Certificate callback for SslStream. It accepts the server certificate only when the
        /// chain and name checks reported no policy errors, unless ForceCertificateIsValid
        /// overrides a failed check. Returning false makes AuthenticateAsClient throw, and
        /// ConnectTcpSsl catches that and returns false. An exception inside this callback also
        /// results in false.
        /// </summary>
        bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool rez = false;
            try
            {
                rez = (sslPolicyErrors == SslPolicyErrors.None);
                if (rez)
                {
                    LoggerCS.Logs_Info("Server certificate validation: VALID.");
                }
                else
                {
                    LoggerCS.Logs_Info("Server certificate validation: INVALID. Maybe you are missing root certificate on client machine.");
                }
                // The override runs after the verdict is logged, so the log shows both the real
                // result and the forcing.
                if (ForceCertificateIsValid)
                {
                    if (!rez)
                    {
                        rez = true;
                        LoggerCS.Logs_Info("Server certificate validation: Forcing invalid certificate to be valid. ");
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
            return rez;
        }
        /// <summary>
        /// Closes only the transport and sends no protocol logout, so call AggregateDisConnectMbsip
        /// first for an orderly session end. Calling this again when already disconnected does
        /// nothing, because both fields are null.
        /// </summary>
        public void DisConnectTcpSsl()
        {
            try
            {
                if (this._sslStream != null)
                {
                    this._sslStream = null;
                }
                if (this._TcpClient != null)
                {
                    this._TcpClient.Close();
                    LoggerCS.Logs_Info("TCP IsConnected: " + _TcpClient.Connected);
                    this._TcpClient = null;
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        #endregion

        #region MBSIP function  
        /// <summary>
        /// Runs the fixed login sequence on an open connection. Returns true only if the user id,
        /// the password and the date-time query all got a +OK reply. The steps must stay in this
        /// order: the announcement is read first because the server speaks before any command, and
        /// each command reads its own reply before the next one is written. On an invalid
        /// connection nothing is sent and the result is false.
        /// </summary>
        public bool AggregateConnectMbsip(string serverId, string userId, string password)
        {
            bool rez = false;
            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    // A Type1 command sends no request. RunCommand only reads the greeting line
                    // into Info.
                    MbsipReadServerAnnouncement command1 = new MbsipReadServerAnnouncement();
                    this.RunCommand(command1);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command1);
                    }

                    // Replies to the setup commands before ELKOMMBER are not inspected. Only
                    // ELCHECKCOMPRESS has an effect here, because its reply sets COMPRESS_LIMIT.
                    MbsipELCONNECT command2 = new MbsipELCONNECT();
                    this.RunCommand(command2);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command2);
                    }

                    MbsipELCHECKSAMEPORT command3 = new MbsipELCHECKSAMEPORT();
                    this.RunCommand(command3);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command3);
                    }

                    MbsipELCHECKCOMPRESS command4 = new MbsipELCHECKCOMPRESS();
                    this.RunCommand(command4);
                    // Only an OK reply adopts the server limit. Any other reply, including Null
                    // after a read failure, forces raw transfers with -1.
                    if (command4.MbsReply == MbsipReplay.OK)
                    {
                        this.COMPRESS_LIMIT = command4.LimitForCompression;
                    }
                    else
                    {
                        this.COMPRESS_LIMIT = -1;
                    }
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command4);
                    }

                    // The client application id, version and additional info are fixed strings
                    // sent verbatim, and their replies are not checked.
                    MbsipELPCPAKET command5 = new MbsipELPCPAKET();
                    command5.ClientAppId = "ELBA";
                    this.RunCommand(command5);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command5);
                    }

                    MbsipELPCVERSION command6 = new MbsipELPCVERSION();
                    command6.ClientAppVersion = "5800";
                    this.RunCommand(command6);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command6);
                    }

                    MbsipELADDITIONAL_INFO command7 = new MbsipELADDITIONAL_INFO();
                    command7.AdditionalInfo = "MBSV 70";
                    this.RunCommand(command7);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command7);
                    }

                    MbsipELRZKENNUNG command8 = new MbsipELRZKENNUNG();
                    // serverId is sent unchanged as the DataCenter parameter.
                    command8.DataCenter = serverId;
                    this.RunCommand(command8);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command8);
                    }

                    MbsipELKOMMBER command9 = new MbsipELKOMMBER();
                    command9.UserId = userId;
                    this.RunCommand(command9);
                    // From here on each step runs only if every earlier checked step succeeded, so
                    // a rejected user id never causes the password to be sent.
                    rez = (command9.MbsReply == MbsipReplay.OK);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command9);
                    }

                    if (rez)
                    {
                        // The password value is masked in the Tx log and in the command log; see
                        // RunCommand and LogCommand for MbsipCommandType3.
                        MbsipELKOMMPW command10 = new MbsipELKOMMPW();
                        command10.Password = password;
                        this.RunCommand(command10);
                        rez = rez && (command10.MbsReply == MbsipReplay.OK);
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command10);
                        }
                    }

                    if (rez)
                    {
                        // A successful date-time query is the last condition for a completed
                        // login.
                        MbsipGETDATETIME command11 = new MbsipGETDATETIME();
                        this.RunCommand(command11);
                        rez = rez && (command11.MbsReply == MbsipReplay.OK);
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command11);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Builds the password from three parts and passes it to AggregateConnectMbsip. Null or
        /// empty parts become empty strings, so both separators are always present. For example,
        /// the parts abc, 123 and S1 give abc-123#S1, and three null parts give -#. The connection
        /// is checked here and checked again by the delegate.
        /// </summary>
        public bool AggregateConnectMbsip2(string serverId, string userId, string PasswordFixedPart, string PasswordDynamicPart, string PasswordSessionId)
        {
            bool rez = false;
            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    if (String.IsNullOrEmpty(PasswordFixedPart))
                    {
                        PasswordFixedPart = "";
                    }
                    if (String.IsNullOrEmpty(PasswordDynamicPart))
                    {
                        PasswordDynamicPart = "";
                    }
                    if (String.IsNullOrEmpty(PasswordSessionId))
                    {
                        PasswordSessionId = "";
                    }
                    string AssembliedPassword = PasswordFixedPart + "-" + PasswordDynamicPart + "#" + PasswordSessionId;

                    rez = this.AggregateConnectMbsip(serverId, userId, AssembliedPassword);
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Sends the protocol logout and reports whether the server answered +OK. The TCP/TLS
        /// connection stays open until DisConnectTcpSsl is called.
        /// </summary>
        public bool AggregateDisConnectMbsip()
        {
            bool rez = false;
            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    MbsipELDISCONNECT command1 = new MbsipELDISCONNECT();
                    this.RunCommand(command1);
                    rez = (command1.MbsReply == MbsipReplay.OK);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command1);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Uploads one byte array in two commands. The transfer command carries the data, then
        /// ELCHECK_SENDFILE confirms it with the uncompressed size and returns the server-assigned
        /// name in FileName. FileName stays null unless the first command succeeded. A null array
        /// is announced with size 0.
        /// </summary>
        public bool AggregateSendFile(Byte[] FileBytes, out string FileName)
        {
            bool rez = false;
            FileName = null;

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    int FileSizeDeCompressed = 0;
                    if (FileBytes != null)
                    {
                        FileSizeDeCompressed = FileBytes.Length;
                    }
                    // Repeats part of CheckIfCommunicationIsValid. Either way, a disconnected
                    // engine returns false without sending anything.
                    if (this._sslStream != null && this._TcpClient != null && _TcpClient.Connected)
                    {
                        MbsipELNEWFILE_SAMEPORT command1 = new MbsipELNEWFILE_SAMEPORT();
                        command1.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                        command1.FileBytesDeCompressed = FileBytes;
                        // RunCommand writes FileBytesCompressed, not FileBytesDeCompressed. For
                        // that reason CompressIfAboveLimit is called only after the limit, the
                        // bytes and the size string are set. The size sent is always the length
                        // before compression.
                        command1.FileSizeDeCompressed = FileSizeDeCompressed.ToString();
                        command1.CompressIfAboveLimit();
                        this.RunCommand(command1);
                        rez = (command1.MbsReply == MbsipReplay.OK);
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command1);
                        }

                        if (rez)
                        {
                            MbsipELCHECK_SENDFILE command2 = new MbsipELCHECK_SENDFILE();
                            // The confirmation carries the same uncompressed size that the
                            // transfer command announced.
                            command2.FileSize = FileSizeDeCompressed.ToString();
                            this.RunCommand(command2);
                            rez = rez && (command2.MbsReply == MbsipReplay.OK);
                            FileName = command2.AssignedFileName;
                            if (TurnOnAdvancedLogging)
                            {
                                LogCommand(command2);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Downloads one named file, returns its bytes after DeCompressFile, and confirms receipt
        /// with ELCHECK_RECVFILE using the size from the 150 reply. On a -ERR reply, LastErrorCode
        /// takes the second token of that line, so for a line like -ERR 84 text it becomes 84.
        /// LastErrorCode stays empty for other failures, such as a read timeout.
        /// </summary>
        public bool AggregateReceiveFile(string fileName, out Byte[] fileBytes, out string LastErrorCode)
        {
            var rez = false;
            fileBytes = null;
            LastErrorCode = "";

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    MbsipELGETFILE_SAMEPORT command1 = new MbsipELGETFILE_SAMEPORT();
                    command1.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                    command1.FileNameOfFileToGet = fileName;

                    this.RunCommand(command1);

                    string FileSizeDeCompressed = command1.FileSizeDeCompressed;
                    rez = (command1.MbsReply == MbsipReplay.OK);

                    if (!rez)
                    {
                        if (command1.MbsReply == MbsipReplay.Error)
                        {
                            string[] ReplayParameters = command1.ResponseParameters;
                            // This needs the error line to have a second token. A bare -ERR makes
                            // the index throw, and the outer catch turns that into a false result
                            // with LastErrorCode still empty.
                            LastErrorCode = ReplayParameters[1];
                        }
                    }
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command1);
                    }

                    // Runs whether or not the reply was OK, so fileBytes receives whatever
                    // FileBytesDeCompressed holds even when the method returns false.
                    command1.DeCompressFile();
                    fileBytes = command1.FileBytesDeCompressed;

                    if (rez)
                    {
                        MbsipELCHECK_RECVFILE command2 = new MbsipELCHECK_RECVFILE();
                        // FileSizeDeCompressed was captured before DeCompressFile and holds the
                        // size from the 150 reply; for example, a reply of 150 2048 gives 2048.
                        command2.FileSize = FileSizeDeCompressed;
                        this.RunCommand(command2);
                        rez = rez && (command2.MbsReply == MbsipReplay.OK);
                        if (!rez)
                        {
                            if (command1.MbsReply == MbsipReplay.Error)
                            {
                                string[] ReplayParameters = command1.ResponseParameters;
                                LastErrorCode = ReplayParameters[1];
                            }
                        }
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command2);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Requests the list of certificate file names, then downloads each one with
        /// AggregateDownloadSingleCertificate, returning names and bytes in matching order. After
        /// the first failed download the remaining names are skipped. The failed entry itself is
        /// still appended, with bytes that may be null, so numberOfCertificatesDownloaded counts
        /// it. When the list request fails, both lists stay null and the count is 0.
        /// </summary>
        public bool AggregateDownloadCertificates(out List<String> certificatesNames, out List<byte[]> certificatesBytes, out int numberOfCertificatesDownloaded)
        {
            var rez = false;
            certificatesBytes = null;
            numberOfCertificatesDownloaded = 0;
            certificatesNames = null;

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    MbsipMBS_GETUPT_FILENAMES command1 = new MbsipMBS_GETUPT_FILENAMES();
                    this.RunCommand(command1);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command1);
                    }

                    rez = (command1.MbsReply == MbsipReplay.OK);
                    if (rez)
                    {
                        List<string> ListNamesOfCerificatesToDownload = null;
                        // The tokens of the list reply go through
                        // MbsipUtil.ExtractParametersFromReplayIntoList, and the list it produces
                        // is iterated as is.
                        MbsipUtil.ExtractParametersFromReplayIntoList(command1.ResponseParameters, out ListNamesOfCerificatesToDownload);

                        certificatesBytes = new List<byte[]>();
                        certificatesNames = new List<string>();

                        foreach (string certName in ListNamesOfCerificatesToDownload)
                        {
                            if (rez)
                            {
                                Byte[] singleCertificateBytes = null;
                                rez = rez && this.AggregateDownloadSingleCertificate(certName, out singleCertificateBytes);
                                certificatesBytes.Add(singleCertificateBytes);
                                certificatesNames.Add(certName);
                            }
                        }
                        numberOfCertificatesDownloaded = certificatesBytes.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Fetches one certificate file and confirms receipt. certificateBytes is set only after an
        /// OK transfer reply, and once the transfer has succeeded the result depends only on the
        /// confirmation reply.
        /// </summary>
        public bool AggregateDownloadSingleCertificate(string certName, out Byte[] certificateBytes)
        {
            var rez = false;
            certificateBytes = null;
            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    MbsipMBS_GETUPT_FILE_SAMEPORT command = new MbsipMBS_GETUPT_FILE_SAMEPORT();
                    command.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                    command.FileNameOfFileToGet = certName;
                    this.RunCommand(command);
                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command);
                    }

                    rez = (command.MbsReply == MbsipReplay.OK);
                    if (rez)
                    {
                        command.DeCompressFile();
                        certificateBytes = command.FileBytesDeCompressed;
                        string FileSizeDeCompressed = command.FileSizeDeCompressed;
                        // The size string is copied out before the command reference is dropped,
                        // because the confirmation still needs it.
                        command = null;

                        MbsipELCHECK_RECVFILE command2 = new MbsipELCHECK_RECVFILE();
                        command2.FileSize = FileSizeDeCompressed;
                        this.RunCommand(command2);
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command2);
                        }
                        rez = (command2.MbsReply == MbsipReplay.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Uploads each non-empty array with the restartable command pair and collects the assigned
        /// names in send order. Null or empty entries are skipped without affecting the result, and
        /// the first failure stops all later uploads. sessionId comes from the name in the 150
        /// reply of the first successful upload, not from the confirmation.
        /// </summary>
        public bool AggregateSendMultipleFiles(List<byte[]> listOfFiles, out List<string> FileNames, out string sessionId)
        {
            bool rez = false;
            FileNames = new List<string>();
            sessionId = null;

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    // FirstCycle becomes true once the session id has been taken from the first
                    // successful upload, so later uploads leave sessionId unchanged.
                    bool FirstCycle = false;
                    bool overallRez = true;

                    foreach (var binFile in listOfFiles)
                    {
                        if (overallRez)
                        {
                            Byte[] FileBytes = binFile;
                            // Empty arrays are not sent. For example, the input a, empty, b
                            // produces two names and still returns true if both uploads succeed.
                            if (FileBytes != null && FileBytes.Length > 0)
                            {
                                MbsipELNEWFILE_SAMEPORT_RESTART command1 = new MbsipELNEWFILE_SAMEPORT_RESTART();
                                command1.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                                command1.FileBytesDeCompressed = FileBytes;
                                string FileSizeDeCompressed = FileBytes.Length.ToString();
                                command1.FileSizeDeCompressed = FileSizeDeCompressed;
                                command1.CompressIfAboveLimit();
                                this.RunCommand(command1);
                                var temRez1 = (command1.MbsReply == MbsipReplay.OK);

                                if (TurnOnAdvancedLogging)
                                {
                                    LogCommand(command1);
                                }
                                // Read before the confirmation command, because this value is the
                                // second token of this command's own 150 reply.
                                string FileNameIfGiven = command1.FileNameIfGiven;

                                if (temRez1)
                                {
                                    MbsipELCHECK_SENDFILE_RESTART command2 = new MbsipELCHECK_SENDFILE_RESTART();
                                    command2.FileSize = FileSizeDeCompressed;
                                    this.RunCommand(command2);
                                    var temRez2 = (command2.MbsReply == MbsipReplay.OK);
                                    if (TurnOnAdvancedLogging)
                                    {
                                        LogCommand(command2);
                                    }
                                    var AssignedFileName = command2.AssignedFileName;
                                    temRez1 = temRez1 && temRez2;
                                    if (temRez1)
                                    {
                                        FileNames.Add(AssignedFileName);
                                        if (!FirstCycle)
                                        {
                                            sessionId = MbsipUtil.ExtractSessionIdFromFileName(FileNameIfGiven);
                                            FirstCycle = true;
                                        }
                                    }
                                }
                                // Once this is false, the check at the top of the loop skips every
                                // remaining entry. Names already added stay in FileNames.
                                overallRez = overallRez && temRez1;
                            }
                        }
                    }
                    rez = overallRez;
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Same upload loop as the byte-array overload, but each entry is a path loaded through
        /// MbsipUtil.LoadFileIntoBytes. A load failure ends the loop and returns false. Unlike the
        /// other overload, an empty file is still sent, with size 0.
        /// </summary>
        public bool AggregateSendMultipleFiles(List<string> listOfFileNamesToSend, out List<string> FileNames, out string sessionId)
        {
            bool rez = false;
            FileNames = new List<string>();
            sessionId = null;

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    bool FirstCycle = false;
                    bool overallRez = true;

                    foreach (var FileNameToSend in listOfFileNamesToSend)
                    {
                        if (overallRez)
                        {
                            Byte[] FileBytes = null;
                            // The load result replaces overallRez directly, so a file that fails
                            // to load stops the batch before anything for it is sent.
                            overallRez = MbsipUtil.LoadFileIntoBytes(FileNameToSend, out FileBytes);
                            if (overallRez)
                            {
                                if (FileBytes != null)
                                {

                                    {
                                        MbsipELNEWFILE_SAMEPORT_RESTART command1 = new MbsipELNEWFILE_SAMEPORT_RESTART();
                                        command1.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                                        command1.FileBytesDeCompressed = FileBytes;
                                        string FileSizeDeCompressed = FileBytes.Length.ToString();
                                        command1.FileSizeDeCompressed = FileSizeDeCompressed;
                                        command1.CompressIfAboveLimit();
                                        this.RunCommand(command1);
                                        var temRez1 = (command1.MbsReply == MbsipReplay.OK);

                                        if (TurnOnAdvancedLogging)
                                        {
                                            LogCommand(command1);
                                        }
                                        string FileNameIfGiven = command1.FileNameIfGiven;

                                        if (temRez1)
                                        {
                                            MbsipELCHECK_SENDFILE_RESTART command2 = new MbsipELCHECK_SENDFILE_RESTART();
                                            command2.FileSize = FileSizeDeCompressed;
                                            this.RunCommand(command2);
                                            var temRez2 = (command2.MbsReply == MbsipReplay.OK);
                                            if (TurnOnAdvancedLogging)
                                            {
                                                LogCommand(command2);
                                            }
                                            var AssignedFileName = command2.AssignedFileName;
                                            temRez1 = temRez1 && temRez2;
                                            if (temRez1)
                                            {
                                                FileNames.Add(AssignedFileName);
                                                if (!FirstCycle)
                                                {
                                                    sessionId = MbsipUtil.ExtractSessionIdFromFileName(FileNameIfGiven);
                                                    FirstCycle = true;
                                                }
                                            }
                                        }
                                        overallRez = overallRez && temRez1;
                                    }
                                }
                            }
                        }
                    }
                    rez = overallRez;
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Downloads a numbered run of files whose names join the session id, the letter R and a
        /// five-digit index. For example, session ABC with the range 3 to 5 fetches ABCR00003,
        /// ABCR00004 and ABCR00005. With automatic detection the session id comes from
        /// DetectSessionId, which first uploads an empty file. The loop stops at the first failed
        /// download and keeps the files received before it. An empty range, where LowerRange
        /// exceeds UpperRange, returns true.
        /// </summary>
        public bool AggregateReceiveMultipleFiles(bool AutomaticSessionIdDetection, string ManualyAssignedSessionId,
                                                  int LowerRange, int UpperRange,
                                                  out List<string> ListOfRecivedFileNames, out List<byte[]> ListOfRecivedFileBytes,
                                                  out int NumberOfFilesDownloaded, out string LastErrorCode)
        {
            bool rez = false;
            bool overallRez = true;

            ListOfRecivedFileNames = new List<string>();
            ListOfRecivedFileBytes = new List<byte[]>();
            NumberOfFilesDownloaded = 0;
            LastErrorCode = "";

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    string sessionId = null;
                    if (AutomaticSessionIdDetection)
                    {
                        overallRez = this.DetectSessionId(out sessionId);
                    }
                    else
                    {
                        sessionId = ManualyAssignedSessionId;
                    }
                    if (overallRez)
                    {
                        // overallRez turning false ends the loop right after the failed index.
                        for (int i = LowerRange; (i <= UpperRange) & overallRez; i++)
                        {
                            // Index 42 formats as 00042. Values above 99999 print with all their
                            // digits, so the name simply gets longer.
                            string indexString = String.Format("{0:00000}", i);
                            string fileName = sessionId + "R" + indexString;
                            byte[] fileBytes = null;
                            string tempLastErrorCode = null;
                            bool oneFileRez = this.AggregateReceiveFile(fileName, out fileBytes, out tempLastErrorCode);
                            overallRez = overallRez && oneFileRez;
                            if (oneFileRez)
                            {
                                NumberOfFilesDownloaded++;
                                ListOfRecivedFileNames.Add(fileName);
                                ListOfRecivedFileBytes.Add(fileBytes);
                            }
                            else
                            {
                                // Only the code of the failing file is kept, and since the loop
                                // stops there, it is the only failure.
                                LastErrorCode = tempLastErrorCode;
                            }
                        }
                    }
                    rez = overallRez;
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }
        /// <summary>
        /// Learns the current session id by uploading a zero-length file through the restartable
        /// upload pair and taking the id from the name that the confirmation assigns. As a side
        /// effect, an empty file is left on the server. The result is true only if both replies
        /// were OK.
        /// </summary>
        public bool DetectSessionId(out string sessionId)
        {
            var rez = false;
            sessionId = null;

            try
            {
                if (this.CheckIfCommunicationIsValid())
                {
                    MbsipELNEWFILE_SAMEPORT_RESTART command1 = new MbsipELNEWFILE_SAMEPORT_RESTART();
                    command1.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                    command1.FileBytesDeCompressed = new byte[0];
                    string FileSizeDeCompressed = "0";
                    command1.FileSizeDeCompressed = FileSizeDeCompressed;
                    command1.CompressIfAboveLimit();
                    this.RunCommand(command1);
                    var temRez1 = (command1.MbsReply == MbsipReplay.OK);

                    if (TurnOnAdvancedLogging)
                    {
                        LogCommand(command1);
                    }
                    string FileNameIfGiven = command1.FileNameIfGiven;

                    if (temRez1)
                    {
                        MbsipELCHECK_SENDFILE_RESTART command2 = new MbsipELCHECK_SENDFILE_RESTART();
                        command2.FileSize = FileSizeDeCompressed;
                        this.RunCommand(command2);
                        var temRez2 = (command2.MbsReply == MbsipReplay.OK);
                        if (TurnOnAdvancedLogging)
                        {
                            LogCommand(command2);
                        }
                        var AssignedFileName = command2.AssignedFileName;
                        temRez1 = temRez1 && temRez2;
                        if (temRez1)
                        {
                            // Unlike the batch uploads, this takes the id from the confirmation's
                            // assigned name rather than from the 150 reply.
                            sessionId = MbsipUtil.ExtractSessionIdFromFileName(AssignedFileName);
                            rez = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = false;
            }
            return rez;
        }

        #endregion

        #region Raw methods - Core communication functions
        /// <summary>
        /// Logs the negotiated cipher, hash, key exchange and protocol. It is called only from
        /// ConnectTcpSsl when advanced logging is on.
        /// </summary>
        private void DisplaySecurityLevel(SslStream stream)
        {
            LoggerCS.Logs_Info(String.Format("Cipher: {0} strength {1}", stream.CipherAlgorithm, stream.CipherStrength));
            LoggerCS.Logs_Info(String.Format("Hash: {0} strength {1}", stream.HashAlgorithm, stream.HashStrength));
            LoggerCS.Logs_Info(String.Format("Key exchange: {0} strength {1}", stream.KeyExchangeAlgorithm, stream.KeyExchangeStrength));
            LoggerCS.Logs_Info(String.Format("Protocol: {0}", stream.SslProtocol));
        }
        /// <summary>
        /// Logs whether the stream is authenticated, signed and encrypted, as seen after the
        /// handshake.
        /// </summary>
        private void DisplaySecurityServices(SslStream stream)
        {
            LoggerCS.Logs_Info(String.Format("Is authenticated: {0} as server? {1}", stream.IsAuthenticated, stream.IsServer));
            LoggerCS.Logs_Info(String.Format("IsSigned: {0}", stream.IsSigned));
            LoggerCS.Logs_Info(String.Format("Is Encrypted: {0}", stream.IsEncrypted));
        }
        /// <summary>
        /// Logs read, write and timeout capabilities. CanTimeout is what allows ReadTimeout to take
        /// effect on reads.
        /// </summary>
        private void DisplayStreamProperties(SslStream stream)
        {
            LoggerCS.Logs_Info(String.Format("Can read: {0}, write {1}", stream.CanRead, stream.CanWrite));
            LoggerCS.Logs_Info(String.Format("Can timeout: {0}", stream.CanTimeout));
        }
        private void DisplayCertificateInformation(SslStream stream)
        {
            LoggerCS.Logs_Info(String.Format("Certificate revocation list checked: {0}", stream.CheckCertRevocationStatus));

            X509Certificate localCertificate = stream.LocalCertificate;
            // ConnectTcpSsl passes no client certificates, so for connections it made the null
            // branch is the expected one.
            if (stream.LocalCertificate != null)
            {
                LoggerCS.Logs_Info(String.Format("Local cert was issued to {0} and is valid from {1} until {2}.",
                    localCertificate.Subject,
                    localCertificate.GetEffectiveDateString(),
                    localCertificate.GetExpirationDateString()));
            }
            else
            {
                LoggerCS.Logs_Info(String.Format("Local certificate is null."));
            }
            // Display the properties of the server's certificate.
            X509Certificate remoteCertificate = stream.RemoteCertificate;
            if (remoteCertificate != null)
            {
                LoggerCS.Logs_Info(String.Format("Remote cert was issued to {0} and is valid from {1} until {2}.",
                    remoteCertificate.Subject,
                    remoteCertificate.GetEffectiveDateString(),
                    remoteCertificate.GetExpirationDateString()));
                LoggerCS.Logs_Info("remoteCertificate.Issuer: " + remoteCertificate.Issuer + "; remoteCertificate.Subject: " + remoteCertificate.Subject);
            }
            else
            {
                LoggerCS.Logs_Info(String.Format("Remote certificate is null."));
            }
        }
        /// <summary>
        /// BitConverter writes hyphen-separated hex pairs; for example, bytes 10 and 255 give
        /// 0A-FF. length_ must not exceed the array length, otherwise the call throws.
        /// </summary>
        private string ConvertBytesToHexString(byte[] inputBuffer, int length_)
        {
            return BitConverter.ToString(inputBuffer, 0, length_);
        }
        /// <summary>
        /// The LogCommand overloads are static and catch their own exceptions, so a logging problem
        /// cannot interrupt a protocol exchange. This overload logs the announcement text stored in
        /// Info.
        /// </summary>
        public static void LogCommand(MbsipCommandType1 command)
        {
            try
            {
                LoggerCS.Logs_Info("---Command Log------------");
                string line1 = "Command class: " + command.GetType().FullName;
                string line2 = "Command.Info: " + command.Info;
                LoggerCS.Logs_Info(line1);
                LoggerCS.Logs_Info(line2);
                LoggerCS.Logs_Info("--------------------------");
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Logs a plain command with its reply status and all reply tokens joined with a semicolon
        /// and a space.
        /// </summary>
        public static void LogCommand(MbsipCommandType2 command)
        {
            try
            {
                LoggerCS.Logs_Info("---Command Log------------");
                string line1 = "Command class: " + command.GetType().FullName;
                string line2 = "Command.CommandString: " + command.CommandString;
                LoggerCS.Logs_Info(line1);
                LoggerCS.Logs_Info(line2);
                LoggerCS.Logs_Info("Command.MbsReply: " + command.MbsReply);
                if (command.ResponseParameters != null)
                {
                    StringBuilder sb1 = new StringBuilder();
                    for (int i = 0; i < command.ResponseParameters.Length; i++)
                    {
                        sb1.Append(command.ResponseParameters[i] + "; ");
                    }
                    LoggerCS.Logs_Info("Command.ResponseParameters: " + sb1.ToString());
                }
                LoggerCS.Logs_Info("--------------------------");
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        public static void LogCommand(MbsipCommandType3 command)
        {
            try
            {
                LoggerCS.Logs_Info("---Command Log------------");
                string line1 = "Command class: " + command.GetType().FullName;
                string line2 = "Command.CommandString: " + command.CommandString;
                // The input of MbsipELKOMMPW is replaced by asterisks, so the password does not
                // reach the log through this path.
                string line3 = "Command.InputParameter: " + ((command is MbsipELKOMMPW) ? "********" : command.InputParameter);
                LoggerCS.Logs_Info(line1);
                LoggerCS.Logs_Info(line2);
                LoggerCS.Logs_Info(line3);
                LoggerCS.Logs_Info("Command.MbsReply: " + command.MbsReply);
                if (command.ResponseParameters != null)
                {
                    StringBuilder sb1 = new StringBuilder();
                    for (int i = 0; i < command.ResponseParameters.Length; i++)
                    {
                        sb1.Append(command.ResponseParameters[i] + "; ");
                    }
                    LoggerCS.Logs_Info("Command.ResponseParameters: " + sb1.ToString());
                }
                LoggerCS.Logs_Info("--------------------------");
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Logs an upload: the announced uncompressed size and the name from the 150 reply, next to
        /// the final status.
        /// </summary>
        public static void LogCommand(MbsipCommandType4 command)
        {
            try
            {
                LoggerCS.Logs_Info("---Command Log------------");
                string line1 = "Command class: " + command.GetType().FullName;
                string line2 = "Command.CommandString: " + command.CommandString;
                LoggerCS.Logs_Info(line1);
                LoggerCS.Logs_Info(line2);
                LoggerCS.Logs_Info("Command.MbsReply: " + command.MbsReply);
                LoggerCS.Logs_Info("Command.FileSizeOfOriginalFile: " + command.FileSizeDeCompressed);
                LoggerCS.Logs_Info("Command.FileNameIfGiven: " + command.FileNameIfGiven);
                if (command.ResponseParameters != null)
                {
                    StringBuilder sb1 = new StringBuilder();
                    for (int i = 0; i < command.ResponseParameters.Length; i++)
                    {
                        sb1.Append(command.ResponseParameters[i] + "; ");
                    }
                    LoggerCS.Logs_Info("Command.ResponseParameters: " + sb1.ToString());
                }
                LoggerCS.Logs_Info("--------------------------");
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Logs a download: the size from the 150 reply and the number of bytes actually received,
        /// next to the final status.
        /// </summary>
        public static void LogCommand(MbsipCommandType5 command)
        {
            try
            {
                LoggerCS.Logs_Info("---Command Log------------");
                string line1 = "Command class: " + command.GetType().FullName;
                string line2 = "Command.CommandString: " + command.CommandString;
                string line3 = "Command.InputParameter: " + command.InputParameter;
                LoggerCS.Logs_Info(line1);
                LoggerCS.Logs_Info(line2);
                LoggerCS.Logs_Info(line3);
                string line4 = "Command.MbsReply: " + command.MbsReply;
                string line5 = "Command.FileSizeDeCompressed: " + command.FileSizeDeCompressed;
                string line6 = "Command.FileSizeCompressed: " + command.FileSizeCompressed;
                LoggerCS.Logs_Info(line4);
                LoggerCS.Logs_Info(line5);
                LoggerCS.Logs_Info(line6);
                if (command.ResponseParameters != null)
                {
                    StringBuilder sb1 = new StringBuilder();
                    for (int i = 0; i < command.ResponseParameters.Length; i++)
                    {
                        sb1.Append(command.ResponseParameters[i] + "; ");
                    }
                    LoggerCS.Logs_Info("Command.ResponseParameters: " + sb1.ToString());
                }
                LoggerCS.Logs_Info("--------------------------");
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Reads one reply line byte by byte into _Rx_buffer until LF, end of stream or a full
        /// buffer, then decodes it as UTF-8 without its last two bytes. It assumes CRLF endings:
        /// for +OK x followed by CR and LF, seven bytes arrive, the counter ends at 7, and 7 minus
        /// 2 gives 5 bytes, +OK x. When the read ended on -1, no trimming happens and the counter
        /// value is used as the length. On an exception, Line stays null.
        /// </summary>
        private void ReadInLineOfTextWithoutCrLf(out string Line)
        {
            Line = null;
            try
            {
                bool read = true;
                var Rx_BufferIndex = 0;
                var int_read_sslStream = 0;
                while (read)
                {
                    try
                    {
                        // Reading one byte at a time leaves the stream positioned right after the
                        // line end, so binary data that follows the line is not consumed here.
                        int_read_sslStream = this._sslStream.ReadByte();
                    }
                    catch (IOException ioex)
                    {
                        // A timeout or closed connection ends the line and latches the fatal flag.
                        // Whatever partial line arrived is still decoded and returned.
                        this.FatalCommunicationError = true;
                        int_read_sslStream = -1;
                        LoggerCS.Logs_Info("Timeout during read operation (39)");
                        var innerEx = ioex.InnerException;
                    }
                    if (int_read_sslStream != -1)
                    {
                        _Rx_buffer[Rx_BufferIndex] = (byte)int_read_sslStream;
                    }
                    Rx_BufferIndex++;
                    // The loop also stops when the buffer is full, so a line longer than
                    // RX_BUFFER_SIZE bytes is split and the rest is read as the next line.
                    read = (int_read_sslStream != -1) &&
                           (int_read_sslStream != CHAR_LF) &&
                           (Rx_BufferIndex < RX_BUFFER_SIZE);

                }

                int i_rValue = Rx_BufferIndex - 1;
                int LengthOfReceviedData = i_rValue + 1;
                int LengthOfTextWithoutLF_CR = 0;

                if (int_read_sslStream == -1)
                {
                    LengthOfTextWithoutLF_CR = i_rValue + 1;
                }
                else
                {
                    LengthOfTextWithoutLF_CR = i_rValue - 2 + 1;
                }

                // Only the bytes of this line are decoded. The buffer beyond that length may still
                // hold bytes from an older line, and they are ignored.
                Decoder decode = Encoding.UTF8.GetDecoder();
                char[] chars = new char[LengthOfTextWithoutLF_CR];
                decode.GetChars(_Rx_buffer, 0, LengthOfTextWithoutLF_CR, chars, 0);
                var sb = new StringBuilder();
                sb.Append(chars);

                Line = sb.ToString();
                // The hex dump, which includes the line-end bytes, and the decoded text both go to
                // the Rx log.
                LoggerCS.Logs_Rx(ConvertBytesToHexString(_Rx_buffer, LengthOfReceviedData));
                LoggerCS.Logs_Rx(Line);

            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Line reader used for the server announcement. It ends a line only on CR immediately
        /// followed by LF, so a lone LF inside the greeting stays in the text. For a, LF, b, CR, LF
        /// the loop stops with the counter at 5 and returns the three bytes a, LF, b.
        /// </summary>
        private void ReadInLineOfTextWithoutCrLfButTolerateSingleLf(out string Line)
        {
            Line = null;
            try
            {
                bool read = true;
                var Rx_BufferIndex = 0;
                var int_read_sslStream = 0;
                while (read)
                {
                    try
                    {
                        int_read_sslStream = this._sslStream.ReadByte();
                    }
                    catch (IOException ioex)
                    {
                        this.FatalCommunicationError = true;
                        int_read_sslStream = -1;
                        LoggerCS.Logs_Info("Timeout during read operation (87)");
                        var innerEx = ioex.InnerException;
                    }
                    if (int_read_sslStream != -1)
                    {
                        _Rx_buffer[Rx_BufferIndex] = (byte)int_read_sslStream;
                    }
                    // The end test looks at the previous buffer slot, which is why the counter is
                    // incremented after this check rather than before it, as in the strict reader.
                    read = (int_read_sslStream != -1) &&
                           !((int_read_sslStream == CHAR_LF) && ((_Rx_buffer[Rx_BufferIndex - 1]) == CHAR_CR)) &&
                           (Rx_BufferIndex < RX_BUFFER_SIZE);
                    Rx_BufferIndex++;

                }

                int i_rValue = Rx_BufferIndex - 1;
                int LengthOfReceviedData = i_rValue + 1;
                int LengthOfTextWithoutLF_CR = 0;

                if (int_read_sslStream == -1)
                {
                    LengthOfTextWithoutLF_CR = i_rValue + 1;
                }
                else
                {
                    LengthOfTextWithoutLF_CR = i_rValue - 2 + 1;
                }

                Decoder decode = Encoding.UTF8.GetDecoder();
                char[] chars = new char[LengthOfTextWithoutLF_CR];
                decode.GetChars(_Rx_buffer, 0, LengthOfTextWithoutLF_CR, chars, 0);
                var sb = new StringBuilder();
                sb.Append(chars);

                Line = sb.ToString();
                LoggerCS.Logs_Rx(ConvertBytesToHexString(_Rx_buffer, LengthOfReceviedData));
                // CRLF pairs are removed only for the log; Line keeps any inner line breaks.
                LoggerCS.Logs_Rx(Line.Replace("\r\n", ""));
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Reads raw bytes until the stream ends, a read fails, or twice ExpectedSize bytes have
        /// been read; for example, up to 200 bytes for an expected 100. The limit is a long, so
        /// doubling a large ExpectedSize cannot overflow. On an exception, Data stays null.
        /// </summary>
        private void ReadInBinaryData(int ExpectedSize, out int ReadInSIze, out Byte[] Data)
        {
            ReadInSIze = -1;
            Data = null;
            var LocalBufferSize = (2L * ExpectedSize);
            MemoryStream cache_stream = new MemoryStream();

            try
            {
                bool read = true;
                var Rx_BufferIndex = 0;
                var int_read_sslStream = 0;
                while (read)
                {
                    try
                    {
                        int_read_sslStream = this._sslStream.ReadByte();
                    }
                    catch (IOException ioex)
                    {
                        this.FatalCommunicationError = true;
                        int_read_sslStream = -1;
                        LoggerCS.Logs_Info("Timeout during read operation (78)");
                        var innerEx = ioex.InnerException;
                    }
                    if (int_read_sslStream != -1)
                    {
                        cache_stream.WriteByte((byte)int_read_sslStream);
                    }
                    Rx_BufferIndex++;
                    read = (int_read_sslStream != -1) &&
                           (Rx_BufferIndex < LocalBufferSize);

                }

                int i_rValue = Rx_BufferIndex - 1;
                int LengthOfReceviedData = i_rValue + 1;

                cache_stream.SetLength(LengthOfReceviedData);
                Byte[] receivedData = cache_stream.ToArray();
                cache_stream.Close();
                cache_stream = null;
                if (this.TurnOnAdvancedLogging)
                {
                    LoggerCS.Logs_Rx(ConvertBytesToHexString(receivedData, LengthOfReceviedData));
                }
                Data = receivedData;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }

        }
        /// <summary>
        /// Reads raw, unescaped file data whose length is known from the 150 reply: exactly MaxSize
        /// bytes unless the stream ends or times out first. The loop body runs once before the
        /// limit is checked, so at least one read is attempted. For MaxSize 3 it reads three bytes
        /// and stops with the counter at 3.
        /// </summary>
        private void ReadInBinaryDataMaxSize(int MaxSize, out int ReadInSIze, out Byte[] Data)
        {
            ReadInSIze = -1;
            Data = null;
            var LocalBufferSize = MaxSize;
            MemoryStream cache_stream = new MemoryStream();

            try
            {
                bool read = true;
                var Rx_BufferIndex = 0;
                var int_read_sslStream = 0;
                while (read)
                {
                    try
                    {
                        int_read_sslStream = this._sslStream.ReadByte();
                    }
                    catch (IOException ioex)
                    {
                        this.FatalCommunicationError = true;
                        int_read_sslStream = -1;
                        LoggerCS.Logs_Info("Timeout during read operation (91)");
                        var innerEx = ioex.InnerException;
                    }
                    if (int_read_sslStream != -1)
                    {
                        cache_stream.WriteByte((byte)int_read_sslStream);
                    }
                    Rx_BufferIndex++;
                    read = (int_read_sslStream != -1) &&
                           (Rx_BufferIndex < LocalBufferSize);

                }

                int i_rValue = Rx_BufferIndex - 1;
                int LengthOfReceviedData = i_rValue + 1;

                // This byte count is always logged; the hex dump appears only with advanced
                // logging.
                LoggerCS.Logs_Rx("~~~ Reading binary data, bytes " + LengthOfReceviedData + " ~~~");
                cache_stream.SetLength(LengthOfReceviedData);
                Byte[] receivedData = cache_stream.ToArray();
                cache_stream.Close();
                cache_stream = null;
                if (this.TurnOnAdvancedLogging)
                {
                    LoggerCS.Logs_Rx(ConvertBytesToHexString(receivedData, LengthOfReceviedData));
                }
                Data = receivedData;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }

        }

        /// <summary>
        /// Reads and unescapes data in the format written by
        /// WriteBinaryDataToStreamInTransportEncodedFormat. A payload byte 234 arrives as 92
        /// followed by 234, and the pair 234, 234 ends the data. A two-byte window of PreviousByte
        /// and CurrentByte decides each step. For example, the wire bytes 1, 92, 234, 5, 234, 234
        /// decode to 1, 234, 5, and the terminator is not stored.
        /// </summary>
        private void ReadInBinaryDataFromInputStreamAndDecodeFromTransportFormat(out Byte[] Data)
        {
            Data = null;

            MemoryStream cache_stream = new MemoryStream();

            try
            {
                bool read = true;
                var PreviousByte = 0;
                var CurrentByte = 0;

                try
                {
                    // The first byte is read before the loop so that every iteration has a
                    // previous byte. If the stream ends immediately, an empty array is returned.
                    PreviousByte = this._sslStream.ReadByte();
                }
                catch (IOException ioex)
                {
                    this.FatalCommunicationError = true;
                    PreviousByte = -1;
                    LoggerCS.Logs_Info("Timeout during read operation (11)");
                    var innerEx = ioex.InnerException;
                }
                if (PreviousByte == -1)
                {
                    read = false;
                }
                else
                {
                    read = true;
                }



                while (read)
                {
                    try
                    {
                        CurrentByte = this._sslStream.ReadByte();
                    }
                    catch (IOException ioex)
                    {
                        this.FatalCommunicationError = true;
                        CurrentByte = -1;
                        LoggerCS.Logs_Info("Timeout during read operation (12)");
                        var innerEx = ioex.InnerException;
                    }

                    // On end of stream the pending previous byte is still written, so data cut off
                    // before a terminator keeps every byte received.
                    if (CurrentByte == -1)
                    {
                        cache_stream.WriteByte((byte)PreviousByte);
                        read = false;
                    }
                    else
                    {
                        // Escape pair: 234 is stored, and the following byte is read right away,
                        // so the escaped 234 cannot pair with a later 234 as a terminator. For
                        // example, wire bytes 92, 234, 234, 234 decode to a single 234: the escape
                        // consumes the first two, and the last two form the terminator.
                        if ((PreviousByte == 92) && (CurrentByte == 234))
                        {
                            cache_stream.WriteByte(234);
                            try
                            {
                                CurrentByte = this._sslStream.ReadByte();
                            }
                            catch (IOException ioex)
                            {
                                this.FatalCommunicationError = true;
                                CurrentByte = -1;
                                LoggerCS.Logs_Info("Timeout during read operation (12)");
                                var innerEx = ioex.InnerException;
                            }
                            read = (CurrentByte != -1);
                        }
                        else
                        {
                            if ((PreviousByte == 234) && (CurrentByte == 234))
                            {
                                // Terminator: neither 234 is stored and reading stops. The rest of
                                // the stream is left for the final reply line.
                                read = false;
                            }
                            else
                            {
                                // Ordinary case: the previous byte is final and is written. The
                                // current byte waits one step in case it starts an escape or
                                // terminator pair.
                                cache_stream.WriteByte((byte)PreviousByte);
                                read = true;
                            }
                        }
                    }

                    PreviousByte = CurrentByte;
                }

                Byte[] receivedData = cache_stream.ToArray();
                cache_stream.Close();
                cache_stream = null;
                if (this.TurnOnAdvancedLogging)
                {
                    LoggerCS.Logs_Rx(ConvertBytesToHexString(receivedData, receivedData.Length));
                }
                Data = receivedData;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Writes data in the escaped transport format, byte by byte, and appends the terminator
        /// 234, 234. For example, the input 1, 234, 5 goes out as 1, 92, 234, 5, 234, 234. A null
        /// array writes nothing, not even the terminator, and still returns true. An empty array
        /// writes only the terminator. The result is false only when a write throws.
        /// </summary>
        private bool WriteBinaryDataToStreamInTransportEncodedFormat(Byte[] data)
        {
            Boolean rez = false;

            try
            {

                if ((this.TurnOnAdvancedLogging))
                {
                    int LengthOfData = 0;
                    if (data != null)
                    {
                        LengthOfData = data.Length;
                    }
                    string visualLog1 = "";
                    if (LengthOfData > 0)
                    {
                        visualLog1 = ConvertBytesToHexString(data, data.Length);
                    }
                    LoggerCS.Logs_Tx("Sending binary data, bytes number: " + LengthOfData);
                    LoggerCS.Logs_Tx(visualLog1);
                }

                if (data != null)
                {
                    int temp = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                        temp = (data[i]);
                        // Only byte 234 is escaped, because only 234 can form the terminator that
                        // the reader looks for.
                        if (temp == 234)
                        {
                            this._sslStream.WriteByte(92);
                            this._sslStream.WriteByte(234);
                        }
                        else
                        {
                            this._sslStream.WriteByte((byte)temp);
                        }
                    }
                    this._sslStream.WriteByte(234);
                    this._sslStream.WriteByte(234);
                    // Flush pushes the encrypted data out, so the server has all of it before the
                    // final reply is awaited.
                    this._sslStream.Flush();
                }
                rez = true;
            }
            catch (Exception ex)
            {
                rez = false;
                LoggerCS.Logs_Exception(ex.ToString());
            }
            return rez;
        }  //file binary data must be encoded
        /// <summary>
        /// Writes the bytes unchanged and with no terminator, so the receiver has to rely on a
        /// length known from elsewhere. A null array writes nothing and returns true; false means a
        /// write threw.
        /// </summary>
        private bool WriteBinaryDataToStream(Byte[] data)
        {
            Boolean rez = false;

            try
            {
                int LengthOfData = 0;
                if (data != null)
                {
                    LengthOfData = data.Length;
                }
                string visualLog1 = "";
                if (LengthOfData > 0)
                {
                    visualLog1 = ConvertBytesToHexString(data, data.Length);
                }
                // The byte count is always logged; the hex dump appears only with advanced
                // logging.
                LoggerCS.Logs_Tx("~~~ Sending binary data, bytes number: " + LengthOfData + " ~~~");
                if (this.TurnOnAdvancedLogging)
                {
                    LoggerCS.Logs_Tx(visualLog1);
                }

                if (data != null)
                {
                    this._sslStream.Write(data);
                    this._sslStream.Flush();
                }
                rez = true;
            }
            catch (Exception ex)
            {
                rez = false;
                LoggerCS.Logs_Exception(ex.ToString());
            }
            return rez;
        }  //file binary data must be raw


        /// <summary>
        /// Sends nothing. It reads one line with the CRLF-only line reader and stores it as Info,
        /// which consumes the greeting the server sends right after connect.
        /// </summary>
        public void RunCommand(MbsipCommandType1 command)
        {
            try
            {
                StringBuilder allLinesInOneString = new StringBuilder();
                string OneLine = null;
                this.ReadInLineOfTextWithoutCrLfButTolerateSingleLf(out OneLine);
                allLinesInOneString.Append(OneLine);
                command.Info = allLinesInOneString.ToString();
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Sends CommandString plus CRLF as UTF-8, then reads the reply into MbsReply and
        /// ResponseParameters. If the write throws, the catch leaves both properties unchanged and
        /// nothing is read.
        /// </summary>
        public void RunCommand(MbsipCommandType2 command)
        {
            try
            {
                string temp = command.CommandString + "\r\n";
                Byte[] toSend1 = Encoding.UTF8.GetBytes(temp);
                LoggerCS.Logs_Tx(ConvertBytesToHexString(toSend1, toSend1.Length));
                LoggerCS.Logs_Tx(temp.Replace("\r\n", ""));
                this._sslStream.Write(toSend1);
                this._sslStream.Flush();
                MbsipReplay MbsReplay = MbsipReplay.Null;
                string[] ResponseParameters = null;
                this.ReadInMbsipReplay(out MbsReplay, out ResponseParameters);  //reads something like "+OK frt456"
                command.MbsReply = MbsReplay;
                command.ResponseParameters = ResponseParameters;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        public void RunCommand(MbsipCommandType3 command)
        {
            try
            {
                // Command and parameter are separated by one space. For example, ELKOMMBER with
                // user u1 sends ELKOMMBER u1 followed by CR and LF.
                string temp = command.CommandString + " " + command.InputParameter + "\r\n";
                Byte[] toSend1 = Encoding.UTF8.GetBytes(temp);
                // The password command is logged as the command name plus asterisks, with no hex
                // dump, so its value does not appear in the Tx log.
                if (command is MbsipELKOMMPW)
                {
                    LoggerCS.Logs_Tx(command.CommandString + " ********");
                }
                else
                {
                    LoggerCS.Logs_Tx(ConvertBytesToHexString(toSend1, toSend1.Length));
                    LoggerCS.Logs_Tx(temp.Replace("\r\n", ""));
                }
                this._sslStream.Write(toSend1);
                this._sslStream.Flush();
                MbsipReplay MbsReplay = MbsipReplay.Null;
                string[] ResponseParameters = null;
                this.ReadInMbsipReplay(out MbsReplay, out ResponseParameters);  //reads something like "+OK frt456"
                command.MbsReply = MbsReplay;
                command.ResponseParameters = ResponseParameters;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Upload exchange in stages: send the command with the uncompressed size, require a
        /// numeric reply whose first token is 150, write the data, then read the final reply. A
        /// failed stage skips the remaining stages and leaves MbsReply as Null, so the caller's OK
        /// check fails. The second token of the first reply becomes FileNameIfGiven even when that
        /// number is not 150.
        /// </summary>
        public void RunCommand(MbsipCommandType4 command)
        {
            bool rez = true;
            try
            {
                // Overwrites the caller's value with the engine's current limit, so the format
                // choice below matches what the command was prepared with.
                command.COMPRESS_LIMIT = this.COMPRESS_LIMIT;
                rez = true;
                if (rez)
                {
                    string fileSize = command.FileSizeDeCompressed;
                    // A missing size is sent as 0, so the line always carries a parameter.
                    if (fileSize == null)
                    {
                        fileSize = "0";
                    }
                    string temp = command.CommandString + " " + fileSize + "\r\n";
                    Byte[] toSend1 = Encoding.UTF8.GetBytes(temp);
                    LoggerCS.Logs_Tx(ConvertBytesToHexString(toSend1, toSend1.Length));
                    LoggerCS.Logs_Tx(temp.Replace("\r\n", ""));
                    this._sslStream.Write(toSend1);
                    this._sslStream.Flush();
                }

                MbsipReplay MbsReplay = MbsipReplay.Null;
                string[] ResponseParameters = null;
                if (rez)
                {
                    this.ReadInMbsipReplay(out MbsReplay, out ResponseParameters);  //reads something like "+150 beginning to read data.." until new line (without break)
                    // A -ERR or +OK here, or any number other than 150, means the server will not
                    // take data, so nothing is written.
                    if (MbsReplay == MbsipReplay.Number)
                    {
                        if (this.GetZeroParameterAsInt(ResponseParameters) != _150_START_DATA_TRANSFER)
                        {
                            rez = false;
                        }
                    }
                    else
                    {
                        rez = false;
                    }
                    command.FileNameIfGiven = this.GetFirstParameterAsString(ResponseParameters);
                }

                if (rez)
                {
                    // A limit of 0 or more, which comes from a successful ELCHECKCOMPRESS, selects
                    // the escaped format; -1 sends raw bytes.
                    if (COMPRESS_LIMIT >= 0)
                    {
                        rez = this.WriteBinaryDataToStreamInTransportEncodedFormat(command.FileBytesCompressed);
                    }
                    else
                    {
                        rez = this.WriteBinaryDataToStream(command.FileBytesCompressed);
                    }
                }


                MbsipReplay MbsReplay2 = MbsipReplay.Null;
                string[] ResponseParameters2 = null;
                if (rez)
                {
                    this.ReadInMbsipReplay(out MbsReplay2, out ResponseParameters2);  //reads something like "+OK part of file read - end of data transfer.." until \r\n or \n
                }
                // Assigned unconditionally, so a failed earlier stage yields a Null status and
                // null parameters.
                command.MbsReply = MbsReplay2;
                command.ResponseParameters = ResponseParameters2;

                rez = true;

            }
            catch (Exception ex)
            {
                rez = false;
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Download exchange: send the command with its parameter, require reply 150 with the size
        /// as second token, read the data, then read the final reply. For example, a reply of 150
        /// 2048 sets FileSizeDeCompressed to 2048 and, in raw mode, reads exactly 2048 bytes. In
        /// escaped mode the terminator ends the data, and the size is not used for reading.
        /// </summary>
        public void RunCommand(MbsipCommandType5 command)
        {
            bool rez = true;
            bool overallRes = true;
            try
            {
                command.COMPRESS_LIMIT = this.COMPRESS_LIMIT;

                if (rez)
                {
                    string temp = command.CommandString + " " + command.InputParameter + "\r\n";
                    Byte[] toSend1 = Encoding.UTF8.GetBytes(temp);
                    LoggerCS.Logs_Tx(ConvertBytesToHexString(toSend1, toSend1.Length));
                    LoggerCS.Logs_Tx(temp.Replace("\r\n", ""));
                    this._sslStream.Write(toSend1);
                    this._sslStream.Flush();
                }

                MbsipReplay MbsReplay = MbsipReplay.Null;
                string[] ResponseParameters = null;
                int FileSize = -1;
                if (rez)
                {
                    this.ReadInMbsipReplay(out MbsReplay, out ResponseParameters);  //reads something like "+150 beginning to read data.." until new line (without break)
                    if (MbsReplay == MbsipReplay.Number)
                    {
                        if (this.GetZeroParameterAsInt(ResponseParameters) != _150_START_DATA_TRANSFER)
                        {
                            rez = false;
                        }
                    }
                    else
                    {
                        rez = false;
                    }

                    // The size is parsed even if the first reply failed. A missing token gives -1
                    // and a non-numeric one gives 0, and either makes overallRes false, so no data
                    // is read.
                    FileSize = this.GetFirstParameterAsInt(ResponseParameters);
                    command.FileSizeDeCompressed = FileSize.ToString();
                    overallRes = FileSize > 0;
                    // The first reply is stored now, so on failure the caller still sees its
                    // status and tokens, such as a -ERR line with its code.
                    command.MbsReply = MbsReplay;
                    command.ResponseParameters = ResponseParameters;

                }

                Byte[] binaryData = null;
                int ByreadFromNetwork = 0;
                // When the size is 0 or less, the data read is skipped, but the final reply is
                // still read as long as the first reply was 150.
                if (rez & overallRes)
                {
                    if (COMPRESS_LIMIT >= 0)
                    {//read binary data in transfer format
                        this.ReadInBinaryDataFromInputStreamAndDecodeFromTransportFormat(out binaryData);
                    }
                    else
                    {//read binary data in raw format
                        this.ReadInBinaryDataMaxSize(FileSize, out ByreadFromNetwork, out binaryData);
                    }
                    if (binaryData != null)
                    {
                        // Records how many bytes were received: after unescaping in escaped mode,
                        // or as read in raw mode.
                        command.FileSizeCompressed = binaryData.Length.ToString();
                    }
                }

                MbsipReplay MbsReplay2 = MbsipReplay.Null;
                string[] ResponseParameters2 = null;
                if (rez)
                {
                    if (this.TurnOnAdvancedLogging)
                    {
                        LoggerCS.Logs_Info("---about to read response-------------");
                    }
                    this.ReadInMbsipReplay(out MbsReplay2, out ResponseParameters2);  //reads something like "+OK part of file read - end of data transfer.." until \r\n or \n
                    if (this.TurnOnAdvancedLogging)
                    {
                        LoggerCS.Logs_Info("---finished read response-------------");
                    }
                    command.MbsReply = MbsReplay2;
                    command.ResponseParameters = ResponseParameters2;
                }
                // Set last and unconditionally, so it is null whenever no data was read.
                command.FileBytesCompressed = binaryData;
                rez = true;
            }
            catch (Exception ex)
            {
                rez = false;
                LoggerCS.Logs_Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Returns the first token as a number. The result is -1 when there is no token and 0 when
        /// the token is not numeric, because TryParse zeroes its output on failure. For example,
        /// the tokens 150 and 2048 give 150.
        /// </summary>
        private int GetZeroParameterAsInt(string[] ParsedRxTextMessage)
        {
            int rez = -1;
            if ((ParsedRxTextMessage != null) && (ParsedRxTextMessage.Length >= 1))
            {
                int.TryParse(ParsedRxTextMessage[0], out rez);
            }
            return rez;
        }  //-1
        /// <summary>
        /// Same rules applied to the second token: 150, 2048 returns 2048, and a one-token reply
        /// returns -1.
        /// </summary>
        private int GetFirstParameterAsInt(string[] ParsedRxTextMessage)
        {
            int rez = -1;
            if ((ParsedRxTextMessage != null) && (ParsedRxTextMessage.Length >= 2))
            {
                int.TryParse(ParsedRxTextMessage[1], out rez);
            }
            return rez;
        }  //-1
        /// <summary>
        /// Returns the second token as text, or null when it is missing. For a 150 reply, this is
        /// where uploads find the file name.
        /// </summary>
        private string GetFirstParameterAsString(string[] ParsedRxTextMessage)
        {
            string rez = null;
            if ((ParsedRxTextMessage != null) && (ParsedRxTextMessage.Length >= 2))
            {
                rez = ParsedRxTextMessage[1];
            }
            return rez;
        }  //null

        /// <summary>
        /// Reads reply lines until one is not a continuation (++OK or --ERR), at most five lines,
        /// and returns the status and tokens of the last line read. Tokens are split on spaces and
        /// commas, so +OK a,b gives +OK, a and b, and consecutive separators produce empty tokens.
        /// If all five lines are continuations, the continuation status itself is returned, which
        /// does not equal OK for callers.
        /// </summary>
        private void ReadInMbsipReplay(out MbsipReplay MbsReplay, out string[] ResponseParameters)
        {
            MbsReplay = MbsipReplay.Null;
            ResponseParameters = null;
            try
            {
                MbsipReplay MbsReplay2 = MbsipReplay.Null;
                string[] ResponseParameters2 = null;
                int i = 0;
                do
                {
                    i++;
                    string Line = null;
                    this.ReadInLineOfTextWithoutCrLf(out Line);
                    MbsReplay2 = MbsipReplay.Null;
                    ResponseParameters2 = null;
                    // An empty line or a failed read gives a Null status with null parameters.
                    if (!String.IsNullOrEmpty(Line))
                    {
                        ResponseParameters2 = Line.Split(new char[] { ' ', ',' });
                        var leadReplay = ResponseParameters2[0];
                        if (!String.IsNullOrEmpty(leadReplay))
                        {
                            MbsReplay2 = recognizeReplay(leadReplay);
                        }
                    }
                    bool loop = (MbsReplay2 == MbsipReplay.OK_Continue) || (MbsReplay2 == MbsipReplay.Error_Continue);
                    if (!loop)
                    {
                        break;
                    }
                    //New security against infinite loops
                } while (i < 5);
                MbsReplay = MbsReplay2;
                ResponseParameters = ResponseParameters2;
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
            }

        }
        /// <summary>
        /// Maps the first token to a status by prefix, so a token like +OKAY also counts as OK.
        /// ++OK does not start with +OK, and --ERR does not start with -ERR, so the checks do not
        /// shadow each other. A token matching none of the prefixes but parsing as an int, like
        /// 150, becomes Number; anything else stays Null.
        /// </summary>
        private MbsipReplay recognizeReplay(string leadReplay)
        {
            MbsipReplay rez = MbsipReplay.Null;
            try
            {
                if (leadReplay.StartsWith("+OK"))
                {
                    rez = MbsipReplay.OK;
                }
                else if (leadReplay.StartsWith("++OK"))
                {
                    rez = MbsipReplay.OK_Continue;
                }
                else if (leadReplay.StartsWith("-ERR"))
                {
                    rez = MbsipReplay.Error;
                }
                else if (leadReplay.StartsWith("--ERR"))
                {
                    rez = MbsipReplay.Error_Continue;
                }
                if (rez == MbsipReplay.Null)
                {
                    int tempZ = 0;
                    if (int.TryParse(leadReplay, out tempZ))
                    {
                        rez = MbsipReplay.Number;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerCS.Logs_Exception(ex.ToString());
                rez = MbsipReplay.Null;
            }
            return rez;
        }

        #endregion
    }
    #endregion
}
