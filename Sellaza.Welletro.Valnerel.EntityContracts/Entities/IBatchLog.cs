using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IBatchLog : IEditableEntity
    {
        IContract ProxyContract { get; set; }
        /// <summary>
        /// Nullable: null means the time is not set.
        /// </summary>
        DateTime? StartedAt { get; set; }
        DateTime? FinishedAt { get; set; }
        ExecState State { get; set; }
        string CallbackUrl { get; set; }
        string LoginToken { get; set; }
        string IdleSemaphore { get; set; }
        string SessionHandle { get; set; }
        IFileReference ProxyLog { get; set; }
        ICommProcess ProxyProcess { get; set; }
        /// <summary>
        /// StateString has no setter; change State instead.
        /// </summary>
        string StateString { get; }
    }
}
