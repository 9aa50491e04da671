/*
 * Exposes read-only endpoint strings for the license server, cloud and service registration,
 * login, and the synchronization services for permissions, users, accounts, payments, account
 * transactions and members.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IUrlService
    {
        string NovaLicenseServer { get; }

        string MakerConnectorCloudRegistrationService { get; }

        string MakerConnectorServiceRegistrationService { get; }

        string LoginService { get; }

        string MakerConnectorPermissionsSynchronizationService { get; }

        /// <summary>
        /// Each synchronization endpoint serves one kind of object, so a new object kind needs its
        /// own property.
        /// </summary>
        string MakerConnectorUsersSynchronizationService { get; }
        string MakerConnectorAccountsSynchronizationService { get; }
        string MakerConnectorPaymentsSynchronizationService { get; }
        string MakerConnectorAccountTransactionsSynchronizationService { get; }
        string NaxMemberSynchronizationService { get; }
    }
}
