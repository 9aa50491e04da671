namespace ZalroRix.InkassoDatabase.Sqlite.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Database version number
    /// </summary>
    public class DatabaseVersion
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Gets or sets the migration date.
        /// </summary>
        public DateTime MigrationDate { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = System.Guid.NewGuid();
    }
}
