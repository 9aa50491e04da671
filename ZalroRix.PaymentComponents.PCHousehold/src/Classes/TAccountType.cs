namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    /// <summary>
    /// Account kinds of the cash-pooling dialog (missing from the tree; written from DlgCashPooling). The account's
    /// Type column holds a DebitAccountType; a rest contract account is a kind none of those numbers stands for, so it
    /// takes the next free number.
    /// </summary>
    public static class TAccountType
    {
        public enum TBankAccountType
        {
            TRestContractAccount = 16
        }
    }
}
