using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Common;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    /// <summary>
    /// Layout of one field in a fixed-width record: position, length, type and characters to trim.
    /// </summary>
    public class EsrRecordDescription
    {
        public string fieldName;        // Feldname
        public int? startPos;           // Startposition des Feldes im Record
        public int? lenField;           // Länge des Feldes
        public EsrField.EsrFieldType? esrFieldType = null; // Text, Nummer, Datum usw.
        public char[] trimmedChars = null;
    };
}
