using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.EDocuments
{

    /// <summary>
    /// The response callbacks from the e-document reader
    /// <inheritdoc cref="printMethodHelpText"/>
    /// </summary>
    public interface IEDocumentCallbacks
    {
        /// <summary>
        /// Called for every new document.<inheritdoc cref="printMethodHelpText"/>
        /// </summary>
        /// <param name="d"></param>
        void Document(EDocument d);

        /// <summary>
        /// Called for every new attachment.
        /// </summary>
        /// <param name="a"></param>
        void Attachment(Attachment a);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }
}
