namespace ZalroRix.Utilities.SwiftMessage.Common
{
    /// <summary>
    /// Plain texts (such as account lists) read with the same position bookkeeping as a SWIFT message.
    /// </summary>
    public partial class SwiftMessageText
    {
        /// <summary>
        /// The kind of text a SwiftMessageText is made from.
        /// </summary>
        public enum Type
        {
            Text
        }

        /// <summary>
        /// A whole text that starts at line 1, column 1 and comes with no tar.gz files.
        /// </summary>
        public SwiftMessageText(string swiftMessageText, Type type)
            : this(swiftMessageText, 1, 1, null)
        {
        }
    }
}
