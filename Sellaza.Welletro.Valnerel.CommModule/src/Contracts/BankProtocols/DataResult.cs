/*
 * Pairs a typed payload with its Result, without the cancel flag that CommResponse has.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class DataResult<T>
    {
        public Result Result { get; set; }

        public T Data { get; set; }
    }
}
