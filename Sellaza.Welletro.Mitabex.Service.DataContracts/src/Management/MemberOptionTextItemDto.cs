/*
 * Text option whose Value is limited to 32 characters, checked wherever DataAnnotations validation
 * runs.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberOptionTextItemDto : MemberOptionItemDto {
        [DataMember]
        [MaxLength(32)]
        public string Value { get; set; }
    }
}
