/*
 * Maps a row of the Functions table: a numeric type, a function name of up to 40 characters and an
 * active flag.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    [Table("Functions")]
    public class CustomerFunction : AccessDbEntityBase<CustomerFunction>
    {
        [Column("TYP")]
        public Int16 Type { get; set; }

        [MaxLength(40)]
        [Column("FUNKTION")]
        public string Function { get; set; }

        /// <summary>
        /// Nullable, so a row can leave its active state unset; null is neither true nor false.
        /// </summary>
        [Column("AKTIV")]
        public Boolean? IsActive { get; set; }
    }
}
