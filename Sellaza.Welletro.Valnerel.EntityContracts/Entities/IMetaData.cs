using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IMetaData : IEditableEntity
    {
        IContract ProxyContract { get; set; }
        string Type { get; set; }
        string Tag { get; set; }
        /// <summary>
        /// Type, Tag and Data are plain strings, not enums.
        /// </summary>
        string Data { get; set; }
    }
}
