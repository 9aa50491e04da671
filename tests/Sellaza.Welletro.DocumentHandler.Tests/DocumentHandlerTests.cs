using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocViewerImpl;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Statements;
using Xunit;
using Error = Sellaza.Welletro.DocumentHandler.DataContracts.Error;

namespace Sellaza.Welletro.DocumentHandler.Tests
{
    /// <summary>
    /// Records what a reader reports through the callback interfaces.
    /// </summary>
    public class Recorder : IPaymentCallbacks, IPaymentInfo, IStatementCallbacks, IIsrCallbacks, IPaymentReportCallbacks, IEDocumentCallbacks, IDirectDebitCallbacks
    {
        public readonly List<Transaction> Payments = new List<Transaction>();
        public readonly List<Movement> Movements = new List<Movement>();
        public readonly List<AccountStatement> Statements = new List<AccountStatement>();
        public readonly List<IsrRecord> IsrRecords = new List<IsrRecord>();
        public readonly List<PaymentGroupReport> Groups = new List<PaymentGroupReport>();
        public readonly List<Attachment> Attachments = new List<Attachment>();
        public readonly List<TransactionDirectDebit> Invoices = new List<TransactionDirectDebit>();
        public readonly List<Error> Errors = new List<Error>();
        public readonly List<StatementDocument> StatementDocuments = new List<StatementDocument>();
        public Total ReadTotal;
        public IsrTotalRecord IsrTotal;
        public bool Ended;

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

        public void EndOfFile(List<Error> errorList = null)
        {
            Ended = true;
            if (errorList != null) Errors.AddRange(errorList);
        }

        public string SenderId(PaymentDocument d) => "SENDER";
        public string DtaId(Transaction t) => "DTAID";
        public string MsgId(PaymentDocument d) => "MSG-1";
        public string ClearingNumber(string bic, bool headQuarter) => null;
        public string Bic(string clearingnumber, bool headQuarter) => null;
        public void WriteIdentifierDocument(string value) { }
        public void WriteIdentifierTransaction(string value) { }

        public void Document(StatementDocument d, byte[] header, byte[] trailer) => StatementDocuments.Add(d);
        public void Statement(AccountStatement sta, byte[] data) => Statements.Add(sta);
        public void AccountReport(AccountStatement rpt, byte[] data) => Statements.Add(rpt);
        public void CreditDebitNotification(AccountStatement n, byte[] data) => Statements.Add(n);
        public void Movement(Movement mov, byte[] data) => Movements.Add(mov);
        public void MovementDetails(MovementDetails det, byte[] data) { }
        public int BcNrFromSwift(string swift) => 0;
        public Attachment FindPictureByReference(string reference, string[] extensions) => null;

        public void Document(Document d, byte[] data) { }
        public void Record(IsrRecord r, byte[] data) => IsrRecords.Add(r);
        public void TotalRecord(IsrTotalRecord rTot, byte[] data) => IsrTotal = rTot;

        public void Document(PaymentReportDocument d, byte[] data) { }
        public void Group(PaymentGroupReport g, byte[] data) => Groups.Add(g);
        public void Payment(PaymentReport p, byte[] data) { }
        public void Record(string record) { }

        public void Document(EDocument d) { }
        public void Attachment(Attachment a) => Attachments.Add(a);

        public void Document(DirectDebitDocument d, byte[] data) { }
        public void Batch(DirectDebitBatchInformation b, byte[] data) { }
        public void Invoice(TransactionDirectDebit t, byte[] data) => Invoices.Add(t);
    }

    public class DocumentHandlerTests
    {
        internal static MemoryStream Text(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        /// <summary>Reads a file the way the callers do: detect the type, then let the matching reader report.</summary>
        internal static Recorder Read(Stream file)
        {
            var recorder = new Recorder();
            var reader = ReaderFactory.GetReader(file, recorder);
            Assert.NotNull(reader);
            reader.ReadStream(file, true);
            return recorder;
        }

        private static Transaction CreditTransfer(string iban, decimal amount) => new Transaction
        {
            Currency = "CHF",
            Amount = amount,
            ExecutionDate = new DateTime(2026, 12, 14),
            Debitor = new Party { Name = "Muster AG" },
            DebitorAccount = "CH5604835012345678009",
            DebitorAgent = new Agent { Bic = "UBSWCHZH80A" },
            Creditor = new Party { Name = "Lieferant GmbH", Address = new PostalAddress { City = "Bern", Country = "CH" } },
            CreditorAccount = iban,
            EndToEndId = "E2E-" + amount
        };

        internal static MemoryStream WritePain001(decimal announcedTotal, params Transaction[] transactions)
        {
            var output = new MemoryStream();
            var writer = (IPaymentCallbacks)WriterFactory.GetWriterPayment("PAIN001", output, null, new Recorder());
            writer.Document(new PaymentDocument { Initiator = new InitiatingParty { Name = "Muster AG" } });
            foreach (var t in transactions)
                writer.Payment(t, null);
            writer.Total(new Total { NumberOfTransactions = transactions.Length, TotalAmount = announcedTotal });
            writer.EndOfFile();
            return new MemoryStream(output.ToArray());
        }

        [Fact]
        public void Pain001_WrittenFile_ReadsBackAmountsIbansAndCount()
        {
            var file = WritePain001(350.75m, CreditTransfer("CH9300762011623852957", 100.25m), CreditTransfer("CH5604835012345678009", 250.50m));

            var type = ReaderFactory.GetFileType(file);
            Assert.Equal(FileFormat.PAIN001, type.Format);
            var read = Read(file);

            Assert.Empty(read.Errors);
            Assert.Equal(new[] { 100.25m, 250.50m }, read.Payments.Select(p => p.Amount));
            Assert.Equal(new[] { "CH9300762011623852957", "CH5604835012345678009" }, read.Payments.Select(p => p.CreditorAccount.Replace(" ", "")));
            Assert.Equal(2, read.ReadTotal.NumberOfTransactions);
            Assert.Equal(350.75m, read.ReadTotal.TotalAmount);
        }

        [Fact]
        public void Pain001_TransactionWithExchangeRate_ReadsRate()
        {
            var xml = Encoding.UTF8.GetString(WritePain001(100.25m, CreditTransfer("CH9300762011623852957", 100.25m)).ToArray());
            var withRate = xml.Replace("</Amt>", "</Amt><XchgRateInf><UnitCcy>EUR</UnitCcy><XchgRate>1.05</XchgRate></XchgRateInf>");
            Assert.NotEqual(xml, withRate);

            var read = Read(Text(withRate));

            Assert.Empty(read.Errors);
            Assert.Equal(1.05m, Assert.Single(read.Payments).ExchangeRate);
        }

        [Fact]
        public void Pain001_WriterRefusesWrongTotal_ReaderReportsWrongControlSum()
        {
            Assert.ThrowsAny<Exception>(() => WritePain001(999m, CreditTransfer("CH9300762011623852957", 100.25m)));

            var xml = Encoding.UTF8.GetString(WritePain001(100.25m, CreditTransfer("CH9300762011623852957", 100.25m)).ToArray());
            var tampered = xml.Replace("<CtrlSum>100.25</CtrlSum>", "<CtrlSum>100.20</CtrlSum>");
            Assert.NotEqual(xml, tampered);

            var read = Read(Text(tampered));
            Assert.Contains(read.Errors, e => e.Code == "E1008");
        }

        [Fact]
        public void Pain001_CreditorBirthDateAndPlace_ReadBack()
        {
            var payment = CreditTransfer("CH9300762011623852957", 100.25m);
            payment.Creditor.Id = new PrivateIdentification { BirthDate = new DateTime(1980, 5, 17), CityOfBirth = "Bern", CountryOfBirth = "CH" };

            var read = Read(WritePain001(100.25m, payment));

            Assert.Empty(read.Errors);
            var id = Assert.IsType<PrivateIdentification>(Assert.Single(read.Payments).Creditor.Id);
            Assert.Equal(new DateTime(1980, 5, 17), id.BirthDate);
            Assert.Equal("Bern", id.CityOfBirth);
            Assert.Equal("CH", id.CountryOfBirth);
        }

        [Fact]
        public void Pain001De_BatchUltimateDebtorAndChargeBearer_ReachTransactionsWithoutTheirOwn()
        {
            const string xml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.001.003.03""><CstmrCdtTrfInitn>
  <GrpHdr><MsgId>MSG-1</MsgId><CreDtTm>2026-12-01T10:00:00</CreDtTm><NbOfTxs>1</NbOfTxs></GrpHdr>
  <PmtInf><PmtInfId>PMT-1</PmtInfId><PmtMtd>TRF</PmtMtd><ReqdExctnDt>2026-12-14</ReqdExctnDt><Dbtr><Nm>Muster AG</Nm></Dbtr>
    <UltmtDbtr><Nm>Muster Holding</Nm></UltmtDbtr><ChrgBr>DEBT</ChrgBr>
    <CdtTrfTxInf><PmtId><EndToEndId>E2E-1</EndToEndId></PmtId><Amt><InstdAmt Ccy=""EUR"">100.25</InstdAmt></Amt>
      <Cdtr><Nm>Lieferant GmbH</Nm></Cdtr><CdtrAcct><Id><IBAN>DE89370400440532013000</IBAN></Id></CdtrAcct></CdtTrfTxInf>
  </PmtInf></CstmrCdtTrfInitn></Document>";
            var recorder = new Recorder();

            ReaderFactory.GetReaderPayment(FileFormat.PAIN001_DE, recorder).ReadStream(Text(xml), true);

            Assert.Empty(recorder.Errors);
            var payment = Assert.Single(recorder.Payments);
            Assert.Equal("Muster Holding", payment.UltimateDebitor?.Name);
            Assert.Equal(Enums.Expenses.Our, payment.ChargeBearer);
        }

        internal const string Camt053 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.053.001.04"">
  <BkToCstmrStmt>
    <GrpHdr><MsgId>STMT-MSG-1</MsgId><CreDtTm>2026-12-01T10:00:00</CreDtTm></GrpHdr>
    <Stmt>
      <Id>STMT-1</Id><ElctrncSeqNb>1</ElctrncSeqNb><CreDtTm>2026-12-01T10:00:00</CreDtTm>
      <Acct><Id><IBAN>CH9300762011623852957</IBAN></Id><Ccy>CHF</Ccy></Acct>
      <Bal><Tp><CdOrPrtry><Cd>OPBD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">1000.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-11-30</Dt></Dt></Bal>
      <Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=""CHF"">1150.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2026-12-01</Dt></Dt></Bal>
      <Ntry><Amt Ccy=""CHF"">250.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-01</Dt></BookgDt><ValDt><Dt>2026-12-01</Dt></ValDt><AcctSvcrRef>REF-1</AcctSvcrRef></Ntry>
      <Ntry><Amt Ccy=""CHF"">100.00</Amt><CdtDbtInd>DBIT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-01</Dt></BookgDt><ValDt><Dt>2026-12-01</Dt></ValDt><AcctSvcrRef>REF-2</AcctSvcrRef></Ntry>
    </Stmt>
  </BkToCstmrStmt>
</Document>";

        [Fact]
        public void Camt053_ReadsStatementBalancesAndEntries()
        {
            var read = Read(Text(Camt053));

            Assert.Empty(read.Errors);
            var statement = Assert.Single(read.Statements);
            Assert.Equal("CH9300762011623852957", statement.Acc.IBAN);
            Assert.Equal(2, statement.Balances.Count);
            Assert.Equal(new[] { 250.50m, -100.00m }, read.Movements.Select(m => m.Amount));
        }

        internal const string Camt054 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.054.001.04"">
  <BkToCstmrDbtCdtNtfctn>
    <GrpHdr><MsgId>NTF-MSG-1</MsgId><CreDtTm>2026-12-02T08:00:00</CreDtTm></GrpHdr>
    <Ntfctn>
      <Id>NTF-1</Id><CreDtTm>2026-12-02T08:00:00</CreDtTm>
      <Acct><Id><IBAN>CH9300762011623852957</IBAN></Id></Acct>
      <Ntry><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2026-12-02</Dt></BookgDt><ValDt><Dt>2026-12-02</Dt></ValDt><AcctSvcrRef>NTF-REF-1</AcctSvcrRef>
        <NtryDtls><TxDtls><Refs><EndToEndId>E2E-75</EndToEndId></Refs><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd>
          <BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
          <RltdPties><Dbtr><Nm>Kunde AG</Nm></Dbtr></RltdPties><RltdDts><AccptncDtTm>2026-12-01T12:00:00</AccptncDtTm></RltdDts>
          <RmtInf><Strd><CdtrRefInf><Ref>000000000000000000012345676</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls>
      </Ntry>
    </Ntfctn>
  </BkToCstmrDbtCdtNtfctn>
</Document>";

        [Fact]
        public void Camt054_ReadsNotificationEntry()
        {
            var read = Read(Text(Camt054));

            Assert.Empty(read.Errors);
            Assert.Single(read.Statements);
            Assert.Equal(75.25m, Assert.Single(read.Movements).Amount);
        }

        [Fact]
        public void StatementCollector_NotificationFile_ForwardsItsDocument()
        {
            var recorder = new Recorder();
            var collector = (IStatementCallbacks)Activator.CreateInstance(
                typeof(ReaderFactory).Assembly.GetType("Sellaza.Welletro.DocumentHandler.Helper.StatementCollector"), recorder);

            ReaderFactory.GetReaderStatement(FileFormat.CAMT054, collector).ReadStream(Text(Camt054), true);

            Assert.Single(recorder.StatementDocuments);
            Assert.Single(recorder.Statements);
        }

        [Fact]
        public void Camt_WrongFormatForReader_IsReportedNotRead()
        {
            // A statement handed to the pain.001 reader fails its schema check.
            var recorder = new Recorder();
            ReaderFactory.GetReaderPayment(FileFormat.PAIN001, recorder).ReadStream(Text(Camt053), true);

            Assert.Empty(recorder.Payments);
            Assert.NotEmpty(recorder.Errors);
        }

        [Fact]
        public void Mt940_ReadsStatementAndMovements()
        {
            var mt940 = string.Join("\r\n",
                ":20:STMT1",
                ":25:CH9300762011623852957",
                ":28C:1/1",
                ":60F:C261130CHF1000,00",
                ":61:2612011201C250,50NTRFNONREF",
                ":86:Zahlung Lieferant",
                ":61:2612011201D100,00NTRFNONREF",
                ":86:Belastung",
                ":62F:C261201CHF1150,50",
                "-");

            Assert.Equal(FileFormat.MT940, ReaderFactory.GetFileType(Text(mt940)).Format);
            var read = Read(Text(mt940));

            Assert.Empty(read.Errors);
            Assert.Single(read.Statements);
            Assert.Equal(new[] { 250.50m, -100.00m }, read.Movements.Select(m => m.Amount));
        }

        internal const string Pain002 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd"">
  <CstmrPmtStsRpt>
    <GrpHdr><MsgId>STS-1</MsgId><CreDtTm>2026-12-03T09:00:00</CreDtTm></GrpHdr>
    <OrgnlGrpInfAndSts><OrgnlMsgId>MSG-1</OrgnlMsgId><OrgnlMsgNmId>pain.001.001.03.ch.02</OrgnlMsgNmId><OrgnlNbOfTxs>2</OrgnlNbOfTxs><OrgnlCtrlSum>350.75</OrgnlCtrlSum><GrpSts>RJCT</GrpSts></OrgnlGrpInfAndSts>
  </CstmrPmtStsRpt>
</Document>";

        [Fact]
        public void Pain002_ReadsGroupStatus()
        {
            var read = Read(Text(Pain002));

            Assert.Empty(read.Errors);
            var group = Assert.Single(read.Groups);
            Assert.Equal("MSG-1", group.MessageIdentification);
            Assert.Equal(Enums.TransactionGroupStatusCode.Rejected, group.GroupStatus);
            Assert.Equal(350.75m, group.TotalAmount);
        }

        // ISR record: code 3, participant 9, reference 27, amount in cents 10, post reference 10, three dates, rest.
        internal const string IsrCredit = "002" + "010001628" + "000000000000000000012345676" + "0000012550" + "0000000001" + "261201" + "261201" + "261202" + "000000000" + "0" + "         " + "0000";
        internal const string IsrTotal = "999" + "010001628" + "999999999999999999999999999" + "000000012550" + "000000000001" + "261202" + "000000000" + "000000000" + "             ";

        [Fact]
        public void Isr_ReadsRecordsAndTotal()
        {
            var file = IsrCredit + "\r\n" + IsrTotal + "\r\n";

            Assert.Equal(FileFormat.ISR, ReaderFactory.GetFileType(Text(file)).Format);
            var read = Read(Text(file));

            var record = Assert.Single(read.IsrRecords);
            Assert.Equal(125.50m, record.Amount);
            Assert.Equal("000000000000000000012345676", record.Reference);
            Assert.Equal(1, read.IsrTotal.TransactionCount);
        }

        [Fact]
        public void Isr_BadReferenceCheckDigit_IsNotTakenForIsr()
        {
            var badReference = IsrCredit.Replace("000000000000000000012345676", "000000000000000000012345677");

            Assert.NotEqual(FileFormat.ISR, ReaderFactory.GetFileType(Text(badReference + "\r\n" + IsrTotal + "\r\n")).Format);
        }

        [Fact]
        public void Dta_SegmentsOnCrlfLines_ReadsEveryPayment()
        {
            var output = new MemoryStream();
            var writer = (IPaymentCallbacks)WriterFactory.GetWriterPayment("DTA", output, null, new Recorder());
            writer.Document(new PaymentDocument { Initiator = new InitiatingParty { Name = "Muster AG" } });
            writer.ChIntPayment(CreditTransfer("CH9300762011623852957", 100.25m), Enums.PaymentCountry.HomeCountry, null);
            writer.ChIntPayment(CreditTransfer("CH5604835012345678009", 250.50m), Enums.PaymentCountry.HomeCountry, null);
            writer.Total(new Total { NumberOfTransactions = 2, TotalAmount = 350.75m });
            writer.EndOfFile();
            // The 128-character segments, one per CRLF line.
            var dta = Encoding.UTF8.GetString(output.ToArray()).TrimStart('\uFEFF');
            var lines = string.Concat(Enumerable.Range(0, dta.Length / 128).Select(i => dta.Substring(i * 128, 128) + "\r\n"));

            var read = Read(Text(lines));

            Assert.Empty(read.Errors);
            Assert.Equal(new[] { 100.25m, 250.50m }, read.Payments.Select(p => p.Amount));
        }

        /// <summary>An 839-character DALDERIO direct debit record (transaction 47) with the given values at their offsets.</summary>
        private static string DalderioDdRecord(string reference, string amountInCents)
        {
            var rec = new StringBuilder(new string(' ', 839));
            void Put(int offset, string value) { rec.Remove(offset, value.Length); rec.Insert(offset, value); }
            Put(0, "MANDAT-1"); Put(35, "MSG-1"); Put(70, "036"); Put(73, "261215"); Put(105, "47");
            Put(120, "CHF"); Put(123, amountInCents); Put(157, "AB" + reference); Put(192, "Kunde AG");
            Put(332, reference); Put(367, "CH12ZZZ00000012345"); Put(402, "DALDERIO");
            Put(437, "CH9300762011623852957"); Put(650, "CH5604835012345678009"); Put(685, "Verein Muster");
            return rec.ToString();
        }

        [Fact]
        public void DalderioDd_RecordsOnSeparateLines_ReadsEveryRecord()
        {
            var file = DalderioDdRecord("REF-1", "0000000012550") + "\r\n" + DalderioDdRecord("REF-2", "0000000020000") + "\r\n";
            var recorder = new Recorder();

            ReaderFactory.GetReaderDirectDebit(FileFormat.DalderioDD, recorder).ReadStream(Text(file), true);

            Assert.Empty(recorder.Errors);
            Assert.Equal(new[] { 125.50m, 200.00m }, recorder.Invoices.Select(i => i.Amount));
            Assert.Equal(2, recorder.ReadTotal.NumberOfTransactions);
        }

        [Fact]
        public void ZipContainer_EachEntryBecomesAnAttachment()
        {
            var zipped = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.AddEntry("Kontoauszug.txt", Encoding.ASCII.GetBytes("Auszug"));
                zip.AddEntry("Belege.csv", Encoding.ASCII.GetBytes("1;2;3"));
                zip.Save(zipped);
            }
            zipped.Position = 0;

            var type = ReaderFactory.GetFileTypeEDocument(zipped);
            Assert.Equal(FileFormatGroup.EDocument, type.Group);
            var recorder = new Recorder();
            ReaderFactory.GetReaderEDocument(FileFormat.DefaultMessageHandler, recorder).ReadStream(zipped, true);

            Assert.Empty(recorder.Errors);
            Assert.Equal(new[] { "Kontoauszug.txt", "Belege.csv" }, recorder.Attachments.Select(a => a.Filename));
            Assert.Equal("Auszug", Encoding.UTF8.GetString(recorder.Attachments[0].Content));
        }

        [Fact]
        public void HtmlView_ShowsPaymentFile()
        {
            var file = WritePain001(250.50m, CreditTransfer("CH9300762011623852957", 250.50m));

            using (var html = new StreamReader(new DocViewer().ConvertToHtml(file)))
            {
                html.BaseStream.Position = 0;
                var text = html.ReadToEnd();

                Assert.Contains("Lieferant GmbH", text);
                Assert.Contains("250.50", text);
            }
        }
    }
}
