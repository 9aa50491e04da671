/*
 * A row shape with a nullable DSN key and non-nullable numeric, flag and text columns. DATUM holds
 * its date as a string rather than a DateTime, so reading it as a date goes through the base class
 * Parse helper.
 */
using SELLAZA.DataMigration.DB;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    public class TBJournal : AccessDbEntityBase<Customer>
    {
        [Key]
        public int? DSN { get; set; }
        public int DSN_Periode { get; set; }
        public int BUCHUNG { get; set; }
        public string DATUM { get; set; }
        public string BOOKTEXT { get; set; }
        public int DSN_KontoSoll { get; set; }
        public int DSN_KontoHaben { get; set; }
        public double BETRAG { get; set; }
        public short BUCHTYP { get; set; }
        public short INDEX { get; set; }
        public bool EROEFFNUNG { get; set; }
        public bool OP { get; set; }
        public string BELEG { get; set; }       
    }
}
