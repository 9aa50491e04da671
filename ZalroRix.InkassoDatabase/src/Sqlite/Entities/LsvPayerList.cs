namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity pour les details d'un débiteur dans la list de prélèvement
    /// </summary>
    public class LsvPayerList
    {
        /// <summary>
        /// Gets or sets the lsv payer id.
        /// </summary>
        [ForeignKey("LsvPayer")]
        public Guid LsvPayerId { get; set; }

        /// <summary>
        /// Gets or sets the lsv list id.
        /// </summary>
        public Guid LsvListId { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [Required]
        [MaxLength(3)]
        public string Currency { get; set; }

        /// <summary>
        /// montant à prélever
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Texte d'information sur le prélèvement
        /// </summary>
        [MaxLength(255)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the additional text.
        /// </summary>
        [MaxLength(255)]
        public string AdditionalText { get; set; }

        /// <summary>
        /// Gets or sets the lsv payer.
        /// </summary>
        public virtual LsvPayer LsvPayer { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = System.Guid.NewGuid();

    }
}
