namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    /// <summary>
    /// The request a Dxi login step makes: LoginRequest.Update takes it from the result code of
    /// the step before, so each code answers the matching DxiConstants result.
    /// </summary>
    public static class RequestCode
    {
        public const int InitialLogin = DxiConstants.Success;
        public const int HighSecurityByToken = DxiConstants.ErrorChallenge;
        public const int SelectContractCollection = DxiConstants.ErrorContractNeeded;
        public const int SelectContract = DxiConstants.ErrorAmbiguousContract;
        public const int NewInitialPassword = DxiConstants.ErrorNewPasswordRequired;
    }
}
