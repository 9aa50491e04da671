using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocViewerImpl;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.Payments;
using Xunit;

namespace Sellaza.Welletro.DocumentHandler.Tests
{
    /// <summary>The HTML views and protocols take their labels from the part's string resources.</summary>
    public class ResourceTextsTests
    {
        [Fact]
        public void HtmlView_NamesThePaymentTypeOfAPostalAccountPayment()
        {
            var file = DocumentHandlerTests.WritePain001(80.00m, new Transaction
            {
                Currency = "CHF",
                Amount = 80.00m,
                ExecutionDate = new DateTime(2026, 12, 14),
                Debitor = new Party { Name = "Muster AG" },
                DebitorAccount = "CH5604835012345678009",
                DebitorAgent = new Agent { Bic = "UBSWCHZH80A" },
                Creditor = new Party { Name = "Verein Bern", Address = new PostalAddress { City = "Bern", Country = "CH" } },
                CreditorAccount = "CH1409000000800000022",
                EndToEndId = "E2E-80"
            });

            using (var html = new StreamReader(new DocViewer().ConvertToHtml(file)))
            {
                // Rewound before the reader's first read, while nothing is buffered yet, so
                // ReadToEnd gets the whole page whatever position the returned stream was left at.
                html.BaseStream.Position = 0;
                Assert.Contains("PC Transaction", html.ReadToEnd());
            }
        }

        [Fact]
        public void UploadProtocol_ExplainsTheBanksStatusCodes()
        {
            // The report writer is given the culture "de-CH". Both thread cultures are saved here
            // and restored in finally, so a culture set for the report cannot reach later tests on
            // this thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                var output = new MemoryStream();
                var writer = (IPaymentReportCallbacks)WriterFactory.GetWriterPaymentReport(FileFormat.APtkSellaza, output, "upload.xml", "de-CH");
                // This is a single bank response with ErrorCode 0 and FileStatus 0. The protocol
                // is read from the stream only after EndOfFile.
                writer.Record("<Response><FileID>42</FileID><ErrorCode>0</ErrorCode><FileStatus>0</FileStatus></Response>");
                writer.EndOfFile();

                // Decoded as UTF-8, so the "ü" in the expected sentence compares equal.
                var html = Encoding.UTF8.GetString(output.ToArray());
                Assert.Contains("Die Datei wurde übermittelt.", html);
                Assert.Contains("Keine Fehler, die Zahlungen werden verarbeitet.", html);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }

    /// <summary>Reading and converting files whose details are not all filled in.</summary>
    public class IncompleteDetailsTests
    {
        [Fact]
        public void Pain001_QrIbanWithUnstructuredReason_IsReportedAsMissingQrReference()
        {
            var file = DocumentHandlerTests.WritePain001(80.00m, new Transaction
            {
                Currency = "CHF",
                Amount = 80.00m,
                ExecutionDate = new DateTime(2026, 12, 14),
                Debitor = new Party { Name = "Muster AG" },
                DebitorAccount = "CH5604835012345678009",
                DebitorAgent = new Agent { Bic = "UBSWCHZH80A" },
                Creditor = new Party { Name = "Verein Bern", Address = new PostalAddress { City = "Bern", Country = "CH" } },
                CreditorAccount = "CH9300762011623852957",
                PaymentReason = new PaymentInformationUnstructured { Value = "Rechnung 42" },
                EndToEndId = "E2E-80"
            });
            // The writer refuses a QR-IBAN without a QR reference, but a received file may have one.
            var xml = Encoding.UTF8.GetString(file.ToArray()).Replace("CH9300762011623852957", "CH4431999123000889012");

            var read = DocumentHandlerTests.Read(DocumentHandlerTests.Text(xml));

            // Assert.Single also fails if the reader splits or drops the payment. The error must
            // be on that one payment.
            Assert.Contains(Assert.Single(read.Payments).ErrorList, e => e.Code == "E1221");
        }

        [Fact]
        public void Camt054ToIsr_EntryWithABatchOnlyDetail_WritesTheCredit()
        {
            // Adds an NtryRef and a bank transaction code to the entry. It also puts a details
            // block holding only a batch count ahead of the block that holds the transaction.
            var camt054 = DocumentHandlerTests.Camt054
                .Replace("<AcctSvcrRef>NTF-REF-1</AcctSvcrRef>", "<NtryRef>010001628</NtryRef><AcctSvcrRef>NTF-REF-1</AcctSvcrRef>"
                    + "<BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>")
                .Replace("<NtryDtls><TxDtls>", "<NtryDtls><Btch><NbOfTxs>1</NbOfTxs></Btch></NtryDtls><NtryDtls><TxDtls>");
            var file = DocumentHandlerTests.Text(camt054);
            var output = new MemoryStream();
            var writer = (Statements.IStatementCallbacks)WriterFactory.GetWriterStatement("ISR", output, null);

            ReaderFactory.GetReader(file, writer).ReadStream(file, true);

            // This is the NtryRef 010001628 followed by the 27-digit reference
            // 000000000000000000012345676. So the credit in the second details block is written
            // despite the batch-only first one.
            Assert.Contains("010001628000000000000000000012345676", Encoding.ASCII.GetString(output.ToArray()));
        }
    }
}
