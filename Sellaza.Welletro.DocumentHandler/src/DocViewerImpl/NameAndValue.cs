namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    ///-----------------------------------------------------------------------------
    /// Project:  Document Viewer
    /// File:     DocViewerImpl
    /// Concrete Class: NameAndValue
    /// <summary>
    /// This class is a container for storing and get name and value pairs.
    /// </summary>
    ///-----------------------------------------------------------------------------
    public class NameAndValue
    {
        /// <summary>
        /// Simple name/value pair; both values are stored as given, null included.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }

        public NameAndValue(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
