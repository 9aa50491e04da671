/*
 * Pairs a Result, created by the constructor so it starts non-null, with file content as a string.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class DownloadBesrFileResponse
    {
        public DownloadBesrFileResponse()
        {
            Result = new Result();
        }

        public Result Result { get; set; }

        public string FileContent { get; set; }
    }
}
