/*
 * Paging values. Range rejects negatives, so Skip 20 with Take 10 passes, Take 0 is allowed, and
 * Take -1 fails validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberPageingDto {
        [DataMember]
        [Range(0, int.MaxValue)]
        public int Skip { get; set; }

        [DataMember]
        [Range(0, int.MaxValue)]
        public int Take { get; set; }
    }
}
