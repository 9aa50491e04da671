namespace ZalroRix.Shared.FinancialBusinessFunctions.CWSPayNet {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP client of the PayNet EBPP consolidator services: shipment list, shipment content and
    /// delivery. The caller sets the Url.
    /// </summary>
    [WebServiceBinding(Name = "EBPPConsServicesBinding", Namespace = "http://www.sap.com/EBPPConsServices")]
    public class EBPPConsServices : SoapHttpClientProtocol {

        internal const string TypesNamespace = "http://www.sap.com/EBPPTypes";

        [SoapDocumentMethod("getShipmentList", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ShipmentListMsgReply", Namespace = TypesNamespace)]
        public ShipmentListMsgReply getShipmentList([XmlElement("ShipmentListMsg", Namespace = TypesNamespace)] ShipmentListMsg request) {
            return (ShipmentListMsgReply)Invoke("getShipmentList", new object[] { request })[0];
        }

        [SoapDocumentMethod("getShipmentContent", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ShipmentContentMsgReply", Namespace = TypesNamespace)]
        public ShipmentContentMsgReply getShipmentContent([XmlElement("ShipmentContentMsg", Namespace = TypesNamespace)] ShipmentContentMsg request) {
            return (ShipmentContentMsgReply)Invoke("getShipmentContent", new object[] { request })[0];
        }

        [SoapDocumentMethod("takeShipment", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ShipmentDeliveryMsgReply", Namespace = TypesNamespace)]
        public ShipmentDeliveryMsgReply takeShipment([XmlElement("ShipmentDeliveryMsg", Namespace = TypesNamespace)] ShipmentDeliveryMsg request) {
            return (ShipmentDeliveryMsgReply)Invoke("takeShipment", new object[] { request })[0];
        }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class Authorization {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The status every reply carries: code, message and severity.
    /// </summary>
    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class Status {
        public int Code { get; set; }
        public string Message { get; set; }
        public string Severity { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentListMsg {
        public Authorization Authorization { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentListMsgReply {
        public Status Status { get; set; }
        [XmlElement("Shipment")]
        public ShipmentListMsgReplyShipment[] Shipment { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentListMsgReplyShipment {
        public string ShipmentID { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentContentMsg {
        public Authorization Authorization { get; set; }
        public string ShipmentID { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentContentMsgReply {
        public Status Status { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] Content { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentDeliveryMsg {
        public Authorization Authorization { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] Content { get; set; }
    }

    [XmlType(Namespace = EBPPConsServices.TypesNamespace)]
    public class ShipmentDeliveryMsgReply {
        public Status Status { get; set; }
        public string ShipmentID { get; set; }
    }

    // The event arguments of the asynchronous calls (the delegates in eBppGetDoc.Reference.cs).
    public class getShipmentListCompletedEventArgs : AsyncCompletedEventArgs {
        internal getShipmentListCompletedEventArgs(Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    public class getShipmentContentCompletedEventArgs : AsyncCompletedEventArgs {
        internal getShipmentContentCompletedEventArgs(Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    public class takeShipmentCompletedEventArgs : AsyncCompletedEventArgs {
        internal takeShipmentCompletedEventArgs(Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    public class confirmShipmentReceiptCompletedEventArgs : AsyncCompletedEventArgs {
        internal confirmShipmentReceiptCompletedEventArgs(Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }
}
