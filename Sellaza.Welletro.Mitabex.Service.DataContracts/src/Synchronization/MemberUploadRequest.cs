/*
 * Uploads a sequence of MemberSyncDto items for one mandator. [Required] on Members rejects null
 * but lets an empty sequence through.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberUploadRequest
    {
        [DataMember]
        [Required]
        public Guid MandatorId { get; set; }

        [DataMember]
        [Required]
        public IEnumerable<MemberSyncDto> Members { get; set; }
    }
}
