/*
 * Filters one date field by a range. FromDate and ToDate are each nullable, so either bound may be
 * omitted.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberFilterDateDto : MemberFilterBaseDto {
        [DataMember]
        public MemberFilterDateField FilterField { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
