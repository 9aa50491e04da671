/*
 * Wraps a typed payload with its Result and a cancel flag; the non-generic CommResponse fixes the
 * payload type to string.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class CommResponse<T>
    {
        public Result Result { get; set; }

        public T Data { get; set; }

        public bool IsCanceled { get; set; }
    }

    public class CommResponse : CommResponse<string>
    {
    }
}
