using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IMetaXchange : IEditableEntity
    {
        /// <summary>
        /// Linked to a batch log, not directly to a contract.
        /// </summary>
        IBatchLog ProxyBatch { get; set; }
        string Semaphore { get; set; }
        string Type { get; set; }
        string Tag { get; set; }
        string Data { get; set; }
        string Buttons { get; set; }
    }
}
