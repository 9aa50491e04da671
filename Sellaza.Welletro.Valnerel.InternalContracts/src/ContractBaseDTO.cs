/*
 * Abstract root of every channel contract. It pairs a ContractDetailDTO with channel-specific
 * data, dispatches to a visitor through Accept, and converts contracts to XML and back with one
 * shared DataContractSerializer. ToString writes whatever concrete subclass the object is.
 * FromString reads that XML after rewriting the names and element order found in older data, so
 * the old data fits the current types.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;
    using System.Linq;
    using System.Xml.Linq;

    // Each concrete contract must be listed as a KnownType, or the serializer built for the base
    // type cannot write or read it. The XmlInclude twins do the same for XmlSerializer. The
    // abstract EbicsBaseContractDTO appears only through its two concrete subclasses.
    [DataContract]
    [KnownType(typeof(AlvierContractDTO))]
    [XmlInclude(typeof(AlvierContractDTO))]
    [KnownType(typeof(AvaloqContractDTO))]
    [XmlInclude(typeof(AvaloqContractDTO))]
    [KnownType(typeof(EvvizaNetContractDTO))]
    [XmlInclude(typeof(EvvizaNetContractDTO))]
    [KnownType(typeof(MiroTroBankingEMatrixContractDTO))]
    [XmlInclude(typeof(MiroTroBankingEMatrixContractDTO))]
    [KnownType(typeof(MiroTroBankingHwTokenContractDTO))]
    [XmlInclude(typeof(MiroTroBankingHwTokenContractDTO))]
    [KnownType(typeof(MiroTroBankingSoftCertContractDTO))]
    [XmlInclude(typeof(MiroTroBankingSoftCertContractDTO))]
    [KnownType(typeof(MiroTroBankingStandardContractDTO))]
    [XmlInclude(typeof(MiroTroBankingStandardContractDTO))]
    [KnownType(typeof(CyberIbisContractDTO))]
    [XmlInclude(typeof(CyberIbisContractDTO))]
    [KnownType(typeof(DataLinkContractDTO))]
    [XmlInclude(typeof(DataLinkContractDTO))]
    [KnownType(typeof(DirectNetContractDTO))]
    [XmlInclude(typeof(DirectNetContractDTO))]
    [KnownType(typeof(EbicsStandardContractDTO))]
    [XmlInclude(typeof(EbicsStandardContractDTO))]
    [KnownType(typeof(EbicsCertificateContractDTO))]
    [XmlInclude(typeof(EbicsCertificateContractDTO))]
    [KnownType(typeof(EFinanceContractDTO))]
    [XmlInclude(typeof(EFinanceContractDTO))]
    [KnownType(typeof(FinnovaSoftCertContractDTO))]
    [XmlInclude(typeof(FinnovaSoftCertContractDTO))]
    [KnownType(typeof(FinnovaStandardContractDTO))]
    [XmlInclude(typeof(FinnovaStandardContractDTO))]
    [KnownType(typeof(AlsariaContractDTO))]
    [XmlInclude(typeof(AlsariaContractDTO))]
    [KnownType(typeof(InterSysContractDTO))]
    [XmlInclude(typeof(InterSysContractDTO))]
    [KnownType(typeof(MbsipContractDTO))]
    [XmlInclude(typeof(MbsipContractDTO))]
    [KnownType(typeof(OnbaContractDTO))]
    [XmlInclude(typeof(OnbaContractDTO))]
    [KnownType(typeof(PayNetContractDTO))]
    [XmlInclude(typeof(PayNetContractDTO))]
    [KnownType(typeof(Sbs5ContractDTO))]
    [XmlInclude(typeof(Sbs5ContractDTO))]
    [KnownType(typeof(SobacoContractDTO))]
    [XmlInclude(typeof(SobacoContractDTO))]
    [KnownType(typeof(BriritorOfxContractDTO))]
    [XmlInclude(typeof(BriritorOfxContractDTO))]
    [KnownType(typeof(YellowBillContractDTO))]
    [XmlInclude(typeof(YellowBillContractDTO))]
    [KnownType(typeof(QuickLinkContractDTO))]
    [XmlInclude(typeof(QuickLinkContractDTO))]
    [KnownType(typeof(TORLEVEXContractDTO))]
    [XmlInclude(typeof(TORLEVEXContractDTO))]
    public abstract class ContractBaseDTO
    {
        #region Variables

        // Created once for the base type and shared by FromString and ToString. The known-type
        // attributes above decide which subclasses it handles.
        private static DataContractSerializer xmlSer = new DataContractSerializer(typeof(ContractBaseDTO));

        #endregion Variables

        #region Properties

        // This property has no DataMember attribute, so the serializer neither writes nor reads
        // it. ToString leaves it out, and a contract from FromString has it null until a caller
        // sets it.
        public ContractDetailDTO Contract { get; set; }

        #endregion Properties

        #region Constructors

        protected ContractBaseDTO()
        {
            this.Contract = null;
        }

        protected ContractBaseDTO(ContractDetailDTO c)
        {
            this.Contract = c;
        }

        #endregion Constructors

        #region Methods

        // The default key is the contract number. It reads Contract directly, so a null Contract
        // raises NullReferenceException. DataLink, EFinance, Mbsip and both Ebics contracts
        // override it.
        public virtual string GetUniqueNumber()
        {
            return this.Contract.Number;
        }

        // Double dispatch: each subclass calls its own Handle method on the visitor.
        public abstract T Accept<T>(IContractVisitor<T> v);

        public static ContractBaseDTO FromString(string source)
        {
            // Null, empty or whitespace input yields null rather than an exception.
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }

            ContractBaseDTO result;
            // By default, DataContractSerializer takes the data contract namespace from the CLR
            // namespace. XML written by types in the old namespace is therefore renamed to match
            // these types before reading.
            var xmlContent = source.Replace("Sellaza.Welletro.Valnerel.Service.Contracts", "Sellaza.Welletro.Valnerel.InternalContracts");

            // The type once named EbicsContractDTO is read as EbicsStandardContractDTO. This is a
            // plain substring test on the whole text.
            if (xmlContent.Contains("EbicsContractDTO"))
            {
                xmlContent = xmlContent.Replace("EbicsContractDTO", "EbicsStandardContractDTO");

                // Move the client key elements of this old Ebics Contract to the end
                var doc = XDocument.Parse(xmlContent);
                var root = doc.Root;
                // Data contract members sit in the root's default namespace, so each key is looked
                // up among the root's direct children in that namespace.
                var ns = root.GetDefaultNamespace();

                var eAuthClientPrivateKey = root.Element(ns + "AuthClientPrivateKey");
                var eAuthClientPublicKey = root.Element(ns + "AuthClientPublicKey");
                var eCryptoClientPrivateKey = root.Element(ns + "CryptoClientPrivateKey");
                var eCryptoClientPublicKey = root.Element(ns + "CryptoClientPublicKey");
                var eSignClientPrivateKey = root.Element(ns + "SignClientPrivateKey");
                var eSignClientPublicKey = root.Element(ns + "SignClientPublicKey");

                // The serializer expects base-class members before derived ones, in alphabetical
                // order within each class. These six keys belong to EbicsStandardContractDTO, so
                // they are moved behind all EbicsBaseContractDTO members. Appending them in this
                // sequence keeps them alphabetical. A key element that is absent is skipped.
                if (eAuthClientPrivateKey != null)
                {
                    eAuthClientPrivateKey.Remove();
                    root.Add(eAuthClientPrivateKey);
                }
                if (eAuthClientPublicKey != null)
                {
                    eAuthClientPublicKey.Remove();
                    root.Add(eAuthClientPublicKey);
                }
                if (eCryptoClientPrivateKey != null)
                {
                    eCryptoClientPrivateKey.Remove();
                    root.Add(eCryptoClientPrivateKey);
                }
                if (eCryptoClientPublicKey != null)
                {
                    eCryptoClientPublicKey.Remove();
                    root.Add(eCryptoClientPublicKey);
                }
                if (eSignClientPrivateKey != null)
                {
                    eSignClientPrivateKey.Remove();
                    root.Add(eSignClientPrivateKey);
                }
                if (eSignClientPublicKey != null)
                {
                    eSignClientPublicKey.Remove();
                    root.Add(eSignClientPublicKey);
                }

                xmlContent = doc.ToString(SaveOptions.DisableFormatting);
            }

            using (Stream st = new MemoryStream())
            using (StreamWriter sw = new StreamWriter(st))
            {
                sw.Write(xmlContent);
                // Flush pushes the buffered text into the stream, and the rewind lets ReadObject
                // start at the first byte. Without either step, it would see an empty or partial
                // document.
                sw.Flush();
                st.Position = 0;
                // Malformed XML or an unlisted type makes ReadObject throw. The as cast yields
                // null instead if the object read is not a ContractBaseDTO.
                result = xmlSer.ReadObject(st) as ContractBaseDTO;
            }
            return result;
        }

        // Produces the text FromString accepts. The serializer writes the runtime subclass,
        // marking it with a type attribute, and then the rewound stream is read back as a string.
        public override string ToString()
        {
            string result;
            using (Stream st = new MemoryStream())
            {
                xmlSer.WriteObject(st, this);
                st.Position = 0;
                using (StreamReader sr = new StreamReader(st))
                {
                    result = sr.ReadToEnd();
                }
            }

            return result;
        }

        #endregion Methods
    }
}
