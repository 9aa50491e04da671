/*
 * Holds a bank clearing number and a description. Both are set once in the constructor and are
 * only read afterwards; nothing here checks them.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class BankNameAndDescription
	{
		private string valnerelClearingNo;
		private string bankDescription;

		public BankNameAndDescription(string valnerelClearingNo, string bankDescription)
		{
			this.valnerelClearingNo = valnerelClearingNo;
			this.bankDescription = bankDescription;
		}

		public string ValnerelClearingNo => valnerelClearingNo;

		public string BankDescription => bankDescription;
	}
}
