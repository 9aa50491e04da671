using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.ServiceModel;
using SELLAZA.Logger;

namespace EBillInterface
{
    /// <summary>
    /// COM-visible entry point, exposed only through the _eBill interface because
    /// ClassInterfaceType.None generates no class interface. Return codes follow the COM caller's
    /// convention: 1 OK, 0 rejected, -1 exception.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("EBillInterface.eBill")]
    public class eBill : _eBill
    {
        private bool testMode = false;
        private static string theLogFileName = null;
        /// <summary>
        /// Loads endpoint overrides from eBillSettings.sellaza next to this assembly. The URLs and
        /// the archive flag are static, so every instance in the process shares the last values
        /// loaded. Test mode turns on when any URL is overridden.
        /// </summary>
        public eBill()
        {
            try
            {
                string thisFilePath    = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string settingsFilePath = System.IO.Path.Combine(thisFilePath, "eBillSettings.sellaza");
                string urlVal = Kernel32.GetPrivateProfileString("eBill", "URL_Upload", settingsFilePath);
                if(urlVal.Length > 0)
                {
                    Utility.url_upload = urlVal;
                    this.testMode = true;
                }
                urlVal = Kernel32.GetPrivateProfileString("eBill", "URL_Upload_via", settingsFilePath);
                if(urlVal.Length > 0)
                {
                    Utility.url_upload_via = urlVal;
                    this.testMode = true;
                }
                urlVal = Kernel32.GetPrivateProfileString("eBill", "URL_Dnload", settingsFilePath);
                if(urlVal.Length > 0)
                {
                    Utility.url_dnload = urlVal;
                    this.testMode = true;
                }
                urlVal = Kernel32.GetPrivateProfileString("eBill", "URL_Dnload_via", settingsFilePath);
                if(urlVal.Length > 0)
                {
                    Utility.url_dnload_via = urlVal;
                    this.testMode = true;
                }
                string gai = Kernel32.GetPrivateProfileString("eBill", "GetArchivedItems", settingsFilePath);
                Utility.getArchivedItems = (gai == "true");
            }
            catch(Exception ex)
            {
                // The log file name is static and normally set later through SetLogFileName. On
                // the very first construction these messages are usually dropped.
                Log("Calling eBill() caused an exception");
                Log(ex.ToString());
            }
        }

        public int IsTestMode()
        {
            return this.testMode ? 1 : 0;
        }

        /// <summary>
        /// Consignes toutes les données suisses en préforme XML et les envoie à la PEF.
        /// </summary>
        /// <param name="billerId"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="txid"></param>
        /// <param name="xmlAllDataIn"></param>
        /// <param name="message"></param>
        /// <param name="exception">Les buts d'aide (chemin d'accès des fichiers, les numéros de séries,...) pour le débugage en cas d'erreurs</param>
        /// <returns>1 si tout est ok, sinon 0 pour les erreurs (buts utilisateurs) et &lt; 0 pour les exceptions</returns>
        public int UploadBills(string billerId, string userId, string password, string txid, string xmlAllDataIn, out string message, out string exception)
        {
            message = string.Empty;
            exception = string.Empty;
            try
            {
                //Logging - request params
                try 
                { 
                    // The full invoice XML is logged. Logging failures are swallowed so they never
                    // change the return code.
                    Log("UploadBill({0},{1}, *****, {2}, {3})", billerId, userId, txid, xmlAllDataIn);
                }
                catch
                {
                }
                
                if(Utility.UploadBill(billerId, userId, password, txid, xmlAllDataIn))
                {
                    Log("UploadBill returns 1 (OK)");
                    return 1;
                }
                else
                {
                    // Here the service returned no processed invoice. message stays empty, so the
                    // caller sees only the 0.
                    return 0;
                }
            }
            catch(Exception ex)
            {
                message = ex.Message;
                // The endpoint goes into the diagnostic text so a caller can tell which server
                // failed, which matters when test URLs are configured.
                exception = "URL=" + Utility.url_upload_via + "\n" + ex.ToString();
                Log("UploadBills({0},{1}, ****, {2}, {3}) eBill() caused an exception", billerId, userId, txid, xmlAllDataIn);
                Log(ex.ToString());

                return -1;
            }
        }

        /// <summary>
        /// Télécharge toutes les informations qui pertinentes pour l'entrepôt à l'adresse indiqué.
        /// Les informations concernent les factures et les préformes téléchargé par les utilisateurs de l'entrepôt.
        /// </summary>
        /// <param name="billerId"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="downloadDir">Le chemin d'accès</param>
        /// <param name="xmlProtocols">Préforme XML avec les métadonnées des protocols</param>
        /// <param name="xmlInvoices">Préforme XML avec les métadonnées des factures</param>
        /// <param name="message"></param>
        /// <param name="exception">Les buts d'aide (chemin d'accès des fichiers, les numéros de séries,...) pour le débugage en cas d'erreurs</param>
        /// <returns></returns>
        public int DownloadBillerInfo(string billerId, string userId, string password, string downloadDir, out string xmlProtocols, out string xmlInvoices, out string message, out string exception)
        {
            message = string.Empty;
            exception = string.Empty;
            xmlProtocols = string.Empty;
            xmlInvoices = string.Empty;

            try
            {
                //Logging - request params
                try 
                { 
                    Log("DownloadBillerInfo({0},{1}, *****, {2}, ...)", billerId, userId, downloadDir);
                }
                catch
                {
                }

                // The out strings are written only on success. On an exception they keep the empty
                // values set above, even if files were already written.
                if(Utility.DownloadBillerInfo(billerId, userId, password, downloadDir, out xmlProtocols, out xmlInvoices))
                {
                    try
                    {
                        //Logging - response params
                        Log("DownloadBillerInfo returns 1 (OK)");
                        string xmlProtocolsLog = (!String.IsNullOrEmpty(xmlProtocols))? xmlProtocols: string.Empty;
                        string xmlInvoicesLog = (!String.IsNullOrEmpty(xmlInvoices))? xmlInvoices: string.Empty;

                        Log("DownloadBillerInfo({0},{1}, *****, {2}, {3}, {4})", billerId, userId, downloadDir, xmlProtocolsLog, xmlInvoicesLog);
                    }
                    catch
                    {
                    }

                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch(Exception ex)
            {
                message = ex.Message;
                exception = "URL=" + Utility.url_dnload_via + "\n" + ex.ToString();                
                Log("DownloadBillerInfo({0},{1}, ****, {2}) eBill() caused an exception", billerId, userId, downloadDir);
                Log(ex.ToString());
                return -1;
            }
        }

        private LogFile logFile;
        /// <summary>
        /// Created lazily from the static file name. Once created, it is kept even if
        /// SetLogFileName later changes the name.
        /// </summary>
        private LogFile LogFile
        {
            get
            {
                if(logFile == null && !String.IsNullOrEmpty(theLogFileName))
                {
                    logFile = new LogFile(theLogFileName, "EBillInterface.eBill");
                }
                return logFile;
            }
        }

        private void Log(string logMsg)
        {
            if(LogFile != null && !String.IsNullOrEmpty(logMsg))
            {
                LogFile.Append(logMsg);
            }
        }

        /// <summary>
        /// Calls with no parameters are dropped entirely, not logged as plain text. Use the
        /// one-argument overload for plain text.
        /// </summary>
        private void Log(string formatString, params object[] parameters)
        {
            if(LogFile != null && !String.IsNullOrEmpty(formatString) && 
                                  parameters != null && parameters.Length > 0)
            {
                LogFile.Append(formatString, parameters);
            }
        }


        public void SetLogFileName(string logFileName)
        {
            eBill.theLogFileName = logFileName;
        }
    }
}
