/*
 * Maps an EBICS client configuration XML document onto five repeating tables for use with
 * XmlSerializer. These are own keys, order id counters, partner keys, institute connection
 * settings and own certificates. Every table is a flat list of rows whose elements are plain
 * strings, numbers, booleans or a timestamp. The tables are related only through repeated values:
 * HostID occurs in the order id, partner key and institute rows, and Id occurs in both the key and
 * certificate rows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    /// <summary>
    /// Deserialization expects this exact root element name; documents that have a different root
    /// are rejected by XmlSerializer.
    /// </summary>
    [XmlRoot(ElementName = "DataSetClientConfig")]
    public class DataSetClientConfig
    {
        /// <summary>
        /// Every list starts out empty, so code can add rows without null checks. A table that is
        /// absent from a deserialized document also stays an empty list, because XmlSerializer only
        /// touches elements that are present.
        /// </summary>
        public DataSetClientConfig()
        {
            DataTableMyKeys = new List<DataTableMyKeys>();
            DataTableOrderId = new List<DataTableOrderId>();
            DataTablePartnerKeys = new List<DataTablePartnerKeys>();
            DataTableInstitute = new List<DataTableInstitute>();
            DataTableMyCerts = new List<DataTableMyCerts>();
        }

        /// <summary>
        /// XmlElement on a list makes each row a repeated DataTableMyKeys sibling element placed
        /// directly under the root, with no wrapping element. The other four lists are written the
        /// same way.
        /// </summary>
        [XmlElement(ElementName = "DataTableMyKeys")]
        public List<DataTableMyKeys> DataTableMyKeys { get; set; }

        [XmlElement(ElementName = "DataTableOrderId")]
        public List<DataTableOrderId> DataTableOrderId { get; set; }

        [XmlElement(ElementName = "DataTablePartnerKeys")]
        public List<DataTablePartnerKeys> DataTablePartnerKeys { get; set; }

        [XmlElement(ElementName = "DataTableInstitute")]
        public List < DataTableInstitute > DataTableInstitute { get; set; }

        [XmlElement(ElementName = "DataTableMyCerts")]
        public List<DataTableMyCerts> DataTableMyCerts { get; set; }
    }


    /// <summary>
    /// One own-key row, identified by Id, with its Bazooga value stored as text.
    /// </summary>
    public class DataTableMyKeys
    {
        [XmlElement(ElementName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "Bazooga")]
        public string Bazooga { get; set; }
    }

    /// <summary>
    /// One counter row for each HostID, PartnerID and OrderType combination, holding the last id
    /// number as LastID.
    /// </summary>
    public class DataTableOrderId
    {
        [XmlElement(ElementName = "HostID")]
        public string HostID { get; set; }

        [XmlElement(ElementName = "PartnerID")]
        public string PartnerID { get; set; }

        [XmlElement(ElementName = "OrderType")]
        public string OrderType { get; set; }

        /// <summary>
        /// Declared as int, so deserialization fails if the element holds anything other than an
        /// integer.
        /// </summary>
        [XmlElement(ElementName = "LastID")]
        public int LastID { get; set; }
    }

    /// <summary>
    /// Public partner keys for one host. There are two key sets, auth and crypt, each stored as a
    /// base64 modulus, a base64 exponent and a version string, plus acceptance state.
    /// </summary>
    public class DataTablePartnerKeys
    {
        [XmlElement(ElementName = "HostID")]
        public string HostID { get; set; }

        [XmlElement(ElementName = "ModulusAuthB64")]
        public string ModulusAuthB64 { get; set; }

        [XmlElement(ElementName = "ExponentAuthB64")]
        public string ExponentAuthB64 { get; set; }

        [XmlElement(ElementName = "VersionAuth")]
        public string VersionAuth { get; set; }

        [XmlElement(ElementName = "ModulusCryptB64")]
        public string ModulusCryptB64 { get; set; }

        [XmlElement(ElementName = "ExponentCryptB64")]
        public string ExponentCryptB64 { get; set; }

        [XmlElement(ElementName = "VersionCrypt")]
        public string VersionCrypt { get; set; }

        /// <summary>
        /// XmlSerializer reads this only as true, false, 1 or 0; any other text fails
        /// deserialization.
        /// </summary>
        [XmlElement(ElementName = "Accepted")]
        public bool Accepted { get; set; }

        /// <summary>
        /// Parsed as an XML date-time value. TsAccespted below is kept as raw text, so the two
        /// timestamps are read differently.
        /// </summary>
        [XmlElement(ElementName = "TsReceived")]
        public DateTime TsReceived { get; set; }

        /// <summary>
        /// The element name has to stay exactly as written to keep matching existing documents.
        /// </summary>
        [XmlElement(ElementName = "TsAccespted")]
        public string TsAccespted { get; set; }
    }

    /// <summary>
    /// Connection and identity settings for one bank institute: address parts such as Protokoll,
    /// DNS, Port and Path, the HostID, PartnerID and UserID, plus init state, EBICS version and the
    /// certificate ids.
    /// </summary>
    public class DataTableInstitute
    {
        [XmlElement(ElementName = "BIC")]
        public string BIC { get; set; }

        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Ort")]
        public string Ort { get; set; }

        [XmlElement(ElementName = "Protokoll")]
        public string Protokoll { get; set; }

        /// <summary>
        /// Declared as int, so the element must hold an integer.
        /// </summary>
        [XmlElement(ElementName = "Port")]
        public int Port { get; set; }

        [XmlElement(ElementName = "DNS")]
        public string DNS { get; set; }

        [XmlElement(ElementName = "Path")]
        public string Path { get; set; }

        [XmlElement(ElementName = "HostID")]
        public string HostID { get; set; }

        [XmlElement(ElementName = "PartnerID")]
        public string PartnerID { get; set; }

        [XmlElement(ElementName = "UserID")]
        public string UserID { get; set; }

        [XmlElement(ElementName = "InitState")]
        public int InitState { get; set; }

        [XmlElement(ElementName = "EbicsVersion")]
        public string EbicsVersion { get; set; }

        /// <summary>
        /// Nullable, so a document without this element leaves it null rather than false.
        /// </summary>
        [XmlElement(ElementName = "UseCertsAsKeys")]
        public bool? UseCertsAsKeys { get; set; }

        [XmlElement(ElementName = "MyAuthCertId")]
        public string MyAuthCertId { get; set; }

        [XmlElement(ElementName = "MyCryptCertId")]
        public string MyCryptCertId { get; set; }

        [XmlElement(ElementName = "MySignCertId")]
        public string MySignCertId { get; set; }
    }

    /// <summary>
    /// One own-certificate row: an Id, a Bazooga value, the file names of the public and private
    /// parts, and a PwdPrivate string, all kept as text.
    /// </summary>
    public class DataTableMyCerts
    {
        [XmlElement(ElementName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "Bazooga")]
        public string Bazooga { get; set; }

        [XmlElement(ElementName = "FilenamePublic")]
        public string FilenamePublic { get; set; }

        [XmlElement(ElementName = "FilenamePrivate")]
        public string FilenamePrivate { get; set; }

        [XmlElement(ElementName = "PwdPrivate")]
        public string PwdPrivate { get; set; }
    }
}
