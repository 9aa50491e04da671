using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface ISecuredFile : IFileReference
    {
        /// <summary>
        /// Holds the file content itself on top of the reference fields.
        /// </summary>
        byte[] Data { get; set; }
    }
}
