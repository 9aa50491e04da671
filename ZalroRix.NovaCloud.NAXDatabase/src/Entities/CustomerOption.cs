/*
 * Maps a row of the Options table: a type and an index, both non-nullable Int16, and a text of up
 * to 30 characters.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    [Table("Options")]
    public class CustomerOption : AccessDbEntityBase<CustomerOption>
    {
        [Column("TYP")]
        public Int16 Type { get; set; }

        /// <summary>
        /// The property Index is bound to the column named INDEX.
        /// </summary>
        [Column("INDEX")]
        public Int16 Index { get; set; }

        [MaxLength(30)]
        [Column("TEXT")]
        public string Text { get; set; }
    }
}
