/*
 * Option item whose value is a bool, so an absent value reads as false.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberOptionBoolItemDto : MemberOptionItemDto {
        [DataMember]
        public bool Value { get; set; }
    }
}
