/*
 * Single access point for the platform services. Each property returns one manager, such as files,
 * HTTP, logging, crypto, EBICS, Avaloq or MBSIP. The EBICS test manager is the exception: it is
 * obtained through a method that takes the EBICS message to check.
 */
namespace XHelper.ServiceContracts
{
    public interface IHelperManager
    {
        IConfigManager ConfigManager { get; }
        IFileManager FileManager { get; }
        IFolderManager FolderManager { get; }
        INotificationManager NotificationManager { get; }
        IFileSharing FileSharing { get; }
        IHttpWebRequest HttpWebRequest { get; }
        ILogManager LogManager { get; }
        ICryptoManager CryptoManager { get; }
        IBriritorUsbManager BriritorUsbManager { get; }
        IXEbicsManager EbicsManager { get; }

        IAvaloqManager AvaloqManager { get; }

        IMbsipManager MbsipManager { get; }

        /// <summary>
        /// This is a method and not a property, because each test manager is bound to the
        /// ebicsMessage passed in.
        /// </summary>
        IXEbicsTestManager GetXEbicsTestManager(string ebicsMessage);
        IEvvizaExtensions EvvizaExtensions { get; }
        IDirectNetWebExtensions DirectNetWebExtensions { get; }
        IFileCompression FileCompression { get; }
    }

    
}
