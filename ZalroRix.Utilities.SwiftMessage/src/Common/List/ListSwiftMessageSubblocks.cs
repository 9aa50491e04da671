/*
 * Cuts message text into brace-delimited subblocks, taking one '{...}' at a time from the front
 * and keeping the text between the braces. GetListSwiftMessageFields repeats
 * GetNextSwiftMessageSubblock until it yields null. Each successful call removes the consumed part
 * from the caller's text through the ref parameter. Stray text before a block and unmatched braces
 * are recorded in a ParseErrors object that is recreated on every GetListSwiftMessageFields call.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    public class ListSwiftMessageSubblocks : List<SwiftMessageSubblock>
    {
        private const string SubblockSeparatorStart = "{";
        private const string SubblockSeparatorEnd = "}";

        /// <summary>
        /// Null until the first GetListSwiftMessageFields call.
        /// </summary>
        private ParseErrors parseErrors;
        private SwiftMessage.SwiftMessageType swiftMessageType = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;

        public ListSwiftMessageSubblocks()
            : base()
        {
        }

        /// <summary>
        /// Always returns a list, empty when no subblock is found; whatever stopped the loop is
        /// left in swiftMessageText.
        /// </summary>
        public List<SwiftMessageSubblock> GetListSwiftMessageFields(ref SwiftMessageText swiftMessageText)
        {
            parseErrors = new ParseErrors();

            List<SwiftMessageSubblock> listSwiftMessageSubblocks = new List<SwiftMessageSubblock>();

            SwiftMessageSubblock swiftMessageSubblock = null;
            do
            {
                swiftMessageSubblock = GetNextSwiftMessageSubblock(ref swiftMessageText);
                if (swiftMessageSubblock != null)
                {
                    listSwiftMessageSubblocks.Add(swiftMessageSubblock);
                }
            } while (swiftMessageSubblock != null);

            return listSwiftMessageSubblocks;
        }

        public SwiftMessage.SwiftMessageType GetSwiftMessageType()
        {
            return swiftMessageType;
        }

        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        private SwiftMessageSubblock GetNextSwiftMessageSubblock(ref SwiftMessageText swiftMessageText)
        {
            SwiftMessageSubblock swiftMessageSubblock = null;

            if (swiftMessageText != null)
            {
                swiftMessageText = swiftMessageText.TrimStart();

                // Only the first '{' and the first '}' are looked at, so braces do not nest:
                // '{1:{A}}' yields the subblock '1:{A' and leaves '}' behind.
                int subblockSeparatorStart = swiftMessageText.IndexOf(SubblockSeparatorStart);
                int subblockSeparatorEnd = swiftMessageText.IndexOf(SubblockSeparatorEnd);

                if (subblockSeparatorStart >= 0 && subblockSeparatorEnd >= 0)
                {
                    // When the first '}' comes before the first '{', no subblock is produced and
                    // nothing is logged, which ends the loop with the text left as it was after
                    // trimming.
                    if (subblockSeparatorStart < subblockSeparatorEnd)
                    {
                        if (subblockSeparatorStart > 0)
                        {
                            SwiftMessageText ignoredText = swiftMessageText.Substring(0, subblockSeparatorStart);
                            parseErrors.Add(ParseError.ErrorLevel.Warning, ignoredText.firstPos_LineNumber, ignoredText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageSubblock, string.Format(ResourceSwiftMessage.SwiftMessageSubblockError_IgnoringData, ignoredText, swiftMessageText));
                        }

                        // For '{1:ABC}{2:XY}' the start is 0 and the end 6, so the subblock is
                        // Substring(1, 5) = '1:ABC' and the text continues with '{2:XY}'.
                        SwiftMessageText subblockText = swiftMessageText.Substring(subblockSeparatorStart + SubblockSeparatorStart.Length, subblockSeparatorEnd - subblockSeparatorStart - SubblockSeparatorStart.Length);

                        swiftMessageSubblock = new SwiftMessageSubblock();
                        swiftMessageSubblock.swiftMessageText = subblockText;

                        swiftMessageText = swiftMessageText.Substring(subblockSeparatorEnd + SubblockSeparatorEnd.Length);
                    }
                }
                else
                {
                    // Text with only one kind of brace is logged as an error; text with no braces
                    // at all ends the loop silently.
                    if (subblockSeparatorStart >= 0 || subblockSeparatorEnd >= 0)
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageText.firstPos_LineNumber, swiftMessageText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageSubblock, string.Format(ResourceSwiftMessage.SwiftMessageSubblockError_WrongSubblockDefinition, swiftMessageText));
                    }
                }
            }

            return swiftMessageSubblock;
        }
    }
}
