namespace Sellaza.Welletro.Valnerel.CommModule.PayNetClient {
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sap.com/DXPPTypes")]
    public class Authorization {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sap.com/DXPPTypes")]
    public class AdditionalInfoType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPTypes")]
    public class FaultMsg {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ErrorCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ErrorMessage { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentListMsg {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public Authorization Authorization { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FromDateSpecified = true; } }
        private DateTime fromDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromDateSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DateTime ToDate { get { return toDate; } set { toDate = value; ToDateSpecified = true; } }
        private DateTime toDate;

        [System.Xml.Serialization.XmlElementAttribute("ShipmentState", Namespace="http://www.sap.com/DXPPTypes", Order=3)]
        public ShipmentState[] ShipmentStates { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint fromEntry { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint maxEntries { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentListMsgReply {
        [System.Xml.Serialization.XmlElementAttribute("Shipment", Order=0)]
        public ShipmentListMsgReplyShipment[] Shipment { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int entriesFound { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentListMsgReplyShipment {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public string ShipmentID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=1)]
        public DocumentIdentifier DocumentIdentifier { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sap.com/DXPPTypes")]
    public class DocumentIdentifier {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Extension { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentConfirmationMsg {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public Authorization Authorization { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=1)]
        public string ShipmentID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getShipmentListRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentListMsg ShipmentListMsg;

        public getShipmentListRequest() {
        }

        public getShipmentListRequest(ShipmentListMsg ShipmentListMsg) {
            this.ShipmentListMsg = ShipmentListMsg;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getShipmentListResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentListMsgReply ShipmentListMsgReply;

        public getShipmentListResponse() {
        }

        public getShipmentListResponse(ShipmentListMsgReply ShipmentListMsgReply) {
            this.ShipmentListMsgReply = ShipmentListMsgReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class confirmShipmentReceipt {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentConfirmationMsg ShipmentConfirmationMsg;

        public confirmShipmentReceipt() {
        }

        public confirmShipmentReceipt(ShipmentConfirmationMsg ShipmentConfirmationMsg) {
            this.ShipmentConfirmationMsg = ShipmentConfirmationMsg;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getShipmentContentRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentContentMsg ShipmentContentMsg;

        public getShipmentContentRequest() {
        }

        public getShipmentContentRequest(ShipmentContentMsg ShipmentContentMsg) {
            this.ShipmentContentMsg = ShipmentContentMsg;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getShipmentContentResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentContentMsgReply ShipmentContentMsgReply;

        public getShipmentContentResponse() {
        }

        public getShipmentContentResponse(ShipmentContentMsgReply ShipmentContentMsgReply) {
            this.ShipmentContentMsgReply = ShipmentContentMsgReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class takeShipmentRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentDeliveryMsg ShipmentDeliveryMsg;

        public takeShipmentRequest() {
        }

        public takeShipmentRequest(ShipmentDeliveryMsg ShipmentDeliveryMsg) {
            this.ShipmentDeliveryMsg = ShipmentDeliveryMsg;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class takeShipmentResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public ShipmentDeliveryMsgReply ShipmentDeliveryMsgReply;

        public takeShipmentResponse() {
        }

        public takeShipmentResponse(ShipmentDeliveryMsgReply ShipmentDeliveryMsgReply) {
            this.ShipmentDeliveryMsgReply = ShipmentDeliveryMsgReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class pingRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public PingMsg PingMsg;

        public pingRequest() {
        }

        public pingRequest(PingMsg PingMsg) {
            this.PingMsg = PingMsg;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class pingResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.sap.com/DXPPShipmentExchange", Order=0)]
        public PingMsgReply PingMsgReply;

        public pingResponse() {
        }

        public pingResponse(PingMsgReply PingMsgReply) {
            this.PingMsgReply = PingMsgReply;
        }
    }

}
