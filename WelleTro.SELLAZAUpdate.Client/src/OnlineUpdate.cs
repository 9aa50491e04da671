/*
 * Talks to an update web service and a download handler to fetch license, product, address and
 * update-list data, download update files into a shared temp folder, and start a separate updater
 * process for the running program. Every service call follows one pattern: build a client for the
 * given URL, apply any cached proxy credentials, call, and on failure let ProcessError either
 * throw or, after a proxy challenge answered through the CallbackHandler, signal another attempt.
 * Downloads resume partial files when an MD5 hash is listed and report progress as a running
 * percentage carried from file to file. The expected order is GetUpdate, then DownloadUpdate, then
 * CopyUpdateFilesToDestination, which validates the downloaded files again before handing off.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelleTro.SELLAZAUpdate.Shared;
using WelleTro.SELLAZAUpdate.Client.SELLAZAOnlineUpdateService;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Principal;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class OnlineUpdate
    {
        #region Private Data Members

        /// <summary>
        /// Supplies the program path, version, GUID, language, product, license key and XML
        /// description sent with requests; set once in the constructor and never null.
        /// </summary>
        private readonly ApplicationInfo applicationInfo;

        /// <summary>
        /// Proxy credentials shared by all instances and static methods, keyed by the service or
        /// download URL and the "Basic" scheme; every access takes a lock on it, so concurrent
        /// calls see one consistent cache.
        /// </summary>
        private static readonly CredentialCache cache = new CredentialCache();

        #endregion

        #region Constructor

        public OnlineUpdate(ApplicationInfo applicationInfo)
        {
            if (applicationInfo == null)
                throw new ArgumentNullException("applicationInfo");

            this.applicationInfo = applicationInfo;
        }

        #endregion
           
        #region Public Methods

        /// <summary>
        /// Checks each listed update file in the download folder in list order and stops at the
        /// first problem, returning false with a formatted message: the name must resolve inside
        /// the folder, the file must exist, its length must equal FileSize, and when an MD5 hash is
        /// listed the file's hash must match. An empty list yields true with an empty message.
        /// </summary>
        public bool ValidateDownloadInfos(UpdateInfos updateInfos, out string errorMsg)
        {
            bool retVal = true;
            errorMsg = string.Empty;
            // Uses the same folder DownloadUpdate writes to, so the check sees whatever is on disk
            // at the moment of the call.
            string downloadDir = GetDownloadPath();

            foreach (UpdateFileInfo updateFileInfo in updateInfos.UpdateFileInfos)
            {
                string filePath = GetDownloadFilePath(downloadDir, updateFileInfo.FileName);

                if (filePath == null)
                {
                    retVal = false;
                    errorMsg = string.Format(Strings.MissingUpdateFile, updateFileInfo.FileName);
                    break;
                }

                if (!File.Exists(filePath))
                {
                    retVal = false;
                    errorMsg = string.Format(Strings.MissingUpdateFile, filePath);
                    break;
                }

                FileInfo fileInfo = new FileInfo(filePath);

                if (fileInfo.Length != updateFileInfo.FileSize)
                {
                    retVal = false;
                    errorMsg = string.Format(Strings.WrongUpdateSize, filePath);
                    break;
                }

                if (updateFileInfo.MD5Hash != null && ArrayEquals(FileHash(filePath), updateFileInfo.MD5Hash) == false)
                {
                    retVal = false;
                    errorMsg = string.Format(Strings.DownloadHashMismatch, filePath);
                    break;
                }
            }


            return retVal;
        }

        /// <summary>
        /// Startet den Eventprozess zum Beenden der aktuellen Applikation, updaten der Applikation, und neustarten der Applikation
        /// </summary>
        /// <param name="onlineUpdateUrl">Die URL zu einer WebApp welche das Webservice-Interface zum aktualisieren anbietet.</param>
        /// <param name="updateInfos">Die Informationen welche Dateien zu downloaden sind.</param>
        /// <param name="applicationUpdaterPath">Der Pfad zu den Dateien des Updatetools die in das Zielverzeichnis kopiert werden sollen.</param>
        public bool CopyUpdateFilesToDestination(string onlineUpdateUrl, UpdateInfos updateInfos, string applicationUpdaterPath, out string errorMsg)
        {
            // Returns false without starting anything when validation fails; otherwise copies the
            // updater into its own temp folder, writes the update description, starts the updater
            // with command-line arguments and returns true.
            EventCenter.FireEventMessage(Strings.StartCopyProcess, EventLogEntryType.Information);

            Process currentProcess = (Process)Process.GetCurrentProcess();

            string downloadDir = GetDownloadPath();

            // überhaupt schon alles da? -> Die Prüfung die vorher beim download gemacht wird hilft nicht, 
            // da ja ein Tool im Hintergrund geupdated wird, in der Zwischenzeit könnte die Applikation noch 
            // Änderungen in den Ordner schreiben

            if (!ValidateDownloadInfos(updateInfos, out errorMsg))
            {
                EventCenter.FireEventMessage(errorMsg, EventLogEntryType.Error);
                return false;
            }

            // The updater is started from the returned copy, not from applicationUpdaterPath.
            string updaterPath = CopyAppUpdater(applicationUpdaterPath);

            string installPath = applicationInfo.ProgramPath;

            // The default domain's FriendlyName is normally the executable file name; it is passed
            // to the updater with -a.
            string currentExeName = AppDomain.CurrentDomain.FriendlyName;

            EventCenter.FireEventMessage(string.Format(Strings.SourcePath, downloadDir), EventLogEntryType.Information);
            EventCenter.FireEventMessage(string.Format(Strings.DestinationPath, installPath), EventLogEntryType.Information);
            EventCenter.FireEventMessage(string.Format(Strings.ApplicationName, currentExeName), EventLogEntryType.Information);
            EventCenter.FireEventMessage(string.Format(Strings.CurrentVersion, applicationInfo.ProgramVersion), EventLogEntryType.Information);
            EventCenter.FireEventMessage(string.Format(Strings.ProcessName, currentProcess.ProcessName), EventLogEntryType.Information);


            // Starte den Update Prozess
            EventCenter.FireEventMessage(Strings.StartSELLAZAApplicationUpdater, EventLogEntryType.Information);

            // Programme Pfad und Parameter zusammen bauen 
            if (downloadDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                downloadDir = downloadDir.Substring(0, downloadDir.Length - 1);
            // Trailing separators are stripped from both paths because each is wrapped in quotes
            // below, and under Windows command-line parsing a backslash directly before a closing
            // quote escapes that quote, which would merge the following switches into the path.
            if (installPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                installPath = installPath.Substring(0, installPath.Length - 1);

            // A double quote inside the URL becomes its percent-encoding %22 so it cannot end the
            // quoted -l argument; a null URL is formatted as an empty string.
            string quotedUrl = onlineUpdateUrl != null ? onlineUpdateUrl.Replace("\"", "%22") : null;

            // Each value sits in a quoted switch: -a executable name, -p process name, -s download
            // folder, -d install folder, -v version, -l service URL, -g GUID, -c language.
            string args = string.Format("-a \"{0}\" -p \"{1}\" -s \"{2}\" -d \"{3}\" -v \"{4}\" -l \"{5}\" -g \"{6}\" -c \"{7}\"",
                currentExeName, currentProcess.ProcessName, downloadDir, installPath, applicationInfo.ProgramVersion, quotedUrl, applicationInfo.GUID, applicationInfo.Language);

            ProcessStartInfo p = new ProcessStartInfo();
            p.FileName = Path.Combine(updaterPath, "SELLAZAApplicationUpdater.exe");
            p.Arguments = args;

            // The update description is saved in the download folder under a file named after the
            // application GUID, and it is written and closed before Process.Start, so the file is
            // complete before the updater, which gets the same GUID through -g, is started.
            using(FileStream f = new FileStream(Path.Combine(downloadDir, applicationInfo.GUID), FileMode.Create))
            {
                // Closing the writer flushes its buffered XML into the file before the stream
                // itself is closed.
                XmlWriter writer = XmlWriter.Create(f);
                updateInfos.XmlDoc.WriteTo(writer);
                writer.Close();
                f.Close();
            }

            Process.Start(p);

            EventCenter.FireEventMessage(string.Format(Strings.Finish, currentExeName), EventLogEntryType.Information);

            // Returns only after a fixed 3000 ms pause following the updater's start.
            System.Threading.Thread.Sleep(3000);

            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Prepares a temp copy of the updater and returns its folder. It first ensures the base
        /// folder exists and deletes any subfolder created one day or more ago; failures there are
        /// only traced. Then a new subfolder named after the current tick count is created; if that
        /// throws or the name already exists, a tick-named folder directly in the temp root is used
        /// instead, and that creation is not caught.
        /// </summary>
        private string CopyAppUpdater(string applicationUpdaterPath)
        {
            string basedir = Path.Combine(Path.GetTempPath(), "SELLAZAAppUpdater");
            bool baseDirExists = false;
            string retVal = string.Empty;

            try
            {
                //Try to delete previously created directories with real path
                Directory.CreateDirectory(basedir);

                string[] dirs = Directory.GetDirectories(basedir);
                DateTime yesterday = DateTime.Now.AddDays(-1);

                foreach (string dir in dirs)
                {
                    // CompareTo <= 0 means created at or before this moment one day ago: a folder
                    // created 25 hours ago is deleted, one created 2 hours ago stays.
                    if (Directory.GetCreationTime(dir).CompareTo(yesterday) <= 0)
                        Directory.Delete(dir, true);
                }
            }
            catch (Exception ex)
            {
                Trace.Write("Deleting old AppUpdater directories failed: " + ex);
            }


            try
            {
                retVal = Path.Combine(basedir, Convert.ToString(DateTime.Now.Ticks));
                if (!Directory.Exists(retVal))
                {
                    Directory.CreateDirectory(retVal);
                    // Set only when the tick folder was newly created here.
                    baseDirExists = true;
                }
            }
            catch (Exception ex)
            {
                Trace.Write("Creating AppUpdaer-Directory in default directory failed: " + ex);
            }

            if (!baseDirExists)
            {
                retVal = Path.Combine(Path.GetTempPath(), Convert.ToString(DateTime.Now.Ticks));
                Directory.CreateDirectory(retVal);
            }


            #region Copy Updater in temp directory
            // Copies the updater tree breadth first: each dequeued folder is mirrored under retVal
            // by its path relative to applicationUpdaterPath, its files are copied with overwrite,
            // and its subfolders are queued.
            Queue<DirectoryInfo> directories = new Queue<DirectoryInfo>();

            directories.Enqueue(new DirectoryInfo(applicationUpdaterPath));

            // The extra 1 skips the separator after the root; for a root "C:\U" (length 4),
            // "C:\U\bin" yields "bin", while the root itself is not longer than 5 and maps to
            // retVal. This relies on DirectoryInfo.FullName beginning with applicationUpdaterPath
            // exactly as given.
            int rootLength = applicationUpdaterPath.Length + 1;

            while (directories.Count > 0)
            {
                DirectoryInfo current = directories.Dequeue();

                string destinationDir = Path.Combine(retVal, current.FullName.Length > rootLength ? current.FullName.Substring(rootLength) : string.Empty);

                Directory.CreateDirectory(destinationDir);

                foreach (FileInfo file in current.GetFiles())
                {
                    file.CopyTo(Path.Combine(destinationDir, file.Name), true);
                }

                foreach (DirectoryInfo dir in current.GetDirectories())
                {
                    directories.Enqueue(dir);
                }
            }
            #endregion

            return retVal;
        }
        #region Lizenzinformationen
        /// <summary>
        /// Ruft die Lizenzinformationen vom Update-Server ab und füllt diese in ein LizenInfo-Objekt
        /// </summary>
        /// <param name="licenseKey">Der zu prüfende Lizenz-Key</param>
        /// <param name="onlineUpdateUrl">URL zu den Webservices des Update-Servers welche die Produktinformationen abfragbar macht.</param>
        /// <returns>Die Lizenzinformationen zurück in einem LicenseInfo-Objekt</returns>
        public LicenseInfo GetLicenseStatus(string licenseKey, string onlineUpdateUrl, CallbackHandler handler)
        {
            // Sends the license key and the application's XML to the service and wraps the reply
            // in a LicenseInfo, or returns null when the service returns no node. The loop repeats
            // the call only while ProcessError returns true, which happens only after the handler
            // answered a proxy challenge with credentials that were applied; every other failure
            // leaves as an exception from ProcessError.
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            // Credentials cached by an earlier call to the same URL are applied before the first
            // attempt, so a proxy that was already answered need not challenge again.
            applyDefaultProxyCredentials(onlineUpdate);

            XmlNode infos = null;

            int retryCount = 0;
            bool retry;

            do
            {
                try
                {
                    infos = onlineUpdate.GetLicenseInfo2(licenseKey, applicationInfo.XmlDoc);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                // retryCount counts the attempts made so far and is handed to the handler: 0 on
                // the first challenge, 1 if the second attempt is challenged again.
                retryCount++;
            } while (retry);

            if (infos == null)
            {
                return null;
            }
            else
            {
                // The returned node belongs to the SOAP response document, so it is deep-imported
                // into a new XmlDocument where it becomes the root.
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode importedNode = xmlDoc.ImportNode(infos, true);
                xmlDoc.AppendChild(importedNode);

                return new LicenseInfo(xmlDoc);
            }
        }

        /// <summary>
        /// Turns a failed call into an exception or a retry signal, and returns true whenever it
        /// returns at all. SoapException becomes ServerErrorException, UserAbortedException and
        /// RequestFailedException are rethrown, other non-web errors are wrapped in
        /// RequestFailedException. A WebException leads to a retry only for an HTTP 407 response
        /// with a handler present: the handler is asked for user name and password, which are
        /// cached for the URL and put on the proxy. Any other WebException becomes
        /// RequestFailedException.
        /// </summary>
        private static bool ProcessError(Exception ex, CallbackHandler handler, SoapHttpClientProtocol updateServer, WebRequest request, int retryCount)
        {
            bool proxyCredentialsApplied = false;

            if (ex is SoapException)
            {
                throw new ServerErrorException(Strings.ServerError, ex);
            }
            
            if (ex is UserAbortedException)
            {
                throw ex;
            }
            
            if (ex is WebException)
            {
                WebException wex = (WebException)ex;
                bool retry = false;
                if (wex.Status == WebExceptionStatus.ProtocolError && wex.Response != null
                    && wex.Response.GetType() == typeof(HttpWebResponse))
                {

                    HttpWebResponse wr = (HttpWebResponse)wex.Response;
                    if (wr.StatusCode == HttpStatusCode.ProxyAuthenticationRequired && handler != null)
                    {
                        // try to get new password
                        try
                        {
                            string query = null;
                            string pw = null;

                            // Without a SOAP client the URL is taken from the WebRequest, so one
                            // of updateServer and request must be non-null.
                            string url = updateServer != null ?
                                updateServer.Url :
                                request.RequestUri.ToString();

                            // The out parameters come back as pw first, then query, which is used
                            // as the NetworkCredential user name below.
                            handler.GetProxyAuthentification(wr.Server, out
                                pw, out query, retryCount, url);
                            // Retry is set before the credentials are checked; if they are
                            // incomplete or cannot be placed on a proxy, the UserAbortedException
                            // below ends the call instead.
                            retry = true;

                            if (pw != null && query != null)
                            {
                                NetworkCredential credential = new
                                    NetworkCredential(query, pw);

                                lock (cache)
                                {
                                    Uri uri = new Uri(url);

                                    // An entry already stored for this URL and scheme is removed
                                    // first, since CredentialCache.Add throws on a duplicate key.
                                    if (cache.GetCredential(uri, "Basic") != null)
                                        cache.Remove(uri, "Basic");

                                    cache.Add(uri, "Basic", credential);
                                }
                                if (updateServer != null)
                                {
                                    proxyCredentialsApplied = applyDefaultProxyCredentials(updateServer);
                                }
                                else
                                {
                                    proxyCredentialsApplied = applyDefaultProxyCredentials(request);
                                }
                            }
                        }
                        catch (Exception retryEx)
                        {
                            // Any failure while asking the handler or storing credentials,
                            // including an exception the handler itself throws, is wrapped as
                            // RequestFailedException.
                            throw new RequestFailedException(Strings.RequestFailed, retryEx);
                        }
                        // Reached when the handler gave no complete credentials or no proxy could
                        // be set; this is treated as the user cancelling.
                        if (!proxyCredentialsApplied)
                            throw new UserAbortedException(wr.Server);
                    }
                }
                if (!retry)
                    throw new RequestFailedException(Strings.RequestFailed, ex);
            }
            else if (ex is RequestFailedException)
            {
                throw ex;
            }
            else
            {
                throw new RequestFailedException(Strings.RequestFailed, ex);
            }

            return proxyCredentialsApplied;
        }

        /// <summary>
        /// Looks up a Basic credential cached for the client's URL; if one exists, the system proxy
        /// is assigned when none is set and the credential is placed on the proxy. Returns true
        /// only when it was placed; with nothing cached the client is left unchanged.
        /// </summary>
        private static bool applyDefaultProxyCredentials(SoapHttpClientProtocol updateServer)
        {
            bool retVal = false;

            NetworkCredential credential;

            lock (cache)
            {
                credential = cache.GetCredential(new Uri(updateServer.Url), "Basic");
            }

            if (credential != null)
            {
                if (updateServer.Proxy == null)
                {
                    updateServer.Proxy = WebRequest.GetSystemWebProxy();
                }

                if (updateServer.Proxy != null)
                {
                    updateServer.Proxy.Credentials = credential;
                    retVal = true;
                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Ruft die Produktinformationen vom Update-Server ab und füllt diese in ein UpdateInfos-Objekt
        /// </summary>
        /// <param name="product">Das Produkt zu welchem die Informationen abgefragt werden sollen.</param>
        /// <param name="onlineUpdateUrl">URL zu den Webservices des Update-Servers welche die Produktinformationen abfragbar machen.</param>
        /// <returns>Die Produktinformationen zurück in einem XmlDocument</returns>
        public static XmlDocument GetProductInfo(string product, string onlineUpdateUrl, CallbackHandler handler)
        {
            // Same call-and-retry pattern as GetLicenseStatus, but static and sending only the
            // product name; the reply is returned as a new XmlDocument, or null when the service
            // returns no node.
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            applyDefaultProxyCredentials(onlineUpdate);

            XmlNode infos = null;

            int retryCount = 0;
            bool retry;

            do
            {
                try
                {
                    infos = onlineUpdate.GetProductInfo(product);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (infos == null)
            {
                return null;
            }
            else
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode importedNode = xmlDoc.ImportNode(infos, true);
                xmlDoc.AppendChild(importedNode);

                return xmlDoc;
            }
        }
        /// <summary>
        /// Ruft die Adressinformationen vom Update-Server ab und füllt diese in ein AddressInfo-Objekt
        /// </summary>
        /// <param name="licenseKey">Der zu prüfende Lizenz-Key</param>
        /// <param name="onlineUpdateUrl">URL zu den Webservices des Update-Servers welche die Produktinformationen abfragbar macht.</param>
        /// <returns>Die Adressinformationen zurück in einem AddressInfo-Objekt</returns>
        public static AddressInfo GetAddressInfo(string licenseKey, string onlineUpdateUrl, CallbackHandler handler)
        {
            //Initialisiert den WebService-Client
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            //Legt die updateUrl für alle folgenden webService-Funktionsaufrufe fest.
            onlineUpdate.Url = onlineUpdateUrl;

            //Applied Credentials
            applyDefaultProxyCredentials(onlineUpdate);

            // Same retry pattern; the reply for the license key is wrapped in an AddressInfo, or
            // null is returned when there is none.
            XmlNode infos = null;

            int retryCount = 0;
            bool retry;

            do
            {
                try
                {
                    //Holt sich die Informationen auf Basis des Lizenzkeys vom Server (webservice)
                    infos = onlineUpdate.GetAddressInfo(licenseKey);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (infos == null)
            {
                return null;
            }
            else
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode importedNode = xmlDoc.ImportNode(infos, true);
                xmlDoc.AppendChild(importedNode);

                return new AddressInfo(xmlDoc);
            }
        }
        /// <summary>
        /// Ruft die aktuell notwendigen Updates vom Update-Server ab
        /// </summary>
        /// <param name="onlineUpdateUrl">URL zu den Webservices des Update-Servers welche die Produktinformationen abfragbar macht.</param>
        /// <param name="handler">Inhalte der Credentials für speziellen webproxy</param>
        /// <returns>Die Informationen für die Updates zurück</returns>
        public UpdateInfos GetUpdate(string onlineUpdateUrl, CallbackHandler handler)
        {
            //Initialisiert den WebService-Client
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            //Applied Credentials
            applyDefaultProxyCredentials(onlineUpdate);

            // The update list is requested with the application's XML description; a null reply
            // gives null rather than an empty UpdateInfos.
            XmlNode infos = null;

            int retryCount = 0;
            bool retry;

            do
            {
                try
                {
                    //Holt sich die Informationen auf Basis der Informationen vom Update-Feed (UpdateFileList)
                    infos = onlineUpdate.GetUpdateFileList(applicationInfo.XmlDoc);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (infos == null)
            {
                return null;
            }
            else
            {
                UpdateInfos updateInfos = new UpdateInfos();
                //Verarbeiten der UpdateFileList
                updateInfos.Load(infos);
                return updateInfos;
            }
        }

        public void DownloadUpdate(string onlineUpdateUrl, UpdateInfos updateInfos, CallbackHandler handler, ProgressHandler progressHandler)
        {
            // Downloads every listed file into the shared download folder, one after another,
            // passing the running progress percentage from file to file; a file that still fails
            // after retries throws and the remaining files are not attempted. The handler is
            // always finally told 100, even when no updates are listed.
            string rootPath = GetDownloadPath();//rootpath zuweisen, prüfen ob files existieren

            //Erstellt (falls nötig) das Verzeichnis in welchem die Updates downgeloadet werden.
            Directory.CreateDirectory(rootPath);

            // Running progress in percent, carried through GetUpdateFile so each file adds its
            // share on top of the earlier ones.
            double downloadCount = 0d;

            //Gibt es aufgelistete Updates
            if (updateInfos.UpdatesAvailable)
            {
                //Die von jeder File belegte Progressbar-Länge berechnen
                int totalSize = 0;
                // totalSize is the int sum of all file sizes and the denominator of every
                // percentage; files of 1000 and 3000 bytes give 4000, so the first file is worth
                // 25 percent.
                foreach (UpdateFileInfo updateFileInfo in updateInfos.UpdateFileInfos)
                {
                    totalSize += updateFileInfo.FileSize;
                }

                //Jede einzelne Datei vom Server downloaden und ins Update-Verzeichnis verschieben - EIGENTLICH DESWEGEN KEINE CLASSEN-VARIABLE BENUTZEN (downLoadcount),
                //SONDERN ÜBER METHODENAUFRUF IMMER WIEDER MITGEBEN (downloadCount = GetUpgradeFile(updateFileInfo, downLoadcount))
                foreach (UpdateFileInfo updateFileInfo in updateInfos.UpdateFileInfos)
                {
                    downloadCount = GetUpdateFile(updateFileInfo, onlineUpdateUrl, handler, rootPath, progressHandler, downloadCount, totalSize);
                }
            }

            //Ende der ProgressBar signalisieren (100%) (Universal Logging Shell)
            if (progressHandler != null)
            {
                try
                {
                    progressHandler(100);
                }
                catch (Exception ex)
                {
                    Trace.Write("ProgressHandler failed:" + ex);
                }
            }
        }

        /// <summary>
        /// Downloads one file through the download handler next to the service, repeating after
        /// answered proxy challenges, and returns the progress reached after this file.
        /// </summary>
        private double GetUpdateFile(UpdateFileInfo updateFileInfo, string onlineUpdateUrl, CallbackHandler handler, string rootPath, ProgressHandler progressHandler, double downloadCount, int totalSize)
        {
            //URL zusammenbauen
            int pos = onlineUpdateUrl.LastIndexOf('/');
            // Everything after the last '/' of the service URL is replaced by download.ashx,
            // addressing the handler in the same folder as the service; a URL with no '/' gives
            // pos -1 and just the bare handler name.
            string downloadUrl = onlineUpdateUrl.Substring(0, pos + 1) + "download.ashx";

            EventCenter.FireEventMessage(string.Format(Strings.DownloadItem, updateFileInfo.Title, updateFileInfo.FileName), EventLogEntryType.Information);

            //Webrequest öffnen
            int retryCount = 0;
            bool retry;
            double newDownloadCount = downloadCount;
            do
            {
                // A new WebRequest is created for every attempt because a request that has already
                // been sent cannot be sent again.
                WebRequest request = WebRequest.Create(downloadUrl);

                //Try to download file from server.
                try
                {
                    // Each attempt starts from the incoming downloadCount, so progress counted
                    // during a failed attempt is discarded.
                    newDownloadCount = GetFile(updateFileInfo, rootPath, request, progressHandler, downloadCount, totalSize);
                    retry = false;
                }
                catch (Exception e)
                {
                    retry = ProcessError(e, handler, null, request, retryCount);
                }

                retryCount++;
            } while (retry);

            return newDownloadCount;
        }

        /// <summary>
        /// POSTs the patch ID and product ID, plus the license key when present, to the handler and
        /// writes the response body to the file's path under rootPath. When an MD5 hash is listed
        /// and an HTTP request finds a partial file, only the missing range is requested and
        /// appended; a file already complete with a matching hash is not fetched at all. Returns
        /// downloadCount plus the progress added for this file and validates size and hash at the
        /// end.
        /// </summary>
        private double GetFile(UpdateFileInfo updateFileInfo, string rootPath, WebRequest request, ProgressHandler progressHandler, double downloadCount, int totalSize)
        {
            request.Method = "POST";

            string postData = string.Format(@"patchID={0}&softwareProductID={1}",
                updateFileInfo.PatchID, applicationInfo.SoftwareProduct);
            request.ContentType = "application/x-www-form-urlencoded";

            applyDefaultProxyCredentials(request);

            double retVal = downloadCount;

            // Null means the listed name resolves outside rootPath; the RequestFailedException
            // thrown for it is rethrown by ProcessError without a retry.
            String destFileName = GetDownloadFilePath(rootPath, updateFileInfo.FileName);

            if (destFileName == null)
            {
                throw new RequestFailedException(string.Format(Strings.DownloadNotOK, updateFileInfo.FileName));
            }

            FileMode destFileMode = FileMode.Create;

            long startPos = 0;

            // Resume or skip is tried only when a hash is listed, the file exists and the request
            // is HTTP; otherwise the file is rewritten from the start with FileMode.Create.
            if (updateFileInfo.MD5Hash != null && File.Exists(destFileName) && request is HttpWebRequest)
            {
                HttpWebRequest http = request as HttpWebRequest;
                startPos = new FileInfo(destFileName).Length;
                // A shorter file is continued: with 3000 of 10000 bytes on disk, a Range header
                // from byte 3000 is sent and the body is appended. The Int32 limit matches the int
                // parameter of the AddRange overload used.
                if (startPos < updateFileInfo.FileSize && startPos < Int32.MaxValue)
                {
                    destFileMode = FileMode.Append;

                    http.AddRange((int)startPos);
                }
                else if (startPos == updateFileInfo.FileSize && ArrayEquals(FileHash(destFileName), updateFileInfo.MD5Hash))
                {
                    //Progressbar hoch ziehen (universal logging shell)
                    double progressStep = 100.0d * updateFileInfo.FileSize / totalSize;
                    // A file of exactly the expected size with a matching hash counts as done: its
                    // full share, 100 * FileSize / totalSize, is added (1000 of 4000 bytes adds
                    // 25) and nothing is requested.
                    retVal += progressStep;

                    EventCenter.FireEventMessage(string.Format(Strings.DownloadOK, destFileName), EventLogEntryType.Information);

                    return retVal;
                }
            }

            // A file longer than expected, or of full size with a wrong hash, reaches this point
            // with FileMode.Create and no range, so it is fetched in full. The license key is
            // added to the form only when present.
            if (applicationInfo.LicenseKey != null )
            {
                postData += string.Format("&licenseKey={0}", applicationInfo.LicenseKey);
            }


            // The form body is encoded as ASCII and written before GetResponse, which sends the
            // request.
            byte[] byteArray = Encoding.ASCII.GetBytes(postData);
            using (Stream reqStream = request.GetRequestStream())
            {
                reqStream.Write(byteArray, 0, byteArray.Length);

                reqStream.Close();
            }

            //PostData to webservice which serves the files for the updates via common win-requests
            HttpWebResponse res = (HttpWebResponse)request.GetResponse();
            {
                // For a 206 reply the Content-Range must start at the requested offset: with
                // startPos 3000 it must begin "bytes 3000-", and then the 3000 bytes already on
                // disk are added to progress. A different range with startPos above 0 deletes the
                // partial file and throws a ProtocolError WebException, which ProcessError turns
                // into RequestFailedException because the status is not 407.
                if (res.StatusCode == HttpStatusCode.PartialContent)
                {
                    string value = res.Headers["Content-Range"];
                    if (value != null && value.StartsWith("bytes " + startPos.ToString() + "-"))
                    {
                        // progessbar
                        double progressStep = 100.0d * startPos / totalSize;
                        retVal += progressStep;
                    }
                    else if (startPos > 0)
                    {
                        File.Delete(destFileName);
                        throw new WebException(string.Format(Strings.DownloadFileFailed,
                            updateFileInfo.FileName, res.StatusCode + ". Invalid Content-Range."),
                            null, WebExceptionStatus.ProtocolError, res);
                    }
                }


                // Full and partial replies are both streamed in 8000-byte chunks into the file,
                // opened with Create or Append as chosen above.
                if (res.StatusCode == HttpStatusCode.OK || res.StatusCode == HttpStatusCode.PartialContent)
                {
                    // Copy response to destination file
                    using (Stream resStream = res.GetResponseStream())
                    {
                        using (FileStream destFile = new FileStream(destFileName, destFileMode))
                        {
                            byte[] buffer = new Byte[8000];
                            int read = 0;
                            //save file to local path
                            while ((read = resStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                destFile.Write(buffer, 0, read);

                                // Progressbar weiter ziehen (universal logging shell)
                                if (progressHandler != null)
                                {
                                    // Each chunk adds 100 * read / totalSize, so 8000 bytes of
                                    // 40000 total add 20; progress only grows here when a
                                    // progressHandler is given.
                                    double progressStep = 100.0d * read / totalSize;
                                    retVal += progressStep;
                                    // cont stays true when the handler throws, so such an
                                    // exception is only traced and the download goes on; a
                                    // returned false aborts with UserAbortedException, which
                                    // ProcessError rethrows unchanged.
                                    bool cont = true;
                                    try
                                    {
                                        cont = progressHandler(Convert.ToInt32(retVal));
                                    }
                                    catch (Exception ex)
                                    {
                                        Trace.Write("ProgressHandler failed:" + ex);
                                    }
                                    if (!cont)
                                        throw new UserAbortedException(res.Server);
                                }

                            }
                            destFile.Close();
                            resStream.Close();
                        }
                    }

                    //Test if complete file was downloaded
                    ValidateFile(updateFileInfo, destFileName);

                    EventCenter.FireEventMessage(string.Format(Strings.DownloadOK, destFileName), EventLogEntryType.Information);
                }
                else
                {
                    // Other status codes end the attempt with a ProtocolError WebException that
                    // carries the response.
                    throw new WebException(string.Format(Strings.DownloadFileFailed,
                        updateFileInfo.FileName, res.StatusCode), null,
                        WebExceptionStatus.ProtocolError, res);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Checks the written file against the listed size and, when given, the MD5 hash; either
        /// mismatch throws RequestFailedException, which ProcessError passes on without a retry,
        /// and the file stays on disk.
        /// </summary>
        private void ValidateFile(UpdateFileInfo updateFileInfo, string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Length != updateFileInfo.FileSize)
            {
                throw new RequestFailedException(string.Format(Strings.DownloadNotOK, updateFileInfo.FileName));
            }
            if (updateFileInfo.MD5Hash != null && ArrayEquals(FileHash(fileName), updateFileInfo.MD5Hash) == false)
            {
                throw new RequestFailedException(string.Format(Strings.DownloadHashMismatch, updateFileInfo.FileName));
            }
        }

        /// <summary>
        /// MD5 of the whole file, read with FileShare.Read so other readers may keep it open; used
        /// both for resume decisions and for the final checks.
        /// </summary>
        private static byte[] FileHash(string fileName)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 8192))
            {
                byte[] retVal = md5.ComputeHash(stream);

                stream.Close();

                return retVal;
            }
        }

        /// <summary>
        /// Same lookup as the SOAP overload but keyed by the request's own URI, so credentials
        /// stored after a challenge on the download handler are found for the next request to that
        /// handler.
        /// </summary>
        private static bool applyDefaultProxyCredentials(WebRequest request)
        {
            bool retVal = false;

            NetworkCredential credential;

            lock (cache)
            {
                credential = cache.GetCredential(request.RequestUri, "Basic");
            }

            if (credential != null)
            {
                if (request.Proxy == null)
                {
                    request.Proxy = WebRequest.GetSystemWebProxy();
                }

                if (request.Proxy != null)
                {
                    request.Proxy.Credentials = credential;
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fixed folder under the temp path, shared by every instance; downloading and validation
        /// both resolve file names against it.
        /// </summary>
        private string GetDownloadPath()
        {
            return Path.Combine(Path.GetTempPath(), "SELLAZAUpdateDownloads");
        }

        /// <summary>
        /// Resolves fileName under rootPath and returns the full path only when it stays inside
        /// that folder, otherwise null. A separator is appended to the base so a sibling folder
        /// sharing the prefix, such as D2 beside D, does not match; "a.dll" gives the path inside
        /// the folder, while "..\a.dll" or a rooted name resolves elsewhere and yields null. The
        /// prefix comparison ignores case.
        /// </summary>
        private static string GetDownloadFilePath(string rootPath, string fileName)
        {
            string basePath = Path.GetFullPath(rootPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));

            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
        #endregion

        #region Static Methods
        /// <summary>Gibt die formatierte Adresse zum Verwenden im Protokoll zurück</summary>
        /// <param name="addressInfo">Das AddressInfoobjekt dessen Adresse zurückgegeben werden soll</param>
        /// <returns>Die formatierte Adresse zum Verwenden im Protokoll</returns>
        public static string GetFormattedAddress(AddressInfo addressInfo)
        {
            // aus der AddressInfo die Adresse als String formatiert zurückgeben (z.B. 
            //Enterprise:4,LocalizedTitle:3,FirstName:3,LastName:6.....

            string address = string.Empty;

            // One line per part; the NewLine entry yields two empty lines before the contact
            // details, because AddLine puts its own break before it and again before the next
            // line. An empty Enterprise adds nothing, so no blank first line appears.
            AddLine(ref address, addressInfo.Enterprise);
            AddLine(ref address, string.Format("{0} {1} {2}", addressInfo.LocalizedTitle, addressInfo.FirstName, addressInfo.LastName));
            AddLine(ref address, string.Format("{0} {1}", addressInfo.Street, addressInfo.StreetNr));
            AddLine(ref address, addressInfo.Annex);
            AddLine(ref address, string.Format("{0} {1}", addressInfo.Zip, addressInfo.City));
            AddLine(ref address, Environment.NewLine);
            AddLine(ref address, string.Format("{0} {1}", Strings.EMail, addressInfo.EMail));
            AddLine(ref address, string.Format("{0} {1}", Strings.Phone, addressInfo.Tel));
            AddLine(ref address, string.Format("{0} {1}", Strings.Fax, addressInfo.Fax));

            return address;
        }

        #region Private Methods

        /// <summary>
        /// Appends line, preceded by a line break unless address is still empty; a null line adds
        /// nothing.
        /// </summary>
        private static void AddLine(ref string address, string line)
        {
            if (address.Length > 0)
                address += Environment.NewLine;

            address += line;
        }

        /// <summary>
        /// True when both references are the same, including both null, or when lengths and every
        /// byte match; false when only the first array is null.
        /// </summary>
        private static bool ArrayEquals(byte[] byte1, byte[] byte2)
        {
            if (byte1 != byte2)
            {
                if (byte1 == null)
                    return false;

                if (byte1.Length != byte2.Length)
                    return false;

                for (int i = 0, count = byte1.Length; i < count; i++)
                {
                    if (byte1[i] != byte2[i])
                        return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Gzip-compresses the rest of logFile in memory and posts it with the optional customer,
        /// the response flag, appInfo's XML and a comment, using the same retry pattern as the
        /// other calls. Returns null when the service returns no node, otherwise a PostLogResponse
        /// around an imported copy.
        /// </summary>
        public static PostLogResponse PostLogFile(Stream logFile, AddressInfo customer, bool wantResponse, ApplicationInfo appInfo, string comment, string onlineUpdateUrl, CallbackHandler handler)
        {
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            applyDefaultProxyCredentials(onlineUpdate);

            byte[] zipped;
            using (MemoryStream ziptStream = new MemoryStream(8000))
            {
                using (GZipStream gzipStream = new GZipStream(ziptStream, CompressionMode.Compress))
                {
                    byte[] buffer = new byte[1000];
                    int count;
                    // Reads from the stream's current position to its end in 1000-byte blocks.
                    while ((count = logFile.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        gzipStream.Write(buffer, 0, count);
                    }
                }
                // ToArray runs only after the GZipStream is disposed, because the gzip data is
                // completed when that stream closes; reading earlier would miss its end.
                zipped = ziptStream.ToArray();
            }
            XmlNode response = null;

            int retryCount = 0;
            bool retry = false;

            do
            {
                try
                {
                    response = onlineUpdate.PostLogFile(zipped, customer != null ? 
                        customer.ToXmlDocument() : null, wantResponse, appInfo.XmlDoc, comment);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (response == null)
            {
                return (null);
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode importedNode = xmlDoc.ImportNode(response, true);
            xmlDoc.AppendChild(importedNode);

            return new PostLogResponse(xmlDoc);
        }

        /// <summary>
        /// Like PostLogFile without a log: posts the optional customer, response flag, appInfo's
        /// XML and comment, and returns null or a PostLogResponse.
        /// </summary>
        public static PostLogResponse PostCustomerServiceRequest(AddressInfo customer, bool wantResponse, ApplicationInfo appInfo, string comment, string onlineUpdateUrl, CallbackHandler handler)
        {
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            applyDefaultProxyCredentials(onlineUpdate);

            XmlNode response = null;

            int retryCount = 0;
            bool retry = false;

            do
            {
                try
                {
                    response = onlineUpdate.PostCustomerServiceRequest(customer != null ? 
                        customer.ToXmlDocument() : null, wantResponse, appInfo.XmlDoc, comment);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (response == null)
            {
                return (null);
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode importedNode = xmlDoc.ImportNode(response, true);
            xmlDoc.AppendChild(importedNode);

            return new PostLogResponse(xmlDoc);
        }

        /// <summary>Holt das Skript, welches abfragt ob der aktuell angemeldete 
        /// Benutzer Adminrechte hat und sie dementsprechend anpasst.</summary>
        /// <returns>Ermittelt ob das aktuelle Skript ausgeführt werden muss</returns>
        public static bool NeedRunAsAdminstrator()
        {
            // Windows-2000-Benutzer haben primär erstmal keine Administratorrechte
            bool retVal = false;

            // True only on Win32NT with major version 5 and a user outside the Administrators
            // role; other versions, or an exception during detection, give false.
            try
            {
                OperatingSystem osInfo = Environment.OSVersion;
                if (osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major == 5)
                {
                    if (!IsUserAdministrator())
                    {
                        retVal = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Write("Failed to detect if RunAsAdministrator is needed:" + ex);
            }

            return retVal;
        }

        private static bool IsUserAdministrator()
        {
            bool retVal;

            try
            {
                // Any failure to get the identity or check the role counts as not administrator.
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = user != null ?
                    new WindowsPrincipal(user) : null;
                retVal = principal != null ?
                    principal.IsInRole(WindowsBuiltInRole.Administrator) : false;
            }
            catch (Exception)
            {
                retVal = false;
            }

            return retVal;
        }
        #endregion

        public static PostPWResetResponse PostPWResetRequest(string encodedResetPW, AddressInfo customer, ApplicationInfo appInfo, string comment, string onlineUpdateUrl, CallbackHandler handler)
        {
            // Posts encodedResetPW unchanged with the optional customer, appInfo's XML and comment
            // under the shared retry pattern; returns null or a PostPWResetResponse.
            SELLAZAOnlineUpdate onlineUpdate = new SELLAZAOnlineUpdate();

            onlineUpdate.Url = onlineUpdateUrl;

            applyDefaultProxyCredentials(onlineUpdate);

            XmlNode response = null;

            int retryCount = 0;
            bool retry = false;

            do
            {
                try
                {
                    response = onlineUpdate.PostPWResetRequest(encodedResetPW, customer != null ? customer.ToXmlDocument() : null, appInfo.XmlDoc, comment);
                    retry = false;
                }
                catch (Exception ex)
                {
                    retry = ProcessError(ex, handler, onlineUpdate, null, retryCount);
                }
                retryCount++;
            } while (retry);

            if (response == null)
            {
                return (null);
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode importedNode = xmlDoc.ImportNode(response, true);
            xmlDoc.AppendChild(importedNode);

            return new PostPWResetResponse(xmlDoc);
        }
    }
}
