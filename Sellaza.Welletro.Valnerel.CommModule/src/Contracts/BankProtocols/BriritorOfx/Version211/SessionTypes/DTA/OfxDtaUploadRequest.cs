/*
 * Defines the OFX envelopes for uploading a DTA file and for reading the reply. The request nests
 * sign-on, BRIRITOR.DTAMSGSRQV1, a transaction with TRNUID, and the upload body. The reply nests
 * the same way down to BRIRITOR.DTAINFO, which holds the file name, the posting date and the
 * instruction counts. None of these types has a constructor that builds the tree, so callers fill
 * each level through property setters.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxDtaUploadRequest
    {
        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTAMSGSRQV1")]
        public BRIRITOR_DTAMSGSRQV1 BriritorDtaMsgsRqV1 { get; set; }
    }

    /// <summary>
    /// Uses the same OFX root name as the request, so only the message set element inside tells the
    /// two apart.
    /// </summary>
    [XmlRoot(ElementName = "OFX")]
    public class OfxDtaUploadResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTAMSGSRSV1")]
        public BRIRITOR_DTAMSGSRSV1 DtaMsgsRsV1 { get; set; }
    }

    public class BRIRITOR_DTAINFO
    {
        [XmlElement(ElementName = "BRIRITOR.DTAFILENAME")]
        public string DtaFileName { get; set; }

        [XmlElement(ElementName = "DTPOSTED")]
        public string DtPosted { get; set; }

        /// <summary>
        /// The counts stay strings, so an empty element reads as "" and a missing one as null
        /// without failing deserialization; callers must parse them before doing arithmetic.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.NINSTS_OK")]
        public string IsOk { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_UNAPPROVED")]
        public string Unapproved { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_UNSIGNED")]
        public string Unsigned { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_CHANGED")]
        public string Changed { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_BAD")]
        public string Bad { get; set; }
    }

    public class BRIRITOR_DTAMSGSRQV1
    {
        [XmlElement(ElementName = "BRIRITOR.DTAULTRNRQ")]
        public BRIRITOR_DTAULTRNRQ DtaUlTrnRq { get; set; }
    }

    public class BRIRITOR_DTAMSGSRSV1
    {
        [XmlElement(ElementName = "BRIRITOR.DTAULTRNRS")]
        public BRIRITOR_DTAULTRNRS BriritorDtaUlTrnRs { get; set; }
    }

    public class BRIRITOR_DTAULRS
    {
        [XmlElement(ElementName = "BRIRITOR.DTAINFO")]
        public BRIRITOR_DTAINFO BriritorDtaInfo { get; set; }
    }

    /// <summary>
    /// Unlike the CAMT requests, this type does not derive from AbstractTransactionRequest, so it
    /// carries TRNUID only and never writes CLTCOOKIE.
    /// </summary>
    public class BRIRITOR_DTAULTRNRQ
    {
        [XmlElement(ElementName = "TRNUID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTAULRQ")]
        public BRIRITOR_DTAULRQ DtaUlRq { get; set; }
    }

    /// <summary>
    /// The file content goes in BRIRITOR.DTA as text, with a notification element and the file name.
    /// </summary>
    public class BRIRITOR_DTAULRQ
    {
        [XmlElement(ElementName = "BRIRITOR.NOTIFICATION")]
        public string PmtNotification { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTAFILENAME")]
        public string DtaFileName { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTA")]
        public string DtaFileContent { get; set; }
    }

    /// <summary>
    /// Declares TRNUID and STATUS itself instead of inheriting them, and reuses the shared Status
    /// type; it has no CLTCOOKIE member.
    /// </summary>
    public class BRIRITOR_DTAULTRNRS
    {
        [XmlElement(ElementName = "TRNUID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "STATUS")]
        public Status Status { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DTAULRS")]
        public BRIRITOR_DTAULRS DtaUlRs { get; set; }
    }
}
