/*
 * Wraps one MemberOptionDto with its sync operation. GetDto returns MemberOption as object, or
 * null when it is unset.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberOptionSyncDto: MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberOptionDto MemberOption { get; set; }

        public override object GetDto()
        {
            return MemberOption;
        }
    }
}
