/*
 * Defines the OFX envelopes for uploading a PAIN001 payment file. The request nests sign-on,
 * BRIRITOR.PAINMSGSRQV1, a transaction with TRNUID, and a body holding the file name, order type
 * and content. The reply nests through STATUS down to BRIRITOR.PAININFO, which holds instruction
 * counts for each status. None of these types has a building constructor, so callers assemble each
 * level through property setters.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.PAIN001
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxPainUploadRequest
    {
        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        /// <summary>
        /// Element names carry the "BRIRITOR." prefix; XmlSerializer matches them exactly, so any
        /// spelling change breaks the exchange.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.PAINMSGSRQV1")]
        public BRIRITOR_PAINMSGSRQV1 BriritorPain001MsgsRqV1 { get; set; }
    }

    /// <summary>
    /// Uses the same OFX root name as the request, so only the message set element inside tells the
    /// two apart.
    /// </summary>
    [XmlRoot(ElementName = "OFX")]
    public class OfxPainUploadResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.PAINMSGSRSV1")]
        public BRIRITOR_PAINMSGSRSV1 PainMsgResponse { get; set; }
    }

    /// <summary>
    /// Wraps a single upload transaction, so one request carries one file.
    /// </summary>
    public class BRIRITOR_PAINMSGSRQV1
    {
        [XmlElement(ElementName = "BRIRITOR.PAINULTRNRQ")]
        public BRIRITOR_PAINULTRNRQ BriritorPainUploadRequest { get; set; }
    }

    public class BRIRITOR_PAINMSGSRSV1
    {
        [XmlElement(ElementName = "BRIRITOR.PAINULTRNRS")]
        public BRIRITOR_PAINULTRNRS BriritorPainReturnResponse { get; set; }
    }

    /// <summary>
    /// The payment file is sent as a string inside BRIRITOR.PAIN001, next to its name and order type.
    /// </summary>
    public class BRIRITOR_PAINULRQ
    {
        [XmlElement(ElementName = "BRIRITOR.PAINFILENAME")]
        public string BriritorPainFileName { get; set; }

        [XmlElement(ElementName = "BRIRITOR.PAINORDERTYPE")]
        public string BriritorPainOrderType { get; set; }

        [XmlElement(ElementName = "BRIRITOR.PAIN001")]
        public string BriritorPain001 { get; set; }
    }

    public class BRIRITOR_PAININFO
    {
        [XmlElement(ElementName = "BRIRITOR.PAINFILENAME")]
        public string PainFileName { get; set; }

        /// <summary>
        /// DTPOSTED stays an unparsed string.
        /// </summary>
        [XmlElement(ElementName = "DTPOSTED")]
        public string DatePosted { get; set; }

        /// <summary>
        /// The counts are int, so XmlSerializer parses each element as a number. A missing element
        /// leaves 0, while an empty or non-numeric one makes Deserialize throw
        /// InvalidOperationException.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.NINSTS_OK")]
        public int NumStatusOk { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_UNAPPROVED")]
        public int NumStatusUnapproved { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_UNSIGNED")]
        public int NumStatusUnsigned { get; set; }

        /// <summary>
        /// BAD_GEOC and BAD_LIMIT have no counterpart in the DTA info type.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.NINSTS_BAD_GEOC")]
        public int NumStatusBadGeoc { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_BAD_LIMIT")]
        public int NumStatusBadLimit { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_CHANGED")]
        public int NumStatusChanged { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS_BAD")]
        public int NumStatusBad { get; set; }
    }

    public class BRIRITOR_PAINULRS
    {
        [XmlElement(ElementName = "BRIRITOR.PAININFO")]
        public BRIRITOR_PAININFO PainInfo { get; set; }
    }

    /// <summary>
    /// Like the DTA transaction types, this type declares TRNUID itself instead of deriving from
    /// AbstractTransactionRequest, so no CLTCOOKIE is written.
    /// </summary>
    public class BRIRITOR_PAINULTRNRQ
    {
        [XmlElement(ElementName = "TRNUID")]
        public string TransactionUID { get; set; }

        [XmlElement(ElementName = "BRIRITOR.PAINULRQ")]
        public BRIRITOR_PAINULRQ PainUploadRequest { get; set; }
    }

    /// <summary>
    /// STATUS reuses the shared Status type; PainResponseContent stays null when the reply has no
    /// BRIRITOR.PAINULRS element.
    /// </summary>
    public class BRIRITOR_PAINULTRNRS
    {
        [XmlElement(ElementName = "TRNUID")]
        public string TransactionUID { get; set; }

        [XmlElement(ElementName = "STATUS")]
        public Status TransactionStatus { get; set; }

        [XmlElement(ElementName = "BRIRITOR.PAINULRS")]
        public BRIRITOR_PAINULRS PainResponseContent { get; set; }
    }
}
