/*
 * Carries a message id, a transaction count and a control sum as plain read-write values; nothing
 * here computes or checks them.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	public class MessageRecord
	{
		private string messageId = string.Empty;
		private int nbOfTxs;
		private decimal ctrlSum;

		public string MessageId
		{
			get => messageId;
			set => messageId = value;
		}

		public int NbOfTxs
		{
			get => nbOfTxs;
			set => nbOfTxs = value;
		}

		public decimal CtrlSum
		{
			get => ctrlSum;
			set => ctrlSum = value;
		}
	}
}
