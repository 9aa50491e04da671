/*
 * Bundles the helper services a caller needs behind IHelperManager. Each settable property reads
 * and writes its own private backing field, so a service is null until some caller assigns it, and
 * a later assignment replaces it. ConfigManager has only a getter, so nothing in this class writes
 * its field. The extension members and GetXEbicsTestManager return null regardless of state, so
 * this manager supplies none of them.
 */
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper.Avaloq
{
    public class AvaloqHelperManager : IHelperManager
    {
        #region Get Required HelperManagers

        public IConfigManager ConfigManager
        {
            get { return _configManager; }
        }

        /// <summary>
        /// Each property below is a plain pass-through to its field with no null check or
        /// validation, so assigning null is accepted and simply clears that service.
        /// </summary>
        public ICryptoManager CryptoManager { get { return _cryptoManager; } set { _cryptoManager = value; } }
        public IXEbicsManager EbicsManager { get { return _ebicsManager; } set { _ebicsManager = value; } }

        public IFileManager FileManager { get { return _fileManager; } set { _fileManager = value; } }

        public IFileSharing FileSharing { get { return _fileSharing; } set { _fileSharing = value; } }

        public IFolderManager FolderManager { get { return _folderManager; } set { _folderManager = value; } }

        public IHttpWebRequest HttpWebRequest { get { return _httpWebRequest; } set { _httpWebRequest = value; } }

        public ILogManager LogManager { get { return _logManager; } set { _logManager = value; } }

        public INotificationManager NotificationManager { get { return _notificationManager; } set { _notificationManager = value; } }
        public IBriritorUsbManager BriritorUsbManager { get { return _briritorUsbManager; } set { _briritorUsbManager = value; } }
        public IAvaloqManager AvaloqManager { get { return _avaloqManager; } set { _avaloqManager = value; } }
        public IMbsipManager MbsipManager { get { return _mbsipManager; } set { _mbsipManager = value; } }

        #endregion

        #region Private variables

        /// <summary>
        /// Backing fields for the properties above; nothing in this class initialises them, so each
        /// starts as null.
        /// </summary>
        XHelper.ServiceContracts.IConfigManager _configManager;
        XHelper.ServiceContracts.ICryptoManager _cryptoManager;
        XHelper.ServiceContracts.IFileManager _fileManager;
        XHelper.ServiceContracts.IFolderManager _folderManager;
        XHelper.ServiceContracts.INotificationManager _notificationManager;
        XHelper.ServiceContracts.IFileSharing _fileSharing;
        XHelper.ServiceContracts.IHttpWebRequest _httpWebRequest;
        XHelper.ServiceContracts.ILogManager _logManager;
        XHelper.ServiceContracts.IBriritorUsbManager _briritorUsbManager;
        XHelper.ServiceContracts.IXEbicsManager _ebicsManager;
        XHelper.ServiceContracts.IAvaloqManager _avaloqManager;
        XHelper.ServiceContracts.IMbsipManager _mbsipManager;
        #endregion
        /// <summary>
        /// This manager offers no Evviza extensions. The getter always returns null, so callers must
        /// check before use.
        /// </summary>
        public IEvvizaExtensions EvvizaExtensions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Like EvvizaExtensions, no DirectNet web extensions are provided here, so callers must
        /// expect null.
        /// </summary>
        public IDirectNetWebExtensions DirectNetWebExtensions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The ebicsMessage argument is not read; the method returns null for any input, including
        /// null.
        /// </summary>
        public IXEbicsTestManager GetXEbicsTestManager(string ebicsMessage)
        {
            return null;
        }

        /// <summary>
        /// No compression support here: the getter returns null.
        /// </summary>
        public IFileCompression FileCompression
        {
            get
            {
                return null;
            }
        }
    }
}
