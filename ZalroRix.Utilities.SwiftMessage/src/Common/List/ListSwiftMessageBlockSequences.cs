/*
 * Splits a flat list of parsed blocks into per-message sequences and copies the header and text
 * data of each into a SwiftMessageBlockSequence. The constructor walks the blocks once and opens a
 * new sequence whenever a block's type number is lower than the last one taken. It passes each
 * block to a handler chosen by its type, and that handler writes into the current sequence. A
 * sequence is stored when the next one opens or at the last block. Errors go to the ParseErrors
 * object of the source list.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.Structure;
    using System;
    using System.Collections.Generic;

    public class ListSwiftMessageBlockSequences : List<SwiftMessageBlockSequence>
    {
	    /// <summary>
	    /// Same object as the source list's ParseErrors, so errors added here show up there too;
	    /// null when the constructor gets null.
	    /// </summary>
	    private ParseErrors parseErrors;

        public ListSwiftMessageBlockSequences(ListSwiftMessageBlocks listSwiftMessageBlocks, SwiftMessage.SwiftMessageType swiftMessageTypeExpected)
        {
            if (listSwiftMessageBlocks != null)
            {
                this.parseErrors = listSwiftMessageBlocks.GetParseErrors();

                SwiftMessageBlockSequence swiftMessageBlockSequence = null;
                // Starting at TrailerBlock, the highest defined type, lets any lower-typed first
                // block open a sequence; a leading trailer block gets no sequence and is dropped.
                SwiftMessageBlock.SwiftMessageBlockType lastMessageBlockType = SwiftMessageBlock.SwiftMessageBlockType.TrailerBlock;

                for (int i = 0; i < listSwiftMessageBlocks.Count; i++)
                {
                    SwiftMessageBlock swiftMessageBlock = listSwiftMessageBlocks[i];
                    // For types 1, 2, 4, 1, 4 the second 1 closes the first sequence and opens
                    // another; equal types in a row stay in one sequence.
                    if (swiftMessageBlock.swiftMessageBlockType < lastMessageBlockType)
                    {
                        SaveBlockSequence(ref swiftMessageBlockSequence, swiftMessageTypeExpected);

                        swiftMessageBlockSequence = new SwiftMessageBlockSequence();
                    }

                    switch (swiftMessageBlock.swiftMessageBlockType)
                    {
                        case SwiftMessageBlock.SwiftMessageBlockType.BasicHeaderBlock:
                            GetBasicHeaderBlockData(swiftMessageBlock, ref swiftMessageBlockSequence);
                            break;
                        case SwiftMessageBlock.SwiftMessageBlockType.ApplicationHeaderBlock:
                            GetApplicationHeaderBlockData(swiftMessageBlock, ref swiftMessageBlockSequence);
                            break;
                        case SwiftMessageBlock.SwiftMessageBlockType.UserHeaderBlock:
                            GetUserHeaderBlockData(swiftMessageBlock, ref swiftMessageBlockSequence);
                            break;
                        case SwiftMessageBlock.SwiftMessageBlockType.TextBlock:
                            GetTextBlockData(swiftMessageBlock, ref swiftMessageBlockSequence);
                            break;
                        case SwiftMessageBlock.SwiftMessageBlockType.TrailerBlock:
                            GetTrailerBlockData(swiftMessageBlock, ref swiftMessageBlockSequence);
                            break;
                        default: 
                            // Undefined types, UnknownBlockType included, drop the current
                            // sequence unsaved and leave lastMessageBlockType as it was. For -1
                            // the previous sequence was already saved above, since -1 is below
                            // every defined type.
                            swiftMessageBlockSequence = null;
                            parseErrors.Add(ParseError.ErrorLevel.ERROR, swiftMessageBlock.swiftMessageBlockText.firstPos_LineNumber, swiftMessageBlock.swiftMessageBlockText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageBlock, string.Format(ResourceSwiftMessage.SwiftMessageBlockError_WrongBlockIdentifier, swiftMessageBlock.swiftMessageBlockText));
                            break;
                    }

                    if (swiftMessageBlockSequence != null)
                    {
                        lastMessageBlockType = swiftMessageBlock.swiftMessageBlockType;

                        // No later block will trigger the save, so the open sequence is stored
                        // here.
                        if (i == (listSwiftMessageBlocks.Count-1))
                        {
                            SaveBlockSequence(ref swiftMessageBlockSequence, swiftMessageTypeExpected);
                        }
                    }
                }
            }
        }

        public ParseErrors GetParseErrors()
	    {
            return parseErrors;
        }
        private void SaveBlockSequence(ref SwiftMessageBlockSequence swiftMessageBlockSequence, SwiftMessage.SwiftMessageType swiftMessageTypeExpected)
        {
            if (swiftMessageBlockSequence != null)
            {
                // UnknownSwiftMessageType means no application header set a usable type, so the
                // caller's expected type is used.
                if (swiftMessageBlockSequence.swiftMessageType == SwiftMessage.SwiftMessageType.UnknownSwiftMessageType)
                {
                    swiftMessageBlockSequence.swiftMessageType = swiftMessageTypeExpected;
                }

                this.Add(swiftMessageBlockSequence);
            }
        }
        /// <summary>
        /// Needs at least 15 characters: an application letter F, A or L, a two-digit service
        /// number, then a 12-character address, so F01ABCDXYZZAXXX yields ABCDXYZZAXXX. The trimmed
        /// address is stored only if IsValidSwiftAddress accepts it, and a failed check adds no
        /// error.
        /// </summary>
        private void GetBasicHeaderBlockData(SwiftMessageBlock swiftMessageBlock, ref SwiftMessageBlockSequence swiftMessageBlockSequence)
        {
            if (swiftMessageBlock.swiftMessageText != null && swiftMessageBlock.swiftMessageText.Length >= 15)
            {
                string applicationId = swiftMessageBlock.swiftMessageText.Substring(0, 1).text;
                string serviceId = swiftMessageBlock.swiftMessageText.Substring(1, 2).text;
                bool isBasicHeaderBlockValid = (applicationId == "F" || applicationId == "A" || applicationId == "L") && global::ZalroRix.Shared.Core.StringEx.IsNumeric(serviceId);
                if (isBasicHeaderBlockValid)
                {
                    string bankAddress = swiftMessageBlock.swiftMessageText.Substring(3, 12).text;
                    if (SwiftMessageText.IsValidSwiftAddress(bankAddress))
                    {
                        swiftMessageBlockSequence.bankSwiftAddress = bankAddress.Trim();
                    }
                }
            };
        }

        /// <summary>
        /// Character 0 is the direction marker and characters 1 to 3 are the type number; an "I"
        /// header of 16 or more characters also carries an address at offset 4. I940ABCDXYZZAXXXN
        /// gives type 940 and address ABCDXYZZAXXX, which replaces any address taken from the basic
        /// header.
        /// </summary>
        private void GetApplicationHeaderBlockData(SwiftMessageBlock swiftMessageBlock, ref SwiftMessageBlockSequence swiftMessageBlockSequence)
        {
            SwiftMessageText applicationHeaderIOText = swiftMessageBlock.swiftMessageText;
            SwiftMessageText applicationHeaderIOTextI = null;

            if (applicationHeaderIOText != null && applicationHeaderIOText.Length >= 1)
            {
                applicationHeaderIOTextI = applicationHeaderIOText.Substring(0, 1);
            }

            // Under 4 characters the type stays unset and no error is added; SaveBlockSequence
            // then supplies the expected type.
            if (applicationHeaderIOText != null && applicationHeaderIOText.Length >= 4)
            {
                SwiftMessageText swiftMessageTypeText = applicationHeaderIOText.Substring(1, 3);

                if (swiftMessageTypeText.IsNumeric())
                {
                    // Any number is cast, even one with no matching enum member.
                    swiftMessageBlockSequence.swiftMessageType = (SwiftMessage.SwiftMessageType)int.Parse(swiftMessageTypeText.text);
                }
                else
                {
                    swiftMessageBlockSequence.swiftMessageType = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;

                    parseErrors.Add(ParseError.ErrorLevel.ERROR, applicationHeaderIOText.firstPos_LineNumber, applicationHeaderIOText.firstPos_ColumnNumber, "Application-Header-Block", string.Format(ResourceSwiftMessage.SwiftMessageBlockError_WrongSwiftMessageType, applicationHeaderIOText));
                }
            }

            if (applicationHeaderIOTextI != null)
            {
                if (applicationHeaderIOTextI.text == "I")
                {
                    if (applicationHeaderIOText.Length >= 16)
                    {
                        string bankAddress = applicationHeaderIOText.Substring(4, 12).text;
                        if (SwiftMessageText.IsValidSwiftAddress(bankAddress))
                        {
                            swiftMessageBlockSequence.bankSwiftAddress = bankAddress.Trim();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// User header and trailer add nothing to the sequence.
        /// </summary>
        private void GetUserHeaderBlockData(SwiftMessageBlock swiftMessageBlock, ref SwiftMessageBlockSequence swiftMessageBlockSequence)
        { }
        private void GetTextBlockData(SwiftMessageBlock swiftMessageBlock, ref SwiftMessageBlockSequence swiftMessageBlockSequence)
        {
            // A later text block in the same sequence replaces this content.
            swiftMessageBlockSequence.swiftMessageText = swiftMessageBlock.swiftMessageText;
        }
        private void GetTrailerBlockData(SwiftMessageBlock swiftMessageBlock, ref SwiftMessageBlockSequence swiftMessageBlockSequence)
        { }
    }
}
