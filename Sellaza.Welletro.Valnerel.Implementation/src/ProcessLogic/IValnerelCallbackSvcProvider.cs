/// Provides infrastructure that is provided by DiBA and cannot be realized in implementation.dll
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using System;
using System.Collections.Generic;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{

    /// <summary>
    /// Provides a method to perform callbacks in VALNEREL. This interface is supposed to be implemented by DiBA
    /// </summary>
    public interface IValnerelCallbackSvcProvider
    {
        /// <summary>
        /// Use this method to inform DiBA that batch state has changed.
        /// <para>Note: this happens on all VALNERELBatches only.</para>
        /// </summary>
        /// <param name="batch">A batch. Must have batch.CallbackUrl set.</param>
        /// <param name="userToken">Authentication token in DiBA system</param>
        Task BatchLogStateChanged(BatchLogDTO batch,IEnumerable<BatchLogItemDTO> items, String userToken);

        /// <summary>
        /// DiBA must provide an Action delegate. VALNEREL invokes the action every time
        /// a session requires user input.
        /// </summary>
        Action<Guid> NeedUserInput { get; set; }

        /// <summary>
        /// Tells DiBA if a batch is still in progress
        /// </summary>
        /// <param name="callbackUrl">Callback url</param>
        /// <param name="batchId">Batch ID</param>
        /// <param name="itemIds">Batch item IDs</param>
        /// <param name="userToken">User token</param>
        Task BatchStillRunning(String callbackUrl, Guid batchId,IEnumerable<Guid> itemIds, string userToken);

        /// <summary>
        /// DiBA must assign a delegate that 'receives' a session state change on a single batch item.
        /// </summary>
        Func<Guid, ExecStateDTO, Task> StateChanged { get; set; }

        /// <summary>
        /// Save response user input from engine
        /// </summary>
        void SaveUserInput();

        /// <summary>
        /// Continue suspended session, clears Valnerel item robot.
        /// </summary>
        /// <param name="sta">Exec state</param>
        void ContinueSession(ExecStateDTO sta);
    }
}
