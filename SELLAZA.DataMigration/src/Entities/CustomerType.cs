/*
 * Maps a row of the MemberType table, giving its ART, BEITRAG, SAMMEL, KONTO, BESCHREIBUNG and
 * KSTCODE columns English property names. Each instance starts with a new random Id.
 */
using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SELLAZA.DataMigration.Entities
{
    [Table("MemberType")]
    public class CustomerType : AccessDbEntityBase<CustomerType>, IIdEntity
    {        
        public CustomerType()
        {            
            this.Id = System.Guid.NewGuid();
        }
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }
        [Column("ART")]
        [MaxLength(30)]
        public string Kind { get; set; }
        /// <summary>
        /// Unlike DSN, Amount and Collect are non-nullable, so they cannot hold null.
        /// </summary>
        [Column("BEITRAG")]
        public double Amount { get; set; }
        [Column("SAMMEL")]
        public bool Collect { get; set; }
        [Column("KONTO")]
        [MaxLength(11)]
        public string Account { get; set; }
        [Column("BESCHREIBUNG")]
        [MaxLength(255)]
        public string Description { get; set; }
        [Column("KSTCODE")]
        [MaxLength(6)]
        public string CostCenterCode { get; set; }
    }
}
