namespace ZalroRix.Shared.Core.Xml
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AppendixType {
        
        private AppendixTypeDocument[] documentField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Document")]
        public AppendixTypeDocument[] Document {
            get { return documentField; }
            set { documentField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class AppendixTypeDocument {
        
        private string mimeTypeField;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MimeType {
            get { return mimeTypeField; }
            set { mimeTypeField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxType {
        
        private TaxDetailType[] taxDetailField;
        
        private decimal totalTaxField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxDetail")]
        public TaxDetailType[] TaxDetail {
            get { return taxDetailField; }
            set { taxDetailField = value; }
        }

        /// <remarks/>
        public decimal TotalTax {
            get { return totalTaxField; }
            set { totalTaxField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxDetailType {
        
        private decimal rateField;
        
        private decimal amountField;
        
        private decimal baseAmountExclusiveTaxField;
        
        private decimal baseAmountInclusiveTaxField;
        
        private bool baseAmountInclusiveTaxFieldSpecified;

        /// <remarks/>
        public decimal Rate {
            get { return rateField; }
            set { rateField = value; }
        }

        /// <remarks/>
        public decimal Amount {
            get { return amountField; }
            set { amountField = value; }
        }

        /// <remarks/>
        public decimal BaseAmountExclusiveTax {
            get { return baseAmountExclusiveTaxField; }
            set { baseAmountExclusiveTaxField = value; }
        }

        /// <remarks/>
        public decimal BaseAmountInclusiveTax {
            get { return baseAmountInclusiveTaxField; }
            set { baseAmountInclusiveTaxField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseAmountInclusiveTaxSpecified {
            get { return baseAmountInclusiveTaxFieldSpecified; }
            set { baseAmountInclusiveTaxFieldSpecified = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SummaryType {
        
        private TaxType taxField;
        
        private SummaryTypeDiscount[] discountField;
        
        private decimal totalAmountExclusiveTaxField;
        
        private decimal totalAmountInclusiveTaxField;
        
        private decimal roundingField;
        
        private bool roundingFieldSpecified;
        
        private string[] freeTextField;
        
        private decimal totalAmountPaidField;
        
        private bool totalAmountPaidFieldSpecified;
        
        private decimal totalAmountDueField;

        /// <remarks/>
        public TaxType Tax {
            get { return taxField; }
            set { taxField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Discount")]
        public SummaryTypeDiscount[] Discount {
            get { return discountField; }
            set { discountField = value; }
        }

        /// <remarks/>
        public decimal TotalAmountExclusiveTax {
            get { return totalAmountExclusiveTaxField; }
            set { totalAmountExclusiveTaxField = value; }
        }

        /// <remarks/>
        public decimal TotalAmountInclusiveTax {
            get { return totalAmountInclusiveTaxField; }
            set { totalAmountInclusiveTaxField = value; }
        }

        /// <remarks/>
        public decimal Rounding {
            get { return roundingField; }
            set { roundingField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoundingSpecified {
            get { return roundingFieldSpecified; }
            set { roundingFieldSpecified = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FreeText")]
        public string[] FreeText {
            get { return freeTextField; }
            set { freeTextField = value; }
        }

        /// <remarks/>
        public decimal TotalAmountPaid {
            get { return totalAmountPaidField; }
            set { totalAmountPaidField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalAmountPaidSpecified {
            get { return totalAmountPaidFieldSpecified; }
            set { totalAmountPaidFieldSpecified = value; }
        }

        /// <remarks/>
        public decimal TotalAmountDue {
            get { return totalAmountDueField; }
            set { totalAmountDueField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SummaryTypeDiscount {
        
        private object itemField;
        
        private decimal rateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Days", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("DiscountDate", typeof(System.DateTime), DataType="date")]
        public object Item {
            get { return itemField; }
            set { itemField = value; }
        }

        /// <remarks/>
        public decimal Rate {
            get { return rateField; }
            set { rateField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxLineItemType {
        
        private TaxDetailType taxDetailField;
        
        private decimal totalTaxField;

        /// <remarks/>
        public TaxDetailType TaxDetail {
            get { return taxDetailField; }
            set { taxDetailField = value; }
        }

        /// <remarks/>
        public decimal TotalTax {
            get { return totalTaxField; }
            set { totalTaxField = value; }
        }
    }
}
