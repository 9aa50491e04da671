/*
 * Wraps one piece of message text and has no behavior of its own.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;

    public class SwiftMessageSubblock
    {
        public SwiftMessageText swiftMessageText;
    }
}
