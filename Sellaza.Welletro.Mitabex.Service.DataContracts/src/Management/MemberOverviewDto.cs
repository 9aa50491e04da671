/*
 * Condensed member record: BaseDto plus member number, names, four address lines, postal code,
 * city, country, language, and the member type as plain text. It lacks the dates, contact details,
 * fees, functions and option fields that MemberDetailDto carries.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberOverviewDto : BaseDto {
        [DataMember]
        public int MemberNo { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string LastName { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string FirstName { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Address1 { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Address2 { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Address3 { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Address4 { get; set; }

        [DataMember]
        [MaxLength(8)]
        public string PostalCode { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string City { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Country { get; set; }

        [DataMember]
        public Language Language { get; set; }

        /// <summary>
        /// Plain text capped at 30 characters, the same limit MemberTypeDto declares for Type,
        /// rather than a MemberListItemDto.
        /// </summary>
        [DataMember]
        [MaxLength(30)]
        public string MemberType { get; set; }
    }
}
