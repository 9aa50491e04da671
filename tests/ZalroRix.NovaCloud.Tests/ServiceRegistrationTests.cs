using System;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Xunit;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Services;
using ZalroRix.Shared.Core;

namespace ZalroRix.NovaCloud.Tests
{
    public class ServiceRegistrationTests : IDisposable
    {
        private readonly CloudEnvironment environment = new CloudEnvironment();

        public void Dispose() => environment.Dispose();

        /// <summary>
        /// The service registration wizard offers the user's mandator for the payment service; registering it needs
        /// the licence key of the installation, which this machine has not, so it is refused before the cloud is
        /// asked and nothing is stored.
        /// </summary>
        [Fact]
        public async Task The_mandator_is_offered_but_its_registration_is_refused_without_a_licence_key()
        {
            var service = new NovaServiceLocator("tests").Resolve<IServiceRegistration>();
            var info = service.GetRegistrationInfo(UserContext.Instance.UserId, ServiceType.Payment, RegistrationTypes.Registration);
            Assert.Equal(new[] { "Muster AG" }, info.PayMakerMandators);

            info.SelectedPayMakerMandator = "Muster AG";
            info.NovaMandatorName = "Muster AG Cloud";
            info.NovaUserName = "anna@muster.example";
            info.Password = info.RepeatPassword = service.CryptoService.Encrypt("Geheim!12345");
            Assert.Equal(ReturnCode.SERVER_NonExistingMandatorId, await service.Register(UserContext.Instance.UserId, ServiceType.Payment, info));
            Assert.False(service.HasServiceRegistration);
        }

        [Fact]
        public void Only_mandators_with_a_bookkeeping_type_and_not_yet_registered_for_the_service_are_offered()
        {
            var locator = new NovaServiceLocator("tests");
            var service = locator.Resolve<IServiceRegistration>();
            int userId = UserContext.Instance.UserId;

            // The mandator has no bookkeeping type, which the address service needs.
            Assert.Empty(service.GetRegistrationInfo(userId, ServiceType.AddressService, RegistrationTypes.Registration).PayMakerMandators);

            environment.RegisterPaymentService(locator);
            Assert.Empty(service.GetRegistrationInfo(userId, ServiceType.Payment, RegistrationTypes.Registration).PayMakerMandators);
        }
    }
}
