/*
 * Holds a mandator record with a Guid id, integer ids, number, name, description, four address
 * lines, database type and connection string, and optional accounting and CM settings.
 */
using System;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    /// <summary>
    /// Stores a pay maker mandator
    /// </summary>
    public class MandatorDto
    {
        public MandatorDto()
        {
        }

        public Guid Id { get; set; }

        public int MandatorId { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public string Description { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public int DBType { get; set; }

        public string DBConnectionString { get; set; }

        /// <summary>
        /// FIBUType and CMMandator are nullable, so a record can leave them without a value.
        /// </summary>
        public int? FIBUType { get; set; }

        public int? CMMandator { get; set; }

        public string CMPassword { get; set; }

        public int Type { get; set; }
    }
}
