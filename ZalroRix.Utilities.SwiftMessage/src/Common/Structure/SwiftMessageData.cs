/*
 * Pairs a message text with the message type the caller expects, which defaults to Unknown.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.Structure;

    public class SwiftMessageData
    {
        public SwiftMessageText swiftMessageText;
        public SwiftMessage.SwiftMessageType swiftMessageTypeExpected = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;
    }
}
