/*
 * Carries one member's serialized record: names, address, contact data, digit-string dates,
 * nullable Guid members named for type, salutation, fees and functions, numbered option slots and
 * a nested MemberAdditionalDataDto. It inherits Id and Dsn from MemberBaseDto and travels inside
 * MemberSyncDto. Its string caps and date patterns take effect only when DataAnnotations
 * validation runs.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberDto : MemberBaseDto
    {
        /// <summary>
        /// Only instances built in code get this empty AdditionalData. DataContractSerializer skips
        /// constructors, so an incoming message without AdditionalData leaves it null, and
        /// [Required] then fails validation.
        /// </summary>
        public MemberDto()
        {
            AdditionalData = new MemberAdditionalDataDto();
        }

        [DataMember]
        public int? MemberNo { get; set; }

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
        /// PostalCode is capped at 8 characters, shorter than the 50 allowed for the name and
        /// address lines.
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
        public short? Language { get; set; }

        [DataMember]
        public short? Gender { get; set; }

        /// <summary>
        /// The pattern accepts an empty string or exactly 4, 6 or 8 digits: 1234 and 12345678
        /// match, while 12345 and 12a4 fail. Null passes because RegularExpressionAttribute skips
        /// null and empty values. ExitDate and Birthday use the same rule.
        /// </summary>
        [DataMember]
        [MaxLength(8)]
        [RegularExpression("^(\\d{4}|\\d{6}|\\d{8})?$", ErrorMessage = "Invalid Entry Date")]
        public string EntryDate { get; set; }

        [DataMember]
        [MaxLength(8)]
        [RegularExpression("^(\\d{4}|\\d{6}|\\d{8})?$", ErrorMessage = "Invalid Exit Date")]
        public string ExitDate { get; set; }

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
        [MaxLength(8)]
        [RegularExpression("^(\\d{4}|\\d{6}|\\d{8})?$", ErrorMessage = "Invalid Birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// These Guid members are nullable, so an unset link serializes as null rather than
        /// Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? MemberTypeId { get; set; }

        [DataMember]
        public Guid? SalutationId { get; set; }

        /// <summary>
        /// FeeId1 to FeeId6 and FunctionId1 to FunctionId6 are fixed sets of six slots each, so a
        /// seventh value has no member to go into.
        /// </summary>
        [DataMember]
        public Guid? FeeId1 { get; set; }

        [DataMember]
        public Guid? FeeId2 { get; set; }

        [DataMember]
        public Guid? FeeId3 { get; set; }

        [DataMember]
        public Guid? FeeId4 { get; set; }

        [DataMember]
        public Guid? FeeId5 { get; set; }

        [DataMember]
        public Guid? FeeId6 { get; set; }

        [DataMember]
        public Guid? FunctionId1 { get; set; }

        [DataMember]
        public Guid? FunctionId2 { get; set; }

        [DataMember]
        public Guid? FunctionId3 { get; set; }

        [DataMember]
        public Guid? FunctionId4 { get; set; }

        [DataMember]
        public Guid? FunctionId5 { get; set; }

        [DataMember]
        public Guid? FunctionId6 { get; set; }

        /// <summary>
        /// OptionBool1 to OptionBool10 are ten nullable flags, and OptionText1 to OptionText10
        /// below are ten strings of at most 32 characters.
        /// </summary>
        [DataMember]
        public bool? OptionBool1 { get; set; }

        [DataMember]
        public bool? OptionBool2 { get; set; }

        [DataMember]
        public bool? OptionBool3 { get; set; }

        [DataMember]
        public bool? OptionBool4 { get; set; }

        [DataMember]
        public bool? OptionBool5 { get; set; }

        [DataMember]
        public bool? OptionBool6 { get; set; }

        [DataMember]
        public bool? OptionBool7 { get; set; }

        [DataMember]
        public bool? OptionBool8 { get; set; }

        [DataMember]
        public bool? OptionBool9 { get; set; }

        [DataMember]
        public bool? OptionBool10 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText1 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText2 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText3 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText4 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText5 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText6 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText7 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText8 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText9 { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string OptionText10 { get; set; }

        /// <summary>
        /// [Required] checks only that AdditionalData is non-null. Validator.TryValidateObject does
        /// not recurse, so the nested MaxLength rules need their own validation call.
        /// </summary>
        [DataMember]
        [Required]
        public MemberAdditionalDataDto AdditionalData { get; set; }
    }
}
