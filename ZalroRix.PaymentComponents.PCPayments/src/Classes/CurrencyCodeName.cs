/*
 * Pairs a code kept in postCode with a currency text; PostCode exposes the code, and ToString
 * returns the currency text.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class CurrencyCodeName
    {
        private string postCode;
        private string currency;

        public CurrencyCodeName(string postCode, string currency)
        {
            this.postCode = postCode;
            this.currency = currency;
        }

        public string PostCode
        {
            get { return postCode; }
        }
        public override string ToString()
        {
            return currency;
        }
    }
}
