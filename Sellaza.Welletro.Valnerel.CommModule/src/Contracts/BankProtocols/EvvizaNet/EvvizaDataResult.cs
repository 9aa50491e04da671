/*
 * Two result holders: one pairs an execution result with a string payload, and the generic one
 * with a typed payload plus the raw response text. Both constructors create the ExeResult and its
 * BankResponse.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class EvvizaDataResult
    {
        public EvvizaDataResult()
        {
            ExeResult = new ExeResult {BankResponse = new BankResponse()};
        }

        public ExeResult ExeResult { get; set; }

        public string Data { get; set; }
    }

    public class EvvizaDataResult<T>
    {
        public EvvizaDataResult()
        {
            ExeResult = new ExeResult {BankResponse = new BankResponse()};
        }

        public ExeResult ExeResult { get; set; }

        public T Data { get; set; }

        public string Response { get; set; }
    }
}
