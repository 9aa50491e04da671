/*
 * Pairs the outcome of a DirectNet transaction with a typed Data payload.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
	public class DxiResponse<T>
	{
		public TransactionResult Result { get; set; }

		public T Data { get; set; }
	}
}
