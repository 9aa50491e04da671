using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Xunit;
using ZalroRix.Shared.FinancialBusinessFunctions.CWSPayNet;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using ZalroRix.Shared.FinancialBusinessFunctions.PayNet;

namespace ZalroRix.Shared.FinancialBusinessFunctions.Tests
{
    public class ExportTests
    {
        /// <summary>Collects the payments a reader reports.</summary>
        private class PaymentsRead : IPaymentCallbacks
        {
            public readonly List<Transaction> Payments = new List<Transaction>();
            public readonly List<Error> Errors = new List<Error>();
            public Total ReadTotal;

            public void Document(PaymentDocument d, byte[] data) { }
            public void Batch(PaymentBatchInformation b, byte[] data) { }
            public void EsrPayment(Transaction t, byte[] data) => Payments.Add(t);
            public void PcPayment(Transaction t, byte[] data) => Payments.Add(t);
            public void ChIntPayment(Transaction t, Enums.PaymentCountry c, byte[] data) => Payments.Add(t);
            public void IntPaymentSepa(Transaction t, byte[] data) => Payments.Add(t);
            public void MoneyOrder(Transaction t, byte[] data) => Payments.Add(t);
            public void ChequeOrder(Transaction t, byte[] data) => Payments.Add(t);
            public void Payment(Transaction t, byte[] data, bool? isSepa = null) => Payments.Add(t);
            public void Total(Total t, byte[] data) => ReadTotal = t;
            public void EndOfFile(List<Error> errorList = null) { if (errorList != null) Errors.AddRange(errorList); }
        }

        private static Transaction CreditTransfer(string iban, decimal amount) => new Transaction
        {
            Currency = "CHF",
            Amount = amount,
            ExecutionDate = new DateTime(2026, 12, 14),
            Debitor = new Party { Name = "Muster AG" },
            DebitorAccount = ImportTests.Iban1,
            DebitorAgent = new Agent { Bic = "UBSWCHZH80A" },
            Creditor = new Party { Name = "Lieferant GmbH", Address = new PostalAddress { City = "Bern", Country = "CH" } },
            CreditorAccount = iban,
            EndToEndId = "E2E-" + amount
        };

        /// <summary>The payment document as the payment component hands it over: its message id in the identifier.</summary>
        private static PaymentDocument Document() => new PaymentDocument
        {
            Identifier = new IdentifierPainDocument { MsgId = "MSG-1" }.Serialize(null),
            Initiator = new InitiatingParty { Name = "Muster AG" }
        };

        [Fact]
        public void Two_payments_exported_to_pain001_read_back_with_their_amounts_and_total()
        {
            var output = new MemoryStream();
            var handler = new ExportPain001Handler(output);
            handler.Document(Document(), null);
            handler.Payment(CreditTransfer(ImportTests.Iban2, 100.25m), null);
            handler.Payment(CreditTransfer("CH3908704016075473007", 250.50m), null);
            handler.Total(new Total { NumberOfTransactions = 2, TotalAmount = 350.75m }, null);
            handler.EndOfFile();

            var file = new MemoryStream(output.ToArray());
            var type = ReaderFactory.GetFileType(file);
            Assert.Equal(FileFormat.PAIN001, type.Format);
            var read = new PaymentsRead();
            ReaderFactory.GetReader(type, read).ReadStream(file, true);

            Assert.Empty(read.Errors);
            Assert.Equal(new[] { 100.25m, 250.50m }, read.Payments.Select(p => p.Amount));
            Assert.Equal(new[] { ImportTests.Iban2, "CH3908704016075473007" }, read.Payments.Select(p => p.CreditorAccount.Replace(" ", "")));
            Assert.Equal(350.75m, read.ReadTotal.TotalAmount);
        }

        [Fact]
        public void Pain001_export_refuses_a_total_that_does_not_match_the_payments()
        {
            var handler = new ExportPain001Handler(new MemoryStream());
            handler.Document(Document(), null);
            handler.Payment(CreditTransfer(ImportTests.Iban2, 100.25m), null);

            Assert.ThrowsAny<Exception>(() => handler.Total(new Total { NumberOfTransactions = 1, TotalAmount = 999m }, null));
        }

        [Fact]
        public void PayNet_shipment_whose_content_cannot_be_fetched_has_an_unknown_status()
        {
            // Under Mono the web service client puts System.Web's configuration in place, after which the test host's own
            // sections read as missing; the data layer's connection section is read first, as the program does at its start.
            Assert.NotEmpty(EntitySpaces.Interfaces.esConfigSettings.ConnectionInfo.Default);
            // nothing listens on port 1: the content call fails
            var payNet = new PayNetCSPConnectionRequest { ServiceUrl = "http://127.0.0.1:1/DWS" };
            payNet.connection.list = new[] { new ShipmentListMsgReplyShipment { ShipmentID = "S1" } };

            Assert.True(payNet.getShipmentListStatus(new Authorization(), 0));
            Assert.Equal("-1", payNet.MessageGetShipmentListStatus);
            Assert.NotEmpty(payNet.getContent(out string xml, "S1", "T1", new Authorization()).Message);
            Assert.Equal("", xml);
        }
    }
}
