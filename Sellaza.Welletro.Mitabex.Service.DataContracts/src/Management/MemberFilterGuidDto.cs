/*
 * Compares one Guid field with a non-nullable Value; MemberTypeId is the only enum choice.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberFilterGuidDto : MemberFilterBaseDto {
        [DataMember]
        public MemberFilterGuidField FilterField { get; set; }
        [DataMember]
        public Guid Value { get; set; }
    }
}
