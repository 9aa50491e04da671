/*
 * Sort instruction pairing a MemberOrderField with Asc or Desc; the enum defaults are MemberNo and
 * Asc.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberOrderDto {
        [DataMember]
        public MemberOrderField OrderField { get; set; }

        [DataMember]
        public MemberOrderType OrderType { get; set; }
    }
}
