/*
 * Wraps one MemberSalutationDto with its sync operation. GetDto returns MemberSalutation as
 * object, or null when unset, which [Required] flags.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberSalutationSyncDto : MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberSalutationDto MemberSalutation { get; set; }

        public override object GetDto()
        {
            return MemberSalutation;
        }
    }
}
