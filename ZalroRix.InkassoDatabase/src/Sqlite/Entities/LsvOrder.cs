namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using ZalroRix.InkassoDatabase.Enums;
    using ZalroRix.Shared.Core.StructuredAddress;

    /// <summary>
    /// Entity pour les ordres de prélévement LSV
    /// </summary>
    public class LsvOrder : IAccountHolderAddress
    {
        /// <summary>
        /// Numéro de l'ordre de prélévement du rubrik de facturation
        /// </summary>
        public int OrderNumber { get; set; }

        /// <summary>
        /// Numéro de référence de l'ordre LSV
        /// </summary>
        [MaxLength(18)]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets the lsv payer.
        /// </summary>
        [ForeignKey("LsvPayer")]
        public Guid? LsvPayerId { get; set; }

        /// <summary>
        /// Gets or sets the lsv payer.
        /// </summary>
        public virtual LsvPayer LsvPayer { get; set; }

        /// <summary>
        /// Date de l'échéance
        /// </summary>
        [Required]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Update date of the LSVOrder
        /// </summary>
        public DateTime? Updated { get; set; }

        /// <summary>
        /// LSV  Creation date
        /// </summary>
        public DateTime? LsvCreationDate { get; set; }

        /// <summary>
        /// Date of payment
        /// </summary>
        public DateTime? Paid { get; set; }

        /// <summary>
        /// Nom du debiteur false
        /// </summary>
        [NotMapped]
        public string HolderAddr1
        {
            // The name is the first holder address line; null reads as empty so callers never get
            // null.
            get => this.HolderName ?? string.Empty;
            // The setter discards writes so the interface can be implemented while the value stays
            // derived from HolderName.
            set { }
        }

        /// <summary>
        /// Nom complémentaire du debiteur
        /// </summary>
        [MaxLength(50)]
        public string HolderAddr2 { get; set; }

        /// <summary>
        /// Nom complémentaire du debiteur
        /// </summary>
        [MaxLength(50)]
        public string HolderAddr3 { get; set; }

        /// <summary>
        /// NPA / localité false du debiteur
        /// </summary>
        [NotMapped]
        public string HolderAddr4
        {
            // Example: postal code "1000" and town "Lausanne" give "1000 Lausanne"; with only the
            // town set, Trim drops the leading space and gives "Lausanne".
            get => ((this.HolderPstCd ?? string.Empty) + " " + (this.HolderTwnNm ?? string.Empty)).Trim();
            // Writes are ignored; the line is always rebuilt from HolderPstCd and HolderTwnNm, and
            // it is not mapped, so nothing is stored for it.
            set { }
        }

        /// <summary>
        /// Nom du debiteur
        /// </summary>
        [MaxLength(70)]
        public string HolderName { get; set; }

        /// <summary>
        /// Rue du debiteur
        /// </summary>
        [MaxLength(70)]
        public string HolderStrtNm { get; set; }

        /// <summary>
        /// Numéro du debiteur
        /// </summary>
        [MaxLength(16)]
        public string HolderBldgNb { get; set; }

        /// <summary>
        /// NPA du debiteur
        /// </summary>
        [MaxLength(16)]
        public string HolderPstCd { get; set; }

        /// <summary>
        /// Localité du debiteur
        /// </summary>
        [MaxLength(35)]
        public string HolderTwnNm { get; set; }

        /// <summary>
        /// Address du debiteur
        /// </summary>
        [MaxLength(70)]
        public string HolderAdrLine1 { get; set; }

        /// <summary>
        /// Complément d'address du debiteur
        /// </summary>
        [MaxLength(70)]
        public string HolderAdrLine2 { get; set; }

        /// <summary>
        /// Pays du debiteur - default suisse
        /// </summary>
        [MaxLength(2)]
        public string HolderCtry { get; set; }

        /// <summary>
        /// Type d'addresse 
        /// </summary>
        [Required]
        public AddressType HolderAddressType { get; set; }

        /// <summary>
        /// Numéro IBAN du compte de recette
        /// </summary>
        [MaxLength(35)]
        public string Iban { get; set; }

        /// <summary>
        /// Numéro BC du bénéficiaire
        /// </summary>
        [MaxLength(5)]
        public string BcNummber { get; set; }

        /// <summary>
        /// Gets or sets the lsv method.
        /// </summary>
        [Required]
        public LSVMethod LsvMethod { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [Required]
        [MaxLength(3)]
        public string Currency { get; set; }

        /// <summary>
        /// Amount to be paid by the Payer
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Amount paid by debitor
        /// </summary>
        public decimal AmountPaid { get; set; }

        /// <summary>
        /// Texte d'info sur le versement
        /// </summary>
        [MaxLength(35)]
        public string Message1 { get; set; }

        /// <summary>
        /// Gets or sets the message2.
        /// </summary>
        [MaxLength(35)]
        public string Message2 { get; set; }

        /// <summary>
        /// Gets or sets the message3.
        /// </summary>
        [MaxLength(35)]
        public string Message3 { get; set; }

        /// <summary>
        /// Gets or sets the message4.
        /// </summary>
        [MaxLength(35)]
        public string Message4 { get; set; }

        /// <summary>
        /// Texte de réservé à l'utilisateur
        /// </summary>
        [MaxLength(35)]
        public string AdditionalText { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = System.Guid.NewGuid();

        /// <summary>
        /// Creation date de l'entry
        /// </summary>
        [Required]
        public DateTime Created { get; set; } = System.DateTime.Now;


    }
}
