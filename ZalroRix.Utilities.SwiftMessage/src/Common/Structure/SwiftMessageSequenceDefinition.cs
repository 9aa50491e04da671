/*
 * Describes one sequence of a message by a type object, an ordered list of field tags and a
 * repetition status, and matches that description against parsed fields.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common.Structure
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Utilities.SwiftMessage.Common.List;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SwiftMessageSequenceDefinition
    {
        public enum SwiftMessageSequenceStatus
        {
            NonRepetive_Optional = 1,
            NonRepetive_Mandatory = 2,
            Repetive_Optional = 3,
            Repetive_Mandatory = 4,
        }

        public object swiftMessageSequenceType;
        public List<string> listSwiftMessageTags;

        public SwiftMessageSequenceStatus swiftMessageSequenceStatus = SwiftMessageSequenceStatus.NonRepetive_Optional;

        /// <summary>
        /// Walks the definition's tags in order and, for each one, takes the field at
        /// indexSwiftMessageFields when its tag text matches exactly, then advances the index.
        /// Unmatched tags are skipped and each tag takes at most one field. For tags A, B, C and
        /// fields A, C, D from the index, A and C are taken and the index moves by 2. Returns null
        /// with the index unchanged when nothing matches.
        /// </summary>
        public static SwiftMessageFieldSequence GetSwiftMessageFieldSequence(ListSwiftMessageFields listSwiftMessageFields, ref int indexSwiftMessageFields, SwiftMessageSequenceDefinition swiftMessageSequenceDefinition)
        {
            SwiftMessageFieldSequence swiftMessageFieldSequence = null;
            for (int i = 0; i < swiftMessageSequenceDefinition.listSwiftMessageTags.Count; i++)
            {
                if (indexSwiftMessageFields < listSwiftMessageFields.listSwiftMessageFields.Count)
                {
                    SwiftMessageField swiftMessageField = listSwiftMessageFields.listSwiftMessageFields[indexSwiftMessageFields];
                    if (swiftMessageField.fieldTag.text == swiftMessageSequenceDefinition.listSwiftMessageTags[i])
                    {
                        if (swiftMessageFieldSequence == null)
                        {
                            swiftMessageFieldSequence = new SwiftMessageFieldSequence();
                            swiftMessageFieldSequence.swiftMessageSequenceType = swiftMessageSequenceDefinition.swiftMessageSequenceType;
                            swiftMessageFieldSequence.bankSwiftAddress = listSwiftMessageFields.bankSwiftAddress;
                            swiftMessageFieldSequence.listSwiftMessageFields = new List<SwiftMessageField>();
                        }

                        swiftMessageFieldSequence.listSwiftMessageFields.Add(swiftMessageField);
                        indexSwiftMessageFields++;
                    }
                }
            }

            return swiftMessageFieldSequence;
        }
    }
}
