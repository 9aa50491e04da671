/*
 * Matches PostalCode or Country against a string Value, which has no length limit of its own.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberFilterTextDto : MemberFilterBaseDto {
        [DataMember]
        public MemberFilterTextField FilterField { get; set; }
        [DataMember]
        public string Value { get; set; }
    }
}
