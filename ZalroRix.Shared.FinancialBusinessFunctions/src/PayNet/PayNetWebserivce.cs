using System;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using System.Web;
using System.Web.Services;
using System.ComponentModel;
using System.Diagnostics;

namespace ZalroRix.Shared.FinancialBusinessFunctions.PayNet
{
    using ZalroRix.Shared.FinancialBusinessFunctions.CWSPayNet;
    using ZalroRix.Shared.Core.Log;

    public class PayNetCSPConnectionRequest
    {
        public PayNetCSPConsServices connection;
        private string ServerName;
        public string ServiceUrl;

        private string current_TrnID;
        public string MessageGetShipmentListStatus;

        public PayNetCSPConnectionRequest()
        {
            this.connection = new PayNetCSPConsServices();
            ServiceUrl = "https://dws.paynet.ch/DWS/DWS";
        }

        public string HttpExecuteRequest(string url)
        {
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Console.WriteLine(response.StatusDescription);
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            dataStream.Close();
            response.Close();
            return responseFromServer;
        }

       public WebRequest CertificatedRequest(string uri)
        {
            WebRequest request = WebRequest.Create(uri);
            ServerName = request.RequestUri.Host;
            return request;
        }
        public string HttpPostRequest(string url, string post)
        {
            WebRequest request = CertificatedRequest(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = "POST";
            string postData = post;
            byte[] byteArray = Encoding.UTF8.GetBytes(postData);
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = byteArray.Length;
            Stream dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream());
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            dataStream.Close();
            response.Close();
            return responseFromServer;
        }
        public CUXServiceResponse SendXml(string xml,string TrnUID,Authorization auth)
        {
            String url = ServiceUrl;
            WebRequest request = CertificatedRequest(url);
            CUXServicePreparationRequest cuxServicePreparationRequest = new CUXServicePreparationRequest();
            CUXServiceRequest cuxServiceRequest = new CUXServiceRequest();
            CUXServicePreparationResponse cuxServicePreparationResponse = new CUXServicePreparationResponse();
            CUXServiceResponse cuxServiceResponse = new CUXServiceResponse();

            cuxServiceRequest.UserName= auth.UserName;
            cuxServiceRequest.Password = auth.Password;
            cuxServiceRequest.TrnUID = TrnUID;
            cuxServiceRequest.Content = Encoding.GetEncoding("ISO-8859-1").GetBytes(xml);

            this.connection.Url = url;
            try
            {
                cuxServiceResponse = this.connection.executeCUXService(cuxServiceRequest, "takeShipment");
            }  
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, "Couldn't send xml", ex);
            }
           
            return cuxServiceResponse;
        }
        public CUXServiceResponse getShipmentList(string TrnUID,Authorization auth)
        {
            String url = ServiceUrl;
            WebRequest request = CertificatedRequest(url);
            CUXServicePreparationRequest cuxServicePreparationRequest = new CUXServicePreparationRequest();
            CUXServiceRequest cuxServiceRequest = new CUXServiceRequest();
            CUXServicePreparationResponse cuxServicePreparationResponse = new CUXServicePreparationResponse();

            current_TrnID = TrnUID;
            CUXServiceResponse cuxServiceResponse = new CUXServiceResponse();

            cuxServiceRequest.UserName = auth.UserName;
            cuxServiceRequest.Password = auth.Password;
            cuxServiceRequest.TrnUID = TrnUID;
            cuxServiceRequest.Content = null;
            
            this.connection.Url = url;
            try
            {
                cuxServiceResponse = this.connection.executeCUXService(cuxServiceRequest, "getShipmentList");
            }
            catch (Exception ex)
            {
                string msg = "Error in getShipmentList";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, msg, ex);

                cuxServiceResponse.Code = -1;
                cuxServiceResponse.Message = ex.Message;
            }
            return cuxServiceResponse;
        }

        public bool getShipmentListStatus(Authorization auth,int count_before)
        {
            if(connection.list != null)
            {
                if(connection.list.Length > count_before)
                {
                    string content;
                    getContent(out content, connection.list[0].ShipmentID, current_TrnID, auth);

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    // content that could not be fetched leaves the document empty: the status stays "-1"
                    if (content.Length > 0)
                    {
                        doc.LoadXml(content);
                    }
                    XmlNodeList nl = doc.GetElementsByTagName("Code");
                    MessageGetShipmentListStatus = "-1";
                    if(nl.Count>0)
                    {
                         MessageGetShipmentListStatus = nl[0].InnerText;   
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public CUXServiceResponse getContent(out string xml,string ShipmentID,string TrnUID,Authorization auth)
        {
            String url = ServiceUrl;
            ServiceUrl = url;
            WebRequest request = CertificatedRequest(url);
            CUXServicePreparationRequest cuxServicePreparationRequest = new CUXServicePreparationRequest();
            CUXServiceRequest cuxServiceRequest = new CUXServiceRequest();
            CUXServicePreparationResponse cuxServicePreparationResponse = new CUXServicePreparationResponse();

            string content = "";
            cuxServicePreparationRequest.Content = content;
            cuxServicePreparationResponse = this.connection.prepareCUXService(cuxServicePreparationRequest);
            CUXServiceResponse cuxServiceResponse = new CUXServiceResponse();

            cuxServiceRequest.UserName = auth.UserName;
            cuxServiceRequest.Password = auth.Password;
            cuxServiceRequest.TrnUID = TrnUID;
            cuxServiceRequest.Content = System.Text.Encoding.ASCII.GetBytes(cuxServicePreparationResponse.Content);

            this.connection.Url = url;
            xml = "";
            try
            {
                ShipmentContentMsg request_get_shipment = new ShipmentContentMsg();
                ShipmentContentMsgReply reply_get_shipment = new ShipmentContentMsgReply();
                request_get_shipment.Authorization = auth;
                request_get_shipment.ShipmentID = ShipmentID;

                reply_get_shipment = this.connection.GetContent(ShipmentID, TrnUID, auth);
                cuxServiceResponse.Code = reply_get_shipment.Status.Code;
                cuxServiceResponse.Message = reply_get_shipment.Status.Message;
                cuxServiceResponse.Severity = reply_get_shipment.Status.Severity;
                char[] ch = new char[reply_get_shipment.Content.Length];
                for(int i=0;i<ch.Length;i++)
                {
                    ch[i] = (char)(reply_get_shipment.Content[i]);
                }
                xml = new string(ch);
            }
            catch (Exception ex)
            {
                string msg = "Couldn't get xml";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, msg, ex);   

                cuxServiceResponse.Code = -1;
                cuxServiceResponse.Message = ex.Message;
            }
            return cuxServiceResponse;
        }
    }

    public class CUXServicePreparationRequest
    {
        private string ContentField = string.Empty;
        private string TrnUIDField = string.Empty;
        public CUXServicePreparationRequest() { }

        public string Content
        {
            get { return this.ContentField; }
            set { this.ContentField = value; }
        }
        public string TrnUID
        {
            get { return this.TrnUIDField; }
            set { this.TrnUIDField = value; }
        }
    }
    public class CUXServicePreparationResponse
    {
        private string ContentField = string.Empty;
        private string TrnUIDField = string.Empty;
        public CUXServicePreparationResponse() { }

        public string Content
        {
            get { return this.ContentField; }
            set { this.ContentField = value; }
        }
        public string TrnUID
        {
            get { return this.TrnUIDField; }
            set { this.TrnUIDField = value; }
        }
    }
    public class CUXServiceRequest
    {
        private string UserNameField = string.Empty;
        private string PasswordField = string.Empty;
        private byte[] ContentField;
        private string TrnUIDField = string.Empty;

        public CUXServiceRequest() { }
        public string UserName
        {
            get { return this.UserNameField; }
            set { this.UserNameField = value; }
        }
        public string Password
        {
            get { return this.PasswordField; }
            set { this.PasswordField = value; }
        }
        public byte[] Content
        {
            get { return this.ContentField; }
            set { this.ContentField = value; }
        }
        public string TrnUID
        {
            get { return this.TrnUIDField; }
            set { this.TrnUIDField = value; }
        }
    }
    public class CUXServiceResponse
    {
        private string ShipmentIDField = string.Empty;
        private int CodeField = -1;
        private string MessageField = string.Empty;
        private string SeverityField = string.Empty;
        private string TrnUIDField = string.Empty;
        public CUXServiceResponse() { }
        public string ShipmentID
        {
            get { return this.ShipmentIDField; }
            set { this.ShipmentIDField = value; }
        }
        public int Code
        {
            get { return this.CodeField; }
            set { this.CodeField = value; }
        }
        public string Message
        {
            get { return this.MessageField; }
            set { this.MessageField = value; }
        }
        public string Severity
        {
            get { return this.SeverityField; }
            set { this.SeverityField = value; }
        }
        public string TrnUID
        {
            get { return this.TrnUIDField; }
            set { this.TrnUIDField = value; }
        }
    }
    public class CUXServiceEvaluationRequest
    {
        private string UserNameField = string.Empty;
        private string PasswordField = string.Empty;
        private string TrnUIDField = string.Empty;
        private string ContentTypeField = string.Empty;
        private string ContentContainsField = string.Empty;

        public CUXServiceEvaluationRequest() { }

        public string UserName
        {
            get { return this.UserNameField; }
            set { this.UserNameField = value; }
        }
        public string Password
        {
            get { return this.PasswordField; }
            set { this.PasswordField = value; }
        }
        public string TrnUID
        {
            get { return this.TrnUIDField; }
            set { this.TrnUIDField = value; }
        }
        public string ContentType
        {
            get { return this.ContentTypeField; }
            set { this.ContentTypeField = value; }
        }
        public string ContentContains
        {
            get { return this.ContentContainsField; }
            set { this.ContentContainsField = value; }
        }
    }
    public class CUXServiceEvaluationResponse
    {
        private int CodeField = -1;
        private string MessageField = string.Empty;
        private string SeverityField = string.Empty;
    
        public CUXServiceEvaluationResponse() { }
       
        public int Code
        {
            get { return this.CodeField; }
            set { this.CodeField = value; }
        }
        public string Message
        {
            get { return this.MessageField; }
            set { this.MessageField = value; }
        }
        public string Severity
        {
            get { return this.SeverityField; }
            set { this.SeverityField = value; }
        }
    }

    #region pestassubs
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShipmentState[]))]
    [System.Web.Services.WebServiceBindingAttribute(Name = "EBPPConsServicesBinding", Namespace = "http://www.sap.com/EBPPConsServices")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public class PayNetCSPConsServices : EBPPConsServices
    {
        public ShipmentListMsgReplyShipment[] list;

        public CUXServicePreparationResponse prepareCUXService(CUXServicePreparationRequest cuxServicePreparationRequest)
        {
            CUXServicePreparationResponse cuxServicePreparationResponse = new CUXServicePreparationResponse();
            cuxServicePreparationResponse.TrnUID = cuxServicePreparationRequest.TrnUID;
            string res = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(cuxServicePreparationRequest.Content));
            cuxServicePreparationResponse.Content = res;
            return cuxServicePreparationResponse;
        }
        public CUXServiceResponse executeCUXService(CUXServiceRequest oCUXServiceRequest, string proc)
        {
            CUXServiceResponse oCUXServiceResponse = new CUXServiceResponse();
            oCUXServiceResponse.TrnUID = oCUXServiceRequest.TrnUID;
            Authorization auth = new Authorization();
            auth.UserName = oCUXServiceRequest.UserName;
            auth.Password = oCUXServiceRequest.Password;
            if (proc == "getShipmentList")
            {
                ShipmentListMsg request_shipmentlist = new ShipmentListMsg();
                ShipmentListMsgReply reply_shipmentlist = new ShipmentListMsgReply();

                request_shipmentlist.Authorization = auth;
                reply_shipmentlist = this.getShipmentList(request_shipmentlist);
                oCUXServiceResponse.Code = reply_shipmentlist.Status.Code;
                oCUXServiceResponse.Message = reply_shipmentlist.Status.Message;
                oCUXServiceResponse.Severity = reply_shipmentlist.Status.Severity;
                list = reply_shipmentlist.Shipment;
            }
            if (proc == "takeShipment")
            {
                ShipmentDeliveryMsg request_shipmentdelivery = new ShipmentDeliveryMsg();
                request_shipmentdelivery.Authorization = auth;
                request_shipmentdelivery.Content = oCUXServiceRequest.Content;
                ShipmentDeliveryMsgReply reply_shipmentdelivery = this.takeShipment(request_shipmentdelivery);
                oCUXServiceResponse.ShipmentID = reply_shipmentdelivery.ShipmentID;
                oCUXServiceResponse.Code = reply_shipmentdelivery.Status.Code;
                oCUXServiceResponse.Message = reply_shipmentdelivery.Status.Message;
                oCUXServiceResponse.Severity = reply_shipmentdelivery.Status.Severity;
            }
            return oCUXServiceResponse;
        }
        public ShipmentContentMsgReply GetContent(string ShipmentID, string TrnUID, Authorization auth)
        {
            ShipmentContentMsg request_get_shipment = new ShipmentContentMsg();
            ShipmentContentMsgReply reply_get_shipment = new ShipmentContentMsgReply();
            request_get_shipment.Authorization = auth;
            request_get_shipment.ShipmentID = ShipmentID;
            reply_get_shipment = this.getShipmentContent(request_get_shipment);
            return reply_get_shipment;
        }
    }
    #endregion

    public class PayNetXmlActivation
    {
        public string SignatureFormatXML = "XMLDSIG";
        public string SignatureFormatMIME = "PKCS7";
        public string SignatureFormatPDF = "PDFINTERN";
        public string DtClient;
        public string ClientPID;
        public string Language;
        public string TrnUID;
        public string CustomerPID;
        public string InvoiceFormat;
        public string USERNAME;
        public string Password;
        public string ClientCookie;

        public string BuildXmlActivation()
        {
            string Xml;
            string quote = "\"";
            string newLine = "\r\n";
            Xml = "<?xml version=" + quote + "1.0" + quote + " encoding=" + quote + "ISO-8859-1" + quote + "?>" + newLine;
            Xml = Xml + "<!DOCTYPE EDIActivationMessage SYSTEM " + quote + "CUX_V1.0.dtd" + quote + ">" + newLine;
            Xml = Xml + "<EDIActivationMessage xmlns=" + quote + "urn:CUXInterfaces:DataTypes" + quote + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" + newLine;
            Xml = Xml + "<SignOnRq>" + newLine;
            Xml = Xml + "<DtClient>" + DtClient + "</DtClient>" + newLine;
            Xml = Xml + "<ClientPID>" + ClientPID + "</ClientPID>" + newLine;
            Xml = Xml + "<Language>" + Language + "</Language>" + newLine;
            Xml = Xml + "</SignOnRq>" + newLine;
            Xml = Xml + "<TrnRq>" + newLine;
            Xml = Xml + "<TrnUID>" + TrnUID + "</TrnUID>" + newLine;
            Xml = Xml + "<ClientCookie>" + ClientCookie + "</ClientCookie>" + newLine;
            Xml = Xml + "</TrnRq>" + newLine;
            Xml = Xml + "<EDIActivationRequest>" + newLine;
            Xml = Xml + "<CustomerPID>" + CustomerPID + "</CustomerPID>" + newLine;
            Xml = Xml + "<CommunicationEDI>" + newLine;
            Xml = Xml + "<InvoiceFormat>" + InvoiceFormat + "</InvoiceFormat>" + newLine;
            Xml = Xml + "<ID IDType=" + quote + "USERNAME" + quote + ">" + USERNAME + "</ID>" + newLine;
            Xml = Xml + "<Password>" + Password + "</Password>" + newLine;
            Xml = Xml + "</CommunicationEDI>" + newLine;
            Xml = Xml + "<CommunicationPDF>" + newLine;
            Xml = Xml + "<ID IDType=" + quote + "USERNAME" + quote + ">" + USERNAME + "</ID>" + newLine;
            Xml = Xml + "<Password>" + Password + "</Password>" + newLine;
            Xml = Xml + "</CommunicationPDF>" + newLine;
            Xml = Xml + "</EDIActivationRequest>" + newLine;
            Xml = Xml + "</EDIActivationMessage>" + newLine;
            return Xml;
        }

        public string BuildXmlDeactivation()
        {
            string Xml;
            string quote = "\"";
            string newLine = "\r\n";
            Xml = "<?xml version=" + quote + "1.0" + quote + " encoding=" + quote + "ISO-8859-1" + quote + "?>" + newLine;
            Xml = Xml + "<!DOCTYPE EDIDeactivationMessage SYSTEM " + quote + "CUX_V1.0.dtd" + quote + ">" + newLine;
            Xml = Xml + "<EDIDeactivationMessage xmlns=" + quote + "urn:CUXInterfaces:DataTypes" + quote + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" + newLine;
            Xml = Xml + "<SignOnRq>" + newLine;
            Xml = Xml + "<DtClient>" + DtClient + "</DtClient>" + newLine;
            Xml = Xml + "<ClientPID>" + ClientPID + "</ClientPID>" + newLine;
            Xml = Xml + "<Language>" + Language + "</Language>" + newLine;
            Xml = Xml + "</SignOnRq>" + newLine;
            Xml = Xml + "<TrnRq>" + newLine;
            Xml = Xml + "<TrnUID>" + TrnUID + "</TrnUID>" + newLine;
            Xml = Xml + "<ClientCookie>" + ClientCookie + "</ClientCookie>" + newLine;
            Xml = Xml + "</TrnRq>" + newLine;
            Xml = Xml + "<EDIDeactivationRequest>" + newLine;
            Xml = Xml + "<CustomerPID>" + CustomerPID + "</CustomerPID>" + newLine;
            Xml = Xml + "<DeactivationEDI>" + newLine;
            Xml = Xml + "<InvoiceFormat>" + InvoiceFormat + "</InvoiceFormat>" + newLine;
            Xml = Xml + "</DeactivationEDI>" + newLine;
            Xml = Xml + "<DeactivationPDF/>" + newLine;
            Xml = Xml + "</EDIDeactivationRequest>" + newLine;
            Xml = Xml + "</EDIDeactivationMessage>" + newLine;
            return Xml;
        }
    }

}
