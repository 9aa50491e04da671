namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// The writer returned by the WriterFactory; the caller casts it to the callback interface of
    /// its family (IPaymentCallbacks, IDirectDebitCallbacks, IStatementCallbacks, ...).
    /// </summary>
    public interface IWriter
    {
    }
}
