using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using Xunit;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which keeps them from overwriting each
    /// other's settings on the shared UserContext.
    /// </summary>
    [Collection("UserContext")]
    public class QrInvoiceExportTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own folder. Dispose
        /// removes it.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "qrexport-" + Guid.NewGuid().ToString("N"));

        public QrInvoiceExportTests()
        {
            // The templates are read from the build output. The work copies and the temporary
            // files go under root, so Dispose removes them.
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterTemplates");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(root, "Work");
            UserContext.Instance.TempDataPath = Path.Combine(root, "Temp");
        }

        public void Dispose() => Directory.Delete(root, true);

        [Fact]
        public void A_recipient_list_series_exports_one_pdf_per_recipient_with_payer_amount_and_reference()
        {
            SwissQRCode qrCode = SwissQRCode.CreateEmpty();
            qrCode.Header.QRType = "SPC";
            qrCode.Header.Version = "0200";
            qrCode.Header.CodingType = "1";
            qrCode.CreditorInformation.Iban = "CH4431999123000889012";
            qrCode.PaymentReference.ReferenceType = PaymentReference.QR_REFERENCE_TYPE;
            var model = new LLQrInvoiceDataModel
            {
                QrCode = qrCode.StringValue,
                InvoiceSeries = new QrInvoiceSeries { InvoiceListSeriesEnabled = true, SavePath = Path.Combine(root, "Export") }
            };
            List<ImportFileListSeriesObject> recipients = new[]
            {
                "Hans,Muster,Bahnhofstrasse,1,8001,Zürich,CHF,120.00,Beitrag",
                "Erika,Meier,Seeweg,5,3000,Bern,EUR,95.50,Beitrag"
            }.Select(ImportFileListSeriesObject.FromCsv).ToList();
            // The printed form groups the 27 digits as 2 followed by five groups of 5, as asserted
            // below.
            recipients.ForEach(r => r.Reference = "210000000003139471430009017");

            List<string> files;
            using (var listView = new DataListView())
            using (var listLabel = new combit.Reporting.ListLabel())
                Assert.True(new LLQRInvoice(listView, listLabel, model).ExportImportListReports(recipients, out files));

            // What the page shows: the letters that lie on it.
            string[] texts = files.Select(f =>
            {
                using (PdfDocument pdf = PdfDocument.Open(f))
                {
                    var page = pdf.GetPage(1);
                    // Letters whose baseline ends beyond the page's width are left out, so only
                    // text on the page counts.
                    return string.Concat(page.Letters.Where(l => l.EndBaseLine.X <= page.Width).Select(l => l.Value));
                }
            }).ToArray();
            // The files come in the order of the recipients.
            Assert.Contains("Hans Muster", texts[0]);
            Assert.Contains("Bahnhofstrasse", texts[0]);
            Assert.Contains("Zürich", texts[0]);
            Assert.Contains("120.00", texts[0]);
            Assert.Contains("21 00000 00003 13947 14300 09017", texts[0]);
            Assert.Contains("Erika Meier", texts[1]);
            Assert.Contains("3000", texts[1]);
            Assert.DoesNotContain("Hans Muster", texts[1]);
        }
    }
}
