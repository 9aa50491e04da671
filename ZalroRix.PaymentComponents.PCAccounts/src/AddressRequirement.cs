namespace ZalroRix.PaymentComponents.PCAccounts
{
    /// <summary>
    /// The account kinds the account list tells apart by the stored Account.Type (the values of
    /// DebitAccountType Bank, Post, WIR and Cash): a household (cash) account has no bank.
    /// </summary>
    public enum AddressRequirement
    {
        CASH_0 = 0,
        INTERN_1 = 1,
        EXTERN_2 = 2,
        HOUSEHOLD_3 = 3
    }
}
