/*
 * A row shape with a nullable DSN key, the strings KONTO and KONTOTEXT, three non-nullable short
 * codes and a KAPITAL flag.
 */
using SELLAZA.DataMigration.DB;
using System.ComponentModel.DataAnnotations;

namespace SELLAZA.DataMigration.Entities
{
    public class TBKontenplan : AccessDbEntityBase<Customer>
    {
        [Key]
        public int? DSN { get; set; }
        public string KONTO { get; set; }
        public short STUFE { get; set; }
        public short STATE { get; set; }
        public short TYP { get; set; }
        public string KONTOTEXT { get; set; }
        public bool KAPITAL { get; set; }
    }
}
