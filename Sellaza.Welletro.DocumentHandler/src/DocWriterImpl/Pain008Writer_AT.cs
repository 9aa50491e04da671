using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DirectDebits;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// The Austrian pain.008 takes the same IBAN and BIC checks as the German one; only the schema differs.
    /// </summary>
    class Pain008Writer_AT : Pain008Writer_DE
    {
        public Pain008Writer_AT(System.IO.Stream output, IDirectDebitInfo cb, SchemaDirectDebit schema)
            : base(output, cb, schema)
        {
        }
    }
}
