/*
 * XML Header block used by every DirectNet request: vendor application, its version and the
 * language. Requests create it empty, while the three-argument constructor fills it in one step.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class Header
    {
		public Header() { }

		public Header(string vendorApp, string vendorAppVersion, string languageCode)
		{
            VendorApp = vendorApp;
            VendorAppVersion = vendorAppVersion;
            Language = languageCode;
		}

        [XmlElement(ElementName = "VendorApp")]
        public string VendorApp { get; set; }

        [XmlElement(ElementName = "VendorAppVersion")]
        public string VendorAppVersion { get; set; }

        [XmlElement(ElementName = "Language")]
        public string Language { get; set; }

        /// <summary>
        /// Formats all three values in quotes; a null value shows as empty quotes, for example
        /// VendorApp = "".
        /// </summary>
        public override string ToString()
        {
            return string.Format("VendorApp = \"{0}\" VendorAppVersion = \"{1}\" Language = \"{2}\"", VendorApp, VendorAppVersion, Language);
        }
    }
}
