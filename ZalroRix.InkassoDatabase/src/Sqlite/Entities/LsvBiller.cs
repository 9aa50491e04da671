namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using ZalroRix.InkassoDatabase.Enums;
    using ZalroRix.Shared.Core.StructuredAddress;

    /// <summary>
    /// Entity pour les creancièrs LSV(+)
    /// </summary>
    public class LsvBiller : IBankAddress,  IAccountHolderAddress
    {
        /// <summary>
        /// Numéro BC du bénéficiaire BC = 3-4 chiffres  LSV+ = 5 chiffres
        /// </summary>
        [MaxLength(5)]
        public string LsvId { get; set; }

        /// <summary>
        /// Numéro IBAN du compte de recette
        /// </summary>
        [MaxLength(35)]
        public string Iban { get; set; }

        /// <summary>
        /// Identifikation BESR
        /// </summary>
        [MaxLength(11)]
        public string EsrTn { get; set; }

        [MaxLength(10)]
        public string BesrId { get; set; }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [MaxLength(50)]
        public string BankAddr1 { get; set; }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [MaxLength(50)]
        public string BankAddr2 { get; set; }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [MaxLength(50)]
        public string BankAddr3 { get; set; }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [NotMapped]
        public string BankAddr4
        {
            // The fourth bank line is derived from postal code and town; lines one to three are
            // stored columns, unlike on the payer.
            get => ((this.BankPstCd ?? string.Empty) + " " + (this.BankTwnNm ?? string.Empty)).Trim();
            // Writes are ignored so the derived line cannot drift from BankPstCd and BankTwnNm.
            set { }
        }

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
        /// Type d'addresse
        /// </summary>
        [Required]
        public AddressType BankAddressType { get; set; }

        /// <summary>
        /// Nom complémentaire du débiteur
        /// </summary>
        [MaxLength(50)]
        public string HolderAddr1 { get; set; }

        /// <summary>
        /// Nom complémentaire du débiteur
        /// </summary>
        [MaxLength(50)]
        public string HolderAddr2 { get; set; }

        /// <summary>
        /// Nom complémentaire du débiteur
        /// </summary>
        [MaxLength(50)]
        public string HolderAddr3 { get; set; }

        /// <summary>
        /// NPA / localité false du débiteur
        /// </summary>
        [NotMapped]
        public string HolderAddr4
        {
            // The first three holder lines are stored for a biller; only the fourth is derived, as
            // "postal code town", trimmed.
            get => ((this.HolderPstCd ?? string.Empty) + " " + (this.HolderTwnNm ?? string.Empty)).Trim();
            // The setter is empty because the line is not mapped and always rebuilt.
            set { }
        }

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

        [MaxLength(2)]
        public string HolderCtry { get; set; }

        /// <summary>
        /// Type d'addresse
        /// </summary>
        [Required]
        public AddressType HolderAddressType { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [MaxLength(3)]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = System.Guid.NewGuid();
    }
}
