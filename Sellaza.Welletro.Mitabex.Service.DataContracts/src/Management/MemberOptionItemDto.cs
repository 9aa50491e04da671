/*
 * Base option item holding the Label shared by bool and text options.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberOptionItemDto {
        [DataMember]
        public string Label { get; set; }
    }
}
