using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Xunit;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXBusinessLogic.Services;
using ZalroRix.NovaCloud.NAXDatabase.Enums;

namespace ZalroRix.NovaCloud.Tests
{
    /// <summary>
    /// Each test gets its own environment, disposed after the test, and its own random licence
    /// text. This keeps one registration per test.
    /// </summary>
    public class CloudRegistrationTests : IDisposable
    {
        private readonly CloudEnvironment environment = new CloudEnvironment();

        /// <summary>A test value in place of a licence key (the stand-in keeps one registration per key).</summary>
        private readonly string licence = "test licence " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose() => environment.Dispose();

        [Fact]
        public async Task Registration_round_trip()
        {
            var locator = new NovaServiceLocator("tests");
            var registration = locator.Resolve<ICloudRegistration>();
            RegistrationTokenDTO token = await registration.RequestRegistrationCode(licence);
            Assert.Equal(ReturnCode.Success, token.ReturnCode);
            // The code the server sent is read after the request, as the last space-separated word
            // of the environment's next line.
            string code = CloudEnvironment.NextServerLine().Split(' ').Last();

            var dto = new RegistrationDto
            {
                Id = Guid.NewGuid(), CreationDate = DateTime.Now, CompanyName = "Muster AG", Email = "info@muster.example",
                LicenseKey = licence, EncryptedPassword = registration.CryptoService.Encrypt("Geheim!1"), Code = code,
                PayMakerInstallationId = Guid.NewGuid(), PayMakerInstallationName = "Buchhaltung", State = RegistrationStates.RegistrationPending
            };
            // A matching code is accepted. The stored state becomes Accepted, and the services
            // receive a user token.
            Assert.Equal(ReturnCode.Success, await registration.Register(dto));
            Assert.Equal(RegistrationStates.Accepted, registration.GetRegistration().State);
            Assert.NotNull(locator.Resolve<INovaWCFServices>().UserToken.Token);
            // Deregistering clears the stored registration.
            Assert.Equal(ReturnCode.Success, await registration.Deregister(registration.GetRegistration()));
            Assert.Null(registration.GetRegistration());
        }

        /// <summary>The wizard's update of a registration goes through the recovery call, which registers when it can.</summary>
        [Fact]
        public async Task A_registration_made_through_the_recovery_call_is_reported_as_done()
        {
            var registration = new NovaServiceLocator("tests").Resolve<ICloudRegistration>();
            await registration.RequestRegistrationCode(licence);
            string code = CloudEnvironment.NextServerLine().Split(' ').Last();

            var dto = new RegistrationDto
            {
                Id = Guid.NewGuid(), CreationDate = DateTime.Now, CompanyName = "Muster AG", Email = "info@muster.example",
                LicenseKey = licence, EncryptedPassword = registration.CryptoService.Encrypt("Geheim!1"), Code = code,
                PayMakerInstallationId = Guid.NewGuid(), PayMakerInstallationName = "Buchhaltung", State = RegistrationStates.RegistrationPending
            };
            // With a fresh valid code, the recovery call registers and reports Success.
            Assert.Equal(ReturnCode.Success, await registration.RecoverRegistrationInfo(dto));
            Assert.NotNull(registration.GetRegistration());
        }

        [Fact]
        public async Task A_wrong_registration_code_is_refused_and_nothing_is_stored()
        {
            var registration = new NovaServiceLocator("tests").Resolve<ICloudRegistration>();
            await registration.RequestRegistrationCode(licence);
            // The sent code is taken but not used, so the only code offered is the wrong one
            // below.
            CloudEnvironment.NextServerLine();

            var dto = new RegistrationDto
            {
                Id = Guid.NewGuid(), CreationDate = DateTime.Now, CompanyName = "Muster AG", Email = "info@muster.example",
                LicenseKey = licence, EncryptedPassword = registration.CryptoService.Encrypt("Geheim!1"), Code = "FALSCH99",
                PayMakerInstallationId = Guid.NewGuid(), PayMakerInstallationName = "Buchhaltung", State = RegistrationStates.RegistrationPending
            };
            // A refused code leaves no registration stored.
            Assert.Equal(ReturnCode.WrongRegistrationToken, await registration.Register(dto));
            Assert.Null(registration.GetRegistration());
        }
    }
}
