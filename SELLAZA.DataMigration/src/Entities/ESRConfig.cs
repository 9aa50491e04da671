/*
 * Holds one row of ESR configuration as plain properties, with no Column or length attributes and
 * no Id. The class is internal to the assembly. Unlike the other entities it does not implement
 * IIdEntity and carries only the DSN key.
 */
using SELLAZA.DataMigration.DB;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    class ESRConfig : AccessDbEntityBase<ESRConfig>
    {     
        [Key]
        public int? DSN { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// BANKCODE, ESRTYPE and IPICHARGE are non-nullable numbers. Every other property except
        /// DSN is a string that may be null.
        /// </summary>
        public int BANKCODE { get; set; }
        public string INSTITUT { get; set; }
        public string KONTO { get; set; }
        public string FILIALE { get; set; }
        public string ABSENDER1 { get; set; }
        public string ABSENDER2 { get; set; }
        public string ABSENDER3 { get; set; }
        public string ABSENDER4 { get; set; }
        public string ABS_TEL { get; set; }
        public string ABS_FAX { get; set; }
        public string BESRID { get; set; }
        public string BANKVESR { get; set; }
        public string FREICODE { get; set; }
        public string NEXTRNR { get; set; }
        public short ESRTYPE { get; set; }
        public string BANKBC { get; set; }
        public string BANKADDR1 { get; set; }
        public string BANKADDR2 { get; set; }
        public string BANKADDR3 { get; set; }
        public string BANKADDR4 { get; set; }
        public string VERIADDR1 { get; set; }
        public string VERIADDR2 { get; set; }
        public string VERIADDR3 { get; set; }
        public string VERIADDR4 { get; set; }
        public string WHR { get; set; }
        public short IPICHARGE { get; set; }
        public string BILLERID { get; set; }
        public string ABS_EMAIL { get; set; }
    }
}
