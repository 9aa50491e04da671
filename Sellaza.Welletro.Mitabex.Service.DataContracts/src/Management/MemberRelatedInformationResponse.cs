/*
 * Lookup data: fees, functions, member types and salutations as MemberListItemDto entries, plus
 * Options as plain strings. Each collection is interface-typed and may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberRelatedInformationResponse {
        [DataMember]
        public ICollection<MemberListItemDto> Fees { get; set; }

        [DataMember]
        public ICollection<MemberListItemDto> Functions { get; set; }

        [DataMember]
        public ICollection<MemberListItemDto> Types { get; set; }

        [DataMember]
        public ICollection<MemberListItemDto> Salutations { get; set; }

        [DataMember]
        public ICollection<string> Options { get; set; }
    }
}
