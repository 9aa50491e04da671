/*
 * Wraps one MemberFeeDto with the inherited MemberSyncOperation. GetDto returns the wrapped fee as
 * object, or null when MemberFee is unset.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberFeeSyncDto : MemberSyncBaseDto
    {
        [DataMember]
        [Required]
        public MemberFeeDto MemberFee { get; set; }

        public override object GetDto()
        {
            return MemberFee;
        }
    }
}
