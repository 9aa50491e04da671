/*
 * Full member record extending BaseDto with the member number, names, contact and address fields,
 * dates, fee and function references, and twenty labelled options. Member type and salutation
 * arrive as MemberListItemDto entries rather than bare Guids, and MemberTypeFee is included,
 * unlike MemberEditDto. The MaxLength attributes only declare limits for validators that read
 * DataAnnotations; they do not truncate values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberDetailDto : BaseDto {
        /// <summary>
        /// New instances get six null slots each for functions and fees. DataContractSerializer
        /// does not run this constructor when it reads a message, so a deserialized object holds
        /// whatever arrays the payload carried, which may be null or of another length.
        /// </summary>
        public MemberDetailDto() {
            Functions = new Guid?[6];
            Fees = new Guid?[6];
        }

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

        /// <summary>
        /// Eight characters at most; a nine-character postal code fails validation wherever
        /// DataAnnotations are checked.
        /// </summary>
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

        [DataMember]
        public Gender Gender { get; set; }

        /// <summary>
        /// Nullable, so the date can be absent; ExitDate follows the same rule.
        /// </summary>
        [DataMember]
        public DateTime? EntryDate { get; set; }

        [DataMember]
        public DateTime? ExitDate { get; set; }

        /// <summary>
        /// Plain double, so it reads as 0 when not supplied rather than null.
        /// </summary>
        [DataMember]
        public double MemberTypeFee { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string PhoneNo { get; set; }

        [DataMember]
        [MaxLength(250)]
        public string Notes { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string Fax { get; set; }

        [DataMember]
        [MaxLength(80)]
        public string Homepage { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Email { get; set; }

        [DataMember]
        public DateTime? Birthday { get; set; }

        [DataMember]
        public MemberListItemDto MemberType { get; set; }

        [DataMember]
        public MemberListItemDto Salutation { get; set; }

        /// <summary>
        /// Six nullable Guid slots when built with new. Entries may be null, and no attribute
        /// enforces the count.
        /// </summary>
        [DataMember]
        public Guid?[] Fees { get; set; }

        [DataMember]
        public Guid?[] Functions { get; set; }

        /// <summary>
        /// Options 1 to 10 pair a label with a bool, and options 11 to 20 pair a label with text of
        /// at most 32 characters.
        /// </summary>
        [DataMember]
        public MemberOptionBoolItemDto Option1 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option2 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option3 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option4 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option5 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option6 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option7 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option8 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option9 { get; set; }

        [DataMember]
        public MemberOptionBoolItemDto Option10 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option11 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option12 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option13 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option14 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option15 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option16 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option17 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option18 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option19 { get; set; }

        [DataMember]
        public MemberOptionTextItemDto Option20 { get; set; }
    }
}
