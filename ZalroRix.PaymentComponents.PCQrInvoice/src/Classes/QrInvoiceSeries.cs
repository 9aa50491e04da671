/*
 * Holds flags, a save path, increment strings and counts for an invoice series, and is carried by
 * LLQrInvoiceDataModel.InvoiceSeries. ToJson writes it out as JSON.
 */
using Newtonsoft.Json;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class QrInvoiceSeries
    {
        public bool InvoiceSeriesEnabled { get; set; }
        public bool InvoiceListSeriesEnabled { get; set; }

        public string ReferenceType { get; set; }
        public bool EnableReference { get; set; }
        public bool EnableMessage { get; set; }

        public string SavePath { get; set; }

        public string IncrementMessage { get; set; }
        public string IncrementReference { get; set; }

        public int IncrementValue { get; set; }
        public int Quantity { get; set; }

        public QrInvoiceSeries(){}

        public string ToJson()
        {
            // Indented output spreads properties over several lines, and property names match the
            // C# names because no attributes rename them.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
