/*
 * Adds no behavior of its own; the constructor passes the output stream and debit info straight to
 * Mtd10Writer.
 */
using System.IO;
using Sellaza.Welletro.DocumentHandler.DirectDebits;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    class Mtd10WriterSIC : Mtd10Writer
    {
        public Mtd10WriterSIC(Stream output, IDirectDebitInfo cb) : base(output, cb)
        {
        }
    }
}
