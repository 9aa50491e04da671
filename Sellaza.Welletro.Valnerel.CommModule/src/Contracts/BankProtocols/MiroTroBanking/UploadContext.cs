/*
 * Pairs an upload request string with its raw XML response.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    public class UploadContext
    {
        public string Request { get; set; }

        public string XmlResponse { get; set; }
    }
}
