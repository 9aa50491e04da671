namespace ZalroRix.InkassoDatabase.AccessDb.Entities
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Entity list payers in a LSV billing list
    /// </summary>
    public class TBCustomerList
    {
        /// <summary>
        /// Unique Id auto generated
        /// </summary>
        [Key]
        public int DSN { get; set; }

        /// <summary>
        /// Gets or sets the DSN customer.
        /// </summary>
        public int DSN_Customer { get; set; }

        /// <summary>
        /// Gets or sets the dsn list.
        /// </summary>
        public int DSN_List { get; set; }

        /// <summary>
        /// Gets or sets the betrag.
        /// </summary>
        public double BETRAG { get; set; }

        /// <summary>
        /// device code
        /// </summary>
        [MaxLength(3)]
        public string WAEHRUNG { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        [MaxLength(255)]
        public string MESSAGE { get; set; }

        /// <summary>
        /// Gets or sets the zusatz.
        /// </summary>
        [MaxLength(50)]
        public string ZUSATZ { get; set; }
    }
}
