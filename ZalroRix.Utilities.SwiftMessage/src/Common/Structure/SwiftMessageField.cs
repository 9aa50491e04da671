/*
 * Plain holder for a field's text, its tag text and a list of value line texts.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.List;
    using System.Collections.Generic;

    public class SwiftMessageField
    {
        public SwiftMessageText field;
        public SwiftMessageText fieldTag;
        public List<SwiftMessageText> listFieldValueLines;
    }
}
