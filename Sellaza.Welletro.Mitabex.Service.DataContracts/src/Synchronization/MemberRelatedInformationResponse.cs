/*
 * Returns five related-data sets (fees, functions, types, salutations and options), each as a
 * collection of sync wrappers, alongside Status. These are ICollection rather than IEnumerable and
 * carry no [Required], so any of them may arrive null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberRelatedInformationResponse : BaseResponse
    {
        [DataMember]
        public ICollection<MemberFeeSyncDto> Fees { get; set; }

        [DataMember]
        public ICollection<MemberFunctionSyncDto> Functions { get; set; }

        [DataMember]
        public ICollection<MemberTypeSyncDto> Types { get; set; }

        [DataMember]
        public ICollection<MemberSalutationSyncDto> Salutations { get; set; }

        [DataMember]
        public ICollection<MemberOptionSyncDto> Options { get; set; }
    }
}
