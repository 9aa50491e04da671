using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IFileReference : IEditableEntity
    {
        string OriginalName { get; set; }
        string OriginalPath { get; set; }
        string OriginalShortName { get; set; }
        string OriginalShortPath { get; set; }
        string SubDir { get; set; }
        string Format { get; set; }
        DateTime OriginalLastModified { get; set; }
        /// <summary>
        /// OriginalFileSize is an int, so values above int.MaxValue cannot be stored.
        /// </summary>
        int OriginalFileSize { get; set; }
        string CheckSum { get; set; }
    }
}
