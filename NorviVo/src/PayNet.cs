/*
 * Runs one job against a SOAP shipment service, as described by a line-based order file. run first
 * has ReadOrderFile fill the private fields from the file, then dispatches on the action line to
 * one of four jobs: list shipments, download one shipment's content and confirm it, upload a file,
 * or list certificate subjects. Each service call uses a URL built from targetHost. When both user
 * and password are set, they go into the request; otherwise SetCert is applied to the service.
 * Outcomes are written to a .result file next to the order file, and failures are also written to
 * the log file.
 */
using System;
using System.IO;
using System.Web.Services;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Xml;

namespace NorviVo
{
    /// <summary>
    /// Class PayNet
    /// </summary>
    internal class ClassPayNet
    {

        #region Constructor

        /// <summary>
        /// Page size for shipment listing. At most this many entries are written per reply, and
        /// each request asks for one more. A reply holding exactly one more means another page
        /// follows.
        /// </summary>
        private const UInt32 GetShipmentListMaxEntries = 400;

        #endregion

        #region Private Fields

        /// <summary>
        /// Page counter for GetShipmentList. MaxValue marks that no page has been requested yet,
        /// and the first loop pass turns it into 0. It is never reset, so only the first listing on
        /// an instance starts at entry 1.
        /// </summary>
        private uint getShipmentListDownloadLoop = UInt32.MaxValue;

        /// <summary>
        /// Path of the order file; SaveJobResult appends .result to it.
        /// </summary>
        private string payNetOrderFile = string.Empty;

        /// <summary>
        /// First line of the order file; it selects the operation in run.
        /// </summary>
        private string action;

        /// <summary>
        /// Second line of the order file. It is the upload source for SendFile and the output file
        /// for the list, content and certificate actions.
        /// </summary>
        private string srcTargetFile;

        /// <summary>
        /// Third line of the order file. The same line is also stored in shipmentId, so one value
        /// serves as the state filter or as the shipment id, depending on the action.
        /// </summary>
        private string fetchMode;

        private string startTime;

        private string endTime;

        private string userType;

        private string user;

        private string pwd;

        private string targetHost;

        private string applPath;

        private string shipmentId;

        private string logFile;

        /// <summary>
        /// Tenth line of the order file. It is true only when that line starts with '1', in which
        /// case the DTD is left out of the list output.
        /// </summary>
        private bool hideDtd;

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Entry point. The order file is read before the switch because every branch depends on
        /// the fields it fills. An unknown action does nothing and writes no .result file.
        /// </summary>
        internal void run(string payNetOrderFile)
        {
            this.payNetOrderFile = payNetOrderFile;
            ReadOrderFile();

            switch (action)
            {
                case "GetShipmentList":
                    GetShipmentList();
                    break;
                case "GetShipmentContent":
                    GetShipmentContent();
                    break;
                case "SendFile":
                    SendFile();
                    break;
                case "GetCertList":
                    GetCertListFromCertStore();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Confirms receipt of shipmentId after its content was saved. A SOAP fault is only shown
        /// in a dialog and not rethrown, so GetShipmentContent still records success. Any other
        /// error is rethrown and ends up as code 8 there.
        /// </summary>
        private void ConfirmGotShipContent()
        {
            // useSslAuth is true when either user or password is empty. In that case SetCert is
            // called and the requests carry no Authorization; otherwise the user/password pair
            // goes into each request.
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.DWS myService = null;
            SoapException soapEx = null;

            try
            {
                myService = new WebService.DWS();
                myService.Url = "https://" + targetHost + "/DWS/DWS/";

                if (useSslAuth)
                {
                    SetCert(ref myService);
                }

                WebService.ShipmentConfirmationMsg confirmRequest = GetShipmentConfirmationRequest();
                myService.confirmShipmentReceipt(confirmRequest);
            }
            catch (SoapException ex)
            {
                soapEx = ex;
            }
            catch (Exception ex)
            {
                // Errors other than SOAP faults are shown in a dialog here and then passed on to
                // the caller, which writes the job result.
                MessageBox.Show(string.Format("Source: {1}{0}Message: {2}{0}{0}Stacktrace: {3}",
                    Environment.NewLine,
                    ex.Source,
                    ex.Message,
                    ex.StackTrace));
                throw;
            }

            // The error code and message are computed, but only the formatted text is shown.
            if (soapEx != null)
            {
                int errorCode = 0;
                string errorMessage = string.Empty;
                string errText = GetMessageFromSoapExc(soapEx, out errorCode, out errorMessage);
                MessageBox.Show(errText, "Confirm Got Ship Content Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the confirmation message; credentials go in only on the user/password path.
        /// </summary>
        private WebService.ShipmentConfirmationMsg GetShipmentConfirmationRequest()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.ShipmentConfirmationMsg myShipConfReq = new WebService.ShipmentConfirmationMsg();

            if (!useSslAuth)
            {
                myShipConfReq.Authorization = GetAuthorizationUser();
            }

            myShipConfReq.ShipmentID = shipmentId;

            return myShipConfReq;
        }

        /// <summary>
        /// Downloads the content of shipmentId into srcTargetFile, then confirms receipt and
        /// records code 0. A null reply skips the file write but still confirms and records
        /// success.
        /// </summary>
        private void GetShipmentContent()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.DWS myService = null;
            SoapException soapEx = null;

            try
            {
                myService = new WebService.DWS();
                myService.Url = "https://" + targetHost + "/DWS/DWS/";

                if (useSslAuth)
                {
                    SetCert(ref myService);
                }

                WebService.ShipmentContentMsg request = GetShipContentRequest();
                WebService.ShipmentContentMsgReply result = myService.getShipmentContent(request);

                if (result != null)
                {
                    using (System.IO.FileStream fs =
                            new System.IO.FileStream(srcTargetFile, System.IO.FileMode.Create))
                    {
                        // FileMode.Create truncates an existing target, so an earlier download to
                        // the same path is replaced.
                        fs.Write(result.Content.Value, 0, result.Content.Value.Length);
                    }
                }

                // Confirmation comes only after the file was written; if the write throws, the
                // shipment is not confirmed.
                ConfirmGotShipContent();
                SaveJobResult(0, string.Empty);

            }
            catch (SoapException ex)
            {
                // SOAP faults are handled after the try block, so their fault code, not 8, goes
                // into the .result file.
                soapEx = ex;
            }
            catch (Exception ex)
            {
                // Non-SOAP failures get the fixed code 8, with the method name appended, for the
                // .result file.
                SaveJobResult(8, ex.Message + " (GetShipmentContent())");
                WriteLog(string.Format("Exception - Source: {1}{0}Message: {2}{0}{0}Stacktrace: {3}",
                    Environment.NewLine,
                    ex.Source,
                    ex.Message,
                    ex.StackTrace));
            }


            if (soapEx != null)
            {
                int errorCode = 0;
                string errorMessage = string.Empty;
                string errText = GetMessageFromSoapExc(soapEx, out errorCode, out errorMessage);
                SaveJobResult(errorCode, errorMessage + " (GetShipmentContent())");
                WriteLog(errText);
            }
        }

        /// <summary>
        /// Uses the same credential test as the caller, so the request carries user and password
        /// only when SetCert was skipped.
        /// </summary>
        private WebService.ShipmentContentMsg GetShipContentRequest()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.ShipmentContentMsg request = new WebService.ShipmentContentMsg();

            if (!useSslAuth)
            {
                request.Authorization = GetAuthorizationUser();
            }

            request.ShipmentID = shipmentId;

            return request;
        }

        /// <summary>
        /// Writes subjects from CertificateHelper into srcTargetFile, replacing any existing file.
        /// No .result file is written for this action.
        /// </summary>
        private void GetCertListFromCertStore()
        {
            CertificateHelper CertHelper = new CertificateHelper();

            using (StreamWriter sw = new StreamWriter(srcTargetFile))
            {
                // Write the subject of each certificate, one per line
                for (int i = 0; i < CertHelper.Certificates.Count; i++)
                {
                    sw.WriteLine(
                        CertHelper[i].Subject);
                }
            }

        }

        /// <summary>
        /// Maps lines by position: 0 action, 1 target file, 2 fetch mode or shipment id, 3 start
        /// time, 4 end time, 5 user type, 6 user, 7 password, 8 host, 9 DTD flag, 10 application
        /// path, 11 log file. Lines after the twelfth are ignored, and string fields for missing
        /// lines stay null.
        /// </summary>
        private void ReadOrderFile()
        {
            int i = 0;
            using (StreamReader sr = new StreamReader(payNetOrderFile))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    switch (i)
                    {
                        case 0:
                            action = line;
                            break;
                        case 1:
                            srcTargetFile = line;
                            break;
                        case 2:
                            fetchMode = shipmentId = line;
                            break;
                        case 3:
                            startTime = line;
                            break;
                        case 4:
                            endTime = line;
                            break;
                        case 5:
                            userType = line;
                            break;
                        case 6:
                            user = line;
                            break;
                        case 7:
                            pwd = line;
                            break;
                        case 8:
                            targetHost = line;
                            break;
                        case 9:
                            // An empty line leaves hideDtd false instead of throwing on line[0].
                            if (line.Length > 0)
                            {
                                hideDtd = line[0] == '1';
                            }
                            break;
                        case 10:
                            applPath = line;
                            break;
                        case 11:
                            logFile = line;
                            break;
                        default:
                            break;
                    }
                    // Counts every line read, including ignored ones; the total is printed below.
                    i++;
                }
            }
            // Blocks until a line is read from the console before the action runs, unless input is redirected.
            Console.WriteLine("There were {0} lines.", i);
            // Suspend the screen.
            if (!Console.IsInputRedirected)
                Console.ReadLine();
        }

        /// <summary>
        /// Uploads srcTargetFile, then writes the ShipmentID from the reply to srcTargetFile plus
        /// .ShipmentID, as UTF-8 without a byte order mark, and records code 0. A null reply or an
        /// empty id writes no id file but still records success.
        /// </summary>
        private void SendFile()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.DWS myService = null;
            SoapException soapEx = null;

            try
            {
                myService = new WebService.DWS();
                myService.Url = "https://" + targetHost + "/DWS/DWS/";

                if (useSslAuth)
                {
                    SetCert(ref myService);
                }

                WebService.ShipmentDeliveryMsgReply replay = null;
                WebService.ShipmentDeliveryMsg request = GetShipmentDeliveryRequest();

                replay = myService.takeShipment(request);

                if (replay != null)
                {
                    if (!replay.ShipmentID.Equals(String.Empty))
                    {
                        System.IO.File.WriteAllText(srcTargetFile + ".ShipmentID", replay.ShipmentID, new UTF8Encoding(false));
                    }
                }

                SaveJobResult(0, string.Empty);

            }
            catch (SoapException ex)
            {
                soapEx = ex;
            }
            catch (Exception ex)
            {
                SaveJobResult(8, ex.Message + " (SendFile())");
                WriteLog(string.Format("Exception - Source: {1}{0}Message: {2}{0}{0}Stacktrace: {3}",
                    Environment.NewLine,
                    ex.Source,
                    ex.Message,
                    ex.StackTrace));
            }

            if (soapEx != null)
            {
                int errorCode = 0;
                string errorMessage = string.Empty;
                string errText = GetMessageFromSoapExc(soapEx, out errorCode, out errorMessage);
                SaveJobResult(errorCode, errorMessage + " (SendFile())");
                WriteLog(errText);
            }
        }

        /// <summary>
        /// Reads the whole source file into memory while FileShare.None keeps other processes from
        /// opening it. A missing file throws, which becomes code 8 in SendFile.
        /// </summary>
        private WebService.ShipmentDeliveryMsg GetShipmentDeliveryRequest()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.ShipmentDeliveryMsg request = new WebService.ShipmentDeliveryMsg();

            if (!useSslAuth)
            {
                request.Authorization = GetAuthorizationUser();
            }

            using (var fstream = new FileStream(srcTargetFile, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                WebService.Content content = new WebService.Content();
                content.Value = new BinaryReader(fstream).ReadBytes((int)fstream.Length);
                request.Content = content;
            }

            return request;
        }

        /// <summary>
        /// Lists shipments page by page into an XML document: prolog, optional DTD, root element,
        /// one Shipment element per entry, then the closing tag. The whole text is written to
        /// srcTargetFile only after the last page, so a failure on any page leaves the target file
        /// untouched.
        /// </summary>
        private void GetShipmentList()
        {
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.DWS myService = null;
            SoapException soapEx = null;

            try
            {
                myService = new WebService.DWS();
                myService.Url = "https://" + targetHost + "/DWS/DWS/";

                if (useSslAuth)
                {
                    SetCert(ref myService);
                }

                StringBuilder replyList;
                // Build dtd part of result
                replyList = new StringBuilder();
                replyList.Append(GetXmlProlog());
                if (!hideDtd)
                {
                    replyList.Append(GetXmlDtd());
                }

                replyList.Append(GetDocBegin());

                WebService.ShipmentListMsgReply replay = null;
                // Forces TLS 1.2 process-wide before the first request of the loop; this also
                // applies to any later connection the process makes.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                
                do
                {
                    // On the first pass the counter becomes 0, which gives fromEntry 1; each later
                    // pass adds 400, so the third pass asks from entry 801.
                    if (getShipmentListDownloadLoop == UInt32.MaxValue)
                    {
                        getShipmentListDownloadLoop = 0;
                    }
                    else
                    {
                        getShipmentListDownloadLoop++;
                    }
                    WebService.ShipmentListMsg request = GetShipListRequest();

                    replay = myService.getShipmentList(request);
                    // Empty replies add nothing. With 401 entries, only the first 400 are written
                    // and the loop goes on, and the 401st becomes the first entry of the next page
                    // (fromEntry 401). Fewer than 401 ends the loop.
                    if (replay != null && replay.entriesFound > 0)
                    {
                        AddGetShipListOutput(ref replyList, ref replay);
                    }
                } while (replay != null && replay.entriesFound == GetShipmentListMaxEntries + 1);

                replyList.Append(GetDocEnd());

                // Written as UTF-8 without a byte order mark; the prolog declares no encoding.
                System.IO.File.WriteAllText(srcTargetFile, replyList.ToString(), new UTF8Encoding(false));

                SaveJobResult(0, string.Empty);

            }
            catch (SoapException ex)
            {
                soapEx = ex;
            }
            catch (Exception ex)
            {
                SaveJobResult(8, ex.Message + " (GetShipmentList())");
                WriteLog(string.Format("Exception - Source: {1}{0}Message: {2}{0}{0}Stacktrace: {3}",
                    Environment.NewLine,
                    ex.Source,
                    ex.Message,
                    ex.StackTrace));
            }

            if (soapEx != null)
            {
                int errorCode = 0;
                string errorMessage = string.Empty;
                string errText = GetMessageFromSoapExc(soapEx, out errorCode, out errorMessage);
                SaveJobResult(errorCode, errorMessage + " (GetShipmentList())");
                WriteLog(errText);
            }
        }



        /// <summary>
        /// Turns a SOAP fault into text for the log and returns the code and message through out
        /// parameters. Without a detail element, the results are -9 and a fixed not-found text.
        /// With a detail element but a missing node, they are -1 or [N.A.].
        /// </summary>
        private string GetMessageFromSoapExc(SoapException soapEx, out int errorCode, out string errorMessage)
        {
            errorCode = -9;
            errorMessage = "[ErrorMessage not found.]";

            if (soapEx.Detail != null)
            {
                // Extract SOAP Fault details
                XmlDocument xd = new XmlDocument();
                // With no resolver, loading the detail XML fetches no external resources.
                xd.XmlResolver = null;
                xd.LoadXml(soapEx.Detail.OuterXml);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xd.NameTable);
                nsmgr.AddNamespace("dxpp", @"http://www.sap.com/DXPPTypes");

                // The path is relative to the document root. It matches only when the detail
                // element is the root and FaultMsg sits directly below it in the dxpp namespace.
                XmlNode node = xd.SelectSingleNode(@"detail/dxpp:FaultMsg/dxpp:ErrorCode", nsmgr);
                errorCode = node != null ? Convert.ToInt32(node.InnerText) : -1;

                node = xd.SelectSingleNode(@"detail/dxpp:FaultMsg/dxpp:ErrorMessage", nsmgr);
                errorMessage = node != null ? node.InnerText : "[N.A.]";
            }

            // Produces Error:, a blank line, the fault message, a blank line, Error Code, a blank
            // line, Source and Message on adjacent lines, a blank line and then the stack trace.
            return string.Format("Error:{0}{1}{2}{3}{4}Error Code: {5}{6}{7}Source: {8}{9}Message: {10}{11}{12}Stacktrace: {13}",
                Environment.NewLine,
                Environment.NewLine,
                errorMessage,
                Environment.NewLine,
                Environment.NewLine,
                errorCode,
                Environment.NewLine,
                Environment.NewLine,
                soapEx.Source,
                Environment.NewLine,
                soapEx.Message,
                Environment.NewLine,
                Environment.NewLine,
                soapEx.StackTrace);
        }

        /// <summary>
        /// Set certificate
        /// </summary>
        /// <param name="service">service</param>
        private void SetCert(ref WebService.DWS service)
        {
        }

        /// <summary>
        /// Parse Service response for Get Shipment List (ClassOrderTypeClientList2)
        /// </summary>
        /// <param name="targetStringBuilder">A <see cref="StringBuilder"/></param>
        /// <param name="replay">A <see cref="WebService.ShipmentListMsgReply"/></param>
        private void AddGetShipListOutput(ref StringBuilder targetStringBuilder, ref WebService.ShipmentListMsgReply replay)
        {
            // Counts the entries written from this reply. The loop stops at 400, so the extra
            // entry requested by the 401 limit is never written twice.
            Int64 myCnt = 0;
            foreach (WebService.ShipmentListMsgReplyShipment myShipment in replay.Shipment)
            {
                if (myCnt >= GetShipmentListMaxEntries)
                    break;

                myCnt++;

                string commSystemShipId = GetCommSystemShipmentId(myShipment);

                // CreationDate is written as 14 digits, in the same yyyyMMddHHmmss layout that
                // GetDateTime parses for the time filters. MessageFlow and CommSystemType are
                // fixed strings.
                targetStringBuilder.Append(
                    GetDocumentElementPart(
                        myShipment.ShipmentID,// ShipmentId,
                        myShipment.DocumentIdentifier.Format,//ContentType, 
                        "Unknown",// MessageFlow,
                        myShipment.CreationDate.ToString("yyyyMMddHHmmss"),//CreationDate,
                        "DWS",// CommSystemType,
                        myShipment.SenderID,//SenderId, 
                        myShipment.ReceiverID,//ReceiverId, 
                        commSystemShipId,// CommSystemShipmentId, 
                        myShipment.ContentSize.ToString(),//ContentSize, 
                        myShipment.ShipmentState.ToString()));// State
            }
        }

        /// <summary>
        /// Joins the shipment id with the document extension and, when a signature identifier
        /// exists, its extension too. For example, id 77 with extensions xml and sig gives
        /// 77.xml.sig, or 77.xml without a signature.
        /// </summary>
        private string GetCommSystemShipmentId(WebService.ShipmentListMsgReplyShipment myShipment)
        {
            if (myShipment.SignatureIdentifier != null)
                return myShipment.ShipmentID + "." + myShipment.DocumentIdentifier.Extension + "." + myShipment.SignatureIdentifier.Extension;
            return myShipment.ShipmentID + "." + myShipment.DocumentIdentifier.Extension;

        }

        /// <summary>
        /// Build the service request for Get Shipment List
        /// </summary>
        /// <returns>A <see cref="WebService.ShipmentListMsg"/></returns>
        private WebService.ShipmentListMsg GetShipListRequest()
        {
            // Each page rebuilds the full request, so credentials, time range and state filter are
            // the same on every page and only fromEntry moves.
            bool useSslAuth = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd);

            WebService.ShipmentListMsg request = new WebService.ShipmentListMsg();

            if (!useSslAuth)
            {
                request.Authorization = GetAuthorizationUser();
            }

            AddStartTime2Request(ref request);

            AddEndTime2Request(ref request);

            DefineDownloadNbrRange(ref request);

            DefineShipStateRange(ref request);

            return request;
        }

        /// <summary>
        /// Maps fetchMode to state filters. Each pair of names is a synonym for one state, and ALL
        /// selects all three. Blank or unknown modes leave ShipmentStates as constructed. Matching
        /// is case-sensitive.
        /// </summary>
        private void DefineShipStateRange(ref WebService.ShipmentListMsg request)
        {
            WebService.ShipmentState[] states = null;
            if (!string.IsNullOrWhiteSpace(fetchMode))
            {
                switch (fetchMode)
                {
                    case "ALL":
                        states = new WebService.ShipmentState[] { WebService.ShipmentState.ArrivedAtDestination, WebService.ShipmentState.ReadyForSending, WebService.ShipmentState.Submitted };
                        break;
                    case "FETCHED":
                    case "ARRIVEDATDESTINATION":
                        states = new WebService.ShipmentState[] { WebService.ShipmentState.ArrivedAtDestination };
                        break;
                    case "TOFETCH":
                    case "SUBMITTED":
                        states = new WebService.ShipmentState[] { WebService.ShipmentState.Submitted };
                        break;
                    case "NOTFETCHED":
                    case "READYFORSENDING":
                        states = new WebService.ShipmentState[] { WebService.ShipmentState.ReadyForSending };
                        break;
                    default:
                        break;
                }
            }
            if (states != null)
            {
                request.ShipmentStates = states;
            }
        }

        private void DefineDownloadNbrRange(ref WebService.ShipmentListMsg request)
        {
            // fromEntry is 1-based: counter 0 gives 1, and counter 1 gives 401. maxEntries is one
            // more than the page size, so a full reply shows that more entries exist.
            request.fromEntry = 1 + (getShipmentListDownloadLoop * (UInt32)GetShipmentListMaxEntries);
            request.maxEntries = 401;
        }

        /// <summary>
        /// A blank end time sets ToDateSpecified to false, which under the XmlSerializer Specified
        /// convention omits ToDate from the request. The same holds for the start time below.
        /// </summary>
        private void AddEndTime2Request(ref WebService.ShipmentListMsg request)
        {
            if (!string.IsNullOrWhiteSpace(endTime))
            {
                request.ToDate = GetDateTime(endTime);
                request.ToDateSpecified = true;
            }
            else
            {
                request.ToDateSpecified = false;
            }
        }

        private void AddStartTime2Request(ref WebService.ShipmentListMsg request)
        {
            if (!string.IsNullOrWhiteSpace(startTime))
            {
                request.FromDate = GetDateTime(startTime);
                request.FromDateSpecified = true;
            }
            else
            {
                request.FromDateSpecified = false;
            }
        }

        /// <summary>
        /// Copies the plain user and password from the order file into the request's Authorization
        /// object.
        /// </summary>
        private WebService.Authorization GetAuthorizationUser()
        {
            WebService.Authorization user = new WebService.Authorization();
            user.UserName = this.user;
            user.Password = this.pwd;

            return user;
        }

        /// <summary>
        /// Parses yyyyMMddHHmmss by fixed positions: characters 0-3 year, 4-5 month, 6-7 day, 8-9
        /// hour, 10-11 minute, 12-13 second. A wrong length, unparsable parts or out-of-range
        /// values all end in one exception that names the input. The cause, including the length
        /// error thrown above, becomes the inner exception.
        /// </summary>
        private DateTime GetDateTime(string requestedTime)
        {
            try
            {
                if (requestedTime.Length != 14)
                {
                    throw new Exception("Invalid date-time length (parsed string: '" + requestedTime + "')");
                }

                int year = Convert.ToInt32(requestedTime.Substring(0, 4));
                int month = Convert.ToInt32(requestedTime.Substring(4, 2));
                int day = Convert.ToInt32(requestedTime.Substring(6, 2));
                int hours = Convert.ToInt32(requestedTime.Substring(8, 2));
                int minutes = Convert.ToInt32(requestedTime.Substring(10, 2));
                int seconds = Convert.ToInt32(requestedTime.Substring(12, 2));

                return new DateTime(
                                    year,
                                    month,
                                    day,
                                    hours,
                                    minutes,
                                    seconds);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot convert string to DateTime (yyyymmddhhMMss): '" + requestedTime + "'.", ex);

            }

        }


        private string GetXmlProlog()
        {
            return @"<?xml version =""1.0""?>" + "\n";
        }

        /// <summary>
        /// Internal DTD for the list output. The child order declared for Shipment must match the
        /// element order written by GetDocumentElementPart. It is left out when hideDtd is set.
        /// </summary>
        private string GetXmlDtd()
        {
            return @"<!DOCTYPE ArrayOfShipment[" + "\n" +
                "\t<!ELEMENT ArrayOfShipment (Shipment)*>" + "\n" +
                "\t<!ELEMENT Shipment (ShipmentID, ContentType, MessageFlow, CreationDate, CommSystemType, SenderID, ReceiverID, CommSystemShipmentID, ContentSize, State)>" + "\n" +
                "\t\t<!ELEMENT ShipmentID (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT ContentType (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT MessageFlow (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT CreationDate (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT CommSystemType (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT SenderID (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT ReceiverID (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT CommSystemShipmentID (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT ContentSize (#PCDATA)>" + "\n" +
                "\t\t<!ELEMENT State (#PCDATA)>" + "\n" +
                @"]>" + "\n\n";
        }

        private string GetDocBegin()
        {
            return @"<ArrayOfShipment>" + "\n";
        }

        private string GetDocEnd()
        {
            return @"</ArrayOfShipment>" + "\n";
        }

        /// <summary>
        /// Writes one Shipment element with its ten children in DTD order, tab-indented, with
        /// newline endings.
        /// </summary>
        private string GetDocumentElementPart(string shipmentId, string contentType, string messageFlow, string creationDate,
            string commSystemType, string senderId, string receiverId, string commSystemShipmentId, string contentSize, string state)
        {
            return
                "\t<Shipment>" + "\n" +
                "\t\t<ShipmentID>" + shipmentId + "</ShipmentID>" + "\n" +
                "\t\t<ContentType>" + contentType + "</ContentType>" + "\n" +
                "\t\t<MessageFlow>" + messageFlow + "</MessageFlow>" + "\n" +
                "\t\t<CreationDate>" + creationDate + "</CreationDate>" + "\n" +
                "\t\t<CommSystemType>" + commSystemType + "</CommSystemType>" + "\n" +
                "\t\t<SenderID>" + senderId + "</SenderID>" + "\n" +
                "\t\t<ReceiverID>" + receiverId + "</ReceiverID>" + "\n" +
                "\t\t<CommSystemShipmentID>" + commSystemShipmentId + "</CommSystemShipmentID>" + "\n" +
                "\t\t<ContentSize>" + contentSize + "</ContentSize>" + "\n" +
                "\t\t<State>" + state + "</State>" + "\n" +
                "\t</Shipment>" + "\n";
        }

        /// <summary>
        /// Writes the code and text, separated by a tab, to the order file's path plus .result. For
        /// example, success gives 0 and an empty text, and a failure in SendFile gives 8 and the
        /// message plus (SendFile()). Whitespace-only text is stored as empty.
        /// </summary>
        private void SaveJobResult(int errorCode, string errorText)
        {
            if (string.IsNullOrWhiteSpace(errorText))
                errorText = string.Empty;

            string resultFile = payNetOrderFile + ".result";

            if (File.Exists(resultFile))
                File.Delete(resultFile);

            File.WriteAllText(resultFile,
                string.Format("{0}\t{1}", errorCode, errorText));
        }

        /// <summary>
        /// Appends the line after a separator header, creating the log file if it does not yet
        /// exist. Each call adds a new header.
        /// </summary>
        private void WriteLog(string logLine)
        {
            string logSnippet = "\n\nPayNet Log Snippet from next log:\n-----\n";

            if (!File.Exists(logFile))
                File.WriteAllText(logFile, logSnippet + logLine + "\n");
            else
                File.AppendAllText(logFile, logSnippet + logLine + "\n");
        }
        #endregion Private Methods
    }
}
