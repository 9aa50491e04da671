/*
 * Extends BaseDto with a string Value; used for member types, salutations, and the fee, function
 * and type lists.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberListItemDto : BaseDto {
        [DataMember]
        public string Value { get; set; }
    }
}
