using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZalroRix.PaymentComponents.PCPayments.Classes.Pain008
{
  /*  https://www.paymentstandards.ch/dam/downloads/ig-pain-008-001-02-ch-03.en.pdf  */

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  [System.Xml.Serialization.XmlRootAttribute("Document", Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd", IsNullable = false)]
  public class Document_CH_pain008 : Document
  {
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [XmlInclude(typeof(Document_CH_pain008))]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class Document
  {

    private CustomerDirectDebitInitiationV02 cstmrDrctDbtInitnField;

    /// <remarks/>
    public CustomerDirectDebitInitiationV02 CstmrDrctDbtInitn
    {
      get
      {
        return this.cstmrDrctDbtInitnField;
      }
      set
      {
        this.cstmrDrctDbtInitnField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [XmlInclude(typeof(CustomerDirectDebitInitiationV02_CH_pain008))]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class CustomerDirectDebitInitiationV02
  {

    private GroupHeader39 grpHdrField;

    private PaymentInstructionInformation4[] pmtInfField;

    /// <remarks/>
    public GroupHeader39 GrpHdr
    {
      get
      {
        return this.grpHdrField;
      }
      set
      {
        this.grpHdrField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PmtInf")]
    public PaymentInstructionInformation4[] PmtInf
    {
      get
      {
        return this.pmtInfField;
      }
      set
      {
        this.pmtInfField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class CustomerDirectDebitInitiationV02_CH_pain008 : CustomerDirectDebitInitiationV02
  {
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class GroupHeader39
  {

    private string msgIdField;

    /// <remarks/>
    public string MsgId
    {
      get
      {
        return this.msgIdField;
      }
      set
      {
        this.msgIdField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class PaymentInstructionInformation4
  {

    private string pmtInfIdField;

    private DirectDebitTransactionInformation9[] drctDbtTxInfField;

    /// <remarks/>
    public string PmtInfId
    {
      get
      {
        return this.pmtInfIdField;
      }
      set
      {
        this.pmtInfIdField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DrctDbtTxInf")]
    public DirectDebitTransactionInformation9[] DrctDbtTxInf
    {
      get
      {
        return this.drctDbtTxInfField;
      }
      set
      {
        this.drctDbtTxInfField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class DirectDebitTransactionInformation9
  {

    private PaymentIdentification1 pmtIdField;

    /// <remarks/>
    public PaymentIdentification1 PmtId
    {
      get
      {
        return this.pmtIdField;
      }
      set
      {
        this.pmtIdField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd")]
  public class PaymentIdentification1
  {

    private string instrIdField;

    private string endToEndIdField;

    /// <remarks/>
    public string InstrId
    {
      get
      {
        return this.instrIdField;
      }
      set
      {
        this.instrIdField = value;
      }
    }

    /// <remarks/>
    public string EndToEndId
    {
      get
      {
        return this.endToEndIdField;
      }
      set
      {
        this.endToEndIdField = value;
      }
    }
  }
}
