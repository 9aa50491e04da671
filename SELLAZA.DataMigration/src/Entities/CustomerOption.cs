using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SELLAZA.DataMigration.Entities
{
    /// <summary>
    /// Maps to the Options table. Type together with Index identifies an entry.
    /// </summary>
    [Table("Options")]
    public class CustomerOption : AccessDbEntityBase<CustomerOption>, IIdEntity
    {        
        public CustomerOption()
        {
            // A new Guid is drawn every time, so Id is not stable across runs.
            this.Id = System.Guid.NewGuid();
        }
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the option's type.
        /// </summary>
        [Column("TYP")]
        public short Type { get; set; }

        /// <summary>
        /// Gets or sets the option's index.
        /// </summary>
        [Column("INDEX")]
        public short Index { get; set; }
        
        /// <summary>
        /// Gets or sets the option's text.
        /// </summary>
        [Column("TEXT")]
        [MaxLength(30)]
        public string Text { get; set; }
    }
}
