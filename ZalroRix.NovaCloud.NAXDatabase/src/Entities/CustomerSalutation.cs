/*
 * Maps a row of the CustomerTitle table: a code, a letter salutation, an address salutation and a
 * language. LanguageCode exposes the stored Int16 Language as the Languages enum and is not mapped
 * to a column.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    [Table("CustomerTitle")]
    public class CustomerSalutation : AccessDbEntityBase<CustomerSalutation>
    {
        /// <summary>
        /// Required together with MinLength(1), so both null and an empty code fail validation.
        /// </summary>
        [MaxLength(30)]
        [MinLength(1)]
        [Required]
        [Column("CODE")]
        public string Code { get; set; }

        [MaxLength(50)]
        [MinLength(1)]
        [Required]
        [Column("ANREDE")]
        public string LetterSalutation { get; set; }

        [Column("ZUSATZ")]
        public Int16 Addition { get; set; }

        [MaxLength(30)]
        [Column("ADRESSE")]
        public string Salutation { get; set; }

        [Column("SPRACHE")]
        public Int16 Language { get; set; }

        /// <summary>
        /// Casts in both directions, so a stored 2 reads as French. A stored value outside 0 to 4
        /// still casts without error, to an enum value that has no name.
        /// </summary>
        [NotMapped]
        public Languages LanguageCode
        {
            get { return (Languages)Language; }
            set { Language = (Int16)value; }
        }
    }
}
