/*
 * Provides the address of each cloud service, rewriting the base of every address except the
 * licence server when a base is configured. ConfiguredBaseUrl is static and read once when the
 * type is first used, so changing the setting takes effect only after a restart.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Maps each cloud web service to its address; all but the licence server are built on
    /// MakerConnectorBaseUrl, which the appSettings key "MakerConnectorBaseUrl" replaces where it is set.
    /// </summary>
    public class UrlService : IUrlService
    {
        /// <summary>
        /// The virtual members can be overridden by a subclass; the others always go through
        /// Address.
        /// </summary>
        public virtual string MakerConnectorCloudRegistrationService => Address(MakerConnectorCloudRegistrationServiceURL);
        public virtual string MakerConnectorServiceRegistrationService => Address(MakerConnectorServiceRegistrationServiceURL);
        /// <summary>
        /// Unlike the other addresses, this one ignores the configured base and returns the field
        /// set when the instance was created.
        /// </summary>
        public virtual string NovaLicenseServer => NovaLicenseServerURL;
        public string LoginService => Address(LoginServiceURL);

        public string MakerConnectorPermissionsSynchronizationService => Address(MakerConnectorPermissionsSynchronizationServiceURL);

        public string MakerConnectorUsersSynchronizationService => Address(MakerConnectorUsersSynchronizationServiceURL);

        public string MakerConnectorAccountsSynchronizationService => Address(MakerConnectorAccountsSynchronizationServiceURL);

        public string MakerConnectorPaymentsSynchronizationService => Address(MakerConnectorPaymentsSynchronizationServiceURL);

        public string MakerConnectorAccountTransactionsSynchronizationService => Address(MakerConnectorAccountTransactionsSynchronizationServiceURL);

        public string NaxMemberSynchronizationService => Address(NaxMemberSynchronizationServiceUrl);

        /// <summary>
        /// A public, assignable instance field filled from UserContext.Instance when each
        /// UrlService is constructed, so each instance keeps that value even if UserContext later
        /// changes.
        /// </summary>
        public string NovaLicenseServerURL = UserContext.Instance.NovaLicenseServer;

        /// <summary>
        /// The base set in the program's configuration (appSettings "MakerConnectorBaseUrl"), for example a cloud
        /// service on this machine; empty when not set.
        /// </summary>
        private static readonly string ConfiguredBaseUrl = System.Configuration.ConfigurationManager.AppSettings["MakerConnectorBaseUrl"];

        /// <summary>
        /// Assumes url begins with MakerConnectorBaseUrl: it cuts that many characters off the
        /// front and appends the rest to the configured base, after trimming one or more trailing
        /// slashes from it, so a base ending in "/" plus
        /// "/Sellaza.Welletro.SystemAccess.Server/V1/SystemLoginService.svc" gives no double slash.
        /// A missing key (null) or an empty value returns url unchanged.
        /// </summary>
        private static string Address(string url) =>
            string.IsNullOrEmpty(ConfiguredBaseUrl) ? url : ConfiguredBaseUrl.TrimEnd('/') + url.Substring(MakerConnectorBaseUrl.Length);

        /// <summary>
        /// These are compile-time constants, so code reading them directly gets the fixed addresses
        /// and never sees the configured base; only the properties apply it.
        /// </summary>
        public const string MakerConnectorBaseUrl = "https://makerconnector.test.example";
        public const string MakerConnectorCloudRegistrationServiceURL = MakerConnectorBaseUrl + "/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorCloudRegistrationService.svc";
        public const string MakerConnectorServiceRegistrationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorServiceRegistrationService.svc";
        public const string LoginServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.SystemAccess.Server/V1/SystemLoginService.svc";
        public const string MakerConnectorUsersSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorUsersSynchronizationService.svc";
        public const string MakerConnectorPermissionsSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorPermissionsSynchronizationService.svc";
        public const string MakerConnectorAccountsSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorAccountsSynchronizationService.svc";
        public const string MakerConnectorPaymentsSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorPaymentsSynchronizationService.svc";
        public const string MakerConnectorAccountTransactionsSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorAccountTransactionsSynchronizationService.svc";
        public const string MakerConnectorCustomersSynchronizationServiceURL = MakerConnectorBaseUrl + @"/Sellaza.Welletro.MakerConnector.Server/V1/MakerConnectorCustomersSynchronizationService.svc";
        public const string NaxMemberSynchronizationServiceUrl = MakerConnectorBaseUrl + @"/Sellaza.Welletro.Nax.Server/V1/NaxMemberSynchronizationService.svc";
    }
}
