using System.IO;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// The reader
    /// </summary>
    public interface IReader
    {
        /// <summary>
        /// Called for every new document stream.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="rewind"></param>
        /// <param name="fileName"></param>
        /// <param name="culture"></param>
        /// <param name="defaultClearingNumber"></param>
        void ReadStream(Stream input, bool rewind = true, string fileName = null, string culture = null, string defaultClearingNumber = null);
    }
}
