using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Common {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum StatusCode {
        /// <summary>
        /// Success is the value 0 default, so an unset status reads as success.
        /// </summary>
        [EnumMember]
        Success,
        [EnumMember]
        RequestParameterError,
        [EnumMember]
        AuthorizationError,

        // The names NovaCloud (NAXBusinessLogic) uses for these codes; aliases, not part of the data contract.
        OK = Success, Ok = Success, NoError = Success, WrongCredentials = AuthorizationError, InvalidAbsender = RequestParameterError
    }
}
