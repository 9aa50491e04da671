using System;
using System.IO;
using System.Linq;
using System.Text;
using SELLAZA.CoreLib;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.PaymentComponents.PCPayments.Tests
{
    /// <summary>
    /// A mandator with a bank account as debit account on a fresh copy of the template databases, the user with every
    /// permission and the features a licence for the PAYMENTS pane enables. Payment files, reports and exports go into
    /// the folder.
    /// </summary>
    internal sealed class PaymentsData : IDisposable
    {
        internal const string DebitIban = "CH6300483012345678009";

        /// <summary>The QR-bill of the Swiss implementation guidelines' example (QR-IBAN, QR reference, 1949.75 CHF).</summary>
        internal static readonly string QrBill = string.Join("\r\n", "SPC", "0200", "1", "CH4431999123000889012", "S", "Robert Schneider AG",
            "Rue du Lac", "1268", "2501", "Biel", "CH", "", "", "", "", "", "", "", "1949.75", "CHF", "S", "Pia-Maria Rutschmann-Schnyder",
            "Grosse Marktgasse", "28", "9400", "Rorschach", "CH", "QRR", "210000000003139471430009017", "Auftrag vom 15.06.2020", "EPD");

        private readonly TestDatabases databases = new TestDatabases();

        internal PaymentsData()
        {
            // The clearing numbers' bank names come from the bank master in the program's VALNEREL folder.
            UserContext.Instance.ValnerelProgramPath = Path.Combine(TestDatabases.ProgramPath, "VALNEREL");
            UserContext.Instance.NotifyCurrentMandatorChanged();
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = "Muster AG";
            mandator.Number = 1;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            UserContext.Instance.CurrentMandatorId = mandator.MandatorId.Value;
            UserContext.Instance.UserIsAdmin = true;
            if (UserContext.Instance.LockManager == null)
            {
                // Once per process, as the program does at its start; the lock folder outlives the databases.
                UserContext.Instance.RootDataPath = Path.Combine(Path.GetTempPath(), "pc10payments-locks");
                DefaultLockEnv.InitLockManager();
            }
            UserContext.Instance.NavigateBar = new NavigateBar();
            foreach (var feature in new[] { Feature.Payments, Feature.IxsaTro, Feature.Interfaces, Feature.ExecuteQrPayment,
                                            Feature.CreateQrPayment, Feature.PaymentStandingOrder, Feature.PaymentList })
                UserContext.Instance.SetEnabled(feature, true);
            UserContext.Instance.PrinterTemplatesPath = Path.Combine(TestDatabases.ProgramPath, "PrinterTemplates");
            UserContext.Instance.PrinterWorkTemplatesPath = Path.Combine(Folder, "Work");
            UserContext.Instance.ExportPath = Path.Combine(Folder, "Export");
            UserContext.Instance.TempDataPath = Path.Combine(Folder, "Temp");
            Directory.CreateDirectory(UserContext.Instance.ExportPath);
            Directory.CreateDirectory(UserContext.Instance.PrinterWorkTemplatesPath);
            Directory.CreateDirectory(UserContext.Instance.TempDataPath);
            Category.AddDefaultCategories(mandator.MandatorId.Value);
            // The user has every permission for the mandator, as the user configuration grants them to an administrator.
            foreach (int permission in Enum.GetValues(typeof(ComponentPermission)).Cast<int>().Distinct())
            {
                var grant = new MandatorUserPermission(KindOfDB.UserData, DbOpenMode.ReadWrite);
                grant.AddNew();
                grant.MandatorId = mandator.MandatorId.Value;
                grant.UserId = UserContext.Instance.UserId;
                grant.PermissionEnum = permission;
                grant.Save();
            }

            DebitAccount = Account.InsertAccount(KindOfDB.UserData, DebitIban, DebitAccountType.Bank, "", "483", "Geschaeftskonto",
                new StructuredAddress { Name = "Muster AG", StreetName = "Bahnhofstrasse", BuildingNumber = "1", PostCode = "8001", TownName = "Zuerich", CountryCode = "CH" },
                "CHF", "");
            AccountPerMandator.BindAccountPerMandator(DebitAccount, mandator.MandatorId.Value, true);
        }

        internal Guid DebitAccount { get; }

        internal string Folder => databases.Folder;

        /// <summary>
        /// The QR-bill saved as a pending payment from the debit account, as the QR dialog saves a scanned or typed bill.
        /// </summary>
        internal static SwissQRCodeDlgMgr QrPayment(string qrText)
        {
            var manager = new SwissQRCodeDlgMgr(SwissQRCode.Parse(qrText), Guid.Empty, "Rechnung");
            manager.FillDebitorAccounts();
            manager.DebitorAccount = IBANFunc.DisplayFormat(DebitIban);
            manager.SaveToPayments = true;
            return manager;
        }

        /// <summary>The pending payments of the mandator.</summary>
        internal static VWPayment[] Pending()
        {
            var payments = new VWPaymentCollection(KindOfDB.UserData);
            payments.Query.Where(payments.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            payments.Query.Load();
            return payments.Cast<VWPayment>().ToArray();
        }

        /// <summary>The text of the last HTML export.</summary>
        internal string Export()
        {
            return File.ReadAllText(Path.Combine(UserContext.Instance.ExportPath, "export.html"), Encoding.UTF8);
        }

        public void Dispose() => databases.Dispose();
    }
}
