/*
 * Declares two delegate types: one taking an int count, one taking nothing.
 */
namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    public delegate void CommonListSelChangeHandler(int count);

    public delegate void RefreshInvoiceList();
}
