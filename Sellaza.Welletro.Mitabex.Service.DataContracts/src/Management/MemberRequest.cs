/*
 * Base member query with a required ordering and an optional, polymorphic filter, together with
 * the enums that name which fields each filter kind and the ordering can target. KnownType
 * attributes let the serializer read any of the concrete filter classes into FilterDto.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    [KnownType(typeof(MemberFilterTextDto))]
    [KnownType(typeof(MemberFilterDateDto))]
    [KnownType(typeof(MemberFilterNumberDto))]
    [KnownType(typeof(MemberFilterOptionDto))]
    [KnownType(typeof(MemberFilterGuidDto))]
    public class MemberRequest {
        /// <summary>
        /// Defaults new requests to MemberNo ascending. DataContractSerializer skips this
        /// constructor, so a deserialized request without OrderDto keeps it null and fails the
        /// Required check.
        /// </summary>
        public MemberRequest() {
            OrderDto = new MemberOrderDto {OrderField = MemberOrderField.MemberNo, OrderType = MemberOrderType.Asc};
        }

        [DataMember]
        [Required]
        public MemberOrderDto OrderDto { get; set; }
        [DataMember]
        public MemberFilterBaseDto FilterDto { get; set; }
    }
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberFilterNumberField {
        [EnumMember]
        MemberNo,
        [EnumMember]
        Language,
    }

    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberFilterTextField {
        [EnumMember]
        PostalCode,
        [EnumMember]
        Country,
    }

    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberFilterGuidField {
        [EnumMember]
        MemberTypeId,
    }

    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberFilterDateField {
        [EnumMember]
        EntryDate,
        [EnumMember]
        ExitDate,
    }

    /// <summary>
    /// Ordering choices. MemberNo has value 0, so it is also the default when OrderField is not
    /// sent.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberOrderField {
        [EnumMember]
        MemberNo,
        [EnumMember]
        LastName,
        [EnumMember]
        FirstName,
        [EnumMember]
        City,
        [EnumMember]
        Country,
        [EnumMember]
        Street,
        [EnumMember]
        PostalCode,
        [EnumMember]
        MemberType,
        [EnumMember]
        Language,
    }

    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum MemberOrderType {
        [EnumMember]
        Asc,
        [EnumMember]
        Desc,
    }
}
