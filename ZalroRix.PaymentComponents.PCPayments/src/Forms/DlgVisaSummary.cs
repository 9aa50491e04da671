namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Asks before the selected payments are given the user's visa: how many will be signed.
    /// </summary>
    public class DlgVisaSummary : DlgTransferSummary
    {
        public DlgVisaSummary(int count)
            : base(count, "1 Zahlung wird mit Ihrem Visum versehen.", "{0} Zahlungen werden mit Ihrem Visum versehen.", "Visieren", "Zahlungen visieren")
        {
        }
    }
}
