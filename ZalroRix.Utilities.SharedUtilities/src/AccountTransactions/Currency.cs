namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// ISO currency code of a transaction ("CHF"); "CHW" is the WIR currency of Swiss WIR accounts.
    /// </summary>
    public class Currency
    {
        public readonly string currency = null;

        public Currency(string currency)
        {
            this.currency = string.IsNullOrEmpty(currency) ? null : currency.Trim().ToUpperInvariant();
        }

        public override string ToString()
        {
            return currency ?? string.Empty;
        }
    }
}
