/*
 * Defines the Account entity that Entity Framework maps through data annotations. It has a Guid
 * key stored in column AccountId, and an account number, type and currency that must be present.
 * Balance data is optional. Holder details are held two ways: as four free address lines, and as
 * structured name, street, building, postcode, town, country and address-type fields. The
 * MaxLength attributes set column sizes and bound what validation accepts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Entity
{
    public class Account : DatabaseObjectBase<Account>, IEntity, IAccountHolderAddress
    {
        /// <summary>
        /// Assigns a fresh Guid so a new account has its key before it is added; when a row is
        /// loaded, Entity Framework overwrites it with the stored value.
        /// </summary>
        public Account()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// The key is stored under the column name AccountId rather than Id.
        /// </summary>
        [Key]
        [Column("AccountId")]
        public Guid Id { get; set; }

        /// <summary>
        /// Required and at most 35 characters.
        /// </summary>
        [MaxLength(35)]
        [Required]
        public string Number { get; set; }

        [MaxLength(35)]
        public string QRIban { get; set; }

        [MaxLength(35)]
        public string PropNumber { get; set; }

        [MaxLength(5)]
        public string BC { get; set; }

        [Required]
        public DebitAccountType Type { get; set; }

        [MaxLength(50)]
        public string Description { get; set; }

        [MaxLength(50)]
        public string HolderAddr1 { get; set; }

        [MaxLength(50)]
        public string HolderAddr2 { get; set; }

        [MaxLength(50)]
        public string HolderAddr3 { get; set; }

        [MaxLength(50)]
        public string HolderAddr4 { get; set; }

        [Required]
        [MaxLength(3)]
        public string Currency { get; set; }

        public float? Balance { get; set; }

        public DateTime? LastUpdate { get; set; }

        [MaxLength(14)]
        public string ESRInfo { get; set; }

        [MaxLength(10)]
        public string FibuAccountNo { get; set; }

        [MaxLength(14)]
        public string HashValue { get; set; }

        [MaxLength(70)]
        public string HolderName { get; set; }

        [MaxLength(70)]
        public string HolderStrtNm { get; set; }

        [MaxLength(16)]
        public string HolderBldgNb { get; set; }

        [MaxLength(16)]
        public string HolderPstCd { get; set; }

        [MaxLength(35)]
        public string HolderTwnNm { get; set; }

        [MaxLength(70)]
        public string HolderAdrLine1 { get; set; }

        [MaxLength(70)]
        public string HolderAdrLine2 { get; set; }

        /// <summary>
        /// Limited to two characters.
        /// </summary>
        [MaxLength(2)]
        public string HolderCtry { get; set; }

        /// <summary>
        /// A non-nullable enum marked Required, so the column is mandatory even when only the free
        /// address lines are used.
        /// </summary>
        [Required]
        public AddressType HolderAddressType { get; set; }
    }
}
