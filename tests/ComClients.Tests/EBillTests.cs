using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using EBillInterface;
using EBillInterface.EBillService;
using Xunit;

namespace ComClients.Tests
{
    public class EBillTests
    {
        [Fact]
        public void UploadGoesToTheEndpointTheSettingsFileNames()
        {
            // The settings file sits beside the assembly; it is deleted first so only the two keys
            // written here exist.
            string settings = Path.Combine(Path.GetDirectoryName(typeof(eBill).Assembly.Location), "eBillSettings.sellaza");
            File.Delete(settings);
            // Nothing listens on port 1, so the upload must fail and report the URL it used.
            Kernel32.WritePrivateProfileString("eBill", "URL_Upload_via", "https://127.0.0.1:1/B2BService.svc", settings);
            // This key is what sets Utility.getArchivedItems.
            Kernel32.WritePrivateProfileString("eBill", "GetArchivedItems", "true", settings);

            eBill client = new eBill();
            int result = client.UploadBills("41010000001234567", "user", "secret", "TX1", "<Invoice/>", out string message, out string exception);

            Assert.Equal(1, client.IsTestMode());
            Assert.True(Utility.getArchivedItems);
            Assert.Equal(-1, result);
            Assert.NotEmpty(message);
            // The exception text begins with the endpoint read from the settings file.
            Assert.StartsWith("URL=https://127.0.0.1:1/B2BService.svc\n", exception);
        }

        [Fact]
        public void UploadFilesReportCarriesTheInvoiceAndTheBillerInTheBody()
        {
            using (SoapListener service = new SoapListener(
                "<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body>" +
                "<UploadFilesReportResponse xmlns='http://ch.swisspost.ebill.b2bservice'><UploadFilesReportResult xmlns:a='http://swisspost_ch.ebs.ebill.b2bservice'>" +
                "<a:ProcessedInvoice><a:TransactionID>TX1</a:TransactionID><a:ProcessingState>OK</a:ProcessingState></a:ProcessedInvoice>" +
                "</UploadFilesReportResult></UploadFilesReportResponse></s:Body></s:Envelope>"))
            using (B2BServiceClient client = new B2BServiceClient(new BasicHttpBinding(), new EndpointAddress(service.Url)))
            {
                // A non-ASCII character checks that the data is sent as UTF-8 bytes, base64 in the
                // body.
                Invoice invoice = new Invoice { FileType = "XML", TransactionID = "TX1", Data = Utility.UTF8StringToByteArray("<Rechnung>Zürich</Rechnung>") };

                ProcessedInvoice[] report = client.UploadFilesReport(new[] { invoice }, "41010000001234567");

                Assert.Equal("OK", Assert.Single(report).ProcessingState);
                string body = service.RequestBody;
                Assert.Equal("http://ch.swisspost.ebill.b2bservice/B2BService/UploadFilesReport", client.Endpoint.Contract.Operations.Find("UploadFilesReport").Messages[0].Action);
                Assert.Contains("<UploadFilesReport xmlns=\"http://ch.swisspost.ebill.b2bservice\">", body);
                // The d4p1 prefix is the one the serializer writes; the match depends on it.
                Assert.Contains("<d4p1:Invoice><d4p1:FileType>XML</d4p1:FileType><d4p1:TransactionID>TX1</d4p1:TransactionID><d4p1:Data>" +
                                Convert.ToBase64String(Encoding.UTF8.GetBytes("<Rechnung>Zürich</Rechnung>")) + "</d4p1:Data></d4p1:Invoice>", body);
                Assert.Contains("<BillerID>41010000001234567</BillerID>", body);
            }
        }
    }
}
