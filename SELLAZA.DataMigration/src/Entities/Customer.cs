/*
 * Maps one customer row, mostly as nullable columns, so missing source values stay null instead of
 * becoming zero or false. DataAnnotations attributes carry the length and date-pattern limits used
 * by validation. The three date columns are kept as digit strings, and ENTAsDate converts one of
 * them through the base class parse and format helpers. When ContactEntitiesMapper copies from
 * this class, underscores in its property names are removed before the names are matched.
 */
using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    public class Customer : AccessDbEntityBase<Customer>, IIdEntity
    {        
        /// <summary>
        /// Starts Id as the all-zero Guid, equal to Guid.Empty, whereas the other entities here
        /// draw Guid.NewGuid(). Any distinct Id has to be assigned afterwards.
        /// </summary>
        public Customer()
        {
            Id = new Guid("00000000-0000-0000-0000-000000000000");
        }
        /// <summary>
        /// The key is nullable, so an unset key reads as null rather than 0.
        /// </summary>
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// When this is a mapping source, the underscore is dropped before comparison, so
        /// DSN_CustomerTitle is compared as DSNCustomerTitle.
        /// </summary>
        public int? DSN_CustomerTitle { get; set; }
        public int? DSN_MemberType { get; set; }
        public int? DSN_MemberTypeEx { get; set; }
        public int? DSN_MemberChef { get; set; }
        public int? MEM { get; set; }
        public short? TIT { get; set; }
        /// <summary>
        /// MaxLength is only checked by DataAnnotations validation; the auto-property itself
        /// accepts longer strings.
        /// </summary>
        [MaxLength(50)]
        public string LN { get; set; }
        [MaxLength(50)]
        public string LNZ { get; set; }
        [MaxLength(50)]
        public string FN { get; set; }
        [MaxLength(50)]
        public string AD1 { get; set; }
        [MaxLength(50)]
        public string AD2 { get; set; }
        [MaxLength(50)]
        public string AD3 { get; set; }
        [MaxLength(50)]
        public string AD4 { get; set; }
        [MaxLength(8)]
        public string ZIP { get; set; }
        [MaxLength(50)]
        public string CTY { get; set; }
        [MaxLength(50)]
        public string CNT { get; set; }
        [MaxLength(20)]
        public string TLP { get; set; }
        [MaxLength(20)]
        public string TLG { get; set; }
        [MaxLength(20)]
        public string FAX { get; set; }
        [MaxLength(50)]
        public string EML { get; set; }
        [MaxLength(80)]
        public string HPG { get; set; }
        [MaxLength(250)]
        public string COM { get; set; }
        public bool? COZ { get; set; }
        [MaxLength(11)]
        public string DEB { get; set; }
        public short? ZFR { get; set; }
        public short? LAN { get; set; }
        public short? SEX { get; set; }
        /// <summary>
        /// Accepts an empty string or exactly 4, 6 or 8 digits, matching the yyyy, yyyyMM and
        /// yyyyMMdd prefixes of the base format. Separators or 5 digits fail. The attribute treats
        /// null as valid.
        /// </summary>
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid BirthDate")]
        [MaxLength(50)]
        public string BIR { get; set; }
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid EntryDate")]
        [MaxLength(50)]
        public string ENT { get; set; }
        /// <summary>
        /// Not mapped, so it never becomes a column. Reading parses ENT each time. Writing stores
        /// exactly 8 digits (yyyyMMdd) and drops the time of day, which keeps ENT inside its
        /// pattern.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime ENTAsDate
        {
            get
            {
                return this.Parse(ENT);
            }
            set
            {
                ENT = ToString(value, 8);
            }
        }

        /// <summary>
        /// Same pattern as BIR and ENT, but with no DateTime wrapper, so callers handle the raw
        /// string.
        /// </summary>
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid QuitDate")]
        [MaxLength(50)]
        public string QUI { get; set; }
        public int? DSN_FU1 { get; set; }
        public int? DSN_FU2 { get; set; }
        public int? DSN_FU3 { get; set; }
        public int? DSN_FU4 { get; set; }
        public int? DSN_FU5 { get; set; }
        public int? DSN_FU6 { get; set; }
        /// <summary>
        /// OPYN and OPTXT columns come in numbered sets of ten, declared in two blocks, 01 to 04
        /// here and 05 to 10 further down.
        /// </summary>
        public bool? OPYN01 { get; set; }
        public bool? OPYN02 { get; set; }
        public bool? OPYN03 { get; set; }
        public bool? OPYN04 { get; set; }
        [MaxLength(32)]
        public string OPTXT01 { get; set; }
        [MaxLength(32)]
        public string OPTXT02 { get; set; }
        [MaxLength(32)]
        public string OPTXT03 { get; set; }
        [MaxLength(32)]
        public string OPTXT04 { get; set; }
        public int? DSN_CO1 { get; set; }
        public int? DSN_CO2 { get; set; }
        public int? DSN_CO3 { get; set; }
        public int? DSN_CO4 { get; set; }
        public int? DSN_CO5 { get; set; }
        public int? DSN_CO6 { get; set; }
        [MaxLength(12)]
        public string VRB { get; set; }
        [MaxLength(32)]
        public string MOB { get; set; }
        public short? DDJ { get; set; }
        public short? DDS { get; set; }
        public short? DDE { get; set; }
        public bool? BLG { get; set; }
        [MaxLength(11)]
        public string KTO { get; set; }
        [MaxLength(10)]
        public string RS1 { get; set; }
        public double? RS2 { get; set; }
        public bool? RS3 { get; set; }
        [MaxLength(50)]
        public string RS4 { get; set; }
        public bool? NOWERBUNG { get; set; }
        public bool? OPYN05 { get; set; }
        public bool? OPYN06 { get; set; }
        public bool? OPYN07 { get; set; }
        public bool? OPYN08 { get; set; }
        public bool? OPYN09 { get; set; }
        public bool? OPYN10 { get; set; }
        [MaxLength(32)]
        public string OPTXT05 { get; set; }
        [MaxLength(32)]
        public string OPTXT06 { get; set; }
        [MaxLength(32)]
        public string OPTXT07 { get; set; }
        [MaxLength(32)]
        public string OPTXT08 { get; set; }
        [MaxLength(32)]
        public string OPTXT09 { get; set; }
        [MaxLength(32)]
        public string OPTXT10 { get; set; }
        [MaxLength(50)]
        public string FIRMA { get; set; }
        public bool? BILLPNSLIP { get; set; }
        public bool? BILLBPSLIP { get; set; }
        [MaxLength(32)]
        public string BILLPNDETAIL { get; set; }
        [MaxLength(32)]
        public string BILLBPDETAIL { get; set; }
        [MaxLength(32)]
        public string BILLPAYID { get; set; }
        [MaxLength(32)]
        public string BILLYBDETAIL { get; set; }
        public bool? BILLYBSLIP { get; set; }
    }
}
