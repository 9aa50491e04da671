namespace Sellaza.Welletro.Valnerel.CommModule.PayNetClient {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    using System.ServiceModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentContentMsg : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Authorization authorizationField;
        
        private string shipmentIDField;
        
        private bool getAdditionalInfoField;
        
        private bool getAdditionalInfoFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public Authorization Authorization {
            get {
                return this.authorizationField;
            }
            set {
                this.authorizationField = value;
                this.RaisePropertyChanged("Authorization");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=1)]
        public string ShipmentID {
            get {
                return this.shipmentIDField;
            }
            set {
                this.shipmentIDField = value;
                this.RaisePropertyChanged("ShipmentID");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool getAdditionalInfo {
            get {
                return this.getAdditionalInfoField;
            }
            set {
                this.getAdditionalInfoField = value;
                this.RaisePropertyChanged("getAdditionalInfo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool getAdditionalInfoSpecified {
            get {
                return this.getAdditionalInfoFieldSpecified;
            }
            set {
                this.getAdditionalInfoFieldSpecified = value;
                this.RaisePropertyChanged("getAdditionalInfoSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentContentMsgReply : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Content contentField;
        
        private int shipmentPriorityField;
        
        private AdditionalInfoType[] additionalInfoField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public Content Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
                this.RaisePropertyChanged("Content");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=1)]
        public int ShipmentPriority {
            get {
                return this.shipmentPriorityField;
            }
            set {
                this.shipmentPriorityField = value;
                this.RaisePropertyChanged("ShipmentPriority");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AdditionalInfo", Order=2)]
        public AdditionalInfoType[] AdditionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
                this.RaisePropertyChanged("AdditionalInfo");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPTypes")]
    public class Content : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string encodingField;
        
        private byte[] valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
                this.RaisePropertyChanged("encoding");
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="base64Binary")]
        public byte[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentDeliveryMsg : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Authorization authorizationField;
        
        private Mandant mandantField;
        
        private System.DateTime processingDateField;
        
        private bool processingDateFieldSpecified;
        
        private int shipmentPriorityField;
        
        private bool shipmentPriorityFieldSpecified;
        
        private Content contentField;
        
        private ShipmentDeliveryMsgMonitoring monitoringField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public Authorization Authorization {
            get {
                return this.authorizationField;
            }
            set {
                this.authorizationField = value;
                this.RaisePropertyChanged("Authorization");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=1)]
        public Mandant Mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
                this.RaisePropertyChanged("Mandant");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime ProcessingDate {
            get {
                return this.processingDateField;
            }
            set {
                this.processingDateField = value;
                this.RaisePropertyChanged("ProcessingDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessingDateSpecified {
            get {
                return this.processingDateFieldSpecified;
            }
            set {
                this.processingDateFieldSpecified = value;
                this.RaisePropertyChanged("ProcessingDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=3)]
        public int ShipmentPriority {
            get {
                return this.shipmentPriorityField;
            }
            set {
                this.shipmentPriorityField = value;
                this.RaisePropertyChanged("ShipmentPriority");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipmentPrioritySpecified {
            get {
                return this.shipmentPriorityFieldSpecified;
            }
            set {
                this.shipmentPriorityFieldSpecified = value;
                this.RaisePropertyChanged("ShipmentPrioritySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=4)]
        public Content Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
                this.RaisePropertyChanged("Content");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ShipmentDeliveryMsgMonitoring Monitoring {
            get {
                return this.monitoringField;
            }
            set {
                this.monitoringField = value;
                this.RaisePropertyChanged("Monitoring");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPTypes")]
    public class Mandant : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string externalIDField;
        
        private MandantExternalIDType externalIDTypeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ExternalID {
            get {
                return this.externalIDField;
            }
            set {
                this.externalIDField = value;
                this.RaisePropertyChanged("ExternalID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MandantExternalIDType ExternalIDType {
            get {
                return this.externalIDTypeField;
            }
            set {
                this.externalIDTypeField = value;
                this.RaisePropertyChanged("ExternalIDType");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentDeliveryMsgMonitoring : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string messageIDField;
        
        private string monitorCaseReferenceField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MonitorCaseReference {
            get {
                return this.monitorCaseReferenceField;
            }
            set {
                this.monitorCaseReferenceField = value;
                this.RaisePropertyChanged("MonitorCaseReference");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPShipmentExchange")]
    public class ShipmentDeliveryMsgReply : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string shipmentIDField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.sap.com/DXPPTypes", Order=0)]
        public string ShipmentID {
            get {
                return this.shipmentIDField;
            }
            set {
                this.shipmentIDField = value;
                this.RaisePropertyChanged("ShipmentID");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPTypes")]
    public class PingMsg : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string clientDataField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ClientData {
            get {
                return this.clientDataField;
            }
            set {
                this.clientDataField = value;
                this.RaisePropertyChanged("ClientData");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/DXPPTypes")]
    public class PingMsgReply : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string stateField;
        
        private System.DateTime timestampField;
        
        private string versionField;
        
        private string clientDataField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
                this.RaisePropertyChanged("State");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
                this.RaisePropertyChanged("Timestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("Version");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ClientData {
            get {
                return this.clientDataField;
            }
            set {
                this.clientDataField = value;
                this.RaisePropertyChanged("ClientData");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DWSPortClient : System.ServiceModel.ClientBase<DWSPort>, DWSPort {
        
        public DWSPortClient() {
        }
        
        public DWSPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DWSPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DWSPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DWSPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        getShipmentListResponse DWSPort.getShipmentList(getShipmentListRequest request) {
            return base.Channel.getShipmentList(request);
        }
        
        public ShipmentListMsgReply getShipmentList(ShipmentListMsg ShipmentListMsg) {
            getShipmentListRequest inValue = new getShipmentListRequest();
            inValue.ShipmentListMsg = ShipmentListMsg;
            getShipmentListResponse retVal = ((DWSPort)(this)).getShipmentList(inValue);
            return retVal.ShipmentListMsgReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getShipmentListResponse> DWSPort.getShipmentListAsync(getShipmentListRequest request) {
            return base.Channel.getShipmentListAsync(request);
        }
        
        public System.Threading.Tasks.Task<getShipmentListResponse> getShipmentListAsync(ShipmentListMsg ShipmentListMsg) {
            getShipmentListRequest inValue = new getShipmentListRequest();
            inValue.ShipmentListMsg = ShipmentListMsg;
            return ((DWSPort)(this)).getShipmentListAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void DWSPort.confirmShipmentReceipt(confirmShipmentReceipt request) {
            base.Channel.confirmShipmentReceipt(request);
        }
        
        public void confirmShipmentReceipt(ShipmentConfirmationMsg ShipmentConfirmationMsg) {
            confirmShipmentReceipt inValue = new confirmShipmentReceipt();
            inValue.ShipmentConfirmationMsg = ShipmentConfirmationMsg;
            ((DWSPort)(this)).confirmShipmentReceipt(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task DWSPort.confirmShipmentReceiptAsync(confirmShipmentReceipt request) {
            return base.Channel.confirmShipmentReceiptAsync(request);
        }
        
        public System.Threading.Tasks.Task confirmShipmentReceiptAsync(ShipmentConfirmationMsg ShipmentConfirmationMsg) {
            confirmShipmentReceipt inValue = new confirmShipmentReceipt();
            inValue.ShipmentConfirmationMsg = ShipmentConfirmationMsg;
            return ((DWSPort)(this)).confirmShipmentReceiptAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        getShipmentContentResponse DWSPort.getShipmentContent(getShipmentContentRequest request) {
            return base.Channel.getShipmentContent(request);
        }
        
        public ShipmentContentMsgReply getShipmentContent(ShipmentContentMsg ShipmentContentMsg) {
            getShipmentContentRequest inValue = new getShipmentContentRequest();
            inValue.ShipmentContentMsg = ShipmentContentMsg;
            getShipmentContentResponse retVal = ((DWSPort)(this)).getShipmentContent(inValue);
            return retVal.ShipmentContentMsgReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getShipmentContentResponse> DWSPort.getShipmentContentAsync(getShipmentContentRequest request) {
            return base.Channel.getShipmentContentAsync(request);
        }
        
        public System.Threading.Tasks.Task<getShipmentContentResponse> getShipmentContentAsync(ShipmentContentMsg ShipmentContentMsg) {
            getShipmentContentRequest inValue = new getShipmentContentRequest();
            inValue.ShipmentContentMsg = ShipmentContentMsg;
            return ((DWSPort)(this)).getShipmentContentAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        takeShipmentResponse DWSPort.takeShipment(takeShipmentRequest request) {
            return base.Channel.takeShipment(request);
        }
        
        public ShipmentDeliveryMsgReply takeShipment(ShipmentDeliveryMsg ShipmentDeliveryMsg) {
            takeShipmentRequest inValue = new takeShipmentRequest();
            inValue.ShipmentDeliveryMsg = ShipmentDeliveryMsg;
            takeShipmentResponse retVal = ((DWSPort)(this)).takeShipment(inValue);
            return retVal.ShipmentDeliveryMsgReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<takeShipmentResponse> DWSPort.takeShipmentAsync(takeShipmentRequest request) {
            return base.Channel.takeShipmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<takeShipmentResponse> takeShipmentAsync(ShipmentDeliveryMsg ShipmentDeliveryMsg) {
            takeShipmentRequest inValue = new takeShipmentRequest();
            inValue.ShipmentDeliveryMsg = ShipmentDeliveryMsg;
            return ((DWSPort)(this)).takeShipmentAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        pingResponse DWSPort.ping(pingRequest request) {
            return base.Channel.ping(request);
        }
        
        public PingMsgReply ping(PingMsg PingMsg) {
            pingRequest inValue = new pingRequest();
            inValue.PingMsg = PingMsg;
            pingResponse retVal = ((DWSPort)(this)).ping(inValue);
            return retVal.PingMsgReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<pingResponse> DWSPort.pingAsync(pingRequest request) {
            return base.Channel.pingAsync(request);
        }
        
        public System.Threading.Tasks.Task<pingResponse> pingAsync(PingMsg PingMsg) {
            pingRequest inValue = new pingRequest();
            inValue.PingMsg = PingMsg;
            return ((DWSPort)(this)).pingAsync(inValue);
        }
    }
}
