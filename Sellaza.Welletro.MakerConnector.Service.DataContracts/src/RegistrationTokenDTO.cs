using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Reply to a token request. EmailAddress has meaning only when ReturnCode reports success.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class RegistrationTokenDTO
    {
        /// <summary>
        /// Gets or sets the return code.
        /// </summary>
        /// <value>
        /// The return code.
        /// </value>
        [DataMember]
        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        [DataMember]
        public string EmailAddress { get; set; }
    }
}
