using System;
using System.IO;
using System.Linq;
using System.Net;
using combit.Reporting;
using EntitySpaces.Core;
using UglyToad.PdfPig;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.Printing.Tests
{
    /// <summary>
    /// The program's own printer templates (bin/PrinterTemplates) as the payment and account parts print them: the
    /// report is titled and laid out in the columns its template lists.
    /// </summary>
    [Collection("UserContext")]
    public class PrinterTemplateTests : IDisposable
    {
        /// <summary>
        /// Four levels up from the test output folder is the program's bin folder with its
        /// PrinterTemplates.
        /// </summary>
        private static readonly string ProgramPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin"));
        private readonly string root = Path.Combine(Path.GetTempPath(), "printing-" + Guid.NewGuid().ToString("N"));

        /// <summary>A report of a list as the payment and account parts write them: the template name is all it adds.</summary>
        private class ListReport : LLReportEngine
        {
            /// <summary>
            /// The base constructor runs first, so templateName is set after it.
            /// </summary>
            public ListReport(DataListView listView, esEntity entity, ListLabel listLabel, string template)
                : base(listView, entity, listLabel)
            {
                templateName = template;
            }
        }

        public PrinterTemplateTests()
        {
            // Only the templates come from the program; work, export and temp folders go under
            // this test's own root, which Dispose deletes.
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(ProgramPath, "PrinterTemplates");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(root, "Work");
            UserContext.Instance.ExportPath = Path.Combine(root, "Export");
            UserContext.Instance.TempDataPath = Path.Combine(root, "Temp");
        }

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// Both outputs are written to ExportPath as export.html and export.pdf. The HTML is
        /// decoded so umlauts compare as plain text. The PDF text joins the pages with newlines.
        /// </summary>
        private (string html, string pdf) Print(string template, esEntity entity, object[] rows)
        {
            using (var listView = new DataListView())
            using (var listLabel = new ListLabel())
            using (var report = new ListReport(listView, entity, listLabel, template))
            {
                listView.SetObjects(rows);
                report.Print(PrinterOutput.HTML);
                report.Print(PrinterOutput.PDF);
            }
            using (PdfDocument pdf = PdfDocument.Open(Path.Combine(UserContext.Instance.ExportPath, "export.pdf")))
                return (WebUtility.HtmlDecode(File.ReadAllText(Path.Combine(UserContext.Instance.ExportPath, "export.html"))),
                        string.Join("\n", pdf.GetPages().Select(page => page.Text)));
        }

        [Fact]
        public void A_payment_list_prints_the_columns_of_its_template()
        {
            var (html, pdf) = Print("PendingPayments.lst", new VWPayment(), new object[]
            {
                new VWPayment { BenName = "Muster AG", BenAccount = "CH9300762011623852957", Currency = "CHF", Amount = 120.50m },
                new VWPayment { BenName = "Beispiel GmbH", BenAccount = "CH5604835012345678009", Currency = "EUR", Amount = 75.00m }
            });

            Assert.Contains("<h1>Pendente Zahlungen</h1>", html);
            Assert.Contains("<th>Begünstigter</th><th>Zugunsten Konto</th>", html);
            // The empty cell is a template column the row leaves unset. The amount follows the
            // current culture's ToString, so the expected text depends on the machine's culture.
            Assert.Contains("<td>Muster AG</td><td>CH9300762011623852957</td><td></td><td>CHF</td><td>" + 120.50m + "</td>", html);
            // PaymentId is a field of the entity but not of the template, so columns come from the
            // template.
            Assert.DoesNotContain("<th>PaymentId</th>", html);
            Assert.Contains("Pendente Zahlungen", pdf);
            Assert.Contains("Beispiel GmbH", pdf);
            Assert.Contains("CH5604835012345678009", pdf);
        }

        [Fact]
        public void An_account_list_prints_the_columns_of_its_template()
        {
            var (html, pdf) = Print("Accounts.lst", new VWAccount(), new object[]
            {
                new VWAccount { Number = "CH9300762011623852957", Description = "Betriebskonto", Currency = "CHF", Balance = 16859.65 }
            });

            Assert.Contains("<h1>Konten</h1>", html);
            Assert.Contains("<td>CH9300762011623852957</td>", html);
            Assert.Contains("<td>Betriebskonto</td>", html);
            Assert.Contains("Betriebskonto", pdf);
            // The balance is compared in the current culture's format, as the report prints it.
            Assert.Contains(16859.65.ToString(), pdf);
        }
    }
}
