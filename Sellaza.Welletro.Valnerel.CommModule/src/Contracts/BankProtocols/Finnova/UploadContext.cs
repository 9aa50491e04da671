/*
 * Holds the request text and raw XML reply of a Finnova upload.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class UploadContext
    {
        public string Request { get; set; }
        public string XmlResponse { get; set; }
    }
}
