using System;
using System.IO;
using System.Linq;
using SELLAZA.CoreLib;
using Tests.Shared;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.PaymentComponents.PCPayments.Tests
{
    /// <summary>
    /// A mandator with a bank account as debit account on a fresh copy of the template databases, the user with every
    /// permission and the trial's features. Payment files, reports and exports go into
    /// the folder.
    /// </summary>
    internal sealed class PaymentsData : MandatorData
    {
        internal const string DebitIban = "CH6300483012345678009";

        /// <summary>The QR-bill of the Swiss implementation guidelines' example (QR-IBAN, QR reference, 1949.75 CHF).</summary>
        internal static readonly string QrBill = string.Join("\r\n", "SPC", "0200", "1", "CH4431999123000889012", "S", "Robert Schneider AG",
            "Rue du Lac", "1268", "2501", "Biel", "CH", "", "", "", "", "", "", "", "1949.75", "CHF", "S", "Pia-Maria Rutschmann-Schnyder",
            "Grosse Marktgasse", "28", "9400", "Rorschach", "CH", "QRR", "210000000003139471430009017", "Auftrag vom 15.06.2020", "EPD");

        /// <summary>The same bill to an ordinary IBAN with a creditor reference (SCOR, ISO 11649).</summary>
        internal static readonly string ScorBill = QrBill.Replace("CH4431999123000889012", "CH9300762011623852957")
            .Replace("QRR\r\n210000000003139471430009017", "SCOR\r\nRF18539007547034");

        internal PaymentsData() : base("Muster AG")
        {
            // The clearing numbers' bank names come from the bank master in the program's VALNEREL folder.
            UserContext.Instance.ValnerelProgramPath = Path.Combine(TestDatabases.ProgramPath, "VALNEREL");
            // The administrator the set-up creates, logged in (the transfer asks the user for his second factor).
            UserContext.Instance.UserId = User.InsertUser("Admin", "Administrator", "", true);
            // The shipped trial's features (no licence key).
            UserContext.Instance.SetFeatures(null);
            // The start's update check allows the bank transactions when no update of the program data runs.
            UserContext.Instance.OnlineTransactionsAllowed = true;
            UseFolder();
            GrantAll();

            DebitAccount = AddAccount(DebitIban, "", "483", "Geschaeftskonto",
                new StructuredAddress { Name = "Muster AG", StreetName = "Bahnhofstrasse", BuildingNumber = "1", PostCode = "8001", TownName = "Zuerich", CountryCode = "CH" });
        }

        internal Guid DebitAccount { get; }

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
    }
}
