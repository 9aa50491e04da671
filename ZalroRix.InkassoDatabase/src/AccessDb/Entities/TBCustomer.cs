namespace ZalroRix.InkassoDatabase.AccessDb.Entities
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Table des débiteurs LSV/BESR
    /// </summary>
    public class TBCustomer
    {
        /// <summary>
        /// Unique Id auto generated
        /// </summary>
        [Key]
        public int DSN { get; set; }

        /// <summary>
        /// Gets or sets the createdate.
        /// </summary>
        [MaxLength(8)]
        public string CREATEDATE { get; set; }

        /// <summary>
        /// Gets or sets the createtime.
        /// </summary>
        [MaxLength(8)]
        public string CREATETIME { get; set; }

        /// <summary>
        /// Gets or sets the updatedate.
        /// </summary>
        [MaxLength(8)]
        public string UPDATEDATE { get; set; }

        /// <summary>
        /// Gets or sets the updatetime.
        /// </summary>
        [MaxLength(8)]
        public string UPDATETIME { get; set; }

        /// <summary>
        /// Gets or sets the inhabern.
        /// </summary>
        [MaxLength(50)]
        public string INHABERN { get; set; }

        /// <summary>
        /// Gets or sets the inhaberv.
        /// </summary>
        [MaxLength(50)]
        public string INHABERV { get; set; }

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
        /// Gets or sets the iban.
        /// </summary>
        [MaxLength(34)]
        public string IBAN { get; set; }

        /// <summary>
        /// Gets or sets the bcnummer.
        /// </summary>
        [MaxLength(5)]
        public string BCNUMMER { get; set; }

        /// <summary>
        /// Gets or sets the bank.
        /// </summary>
        [MaxLength(50)]
        public string BANK { get; set; }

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
        /// Gets or sets the verfahren.
        /// </summary>
        public short VERFAHREN { get; set; }

        /// <summary>
        /// Gets or sets the lastdate.
        /// </summary>
        [MaxLength(8)]
        public string LASTDATE { get; set; }

        /// <summary>
        /// Gets or sets the lasttext.
        /// </summary>
        [MaxLength(255)]
        public string LASTTEXT { get; set; }

        /// <summary>
        /// Gets or sets the zusatz.
        /// </summary>
        [MaxLength(50)]
        public string ZUSATZ { get; set; }
    }
}
