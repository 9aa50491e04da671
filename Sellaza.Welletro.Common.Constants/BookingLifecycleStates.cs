namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Lifecycle state of a booking (movement).
    /// </summary>
    public enum BookingLifecycleStates
    {
        Archived,
        Planed,
        PendingTransferFiDere,
        PendingCustomer
    }
}
