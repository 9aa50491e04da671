using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using WebStampInterface;
using Xunit;

namespace ComClients.Tests
{
    public class WebStampTests
    {
        private const string Envelope = "<soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'><soap:Body>{0}</soap:Body></soap:Envelope>";

        private static void WriteSettings(string url)
        {
            string settings = Path.Combine(Path.GetDirectoryName(typeof(WebStamp).Assembly.Location), "WebStampSettings.sellaza");
            File.Delete(settings);
            Kernel32.WritePrivateProfileString("WebStamp", "URL", url, settings);
            Kernel32.WritePrivateProfileString("WebStamp", "APPID", "SELLAZA-TEST", settings);
            Kernel32.WritePrivateProfileString("Products", "Product001", "2001", settings);
            Kernel32.WritePrivateProfileString("Products", "Product002", "none", settings);
            Kernel32.WritePrivateProfileString("Products", "Product003", "2003", settings);
        }

        [Fact]
        public void OrderPreviewSendsTheAddressesToTheSettingsUrlAndReturnsTheStamp()
        {
            string response = string.Format(Envelope,
                "<new_order_previewResponse xmlns='https://webstamp.post.ch/wsws/soap/v6'><new_order_previewResult xmlns=''><stamps><item>" +
                "<print_data>iVBORw0KGgo=</print_data><image_width_px>120</image_width_px><image_height_px>80</image_height_px>" +
                "</item></stamps></new_order_previewResult></new_order_previewResponse>");
            using (SoapListener service = new SoapListener(response))
            {
                WriteSettings(service.Url);
                WebStamp webStamp = new WebStamp();

                int result = webStamp.OrderStamp5(true, "user", "secret", "it", "Muster AG", "Buchhaltung", "Herr", "Meier", "Hans",
                    "Bahnhofstrasse 1", "Postfach", "8001", "Zürich", "K-42", "Sender GmbH", "Seeweg 2", "3000", "Bern", 1001,
                    out string message, out string exception, out string image64, out int width, out int height);

                Assert.Equal(1, webStamp.IsTestMode());
                Assert.Equal(service.Url, webStamp.GetURL(6));
                Assert.True(result == 1, exception);
                Assert.Equal("iVBORw0KGgo=", image64);
                Assert.Equal(120, width);
                Assert.Equal(80, height);
                string body = service.RequestBody;
                Assert.Contains("<application>SELLAZA-TEST</application><language>it</language><userid>user</userid><password>" + Md5Hex("secret") + "</password><encryption_type>md5</encryption_type>", body);
                Assert.Contains("<product>1001</product>", body);
                Assert.Contains("<file_type>png</file_type><print_zone>2</print_zone>", body);
                Assert.Contains("<sender><organization>Sender GmbH</organization><lastname>Sender GmbH</lastname><street>Seeweg 2</street><zip>3000</zip><city>Bern</city></sender>", body);
                Assert.Contains("<title>Herr</title><firstname>Hans</firstname><lastname>Meier</lastname><organization>Muster AG</organization>", body);
                Assert.Contains("<city>Zürich</city><reference>K-42</reference>", body);
            }
        }

        [Fact]
        public void GetProductsKeepsOnlyTheProductsListedInTheSettings()
        {
            string response = string.Format(Envelope,
                "<get_productsResponse xmlns='https://webstamp.post.ch/wsws/soap/v6'><get_productsResult xmlns=''>" +
                "<item><number>1</number><name>A-Post</name><size_din>C5</size_din><post_product_number>2001</post_product_number></item>" +
                "<item><number>2</number><name>B-Post</name><size_din>C5</size_din><post_product_number>2002</post_product_number></item>" +
                "<item><number>3</number><name>Einschreiben</name><size_din>C4</size_din><post_product_number>2003</post_product_number></item>" +
                "</get_productsResult></get_productsResponse>");
            using (SoapListener service = new SoapListener(response))
            {
                WriteSettings(service.Url);

                int count = new WebStamp().GetProducts5("user", "secret", "fr", out string message, out string exception, out string products);

                Assert.True(count == 2, exception);
                Assert.Equal("A-Post|1|C5\nEinschreiben|3|C4\n", products);
                Assert.Contains("<get_products xmlns=\"https://webstamp.post.ch/wsws/soap/v6\"><args xmlns=\"\"><identification><application>SELLAZA-TEST</application><language>fr</language>", service.RequestBody);
            }
        }

        private static string Md5Hex(string text)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }
    }
}
