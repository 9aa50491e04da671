/*
 * Option filter carrying a bool option item and a text option item, either of which may be null.
 * No field enum is used.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberFilterOptionDto : MemberFilterBaseDto {
        [DataMember]
        public MemberOptionBoolItemDto BoolValue { get; set; }
        [DataMember]
        public MemberOptionTextItemDto TextValue { get; set; }
    }
}
