namespace ZalroRix.InkassoDatabase.AccessDb.Entities
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Table de créanciers LSV/BESR
    /// </summary>
    public class TBLSVID
    {
        /// <summary>
        /// Unique Id auto generated
        /// </summary>
        [Key]
        public int DSN { get; set; }

        /// <summary>
        /// Gets or sets the lsvid.
        /// </summary>
        [MaxLength(5)]
        public string LSVID { get; set; }

        /// <summary>
        /// Gets or sets the iban.
        /// </summary>
        [MaxLength(34)]
        public string IBAN { get; set; }

        /// <summary>
        /// Gets or sets the esrtn.
        /// </summary>
        [MaxLength(11)]
        public string ESRTN { get; set; }

        /// <summary>
        /// Gets or sets the besrid.
        /// </summary>
        [MaxLength(10)]
        public string BESRID { get; set; }

        /// <summary>
        /// Gets or sets the bankaddr1.
        /// </summary>
        [MaxLength(50)]
        public string BANKADDR1 { get; set; }

        /// <summary>
        /// Gets or sets the bankaddr2.
        /// </summary>
        [MaxLength(50)]
        public string BANKADDR2 { get; set; }

        /// <summary>
        /// Gets or sets the bankaddr3.
        /// </summary>
        [MaxLength(50)]
        public string BANKADDR3 { get; set; }

        /// <summary>
        /// Gets or sets the bankplz.
        /// </summary>
        [MaxLength(10)]
        public string BANKPLZ { get; set; }

        /// <summary>
        /// Gets or sets the bankort.
        /// </summary>
        [MaxLength(50)]
        public string BANKORT { get; set; }

        /// <summary>
        /// Gets or sets the inhaber1.
        /// </summary>
        [MaxLength(50)]
        public string INHABER1 { get; set; }

        /// <summary>
        /// Gets or sets the inhaber2.
        /// </summary>
        [MaxLength(50)]
        public string INHABER2 { get; set; }

        /// <summary>
        /// Gets or sets the inhaber3.
        /// </summary>
        [MaxLength(50)]
        public string INHABER3 { get; set; }

        /// <summary>
        /// Gets or sets the inhaberplz.
        /// </summary>
        [MaxLength(10)]
        public string INHABERPLZ { get; set; }

        /// <summary>
        /// Gets or sets the inhaberort.
        /// </summary>
        [MaxLength(50)]
        public string INHABERORT { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [MaxLength(3)]
        public string WAEHRUNG { get; set; }
    }
}
