/*
 * Adds a required paging block to MemberRequest's ordering and filter; Required rejects a null
 * PageingDto during validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberPageingRequest : MemberRequest {
        [DataMember]
        [Required]
        public MemberPageingDto PageingDto { get; set; }
    }
}
