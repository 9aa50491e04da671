using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Base reply of the registration calls. Check ReturnCode before reading TechnicalUserId or any
    /// fields of subclasses.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class RegistrationDTO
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
        /// Gets or sets the technical user identifier.
        /// </summary>
        /// <value>
        /// The technical user identifier.
        /// </value>
        [DataMember]
        public string TechnicalUserId { get; set; }
    }
}
