using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using XHelper;
using XHelper.Avaloq;
using XHelper.Avaloq.Commands;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Xunit;

namespace Valnerel.Tests
{
    /// <summary>
    /// The platform services the VALNEREL bank jobs rest on, through XHelperManager as the jobs get
    /// them (IHelperManager).
    /// </summary>
    public class XHelperJobTests
    {
        private readonly IHelperManager _platform = new XHelperManager();

        private const string H004 = "urn:org:ebics:H004";

        private static string DownloadResponse(string reportText) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<ebicsResponse xmlns=\"" + H004 + "\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" Version=\"H004\" Revision=\"1\">" +
            "<header authenticate=\"true\"><static><TransactionID>ABCDEF</TransactionID></static>" +
            "<mutable><TransactionPhase>Initialisation</TransactionPhase><ReturnCode>000000</ReturnCode><ReportText>" + reportText + "</ReportText></mutable></header>" +
            "<body><ReturnCode authenticate=\"true\">090005</ReturnCode></body></ebicsResponse>";

        private static void Parse(IXEbicsManager ebics, string response, RSAParams key, out string headerCode, out string bodyCode)
        {
            string report = null, transactionId = null, phase = null, orderData = null, proof = null;
            int segments = 0, segment = 0;
            bool last = false;
            headerCode = bodyCode = null;
            ebics.ParseDownloadEbicsResponse(response, H004, "utf-8", "HOST", key.Exponent, key.Modulus, null, null, null,
                ref headerCode, ref report, ref bodyCode, ref transactionId, ref phase, ref segments, ref segment, ref last, ref orderData, ref proof);
        }

        [Fact]
        public void EbicsAuthSignature_IsAcceptedByTheResponseCheck_AndTamperingIsCaught()
        {
            var key = _platform.CryptoManager.GetRsaCryptoServiceProvider(2048);
            var publicKey = key.ExportParameters(false);
            _platform.CryptoManager.GetCryptoService().SignXmlWithMultipleFragments(false, H004, key, DownloadResponse("[EBICS_OK] OK"), out var signed);

            Parse(_platform.EbicsManager, signed, publicKey, out var headerCode, out var bodyCode);
            Assert.Equal("000000", headerCode);
            Assert.Equal("090005", bodyCode);

            var tampered = signed.Replace("[EBICS_OK] OK", "[EBICS_OK] KO");
            var ex = Assert.Throws<Exception>(() => Parse(_platform.EbicsManager, tampered, publicKey, out _, out _));
            Assert.Equal("Wrong DigestValue", ex.Message);

            var otherKey = _platform.CryptoManager.GetRsaCryptoServiceProvider(2048).ExportParameters(false);
            ex = Assert.Throws<Exception>(() => Parse(_platform.EbicsManager, signed, otherKey, out _, out _));
            Assert.Equal("Wrong SignatureValue", ex.Message);
        }

        [Fact]
        public void FileSignature_IsA005OverTheFileWithoutLineBreaks()
        {
            var key = _platform.CryptoManager.GetRsaCryptoServiceProvider(2048);
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "line1\r\nline2\n\x1a");
                var doc = _platform.CryptoManager.GetCryptoService().GetFileSignatureDataDoc(file, "PARTNER", "USER", key);

                var xml = System.Xml.Linq.XDocument.Parse(doc);
                System.Xml.Linq.XNamespace s001 = "http://www.ebics.org/S001";
                Assert.Equal("A005", xml.Descendants(s001 + "SignatureVersion").Single().Value);
                Assert.Equal("PARTNER", xml.Descendants(s001 + "PartnerID").Single().Value);
                var signature = Convert.FromBase64String(xml.Descendants(s001 + "SignatureValue").Single().Value);
                var p = key.ExportParameters(false);
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.ImportParameters(new RSAParameters { Modulus = p.Modulus, Exponent = p.Exponent });
                    Assert.True(rsa.VerifyData(Encoding.ASCII.GetBytes("line1line2"), "SHA256", signature));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task FileSegments_AnExactMultipleOfTheSegmentSizeEndsWithAFullSegment()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, new byte[2048]);
                int segments = await _platform.FileManager.GetNumSegments(file, 1024);
                Assert.Equal(2, segments);
                Assert.Equal(1024, (await _platform.FileManager.ReadFile(file, segments, 1024)).Length);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Aes_RoundTrip_AndWrongKeyFails()
        {
            var aes = _platform.CryptoManager.Aes();
            aes.Key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            aes.IV = new byte[16];
            aes.Padding = XPaddingMode.PKCS7;
            var plain = Encoding.UTF8.GetBytes("<Document>pain.001 order data</Document>");

            var cipher = aes.Encrypt(plain);
            Assert.Equal(XPaddingMode.PKCS7, aes.Padding);
            Assert.Equal(plain, aes.Decrypt(cipher));

            var other = _platform.CryptoManager.Aes();
            other.Key = Enumerable.Range(2, 32).Select(i => (byte)i).ToArray();
            other.IV = new byte[16];
            Assert.ThrowsAny<CryptographicException>(() => other.Decrypt(cipher));
        }

        [Fact]
        public void IsclntConfig_SectionValues_DefaultsAndWrites()
        {
            var config = _platform.ConfigManager;
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            try
            {
                Assert.Equal("none", config.GetProfileValue("790", "Fqdn", "none", file));

                File.WriteAllLines(file, new[] { "[8307]", "Fqdn=other.example", "[790]", "; comment", "OverwriteParameters = Y", "fqdn=test.example" });
                Assert.Equal("Y", config.GetProfileValue("790", "OverwriteParameters", "", file));
                Assert.Equal("test.example", config.GetProfileValue("790", "FQDN", "", file));
                Assert.Equal("", config.GetProfileValue("790", "StartDate", "", file));

                config.WriteProfileValue("790", "StartDate", "20240101", file);
                config.WriteProfileValue("790", "Fqdn", "new.example", file);
                config.WriteProfileValue("9999", "Depot0", "-", file);
                Assert.Equal("20240101", config.GetProfileValue("790", "StartDate", "", file));
                Assert.Equal("new.example", config.GetProfileValue("790", "Fqdn", "", file));
                Assert.Equal("other.example", config.GetProfileValue("8307", "Fqdn", "", file));
                Assert.Equal("-", config.GetProfileValue("9999", "Depot0", "", file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        private class FileResponse : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var content = new ByteArrayContent(Encoding.UTF8.GetBytes("<Document/>"));
                content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment") { FileName = Guid.NewGuid() + ".xml" };
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = content });
            }
        }

        [Fact]
        public async Task AvaloqIsoDownload_Dev2WithoutDownloadPath_ReturnsTheFile()
        {
            var command = new DownloadCommand(true) { Command = "CAMT053", COMMAND_URL = "http://bank.example/offlinetool/download/CAMT053",
                                                      Logger = _platform.LogManager.GetLogger("test") };
            var result = await command.ExecuteCommand(new HttpClient(new FileResponse()));
            Assert.Equal(200, result.StatusCode);
            Assert.Equal("<Document/>", Encoding.UTF8.GetString(result.FileList.Single().Content));
        }
    }
}
