/*
 * Four status values; Pending, declared first, is the default value 0.
 */
namespace ZalroRix.InkassoApp.Enums
{
    public enum LSVStatus
    {
        Pending,
        Overdue,
        PartiallyPaid,
        Paid
    }
}
