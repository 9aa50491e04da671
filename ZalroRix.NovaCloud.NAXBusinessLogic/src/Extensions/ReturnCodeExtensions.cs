/*
 * Translates service return and status codes into the registration error codes and return codes
 * used by this layer. ToRegistrationErrorCodes maps fourteen named ReturnCode values and lets the
 * caller choose the result for every other value. ToReturnCode reduces a StatusCode to one of four
 * ReturnCode values. The two calls can be chained: StatusCode.OK becomes RegistrationSucceeded and
 * then Ok, while StatusCode.WrongCredentials becomes CannotFindCanalJ, which the first switch does
 * not list, so it ends up as the caller's default.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;

    using Sellaza.Welletro.MakerConnector.Service.DataContracts;
    using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

    public static class ReturnCodeExtensions
    {
        /// <summary>
        /// The defaultErrorCode argument is returned for any ReturnCode not listed, so each caller
        /// decides how unmapped failures are reported.
        /// </summary>
        public static RegistrationErrorCodes ToRegistrationErrorCodes(this ReturnCode returnCode, RegistrationErrorCodes defaultErrorCode)
        {
            switch (returnCode)
            {
                case ReturnCode.WrongCredentials:
                    return RegistrationErrorCodes.InvalidCredentials;

                case ReturnCode.ContainsUnsynchronizedData:
                    return RegistrationErrorCodes.ContainsUnsynchronizedData;

                case ReturnCode.CantFindRegistrationForMandatorId:
                    return RegistrationErrorCodes.CantFindRegistration;

                case ReturnCode.DuplicateMandatorDescription:
                    return RegistrationErrorCodes.DuplicatedMandatorDescription;

                case ReturnCode.UserHasNoAdministrationRights:
                    return RegistrationErrorCodes.UserHasNoAdministrationRights;

                case ReturnCode.RegistrationExists:
                    return RegistrationErrorCodes.CloudRegistrationAlreadyExists;

                case ReturnCode.ActivationTokenNotFound:
                    return RegistrationErrorCodes.RegistrationTokenNotFound;

                case ReturnCode.InsertRegistrationFailed:
                    return RegistrationErrorCodes.ServiceRegistrationAlreadyExists;

                case ReturnCode.LicenseNotFound:
                    return RegistrationErrorCodes.LicenseNotFound;

                case ReturnCode.MandatorNotFound:
                    return RegistrationErrorCodes.MandatorNotFoundInNova;

                case ReturnCode.RegistrationEmailNotFound:
                    return RegistrationErrorCodes.UnknownEmail;

                case ReturnCode.LicenseActivationFailed:
                    return RegistrationErrorCodes.WrongLicenseKey;

                case ReturnCode.InvalidActivationToken:
                    return RegistrationErrorCodes.WrongRegistrationToken;

                // Success also passes through here, so the result is not always an error; callers
                // must check for Ok.
                case ReturnCode.RegistrationSucceeded:
                    return RegistrationErrorCodes.Ok;

                default:
                    return defaultErrorCode;
            }
        }

        /// <summary>
        /// Only three status codes have their own mapping; the switch has no success case apart
        /// from OK.
        /// </summary>
        public static ReturnCode ToReturnCode(this StatusCode statusCode)
        {
            switch (statusCode)
            {
                case StatusCode.OK:
                    return ReturnCode.RegistrationSucceeded;

                case StatusCode.WrongCredentials:
                    return ReturnCode.CannotFindCanalJ;

                case StatusCode.InvalidAbsender:
                    return ReturnCode.CouldNotActivateCanalJ;

                // Any other status, including values added to StatusCode, is reported as
                // InvalidService.
                default:
                    return ReturnCode.InvalidService;
            }
        }
    }
}
