using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Tests.Shared;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;

namespace ZalroRix.Utilities.SellazaWfBesr2.Tests
{
    /// <summary>
    /// The import command as the older shell starts it (SellazaWfBesr.exe run as its own process): the session that
    /// the main program saved with SellazaPayMakerEnvironment.SaveEnvironment (one user, one mandator with an account,
    /// on a fresh copy of the template databases) is found through PeAbRedirectPath.cci next to the program and
    /// restored; the import file is converted into the statement file and the result written to
    /// PeWbFiletransferResponse.cci.
    /// </summary>
    public sealed class EsrImportTests : IDisposable
    {
        private const string Iban = "CH9300762011623852957";
        private const string Reference = "000000000000000000012345676";
        /// <summary>
        /// This is the folder ProgramRunner starts SellazaWfBesr.exe from, so the program finds
        /// this file next to itself. Every test writes this same file in the constructor, and
        /// Dispose deletes it.
        /// </summary>
        private static readonly string RedirectFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PeAbRedirectPath.cci");
        private readonly TestDatabases databases = new TestDatabases();
        private readonly string shell;
        private readonly string statementFile;

        public EsrImportTests()
        {
            shell = Path.Combine(databases.Folder, "Shell");
            statementFile = Path.Combine(databases.Folder, "BESRFILE", "TZV.tmp");
            Directory.CreateDirectory(Path.Combine(shell, "Settings"));
            Directory.CreateDirectory(Path.GetDirectoryName(statementFile));
            string paths = Path.Combine(databases.Folder, "paths.ini");
            // The lookup has two steps. PeAbRedirectPath.cci names paths.ini, and its
            // ShellDynamicData entry names the shell folder. That folder holds the saved settings
            // file and, under Settings, the response file.
            File.WriteAllText(paths, "[e-banking Paths]\r\nShellDynamicData=" + shell + "\r\n");
            File.WriteAllText(RedirectFile, "[RedirectPath]\r\nPathFile=" + paths + "\r\n");

            // The new installation's only user, the built-in administrator without password.
            int userId = User.GetDefaultUserId();
            int mandatorNumber;
            int mandatorId = Mandator.Insert("Muster AG", "", "", false, 0, null, 0, 0, string.Empty, out mandatorNumber);
            MandatorUser.SaveMandatorUser(mandatorId, userId);
            Guid account = Account.InsertAccount(KindOfDB.UserData, Iban, DebitAccountType.Bank, "", "762", "Betriebskonto",
                new StructuredAddress { Name = "Muster AG" }, "CHF", "");
            AccountPerMandator.BindAccountPerMandator(account, mandatorId, true);

            // The main program's session at the moment it starts the shell.
            UserContext.Instance.UserId = userId;
            UserContext.Instance.UserName = User.GetNameFromId(userId);
            UserContext.Instance.CurrentMandatorId = mandatorId;
            UserContext.Instance.CurrentMandatorName = "Muster AG";
            UserContext.Instance.CurrentMandatorNumber = mandatorNumber;
            UserContext.Instance.RootDataPath = databases.Folder;
            UserContext.Instance.TempDataPath = databases.Folder;
            UserContext.Instance.UsedDatabase = UsedDatabase.SQLite;
            UserContext.Instance.XmlLogWriter = new XmlLogWriter(databases.Folder, "log.xml");
            // The main program finds the settings file through the redirection next to itself; here that is the
            // folder of SellazaWfBesr.exe, not of the test host.
            var environment = new SellazaPayMakerEnvironment();
            // Sets the private field by its name. If the field is renamed, GetField returns null
            // and SetValue throws a NullReferenceException.
            typeof(SellazaPayMakerEnvironment).GetField("environmentSettingsFile", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(environment, Path.Combine(shell, "SELLAZA.PayMaker Settings.cci"));
            // Saved only after the whole UserContext is filled, because this is the session the
            // program restores.
            environment.SaveEnvironment();
        }

        public void Dispose()
        {
            File.Delete(RedirectFile);
            databases.Dispose();
        }

        /// <summary>
        /// Only the last line of the response file is compared. A missing file or an empty one
        /// throws instead of failing an assertion.
        /// </summary>
        private string Result => File.ReadAllLines(Path.Combine(shell, "Settings", "PeWbFiletransferResponse.cci")).Last();

        [Fact]
        public void Isr_file_is_written_to_the_statement_file()
        {
            // Both records are exactly 100 characters, so Record only adds the line end. The text
            // must come back unchanged in the statement file.
            string isr = Record("002010001628" + Reference + "0000012550" + "0000000001240312240312240313000000000" + "0         0000")
                + Record("999010001628" + new string('9', 27) + "000000012550000000000001240313000000000000000000" + new string(' ', 13));
            string importFile = Path.Combine(databases.Folder, "esr.v11");
            File.WriteAllText(importFile, isr);

            Import(importFile);

            Assert.Equal("BESRFileTransfer=Ok", Result);
            Assert.Equal(isr, File.ReadAllText(statementFile));
        }

        [Fact]
        public void Camt054_credits_are_written_as_isr_records_and_the_notification_kept_as_e_document()
        {
            string importFile = Path.Combine(databases.Folder, "camt054.xml");
            File.WriteAllText(importFile, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.054.001.04""><BkToCstmrDbtCdtNtfctn>
  <GrpHdr><MsgId>NTF-1</MsgId><CreDtTm>2024-03-14T08:00:00</CreDtTm></GrpHdr>
  <Ntfctn><Id>NTF-1</Id><CreDtTm>2024-03-14T08:00:00</CreDtTm><Acct><Id><IBAN>" + Iban + @"</IBAN></Id></Acct>
    <Ntry><NtryRef>010001628</NtryRef><Amt Ccy=""CHF"">80.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts>
      <BookgDt><Dt>2024-03-14</Dt></BookgDt><ValDt><Dt>2024-03-14</Dt></ValDt>
      <BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
      <NtryDtls><TxDtls><Amt Ccy=""CHF"">80.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><RltdDts><AccptncDtTm>2024-03-13T12:00:00</AccptncDtTm></RltdDts>
        <RmtInf><Strd><CdtrRefInf><Tp><CdOrPrtry><Prtry>ISR Reference</Prtry></CdOrPrtry></Tp><Ref>" + Reference + @"</Ref></CdtrRefInf></Strd></RmtInf>
      </TxDtls></NtryDtls></Ntry>
  </Ntfctn></BkToCstmrDbtCdtNtfctn></Document>");

            Import(importFile);

            Assert.Equal("BESRFileTransfer=Ok", Result);
            string[] records = File.ReadAllLines(statementFile, Encoding.GetEncoding("ISO-8859-1"));
            // The credit record and the closing 999 record.
            Assert.Equal(2, records.Length);
            // The entry's 80.00 as ten digits in hundredths: 8000 becomes 0000008000, after the
            // NtryRef 010001628 and the reference.
            Assert.StartsWith("002010001628" + Reference + "0000008000", records[0]);
            Assert.StartsWith("999010001628", records[1]);
            Assert.True(File.Exists(Path.Combine(databases.Folder, "EDocs", "camt054.xml")));
        }

        private void Import(string importFile)
        {
            // Closes this process's database connections before the program opens the same SQLite
            // databases in its own process.
            ZalroRix.Shared.DAL.DalShared.DalDBManager.CloseAllConnections();
            // The exit code is not checked; the result comes from the response file. With
            // statementFile at <Folder>/BESRFILE/TZV.tmp, the program gets <Folder> and the
            // relative BESRFILE/TZV.tmp as separate arguments.
            ProgramRunner.Run("SellazaWfBesr.exe", databases.Folder,
                Path.GetDirectoryName(Path.GetDirectoryName(statementFile)), Path.Combine("BESRFILE", "TZV.tmp"), "BANK", Iban, "import",
                Path.Combine(databases.Folder, "Files"), importFile);
        }

        /// <summary>
        /// PadRight never shortens, so text over 100 characters is kept whole.
        /// </summary>
        private static string Record(string text) => text.PadRight(100) + "\r\n";
    }
}
