/*
 * Data contract that carries a UserTokenDTO together with a login domain name and four connection
 * string values across a service boundary.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.SystemAccess.Service.DataContracts
{
	[DataContract]
    public class AuthenticationTokenDTO
    {
        /// <summary>
        /// Marked required, so the data contract serializer rejects a message that omits Token.
        /// </summary>
        [DataMember(IsRequired = true)]
        public UserTokenDTO Token { get; set; }

        [DataMember]
        public string LoginDomainName { get; set; }

        [DataMember]
        public string LoginDomainConnStr { get; set; }

        [DataMember]
        public string MasterDataConnStr { get; set; }

        [DataMember]
        public string AdmninistrationConnStr { get; set; }

        [DataMember]
        public string ReportingConnStr { get; set; }
    }
}
