/*
 * Returns one batch of MemberSyncDto items together with Status from BaseResponse. IsLastResult
 * tells the caller whether this batch is the final one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberDownloadResponse : BaseResponse
    {
        [DataMember]
        public bool IsLastResult { get; set; }

        [DataMember]
        public IEnumerable<MemberSyncDto> Members { get; set; }
    }
}
