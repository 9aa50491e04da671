/*
 * Creates one instance of each helper service in the constructor and exposes them through
 * read-only properties. Every caller holding the same manager therefore shares the same helper
 * objects and whatever state they keep, such as the HTTP helper's cookie container. Only the file
 * and folder helpers receive the root folder, so both always work from the same root; all others
 * are built without arguments. The one exception to this sharing is the test manager, which is
 * built fresh from a message on every call.
 */
using System.Net.Http;
using XHelper.Avaloq;
using XHelper.Crypto;
using XHelper.Mbsip;
using XHelper.ServiceContracts;

namespace XHelper
{
    public class XHelperManager : IHelperManager
    {
        /// <summary>
        /// Construction order carries no dependencies: each helper is created on its own and none
        /// is handed another helper, so these assignments can be reordered without effect.
        /// </summary>
        public XHelperManager(string rootFolder = "")
        {
            _configManager = new XConfigManager();
            _cryptoManager = new XCryptoManager();
            _fileManager = new XFileManager(rootFolder);
            _folderManager = new XFolderManager(rootFolder);
            _notificationManager = new XNotificationManager();
            _fileSharing = new XFileSharing();
            _httpWebRequest = new XHttpWebRequest();
            _logManager = new XLogManager();
            _briritorUsbManager = new XBriritorUsbManager();
            _ebicsManager = new XEbicsManager();
            _avaloqManager = new AvaloqProtocol();
            _mbsipManager = new MbsipManager();
            _evvizaExtensions = new XEvvizaExtensions();
            _directNetWebExtensions = new XDirectNetWebExtensions();
            // The compression helper's field is declared at the end of the class, but C# lets the
            // constructor assign a readonly field wherever it is declared.
            _fileCompression = new XFileCompression();
        }

        /// <summary>
        /// All helpers are readonly and assigned only in the constructor, so each property returns
        /// the same instance for the manager's whole lifetime and none can be swapped afterwards.
        /// </summary>
        private readonly IConfigManager _configManager;
        private readonly ICryptoManager _cryptoManager;
        private readonly IFileManager _fileManager;
        private readonly IFolderManager _folderManager;
        private readonly INotificationManager _notificationManager;
        private readonly IFileSharing _fileSharing;
        private readonly IHttpWebRequest _httpWebRequest;
        private readonly ILogManager _logManager;
        private readonly IBriritorUsbManager _briritorUsbManager;
        private readonly IXEbicsManager _ebicsManager;
        private readonly IAvaloqManager _avaloqManager;

        private readonly IMbsipManager _mbsipManager;

        private readonly IEvvizaExtensions _evvizaExtensions;
        private readonly IDirectNetWebExtensions _directNetWebExtensions;

        public IConfigManager ConfigManager
        {
            get { return _configManager; }
        }
        public ICryptoManager CryptoManager
        {
            get { return _cryptoManager; }
        }
        public IFileManager FileManager
        {
            get { return _fileManager; }
        }
        public IFolderManager FolderManager
        {
            get { return _folderManager; }
        }
        public INotificationManager NotificationManager
        {
            get { return _notificationManager; }
        }
        public IFileSharing FileSharing
        {
            get { return _fileSharing; }
        }
        public IHttpWebRequest HttpWebRequest
        {
            get { return _httpWebRequest; }
        }
        public ILogManager LogManager
        {
            get { return _logManager; }
        }
        public IBriritorUsbManager BriritorUsbManager
        {
            get { return _briritorUsbManager; }
        }
        public IXEbicsManager EbicsManager
        {
            get { return _ebicsManager; }
        }
        public IAvaloqManager AvaloqManager
        {
            get { return _avaloqManager; }
        }

        public IMbsipManager MbsipManager
        {
            get { return _mbsipManager; }
        }

        public IEvvizaExtensions EvvizaExtensions
        {
            get { return _evvizaExtensions; }
        }

        public IDirectNetWebExtensions DirectNetWebExtensions
        {
            get { return _directNetWebExtensions; }
        }

        /// <summary>
        /// Unlike the properties, this builds a new test manager on every call from the given
        /// message; nothing is cached, so two calls never share state.
        /// </summary>
        public IXEbicsTestManager GetXEbicsTestManager(string ebicsMessage)
        {
            return new XEbicsTestManager(ebicsMessage);
        }

        /// <summary>
        /// Returns the same shared instance as the EvvizaExtensions property.
        /// </summary>
        public IEvvizaExtensions GetEvvizaExtensions()
        {
            return _evvizaExtensions;
        }

        private readonly IFileCompression _fileCompression;
        public IFileCompression FileCompression => _fileCompression;
    }
}
