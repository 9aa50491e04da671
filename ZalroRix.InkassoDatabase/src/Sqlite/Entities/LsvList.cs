namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using ZalroRix.InkassoDatabase.Enums;

    /// <summary>
    /// Entity pour la table des Listes de prélévements LSV
    /// </summary>
    public class LsvList
    {
        /// <summary>
        /// Nom unique de la liste de prélèvement
        /// </summary>
        [MaxLength(255)]
        public string Name { get; set; }

        /// <summary>
        /// Date d'execution des prélévements de la liste
        /// </summary>
        public DateTime NextBillingDate { get; set; }

        /// <summary>
        /// Periode d'exécution
        /// </summary>
        public LSVPeriod BillingPeriode { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = System.Guid.NewGuid();

        /// <summary>
        /// Gets or sets the lsv payer lists.
        /// </summary>
        [ForeignKey("LsvListId")]
        public virtual ICollection<LsvPayerList> LsvPayers { get; set; }

    }
}
