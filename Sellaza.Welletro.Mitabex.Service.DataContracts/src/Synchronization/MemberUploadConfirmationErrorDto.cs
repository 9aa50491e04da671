/*
 * Pairs a Guid Id with a StatusDto. MemberUploadConfirmationResponse carries a sequence of these
 * entries.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberUploadConfirmationErrorDto
    {
        [DataMember]
        [Required]
        public Guid Id { get; set; }

        [DataMember]
        [Required]
        public StatusDto StatusCode { get; set; }
    }
}
