using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq {

    /// <summary>
    /// SOAP client of the Airlock/medusa authenticator service: getSession opens an
    /// authentication session, authenticate sends one credential step, logout ends it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [DesignerCategory("code")]
    [WebServiceBinding(Name="AuthenticatorImplServiceSoapBinding", Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public partial class AuthenticatorImplService : SoapHttpClientProtocol {

        public AuthenticatorImplService() {
        }

        public AuthenticatorImplService(string url) {
            this.Url = url;
        }

        [SoapDocumentMethod("", RequestNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", ResponseNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getSession([XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0) {
            object[] results = this.Invoke("getSession", new object[] { arg0 });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", ResponseNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public authenticationResultTO authenticate([XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] credentialTO arg0, [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("authenticate", new object[] { arg0, arg1, arg2 });
            return ((authenticationResultTO)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", ResponseNamespace="http://authenticator.services.webservice.medusa.ergon.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void logout([XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0) {
            this.Invoke("logout", new object[] { arg0 });
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public partial class credentialTO {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public credentialType credentialType;
        [XmlIgnore]
        public bool credentialTypeSpecified;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string responseToChallenge;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string token;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string userChoice;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public partial class authenticationResultTO {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string encodedChallenge;
        [XmlElement("mtanNumberChoices", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mtanChoiceTokenTO[] mtanNumberChoices;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public resultType resultType;
        [XmlIgnore]
        public bool resultTypeSpecified;
        [XmlElement("userChoices", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] userChoices;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public partial class mtanChoiceTokenTO {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string maskedPhoneNumber;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string preSelected;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class getSessionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal getSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class authenticateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal authenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public authenticationResultTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((authenticationResultTO)(this.results[0]));
            }
        }
    }
}
