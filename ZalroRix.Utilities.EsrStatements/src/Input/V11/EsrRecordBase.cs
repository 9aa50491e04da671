using System.Collections.Generic;
using ZalroRix.Shared.Core;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    /// <summary>
    /// Base of the fixed-width V11 records: cuts the fields out of a record and keeps their parse errors.
    /// </summary>
    class EsrRecordBase
    {
        /// <summary>
        /// The error lists of the cut fields. The field classes built on a field share its list and add their
        /// own checks (check digits, transaction types) to it later, so the lists are read only when asked for.
        /// </summary>
        private readonly List<ParseErrors> listFieldParseErrors = new List<ParseErrors>();

        /// <summary>
        /// Cuts the field and keeps its parse errors for GetParseErrors.
        /// </summary>
        protected EsrField GetField(EsrText esrRecord, EsrRecordDescription esrRecordDescription)
        {
            EsrField esrField = GetFieldStatic(esrRecord, esrRecordDescription);
            listFieldParseErrors.Add(esrField.GetParseErrors());
            return esrField;
        }

        /// <summary>
        /// Cuts the field at its 1-based start position and length and checks its content. A record too short
        /// for the field gives a field without value and a RecordTooShort error.
        /// </summary>
        public static EsrField GetFieldStatic(EsrText esrRecord, EsrRecordDescription esrRecordDescription)
        {
            int startIndex = esrRecordDescription.startPos.Value - 1;
            int length = esrRecordDescription.lenField.Value;

            // The line break that ends a record is no content.
            if ((esrRecord.text != null) && (esrRecord.text.TrimEnd('\r', '\n').Length >= startIndex + length))
            {
                return new EsrField(esrRecord.Substring(startIndex, length), esrRecordDescription);
            }

            EsrField esrField = new EsrField();
            esrField.GetParseErrors().Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber,
                esrRecordDescription.fieldName, string.Format(ResourceV11.EsrRecordError_RecordTooShort, startIndex + length));
            return esrField;
        }

        /// <summary>
        /// All errors found in the fields of this record.
        /// </summary>
        public virtual ParseErrors GetParseErrors()
        {
            ParseErrors parseErrors = new ParseErrors();
            foreach (ParseErrors fieldParseErrors in listFieldParseErrors)
            {
                parseErrors.AddRange(fieldParseErrors);
            }
            return parseErrors;
        }
    }
}
