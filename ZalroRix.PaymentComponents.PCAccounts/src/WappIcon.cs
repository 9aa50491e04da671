namespace ZalroRix.PaymentComponents.PCAccounts
{
    /// <summary>
    /// Positions of the account kind pictures in the account list's image lists (wir.png,
    /// banken.png, post16.png, coins.png).
    /// </summary>
    public enum WappIcon
    {
        CR = 4,
        Sparschwein = 5,
        PostOffice3 = 6,
        Household = 7
    }
}
