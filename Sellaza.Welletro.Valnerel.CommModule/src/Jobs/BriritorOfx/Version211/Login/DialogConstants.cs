/*
 * Names the login dialogs for this protocol version and the error code string for an unknown
 * contract number.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login
{
    public static class DialogConstants
    {
        public const string CONTRACT_DIALOG_NAME = "AuthGetContractNrDialog";
        public const string AUTH_SIGN_DIALOG_NAME = "AuthSignDialog";

        public const string UNKNOWN_CONTRACT_NUMBER_ERROR_CODE = "error.005001";
    }
}
