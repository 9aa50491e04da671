/*
 * Holds a file's name and its extension as two separate strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public class FileDef
    {
        public string FileExtension { get; set; }
        public string FileName { get; set; }
    }
}
