namespace ZalroRix.InkassoDatabase.AccessDb.Entities
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Table des ordres de prélèvements LSV
    /// </summary>
    public class TBOrder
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
        /// Gets or sets the DSN customer.
        /// </summary>
        public int DSN_Customer { get; set; }

        /// <summary>
        /// Gets or sets the termin.
        /// </summary>
        [MaxLength(8)]
        public string TERMIN { get; set; }

        /// <summary>
        /// Gets or sets the erstellt.
        /// </summary>
        [MaxLength(8)]
        public string ERSTELLT { get; set; }

        /// <summary>
        /// Gets or sets the bezahlt.
        /// </summary>
        [MaxLength(8)]
        public string BEZAHLT { get; set; }

        /// <summary>
        /// Gets or sets the orderid.
        /// </summary>
        [MaxLength(18)]
        public string ORDERID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [MaxLength(50)]
        public string NAME { get; set; }

        /// <summary>
        /// Gets or sets the vorname.
        /// </summary>
        [MaxLength(50)]
        public string VORNAME { get; set; }

        /// <summary>
        /// Gets or sets the adresse2.
        /// </summary>
        [MaxLength(50)]
        public string ADRESSE2 { get; set; }

        /// <summary>
        /// Gets or sets the adresse3.
        /// </summary>
        [MaxLength(50)]
        public string ADRESSE3 { get; set; }

        /// <summary>
        /// Gets or sets the plz.
        /// </summary>
        [MaxLength(10)]
        public string PLZ { get; set; }

        /// <summary>
        /// Gets or sets the ort.
        /// </summary>
        [MaxLength(50)]
        public string ORT { get; set; }

        /// <summary>
        /// Gets or sets the bcnummer.
        /// </summary>
        [MaxLength(5)]
        public string BCNUMMER { get; set; }

        /// <summary>
        /// Gets or sets the konto.
        /// </summary>
        [MaxLength(50)]
        public string KONTO { get; set; }

        /// <summary>
        /// Gets or sets the verfahren.
        /// </summary>
        public short VERFAHREN { get; set; }

        /// <summary>
        /// Gets or sets the betrag.
        /// </summary>
        public double BETRAG { get; set; }

        /// <summary>
        /// Gets or sets the betragbezahlt.
        /// </summary>
        public double? BETRAGBEZAHLT { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [MaxLength(3)]
        public string WAEHRUNG { get; set; }

        /// <summary>
        /// Gets or sets the message1.
        /// </summary>
        [MaxLength(35)]
        public string MESSAGE1 { get; set; }

        /// <summary>
        /// Gets or sets the message2.
        /// </summary>
        [MaxLength(35)]
        public string MESSAGE2 { get; set; }

        /// <summary>
        /// Gets or sets the message3.
        /// </summary>
        [MaxLength(35)]
        public string MESSAGE3 { get; set; }

        /// <summary>
        /// Gets or sets the message4.
        /// </summary>
        [MaxLength(35)]
        public string MESSAGE4 { get; set; }

        /// <summary>
        /// Gets or sets the zusatz.
        /// </summary>
        [MaxLength(50)]
        public string ZUSATZ { get; set; }
    }
}
