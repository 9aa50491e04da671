/*
 * Holds the parameters of a DirectNet get-file request: download option, account number, file name
 * and file status, each a string written as an XML element when not null.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    using System.Xml.Serialization;

    public class ZedGetFileRequestParams
    {
        [XmlElement(ElementName = "DownloadOption")]
        public string DownloadOption { get; set; }

        [XmlElement(ElementName = "AccountNumber")]
        public string AccountNumber { get; set; }

        [XmlElement(ElementName = "Filename")]
        public string FileName { get; set; }

        [XmlElement(ElementName = "FileStatus")]
        public string FileStatus { get; set; }
    }
}
