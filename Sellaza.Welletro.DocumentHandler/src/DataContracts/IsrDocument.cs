/*
 * Pairs a file's raw bytes and name with a document identifier.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    public class IsrDocument
    {

        public Guid DocumentId { get; set; }

        public byte[] FileContent { get; set;}
        public string FileName { get; set; }
    }
}
