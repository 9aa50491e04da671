namespace ZalroRix.Shared.Types
{
    /// <summary>
    /// Kind of an AccountTransactionDetail row (its DetailType column). Party rows carry currency and
    /// amount (type 1), booking rows are left out of the detail text (type 2), as the statement views read them.
    /// </summary>
    public enum AccountTransactionDetailTypes
    {
        Party = 1,
        Booking = 2,
        DetailText = 3,
        Vesr = 4,
        ReturnCharges = 5
    }
}
