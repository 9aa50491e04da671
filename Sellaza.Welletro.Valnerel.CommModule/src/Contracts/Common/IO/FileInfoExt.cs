/*
 * Bundles a file's Guid, its FileInfoDTO metadata and the raw content bytes in one object.
 */
using System;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public class FileInfoExt
    {
        public Guid FileId { get; set; }
        public FileInfoDTO ValnerelFileInfo { get; set; }
        public Byte[] ContentBytes { get; set; }
    }
    
}
