/*
 * Carries a mandator Guid and a list of member Guids in a download confirmation message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberDownloadConfirmationRequest
    {
        public MemberDownloadConfirmationRequest() { }

        [DataMember]
        [Required]
        public Guid MandatorId { get; set; }

        /// <summary>
        /// IsRequired makes DataContractSerializer throw when the element is absent. [Required]
        /// rejects null but accepts an empty list.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        public IEnumerable<Guid> MemberIds { get; set; }
    }
}
