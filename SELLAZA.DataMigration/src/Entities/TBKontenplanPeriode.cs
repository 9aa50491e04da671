/*
 * A row shape pairing a DSN_Periode value and a DSN_Kontenplan value with a Saldo, under a
 * nullable DSN key.
 */
using SELLAZA.DataMigration.DB;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    public class TBKontenplanPeriode : AccessDbEntityBase<Customer>
    {
        [Key]
        public int? DSN { get; set; }
        public int DSN_Periode { get; set; }
        public int DSN_Kontenplan { get; set; }
        public double Saldo { get; set; }
    }
}
