/*
 * A row shape whose PERBEGINN and PERENDE are strings rather than DateTime values, beside
 * PERBEZEICHNUNG, an AKTUELL flag and a short PERSTATUS, under a nullable DSN key.
 */
using SELLAZA.DataMigration.DB;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    public class TBPeriode : AccessDbEntityBase<Customer>
    {
        [Key]
        public int? DSN { get; set; }
        public string PERBEZEICHNUNG { get; set; }
        public string PERBEGINN { get; set; }
        public string PERENDE { get; set; }
        public bool AKTUELL { get; set; }
        public short PERSTATUS { get; set; }
    }
}
