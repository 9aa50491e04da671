/*
 * Builds and reads the OFX sign-on block. On the request side, a contract number,
 * BriritorOfxParams and a logout flag become SONRQ fields. Each request constructor in these
 * contracts builds its sign-on through SignonRequestMessageSetV1. The response side reads STATUS,
 * the server time and the language from SONRS.
 */
using System;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login
{
    [XmlRoot(ElementName = "SONRQ")]
    public class SignonRequest
    {
        public SignonRequest() { }

        public SignonRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut)
        {
            // Uses local time as 14 digits, year first, with no zone suffix.
            DtClient = DateTime.Now.ToString("yyyyMMddHHmmss");
            UserId = contractNumber;
            // FRA in any letter case becomes FRE, and any other code is only upper-cased, so fra
            // gives FRE and deu gives DEU. A null LanguageCode or a null parameter object throws
            // here.
            Language = briritorOfxParams.LanguageCode.ToUpper() == "FRA" ? "FRE" : briritorOfxParams.LanguageCode.ToUpper();
            ApplicationId = briritorOfxParams.VendorApplication;
            ApplicationVersion = briritorOfxParams.VendorVersion;
            // When isLogOut is false, LogOut stays null and the LOGOUT element is left out
            // entirely rather than sent as N.
            if (isLogOut)
            {
                LogOut = "Y";
            }
        }

        [XmlElement(ElementName = "DTCLIENT")]
        public string DtClient { get; set; }
        [XmlElement(ElementName = "USERID")]
        public string UserId { get; set; }
        [XmlElement(ElementName = "LOGOUT")]
        public string LogOut { get; set; }
        [XmlElement(ElementName = "LANGUAGE")]
        public string Language { get; set; }
        [XmlElement(ElementName = "APPID")]
        public string ApplicationId { get; set; }
        [XmlElement(ElementName = "APPVER")]
        public string ApplicationVersion { get; set; }
    }

    public class SignonRequestMessageSetV1
    {
        public SignonRequestMessageSetV1() { }

        public SignonRequestMessageSetV1(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut)
        {
            SignOnRequest = new SignonRequest(contractNumber, briritorOfxParams, isLogOut);
        }

        [XmlElement(ElementName = "SONRQ")]
        public SignonRequest SignOnRequest { get; set; }
    }

    public  class SignonResponse
    {
        [XmlElement(ElementName = "STATUS")]
        public Status Status { get; set; }
        [XmlElement(ElementName = "DTSERVER")]
        public string DtServer { get; set; }
        [XmlElement(ElementName = "LANGUAGE")]
        public string Language { get; set; }
    }

    public class SignonResponseMessageSetV1
    {
        [XmlElement(ElementName = "SONRS")]
        public SignonResponse SignOnResponse { get; set; }
    }
}
