/*
 * Holds one invoice line with number, description, quantity, price and amount. Amount is stored as
 * passed, and nothing here checks that it equals Qty times Price.
 */
namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class QrInvoiceItem
    {
        public int Nr { get; set; }
        public string Desc { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }

        public QrInvoiceItem(){}

        public QrInvoiceItem(int n, string d, decimal q, decimal p, decimal a)
        {
            Nr = n;
            Desc = d;
            Qty = q;
            Price = p;
            Amount = a;
        }
    }
}
