using System.IO;

using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Schemas;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Class defines reader for Pain.008 (Direct debit) files
    /// </summary>
    internal class Pain008Reader_AT : Pain008Reader_XX
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pain008Reader_AT"/> class.
        /// </summary>
        /// <param name="cb">The callback class object</param>
        public Pain008Reader_AT(IDirectDebitCallbacks cb) : base(cb)
        {
        }

        /// <summary>
        /// Validates the schema.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input)
        {
            // Validation against the AT variant; reading itself is inherited from
            // Pain008Reader_XX.
            return SchemaHelper.Validate(input, FileFormat.Pain008_AT);
        }

    }

    /// <summary>
    /// Class defines reader for Pain.008 (Direct debit) files
    /// </summary>
    internal class Pain008Reader_DE : Pain008Reader_XX
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pain008Reader_DE"/> class.
        /// </summary>
        /// <param name="cb">The callback class object</param>
        public Pain008Reader_DE(IDirectDebitCallbacks cb) : base(cb)
        {
        }

        /// <summary>
        /// Validates the schema.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input)
        {
            // Same as the AT reader, except that it validates against the DE schema variant.
            return SchemaHelper.Validate(input, FileFormat.Pain008_DE);
        }

    }
}
