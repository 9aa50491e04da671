using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.PaymentComponents.PCQrInvoice.Forms;
using ZalroRix.Shared.DAL.Tests;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Tests
{
    public class QrInvoiceSeriesTests
    {
        private const string QrReference = "210000000003139471430009017";

        [Fact]
        public void A_recipient_list_from_csv_gives_each_recipient_the_invoice_with_its_reference()
        {
            string csv = Path.Combine(Path.GetTempPath(), "empfaenger-" + Guid.NewGuid().ToString("N") + ".csv");
            // The blank line yields no recipient. The third line uses semicolons, a lowercase
            // currency and 95.5.
            File.WriteAllText(csv, "Hans,Muster,Bahnhofstrasse,1,8001,Zürich,CHF,120.00,Beitrag 2026\r\n\r\nErika;Meier;Seeweg;5;3000;Bern;eur;95.5;Beitrag 2026\r\n", Encoding.Default);
            try
            {
                using (var dlg = new DlgQrInvoiceListSeries(new QrInvoiceSeries { ReferenceType = "QRR", InvoiceListSeriesEnabled = true }, QrReference))
                {
                    dlg.ImportCsv(csv);

                    Assert.Equal(new[] { "Hans Muster", "Erika Meier" }, dlg.ImportedObjects.Select(o => o.FullName));
                    Assert.All(dlg.ImportedObjects, o => Assert.Equal(QrReference, o.Reference));
                    // The currency is upper-cased on import.
                    Assert.Equal("EUR", dlg.ImportedObjects[1].Currency);
                    Assert.Equal("8001", dlg.ImportedObjects[0].GetAddress().PostCode);
                }
                // Without a reference type the invoices carry no reference.
                using (var dlg = new DlgQrInvoiceListSeries(new QrInvoiceSeries { ReferenceType = "NON" }, QrReference))
                {
                    dlg.ImportCsv(csv);
                    Assert.All(dlg.ImportedObjects, o => Assert.Null(o.Reference));
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void A_creditor_reference_typed_complete_stays_a_bare_one_is_completed_and_a_mistyped_one_is_not()
        {
            using (new TestDatabases())
            using (var dlg = new DlgSwissQRCodeInvoice())
            {
                dlg.QrManager.QRCode.PaymentReference.ReferenceType = "SCOR";
                // The handler is private and is called by reflection with a null sender. If it is
                // renamed, the lookup returns null and Invoke throws.
                var leave = typeof(DlgSwissQRCodeInvoice).GetMethod("TbReferenzNr_LostFocus", BindingFlags.NonPublic | BindingFlags.Instance);
                dlg.tbReferenzNr.Text = "RF39RG2026004711";
                leave.Invoke(dlg, new object[] { null, EventArgs.Empty });
                Assert.Equal("RF39RG2026004711", dlg.ReferenceNumber);
                dlg.tbReferenzNr.Text = "RG2026004711";
                leave.Invoke(dlg, new object[] { null, EventArgs.Empty });
                // The bare "RG2026004711" gets "RF" and the check digits 39 put in front.
                Assert.Equal("RF39RG2026004711", dlg.ReferenceNumber);
                // A complete reference with wrong check digits stays as typed, for the validation to refuse on save.
                dlg.tbReferenzNr.Text = "RF19 5390 0754 7034";
                leave.Invoke(dlg, new object[] { null, EventArgs.Empty });
                // Spaces are removed, but the wrong check digits are kept.
                Assert.Equal("RF19539007547034", dlg.ReferenceNumber);
            }
        }

        [Fact]
        public void A_recipient_line_with_a_long_message_or_too_few_fields_is_refused_and_an_unreadable_amount_left_open()
        {
            // An amount that cannot be read yields an empty string, not an exception.
            Assert.Equal(string.Empty, ImportFileListSeriesObject.FromCsv("Hans,Muster,Bahnhofstrasse,1,8001,Zürich,CHF,zwölf,Beitrag").Amount);
            // A message of 141 characters is refused with a plain Exception.
            Assert.Throws<Exception>(() => ImportFileListSeriesObject.FromCsv("Hans,Muster,Bahnhofstrasse,1,8001,Zürich,CHF,12," + new string('x', 141)));
            // A line with only two fields fails when the missing fields are indexed.
            Assert.Throws<IndexOutOfRangeException>(() => ImportFileListSeriesObject.FromCsv("Hans,Muster"));
            // An empty currency field defaults to CHF.
            Assert.Equal("CHF", ImportFileListSeriesObject.FromCsv("Hans,Muster,Bahnhofstrasse,1,8001,Zürich,,12,Beitrag").Currency);
        }

        [Fact]
        public void A_semicolon_recipient_line_with_a_comma_in_its_message_keeps_its_fields()
        {
            // The line is split on semicolons only, so the comma stays inside the message.
            ImportFileListSeriesObject recipient = ImportFileListSeriesObject.FromCsv("Erika;Meier;Seeweg;5;3000;Bern;CHF;95.5;Beitrag 2026, 2. Rate");

            Assert.Equal("Erika Meier", recipient.FullName);
            Assert.Equal("Bern", recipient.City);
            Assert.Equal("Beitrag 2026, 2. Rate", recipient.AdditionalInfo);
        }

        [Fact]
        public void A_qr_invoice_series_gives_one_reference_per_invoice_from_the_stored_reference()
        {
            // The stored reference is given with spaces. The first reference is the same number
            // without them.
            var series = new QrInvoiceSeries { ReferenceType = "QRR", EnableReference = true, Quantity = 3, IncrementReference = "21 00000 00003 13947 14300 09017", SavePath = Path.GetTempPath() };
            using (var dlg = new DlgQrInvoiceSeries(series))
            {
                dlg.Show();
                dlg.btnSave.PerformClick();

                Assert.Equal(3, dlg.References.Count);
                Assert.Equal(QrReference, dlg.References[0]);
                Assert.Equal(3, dlg.References.Distinct().Count());
            }
        }
    }
}
