using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IBatchLogItem : IEditableEntity
    {
        IBatchLog ProxyBatchLog { get; set; }
        /// <summary>
        /// StartedAt and FinishedAt are nullable; null means the time is not set.
        /// </summary>
        DateTime? StartedAt { get; set; }
        DateTime? FinishedAt { get; set; }
        int Sequence { get; set; }
        SessionType Type { get; set; }
        ItemExecState State { get; set; }
        string TransferId { get; set; }
        string DetailInfo { get; set; }
        string Parameter { get; set; }
    }
}
