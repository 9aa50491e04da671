/*
 * Defines the AccountTransaction entity, one booking on an Account, keyed by a Guid generated in
 * the constructor and stored as AccountTransactionId. A booking has valuta and booking dates, up
 * to eight 150-character text lines of which only the first is required, and a decimal amount. It
 * also holds optional opening and closing balances with int type and source codes, bank and
 * statement references, a hash and nullable CM fields. Its Account navigation property is added to
 * the set of excluded properties that the base class builds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Entity
{
    public class AccountTransaction : DatabaseObjectBase<AccountTransaction>, IEntity
    {
        public AccountTransaction()
        {
            // Gives the booking its key before it is added, so it can be referenced at once.
            Id = Guid.NewGuid();
        }

        [Key]
        [Column("AccountTransactionId")]
        public Guid Id { get; set; }

        [Required]
        [ForeignKey("Account")]
        public Guid AccountId { get; set; }

        [Required]
        public DateTime ValutaDate { get; set; }

        [Required]
        public DateTime BookingDate { get; set; }

        [Required]
        [MaxLength(150)]
        public string BookingText1 { get; set; }

        [MaxLength(150)]
        public string BookingText2 { get; set; }

        [MaxLength(150)]
        public string BookingText3 { get; set; }

        [MaxLength(150)]
        public string BookingText4 { get; set; }

        [MaxLength(150)]
        public string BookingText5 { get; set; }

        [MaxLength(150)]
        public string BookingText6 { get; set; }

        [MaxLength(150)]
        public string BookingText7 { get; set; }

        [MaxLength(150)]
        public string BookingText8 { get; set; }

        /// <summary>
        /// Decimal keeps exact decimal fractions in amounts, with no binary floating-point
        /// rounding.
        /// </summary>
        [Required]
        public decimal Amount { get; set; }

        public decimal? OpeningBalance { get; set; }

        public int? OpeningBalanceType { get; set; }

        public int? OpeningBalanceSource { get; set; }

        public decimal? ClosingBalance { get; set; }

        public int? ClosingBalanceType { get; set; }

        public int? ClosingBalanceSource { get; set; }

        [MaxLength(50)]
        public string TxIdBank { get; set; }

        public int? TxIdIntraDay { get; set; }

        public int? BookingFlag { get; set; }

        [MaxLength(32)]
        public string Hash { get; set; }

        public DateTime? StatementDate { get; set; }

        [MaxLength(35)]
        public string StatementNumber { get; set; }

        public bool? LastTxPerDay { get; set; }

        [MaxLength(50)]
        public string CMFibuName { get; set; }

        public int? CMPeriodeId { get; set; }

        public int? CMBookingId { get; set; }

        /// <summary>
        /// Navigation to the owning account, linked through AccountId by the ForeignKey attribute
        /// on that property.
        /// </summary>
        public virtual Account Account { get; set; }
        
        /// <summary>
        /// Starts from the set the base class returns for the same flag and adds the name of the
        /// Account navigation property. Using nameof keeps the entry correct if the property is
        /// renamed.
        /// </summary>
        protected override HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            var set = base.GetExcludedProperties(excludeProperties);

            set.Add(nameof(Account));
            
            return set;
        }
    }
}
