using System;
using Sellaza.BonjourConnector;

namespace ZalroRix.PaymentComponents.PCPayments
{
    /// <summary>
    /// Totals of a payment list (all rows and the selected rows), reported to the status strip.
    /// </summary>
    public delegate void PaymentViewArchiveChanged(int count, decimal amount, int selCount, decimal selAmount);

    public delegate void PaymentViewPendingChanged(int count, decimal amount, int selCount, decimal selAmount);

    /// <summary>
    /// State of the scanner app connection, shown in the status strip.
    /// </summary>
    public delegate void PaymentViewBonjourState(DeviceListener.enumConnectionState state);
}

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public delegate void F8PressedHandler();

    public delegate void ArchivContainerPendentUpdated();

    public delegate void SwitchToPendingHandler();

    public delegate void AddNewPaymentHandler(Guid beneficiaryID);

    public delegate void PaymentListItemUpdatedHandler();

    /// <summary>
    /// The beneficiary account and first address line of the one selected pending payment, or two
    /// empty strings.
    /// </summary>
    public delegate void PendentListSelChangeHandler(string benAccount, string beneficiaryAddress1);
}
