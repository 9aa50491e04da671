using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IAttachedFile : IEntity
    {
        /// <summary>
        /// Parent holds only an Id, with no navigation reference.
        /// </summary>
        Guid Parent { get; set; }
        IFileReference ProxyFileRef { get; set; }
        string Tag { get; set; }
    }
}
