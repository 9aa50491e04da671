/*
 * Contract for a file-transfer session over a TLS socket. Initialize takes the logging and
 * certificate options and the logger. ConnectTcpSsl and DisConnectTcpSsl open and close the
 * socket, and AggregateConnectMbsip and AggregateDisConnectMbsip handle the sign-in. Transfer
 * calls send or receive one or many files and download single items. Each result interface pairs a
 * Success flag with its data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace XHelper.ServiceContracts
{
    public interface IMbsipManager
    {
        /// <summary>
        /// The logger is supplied once here, not on each later call.
        /// </summary>
        Task<bool> Initialize(bool TurnOnAdvancedLogging, bool ForceCertificateIsValid, ILogger logger);

        Task<bool> ConnectTcpSsl(string hostName, int port);

        Task<bool> DisConnectTcpSsl();

        Task<bool> AggregateConnectMbsip(string serverId, string userId, string password);

        /// <summary>
        /// Unlike AggregateConnectMbsip, the password comes in a fixed part and a dynamic part,
        /// plus a session id.
        /// </summary>
        Task<bool> AggregateConnectMbsip2(string serverId, string userId, string PasswordFixedPart, string PasswordDynamicPart, string PasswordSessionId);

        Task<bool> AggregateDisConnectMbsip();

        Task<IMbsipResults01> AggregateSendFile(byte[] FileBytes);

        Task<IMbsipResults02> AggregateReceiveFile(string fileName);

        Task<IMbsipResults03> AggregateSendMultipleFiles(List<byte[]> listOfFiles);

        /// <summary>
        /// Takes either automatic session id detection or a manually assigned id, plus a lower and
        /// an upper range.
        /// </summary>
        Task<IMbsipResults04> AggregateReceiveMultipleFiles(bool AutomaticSessionIdDetection, string ManualyAssignedSessionId, int LowerRange, int UpperRange);


        Task<IMbsipResults05> GetSingleItemDownload(string FilePathOfItemToSave, string RequestType);

        /// <summary>
        /// List form of GetSingleItemDownload that returns one byte array per entry in
        /// IMbsipResults07.
        /// </summary>
        Task<IMbsipResults07> GetSingleItemDownload2(List<string> FilePathOfItemToSave, string RequestType);


        /// <summary>
        /// The signed result comes back in IMbsipResults06.SignedXmlFile.
        /// </summary>
        Task<IMbsipResults06> CreateMbsXmlDSig(string SignatureMethod, string Pin, string Tan, string Disposer, string unsignedXmlFile);

        /// <summary>
        /// Synchronous, unlike the other members: it takes a string and returns a string.
        /// </summary>
        string PingTest(string input);
    }

    public interface IMbsipResults01
    {
        bool Success { get; set; }
        string FileName { get; set; }
    }

    public interface IMbsipResults02
    {
        bool Success { get; set; }
        byte[] FileBytes { get; set; }
        string LastErrorCode { get; set; }
    }

    /// <summary>
    /// Note that sessionId starts with a lower-case letter, unlike the other members.
    /// </summary>
    public interface IMbsipResults03
    {
        bool Success { get; set; }
        List<string> FileNames { get; set; }
        string sessionId { get; set; }
    }

    public interface IMbsipResults04
    {
        bool Success { get; set; }
        List<string> ListOfRecivedFileNames { get; set; }
        List<byte[]> ListOfRecivedFileBytes { get; set; }
        int NumberOfFilesDownloaded { get; set; }
        string LastErrorCode { get; set; }
    }

    public interface IMbsipResults05
    {
        bool Success { get; set; }
        byte[] FileBytes { get; set; }
        string StatusText { get; set; }
        string StatusNumber { get; set; }
    }

    public interface IMbsipResults06
    {
        bool Success { get; set; }
        string SignedXmlFile { get; set; }
    }


    public interface IMbsipResults07
    {
        bool Success { get; set; }
        List<byte[]> FileBytes { get; set; }
        string StatusText { get; set; }
        string StatusNumber { get; set; }
    }

}
