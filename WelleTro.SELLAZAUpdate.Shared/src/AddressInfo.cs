/*
 * Holds a customer address and licence contact record and moves it to and from one XML element
 * whose attributes carry each value. The XML constructor reads every attribute through GetString
 * or GetInteger and also picks a localized title for the current UI language. The field-by-field
 * constructor fills the same fields directly. ToXmlDocument writes them back as attributes of a
 * new "AddressInfo" root, so a document it produces can be passed back into the XML constructor.
 * The instance cannot be changed after construction.
 */
using System.Globalization;
using System.Threading;
using System.Xml;

namespace WelleTro.SELLAZAUpdate.Shared
{
    /// <summary>
    /// Vereinfacht den Umgang mit AddressAttributen.
    /// </summary>
    public class AddressInfo
    {
        private string licenseKey;

        private string eMail;

        /// <summary>
        /// Null when the "OxCustNr" attribute is missing or does not parse as an int.
        /// </summary>
        private int? oxCustNr;

        private string enterprise;
        private string title;
        private string title_de;
        private string title_fr;
        private string title_it;
        private string title_en;
        /// <summary>
        /// Set only by the XML constructor, as a lookup result for the current UI language. It is
        /// never written by ToXmlDocument, so it is recomputed each time a document is read.
        /// </summary>
        private string localizedTitle;

        private string firstName;
        private string lastName;

        private string street;
        private string streetNr;
        private string annex;

        private string city;
        private string zip;

        private string tel;
        private string fax;

        public AddressInfo(XmlDocument xmlDoc)
        {
            // A null document yields an instance whose properties all return null.
            if (xmlDoc == null)
                return;

            // From here on every read goes through xmlDoc.DocumentElement, so a document without a
            // root element fails at this point.
            licenseKey = GetString("LicenseKey", xmlDoc);
            eMail = GetString("EMail", xmlDoc);
            oxCustNr = GetInteger("OxCustNr", xmlDoc);

            enterprise = GetString("Enterprise", xmlDoc);
            firstName = GetString("FirstName", xmlDoc);
            lastName = GetString("LastName", xmlDoc);

            street = GetString("Street", xmlDoc);
            streetNr = GetString("StreetNr", xmlDoc);
            annex = GetString("Annex", xmlDoc);

            city = GetString("City", xmlDoc);
            zip = GetString("Zip", xmlDoc);

            tel = GetString("Tel", xmlDoc);
            fax = GetString("Fax", xmlDoc);

            title = GetString("Title", xmlDoc);
            title_de = GetString("Title_de", xmlDoc);
            title_en = GetString("Title_en", xmlDoc);
            title_fr = GetString("Title_fr", xmlDoc);
            title_it = GetString("Title_it", xmlDoc);
            // With UI culture "fr-CH" this reads "Title_fr". For a language that has no matching
            // attribute, such as "es", the lookup returns null and the plain "Title" is used
            // instead.
            localizedTitle = GetString("Title_" + CurrentLanguageCode(), xmlDoc);
            if (localizedTitle == null)
            {
                localizedTitle = GetString("Title", xmlDoc);
            }
        }


        /// <summary>
        /// This constructor does not set localizedTitle, so LocalizedTitle returns null on
        /// instances built here.
        /// </summary>
        public AddressInfo(string licenseKey, string eMail, int? oxCustNr, string enterprise, string firstName, string lastName, string street, string streetNr, string annex, string city, string zip, string tel, string fax, string title, string title_de, string title_en, string title_fr, string title_it)
        {
            this.licenseKey = licenseKey;
            this.eMail = eMail;
            this.oxCustNr = oxCustNr;
            this.enterprise = enterprise;
            this.firstName = firstName;
            this.lastName = lastName;
            this.street = street;
            this.streetNr = streetNr;
            this.annex = annex;
            this.city = city;
            this.zip = zip;
            this.tel = tel;
            this.fax = fax;
            this.title = title;
            this.title_de = title_de;
            this.title_en = title_en;
            this.title_fr = title_fr;
            this.title_it = title_it;
        }

        public string LicenseKey
        {
            get { return licenseKey; }
        }

        public string EMail
        {
            get { return eMail; }
        }

        public int? OxCustNr
        {
            get { return oxCustNr; }
        }

        public string Enterprise
        {
            get { return enterprise; }
        }

        public string Title
        {
            get { return title; }
        }

        public string LocalizedTitle
        {
            get { return localizedTitle; }
        }

        /// <summary>
        /// Returns the two-letter language code used to pick a "Title_xx" attribute. The invariant
        /// culture, whose Name is empty, is mapped to "de" in place of its own code.
        /// </summary>
        private string CurrentLanguageCode()
        {
            CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
            return ci != null && ci.Name == "" ? "de" : Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public string FirstName
        {
            get { return firstName; }
        }

        public string LastName
        {
            get { return lastName; }
        }

        public string Street
        {
            get { return street; }
        }

        public string StreetNr
        {
            get { return streetNr; }
        }

        public string Annex
        {
            get { return annex; }
        }

        public string City
        {
            get { return city; }
        }

        public string Zip
        {
            get { return zip; }
        }

        public string Tel
        {
            get { return tel; }
        }

        public string Fax
        {
            get { return fax; }
        }


        /// <summary>
        /// The root element is appended before any AddAttribute call, because AddAttribute only
        /// attaches to an existing DocumentElement.
        /// </summary>
        public XmlDocument ToXmlDocument()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateElement("AddressInfo"));

            AddAttribute(xmlDoc, "LicenseKey", licenseKey);
            AddAttribute(xmlDoc, "EMail", eMail);

            // When there is no customer number the attribute is left out entirely, and GetInteger
            // then reads it back as null.
            if (oxCustNr.HasValue)
                AddAttribute(xmlDoc, "OxCustNr", oxCustNr.ToString());
            AddAttribute(xmlDoc, "Enterprise", enterprise);
            AddAttribute(xmlDoc, "Title", title);
            AddAttribute(xmlDoc, "Title_de", title_de);
            AddAttribute(xmlDoc, "Title_fr", title_fr);
            AddAttribute(xmlDoc, "Title_it", title_it);
            AddAttribute(xmlDoc, "Title_en", title_en);
            AddAttribute(xmlDoc, "FirstName", firstName);
            AddAttribute(xmlDoc, "LastName", LastName);


            AddAttribute(xmlDoc, "Street", street);
            AddAttribute(xmlDoc, "StreetNr", streetNr);
            AddAttribute(xmlDoc, "Annex", annex);

            AddAttribute(xmlDoc, "City", city);
            AddAttribute(xmlDoc, "Zip", zip);

            AddAttribute(xmlDoc, "Tel", tel);
            AddAttribute(xmlDoc, "Fax", fax);

            return xmlDoc;
        }

        /// <summary>
        /// Attaches the attribute to the root only; if the document has no root element, the
        /// attribute is created but silently dropped.
        /// </summary>
        private void AddAttribute(XmlDocument xmlDoc, string name, string value)
        {
            var nAttr = xmlDoc.CreateAttribute(name);
            nAttr.Value = value;
            if (xmlDoc.DocumentElement != null)
            {
                xmlDoc.DocumentElement.Attributes.Append(nAttr);
            }
        }

        /// <summary>
        /// Returns null when the attribute is absent, which lets callers tell "missing" apart from
        /// an empty value.
        /// </summary>
        private static string GetString(string attributeName, XmlDocument xmlDoc)
        {
            var nrStr = (XmlAttribute)xmlDoc.DocumentElement.Attributes.GetNamedItem(attributeName);
            return nrStr == null ? null : nrStr.Value;
        }

        private static int? GetInteger(string attributeName, XmlDocument xmlDoc)
        {
            var nrStr = (XmlAttribute)xmlDoc.DocumentElement.Attributes.GetNamedItem(attributeName);
            int oCustNr;

            // Parses with int.TryParse under the current culture; "12345" gives 12345, while "12a"
            // or an empty value gives null rather than throwing.
            if (nrStr != null && int.TryParse(nrStr.Value, out oCustNr))
                return oCustNr;

            return null;
        }
    }
}
