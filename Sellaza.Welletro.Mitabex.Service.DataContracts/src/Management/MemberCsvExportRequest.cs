/*
 * Carries one optional member filter for a CSV export. The KnownType attributes let the serializer
 * place any of the five concrete filter classes in the abstract FilterDto.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    [KnownType(typeof(MemberFilterTextDto))]
    [KnownType(typeof(MemberFilterDateDto))]
    [KnownType(typeof(MemberFilterNumberDto))]
    [KnownType(typeof(MemberFilterOptionDto))]
    [KnownType(typeof(MemberFilterGuidDto))]
    public class MemberCsvExportRequest {
        [DataMember]
        public MemberFilterBaseDto FilterDto { get; set; }
    }
}
