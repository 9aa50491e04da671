/*
 * Holds an EFinance upload's request text, raw XML reply, result and upload data in one object.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance
{
    public class UploadResponse
    {
        public string Request { get; set; }
        public string XmlResponse { get; set; }
        public Result Result { get; set; }
        public string UploadData { get; set; }
    }

}
