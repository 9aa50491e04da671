namespace ZalroRix.Shared.FinancialBusinessFunctions.CWSPayNet {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.sap.com/EBPPTypes")]
    public enum ShipmentState {
        
        /// <remarks/>
        ReadyForSending,
        
        /// <remarks/>
        Submitted,
        
        /// <remarks/>
        ArrivedAtDestination,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void confirmShipmentReceiptCompletedEventHandler(object sender, confirmShipmentReceiptCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void getShipmentContentCompletedEventHandler(object sender, getShipmentContentCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void getShipmentListCompletedEventHandler(object sender, getShipmentListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void takeShipmentCompletedEventHandler(object sender, takeShipmentCompletedEventArgs e);
}
