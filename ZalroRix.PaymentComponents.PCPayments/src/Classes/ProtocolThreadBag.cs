/*
 * Pairs a payment protocol request bag, created empty for each instance, with a response bag that
 * stays null until it is set.
 */
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	public class ProtocolThreadBag
	{
		private PaymentProtocolRequestBag transferBag = new PaymentProtocolRequestBag();
		private CommonResponseBag responseBag;

		public PaymentProtocolRequestBag TransferBag
		{
			get => transferBag;
			set => transferBag = value;
		}

		public CommonResponseBag ResponseBag
		{
			get => responseBag;
			set => responseBag = value;
		}
	}
}
