/*
 * Join entity that links one Account to one Mandator and carries an Active flag. The ForeignKey
 * attributes tie MandatorId and AccountId to the virtual navigation properties of the same names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Entity
{
    public class AccountPerMandator : DatabaseObjectBase<AccountPerMandator>, IEntity
    {
        public AccountPerMandator()
        {
            // Generates the key up front, as Account does.
            Id = Guid.NewGuid();
        }

        [Key]
        [Column("AccountPerMandatorId")]
        public Guid Id { get; set; }

        /// <summary>
        /// An int key, unlike the Guid keys of Account and of this entity.
        /// </summary>
        [Required]
        [ForeignKey("Mandator")]
        public int MandatorId { get; set; }

        [Required]
        [ForeignKey("Account")]
        public Guid AccountId { get; set; }

        public bool Active { get; set; }

        public virtual Account Account { get; set; }

        public virtual Mandator Mandator { get; set; }
    }
}
