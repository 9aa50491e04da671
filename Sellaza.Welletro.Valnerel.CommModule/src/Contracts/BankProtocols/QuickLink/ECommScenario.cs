/*
 * Communication scenarios, from login and challenge through sync and async uploads and MT and ISO
 * downloads to logout.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    public enum ECommScenario
    {
        eLogin,
        eChallenge,
        eUploadSync,
        eUploadAsync,
        eMtDownload,
        eIsoDownload,
        eLogout
    }
}
