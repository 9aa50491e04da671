/*
 * Groups the flat field list of one message into field sequences by trying every sequence
 * definition at the current field position.
 * SwiftMessageSequenceDefinition.GetSwiftMessageFieldSequence receives that position by ref and
 * moves it past whatever it consumes, so several definitions can match one after another within a
 * single pass. A field that no definition moves past is reported as an unknown tag and skipped.
 * Skipping it keeps the scan moving until every field has been visited. Errors go into the
 * ParseErrors object handed in by the caller.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    class ListSwiftMessageFieldSequences : List<SwiftMessageFieldSequence>
    {
        private readonly ParseErrors parseErrors;

        public ListSwiftMessageFieldSequences(ListSwiftMessageFields listSwiftMessageFields, List<SwiftMessageSequenceDefinition> listSwiftMessageSequenceDefinitions, ParseErrors parseErrors)
        {
            // When any input is null the list stays empty and parseErrors is never assigned, so
            // GetParseErrors then returns null.
            if (listSwiftMessageFields != null && listSwiftMessageFields.listSwiftMessageFields != null && listSwiftMessageSequenceDefinitions != null)
            {
                /* init */
                this.parseErrors = parseErrors;

                /* loop listSwiftMessageFields */
                int i = 0;
                while (i < listSwiftMessageFields.listSwiftMessageFields.Count)
                {
                    int positionStart = i;

                    SwiftMessageField messageField = listSwiftMessageFields.listSwiftMessageFields[i];

                    for (int j = 0; j < listSwiftMessageSequenceDefinitions.Count; j++)
                    {
                        SwiftMessageSequenceDefinition messageSequenceDefinition = listSwiftMessageSequenceDefinitions[j];
                        SwiftMessageFieldSequence messageFieldSequence = SwiftMessageSequenceDefinition.GetSwiftMessageFieldSequence(listSwiftMessageFields, ref i, messageSequenceDefinition);
                        if (messageFieldSequence != null)
                        {
                            Add(messageFieldSequence);
                        }
                    }

                    // An unchanged i means no definition consumed the field at positionStart;
                    // reporting it and stepping one forward is what ends the loop instead of
                    // retrying the same field forever.
                    if (positionStart == i)
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.Error, messageField.field.firstPos_LineNumber, messageField.field.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageField, string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownTag, messageField.fieldTag, messageField.field.text));
                        ++i;
                    }
                }
            }
        }

        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }
    }
}
