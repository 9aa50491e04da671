/*
 * Wraps one MemberFunctionDto with its sync operation. GetDto returns MemberFunction as object, or
 * null when unset, which [Required] flags.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberFunctionSyncDto : MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberFunctionDto MemberFunction { get; set; }

        public override object GetDto()
        {
            return MemberFunction;
        }
    }
}
