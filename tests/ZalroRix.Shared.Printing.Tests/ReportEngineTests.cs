using System;
using System.IO;
using combit.Reporting;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.Printing.Tests
{
    /// <summary>
    /// Tests in the UserContext collection run one after another, because they all set the shared
    /// UserContext paths.
    /// </summary>
    [Collection("UserContext")]
    public class ReportEngineTests
    {
        /// <summary>A payment list report as the payment parts write them: the template name is all it adds.</summary>
        private class PaymentReport : LLReportEngine
        {
            public PaymentReport(DataListView listView, ListLabel listLabel)
                : base(listView, new Payment(), listLabel)
            {
                templateName = "Payments.lst";
                templateTitle = "Payments";
            }
        }

        [Fact]
        public void Print_Html_WritesTheFieldsOfEachPaymentInTheList()
        {
            string root = Path.Combine(Path.GetTempPath(), "printing-" + Guid.NewGuid().ToString("N"));
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(root, "Printer");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(root, "Work");
            UserContext.Instance.ExportPath = Path.Combine(root, "Export");
            UserContext.Instance.TempDataPath = Path.Combine(root, "Temp");
            Directory.CreateDirectory(UserContext.Instance.PrinterTemplatesPath);
            // A minimal template whose description is the text 7.
            File.WriteAllText(Path.Combine(UserContext.Instance.PrinterTemplatesPath, "Payments.lst"), "[Description]\r\nText=7\r\n");
            try
            {
                var payments = new[]
                {
                    new Payment { BenName = "Muster AG", Amount = 120.50m },
                    new Payment { BenName = "Beispiel GmbH", Amount = 75.00m },
                    new Payment { BenName = "Test & Co", Amount = 9.95m }
                };
                using (var listView = new DataListView())
                using (var listLabel = new ListLabel())
                using (var report = new PaymentReport(listView, listLabel))
                {
                    // Only the beneficiary column is added, yet the amount is expected too, so
                    // every field of each payment is written.
                    listView.Columns.Add(new OLVColumn("Beneficiary", "BenName"));
                    listView.SetObjects(payments);

                    report.Print(PrinterOutput.HTML);
                }

                string html = File.ReadAllText(Path.Combine(UserContext.Instance.ExportPath, "export.html"));
                Assert.Contains("<td>Muster AG</td>", html);
                Assert.Contains("<td>Beispiel GmbH</td>", html);
                // The ampersand has to come out escaped in the HTML.
                Assert.Contains("<td>Test &amp; Co</td>", html);
                Assert.Contains("<td>" + 120.50m.ToString() + "</td>", html);
                // The template's description is handed to the report as its version.
                Assert.Contains("<th>TemplateVersion</th><td>7</td>", html);
            }
            finally
            {
                // The root is deleted even when an assertion fails.
                Directory.Delete(root, true);
            }
        }
    }
}
