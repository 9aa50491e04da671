using static ZalroRix.Shared.Compression.Targz;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalroRix.Utilities.SwiftMessage.Common
{
    /// <summary>
    /// In this class the SWIFT message string is transformed to be processed line by line. There are two stages of operation:
    /// 
    /// Phase #1 (optional):
    /// Find SWIFT SubblockMessageData or SubblockImportantInfo and reformat them by removing '\n' so that the structures ImportantInfo.MessageData and
    /// ImportantInfo.ImportantInfoTail can be processed by outer logic line by line.
    /// 
    /// Phase #2:
    /// All lines are processed line by line.
    /// 
    /// There are two methods provided:
    /// ReadNextSwiftField reads a SWIFT message field into a string, e.g.
    /// text line one
    /// text line two
    /// :20:text line one
    ///     text line two
    /// 
    /// ReadNextLine reads the next line into a string.
    /// </summary>
    public class SwiftMessageStream
    {
        private const int LenNormalizedLineBreak = 1;
        private MemoryStream memoryStreamSwiftMessage;
        private TextReader streamReader;
        private int firstPos_LineNumber;
        private int firstPos_ColumnNumber;
        private List<TargzFile> listTargzFile;
        private bool maybeHasSwiftMessageBlocksOrSubblocks;
        private const string DefaultCharset = "ISO-8859-1";
        private static Encoding DefaultEncodingStream = Encoding.GetEncoding(DefaultCharset);

        private SwiftMessage.SwiftMessageType swiftMessageTypeExpected = SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;

        //positionStreamReader is kept updated by all Read...() methods
        private long positionStreamReader = -1;
        /// <summary>
        /// Snapshot of byte offset plus line and column, restored by SetReadPosition. All three
        /// must be restored together, or the reported error positions drift.
        /// </summary>
        public class ReadPosition
        {
            public int firstPos_LineNumber = new int();
            public int firstPos_ColumnNumber = new int();
            public long positionStreamReader = -1;
        }

        public SwiftMessageStream()
        {
        }

        /// <summary>
        /// The text is encoded as ISO-8859-1, one byte per char, so char counts and byte offsets in
        /// positionStreamReader match. The same holds for characters outside that charset, which
        /// are replaced by a single byte. The capacity is only an initial size.
        /// </summary>
        public SwiftMessageStream(string swiftMessage, SwiftMessage.SwiftMessageType swiftMessageTypeExpected, int firstPos_LineNumber, int firstPos_ColumnNumber, List<TargzFile> listTargzFile)
        {
            //saving into MemoryStream is a workaround cause StringReader does not provide the capability to reposition within the reader
            memoryStreamSwiftMessage = new MemoryStream(swiftMessage.Length + 1);
            this.swiftMessageTypeExpected = swiftMessageTypeExpected;

            StreamWriter swiftMessageWriter = new StreamWriter(memoryStreamSwiftMessage, DefaultEncodingStream);
            swiftMessageWriter.Write(swiftMessage);
            swiftMessageWriter.Flush();
            memoryStreamSwiftMessage.Flush();
            positionStreamReader = 0;
            memoryStreamSwiftMessage.Position = positionStreamReader;
            streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);

            this.firstPos_LineNumber = firstPos_LineNumber;
            this.firstPos_ColumnNumber = firstPos_ColumnNumber;
            this.listTargzFile = listTargzFile;

            //we only need to search through the string if there is a starting subblock '{' and ending subblock '}'
            //inner subblocks are also identified by the matching algorithm
            maybeHasSwiftMessageBlocksOrSubblocks = swiftMessage.IndexOf("{") >= 0 && swiftMessage.IndexOf("}") >= 0;
        }

        /// <summary>
        /// The offset assumes a single '\n' line break, which callers are expected to have
        /// normalised. An empty line is counted like any other, so position and line number
        /// advance for it.
        /// </summary>
        public SwiftMessageText ReadNextLine()
        {
            string text = streamReader.ReadLine();
            SwiftMessageText result = new SwiftMessageText(text, firstPos_LineNumber, firstPos_ColumnNumber, listTargzFile);

            if (text != null)
            {
                positionStreamReader += text.Length + LenNormalizedLineBreak;
                firstPos_LineNumber += 1;

                //linebreak means we begin with the first col again
                firstPos_ColumnNumber = 1;
            }

            return result;
        }

        /// <summary>
        /// Reads one field starting with ':', continuation lines included. It stops before a line
        /// starting with ':' or '{', at a '-' line of length 1, or at the end. It returns null if
        /// the next character is not ':' or nothing was read.
        /// </summary>
        public SwiftMessageText ReadNextSwiftField()
        {
            TrimStart();

            int firstPos_LineNumber_start = firstPos_LineNumber;
            int firstPos_ColumnNumber_start = firstPos_ColumnNumber;

            bool exit = false;
            string tempString = string.Empty;
            int tempInt = streamReader.Peek();
            if (tempInt != -1)
            {
                string tempChar = new string((char)tempInt, 1);

                //we have a new start of a SwiftMessageField
                if (tempChar == ":")
                {
                    //get SwiftMessageField
                    do
                    {
                        //get line
                        string tempLine = streamReader.ReadLine();
                        if (tempLine != null)
                        {
                            if (tempString.Length > 0)
                            {
                                tempString += "\n";
                            }

                            tempString += tempLine;
                            positionStreamReader += tempLine.Length + LenNormalizedLineBreak;
                            firstPos_LineNumber += 1;

                            //linebreak means we begin with the first col again
                            firstPos_ColumnNumber = 1;
                        }

                        //continue reading the line-feed...
                        tempInt = streamReader.Peek();
                        if (tempInt == -1)
                        {
                            //...until the end of the string

                            exit = true;
                        }
                        else
                        {
                            tempChar = new string((char)tempInt, 1);
                            //...or until the next SwiftMessageField
                            if (tempChar == ":" || tempChar == "{")
                            {
                                exit = true;
                            }
                            else if (tempChar == "-")
                            {
                                ///if we have in the message fields a dash then we should further check
                                //if this is part of the message line content or not!
                                //i.e. we should look for the succeeding chars:
                                //so we reset the position of the temporary string builder
                                tempLine = streamReader.ReadLine();
                                // A longer line starting with '-' is content. The reader is
                                // rebuilt at the last counted offset, so the line is read again by
                                // the loop and appended. A lone '-' ends the field and is
                                // consumed.
                                if (tempLine.Length > "-".Length)
                                {
                                    // StreamReader buffers ahead, so the reader is rebuilt after
                                    // every reposition. Otherwise the next read would come from
                                    // stale buffered data.
                                    memoryStreamSwiftMessage.Position = positionStreamReader;
                                    streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);
                                }
                                else
                                {
                                    exit = true;
                                    positionStreamReader += tempLine.Length + LenNormalizedLineBreak;
                                    firstPos_LineNumber += 1;

                                    //linebreak means we begin with the first col again
                                    firstPos_ColumnNumber = 1;
                                }
                            }
                        }
                    }
                    while (!exit);
                }
            }
            SwiftMessageText result = null;
            if (tempString.Length > 0)
            {
                result = new SwiftMessageText(tempString, firstPos_LineNumber_start, firstPos_ColumnNumber_start, listTargzFile);
            }
            return result;
        }

        /// <summary>
        /// In an SWIFT message multiple Blocks (curly brackets) with its embedded Subblocks (curly brackets) are possible. Single blocks appear at beginning and end of a message.
        /// This method reports the next block (opening '{' and closing '}' with its enclosed parts) or subblock (again opening '{' and closing '}' with its enclosed parts but a subblock is without '\n' chars) String.
        /// If such a block or subblock cannot be detected is returns a null.
        /// </summary>
        /// <returns>the detected block or subblock String, otherwise null</returns>
        public SwiftMessageText ReadNextSwiftMessageBlockOrSubblock()
        {
            SwiftMessageText result = null;

            if (maybeHasSwiftMessageBlocksOrSubblocks)
            {
                //normalize start
                TrimStart();

                string tempString = PeekNextChars("{".Length);
                if (tempString != null && tempString == "{")
                {
                    //(only if we have a maximum of one block)
                    //return the remaining text content
                    SwiftMessageText swiftMessageText = PeekToEnd();
                    if (swiftMessageText.Length > "{".Length && swiftMessageText.StartsWith("{"))
                    {
                        //search for the next matching close tag '}'
                        int closeTagPos = -1;

                        if (swiftMessageText != null && swiftMessageText.Length > "{".Length && swiftMessageText.StartsWith("{"))
                        {
                            //search the close tag

                            int subblockOpenTagCounter = 0;
                            int subblockCloseTagCounter = 0;
                            int currentCloseTagPos = -1;

                            int currentSearchPos = 0;
                            int subblockOpenTagPos = -1;
                            int subblockCloseTagPos = -1;
                            do
                            {
                                // Takes the nearer of the next '{' and '}' on each step. The loop
                                // ends when the counts balance. For example, "{1:{a}}" gives opens
                                // 2, closes 2, and the last '}' at index 6.
                                subblockOpenTagPos = swiftMessageText.IndexOf("{", currentSearchPos);
                                subblockCloseTagPos = swiftMessageText.IndexOf("}", currentSearchPos);
                                if (subblockOpenTagPos >= 0 && subblockCloseTagPos >= 0)
                                {
                                    if (subblockOpenTagPos < subblockCloseTagPos)
                                    {
                                        currentCloseTagPos = subblockOpenTagPos;
                                        currentSearchPos = subblockOpenTagPos + "{".Length;
                                        subblockOpenTagCounter += 1;
                                    }
                                    else
                                    {
                                        currentCloseTagPos = subblockCloseTagPos;
                                        currentSearchPos = subblockCloseTagPos + "}".Length;
                                        subblockCloseTagCounter += 1;
                                    }
                                }
                                else if (subblockOpenTagPos >= 0)
                                {
                                    currentCloseTagPos = subblockOpenTagPos;
                                    currentSearchPos = subblockOpenTagPos + "{".Length;
                                    subblockOpenTagCounter += 1;
                                }
                                else if (subblockCloseTagPos >= 0)
                                {
                                    currentCloseTagPos = subblockCloseTagPos;
                                    currentSearchPos = subblockCloseTagPos + "}".Length;
                                    subblockCloseTagCounter += 1;
                                }

                                //stop searching if no close tag has been found
                                if (subblockOpenTagPos < 0 && subblockCloseTagPos < 0)
                                {
                                    break;
                                }
                            }
                            while (subblockCloseTagCounter < subblockOpenTagCounter);

                            if (subblockCloseTagCounter == subblockOpenTagCounter)
                            {
                                closeTagPos = currentCloseTagPos;
                            }

                            if (closeTagPos >= 0)
                            {
                                //found, create block or subblock string

                                result = new SwiftMessageText(swiftMessageText.Substring(0, closeTagPos + "}".Length));
                                // The offset is advanced by the block length in chars. This
                                // matches bytes only for single-byte encoding.
                                positionStreamReader += result.text.Length;
                                memoryStreamSwiftMessage.Position = positionStreamReader;
                                streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);
                                AdjustLineAndColumnNumber(result.text);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the rest of the text and then rewinds, so nothing is consumed.
        /// </summary>
        private SwiftMessageText PeekToEnd()
        {
            SwiftMessageText swiftMessageText = new SwiftMessageText(streamReader.ReadToEnd(), firstPos_LineNumber, firstPos_ColumnNumber, listTargzFile);
            memoryStreamSwiftMessage.Position = positionStreamReader;
            streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);

            return swiftMessageText;
        }

        private void TrimStart()
        {
            string text = string.Empty;

            bool whiteSpaceDetected = false;
            do
            {
                char charNext = (char)streamReader.Peek();
                if (SwiftMessageText.IsWhiteSpace(charNext))
                {
                    text += charNext;
                    streamReader.Read();
                    whiteSpaceDetected = true;
                }
                else
                {
                    whiteSpaceDetected = false;
                }
            }
            while (whiteSpaceDetected);

            if (text.Length > 0)
            {
                positionStreamReader += text.Length;

                AdjustLineAndColumnNumber(text);
            }
        }

        /// <summary>
        /// After each '\n' the line number goes up and the column becomes the length of the text
        /// that follows plus 1. For example, "\n\nab" gives +2 lines and column 3. With no '\n',
        /// the column is not advanced at all.
        /// </summary>
        private void AdjustLineAndColumnNumber(string text)
        {
            int lenNormalizedLibeBreak = 1;
            int startIndex = 0;
            int linebreakIndex = text.IndexOf("\n", startIndex);
            while (linebreakIndex >= 0)
            {
                if (linebreakIndex + lenNormalizedLibeBreak < text.Length)
                {
                    text = text.Substring(linebreakIndex + lenNormalizedLibeBreak);
                }
                else
                {
                    text = string.Empty;
                }

                firstPos_LineNumber += 1;
                firstPos_ColumnNumber = text.Length + 1;

                linebreakIndex = text.IndexOf("\n", startIndex);
            }
        }

        // gets the next <count> chars from stream
        private string PeekNextChars(int count)
        {
            string result = null;

            if (count == 1)
            {
                int nextInt = streamReader.Peek();
                if (nextInt != -1)
                {
                    result = new string((char)nextInt, 1);
                }
            }
            else
            {
                // For counts above 1 it reads ahead, then rebuilds the reader at the saved offset,
                // so nothing is consumed. A short read keeps the unread '\0' slots in the result.
                char[] tempCharArray = new char[count];
                int read = streamReader.ReadBlock(tempCharArray, 0, count);
                if (read > 0)
                {
                    result = new string(tempCharArray);
                }

                memoryStreamSwiftMessage.Position = positionStreamReader;
                streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);
            }

            return result;
        }

        //ReadPosition and stream position handling:

        //we must read data exactly, i.e. we cannot read as many bytes as the buffer can hold for performance reasons

        //the only way to achieve this: we must reset the stream reader position if necessary

        public SwiftMessageStream.ReadPosition GetReadPosition()
        {
            var readPosition = new SwiftMessageStream.ReadPosition();
            readPosition.positionStreamReader = positionStreamReader;
            readPosition.firstPos_LineNumber = firstPos_LineNumber;
            readPosition.firstPos_ColumnNumber = firstPos_ColumnNumber;

            return readPosition;
        }

        public void SetReadPosition(SwiftMessageStream.ReadPosition newReadPosition)
        {
            positionStreamReader = newReadPosition.positionStreamReader;
            firstPos_LineNumber = newReadPosition.firstPos_LineNumber;
            firstPos_ColumnNumber = newReadPosition.firstPos_ColumnNumber;

            //read the data
            memoryStreamSwiftMessage.Position = positionStreamReader;
            streamReader = new StreamReader(memoryStreamSwiftMessage, DefaultEncodingStream);
        }

        /// <summary>
        /// True once no character is left to read from the current reader.
        /// </summary>
        public bool IsFinished()
        {
            return (streamReader.Peek() == -1);
        }

        public SwiftMessage.SwiftMessageType GetSwiftMessageTypeExpected()
        {
            return swiftMessageTypeExpected;
        }
    }
}
