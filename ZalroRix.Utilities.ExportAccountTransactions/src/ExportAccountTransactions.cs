using System;
using System.Xml.Serialization;

namespace ZalroRix.Utilities.ExportAccountTransactions
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeOneTransaction {
        
        private System.DateTime trValutaDateTimeField;
        
        private System.DateTime trBookingDateTimeField;

        private bool trBookingDateTimeFieldSpecified;
        
        private string trId_BankField;
        
        private string trId_CCField;
        
        private string trId_CC_BankField;
        
        private string trId_CC_BalanceField;
        
        private uint trNbrInFileField;

        private string trFileIdField;
        
        private string trTaskNbrField;
        
        private STypeAmountCurr trAmountField;
        
        private string trRemark_BankField;
        
        private string trRemark_CCField;
        
        private string trDescriptionField;
        
        private string trReferenceField;
        
        private STypeActBalance trActBalanceField;
        
        private STypeActBalance trActBalancePerDayField;
        
        private STypeActBalance trActCurrentBalanceField;
        
        private STypeOneTrFee[] trFeeField;
        
        private STypeOneUsrNote[] trUsrNoteField;

        public System.DateTime TrValutaDateTime
        {
            get
            {
                return this.trValutaDateTimeField;
            }
            set
            {
                this.trValutaDateTimeField = value;
            }
        }
        
        public System.DateTime TrBookingDateTime
        {
            get
            {
                return this.trBookingDateTimeField;
            }
            set
            {
                this.trBookingDateTimeField = value;
            }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TrBookingDateTimeSpecified
		{
			get
			{
				return this.trBookingDateTimeFieldSpecified;
			}
			set
			{
				this.trBookingDateTimeFieldSpecified = value;
			}
		}
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrId_Bank
        {
            get
            {
                return this.trId_BankField;
            }
            set
            {
                this.trId_BankField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrId_CC
        {
            get
            {
                return this.trId_CCField;
            }
            set
            {
                this.trId_CCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrId_CC_Bank
        {
            get
            {
                return this.trId_CC_BankField;
            }
            set
            {
                this.trId_CC_BankField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrId_CC_Balance
        {
            get
            {
                return this.trId_CC_BalanceField;
            }
            set
            {
                this.trId_CC_BalanceField = value;
            }
        }
        
        public uint TrNbrInFile
        {
            get
            {
                return this.trNbrInFileField;
            }
            set
            {
                this.trNbrInFileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrFileId
        {
            get
            {
                return this.trFileIdField;
            }
            set
            {
                this.trFileIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType="token")]
        public string TrTaskNbr
        {
            get
            {
                return this.trTaskNbrField;
            }
            set
            {
                this.trTaskNbrField = value;
            }
        }
        
        public STypeAmountCurr TrAmount
        {
            get
            {
                return this.trAmountField;
            }
            set
            {
                this.trAmountField = value;
            }
        }
        
        public string TrRemark_Bank
        {
            get
            {
                return this.trRemark_BankField;
            }
            set
            {
                this.trRemark_BankField = value;
            }
        }
        
        public string TrRemark_CC
        {
            get
            {
                return this.trRemark_CCField;
            }
            set
            {
                this.trRemark_CCField = value;
            }
        }
        
        public string TrDescription
        {
            get
            {
                return this.trDescriptionField;
            }
            set
            {
                this.trDescriptionField = value;
            }
        }
        
        public string TrReference
        {
            get
            {
                return this.trReferenceField;
            }
            set
            {
                this.trReferenceField = value;
            }
        }
        
        public STypeActBalance TrActBalance
        {
            get
            {
                return this.trActBalanceField;
            }
            set
            {
                this.trActBalanceField = value;
            }
        }
        
        public STypeActBalance TrActBalancePerDay
        {
            get
            {
                return this.trActBalancePerDayField;
            }
            set
            {
                this.trActBalancePerDayField = value;
            }
        }
        
        public STypeActBalance TrActCurrentBalance
        {
            get
            {
                return this.trActCurrentBalanceField;
            }
            set
            {
                this.trActCurrentBalanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("OneTrFee", IsNullable=false)]
        public STypeOneTrFee[] TrFee
        {
            get
            {
                return this.trFeeField;
            }
            set
            {
                this.trFeeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("OneUsrNote", IsNullable=false)]
        public STypeOneUsrNote[] TrUsrNote
        {
            get
            {
                return this.trUsrNoteField;
            }
            set
            {
                this.trUsrNoteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeBalance {
        
        private string amountField;

        private string currencyField;

        private System.DateTime dateTimeField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string Currency
        {
            get
            {
                return this.currencyField;
            }
            set
            {
                this.currencyField = value;
            }
        }
        
        public System.DateTime DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeExtractPeriod {
        
        private System.DateTime fromDateTimeField;
        
        private System.DateTime untilDateTimeField;
        
        public System.DateTime FromDateTime {
            get {
                return this.fromDateTimeField;
            }
            set {
                this.fromDateTimeField = value;
            }
        }
        
        public System.DateTime UntilDateTime {
            get {
                return this.untilDateTimeField;
            }
            set {
                this.untilDateTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeTransactionOfOneAccount {
        
        private string bDTechNameField;
        
        private string acNumberField;
        
        private STypeExtractPeriod extractPeriodField;
        
        private STypeBalance startBalanceField;
        
        private STypeBalance endBalanceField;
        
        private STypeOneTransaction[] transactionsField;

        private STypeTransactionSort transactionSortField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string BDTechName
        {
            get
            {
                return this.bDTechNameField;
            }
            set
            {
                this.bDTechNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcNumber
        {
            get
            {
                return this.acNumberField;
            }
            set
            {
                this.acNumberField = value;
            }
        }
        
        public STypeExtractPeriod ExtractPeriod
        {
            get
            {
                return this.extractPeriodField;
            }
            set
            {
                this.extractPeriodField = value;
            }
        }
        
        public STypeBalance StartBalance
        {
            get
            {
                return this.startBalanceField;
            }
            set
            {
                this.startBalanceField = value;
            }
        }
        
        public STypeBalance EndBalance
        {
            get
            {
                return this.endBalanceField;
            }
            set
            {
                this.endBalanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("OneTransaction", IsNullable=false)]
        public STypeOneTransaction[] Transactions
        {
            get
            {
                return this.transactionsField;
            }
            set
            {
                this.transactionsField = value;
            }
        }
        
        public STypeTransactionSort TransactionSort
        {
            get
            {
                return this.transactionSortField;
            }
            set
            {
                this.transactionSortField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeOneAccountData {
        
        private string acNumberField;
        
        private string acCurrencyField;
        
        private string bBClearingNbrField;
        
        private string acIbanNbrField;
        
        private string acDesc_BankField;
        
        private string acDesc_CCField;
        
        private string acTypeField;
        
        private string acTaxrateField;
        
        private string acCustomerIdField;
        
        private string acOwnerField;

        private string acContactField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcNumber
        {
            get
            {
                return this.acNumberField;
            }
            set
            {
                this.acNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcCurrency
        {
            get
            {
                return this.acCurrencyField;
            }
            set
            {
                this.acCurrencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string BBClearingNbr
        {
            get
            {
                return this.bBClearingNbrField;
            }
            set
            {
                this.bBClearingNbrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcIbanNbr
        {
            get
            {
                return this.acIbanNbrField;
            }
            set
            {
                this.acIbanNbrField = value;
            }
        }
        
        public string AcDesc_Bank
        {
            get
            {
                return this.acDesc_BankField;
            }
            set
            {
                this.acDesc_BankField = value;
            }
        }
        
        public string AcDesc_CC
        {
            get
            {
                return this.acDesc_CCField;
            }
            set
            {
                this.acDesc_CCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcType
        {
            get
            {
                return this.acTypeField;
            }
            set
            {
                this.acTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcTaxrate
        {
            get
            {
                return this.acTaxrateField;
            }
            set
            {
                this.acTaxrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string AcCustomerId
        {
            get
            {
                return this.acCustomerIdField;
            }
            set
            {
                this.acCustomerIdField = value;
            }
        }
        
        public string AcOwner
        {
            get
            {
                return this.acOwnerField;
            }
            set
            {
                this.acOwnerField = value;
            }
        }
        
        public string AcContact
        {
            get
            {
                return this.acContactField;
            }
            set
            {
                this.acContactField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeOneBranchData {
        
        private string bBClearingNbrField;
        
        private string bBAddressField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string BBClearingNbr
        {
            get
            {
                return this.bBClearingNbrField;
            }
            set
            {
                this.bBClearingNbrField = value;
            }
        }
        
        public string BBAddress
        {
            get
            {
                return this.bBAddressField;
            }
            set
            {
                this.bBAddressField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class STypeBankData {
        
        private string bDTechNameField;
        
        private string bDNameShortField;
        
        private string bDNameLongField;
        
        private STypeOneBranchData[] bankBranchDataField;

        private STypeOneAccountData[] accountsField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string BDTechName
        {
            get
            {
                return this.bDTechNameField;
            }
            set
            {
                this.bDTechNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string BDNameShort
        {
            get
            {
                return this.bDNameShortField;
            }
            set
            {
                this.bDNameShortField = value;
            }
        }
        
        public string BDNameLong
        {
            get
            {
                return this.bDNameLongField;
            }
            set
            {
                this.bDNameLongField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("OneBranch", IsNullable=false)]
        public STypeOneBranchData[] BankBranchData
        {
            get
            {
                return this.bankBranchDataField;
            }
            set
            {
                this.bankBranchDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("OneAccount", IsNullable=false)]
        public STypeOneAccountData[] Accounts
        {
            get
            {
                return this.accountsField;
            }
            set
            {
                this.accountsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum TypeFileType {
        
        AccountTransactionData,
        
        PortfolioData,
        
        BalanceOverviewData,
    }

	internal enum ExportResult
	{
		  Unknown
		, AccountNotFound
		, Success
	};
}
