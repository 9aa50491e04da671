using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Xunit;

namespace ZalroRix.Utilities.Tests
{
    public class AccountStatementsTests
    {
        /// <summary>
        /// This matches the encoding declared in the statement's XML header and is also used for
        /// the tar entry names.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        // Opening balance 1000.00 (LST), then a day (LNE) closing at 1150.50: credit 200.50 and debit 50.00, each with its picture.
        private static string Statement(string pictureReference) =>
            "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" +
            "<IC xmlns:PF=\"http://www.post.ch/xml\"><KONAUS>" +
            "<DTM><C507><D_2005 Value=\"194\"/><D_2380>20260301</D_2380></C507></DTM>" +
            "<DTM><C507><D_2005 Value=\"206\"/><D_2380>20260331</D_2380></C507></DTM>" +
            "<DTM><C507><D_2005 Value=\"202\"/><D_2380>20260401</D_2380></C507></DTM>" +
            "<SG2><FII><C078><D_3192>CH1409000000800000022</D_3192><D_3194>800000022</D_3194><D_6345 Value=\"CHF\"/><D_3193>POFICHBEXXX</D_3193></C078><PF:D_5388>Privatkonto</PF:D_5388></FII></SG2>" +
            "<SG3><NAD><D_3035 Value=\"HQ\"/><C058><D_3124>Muster AG</D_3124></C058></NAD></SG3>" +
            "<SG4><LIN><PF:D_0805 Value=\"LST\"/></LIN><SG5><MOA><C516><D_5025 Value=\"315\"/><D_5004>1000.00</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA></SG5></SG4>" +
            "<SG4><LIN><PF:D_0805 Value=\"LNE\"/></LIN><VALNEREL><C108><D_4440>Buchungen</D_4440></C108></VALNEREL>" +
            "<SG5><DTM><C507><D_2005 Value=\"202\"/><D_2380>20260302</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"343\"/><D_5004>1150.50</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA></SG5>" +
            "<SG6><DTM><C507><D_2005 Value=\"209\"/><D_2380>20260302</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"210\"/><D_5004>200.50</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA>" +
            "<VALNEREL><C108><D_4440>Zahlung Meier</D_4440></C108></VALNEREL><RFF><C506><D_1153 Value=\"ZZZ\"/><D_1154>" + pictureReference + "</D_1154></C506></RFF></SG6>" +
            "<SG6><DTM><C507><D_2005 Value=\"209\"/><D_2380>20260302</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"211\"/><D_5004>50.00</D_5004></C516><PF:D_5003>-</PF:D_5003></MOA>" +
            "<VALNEREL><C108><D_4440>Miete</D_4440></C108></VALNEREL><RFF><C506><D_1153 Value=\"ZZZ\"/><D_1154>scan0002</D_1154></C506></RFF></SG6>" +
            "</SG4></KONAUS></IC>";

        /// <summary>
        /// Builds a gzip-compressed tar archive in memory from the given files.
        /// </summary>
        private static byte[] TarGz(params (string name, byte[] content)[] files)
        {
            MemoryStream memoryStream = new MemoryStream();
            using (TarOutputStream tar = new TarOutputStream(new GZipOutputStream(memoryStream), Latin1))
            {
                foreach (var file in files)
                {
                    TarEntry entry = TarEntry.CreateTarEntry(file.name);
                    // The size goes into the tar header, so it must be set before PutNextEntry.
                    entry.Size = file.content.Length;
                    tar.PutNextEntry(entry);
                    tar.Write(file.content, 0, file.content.Length);
                    tar.CloseEntry();
                }
            }
            // This is read only after the using block: disposing the tar stream finishes the gzip
            // trailer, and ToArray still works on a closed MemoryStream.
            return memoryStream.ToArray();
        }

        /// <summary>
        /// One delivery is the statement plus two four-byte pictures. The reference only changes
        /// the first booking's picture; the second always refers to scan0002.
        /// </summary>
        private static byte[] Delivery(string pictureReference) =>
            TarGz(("ACC_200_20260401.xml", Latin1.GetBytes(Statement(pictureReference))),
                ("scan0001.tif", new byte[] { 0x49, 0x49, 0x2A, 0x00 }), ("scan0002.tif", new byte[] { 0x49, 0x49, 0x2A, 0x01 }));

        [Fact]
        public void PostFinanceStatementInTarGzIsConverted()
        {
            XmlDocument xml;
            string errorMessage;
            Assert.True(new AccountStatements.AccountStatements().ExecuteDataConversion(new List<byte[]> { Delivery("scan0001") }, out xml, out errorMessage), errorMessage);

            Assert.Equal("AccountStatements", xml.SelectSingleNode("/Data/TransactionType/@Type").Value);
            Assert.Equal("800000022", xml.SelectSingleNode("/Data/TransactionType/Account/AccountInfo/ClientAccountNumber").InnerText);
            XmlNodeList transactions = xml.SelectNodes("/Data/TransactionType/Account/Transactions/Transaction");
            // The debit carries the "-" sign element, so it comes out negative.
            Assert.Equal(new[] { "200.50", "-50.00" }, transactions.Cast<XmlNode>().Select(t => t["Amount"].InnerText));
            // The opening balance sits on the first booking and the closing balance on the last:
            // 1000.00 + 200.50 - 50.00 = 1150.50.
            Assert.Equal("1000.00", transactions[0].SelectSingleNode("OpeningBalance/Balance").InnerText);
            Assert.Equal("1150.50", transactions[1].SelectSingleNode("ClosingBalance/Balance").InnerText);
            // Each picture is found by its reference plus ".tif" in the same archive.
            Assert.Equal(new[] { "scan0001.tif", "scan0002.tif" }, transactions.Cast<XmlNode>().Select(t => t.SelectSingleNode("Picture/Name").InnerText));
            // The value 20260302 is written as dd.MM.yyyy.
            Assert.Equal("02.03.2026", transactions[0].SelectSingleNode("BookingDate/Date").InnerText);

            // A fresh archive stream is used, and the start date is the 1 March date of the
            // statement header.
            AccountStatements.PostFinanceXmlInfo info = Assert.Single(new AccountStatements.AccountStatements().GetListPostFinanceXmlInfo(new MemoryStream(Delivery("scan0001"))));
            Assert.Equal("800000022", info.AccountNumber);
            Assert.Equal(new System.DateTime(2026, 3, 1), info.StartDate);
            Assert.Equal(2, info.ListPicture.Count);
        }

        [Fact]
        public void SwiftTextIsConvertedThroughTheSwiftMessageReader()
        {
            XmlDocument xml;
            string errorMessage;
            // A closing balance of 1150,50 makes the first statement add up. Both statements
            // together give three bookings.
            byte[] mt940 = Latin1.GetBytes(SwiftMessageTests.Mt940.Replace("{0}", "1150,50"));
            Assert.True(new AccountStatements.AccountStatements().ExecuteDataConversion(new List<byte[]> { mt940 }, out xml, out errorMessage), errorMessage);

            Assert.Equal(3, xml.SelectNodes("/Data/TransactionType/Account/Transactions/Transaction").Count);
        }

        [Fact]
        public void MissingPictureOrUnknownContentFailsTheConversion()
        {
            XmlDocument xml;
            string errorMessage;
            // scan0003 is not in the archive, so the whole conversion fails and no document is
            // returned.
            Assert.False(new AccountStatements.AccountStatements().ExecuteDataConversion(new List<byte[]> { Delivery("scan0003") }, out xml, out errorMessage));
            Assert.Null(xml);

            // Text that is neither an archive nor a SWIFT message is rejected with a message.
            Assert.False(new AccountStatements.AccountStatements().ExecuteDataConversion(new List<byte[]> { Latin1.GetBytes("no statement") }, out xml, out errorMessage));
            Assert.NotNull(errorMessage);
        }
    }
}
