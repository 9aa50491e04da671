using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;

namespace ZalroRix.NovaCloud.Tests
{
    /// <summary>
    /// Fresh copies of the template databases opened as the program opens them, a logged-in administrator with a
    /// mandator, and the NovaCloud stand-in at the address of the tests' MakerConnectorBaseUrl setting.
    /// </summary>
    internal sealed class CloudEnvironment : IDisposable
    {
        private static System.Diagnostics.Process server;

        private static readonly System.Collections.Concurrent.BlockingCollection<string> ServerOutput = new System.Collections.Concurrent.BlockingCollection<string>();

        private readonly TestDatabases databases = new TestDatabases();

        internal CloudEnvironment()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = "Muster AG";
            mandator.Number = 1;
            mandator.DBType = 0;
            mandator.Id = MandatorGuid = Guid.NewGuid();
            mandator.Save();
            var user = new User(KindOfDB.UserData, DbOpenMode.ReadWrite);
            user.AddNew();
            user.Name = "admin";
            user.Type = 0;
            user.Id = Guid.NewGuid();
            user.OTPWOptions = 0;
            user.Save();
            UserContext.Instance.CurrentMandatorId = MandatorId = mandator.MandatorId.Value;
            UserContext.Instance.UserId = user.UserId.Value;
            UserContext.Instance.UserIsAdmin = true;
            UserContext.Instance.CurrentMandatorName = mandator.Name;
            // The administrator works with the mandator, as the mandator dialog links them.
            MandatorUser.SaveMandatorUser(mandator.MandatorId.Value, user.UserId.Value);

            if (server == null)
            {
                StartServer(Path.Combine(output, "NovaCloudServer.exe"), System.Configuration.ConfigurationManager.AppSettings["MakerConnectorBaseUrl"]);
            }
        }

        internal string Folder => databases.Folder;

        /// <summary>
        /// The stand-in runs as the README starts it, in its own process (it ends with the tests, when its input
        /// closes); its console lines (the registration codes it issues) are collected.
        /// </summary>
        private static void StartServer(string exe, string baseUrl)
        {
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            var start = new System.Diagnostics.ProcessStartInfo(windows ? exe : "mono", (windows ? string.Empty : "\"" + exe + "\" ") + baseUrl)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            server = System.Diagnostics.Process.Start(start);
            server.OutputDataReceived += (s, e) => { if (e.Data != null) ServerOutput.Add(e.Data); };
            server.BeginOutputReadLine();
            ServerOutput.TryTake(out _, 30000);
        }

        /// <summary>The next line the stand-in writes, such as the registration code it issued.</summary>
        internal static string NextServerLine()
        {
            ServerOutput.TryTake(out string line, 10000);
            return line;
        }

        internal Guid MandatorGuid { get; }

        internal int MandatorId { get; }

        /// <summary>
        /// Registers this installation at the stand-in as the registration wizard does: a code is requested for the
        /// licence key, read from the stand-in's console (it would come by e-mail) and sent back with the company data.
        /// </summary>
        internal static async Task RegisterInstallation(ICloudRegistration registration, string licenceKey)
        {
            await registration.RequestRegistrationCode(licenceKey);
            string code = NextServerLine().Split(' ').Last();
            var dto = new RegistrationDto
            {
                Id = Guid.NewGuid(), CreationDate = DateTime.Now, CompanyName = "Muster AG", Email = "info@muster.example",
                LicenseKey = licenceKey, EncryptedPassword = registration.CryptoService.Encrypt("Geheim!1"), Code = code,
                PayMakerInstallationId = Guid.NewGuid(), PayMakerInstallationName = "Buchhaltung", State = RegistrationStates.RegistrationPending
            };
            await registration.Register(dto);
        }

        /// <summary>
        /// The mandator's payment service registration as the service registration wizard leaves it (the wizard
        /// itself needs a licence key, which this machine has not), with change tracking switched on.
        /// </summary>
        internal void RegisterPaymentService(IServiceLocator locator)
        {
            var crypto = locator.Resolve<ICloudRegistration>().CryptoService;
            using (var unitOfWork = locator.Resolve<IPersistenceService>().Resolve<INaxUnitOfWork>())
            {
                unitOfWork.ServiceRegistrations.Add(new ServiceRegistration
                {
                    Id = Guid.NewGuid(), ServiceType = ServiceType.Payment, PayMakerMandatorId = MandatorGuid, PayMakerOldMandatorId = MandatorId,
                    MandatorDescription = "Muster AG", NovaUserEmail = "anna@muster.example", EncryptedPassword = crypto.Encrypt("Geheim!1"),
                    NovaUserId = Guid.NewGuid(), State = RegistrationStates.RegistrationConfirmed
                });
                unitOfWork.Save();
            }
            locator.Resolve<INovaCloudCurrentMandatorSettingService>().UpdateRequiresNovaCloudSyncMeta(MandatorId, UserContext.Instance.UserId);
        }

        /// <summary>A bank account of the mandator and a payment from it, entered as the user enters them.</summary>
        internal Payment AddPayment()
        {
            var account = new Account(KindOfDB.UserData, DbOpenMode.ReadWrite);
            account.AddNew();
            account.AccountId = Guid.NewGuid();
            account.Number = "CH9300762011623852957";
            account.Bc = "762";
            account.Type = (int)DebitAccountType.Bank;
            account.HolderAddr1 = "Muster AG";
            account.Currency = "CHF";
            account.HolderAddressType = 0;
            account.Save();
            AccountPerMandator.BindAccountPerMandator(account.AccountId.Value, MandatorId, true);
            var payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            payment.AddNew();
            payment.AccountId = account.AccountId;
            payment.PaymentType = 0;
            payment.DueDate = DateTime.Today.AddDays(3);
            payment.Amount = 120.50m;
            payment.Abroad = false;
            payment.Currency = "CHF";
            payment.MandatorId = MandatorId;
            payment.BenAddr1 = "Lieferant GmbH";
            payment.BenAccount = "CH5604835012345678009";
            payment.BenAddressType = 0;
            payment.BankAddressType = 0;
            payment.QRManuallyCreated = 0;
            payment.Save();
            return payment;
        }

        public void Dispose() => databases.Dispose();
    }
}
