/*
 * Declares a logout request that carries only a sign-on message set under OFX. It also declares
 * two plain holders, one for three challenge strings and one for four response strings.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login.OfflineReader
{
    #region OFX message declaration

    [XmlRoot(ElementName = "OFX")]
    public class OfxLogOutRequest
    {
        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }
    }

    #endregion

    #region OFX Client authentication

    /// <summary>
    /// Neither challenge type has XmlElement attributes, so XmlSerializer would use the property
    /// names as element names.
    /// </summary>
    public class Challenge
    {
        public string Challenge1 { get; set; }
        public string Challenge2 { get; set; }
        public string Challenge3 { get; set; }
    }

    public class ChallengeResponse
    {
        public string Response1 { get; set; }
        public string Response2 { get; set; }
        public string Response3 { get; set; }
        public string Response4 { get; set; }
    }
    #endregion
}
