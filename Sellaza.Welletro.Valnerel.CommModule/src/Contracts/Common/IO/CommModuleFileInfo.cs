/*
 * Pairs a file's Guid identifier with its full file path string.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public class CommModuleFileInfo
    {
        public Guid FileId { get; set; }

        public string FullFilePath { get; set; }
    }
}
