namespace Sellaza.Welletro.DocumentHandler.Payments
{
    /// <summary>
    /// Information the caller hands to the payment report writers of the WriterFactory.
    /// </summary>
    public interface IPaymentReportInfo
    {
    }
}
