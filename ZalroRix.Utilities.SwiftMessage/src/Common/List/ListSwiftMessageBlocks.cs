/*
 * Reads the blocks of one message from a SwiftMessageStream and returns their data as one
 * SwiftMessageBlockSequence. GetMessageBlockSequence takes bracketed texts one by one through
 * GetNextSwiftMessageBlock, which strips the braces and lets GetSwiftMessageBlockData split off
 * the numeric identifier. Text without such an identifier falls back to GetNoneSwiftMessageBlock.
 * Blocks are kept while their type numbers rise, and the first one that does not is left in the
 * stream for the next call. Kept blocks go to ListSwiftMessageBlockSequences, which shares this
 * list's ParseErrors.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    using global::ZalroRix.Shared.Core;
    using global::ZalroRix.Utilities.SwiftMessage.Common.Structure;
    using System;
    using System.Collections.Generic;

    public class ListSwiftMessageBlocks : List<SwiftMessageBlock>
    {
	    /// <summary>
	    /// Recreated on every GetMessageBlockSequence call, so it holds only that call's errors and
	    /// is null before the first call; GetSwiftMessageBlockData writes to it.
	    /// </summary>
	    private ParseErrors parseErrors;
        
        public ListSwiftMessageBlocks()
        { }

        /// <summary>
        /// A non-null swiftMessageText is used as the first block instead of a stream read. Returns
        /// null when the stream is null or no sequence results.
        /// </summary>
        public SwiftMessageBlockSequence GetMessageBlockSequence(SwiftMessageText swiftMessageText, ref SwiftMessageStream swiftMessageStream)
	    {
		    SwiftMessageBlockSequence swiftMessageBlockSequence = null;
		
		    if (swiftMessageStream != null)
		    {
			    parseErrors = new ParseErrors();
			    Clear();
			
			    SwiftMessageBlock swiftMessageBlock = null;
                // Starting at -1 means a leading UnknownBlockType block ends the loop at once,
                // leaving its parse error and an empty list.
                SwiftMessageBlock.SwiftMessageBlockType lastMessageBlockType = SwiftMessageBlock.SwiftMessageBlockType.UnknownBlockType;

                bool endOfLoop = false;
                do
				{
                    var swiftMessageStreamReadPosition = swiftMessageStream.GetReadPosition();
                    swiftMessageBlock = GetNextSwiftMessageBlock(swiftMessageText, ref swiftMessageStream);
                    // For {1:..}{2:..}{4:..}{1:..} the second 1 is not above 4, so the loop stops
                    // there.
                    if (swiftMessageBlock != null && swiftMessageBlock.swiftMessageBlockType > lastMessageBlockType)
				    {
                        Add(swiftMessageBlock);
                        lastMessageBlockType = swiftMessageBlock.swiftMessageBlockType;
				    }
				    else
				    {
                        // Restoring the position saved before the read keeps the rejected text in
                        // the stream for the next message.
                        swiftMessageStream.SetReadPosition(swiftMessageStreamReadPosition);
                        endOfLoop = true;
				    }
                    // Every pass after the first reads from the stream.
                    swiftMessageText = null;
                } while (!endOfLoop);
			
			    if (this.Count > 0)
			    {
				    // With strictly rising types only the first block can open a sequence there,
				    // so at most one sequence comes back.
				    ListSwiftMessageBlockSequences listSwiftMessageBlockSequences = new ListSwiftMessageBlockSequences(this, swiftMessageStream.GetSwiftMessageTypeExpected());
				    if (listSwiftMessageBlockSequences.Count > 0)
				    {
					    swiftMessageBlockSequence = listSwiftMessageBlockSequences[0];
				    }
			    }
		    }
		
		    return swiftMessageBlockSequence;
	    }

        public ParseErrors GetParseErrors()
	    {
            return this.parseErrors;
        }

        /// <summary>
        /// Returns null, which ends the read loop, when there is no text or when the text after
        /// leading whitespace is not wrapped in the block separators.
        /// </summary>
        private SwiftMessageBlock GetNextSwiftMessageBlock(SwiftMessageText swiftMessageText, ref SwiftMessageStream swiftMessageStream)
	    {
		    SwiftMessageBlock swiftMessageBlock = null;

            if (swiftMessageText == null)
            {
                swiftMessageText = swiftMessageStream.ReadNextSwiftMessageBlockOrSubblock();
            }

		    if (swiftMessageText != null)
		    {
			    swiftMessageText = swiftMessageText.TrimStart();

			    if (swiftMessageText.StartsWith(SwiftMessageText.BlockSeparatorStart) && swiftMessageText.EndsWith(SwiftMessageText.BlockSeparatorEnd))
			    {
				    int length = SwiftMessageText.BlockSeparatorStart.Length;

				    // For "{4:x}" the length is 5 - 1 - 1 = 3, giving "4:x".
				    swiftMessageText = swiftMessageText.Substring(length, swiftMessageText.Length-length-SwiftMessageText.BlockSeparatorEnd.Length);

				    swiftMessageBlock = GetSwiftMessageBlockData(swiftMessageText);
			    }
		    }
		
		    return swiftMessageBlock;
        }

        /// <summary>
        /// Takes a block without a numeric identifier as a text block under three conditions. Its
        /// first line must be a valid address, an optional fixed marker line and an optional second
        /// address line are then skipped, and the next line must split into a field tag. Otherwise
        /// it returns null.
        /// </summary>
        private SwiftMessageBlock GetNoneSwiftMessageBlock(SwiftMessageText swiftMessageBlockText)
        {
            SwiftMessageBlock swiftMessageBlock = null;

            int index = swiftMessageBlockText.IndexOf("\n");
            // index > 0 needs a non-empty first line and a line break after it.
            if (index > 0)
            {
                if (SwiftMessageText.IsValidSwiftAddress(swiftMessageBlockText.Substring(0, index).text))
                {
                    var textFirstLineTrimmed = swiftMessageBlockText.Substring(index+1);

                    var firstLine = textFirstLineTrimmed.GetFirstLine();
                    if (firstLine.text == "940 02")
                    {
                        textFirstLineTrimmed = textFirstLineTrimmed.RemoveFirstLine();
                        
                        firstLine = textFirstLineTrimmed.GetFirstLine();
                    }
                    if (SwiftMessageText.IsValidSwiftAddress(firstLine.text))
                    {
                        textFirstLineTrimmed = textFirstLineTrimmed.RemoveFirstLine();

                        firstLine = textFirstLineTrimmed.GetFirstLine();
                    }

                    SwiftMessageText swiftMessageTextTag = null;
                    SwiftMessageText swiftMessageTextField = null;

                    if (ListSwiftMessageFieldsWithBankinfo.SplitSwiftMessageField(firstLine, ListSwiftMessageFieldsWithBankinfo.FieldType.FieldInTextBlock, out swiftMessageTextTag, out swiftMessageTextField) == ListSwiftMessageFieldsWithBankinfo.FieldSplitResult.TagExists)
                    {
                        swiftMessageBlock = new SwiftMessageBlock();
                        swiftMessageBlock.swiftMessageBlockType = SwiftMessageBlock.SwiftMessageBlockType.TextBlock;
                        swiftMessageBlock.swiftMessageBlockText = swiftMessageBlockText;
                        // The content is everything after the first line, so any skipped marker
                        // and address lines stay in it.
                        swiftMessageBlock.swiftMessageText = swiftMessageBlockText.Substring(index+1);
                    }
                }
            }
            
            return swiftMessageBlock;
        }

        /// <summary>
        /// Always returns a block for non-null input: a numbered block, a text block from the
        /// fallback, or an UnknownBlockType block with a parse error. For "2:I940" the type is 2
        /// and the content is "I940", while swiftMessageBlockText keeps the identifier.
        /// </summary>
        private SwiftMessageBlock GetSwiftMessageBlockData(SwiftMessageText swiftMessageBlockText)
        {
            SwiftMessageBlock swiftMessageBlock = null;

            if (swiftMessageBlockText != null)
            {
                swiftMessageBlock = new SwiftMessageBlock();

                swiftMessageBlockText = swiftMessageBlockText.TrimStart();

                int index = swiftMessageBlockText.IndexOf(SwiftMessageText.SeparatorBlockType);
                // A colon at position 0, or no colon at all, counts as a missing identifier and is
                // reported with a different message than a non-numeric one.
                if (index > 0)
                {
                    SwiftMessageText blockTypeText = swiftMessageBlockText.Substring(0, index);
                    if (blockTypeText.IsNumeric())
                    {
                        swiftMessageBlock.swiftMessageBlockType = (SwiftMessageBlock.SwiftMessageBlockType)int.Parse(blockTypeText.text);

                        // A bare identifier such as "4:" gives a block with null content.
                        if (swiftMessageBlockText.Length > index+SwiftMessageText.SeparatorBlockType.Length)
                        {
                            swiftMessageBlock.swiftMessageBlockText = swiftMessageBlockText;
                            swiftMessageBlock.swiftMessageText = swiftMessageBlockText.Substring(index+SwiftMessageText.SeparatorBlockType.Length);
                        }
                        else 
                        {
                            swiftMessageBlock.swiftMessageBlockText = swiftMessageBlockText;
                            swiftMessageBlock.swiftMessageText = null;
                        }
                    }
                    else 
                    {
                        swiftMessageBlock = GetNoneSwiftMessageBlock(swiftMessageBlockText);
                        if (swiftMessageBlock == null)
                        {
                            swiftMessageBlock = new SwiftMessageBlock();
                            swiftMessageBlock.swiftMessageBlockType = SwiftMessageBlock.SwiftMessageBlockType.UnknownBlockType;
                            swiftMessageBlock.swiftMessageBlockText = swiftMessageBlockText;
                            swiftMessageBlock.swiftMessageText = null;

                            parseErrors.Add(ParseError.ErrorLevel.ERROR, swiftMessageBlock.swiftMessageBlockText.firstPos_LineNumber, swiftMessageBlock.swiftMessageBlockText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageBlock, string.Format(ResourceSwiftMessage.SwiftMessageBlockError_WrongBlockIdentifier, swiftMessageBlock.swiftMessageBlockText));
                        }
                    }
                }
                else 
                {
                    swiftMessageBlock = GetNoneSwiftMessageBlock(swiftMessageBlockText);
                    if (swiftMessageBlock == null)
                    {
                        swiftMessageBlock = new SwiftMessageBlock();
                        swiftMessageBlock.swiftMessageBlockType = SwiftMessageBlock.SwiftMessageBlockType.UnknownBlockType;
                        swiftMessageBlock.swiftMessageBlockText = swiftMessageBlockText;
                        swiftMessageBlock.swiftMessageText = null;

                        parseErrors.Add(ParseError.ErrorLevel.ERROR, swiftMessageBlock.swiftMessageBlockText.firstPos_LineNumber, swiftMessageBlock.swiftMessageBlockText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageBlock, string.Format(ResourceSwiftMessage.SwiftMessageBlockError_MissingBlockIdentifier, swiftMessageBlock.swiftMessageBlockText));
                    }
                }
            }

            return swiftMessageBlock;
        }
    }
}
