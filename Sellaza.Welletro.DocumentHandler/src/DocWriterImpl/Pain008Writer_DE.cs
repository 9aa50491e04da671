using System.Text.RegularExpressions;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Schemas;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    class Pain008Writer_DE : Pain008Writer_XX
    {
        public Pain008Writer_DE(System.IO.Stream output, IDirectDebitInfo cb, SchemaDirectDebit schema)
            : base(output, SchemaHelper.GetSchemaInfo(schema))
        {
            callback = cb;
            writeBLvlSum = true;
        }

        // Valid Iban Pattern [CC][0-9]{2,2}[a-zA-Z0-9]{1,30}
        public override bool IsValidIban(string value)
        {
            if (value == null) return false;
            value = GetTechnicalFormatIban(value);
            return Regex.IsMatch(value, @"[A-Z]{2,2}[0-9]{2,2}[a-zA-Z0-9]{1,30}");
        }

        // Valid Bic Pattern [A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}
        public override bool IsValidBic(string value)
        {
            if (value == null) return false;
            return Regex.IsMatch(value.ToUpper(), @"[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}");
        }
    }
}
