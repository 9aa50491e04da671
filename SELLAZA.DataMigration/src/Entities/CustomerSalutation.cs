/*
 * Maps a row of the CustomerTitle table, with Column attributes linking English property names to
 * the stored column names. A NotMapped wrapper exposes the language column as the Languages enum.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SELLAZA.DataMigration.Entities
{
    [Table("CustomerTitle")]
    public class CustomerSalutation : AccessDbEntityBase<CustomerSalutation>, IIdEntity
    {        
        public CustomerSalutation()
        {            
            Id = System.Guid.NewGuid();
        }
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Required together with MinLength(1) rejects null and empty codes during validation.
        /// </summary>
        [Column("CODE")]
        [MaxLength(30)]
        [MinLength(1)]
        [Required]
        public string Code { get; set; }
        [Column("ANREDE")]
        [MaxLength(50)]
        [MinLength(1)]
        [Required]
        public string LetterSalutation { get; set; }
        [Column("ZUSATZ")]
        public short Addition { get; set; }
        [Column("ADRESSE")]
        [MaxLength(30)]        
        public string Salutation { get; set; }
        [Column("SPRACHE")]
        public short Language { get; set; }
        /// <summary>
        /// Plain casts in both directions: any short reads back as a Languages value even if the
        /// enum defines no member for it, and writing stores the enum's underlying number.
        /// </summary>
        [NotMapped]
        public Languages LanguageCode {
            get
            {
                return (Languages)Language;
            }
            set
            {
                Language = (short)value;
            }
        }
    }
}
