/*
 * Pairs an upload request string with the raw XML response it got.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis
{
    public class UploadContext
    {
        public string Request { get; set; }

        public string XmlResponse { get; set; }
    }
}
