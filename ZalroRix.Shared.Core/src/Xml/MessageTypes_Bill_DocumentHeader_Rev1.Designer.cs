using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core.Xml {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum HeaderTypeUseCase {
        
        /// <remarks/>
        CreateybInvoice,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum HeaderTypeTO {
        
        /// <remarks/>
        IPECeBILLServer,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum HeaderTypeSessionID {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum DeliveryTypeBillDetailsType {
        
        /// <remarks/>
        PDF,
        
        /// <remarks/>
        static_HTML,
        
        /// <remarks/>
        static_PDF,
        
        /// <remarks/>
        URL,
        
        /// <remarks/>
        PDFSystem,
        
        /// <remarks/>
        PDFAppendix,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("URL+PDF")]
        URLPDF,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypwelleTroInformationPaymentType {
        
        /// <remarks/>
        ESR,
        
        /// <remarks/>
        DD,
        
        /// <remarks/>
        CREDIT,
        
        /// <remarks/>
        OTHER,
        
        /// <remarks/>
        IBAN,
    }

/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypwelleTroInformationFixAmount {
        
        /// <remarks/>
        Yes,
        
        /// <remarks/>
        No,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypwelleTroInformationIBANChargingOption {
        
        /// <remarks/>
        BEN,
        
        /// <remarks/>
        OUR,
        
        /// <remarks/>
        SHA,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum FixedReferenceReferenceType {
        
        /// <remarks/>
        OrderNumberByBuyer,
        
        /// <remarks/>
        OrderNumberBySupplier,
        
        /// <remarks/>
        CreditAdviceNumber,
        
        /// <remarks/>
        BillNumber,
        
        /// <remarks/>
        DispatchNotificationNumber,
        
        /// <remarks/>
        DeliveryNoteNumber,
        
        /// <remarks/>
        OrderReplyNumber,
        
        /// <remarks/>
        BidNumber,
        
        /// <remarks/>
        ContractNumber,
        
        /// <remarks/>
        ReceiptNumber,
        
        /// <remarks/>
        OurSign,
        
        /// <remarks/>
        YourSign,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypeDocumentType {
        
        /// <remarks/>
        BILL,
        
        /// <remarks/>
        CREDITADVICE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypeDocumentSubType {
        
        /// <remarks/>
        final,
        
        /// <remarks/>
        partial,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypeSenderPartyTaxLiability {
        
        /// <remarks/>
        FRE,
        
        /// <remarks/>
        VAT,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypeLanguage {
        
        /// <remarks/>
        de,
        
        /// <remarks/>
        fr,
        
        /// <remarks/>
        it,
        
        /// <remarks/>
        en,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum BillHeaderTypeCurrency {
        
        /// <remarks/>
        CHF,
        
        /// <remarks/>
        EUR,
        
        /// <remarks/>
        AUD,
        
        /// <remarks/>
        CAD,
        
        /// <remarks/>
        DKK,
        
        /// <remarks/>
        GBP,
        
        /// <remarks/>
        JPY,
        
        /// <remarks/>
        NOK,
        
        /// <remarks/>
        SEK,
        
        /// <remarks/>
        USD,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum LineItemTypeLineItemType {
        
        /// <remarks/>
        NORMAL,
        
        /// <remarks/>
        LINEITEMALLOWANCEANDCHARGE,
        
        /// <remarks/>
        GLOBALALLOWANCEANDCHARGE,
        
        /// <remarks/>
        SHIPPINGANDHANDLING,
        
        /// <remarks/>
        ROUNDING,
    }
}
