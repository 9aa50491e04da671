using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using static Sellaza.Welletro.DocumentHandler.Resources.BankMasterData;

namespace Sellaza.Welletro.DocumentHandler.Interfaces
{

    /// <summary>
    /// The response callbacks from the bank master reader
    /// <inheritdoc cref="printMethodHelpText"/>
    /// </summary>
    public interface IBankMasterCallbacks
    {
        /// <summary>
        /// Called for every new document.<inheritdoc cref="printMethodHelpText"/>
        /// </summary>
        /// <param name="data"></param>
        void Document(byte[] data);

        /// <summary>
        /// Called for every new record.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="data"></param>
        void Bank(BankMasterDataItem item, byte[] data);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }
}
