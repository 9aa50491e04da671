/*
 * Wraps the platform's B2B web service for the eBill COM class. DownloadBillerInfo fetches the
 * protocol and invoice lists, downloads each listed file into a download directory and returns two
 * XML summaries of what it saved. UploadBill sends one XML invoice and reports whether the service
 * acknowledged it. Both build a username-over-HTTPS WCF binding per call and read their endpoint
 * from public static fields. The eBill constructor overwrites those fields, so every caller in the
 * process shares the last loaded values. The byte/string and file helpers support these two paths.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.ServiceModel;
using EBillInterface.EBillService;

namespace EBillInterface
{
    public class Utility
    {
        /// <summary>
        /// Upper bound in bytes for download buffers and received messages: 100 * 1024 * 1024 =
        /// 104,857,600.
        /// </summary>
        private const int MAX_MESSAGE_SIZE = 100 * 1024 * 1024; // 100MB

        /// <summary>
        /// Defaults that eBill's constructor replaces from its settings file. Within this class
        /// only the two _via values are read, url_dnload_via for downloads and url_upload_via for
        /// uploads.
        /// </summary>
        public static string url_upload     = "https://ebill.postfinance.ch/B2BService/B2BService.svc";
        public static string url_upload_via = "https://ebill.postfinance.ch/B2BService/B2BService.svc";
        public static string url_dnload     = "https://ebill.postfinance.ch/B2BService/B2BService.svc";
        public static string url_dnload_via = "https://ebill.postfinance.ch/B2BService/B2BService.svc";
        /// <summary>
        /// Passed unchanged to every list and fetch call in DownloadBillerInfo. eBill sets it to
        /// true only when the setting reads exactly "true".
        /// </summary>
        public static bool getArchivedItems = false;

        /// <summary>
        /// ASCII encoding, so a character outside the 7-bit range does not keep its original value;
        /// uploads use UTF8StringToByteArray instead.
        /// </summary>
        public static byte[] StringToByteArray(string str)
        {
             System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
             return encoding.GetBytes(str);
        }

        /// <summary>
        /// Turns the upload XML string into the invoice payload that UploadBill sends.
        /// </summary>
        public static byte[] UTF8StringToByteArray(string str)
        {
            return new System.Text.UTF8Encoding().GetBytes(str);
        }

        /// <summary>
        /// ASCII counterpart of StringToByteArray, mapping each byte back to one character.
        /// </summary>
        public static string ByteArrayToString(byte[] arr)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(arr);
        }

        /// <summary>
        /// UTF-8 counterpart of UTF8StringToByteArray, for decoding byte data back to text.
        /// </summary>
        public static string ByteArrayToUTF8String(byte[] arr)
        {
            return new System.Text.UTF8Encoding().GetString(arr);
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length, opening it read-only
        /// and closing it on exit, even if a read throws.
        /// </summary>
        public static byte[] ReadFile(string filePath)
        {
            byte[] buffer;
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                int length = (int)fileStream.Length;  // get file length
                buffer = new byte[length];            // create buffer
                int count;                            // actual number of bytes read
                int sum = 0;                          // total number of bytes read

                // read until Read method returns 0 (end of the stream has been reached)
                while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
                    sum += count;  // sum is a buffer offset for next reading
            }

            return buffer;
        }

        /// <summary>
        /// Resolves fileName against downloadDir and throws unless the result lies inside that
        /// directory. Example: downloadDir "C:\dl" and fileName "..\a.pdf" resolve to "C:\a.pdf",
        /// which lacks the prefix "C:\dl\", so it throws; "a.pdf" gives "C:\dl\a.pdf" and is
        /// returned.
        /// </summary>
        private static string GetDownloadFilePath(string downloadDir, string fileName)
        {
            // A null or empty downloadDir means the current working directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(downloadDir) ? "." : downloadDir);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The trailing separator stops a sibling such as "C:\dlx" from matching "C:\dl". The
            // comparison ignores case, so a name differing only in letter case still counts as
            // inside.
            string basePrefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            if(!fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("File name '" + fileName + "' resolves outside the download directory.");
            }
            return fullPath;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file of the same name. Only the first length
        /// bytes of data are written.
        /// </summary>
        public static void WriteFile(string filePath, byte[] data, int length)
        {
            using(FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(data, 0, length);
                fileStream.Flush();
            }
        }
       
        /// <summary>
        /// Returns true whenever it finishes; a service, XML or file error propagates as an
        /// exception, which eBill.DownloadBillerInfo turns into -1. Files from both lists are
        /// written to downloadDir before the matching summary string is set.
        /// </summary>
        public static bool DownloadBillerInfo(string billerId, string userId, string password, string downloadDir, 
                                                      out string xmlProtocols, out string xmlInvoices)
        {
            // The out parameters are references, so a caller whose call throws later still sees
            // empty strings, or the protocol XML if the failure comes after it was built.
            xmlProtocols = string.Empty;
            xmlInvoices = string.Empty;
            InvoiceReport[] invoiceReports = null;
            DownloadFile[]  files   = null;
            ProtocolReport[] archivedProcessedProtocolsReportsBiller = null;
            DownloadFile[]   filesProtocols   = null;

            // Uses HTTPS for the channel and sends the user name and password inside each SOAP
            // message.
            WSHttpBinding b = new WSHttpBinding(SecurityMode.TransportWithMessageCredential);
            b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            b.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            // Without a negotiated security session, each call carries the credentials on its own.
            b.Security.Message.EstablishSecurityContext = false;
            b.MaxBufferPoolSize = MAX_MESSAGE_SIZE;
            b.MaxReceivedMessageSize = MAX_MESSAGE_SIZE;

            // Downloads use url_dnload_via; url_dnload is not read here.
            EndpointAddress endpointB2BService = new EndpointAddress(url_dnload_via);

            using(B2BServiceClient client = new B2BServiceClient(b, endpointB2BService))
            {
                client.ClientCredentials.UserName.UserName = userId;
                client.ClientCredentials.UserName.Password = password;

                #region Create xml Doc and declaration and root node
                XmlDocument xmlDocProtocols = new XmlDocument();
                XmlDeclaration xmlDeclarationProtocols = xmlDocProtocols.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDocProtocols.AppendChild(xmlDeclarationProtocols);
                // The root name is fixed, so callers parsing xmlProtocols depend on it.
                XmlElement rootProtocols = xmlDocProtocols.CreateElement("DownloadedProcessProtocols_BillersRoll");
                xmlDocProtocols.AppendChild(rootProtocols);
                #endregion
                //Archived Processed protocols - Get list
                bool getArchivedItems = Utility.getArchivedItems;
                // The archive flag decides whether archived protocols are listed as well. A null
                // or empty result leaves the protocol document with only its root.
                archivedProcessedProtocolsReportsBiller = client.GetProcessProtocolList(billerId, getArchivedItems);
                if(archivedProcessedProtocolsReportsBiller != null && archivedProcessedProtocolsReportsBiller.Length != 0)
                {
                    foreach(ProtocolReport report in archivedProcessedProtocolsReportsBiller)
                    {
                        #region Download of restorable invoices
                        //We only get the restorables, this is why we only manage the filetypes
                        //P (PDF) and XML for the processed ones
                        if(report.FileType == "P" || report.FileType == "XML")
                        {                            
                            //Download archived and not archived restorable files                            
                            filesProtocols = client.GetProcessProtocol(billerId, report.CreateDate, getArchivedItems);
                            // Each fetch is keyed by the report's CreateDate, so two reports with
                            // the same date fetch the same files.
                            if(filesProtocols != null && filesProtocols.Length != 0)
                            {
                                foreach(DownloadFile currFile in filesProtocols)
                                {
                                    XmlElement processProtocol = xmlDocProtocols.CreateElement("DownloadedProcessProtocol");
                                    // PrependChild puts each new entry before earlier ones, so
                                    // files A then B appear as B, A in the summary.
                                    xmlDocProtocols.DocumentElement.PrependChild(processProtocol);
                                    XmlElement filenameElem = xmlDocProtocols.CreateElement("FileName");
                                    XmlElement filetypeElem = xmlDocProtocols.CreateElement("FileType");
                                    XmlElement createdateElem = xmlDocProtocols.CreateElement("CreateDate");
                                    XmlText filenameTxt = xmlDocProtocols.CreateTextNode(currFile.Filename);
                                    XmlText filetypeTxt = xmlDocProtocols.CreateTextNode(report.FileType);
                                    // DateTime.ToString() formats with the current culture, so the
                                    // text depends on the machine's regional settings.
                                    XmlText createdateTxt = xmlDocProtocols.CreateTextNode(report.CreateDate.ToString());
                                    processProtocol.AppendChild(filenameElem);
                                    processProtocol.AppendChild(filetypeElem);
                                    processProtocol.AppendChild(createdateElem);
                                    filenameElem.AppendChild(filenameTxt);
                                    filetypeElem.AppendChild(filetypeTxt);
                                    createdateElem.AppendChild(createdateTxt);
                                    //Write to disk - write and add to disk for later retrieval
                                    //of everything in one go
                                    Utility.WriteFile(GetDownloadFilePath(downloadDir,currFile.Filename), currFile.Data, currFile.Data.Length);
                                }                                       
                            }                        
                        }
                        #endregion
                    }
                }

                // InnerXml includes the XML declaration, giving the caller a complete document as
                // a string.
                xmlProtocols = xmlDocProtocols.InnerXml;
                
                #region Create xml Doc and declaration and root node                
                // A second, separate document built the same way for invoices.
                XmlDocument xmlDoc = new XmlDocument();
                
                XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlDeclaration);
                XmlElement root = xmlDoc.CreateElement("DownloadedInvoices_BillersRoll");
                xmlDoc.AppendChild(root);
                #endregion
                //Archived Suite type invoices, to/from client - Get list
                invoiceReports  = client.GetInvoiceListBiller(billerId, getArchivedItems);
                if(invoiceReports != null && invoiceReports.Length != 0)
                {
                    foreach(InvoiceReport invoice in invoiceReports)
                    {
                        #region Download of restorable invoices
                            // Unlike protocols, invoices are not filtered by file type. Each one
                            // is fetched by its TransactionID, and every returned file is listed
                            // and saved.
                            files = client.GetInvoiceBiller(billerId, invoice.TransactionID, getArchivedItems);
                            if(files != null && files.Length != 0)
                            {
                                foreach(DownloadFile currFile in files)
                                {

                                XmlElement invoiceReport = xmlDoc.CreateElement("DownloadedInvoice");
                                // Prepended like the protocol entries, so later downloads come
                                // first.
                                xmlDoc.DocumentElement.PrependChild(invoiceReport);
                                XmlElement filenameElem = xmlDoc.CreateElement("FileName");
                                XmlElement filetypeElem = xmlDoc.CreateElement("FileType");
                                XmlElement deliverydateElem = xmlDoc.CreateElement("DeliveryDate");
                                XmlText filenameTxt = xmlDoc.CreateTextNode(currFile.Filename);
                                XmlText filetypeTxt = xmlDoc.CreateTextNode(invoice.FileType);
                                XmlText deliverydateTxt = xmlDoc.CreateTextNode(invoice.DeliveryDate.ToString());
                                invoiceReport.AppendChild(filenameElem);
                                invoiceReport.AppendChild(filetypeElem);
                                invoiceReport.AppendChild(deliverydateElem);
                                filenameElem.AppendChild(filenameTxt);
                                filetypeElem.AppendChild(filetypeTxt);
                                deliverydateElem.AppendChild(deliverydateTxt);                                    
                                    //Write to disk - write and add to disk for later retrieval
                                    //of everything in one go
                                    Utility.WriteFile(GetDownloadFilePath(downloadDir,currFile.Filename), currFile.Data, currFile.Data.Length);
                                }                                        
                            }
                        #endregion
                    }
                }
                // Set only after every invoice file has been written.
                xmlInvoices = xmlDoc.InnerXml;
            }
            // Success here means nothing threw; an empty list on either side still returns true.
            return true;
        }

        /// <summary>
        /// Sends xmlData as a single invoice of type "XML" under txId. It returns whether the
        /// service returned at least one ProcessedInvoice. Exceptions propagate to
        /// eBill.UploadBills, which maps them to -1.
        /// </summary>
        public static bool UploadBill(string billerId, string userId, string password, string txId, 
                                      string xmlData)
        {
            // The service takes an array, but only one invoice is sent per call.
            Invoice[] invoice = new Invoice[1];
            ProcessedInvoice[] report = null;
            
            invoice[0] = new Invoice();
            invoice[0].FileType = "XML";
            invoice[0].TransactionID = txId;
            invoice[0].Data = UTF8StringToByteArray(xmlData);

            // Same credential setup as DownloadBillerInfo.
            WSHttpBinding b = new WSHttpBinding(SecurityMode.TransportWithMessageCredential);
            b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            b.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            b.Security.Message.EstablishSecurityContext = false;

            // The max lenght of file data + xml header (4KB)
            int messageSize = (invoice[0].Data != null ? invoice[0].Data.Length + 4 * 1024 : MAX_MESSAGE_SIZE);
            // Message limits follow the payload size plus 4 KB of headroom. Example: a 10,000-byte
            // payload gives 10,000 + 4,096 = 14,096 bytes for both limits.
            b.MaxReceivedMessageSize = messageSize;
            b.MaxBufferPoolSize = messageSize;

            // Uploads use url_upload_via; url_upload is not read here.
            EndpointAddress endpointB2BService = new EndpointAddress(url_upload_via);

            using(B2BServiceClient client = new B2BServiceClient(b, endpointB2BService))
            {
                client.ClientCredentials.UserName.UserName = userId;
                client.ClientCredentials.UserName.Password = password;
                // The report array is the service's answer for the submitted invoice; only its
                // presence is checked, not ProcessingState.
                report = client.UploadFilesReport(invoice, billerId);

                // A null or empty report returns false, which eBill.UploadBills maps to 0.
                if(report != null && report.Length != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
