/*
 * Carries a Result created in the constructor, plus the next URL, its integer code, the session
 * id, the contract and the file strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class Response
    {
        public Response()
        {
            Result = new Result();
        }
        public Result Result { get; set; }

        public string NextUrl { get; set; }

        public int NextUrlCode { get; set; }

        public string SessionId { get; set; }

        public string Contract { get; set; }

        public string File { get; set; }
    }
}
