/*
 * Collects what one run of blocks yields: the validated header address, the text block content,
 * and the message type, which is Unknown until set.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.List;
    using System.Collections.Generic;

    public class SwiftMessageBlockSequence
    {
        public string bankSwiftAddress;
        public SwiftMessageText swiftMessageText;
        public SwiftMessage.SwiftMessageType swiftMessageType = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;
    }
}
