using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common.List;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using ZalroRix.Utilities.SwiftMessage.Mt940.List;
using System;
using System.Collections.Generic;
using System.Text;

namespace ZalroRix.Utilities.SwiftMessage.Common
{
    /// <summary>
    /// SwiftMessageBlock
    /// - The block delimiter (curly brackets) and block number must be placed at the beginning of a new line within a SWIFT message.
    /// The data of a block must start at a new line.
    /// A new block must start at a new line, and the previous block must end with a new line.Thats why every block starts and ends with a '\n'.
    /// Every block (except the body block) is composed of one or more items with the format {item_name:item_value} without line breaks or spaces between blocks.
    /// </summary>
    public class SwiftMessage
    {
        public enum SwiftMessageType
        {
            UnknownSwiftMessageType = -1,
            SwiftMessageMt940 = 940,
            // No type expected: the type is taken from the message.
            NONE = UnknownSwiftMessageType
        }
        private const int MinNumberOfTagsFoundForSwiftMessageRecognition = 4;
        private const int MaxTextLengthForSwiftMessageRecognition = 10000;

        /// <summary>
        /// A list of all accounts with a list of all their account transactions in the specified message of swiftMessage
        /// </summary>
        /// <param name="swiftMessage">The swift message to be parsed. It can store multiple SWIFT messages (identified with the subblock 'ImportantInfo'.</param>
        /// <param name="swiftMessageTypeExpected">If the information in swiftMessage is not sufficient to determine the message type, the caller must specify the expected message type.</param>
        /// <param name="listTargzFile">a list of available files in the tar.gz archive</param>
        /// <returns>a list of all accounts with a list of all their account transactions</returns>
        public ListTransactionsAllAccountsAllMessageTypes GetListTransactionsAllAccountsAllMessageTypes(string swiftMessage, SwiftMessageType swiftMessageTypeExpected, List<TargzFile> listTargzFile)
        {
            //initialize errors
            ParseErrors parseErrors = new ParseErrors();

            //initialize SwiftMessageStream
            SwiftMessageStream.ReadPosition readPosition = null;
            SwiftMessageStream ms = new SwiftMessageStream(swiftMessage, swiftMessageTypeExpected, 1, 1, listTargzFile);

            //initialize loop variables
            SwiftMessageType swiftMessageType = swiftMessageTypeExpected;
            ListSwiftMessageFieldsWithBankinfo listSwiftMessageFieldsWithBankinfo = new ListSwiftMessageFieldsWithBankinfo();
            bool startNewFieldList = false;

            //find and parse swift message fields (like ':20:', ':25:' and other) separate after each other; the results will be stored in listSwiftMessageFields
            do
            {
                // Saved before each pass. A block attempt that fails rewinds here, and the loop
                // condition compares against it to stop once a pass consumes nothing.
                readPosition = ms.GetReadPosition();

                //get next swift message block(s) as sequence of swift message fields
                string bankSwiftAddress = null;
                SwiftMessageText swiftMessageText = ms.ReadNextSwiftMessageBlockOrSubblock();
                if (swiftMessageText != null)
                {
                    ListSwiftMessageBlocks listSwiftMessageBlocks = new ListSwiftMessageBlocks();
                    // The stream is passed by ref because building the block sequence may read
                    // further from it. If the sequence is found, its type and address apply to the
                    // fields parsed next.
                    SwiftMessageBlockSequence swiftMessageBlockSequence = listSwiftMessageBlocks.GetMessageBlockSequence(swiftMessageText, ref ms);
                    if (swiftMessageBlockSequence != null)
                    {
                        //the returned block sequence represents a part of the SWIFT message
                        //this part contains important message type and BIC information for the rest of the SWIFT message last next part
                        //so we store this infos and proceed with next part
                        swiftMessageText = swiftMessageBlockSequence.swiftMessageText;
                        swiftMessageType = swiftMessageBlockSequence.swiftMessageType;
                        bankSwiftAddress = swiftMessageBlockSequence.bankSwiftAddress;
                        startNewFieldList = true;

                        //errors
                        parseErrors.AddRange(listSwiftMessageBlocks.GetParseErrors());
                    }
                    else
                    {
                        // Not a recognised block sequence, so the stream is rewound. Without this,
                        // the consumed block text would be lost, and this pass would never fall
                        // through to reading it as a field.
                        ms.SetReadPosition(readPosition);
                        swiftMessageText = null;
                    }
                }

                // No block was read, so try a ':tag:' field. If that fails too, the rest of the
                // line is consumed and reported when it is not just whitespace. This guarantees
                // that every pass advances.
                if (swiftMessageText == null)
                {
                    //get next swift message field
                    swiftMessageText = ms.ReadNextSwiftField();

                    if (swiftMessageText == null)
                    {
                        //check, if the end of the line contains unexpected chars

                        //if there are only line break or whitespaces until the line end -> ok
                        swiftMessageText = ms.ReadNextLine();
                        SwiftMessageText.IsUnexpectedText(swiftMessageText, parseErrors);
                    }
                }

                if (swiftMessageText != null)
                {
                    // Each parse takes swiftMessageText by ref and may leave unparsed remainder in
                    // it. The loop repeats until the text is used up.
                    do
                    {
                        if (swiftMessageText.Length > 0)
                        {
                            //parse tags in subblocks

                            ListSwiftMessageSubblocks listSwiftMessageSubblocks = new ListSwiftMessageSubblocks();
                            List<SwiftMessageSubblock> listSwiftMessageSubblock = listSwiftMessageSubblocks.GetListSwiftMessageFields(ref swiftMessageText);
                            if (listSwiftMessageSubblock != null && listSwiftMessageSubblock.Count > 0)
                            {
                                //errors
                                parseErrors.AddRange(listSwiftMessageSubblocks.GetParseErrors());

                                foreach (SwiftMessageSubblock currentSwiftMessageSubblock in listSwiftMessageSubblock)
                                {
                                    ListSwiftMessageFieldsWithBankinfo listSwiftMessageFieldsWithBankinfoInSubblock = new ListSwiftMessageFieldsWithBankinfo();

                                    List<SwiftMessageField> listSwiftMessageFieldsInSubblock = listSwiftMessageFieldsWithBankinfoInSubblock.GetListSwiftMessageFields(ref currentSwiftMessageSubblock.swiftMessageText, ListSwiftMessageFieldsWithBankinfo.FieldType.FieldInSubblock);
                                    if (listSwiftMessageFieldsInSubblock != null)
                                    {
                                        // Every field is appended to the last field list. The
                                        // first list is created lazily with the type and address
                                        // of the current pass. Each later block sequence starts
                                        // a new list with its own type and address.
                                        if (listSwiftMessageFieldsWithBankinfo.Count == 0 || startNewFieldList)
                                        {
                                            startNewFieldList = false;
                                            ListSwiftMessageFields listSwiftMessageFields = new ListSwiftMessageFields();
                                            listSwiftMessageFields.listSwiftMessageFields = new List<SwiftMessageField>();
                                            listSwiftMessageFields.swiftMessageType = swiftMessageType;
                                            listSwiftMessageFields.bankSwiftAddress = bankSwiftAddress;
                                            listSwiftMessageFieldsWithBankinfo.Add(listSwiftMessageFields);
                                        }

                                        listSwiftMessageFieldsWithBankinfo[listSwiftMessageFieldsWithBankinfo.Count - 1].listSwiftMessageFields.AddRange(listSwiftMessageFieldsInSubblock);

                                        //errors
                                        parseErrors.AddRange(listSwiftMessageFieldsWithBankinfoInSubblock.GetParseErrors());
                                    }
                                }
                            }
                            else
                            {
                                //parse tags not in subblocks

                                ListSwiftMessageFieldsWithBankinfo listSwiftMessageFields = new ListSwiftMessageFieldsWithBankinfo();

                                List<SwiftMessageField> listSwiftMessageFieldsInTextBlock = listSwiftMessageFields.GetListSwiftMessageFields(ref swiftMessageText, ListSwiftMessageFieldsWithBankinfo.FieldType.FieldInTextBlock);
                                if (listSwiftMessageFieldsInTextBlock != null)
                                {
                                    if (listSwiftMessageFieldsWithBankinfo.Count == 0 || startNewFieldList)
                                    {
                                        startNewFieldList = false;
                                        ListSwiftMessageFields listSwiftMessageFields2 = new ListSwiftMessageFields();
                                        listSwiftMessageFields2.listSwiftMessageFields = new List<SwiftMessageField>();
                                        listSwiftMessageFields2.swiftMessageType = swiftMessageType;
                                        listSwiftMessageFields2.bankSwiftAddress = bankSwiftAddress;
                                        listSwiftMessageFieldsWithBankinfo.Add(listSwiftMessageFields2);
                                    }

                                    listSwiftMessageFieldsWithBankinfo[listSwiftMessageFieldsWithBankinfo.Count - 1].listSwiftMessageFields.AddRange(listSwiftMessageFieldsInTextBlock);

                                    //errors
                                    parseErrors.AddRange(listSwiftMessageFields.GetParseErrors());
                                }
                                else
                                {
                                    //element not completely processed by way before
                                    if (swiftMessageText != null && !string.IsNullOrEmpty(swiftMessageText.text))
                                    {
                                        SwiftMessageText.IsUnexpectedText(swiftMessageText, parseErrors);
                                        swiftMessageText = null;
                                    }
                                }
                            }
                        }
                    }
                    while (swiftMessageText != null && !string.IsNullOrEmpty(swiftMessageText.text));
                }

                //break, if at end of string or if the SwiftMessageStream could not be processed further:
            } while (!ms.IsFinished() && ms.GetReadPosition().positionStreamReader != readPosition.positionStreamReader);

            //final error list update
            listSwiftMessageFieldsWithBankinfo.GetParseErrors().AddRange(parseErrors);


            return GetListTransactionsAllAccountsAllMessageTypes(listSwiftMessageFieldsWithBankinfo);
        }

        /// <summary>
        /// Folds the collected field lists into per-message-type account lists, visiting them in
        /// input order. A list whose type is still unknown is classified from its tags. Lists that
        /// are not MT940 are logged and skipped, so they add nothing to the result.
        /// </summary>
        private ListTransactionsAllAccountsAllMessageTypes GetListTransactionsAllAccountsAllMessageTypes(ListSwiftMessageFieldsWithBankinfo listSwiftMessageFieldsWithBankinfo)
        {
            ListTransactionsAllAccountsAllMessageTypes listTransactionsAllAccountsAllMessageTypes = new ListTransactionsAllAccountsAllMessageTypes();

            for (int i = 0; i < listSwiftMessageFieldsWithBankinfo.Count; i++)
            {
                ListSwiftMessageFields listSwiftMessageFields = listSwiftMessageFieldsWithBankinfo[i];

                SwiftMessageType swiftMessageType = listSwiftMessageFields.swiftMessageType;
                if (swiftMessageType == SwiftMessageType.UnknownSwiftMessageType)
                {
                    swiftMessageType = GetSwiftMessageTypeFromTags(listSwiftMessageFields.listSwiftMessageFields);
                }

                if (swiftMessageType == SwiftMessageType.SwiftMessageMt940)
                {
                    ListSwiftMessageMt940FieldSequences listSwiftMessageMt940FieldSequences = new ListSwiftMessageMt940FieldSequences(listSwiftMessageFields, listSwiftMessageFieldsWithBankinfo.GetParseErrors());
                    var listTransactionsAllAccounts = listSwiftMessageMt940FieldSequences.GetListTransactionsAllAccounts();

                    // ---- The following section is for combining many fragmented transactions information into one single message ----------
                    var findings = false;
                    // Merging is only ever checked against the last account of the last result
                    // entry. The last account parsed from this list is compared, so a statement
                    // split across consecutive messages for one account ends up as a single
                    // transaction list.
                    if (listTransactionsAllAccountsAllMessageTypes.Count > 0)
                    {
                        int listTransactionsAllAccountsListCount = listTransactionsAllAccounts.Count;
                        if (listTransactionsAllAccountsListCount > 0)
                        {
                            var accInfoJust = listTransactionsAllAccounts[listTransactionsAllAccountsListCount - 1].accountInfo;
                            var allAccounts = listTransactionsAllAccountsAllMessageTypes[listTransactionsAllAccountsAllMessageTypes.Count - 1].listTransactionsAllAccounts;
                            var allAccountsCount = allAccounts.Count;
                            if (allAccountsCount > 0)
                            {
                                var accInfoPrev = allAccounts[allAccountsCount - 1].accountInfo;

                                // Account information matched from one SWIFT message to another, so now we have to combine the transaction message information together
                                if (accInfoJust.Equals(accInfoPrev))
                                {
                                    findings = true;
                                }
                            }
                        }
                    }

                    if (findings) // account matched as it was in the previous message
                    {
                        var allAccounts = listTransactionsAllAccountsAllMessageTypes[listTransactionsAllAccountsAllMessageTypes.Count - 1].listTransactionsAllAccounts;
                        var allAccountsCount = allAccounts.Count;
                        // All accounts of this list, not only the matching last one, are appended
                        // to the previous last account. Keep this in mind if a list can hold more
                        // than one account.
                        foreach (var account in listTransactionsAllAccounts)
                        {
                            allAccounts[allAccountsCount - 1].listAccountTransactions.AddRange(account.listAccountTransactions);
                        }
                    }
                    else // new account and corresponding transaction details
                    {
                        ListTransactionsAllAccountsOneMessageType listTransactionsAllAccountsOneMessageType = new ListTransactionsAllAccountsOneMessageType();
                        listTransactionsAllAccountsOneMessageType.listTransactionsAllAccounts = new ListTransactionsAllAccounts();
                        listTransactionsAllAccountsOneMessageType.listTransactionsAllAccounts.AddRange(listTransactionsAllAccounts);
                        listTransactionsAllAccountsOneMessageType.swiftMessageType = SwiftMessageType.SwiftMessageMt940;
                        listTransactionsAllAccountsAllMessageTypes.Add(listTransactionsAllAccountsOneMessageType);
                    }
                    // -------------------------------------------
                }
                else
                {
                    string logMsgHeadline = "GetListTransactionsAllAccountsAllMessageTypes() failed!";
                    string logMsg = string.Format("Reason: swiftMessageType = {0} -> unexpected value!", swiftMessageType);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.LogFulfillment, LogManager.LogType.Error, logMsgHeadline, logMsg);
                }
            }

            return listTransactionsAllAccountsAllMessageTypes;
        }

        /// <summary>
        /// Recognition check. Decodes the bytes, trims leading whitespace, normalises line breaks
        /// and drops char 1 and char 3. The text counts as SWIFT if at least
        /// MinNumberOfTagsFoundForSwiftMessageRecognition tags split successfully. textContent
        /// stays null for null or empty content, and otherwise holds the normalised text, including
        /// the '#' substitution if that pass ran.
        /// </summary>
        public static bool IsSwiftMessage(byte[] content, Encoding encoding, out string textContent)
        {
            bool isSwiftMessage = false;
            textContent = null;

            if (content != null && content.Length > 0)
            {
                //convert raw bytes to string text content using the provided encoding
                textContent = encoding.GetString(content).TrimStart();

                //normalize line breaks
                StringEx.NormalizeLineBreaks(ref textContent);

                //ignore special chars
                IgnoreSpecialChars(ref textContent);

                //recognize
                isSwiftMessage = FindEnoughSwiftMessageTags(textContent);

                // Retried once with '#' read as a line break. Because the replacement is applied
                // to textContent itself, the caller receives the replaced text whenever this
                // branch runs.
                if (!isSwiftMessage)
                {
                    //we normalize having only '\n' and '\r' or '\r\n' as line breaks, so it might happen that the SWIFT text
                    //uses a mammut line breaks inside its message
                    NormalizeMammutLineBreaks(ref textContent);
                    isSwiftMessage = FindEnoughSwiftMessageTags(textContent);
                }
            }
            return isSwiftMessage;
        }

        private static void NormalizeMammutLineBreaks(ref string text)
        {
            //'#' means '\n' inside SWIFT text, if SWIFT text contains '#' this should be interpreted as '\n'
            text = text.Replace('#', '\n');
        }

        private static void IgnoreSpecialChars(ref string text)
        {
            text = text.Replace(((char)1).ToString(), "");
            text = text.Replace(((char)3).ToString(), "");
        }

        private static bool FindEnoughSwiftMessageTags(string text)
        {
            int tagCounter = 0;

            //we allow whitespaces and newlines at the beginning of a tag but nothing else
            //so we search for '\n' and avoid using trimming functions for efficiency

            //start with index 0 for ':'
            List<string> listTagEnd = new List<string>();
            listTagEnd.Add("\n");
            // Fields are counted only when ':' follows a line break, so a tag on the very first
            // line is not counted. Each candidate ends at the next line break.
            tagCounter += FindSwiftMessageTags(text, "\n:", false, listTagEnd, ListSwiftMessageFieldsWithBankinfo.FieldType.FieldInTextBlock);

            if (tagCounter < MinNumberOfTagsFoundForSwiftMessageRecognition)
            {
                //continue with index 1 for '{'
                listTagEnd = new List<string>();
                listTagEnd.Add("\n");
                listTagEnd.Add("}");
                // Brace items are tried only if too few field tags were found, and both counts add
                // up. A candidate ends at the nearer of a line break or '}'. For example, 2 field
                // tags plus 2 brace items reach the threshold of 4.
                tagCounter += FindSwiftMessageTags(text, "{", true, listTagEnd, ListSwiftMessageFieldsWithBankinfo.FieldType.FieldInSubblock);
            }

            return tagCounter >= MinNumberOfTagsFoundForSwiftMessageRecognition;
        }

        /// <summary>
        /// Counts tag candidates that SplitSwiftMessageField reports as TagExists. Scanning stops
        /// early at the threshold, or once the search start passes
        /// MaxTextLengthForSwiftMessageRecognition, which bounds the cost for large non-SWIFT
        /// input.
        /// </summary>
        private static int FindSwiftMessageTags(string text, string tagStart, bool cutTagStart, List<string> listTagEnd, ListSwiftMessageFieldsWithBankinfo.FieldType fieldType)
        {
            int tagCounter = 0;

            int nextStartIndex = 0;

            int currentTagStartIndex = -1;
            do
            {
                currentTagStartIndex = text.IndexOf(tagStart, nextStartIndex);
                if (currentTagStartIndex >= 0)
                {
                    //we have found a tag start, so search for the tag end
                    int currentTagEndIndex = -1;
                    foreach (string currentTagEnd in listTagEnd)
                    {
                        // Uses the nearest end marker that was found. -1 means no end, and the
                        // candidate then runs to the end of the text.
                        int tryTagEndIndex = text.IndexOf(currentTagEnd, currentTagStartIndex + 1);
                        if (currentTagEndIndex == -1)
                        {
                            currentTagEndIndex = tryTagEndIndex;
                        }
                        else if (tryTagEndIndex != -1 && tryTagEndIndex < currentTagEndIndex)
                        {
                            currentTagEndIndex = tryTagEndIndex;
                        }
                    }

                    string tempString = null;
                    if (currentTagEndIndex >= 0)
                    {
                        tempString = text.Substring(currentTagStartIndex, currentTagEndIndex - currentTagStartIndex);
                    }
                    else
                    {
                        tempString = text.Substring(currentTagStartIndex);
                    }

                    {
                        if (cutTagStart)
                        {
                            tempString = tempString.Substring(tagStart.Length);
                        }
                        else
                        {
                            tempString = tempString.TrimStart(new char[] { '\n' });
                        }
                        SwiftMessageText tempSwiftMessageText = new SwiftMessageText(tempString, 1, 1, null);
                        SwiftMessageText tag = null;
                        SwiftMessageText fieldValue = null;
                        var splitResult = ListSwiftMessageFieldsWithBankinfo.SplitSwiftMessageField(tempSwiftMessageText, fieldType, out tag, out fieldValue);
                        if (splitResult == ListSwiftMessageFieldsWithBankinfo.FieldSplitResult.TagExists)
                        {
                            tagCounter++;
                        }
                    }
                    // Advances by one character, not by the tag length. This lets candidates
                    // overlap, but it guarantees progress.
                    nextStartIndex = currentTagStartIndex + 1;
                }
            } while (nextStartIndex < text.Length && nextStartIndex < MaxTextLengthForSwiftMessageRecognition && currentTagStartIndex >= 0 && tagCounter < MinNumberOfTagsFoundForSwiftMessageRecognition);

            return tagCounter;
        }

        /// <summary>
        /// MT940 requires :20:, :25:, either :60F:/:60M: and either :62F:/:62M:. If any of these is
        /// missing, the type stays unknown.
        /// </summary>
        private SwiftMessageType GetSwiftMessageTypeFromTags(List<SwiftMessageField> listSwiftMessageFields)
        {
            //MT940: Mindestens mit den Feldern :20:,:25:,:60:,:62:
            //initialize
            SwiftMessageType swiftMessageType = SwiftMessageType.UnknownSwiftMessageType;
            bool tag20Exists = false, tag25Exists = false, tag60Exists = false, tag62Exists = false;

            foreach (SwiftMessageField swiftMessageField in listSwiftMessageFields)
            {
                CheckTag(swiftMessageField, "20", ref tag20Exists);
                CheckTag(swiftMessageField, "25", ref tag25Exists);
                CheckTag(swiftMessageField, "60F", ref tag60Exists);
                CheckTag(swiftMessageField, "60M", ref tag60Exists);
                CheckTag(swiftMessageField, "62F", ref tag62Exists);
                CheckTag(swiftMessageField, "62M", ref tag62Exists);
            }

            if (tag20Exists && tag25Exists && tag60Exists && tag62Exists)
            {
                swiftMessageType = SwiftMessageType.SwiftMessageMt940;
            }

            return swiftMessageType;
        }

        private void CheckTag(SwiftMessageField swiftMessageField, string tagName, ref bool tagExists)
        {
            // Once a flag is true it is never reset, so a later non-matching field cannot clear
            // it.
            if (!tagExists && swiftMessageField != null && swiftMessageField.fieldTag != null && !string.IsNullOrEmpty(swiftMessageField.fieldTag.text) && !string.IsNullOrEmpty(tagName))
            {
                tagExists = (swiftMessageField.fieldTag.text == tagName);
            }
        }
    }
}
