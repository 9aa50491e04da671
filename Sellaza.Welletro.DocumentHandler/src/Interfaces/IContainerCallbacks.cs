using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Interfaces
{

    /// <summary>
    /// The response callbacks from the container reader
    /// <inheritdoc cref="printMethodHelpText"/>
    /// </summary>
    public interface IContainerCallbacks
    {
        /// <summary>
        /// Called for every new document.<inheritdoc cref="printMethodHelpText"/>
        /// </summary>
        /// <param name="d"></param>
        /// <param name="data"></param>
        void Document(ContainerDocument d, byte[] data);

        /// <summary>
        /// Called for every new message.
        /// </summary>
        /// <param name="m"></param>
        /// <param name="data"></param>
        void Message(ContainerMessage m, byte[] data);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }

}
