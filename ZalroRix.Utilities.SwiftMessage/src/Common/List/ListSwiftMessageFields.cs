/*
 * Holds the field list of one message with its bank address and message type, which start as null
 * and UnknownSwiftMessageType.
 */
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    public class ListSwiftMessageFields
    {
        public string bankSwiftAddress = null;
        public SwiftMessage.SwiftMessageType swiftMessageType = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;
        public List<SwiftMessageField> listSwiftMessageFields = null;
    }
}
