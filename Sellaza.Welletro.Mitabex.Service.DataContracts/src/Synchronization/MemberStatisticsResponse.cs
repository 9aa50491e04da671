/*
 * Wraps a single MemberStatisticsDto together with the Status inherited from BaseResponse.
 * StatisticsDto has no [Required], so it may be null.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberStatisticsResponse : BaseResponse
    {
        [DataMember]
        public MemberStatisticsDto StatisticsDto { get; set; }
    }
}
