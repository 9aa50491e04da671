/*
 * Wraps one MemberTypeDto with its sync operation. GetDto returns MemberType as object, or null
 * when unset, which [Required] flags in validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberTypeSyncDto : MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberTypeDto MemberType { get; set; }

        public override object GetDto()
        {
            return MemberType;
        }
    }
}
