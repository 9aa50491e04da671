/*
 * Holds an upload's request, raw XML reply, parsed Result and the uploaded data, all as plain
 * strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis
{
    public class UploadResponse
    {
        public string Request { get; set; }

        public string XmlResponse { get; set; }

        public Result Result { get; set; }

        public string UploadData { get; set; }
    }
}
