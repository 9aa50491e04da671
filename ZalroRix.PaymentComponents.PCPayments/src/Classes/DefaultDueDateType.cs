namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// The default due date of a new payment, as the payment settings store it ("IxsaTro",
    /// "DefaultDueDate": the index of the chosen entry; any other index means the end of the month).
    /// </summary>
    public enum DefaultDueDateType
    {
        TodayPlusDays = 1,
        /// <summary>The last due date used, else the end of the month.</summary>
        EndOfMonth = 2,
        DayOfMonth = 3,
        Tomorrow = 4
    }
}
