/*
 * Maps a row of the MemberType table: a kind, an amount, a collect flag, an account, a description
 * and a cost-center code. Column attributes bind each property to its stored column name.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    [Table("MemberType")]
    public class CustomerType : AccessDbEntityBase<CustomerType>
    {
        [Column("ART")]
        [MaxLength(30)]
        public string Kind { get; set; }

        /// <summary>
        /// A non-nullable Double, so an unset amount reads as 0.
        /// </summary>
        [Column("BEITRAG")]
        public Double Amount { get; set; }

        /// <summary>
        /// Non-nullable, so an unset flag reads as false rather than null.
        /// </summary>
        [Column("SAMMEL")]
        public Boolean Collect { get; set; }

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
