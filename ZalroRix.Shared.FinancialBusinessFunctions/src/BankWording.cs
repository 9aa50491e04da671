namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    /// <summary>
    /// The wording a bank uses for one of the product's terms (e.g. the name of the login tool).
    /// No bank gives its own wording in this product's data, so the term's own name is used.
    /// </summary>
    internal static class BankWording
    {
        internal static string GetSpecificWording(string wordingKey, int bankConnectionType, int bankId)
        {
            return wordingKey;
        }
    }
}
