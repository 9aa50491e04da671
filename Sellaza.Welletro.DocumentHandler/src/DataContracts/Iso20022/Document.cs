using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// ISO20022 document
    /// </summary>
    [Serializable]
    public class Document
    {
        /// <summary>
        /// File name in the inbox.
        /// </summary>
        public string Identifier { get; set; }
        /// <summary>
        /// Main tree node of the document located ("CstmrDrctDbtInitn", "CstmrCdtTrfInitn", ...)
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// File timestamp in the inbox.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Name or actor who create the file (branch?).
        /// </summary>
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// Errors list in the document.
        /// </summary>
        public List<DataContracts.Error> ErrorList { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Document()
        {
            // Starts with an empty list so errors can be added without a null check; Clone can
            // still set it to null when the source list is null.
            ErrorList = new List<DataContracts.Error>();
        }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public Document Clone()
        {
            // The instance method only forwards to the two-argument Clone, so derived types can
            // reuse the same copy logic on their own target.
            var result = new Document();
            Clone(this, result);
            return result;
        }

        /// <summary>
        /// Required for the inheritance.
        /// </summary>
        /// <param name="source">Documentation to copy in parameters.</param>
        /// <param name="target">Destination documentation instance.</param>
        internal void Clone(Document source, Document target)
        {
            // A null source or target makes the call do nothing and raises no error, leaving the
            // target as it was.
            if (source == null)
                return;
            if (target == null)
                return;

            target.Identifier = source.Identifier;
            target.Type = source.Type;
            target.CreatedAt = source.CreatedAt;
            target.AdditionalInfo = source.AdditionalInfo;
            // If the source list is null, the target keeps its own list, which is the empty one
            // from the constructor for a fresh target.
            if (source.ErrorList != null)
            {
                target.ErrorList = new List<DataContracts.Error>();
                // Each error is cloned, so errors added to or changed in the copy do not reach the
                // source document.
                source.ErrorList.ForEach(x => target.ErrorList.Add(x.Clone()));
            }
        }
    }
}
