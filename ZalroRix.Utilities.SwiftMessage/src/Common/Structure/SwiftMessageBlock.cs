/*
 * Holds one parsed block: its type, the full inner text including the identifier, and the content
 * after the separator, which is null when nothing follows.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.List;
    using System.Collections.Generic;

    public class SwiftMessageBlock
    {
        /// <summary>
        /// Values equal the numbers read before the separator; comparisons between them split and
        /// end runs of blocks.
        /// </summary>
        public enum SwiftMessageBlockType
        {
            UnknownBlockType = -1,
            BasicHeaderBlock = 1,
            ApplicationHeaderBlock = 2,
            UserHeaderBlock=3,
            TextBlock = 4,
            TrailerBlock = 5
        }

        public SwiftMessageText swiftMessageBlockText;
        public SwiftMessageText swiftMessageText;
        public SwiftMessageBlockType swiftMessageBlockType = SwiftMessageBlockType.UnknownBlockType;
    }
}
