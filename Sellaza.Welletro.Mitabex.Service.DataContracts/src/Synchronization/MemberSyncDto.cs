/*
 * Wraps one MemberDto for upload requests and download responses. GetDto returns Member, or null
 * when it is unset.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberSyncDto : MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberDto Member { get; set; }

        public override object GetDto()
        {
            return Member;
        }
    }
}
