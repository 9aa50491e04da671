/*
 * Splits SWIFT message text into fields, each made of a tag plus its value lines, and records
 * problems in a ParseErrors object. GetListSwiftMessageFields calls GetNextSwiftMessageField until
 * it returns null. That method skips blank, terminator and malformed lines and hands a tagged line
 * to GetSwiftMessageField, which gathers continuation lines up to the next tagged line. All three
 * take the remaining text by ref and remove each line they consume, so the caller's text shrinks
 * as fields are read. SplitSwiftMessageField decides for each line whether it starts a field,
 * using ':tag:value' in a text block and 'tag:value' in a subblock, and checks the tag's shape.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using System;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Common.List
{
    public class ListSwiftMessageFieldsWithBankinfo : List<ListSwiftMessageFields>
    {
        public enum FieldType
        {
            FieldInTextBlock = 1,
            FieldInSubblock = 2
        }

        /// <summary>
        /// TagDoesNotExist means no tag position was found and the line counts as plain text;
        /// WrongTagFormat means a tag position was found but the tag failed the shape check.
        /// </summary>
        public enum FieldSplitResult
        {
            TagExists = 1,
            TagDoesNotExist = 2,
            WrongTagFormat = 3
        }

        /// <summary>
        /// Replaced with a fresh instance at the start of every GetListSwiftMessageFields call, so
        /// errors from an earlier parse are lost unless the caller fetched them first.
        /// </summary>
        private ParseErrors parseErrors;

        public ListSwiftMessageFieldsWithBankinfo()
            : base()
        {
            parseErrors = new ParseErrors();
        }

        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        /// <summary>
        /// The text counts as a statement only when it starts with a well-formed text-block tag:
        /// ':20:REF' gives true, while 'ABC' or ':2X:REF' give false; the split tag and value are
        /// discarded.
        /// </summary>
        public static bool IsSwiftStatement(SwiftMessageText text)
        {
            bool isSwiftStatement = false;

            SwiftMessageText swiftMessageFieldTag = null;
            SwiftMessageText swiftMessageFieldValue = null;
            if (SplitSwiftMessageField(text, FieldType.FieldInTextBlock, out swiftMessageFieldTag, out swiftMessageFieldValue) == FieldSplitResult.TagExists)
            {
                isSwiftStatement = true;
            }

            return isSwiftStatement;
        }

        /// <summary>
        /// Returns null, not an empty list, when the text is null or holds no field; on return
        /// swiftMessageText has had every consumed line removed.
        /// </summary>
        public List<SwiftMessageField> GetListSwiftMessageFields(ref SwiftMessageText swiftMessageText, FieldType fieldType)
        {
            parseErrors = new ParseErrors();

            List<SwiftMessageField> listSwiftMessageFields = null;

            if (swiftMessageText != null)
            {
                SwiftMessageField swiftMessageField = null;
                do
                {
                    swiftMessageField = GetNextSwiftMessageField(ref swiftMessageText, fieldType);
                    if (swiftMessageField != null)
                    {
                        if (listSwiftMessageFields == null)
                        {
                            listSwiftMessageFields = new List<SwiftMessageField>();
                        }

                        listSwiftMessageFields.Add(swiftMessageField);
                    }
                } while (swiftMessageField != null);
            }

            return listSwiftMessageFields;
        }

        /// <summary>
        /// Consumes lines from the front until one starts a field or the text runs out, returning
        /// null in the latter case. Lines beginning with '-' are never fields: a bare '-' (trailing
        /// spaces ignored) is dropped silently, and anything longer such as '-XYZ' is dropped with
        /// a warning about data after the last field.
        /// </summary>
        private SwiftMessageField GetNextSwiftMessageField(ref SwiftMessageText swiftMessageText, FieldType fieldType)
        {
            SwiftMessageField swiftMessageField = null;

            while (swiftMessageText.Length > 0 && swiftMessageField == null)
            {
                SwiftMessageText swiftMessageTextLine = swiftMessageText.GetFirstLine();

                if (swiftMessageTextLine.StartsWith("-"))
                {
                    swiftMessageTextLine = swiftMessageTextLine.TrimEnd();
                    if (swiftMessageTextLine.text == "-")
                    {
                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Warning, swiftMessageTextLine.firstPos_LineNumber, swiftMessageTextLine.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageField, string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringDataAfterLastField, swiftMessageTextLine));
                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                    }
                }
                else
                {
                    // Leading spaces are trimmed only for the blank test and the tag split;
                    // GetSwiftMessageField trims the same line again because it rereads it from
                    // swiftMessageText, which is still unchanged here.
                    swiftMessageTextLine = swiftMessageTextLine.TrimStart();
                    if (swiftMessageTextLine.Length == 0)
                    {
                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                    }
                    else
                    {
                        SwiftMessageText swiftMessageFieldTag = null;
                        SwiftMessageText swiftMessageFieldValue = null;
                        FieldSplitResult fieldSplitResult = SplitSwiftMessageField(swiftMessageTextLine, fieldType, out swiftMessageFieldTag, out swiftMessageFieldValue);

                        switch (fieldSplitResult)
                        {
                            case FieldSplitResult.TagExists:
                                // The tagged line is left in swiftMessageText so
                                // GetSwiftMessageField can read and remove it together with its
                                // continuation lines.
                                swiftMessageField = GetSwiftMessageField(ref swiftMessageText, fieldType);
                                break;

                            case FieldSplitResult.TagDoesNotExist:
                                {
                                    // IsUnexpectedText receives parseErrors; whichever result it
                                    // returns, the line is removed, so untagged text ahead of a
                                    // field never becomes part of one.
                                    bool isSwiftMessageTextLineNotSwiftMessageText = SwiftMessageText.IsUnexpectedText(swiftMessageTextLine, parseErrors);
                                    if (isSwiftMessageTextLineNotSwiftMessageText)
                                    {
                                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                                    }
                                    else
                                    {
                                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                                    }
                                }
                                break;

                            case FieldSplitResult.WrongTagFormat:
                                {
                                    // A line such as ':ABC:x' has a tag position but a badly
                                    // shaped tag, so it is dropped with a warning and the search
                                    // goes on with the next line.
                                    swiftMessageText = swiftMessageText.RemoveFirstLine();
                                    parseErrors.Add(ParseError.ErrorLevel.Warning, swiftMessageTextLine.firstPos_LineNumber, swiftMessageTextLine.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageField, string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField, swiftMessageTextLine));
                                }
                                break;

                            default:
                                throw new Exception(string.Format("fieldSplitResult = {0} -> unexpected value!", fieldSplitResult));
                        }
                    }
                }
            }

            return swiftMessageField;
        }

        /// <summary>
        /// Builds one field from the tagged first line of swiftMessageText: the tag, the text after
        /// it as the first value line, and field holding the raw text. Later lines are appended
        /// until one splits as TagExists; that line stays in place for the next call.
        /// </summary>
        private SwiftMessageField GetSwiftMessageField(ref SwiftMessageText swiftMessageText, FieldType fieldType)
        {
            SwiftMessageText swiftMessageTextLine = swiftMessageText.GetFirstLine();
            swiftMessageTextLine = swiftMessageTextLine.TrimStart();

            SwiftMessageText swiftMessageFieldTag = null;
            SwiftMessageText swiftMessageFieldValue = null;
            FieldSplitResult fieldSplitResult = SplitSwiftMessageField(swiftMessageTextLine, fieldType, out swiftMessageFieldTag, out swiftMessageFieldValue);

            SwiftMessageField swiftMessageField = new SwiftMessageField();
            swiftMessageField.field = swiftMessageTextLine;
            swiftMessageField.fieldTag = swiftMessageFieldTag;
            swiftMessageField.listFieldValueLines = new List<SwiftMessageText>();
            swiftMessageField.listFieldValueLines.Add(swiftMessageFieldValue);

            // The first line is removed only after its tag and value are stored, so the
            // continuation loop starts on the following line.
            swiftMessageText = swiftMessageText.RemoveFirstLine();

            bool complete = false;
            while (swiftMessageText.Length > 0 && complete == false)
            {
                // Continuation lines are split without trimming, so in a text block a line like '
                // :21:X' with leading spaces is a continuation, not a new field.
                swiftMessageTextLine = swiftMessageText.GetFirstLine();

                fieldSplitResult = SplitSwiftMessageField(swiftMessageTextLine, fieldType, out swiftMessageFieldTag, out swiftMessageFieldValue);

                switch (fieldSplitResult)
                {
                    case FieldSplitResult.TagExists:
                        complete = true;
                        break;

                    case FieldSplitResult.TagDoesNotExist:
                        swiftMessageField.listFieldValueLines.Add(swiftMessageTextLine);
                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                        break;

                    case FieldSplitResult.WrongTagFormat:
                        // For a wrongly formatted tag, swiftMessageFieldValue was set to null by
                        // the split, so the raw line is added to the value lines and also goes
                        // into field.
                        swiftMessageField.listFieldValueLines.Add(swiftMessageTextLine);
                        swiftMessageText = swiftMessageText.RemoveFirstLine();
                        break;

                    default:
                        throw new Exception(string.Format("fieldSplitResult = {0} -> unexpected value!", fieldSplitResult));
                }

                /* add to swiftMessageField */
                if (complete == false)
                {
                    // field grows by each consumed line joined with CRLF: ':86:ABC' followed by
                    // 'DEF' becomes ':86:ABC\r\nDEF', while listFieldValueLines holds 'ABC' and
                    // 'DEF'. The line and column of the first line are kept.
                    string value = swiftMessageField.field.text;
                    if (swiftMessageField.field.Length > 0)
                    {
                        value += "\r\n";
                    }
                    value += swiftMessageTextLine.text;
                    swiftMessageField.field = new SwiftMessageText(value, swiftMessageField.field.firstPos_LineNumber, swiftMessageField.field.firstPos_ColumnNumber, swiftMessageText.listTargzFile);
                }
            }

            return swiftMessageField;
        }

        /// <summary>
        /// Both outputs start as new default SwiftMessageText objects, so they are non-null on
        /// TagDoesNotExist; WrongTagFormat sets both to null.
        /// </summary>
        public static FieldSplitResult SplitSwiftMessageField(SwiftMessageText swiftMessageTextLine, FieldType fieldType, out SwiftMessageText swiftMessageFieldTag, out SwiftMessageText swiftMessageFieldValue)
        {
            swiftMessageFieldTag = new SwiftMessageText();
            swiftMessageFieldValue = new SwiftMessageText();
            FieldSplitResult fieldSplitResult = FieldSplitResult.TagDoesNotExist;

            switch (fieldType)
            {
                case FieldType.FieldInTextBlock:
                    {
                        // A text-block tag needs a colon at position 0 and a second colon after
                        // it: ':20:REF' gives colons at 0 and 3, tag Substring(1, 2) = '20' and
                        // value 'REF'. A line whose first colon is elsewhere, or that has only one
                        // colon, stays TagDoesNotExist.
                        int tagStartPos1 = swiftMessageTextLine.IndexOf(":");

                        if (tagStartPos1 == 0)
                        {
                            int tagStartPos2 = swiftMessageTextLine.IndexOf(":", tagStartPos1 + ":".Length);
                            if (tagStartPos2 > tagStartPos1)
                            {
                                swiftMessageFieldTag = swiftMessageTextLine.Substring(":".Length, tagStartPos2 - ":".Length);
                                swiftMessageFieldValue = swiftMessageTextLine.Substring(tagStartPos2 + ":".Length);
                                fieldSplitResult = FieldSplitResult.TagExists;
                            }
                        }
                    }
                    break;

                case FieldType.FieldInSubblock:
                    {
                        // In a subblock the tag is everything before the first colon, so '108:ABC'
                        // gives tag '108' and value 'ABC'; a colon at position 0 or no colon means
                        // TagDoesNotExist.
                        int tagStartPos = swiftMessageTextLine.IndexOf(":");
                        if (tagStartPos > 0)
                        {
                            swiftMessageFieldTag = swiftMessageTextLine.Substring(0, tagStartPos);
                            swiftMessageFieldValue = swiftMessageTextLine.Substring(tagStartPos + ":".Length);
                            fieldSplitResult = FieldSplitResult.TagExists;
                        }
                    }
                    break;

                default:
                    throw new Exception(string.Format("fieldType = {0} -> unexpected value!", fieldType));
            }

            if (fieldSplitResult == FieldSplitResult.TagExists)
            {
                // NS and SBS-prefixed tags skip the digit rules and only need a length of 2 to 5,
                // so 'SBS12' passes and 'SBS123' becomes WrongTagFormat.
                if (swiftMessageFieldTag.text == "NS" || swiftMessageFieldTag.StartsWith("SBS"))
                {
                    if (swiftMessageFieldTag.Length < 2 || swiftMessageFieldTag.Length > 5)
                    {
                        swiftMessageFieldTag = null;
                        swiftMessageFieldValue = null;
                        fieldSplitResult = FieldSplitResult.WrongTagFormat;
                    }
                }
                else
                {
                    /* check tag syntax */
                    if (swiftMessageFieldTag.Length >= 2 && swiftMessageFieldTag.Length <= 3)
                    {
                        // Other tags must be 2 or 3 characters: two digits, then an optional digit
                        // or letter. '20', '61' and '28C' pass, while '2A', '20-' and the
                        // four-character '20CD' are rejected.
                        for (int i = 0; i < swiftMessageFieldTag.Length; i++)
                        {
                            char character = swiftMessageFieldTag.text[i];

                            switch (i)
                            {
                                case 0:
                                case 1:
                                    if (character >= '0' && character <= '9')
                                    {
                                        /* Character is a number -> OK */
                                    }
                                    else
                                    {
                                        swiftMessageFieldTag = null;
                                        swiftMessageFieldValue = null;
                                        fieldSplitResult = FieldSplitResult.WrongTagFormat;
                                    }
                                    break;

                                case 2:
                                    if ((character >= '0' && character <= '9') || (character >= 'A' && character <= 'Z') || (character >= 'a' && character <= 'z'))
                                    {
                                        /* Character is a number or a letter -> OK */
                                    }
                                    else
                                    {
                                        swiftMessageFieldTag = null;
                                        swiftMessageFieldValue = null;
                                        fieldSplitResult = FieldSplitResult.WrongTagFormat;
                                    }
                                    break;

                                default:
                                    swiftMessageFieldTag = null;
                                    swiftMessageFieldValue = null;
                                    fieldSplitResult = FieldSplitResult.WrongTagFormat;
                                    throw new Exception(string.Format("index = {0} -> unexpected value!", i));
                            }

                            // Stops at the first bad character because the tag is already null and
                            // the next pass would dereference it.
                            if (fieldSplitResult == FieldSplitResult.WrongTagFormat)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Tags of fewer than two or more than three characters, including the
                        // empty tag that '::x' yields, are rejected here.
                        swiftMessageFieldTag = null;
                        swiftMessageFieldValue = null;
                        fieldSplitResult = FieldSplitResult.WrongTagFormat;
                    }
                }
            }

            return fieldSplitResult;
        }
    }
}
