/*
 * Returns Status plus a sequence of per-Id error entries. The sequence has no [Required], so it
 * may be null as well as empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberUploadConfirmationResponse : BaseResponse
    {
        [DataMember]
        public IEnumerable<MemberUploadConfirmationErrorDto> MemberUploadConfirmationErrors { get; set; }
    }
}
