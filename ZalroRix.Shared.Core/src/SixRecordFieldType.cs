namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Type of a field of an SIX-Bankenstamm-Datensatz.
    /// </summary>
    internal class SixRecordFieldType
    {
        #region Members

        /// <summary>
        /// The Order/Position of the field within a record
        /// </summary>
        internal readonly int    FieldOrder = -1;

        /// <summary>
        /// The maximum length of the field
        /// </summary>
        internal readonly int    LenField   = -1;

        /// <summary>
        /// The name of the field
        /// </summary>
        internal readonly string FieldName;

        /// <summary>
        /// The value of the field read out of the record
        /// </summary>
        internal readonly string FieldValue;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Constructor only used to set up record structure.
        /// </summary>
        /// <param name="fieldOrder">Position within the record</param>
        /// <param name="lenField">Maximum field length</param>
        /// <param name="fieldName">Field name</param>
        internal SixRecordFieldType(int fieldOrder, int lenField, string fieldName)
        {
            this.FieldOrder = fieldOrder;
            this.LenField   = lenField;
            this.FieldName  = fieldName;
            this.FieldValue = null;
        }

        /// <summary>
        /// Constructor only used to create a record with value
        /// </summary>
        /// <param name="fieldOrder">position within the record</param>
        /// <param name="lenField">length of the field value</param>
        /// <param name="fieldName">name of the field</param>
        /// <param name="fieldValue">value</param>
        internal SixRecordFieldType(int fieldOrder, int lenField, string fieldName, string fieldValue)
        {
            this.FieldOrder = fieldOrder;
            this.LenField   = lenField;
            this.FieldName  = fieldName;
            // Values are trimmed, so padded fixed-width fields compare by content. This
            // constructor throws if fieldValue is null.
            this.FieldValue = fieldValue.Trim();
        }

        #endregion Constructors
    }
}
