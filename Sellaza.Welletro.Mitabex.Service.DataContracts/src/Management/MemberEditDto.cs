/*
 * Editable member fields: the same contact, address, date and option fields as MemberDetailDto,
 * but without MemberNo or the member type fee. Member type and salutation are referenced by
 * nullable Guid instead of list items. MaxLength limits take effect only where DataAnnotations
 * validation runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberEditDto : BaseDto {
        /// <summary>
        /// Preallocates six null entries each for Functions and Fees on objects created in code.
        /// Deserialization skips constructors, so code that reads a request has to allow for null
        /// or differently sized arrays.
        /// </summary>
        public MemberEditDto() {
            Functions = new Guid?[6];
            Fees = new Guid?[6];
        }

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
        /// Limited to 8 characters, the same bound as in the other member DTOs, so values copied
        /// between them stay within it.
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

        [DataMember]
        public DateTime? EntryDate { get; set; }

        [DataMember]
        public DateTime? ExitDate { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string PhoneNo { get; set; }

        /// <summary>
        /// The longest text field, at 250 characters. Homepage allows 80, phone and fax 20, and
        /// most of the others 50.
        /// </summary>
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

        /// <summary>
        /// Nullable, so a request can omit the member type; SalutationId is optional in the same
        /// way.
        /// </summary>
        [DataMember]
        public Guid? MemberTypeId { get; set; }

        [DataMember]
        public Guid? SalutationId { get; set; }

        /// <summary>
        /// Nullable Guid entries. No attribute bounds the array length, so the six slots come only
        /// from the constructor.
        /// </summary>
        [DataMember]
        public Guid?[] Fees { get; set; }

        [DataMember]
        public Guid?[] Functions { get; set; }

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

        /// <summary>
        /// From Option11 on, options hold text limited to 32 characters by MemberOptionTextItemDto
        /// instead of a bool.
        /// </summary>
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
