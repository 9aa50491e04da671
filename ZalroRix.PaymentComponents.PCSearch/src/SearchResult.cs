namespace ZalroRix.PaymentComponents.PCSearch
{
    #region <using directives>
    using Managers;
    using System;
    using System.Drawing;
    #endregion

    /// <summary>
    /// One matched database row: the key of whichever type the table uses, plus up to four labelled
    /// text snippets for the grid.
    /// </summary>
    public class SearchResult
    {
        /// <summary>
        /// Matches the four Text/ColumnName slots below.
        /// </summary>
        public const int MAX_NR_TEXT_COLUMNS = 4;

        public SearchResult(string tableName, string databaseKey)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(nameof(tableName));
            }
            if (string.IsNullOrEmpty(databaseKey))
            {
                throw new ArgumentNullException(nameof(databaseKey));
            }
            TableName = tableName;
            DatabaseStringKey = databaseKey;
            // Id is a fresh key for the UI lookup, not the database key; the unused key kinds keep
            // the sentinels -1, Guid.Empty or an empty string.
            Id = Guid.NewGuid();
            DatabaseIntKey = -1;
            DatabaseGuidKey = Guid.Empty;
            ObjectType = -1;
            ObjectName = string.Empty;
        }
        /// <summary>
        /// Guid.Empty is rejected so that Guid.Empty can mean "no guid key".
        /// </summary>
        public SearchResult(string tableName, Guid databaseKey)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(nameof(tableName));
            }
            if (databaseKey == Guid.Empty)
            {
                throw new ArgumentException(nameof(databaseKey));
            }
            TableName = tableName;
            DatabaseGuidKey = databaseKey;
            Id = Guid.NewGuid();
            DatabaseStringKey = string.Empty;
            DatabaseIntKey = -1;
            ObjectType = -1;
            ObjectName = string.Empty;
        }
        public SearchResult(string tableName, int databaseKey)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(nameof(tableName));
            }
            // Zero is accepted; -1 is the "no int key" sentinel.
            if (databaseKey < 0)
            {
                throw new ArgumentException(nameof(databaseKey));
            }
            TableName = tableName;
            DatabaseIntKey = databaseKey;
            Id = Guid.NewGuid();
            DatabaseStringKey = string.Empty;
            DatabaseGuidKey = Guid.Empty;
            ObjectType = -1;
            ObjectName = string.Empty;
        }

        /// <summary>
        /// Stores a text value.
        /// </summary>
        /// <param name="intValueAsText">The int value.</param>
        /// <param name="columnName">Name of the column.</param>
        public void AddText(int intValueAsText, string columnName)
        {
            AddText(intValueAsText.ToString(), columnName);
        }
        /// <summary>
        /// Stores a decimal value as text.
        /// </summary>
        /// <param name="decimalValueAsText">decimal Value as Text</param>
        /// <param name="columnName">Name of the column.</param>
        public void AddText(decimal decimalValueAsText, string columnName)
        {
            AddText(decimalValueAsText.ToString(), columnName);
        }
        /// <summary>
        /// Stores a guid value as text.
        /// </summary>
        /// <param name="guidValueAsText">GUID Value as Text.</param>
        /// <param name="columnName">Name of the column.</param>
        public void AddText(Guid guidValueAsText, string columnName)
        {            
            AddText(guidValueAsText.ToString(), columnName);
        }
        /// <summary>
        /// Stores a date value as formatted text.
        /// </summary>
        /// <param name="decimalValueAsText">The date value.</param>
        /// <param name="columnName">Name of the column.</param>
        public void AddText(DateTime decimalValueAsText, string columnName)
        {
            AddText(decimalValueAsText.ToFormattedString(), columnName);
        }
        /// <summary>
        /// Stores a text value.
        /// </summary>
        /// <param name="text">The value.</param>
        /// <param name="columnName">Name of the column.</param>
        public void AddText(string text, string columnName)
        {
            // Empty text throws instead of being skipped, so callers must filter out empty values
            // first.
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(nameof(columnName));
            }
            // Fills the first empty slot. After all four are taken, further calls are dropped
            // silently.
            if (string.IsNullOrEmpty(Text1))
            {
                Text1 = text;
                ColumnName1 = columnName;
                return;
            }
            if (string.IsNullOrEmpty(Text2))
            {
                Text2 = text;
                ColumnName2 = columnName;
                return;
            }
            if (string.IsNullOrEmpty(Text3))
            {
                Text3 = text;
                ColumnName3 = columnName;
                return;
            }
            if (string.IsNullOrEmpty(Text4))
            {
                Text4 = text;
                ColumnName4 = columnName;
            }
        }
        #region <properties>
        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        public Guid Id { get; private set; }
        /// <summary>
        /// Gets the database identifier.
        /// </summary>
        /// <value>
        /// The database guid key.
        /// </value>
        public Guid DatabaseGuidKey { get; private set; }
        /// <summary>
        /// Gets the database identifier.
        /// </summary>
        /// <value>
        /// The database identifier.
        /// </value>
        public int DatabaseIntKey { get; private set; }
        /// <summary>
        /// Gets the database identifier.
        /// </summary>
        /// <value>
        /// The database primary column value.
        /// </value>
        public string DatabaseStringKey { get; private set; }
        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public string TableName { get; private set; }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string ObjectName { get; set; }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string ObjectSubTypeName { get; set; }
        /// <summary>
        /// Gets or sets the object type. The type of the object.Eg Payment, account, userdata等等.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        public int ObjectType { get; set; }
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public Image Image { get; set; }
        /// <summary>
        /// Gets the text as string.
        /// </summary>
        /// <value>
        /// The text1.
        /// </value>
        public string Text1 { get; private set; }
        public string ColumnName1 { get; private set; }
        /// <summary>
        /// Gets the text2 as object.
        /// </summary>
        /// <value>
        /// The text2.
        /// </value>
        public string Text2 { get; private set; }
        public string ColumnName2 { get; private set; }
        /// <summary>
        /// Gets the text3.
        /// </summary>
        /// <value>
        /// The text3.
        /// </value>
        public string Text3 { get; private set; }
        public string ColumnName3 { get; private set; }
        /// <summary>
        /// Gets the text4.
        /// </summary>
        /// <value>
        /// The text4.
        /// </value>
        public string Text4 { get; private set; }
        public string ColumnName4 { get; private set; }
        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime? Date { get; set; }
        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public decimal? Amount { get; set; }

        /// <summary>
        /// Get the column name at this index
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Returns empty string in case of an error.</returns>
        public string GetColumnName(int index)
        {
            switch (index)
            {
                case 0:
                    return string.IsNullOrEmpty(ColumnName1) ? string.Empty : ColumnName1;
                case 1:
                    return string.IsNullOrEmpty(ColumnName2) ? string.Empty : ColumnName2;
                case 2:
                    return string.IsNullOrEmpty(ColumnName3) ? string.Empty : ColumnName3;
                case 3:
                    return string.IsNullOrEmpty(ColumnName4) ? string.Empty : ColumnName4;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null value is ignored; an empty string is stored, and GetColumnName returns it as
        /// empty.
        /// </summary>
        public void SetColumnName(int index, string newValue)
        {
            if (newValue == null)
                return;

            switch (index)
            {
                case 0:
                    ColumnName1 = newValue;
                    break;
                case 1:
                    ColumnName2 = newValue;
                    break;
                case 2:
                    ColumnName3 = newValue;
                    break;
                case 3:
                    ColumnName4 = newValue;
                    break;
                default:
                    break;
            }
        }
        #endregion </properties>
    }
}
