using System.IO;
using System.Text;

namespace Sellaza.Welletro.DocumentHandler
{
    /// <summary>
    /// This streamwriter does not release its stream on Dispose
    /// </summary>
    class NoCloseStreamWriter : StreamWriter
    {
        public NoCloseStreamWriter(Stream stream, Encoding encoding) : base(stream, encoding) { }

        public NoCloseStreamWriter(Stream stream) : base(stream) { }

        protected override void Dispose(bool disposeManaged)
        {
            // Dispose(false) does not flush the writer's buffer, so flush here or buffered text is
            // lost.
            Flush();
            //Call the default implementation with false, so that the stream is NOT released
            base.Dispose(false);
        }
    }
}
