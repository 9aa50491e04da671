namespace ObnoVik{
    /// <summary>
    /// The DateiInfo element of the E-Link file status answer (the element type of NewDataSet).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DateiInfo {
        
        private string anzahlZahlungenField;
        
        private string fehlermeldungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anzahlZahlungen {
            get {
                return this.anzahlZahlungenField;
            }
            set {
                this.anzahlZahlungenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fehlermeldung {
            get {
                return this.fehlermeldungField;
            }
            set {
                this.fehlermeldungField = value;
            }
        }
    }
}
