using SELLAZA.DataMigration.DB;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SELLAZA.DataMigration.Entities
{
    /// <summary>
    /// Represents a MemberCost in the database.
    /// </summary>
    [Table("MemberCost")]
    public class CustomerFee : AccessDbEntityBase<CustomerFee>, IIdEntity
    {        
        /// <summary>
        /// Each new instance gets a fresh Guid, so two mappings of the same row produce different
        /// Ids unless Id is copied over.
        /// </summary>
        public CustomerFee()
        {
            Id = System.Guid.NewGuid();
        }
        [Key]
        public int? DSN { get; set; }
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the text of the customer fee.
        /// </summary>
        [Column("TEXT")]
        [MaxLength(40)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the amount of the customer fee.
        /// </summary>
        [Column("BETRAG")]
        public double Amount { get; set; }

        /// <summary>
        /// Gets or sets the account of the customer fee.
        /// </summary>
        [Column("KONTO")]
        [MaxLength(11)]
        public string Account { get; set; }

        /// <summary>
        /// Gets or sets the cost center code of the customer fee.
        /// </summary>
        [Column("KSTCODE")]
        [MaxLength(6)]
        public string CostCenterCode { get; set; }
    }
}
