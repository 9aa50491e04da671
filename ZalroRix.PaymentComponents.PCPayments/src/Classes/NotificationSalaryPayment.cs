using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace ZalroRix.PaymentComponents.PCPayments.Classes {
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class Notification {
    private object[] itemsField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AccountType", typeof(NotificationAccountType), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("Execution", typeof(NotificationExecution), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("Option", typeof(Option))]
    [System.Xml.Serialization.XmlElementAttribute("OrderNotification", typeof(NotificationOrderNotification), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("SalaryPayment", typeof(NotificationSalaryPayment), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object[] Items {
      get {
        return this.itemsField;
      }
      set {
        this.itemsField = value;
      }
    }

    /// <summary>
    /// Deserializes an XML document into a Notification object
    /// </summary>
    /// <param name="xml">XML document to deserialize</param>
    /// <returns>the deserialized Notification object</returns>
    public Notification DeserializeObject(string xml)
    {
        XmlSerializer ser = new XmlSerializer(typeof(Notification));

        System.IO.MemoryStream memout = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml.ToCharArray()));

        return (Notification)ser.Deserialize(memout);
    }

    /// <summary>
    /// Serializes a Notification object into an XML document
    /// </summary>
    /// <returns>string XML value</returns>
    public string SerializeObject(Notification not)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Notification));

        System.IO.MemoryStream memout = new System.IO.MemoryStream();

        serializer.Serialize(memout, not);

        byte[] bOutput = memout.ToArray();

        return System.Text.Encoding.UTF8.GetString(bOutput);
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class Option {
    private string privateAccountField;

    private string businessAccountField;

    private string normalField;

    private string priorityField;

    private string expressField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string PrivateAccount {
      get {
        return this.privateAccountField;
      }
      set {
        this.privateAccountField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string BusinessAccount {
      get {
        return this.businessAccountField;
      }
      set {
        this.businessAccountField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Normal {
      get {
        return this.normalField;
      }
      set {
        this.normalField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Priority {
      get {
        return this.priorityField;
      }
      set {
        this.priorityField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Express {
      get {
        return this.expressField;
      }
      set {
        this.expressField = value;
      }
    }
  }
}
