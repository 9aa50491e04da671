using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace WelleTro.SELLAZAUpdate.Client.SELLAZAOnlineUpdateService
{
    /// <summary>
    /// SOAP-Client des Webservice OnlineUpdate.asmx. Die Adresse (Url) setzt der Aufrufer.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "SELLAZAOnlineUpdateSoap", Namespace = ServiceNamespace)]
    public class SELLAZAOnlineUpdate : SoapHttpClientProtocol
    {
        internal const string ServiceNamespace = "http://tempuri.org/";

        [SoapDocumentMethod(ServiceNamespace + "GetUpdateFileList")]
        public XmlNode GetUpdateFileList(XmlNode applicationInfo)
        {
            return (XmlNode)Invoke("GetUpdateFileList", new object[] { applicationInfo })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetLicenseInfo2")]
        public XmlNode GetLicenseInfo2(string licenseKey, XmlNode applicationInfo)
        {
            return (XmlNode)Invoke("GetLicenseInfo2", new object[] { licenseKey, applicationInfo })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetProductInfo")]
        public XmlNode GetProductInfo(string product)
        {
            return (XmlNode)Invoke("GetProductInfo", new object[] { product })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetAddressInfo")]
        public XmlNode GetAddressInfo(string licenseKey)
        {
            return (XmlNode)Invoke("GetAddressInfo", new object[] { licenseKey })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostLogFile")]
        public XmlNode PostLogFile(byte[] logFile, XmlNode customer, bool wantResponse, XmlNode applicationInfo, string comment)
        {
            return (XmlNode)Invoke("PostLogFile", new object[] { logFile, customer, wantResponse, applicationInfo, comment })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostCustomerServiceRequest")]
        public XmlNode PostCustomerServiceRequest(XmlNode customer, bool wantResponse, XmlNode applicationInfo, string comment)
        {
            return (XmlNode)Invoke("PostCustomerServiceRequest", new object[] { customer, wantResponse, applicationInfo, comment })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostPWResetRequest")]
        public XmlNode PostPWResetRequest(string encodedResetPW, XmlNode customer, XmlNode applicationInfo, string comment)
        {
            return (XmlNode)Invoke("PostPWResetRequest", new object[] { encodedResetPW, customer, applicationInfo, comment })[0];
        }
    }
}
