/*
 * Pairs an upload's Result, which the constructor creates so it starts non-null, with the raw XML
 * reply.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA
{
    public class FileUploadResponse
    {
        public FileUploadResponse()
        {
            Result = new Result();
        }

        public Result Result { get; set; }

        public string XmlResponse { get; set; }
    }
}
