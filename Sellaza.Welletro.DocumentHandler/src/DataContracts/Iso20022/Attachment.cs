/*
 * Pairs a file name with raw bytes; Clone makes a new Attachment that shares the same Content
 * array as the original.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Attachment
    {
        public byte[] Content { get; set; }
        public string Filename { get; set; }

        public Attachment Clone()
        {
            return new Attachment
            {
                Content = Content,
                Filename = Filename
            };
        }
    }
}
