/*
 * Records an execution status, a Result that the constructor creates so it starts non-null, and an
 * optional bank reply.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class ExeResult
    {
        public ExeResult()
        {
            Result = new Result();
        }

        public ExeStatus Status { get; set; }

        public Result Result { get; set; }

        public BankResponse BankResponse { get; set; }

        public override string ToString()
        {
            // A null Result or BankResponse prints as empty text, but the spaces around it remain.
            return $"Status = {Status} {(Result != null ? Result.ToString() : string.Empty)} {(BankResponse != null ? BankResponse.ToString() : string.Empty)}";
        }
    }
}
