using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface ICommProcess : IEditableEntity
    {
        IBatchLog ProxyBatchLog { get; set; }
        /// <summary>
        /// ProcessId is an int, unlike the Guid Id of the entity.
        /// </summary>
        int ProcessId { get; set; }
    }
}
