/*
 * Entity Framework entity classes for the user data database, with data annotations that set keys,
 * required columns and string lengths. Mandator and Payment derive from DatabaseObjectBase and get
 * a new Guid Id in their constructors. User derives from EntityBase and sets nothing in its
 * constructor. Payment keeps the beneficiary and bank addresses in two forms, four legacy lines
 * and structured name, street and country columns, each with an AddressType column. It also links
 * to its Account through AccountId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Entity
{
    /// <summary>
    /// The Guid Id is required and assigned on construction, but the table key is the integer
    /// MandatorId.
    /// </summary>
    public class Mandator : DatabaseObjectBase<Mandator>, IEntity
    {
        public Mandator()
        {
            this.Id = Guid.NewGuid();
        }

        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Marked as key, so EF uses MandatorId for identity and lookups rather than the Guid Id.
        /// </summary>
        [Key]
        [Required]
        public int MandatorId { get; set; }

        public int Number { get; set; }

        [MaxLength(100)]
        public string Name { get; set; }

        [MaxLength(50)]
        public string Password { get; set; }

        [MaxLength(100)]
        public string Description { get; set; }

        [MaxLength(50)]
        public string Address1 { get; set; }

        [MaxLength(50)]
        public string Address2 { get; set; }

        [MaxLength(50)]
        public string Address3 { get; set; }

        [MaxLength(50)]
        public string Address4 { get; set; }

        public int DBType { get; set; }

        /// <summary>
        /// Up to 250 characters stored as plain column data alongside DBType.
        /// </summary>
        [MaxLength(250)]
        public string DBConnectionString { get; set; }

        public int? FIBUType { get; set; }

        public int? CMMandator { get; set; }

        [MaxLength(50)]
        public string CMPassword { get; set; }

        public int Type { get; set; }
    }

    /// <summary>
    /// A payment order that implements IPaymentAddresses from the structured address library. Each
    /// address has legacy four-line columns and structured columns.
    /// </summary>
    public class Payment : DatabaseObjectBase<Payment>, IEntity, ZalroRix.Shared.Core.StructuredAddress.IPaymentAddresses
    {
        public Payment()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// The Guid Id is both the key and the PaymentId column, so a new Payment already has its
        /// key before it is saved.
        /// </summary>
        [Key]
        [Column("PaymentId")]
        public Guid Id { get; set; }

        /// <summary>
        /// Names the Account navigation property as the relation that this required column fills.
        /// </summary>
        [Required]
        [ForeignKey("Account")]
        public Guid AccountId { get; set; }

        public Guid? CategoryId { get; set; }

        public Guid? PaymentListId { get; set; }

        [Required]
        public int PaymentType { get; set; }

        /// <summary>
        /// A required non-nullable DateTime; an unset value stays DateTime.MinValue and still
        /// passes [Required].
        /// </summary>
        [Required]
        public DateTime DueDate { get; set; }


        public DateTime? Archived { get; set; }

        public decimal Amount { get; set; }

        [MaxLength(50)]
        public string BenAccount { get; set; }

        [MaxLength(50)]
        public string BenAddr1 { get; set; }

        [MaxLength(50)]
        public string BenAddr2 { get; set; }

        [MaxLength(50)]
        public string BenAddr3 { get; set; }

        [MaxLength(50)]
        public string BenAddr4 { get; set; }

        [MaxLength(30)]
        public string BankAccount { get; set; }

        [MaxLength(12)]
        public string BankBIC { get; set; }

        public int? BankBC { get; set; }

        [MaxLength(50)]
        public string BankAddr1 { get; set; }

        [MaxLength(50)]
        public string BankAddr2 { get; set; }

        [MaxLength(50)]
        public string BankAddr3 { get; set; }

        [MaxLength(50)]
        public string BankAddr4 { get; set; }

        /// <summary>
        /// Bank instruction and Message allow 120 characters, more than the 50 of the legacy
        /// address lines.
        /// </summary>
        [MaxLength(120)]
        public string BankInstruction { get; set; }

        [MaxLength(50)]
        public string Bookingtext { get; set; }

        [MaxLength(27)]
        public string ComReference { get; set; }

        [MaxLength(120)]
        public string Message { get; set; }

        [Required]
        public bool Abroad { get; set; }

        [MaxLength(3)]
        public string Currency { get; set; }

        /// <summary>
        /// Country allows four characters, while the structured BenCtry and BankCtry below allow
        /// two.
        /// </summary>
        [MaxLength(4)]
        public string Country { get; set; }

        [MaxLength(50)]
        public string CMFibuName { get; set; }

        public int? Flag { get; set; }

        public int? VisumUser1 { get; set; }

        public int? VisumUser2 { get; set; }

        public int? CMPeriodeId { get; set; }

        public int? CMBookingId { get; set; }

        public int? SELLAZAStatusFlag { get; set; }

        [Required]
        public int MandatorId { get; set; }

        /// <summary>
        /// Structured beneficiary columns start here; BenAddressType tells which set, legacy lines
        /// or structured fields, holds the address.
        /// </summary>
        [MaxLength(70)]
        public string BenName { get; set; }

        [MaxLength(70)]
        public string BenStrtNm { get; set; }

        [MaxLength(16)]
        public string BenBldgNb { get; set; }

        [MaxLength(16)]
        public string BenPstCd { get; set; }

        [MaxLength(35)]
        public string BenTwnNm { get; set; }

        [MaxLength(70)]
        public string BenAdrLine1 { get; set; }

        [MaxLength(70)]
        public string BenAdrLine2 { get; set; }

        [MaxLength(2)]
        public string BenCtry { get; set; }

        /// <summary>
        /// AddressType is a non-nullable enum, so [Required] is always met and an unset value is
        /// the enum's default.
        /// </summary>
        [Required]
        public AddressType BenAddressType { get; set; }

        [MaxLength(70)]
        public string BankName { get; set; }

        [MaxLength(70)]
        public string BankStrtNm { get; set; }

        [MaxLength(16)]
        public string BankBldgNb { get; set; }

        [MaxLength(16)]
        public string BankPstCd { get; set; }

        [MaxLength(35)]
        public string BankTwnNm { get; set; }

        [MaxLength(70)]
        public string BankAdrLine1 { get; set; }

        [MaxLength(70)]
        public string BankAdrLine2 { get; set; }

        [MaxLength(2)]
        public string BankCtry { get; set; }

        /// <summary>
        /// Plays the same role for the bank address fields as BenAddressType does for the
        /// beneficiary.
        /// </summary>
        [Required]
        public AddressType BankAddressType { get; set; }

        /// <summary>
        /// Virtual, so EF can override it with a lazy-loading proxy when the context allows
        /// proxies; otherwise it must be loaded explicitly.
        /// </summary>
        public virtual Account Account { get; set; }

        [MaxLength(2048)]
        public string QRCode { get; set; }

        /// <summary>
        /// Kept as an int column rather than a bool, next to the QR code string of up to 2048
        /// characters.
        /// </summary>
        public int QRManuallyCreated { get; set; }

        /// <summary>
        /// Returns the excluded properties of the base class, extended by the Account navigation property
        /// </summary>
        /// <param name="excludeProperties">passed on to the base class</param>
        /// <returns>Hashset of excluded property names, always including "Account"</returns>
        protected override HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            var res = base.GetExcludedProperties(excludeProperties);
            // Account is added whatever excludeProperties is, so the navigation property is always
            // left out.
            res.Add("Account");
            return res;
        }
    }
    /// <summary>
    /// No Id or key is declared here, and the constructor assigns nothing, so identity comes from
    /// EntityBase.
    /// </summary>
    public class User : EntityBase<User>, IEntity
    {
        public User()
        {

        }

        /// <summary>
        /// A non-nullable int, so [Required] passes even for 0.
        /// </summary>
        [Required]
        public int UserId { get; set; }

        [Required]
        [MaxLength(100)]
        public string Name { get; set; }

        [MaxLength(50)]
        public string PasswordHash { get; set; }

        [MaxLength(100)]
        public string Description { get; set; }

        [Required]
        public int Type { get; set; }

        [MaxLength(50)]
        public string ResetPassword { get; set; }

        [MaxLength(20)]
        public string OTPWSecret { get; set; }

        [MaxLength(20)]
        public string OTPWInitialPassword { get; set; }

        /// <summary>
        /// Required enum of one-time password options, stored with the OTPW secret and initial
        /// password columns of up to 20 characters.
        /// </summary>
        [Required]
        public ZalroRix.Shared.Core.OnetimePasswordOptions OTPWOptions { get; set; }
    }
}
