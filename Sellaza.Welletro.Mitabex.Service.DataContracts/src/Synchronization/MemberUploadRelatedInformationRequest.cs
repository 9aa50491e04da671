/*
 * Uploads five related-data sets for one mandator, each as a sequence of sync wrappers that match
 * the collections in MemberRelatedInformationResponse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberUploadRelatedInformationRequest
    {
        [DataMember]
        public Guid MandatorId { get; set; }

        /// <summary>
        /// [Required] rejects a null sequence but accepts an empty one, so a caller with nothing to
        /// send must still supply an empty list. The other four lists follow the same rule.
        /// </summary>
        [DataMember]
        [Required]
        public IEnumerable<MemberSalutationSyncDto> MemberSalutationUploads { get; set; }

        [DataMember]
        [Required]
        public IEnumerable<MemberTypeSyncDto> MemberTypeUploads { get; set; }

        [DataMember]
        [Required]
        public IEnumerable<MemberFeeSyncDto> MemberFeeUploads { get; set; }

        [DataMember]
        [Required]
        public IEnumerable<MemberFunctionSyncDto> MemberFunctionUploads { get; set; }

        [DataMember]
        [Required]
        public IEnumerable<MemberOptionSyncDto> MemberOptionUploads { get; set; }
    }
}
