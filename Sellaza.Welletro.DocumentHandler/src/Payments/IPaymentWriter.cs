/*
 * Payment writer that writes to an output stream, using IPaymentInfo callbacks, and returns a
 * PaymentProtocol.
 */
using System.IO;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public interface IPaymentWriter: IWriter
    {
        PaymentProtocol Write(Stream output, IPaymentInfo cb);
    }
}
