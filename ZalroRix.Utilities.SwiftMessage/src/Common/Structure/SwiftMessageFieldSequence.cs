/*
 * Groups the fields matched for one sequence definition with that definition's type object and the
 * source address.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;
    using System.Collections.Generic;

    public class SwiftMessageFieldSequence
    {
        public object swiftMessageSequenceType;
        public string bankSwiftAddress;
        public List<SwiftMessageField> listSwiftMessageFields;
    }
}
