namespace ZalroRix.InkassoDatabase.AccessDb.Entities
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Table des listes de prélèvements
    /// </summary>
    public class TBList
    {
        /// <summary>
        /// Unique Id auto generated
        /// </summary>
        [Key]
        public int DSN { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [MaxLength(50)]
        public string NAME { get; set; }

        /// <summary>
        /// Gets or sets the nextrun.
        /// </summary>
        [MaxLength(8)]
        public string NEXTRUN { get; set; }

        /// <summary>
        /// Gets or sets the periode.
        /// </summary>
        public short PERIODE { get; set; }

    }
}
