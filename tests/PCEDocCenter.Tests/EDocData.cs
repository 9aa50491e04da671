using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Tests.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Tests
{
    /// <summary>
    /// A mandator with a PostFinance and a bank account on a fresh copy of the template databases, the e-document
    /// center licensed, the storage type chosen (database only), and the files a user gets from PostFinance and the
    /// bank: a statement archive (as*.tar.gz), PDFs named as PostFinance names them, a camt.054 of ESR credits.
    /// </summary>
    internal sealed class EDocData : MandatorData
    {
        internal const string PfIban = "CH1409000000800000022";
        internal const string Iban = "CH9300762011623852957";
        /// <summary>
        /// Latin-1, because the statement XML declares ISO-8859-1 and the tar entry names are
        /// written with it. The bytes must match the XML's own declaration.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        /// <summary>
        /// This is the first day of the previous month, so the statement always covers a whole
        /// month that has passed. It is computed once per run, so a run that crosses a month's end
        /// keeps the old month.
        /// </summary>
        internal static readonly DateTime LastMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);

        internal EDocData() : base("Muster AG")
        {
            // The export folder lies under the mandator's folder, so it goes with the rest of the
            // test data.
            UserContext.Instance.SetEnabled(Feature.EDocumentCenter, true);
            UserContext.Instance.ExportPath = Path.Combine(Folder, "Export");
            Directory.CreateDirectory(UserContext.Instance.ExportPath);
            // The storage type is fixed in advance: the user is not asked to choose, and type 0 is
            // the database-only choice.
            Settings.WriteProfileBool("CCEDocCenter", "UserMustChooseSaveSpaceType", false);
            Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", 0);

            PfAccount = AddAccount(PfIban, "800000022", "9000", "Postkonto", new StructuredAddress { Name = "Muster AG" });
            // The bank account has no account number of its own beside its IBAN.
            BankAccount = AddAccount(Iban, "", "762", "Betriebskonto", new StructuredAddress { Name = "Muster AG" });
        }

        internal Guid PfAccount { get; }

        internal Guid BankAccount { get; }

        /// <summary>PostFinance's statement of last month for account 80-2-2, two bookings with their pictures.</summary>
        internal static byte[] StatementArchive()
        {
            // Day 28 exists in every month, so the dates built from this prefix are always valid.
            string month = LastMonth.ToString("yyyyMM");
            // The closing balance is 1000.00 + 200.50 - 50.00 = 1150.50. The references scan0001
            // and scan0002 must match the names of the picture entries in the archive.
            string xml = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><IC xmlns:PF=\"http://www.post.ch/xml\"><KONAUS>" +
                "<DTM><C507><D_2005 Value=\"194\"/><D_2380>" + month + "01</D_2380></C507></DTM>" +
                "<DTM><C507><D_2005 Value=\"206\"/><D_2380>" + month + "28</D_2380></C507></DTM>" +
                "<DTM><C507><D_2005 Value=\"202\"/><D_2380>" + month + "28</D_2380></C507></DTM>" +
                "<SG2><FII><C078><D_3192>" + PfIban + "</D_3192><D_3194>800000022</D_3194><D_6345 Value=\"CHF\"/><D_3193>POFICHBEXXX</D_3193></C078><PF:D_5388>Postkonto</PF:D_5388></FII></SG2>" +
                "<SG3><NAD><D_3035 Value=\"HQ\"/><C058><D_3124>Muster AG</D_3124></C058></NAD></SG3>" +
                "<SG4><LIN><PF:D_0805 Value=\"LST\"/></LIN><SG5><MOA><C516><D_5025 Value=\"315\"/><D_5004>1000.00</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA></SG5></SG4>" +
                "<SG4><LIN><PF:D_0805 Value=\"LNE\"/></LIN><VALNEREL><C108><D_4440>Buchungen</D_4440></C108></VALNEREL>" +
                "<SG5><DTM><C507><D_2005 Value=\"202\"/><D_2380>" + month + "02</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"343\"/><D_5004>1150.50</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA></SG5>" +
                "<SG6><DTM><C507><D_2005 Value=\"209\"/><D_2380>" + month + "02</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"210\"/><D_5004>200.50</D_5004></C516><PF:D_5003>+</PF:D_5003></MOA>" +
                "<VALNEREL><C108><D_4440>Zahlung Meier</D_4440></C108></VALNEREL><RFF><C506><D_1153 Value=\"ZZZ\"/><D_1154>scan0001</D_1154></C506></RFF></SG6>" +
                "<SG6><DTM><C507><D_2005 Value=\"209\"/><D_2380>" + month + "02</D_2380></C507></DTM><MOA><C516><D_5025 Value=\"211\"/><D_5004>50.00</D_5004></C516><PF:D_5003>-</PF:D_5003></MOA>" +
                "<VALNEREL><C108><D_4440>Miete</D_4440></C108></VALNEREL><RFF><C506><D_1153 Value=\"ZZZ\"/><D_1154>scan0002</D_1154></C506></RFF></SG6>" +
                "</SG4></KONAUS></IC>";
            var memoryStream = new MemoryStream();
            // The gzip trailer is written only when the streams are disposed. That is why ToArray
            // is called after the using block, and ToArray still works on the closed MemoryStream.
            using (var tar = new TarOutputStream(new GZipOutputStream(memoryStream), Latin1))
            {
                // The XML's name carries the same end date (day 28) as the archive name.
                foreach (var file in new[] { Tuple.Create("ACC_200_" + month + "28.xml", Latin1.GetBytes(xml)),
                                             Tuple.Create("scan0001.tif", new byte[] { 0x49, 0x49, 0x2A, 0x00 }), Tuple.Create("scan0002.tif", new byte[] { 0x49, 0x49, 0x2A, 0x01 }) })
                {
                    var entry = TarEntry.CreateTarEntry(file.Item1);
                    // PutNextEntry writes the tar header, which holds the size, so Size must be
                    // set before it.
                    entry.Size = file.Item2.Length;
                    tar.PutNextEntry(entry);
                    tar.Write(file.Item2, 0, file.Item2.Length);
                    tar.CloseEntry();
                }
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// The name has to match the statement inside: account 800000022 and end date day 28 of
        /// last month.
        /// </summary>
        internal static string StatementArchiveName => "asp_800000022_" + LastMonth.ToString("yyyyMM") + "28.tar.gz";

        /// <summary>A camt.054 of an ESR credit of 75.25 on the bank account, booked yesterday.</summary>
        internal static byte[] Camt054()
        {
            // Yesterday falls into the previous month when the test runs on the first day of a
            // month.
            string day = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            return Encoding.UTF8.GetBytes(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.054.001.04""><BkToCstmrDbtCdtNtfctn>
  <GrpHdr><MsgId>NTF-MSG-1</MsgId><CreDtTm>" + day + @"T08:00:00</CreDtTm></GrpHdr>
  <Ntfctn><Id>NTF-1</Id><CreDtTm>" + day + @"T08:00:00</CreDtTm><Acct><Id><IBAN>" + Iban + @"</IBAN></Id></Acct>
    <Ntry><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>" + day + @"</Dt></BookgDt><ValDt><Dt>" + day + @"</Dt></ValDt><NtryRef>010001628</NtryRef><AcctSvcrRef>202612120001</AcctSvcrRef><BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
      <NtryDtls><TxDtls><Refs><EndToEndId>E2E-75</EndToEndId></Refs><Amt Ccy=""CHF"">75.25</Amt><CdtDbtInd>CRDT</CdtDbtInd>
        <BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
        <RltdPties><Dbtr><Nm>Kunde AG</Nm></Dbtr></RltdPties><RltdDts><AccptncDtTm>" + day + @"T07:00:00</AccptncDtTm></RltdDts>
        <RmtInf><Strd><CdtrRefInf><Tp><CdOrPrtry><Prtry>QRR</Prtry></CdOrPrtry></Tp><Ref>000000000000000000012345676</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls>
    </Ntry></Ntfctn></BkToCstmrDbtCdtNtfctn></Document>");
        }

        /// <summary>A one-page PDF.</summary>
        internal static byte[] Pdf()
        {
            return Latin1.GetBytes("%PDF-1.4\n1 0 obj\n<< /Type /Catalog >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");
        }

        /// <summary>
        /// For example, PdfName("X") gives "X_p_4455_00001_DE_" followed by today's date as
        /// yyyyMMdd and ".pdf".
        /// </summary>
        internal static string PdfName(string type) => type + "_p_4455_00001_DE_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";

        /// <summary>Every document of the mandator with the display name of its folder.</summary>
        internal static List<Tuple<EDocDocument, string>> Documents()
        {
            var documents = new EDocDocumentCollection(KindOfDB.UserData);
            documents.LoadAll();
            return documents.Cast<EDocDocument>().Select(d => Tuple.Create(d, EDocCenterUtilities.GetSaveEDocNodeName(d.NodeId.Value))).ToList();
        }

        /// <summary>Lets the pane's background work and its completion handlers run, until the condition holds.</summary>
        internal static void PumpUntil(Func<bool> done)
        {
            // On timeout this returns without failing, so callers must assert the condition
            // themselves.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                // Completion handlers queued to the UI thread run only while messages are pumped.
                // The sleep keeps the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }
    }
}
