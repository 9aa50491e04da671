namespace ZalroRix.Shared.Core.Xml
{
    using System.Xml.Serialization;

    /// <summary>
    /// The body of the yellowbill invoice Envelope: the parts whose types this tree holds.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ybInvoiceType {

        /// <remarks/>
        public SummaryType Summary { get; set; }

        /// <remarks/>
        public AppendixType Appendix { get; set; }
    }
}
