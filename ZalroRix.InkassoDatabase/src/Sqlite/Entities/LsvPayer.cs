namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using ZalroRix.InkassoDatabase.Enums;
    using ZalroRix.Shared.Core.StructuredAddress;

    /// <summary>
    /// Entity pour les débiteurs LSV
    /// </summary>
    public class LsvPayer : IBankAddress, IAccountHolderAddress
    {
        /// <summary>
        /// Update date pour le débiteur
        /// </summary>
        public DateTime? Updated { get; set; }

        /// <summary>
        /// Numéro IBAN du débiteur
        /// </summary>
        [MaxLength(35)]
        public string Iban { get; set; }

        /// <summary>
        /// Nom du debiteur false
        /// </summary>
        [NotMapped]
        public string HolderAddr1
        {
            // The first holder line is the name, never null, so formatting code can concatenate it
            // without checks.
            get => this.HolderName ?? string.Empty;
            // The setter is empty, so mapping a value onto this property has no effect; set
            // HolderName instead.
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
            // Both parts default to empty and the result is trimmed, so missing data gives ""
            // rather than a stray space; for example "8000" alone gives "8000".
            get => ((this.HolderPstCd ?? string.Empty) + " " + (this.HolderTwnNm ?? string.Empty)).Trim();
            // The value is not stored and writes are dropped; it always follows HolderPstCd and
            // HolderTwnNm.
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
        /// Numéro BC du débiteur BC = 3-4 chiffres  LSV+ = 5 chiffres
        /// </summary>
        [MaxLength(5)]
        public string BcNummber { get; set; }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [NotMapped]
        public string BankAddr1
        {
            // The first bank line is the bank name; unlike the biller, a payer keeps no stored
            // free-text bank lines.
            get => this.BankName ?? string.Empty;
            set { }
        }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [NotMapped]
        public string BankAddr2
        {
            // The postal code and town form the second bank line here, while the biller puts them
            // on its fourth line.
            get => ((this.BankPstCd ?? string.Empty) + " " + (this.BankTwnNm ?? string.Empty)).Trim();
            set { }
        }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [NotMapped]
        public string BankAddr3
        {
            // The third and fourth bank lines are always empty for a payer, and writes to them are
            // discarded.
            get => string.Empty;
            set { }
        }

        /// <summary>
        /// Nom complémentaire de la banque
        /// </summary>
        [NotMapped]
        public string BankAddr4
        {
            get => string.Empty;
            set { }
        }

        /// <summary>
        /// Nom de la banque
        /// </summary>
        [MaxLength(70)]
        public string BankName { get; set; }

        /// <summary>
        /// Rue de la banque
        /// </summary>
        [MaxLength(70)]
        public string BankStrtNm { get; set; }

        /// <summary>
        /// Numéro de la banque
        /// </summary>
        [MaxLength(16)]
        public string BankBldgNb { get; set; }

        /// <summary>
        /// NPA de la banque
        /// </summary>
        [MaxLength(16)]
        public string BankPstCd { get; set; }

        /// <summary>
        /// Localité de la banque
        /// </summary>
        [MaxLength(35)]
        public string BankTwnNm { get; set; }

        /// <summary>
        /// Address de la banque
        /// </summary>
        [MaxLength(70)]
        public string BankAdrLine1 { get; set; }

        /// <summary>
        /// Complément d'address de la banque
        /// </summary>
        [MaxLength(70)]
        public string BankAdrLine2 { get; set; }

        /// <summary>
        /// Pays de la banque  - default suisse
        /// </summary>
        [MaxLength(2)]
        public string BankCtry { get; set; }

        /// <summary>
        /// Type d'addresse
        /// </summary>
        [Required]
        public AddressType BankAddressType { get; set; }

        /// <summary>
        /// mode de prélévement
        /// </summary>
        [Required]
        public LSVMethod LsvMethod { get; set; }

        /// <summary>
        /// Date du dernier prélèvement
        /// </summary>
        public DateTime? LastBilled { get; set; }

        /// <summary>
        /// Texte du dernier prélèvement
        /// </summary>
        [MaxLength(255)]
        public string LastBillingText { get; set; }

        /// <summary>
        /// Gets or sets the additional text.
        /// </summary>
        [MaxLength(255)]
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

        /// <summary>
        /// Gets or sets the lsv payer lists.
        /// </summary>
        [ForeignKey("LsvPayerId")]
        public virtual ICollection<LsvPayerList> LsvPayerLists { get; set; }

    }
}
