/*
 * Holds the extra member fields that travel inside MemberDto.AdditionalData. Every value is
 * nullable, so a field left out of the message deserializes as null rather than zero or false. The
 * string caps take effect only when DataAnnotations validation runs, because the serializer itself
 * does not truncate.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberAdditionalDataDto
    {
        /// <summary>
        /// The DSN_ int members carry no attribute beyond DataMember, so any int or null is
        /// accepted.
        /// </summary>
        [DataMember]
        public int? DSN_CustomerTitle { get; set; }

        [DataMember]
        public int? DSN_MemberType { get; set; }

        [DataMember]
        public int? DSN_MemberTypeEx { get; set; }

        [DataMember]
        public int? DSN_MemberChef { get; set; }

        [DataMember]
        public short? TIT { get; set; }

        /// <summary>
        /// MaxLength(50) fails validation for a 51-character value but lets null through. The other
        /// string caps here (20, 11, 12, 10 and 32) work the same way.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        public string LNZ { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string TLG { get; set; }

        [DataMember]
        public bool? COZ { get; set; }

        [DataMember]
        [MaxLength(11)]
        public string DEB { get; set; }

        [DataMember]
        public short? ZFR { get; set; }

        /// <summary>
        /// DSN_FU1 to DSN_FU6 and DSN_CO1 to DSN_CO6 form two runs of six numbered int slots with
        /// identical contracts.
        /// </summary>
        [DataMember]
        public int? DSN_FU1 { get; set; }

        [DataMember]
        public int? DSN_FU2 { get; set; }

        [DataMember]
        public int? DSN_FU3 { get; set; }

        [DataMember]
        public int? DSN_FU4 { get; set; }

        [DataMember]
        public int? DSN_FU5 { get; set; }

        [DataMember]
        public int? DSN_FU6 { get; set; }

        [DataMember]
        public int? DSN_CO1 { get; set; }

        [DataMember]
        public int? DSN_CO2 { get; set; }

        [DataMember]
        public int? DSN_CO3 { get; set; }

        [DataMember]
        public int? DSN_CO4 { get; set; }

        [DataMember]
        public int? DSN_CO5 { get; set; }

        [DataMember]
        public int? DSN_CO6 { get; set; }

        [DataMember]
        [MaxLength(12)]
        public string VRB { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string MOB { get; set; }

        [DataMember]
        public short? DDJ { get; set; }

        [DataMember]
        public short? DDS { get; set; }

        [DataMember]
        public short? DDE { get; set; }

        [DataMember]
        public bool? BLG { get; set; }

        [DataMember]
        [MaxLength(11)]
        public string KTO { get; set; }

        [DataMember]
        [MaxLength(10)]
        public string RS1 { get; set; }

        /// <summary>
        /// RS2 is the only floating-point member, so it can hold fractional values that the short
        /// and int members cannot.
        /// </summary>
        [DataMember]
        public double? RS2 { get; set; }

        [DataMember]
        public bool? RS3 { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string RS4 { get; set; }

        [DataMember]
        public bool? NOWERBUNG { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string FIRMA { get; set; }

        [DataMember]
        public bool? BILLPNSLIP { get; set; }

        [DataMember]
        public bool? BILLBPSLIP { get; set; }

        /// <summary>
        /// Each BILL string shares the same 32-character cap and sits next to nullable bool flags
        /// of the same prefix.
        /// </summary>
        [DataMember]
        [MaxLength(32)]
        public string BILLPNDETAIL { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string BILLBPDETAIL { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string BILLPAYID { get; set; }

        [DataMember]
        [MaxLength(32)]
        public string BILLYBDETAIL { get; set; }

        [DataMember]
        public bool? BILLYBSLIP { get; set; }
    }
}
