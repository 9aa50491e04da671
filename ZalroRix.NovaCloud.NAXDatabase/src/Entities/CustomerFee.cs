/*
 * Maps a row of the MemberCost table. Column attributes bind the table's column names TEXT,
 * BETRAG, KONTO and KSTCODE to the English property names, so queries use the properties while the
 * stored columns keep their names.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    [Table("MemberCost")]
    public class CustomerFee : AccessDbEntityBase<CustomerFee>
    {
        [MaxLength(40)]
        [Column("TEXT")]
        public string Text { get; set; }

        /// <summary>
        /// Unlike most fields of Customer, this is a non-nullable Double, so an unset amount reads
        /// as 0.
        /// </summary>
        [Column("BETRAG")]
        public Double Amount { get; set; }

        [MaxLength(11)]
        [Column("KONTO")]
        public string Account { get; set; }

        [MaxLength(6)]
        [Column("KSTCODE")]
        public string CostCenterCode { get; set; }
    }
}
