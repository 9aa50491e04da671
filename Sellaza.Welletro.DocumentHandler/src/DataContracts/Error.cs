/*
 * Carries one error as a code, a message and an optional field name, value and position. Every
 * constructor funnels into WriteError, and Clone copies all five members into a new instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    [Serializable]
    public class Error
    {
        public string Code { get; set; }     
        public string ErrorText { get; set; }
        public string Field { get; set; }
        public string Value { get; set; }
        public int? Position { get; set; }

        public Error()
        {
        }

        public Error(string code, string errorText)
        {
            WriteError(code, errorText, null, null, null);
        }

        public Error(string code, string errorText,  int? position)
        {
            WriteError(code, errorText, null, null, position);
        }

        /// <summary>
        /// Despite their names, the two optional strings are stored in Field and Value. A call with
        /// only a code and a text binds to the two-argument overload, because C# prefers an
        /// overload that needs no omitted optional parameters.
        /// </summary>
        public Error(string code, string errorText, string elementNames = null, string elementValues = null)
        {
            WriteError(code, errorText, elementNames, elementValues, null);
        }

        public Error(string code, string errorText, string field, string value, int? position)
        {
            WriteError(code, errorText, field, value, position);
        }

        private void WriteError(string code, string errorText, string field, string value, int? position)
        {
            Code = code;
            ErrorText = errorText;
            Field = field;
            Value = value;
            Position = position;
        }

        /// <summary>
        /// Every member is a string or a nullable int, so the copy shares no mutable state with the
        /// original.
        /// </summary>
        public Error Clone()
        {
            return new Error
            {
                Code = this.Code,
                ErrorText = this.ErrorText,
                Field = this.Field,
                Value = this.Value,
                Position = this.Position
            };

        }

    }
}
