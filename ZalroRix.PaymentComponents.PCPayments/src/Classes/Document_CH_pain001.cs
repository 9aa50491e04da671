using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  /*  pain.001.001.03.ch.02: the members the pain.002 matching reads (Pain002.cs); other elements are skipped on reading.  */

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
  [System.Xml.Serialization.XmlRootAttribute("Document", Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd", IsNullable = false)]
  public class Document
  {

    private CustomerCreditTransferInitiationV03CH cstmrCdtTrfInitnField;

    /// <remarks/>
    public CustomerCreditTransferInitiationV03CH CstmrCdtTrfInitn
    {
      get
      {
        return this.cstmrCdtTrfInitnField;
      }
      set
      {
        this.cstmrCdtTrfInitnField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
  public class CustomerCreditTransferInitiationV03CH
  {

    private GroupHeader32CH grpHdrField;

    private PaymentInstructionInformation3CH[] pmtInfField;

    /// <remarks/>
    public GroupHeader32CH GrpHdr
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
    public PaymentInstructionInformation3CH[] PmtInf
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
  public class GroupHeader32CH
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
  public class PaymentInstructionInformation3CH
  {

    private string pmtInfIdField;

    private CreditTransferTransactionInformation10CH[] cdtTrfTxInfField;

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
    [System.Xml.Serialization.XmlElementAttribute("CdtTrfTxInf")]
    public CreditTransferTransactionInformation10CH[] CdtTrfTxInf
    {
      get
      {
        return this.cdtTrfTxInfField;
      }
      set
      {
        this.cdtTrfTxInfField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
  public class CreditTransferTransactionInformation10CH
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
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
