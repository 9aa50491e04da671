/*
 * Filter choices: the four LSVStatus values in the same order, plus combined options.
 */
namespace ZalroRix.InkassoApp.Enums
{
    public enum LSVFilterStatus
    {
        Pending,
        Overdue,
        PartiallyPaid,
        Paid,
        PendingOrOverDue,
        All
    }
}
