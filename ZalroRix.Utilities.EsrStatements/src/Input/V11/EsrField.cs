/*
 * Wraps one text slice of a V11 record as a typed field. The constructor that takes a record
 * description checks the text against the described field type. If that check fails, it trims the
 * text with the described characters and checks again. If the text still fails, it records an
 * error in the field's own ParseErrors and discards the value. Callers read the accepted text
 * through ToString, which yields null once a value was rejected, and collect problems through
 * GetParseErrors.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    public class EsrField
    {
        /// <summary>
        /// Null after a failed check; ToString and subclasses treat that as no value.
        /// </summary>
        protected EsrText esrFieldValue;
        protected string esrFieldName;
        protected ParseErrors parseErrors;

        public EsrField()
        {
            parseErrors = new ParseErrors();
        }

        /// <summary>
        /// Copies the value, name and error collection of another field. With a null argument every
        /// field, including parseErrors, stays null.
        /// </summary>
        public EsrField(EsrField esrField)
        {
            if (esrField != null)
            {
                esrFieldValue = esrField.esrFieldValue;
                esrFieldName = esrField.esrFieldName;
                parseErrors = esrField.GetParseErrors();
            }
        }

        public EsrField(EsrText esrFieldValue, EsrRecordDescription esrRecordDescription)
        {
            this.esrFieldValue = esrFieldValue;
            esrFieldName = esrRecordDescription.fieldName;
            parseErrors = new ParseErrors();

            switch (esrRecordDescription.esrFieldType)
            {
                case EsrFieldType.Numeric:
                    {
                        bool isRecognized = this.esrFieldValue.text.IsNumeric();
                        if (!isRecognized && (esrRecordDescription.trimmedChars != null))
                        {
                            // The trimmed text is kept only when the first check failed; a value
                            // that passes as it is stays untrimmed.
                            this.esrFieldValue = this.esrFieldValue.Trim(esrRecordDescription.trimmedChars);
                            isRecognized = this.esrFieldValue.text.IsNumeric();
                        }

                        if (!isRecognized)
                        {
                            // The parameter esrFieldValue, not the possibly trimmed field,
                            // supplies the position and the message text here, so the error points
                            // at the original, untrimmed slice.
                            parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_FieldContentNotNumeric, esrFieldValue));
                            this.esrFieldValue = null;
                        }
                    }
                    break;
                case EsrFieldType.AlphaNumeric:
                    {
                        bool isRecognized = this.esrFieldValue.text.IsAlphaNumeric();
                        if (!isRecognized && (esrRecordDescription.trimmedChars != null))
                        {
                            this.esrFieldValue = this.esrFieldValue.Trim(esrRecordDescription.trimmedChars);
                            isRecognized = this.esrFieldValue.text.IsAlphaNumeric();
                        }

                        if (!isRecognized)
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_FieldContentNotAlphaNumeric, esrFieldValue));
                            this.esrFieldValue = null;
                        }
                    }
                    break;
                // Any type other than Numeric or AlphaNumeric logs the error and then aborts
                // construction with an exception.
                default:
                    parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format("Unknown fieldType = {0}", esrRecordDescription.esrFieldType));
                    this.esrFieldValue = null;
                    throw new Exception(string.Format("Unknown fieldType = {0}", esrRecordDescription.esrFieldType));
            }
        }

        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        public override string ToString()
        {
            // Stays null when the value was rejected or never set.
            string result = null;

            if (esrFieldValue != null)
            {
                result = esrFieldValue.text;
            }

            return result;
        }

        public enum EsrFieldType { Numeric = 1, AlphaNumeric = 2 };
    }
}
