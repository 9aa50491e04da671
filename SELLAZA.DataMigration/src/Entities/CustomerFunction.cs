/*
 * Maps a row of the Functions table, with Column attributes renaming TYP, FUNKTION and AKTIV to
 * English property names.
 */
using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SELLAZA.DataMigration.Entities
{
    [Table("Functions")]
    public class CustomerFunction : AccessDbEntityBase<CustomerFunction>, IIdEntity
    {        
        /// <summary>
        /// Every new instance gets a fresh random Id, independent of the DSN key.
        /// </summary>
        public CustomerFunction()
        {
            Id = System.Guid.NewGuid(); 
        }
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }
        [Column("TYP")]
        public short Type { get; set; }
        [Column("FUNKTION")]
        [MaxLength(40)]
        public string Function { get; set; }
        [Column("AKTIV")]
        public bool? IsActive { get; set; }
    }
}
