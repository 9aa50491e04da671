using System.Xml.Serialization;

//
// Dieser Quellcode wurde automatisch generiert von xsd, Version=4.0.30319.1.
//

namespace ZalroRix.Utilities.ExportAccountTransactions
{

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class AccountInfo {
    
    private STypeFileData fileDataField;
    
    private STypeBankData[] bankDetailsField;
    
    private STypeTransactionOfOneAccount[] transactionDataField;
    
    public STypeFileData FileData {
        get {
            return this.fileDataField;
        }
        set {
            this.fileDataField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("OneBankDetail", IsNullable=false)]
    public STypeBankData[] BankDetails {
        get {
            return this.bankDetailsField;
        }
        set {
            this.bankDetailsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("TransactionsOfOneAccount", IsNullable=false)]
    public STypeTransactionOfOneAccount[] TransactionData {
        get {
            return this.transactionDataField;
        }
        set {
            this.transactionDataField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeFileData {
    
    private TypeFileType fileTypeField;
    
    private string fileVersionField;
    
    public TypeFileType FileType {
        get {
            return this.fileTypeField;
        }
        set {
            this.fileTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string FileVersion {
        get {
            return this.fileVersionField;
        }
        set {
            this.fileVersionField = value;
        }
    }
}



[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeTransactionSort {
    
    private short sortByField;
    
    private short sortOrderField;
    
    public short SortBy {
        get {
            return this.sortByField;
        }
        set {
            this.sortByField = value;
        }
    }
    
    public short SortOrder {
        get {
            return this.sortOrderField;
        }
        set {
            this.sortOrderField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeOneUsrNote {
    
    private string trUsrNoteDescriptionField;
    
    private System.DateTime trUsrNoteDateTimeField;
    
    private string trUsrNoteNameField;
    
    public string TrUsrNoteDescription {
        get {
            return this.trUsrNoteDescriptionField;
        }
        set {
            this.trUsrNoteDescriptionField = value;
        }
    }
    
    public System.DateTime TrUsrNoteDateTime {
        get {
            return this.trUsrNoteDateTimeField;
        }
        set {
            this.trUsrNoteDateTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string TrUsrNoteName {
        get {
            return this.trUsrNoteNameField;
        }
        set {
            this.trUsrNoteNameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeOneTrFee {
    
    private string amountField;
    
    private string currencyField;
    
    private string descriptionField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Amount {
        get {
            return this.amountField;
        }
        set {
            this.amountField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
    
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
}

 

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeActBalance {
    
    private string amountField;
    
    private string currencyField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Amount {
        get {
            return this.amountField;
        }
        set {
            this.amountField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class STypeAmountCurr {
    
    private string amountField;
    
    private string currencyField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Amount {
        get {
            return this.amountField;
        }
        set {
            this.amountField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string Currency {
        get {
            return this.currencyField;
        }
        set {
            this.currencyField = value;
        }
    }
}

}
