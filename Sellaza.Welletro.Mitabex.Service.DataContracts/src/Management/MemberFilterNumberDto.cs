/*
 * Matches a numeric field, MemberNo or Language, with an int Value that is 0 when not sent.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberFilterNumberDto : MemberFilterBaseDto {
        [DataMember]
        public MemberFilterNumberField FilterField { get; set; }
        [DataMember]
        public int Value { get; set; }
    }
}
