namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Group of a detected file format; the reader factory picks the callback interface by group.
    /// The file checker and the viewers name some groups differently; those names are aliases of
    /// the group they mean.
    /// </summary>
    public enum FileFormatGroup
    {
        Unknown = 0,

        Payment,
        Payments = Payment,
        SWIFT = Payment,

        PaymentReport,
        Protocol = PaymentReport,
        ISO20022 = PaymentReport,

        Statement,
        Classic = Statement,

        StatementReport,

        DirectDebit,
        CC_POST = DirectDebit,
        InvoiceOrAdvice = DirectDebit,

        EDocument,

        SignatureFile,
        Batch = SignatureFile,

        PartnerUserFile,
        LSV = PartnerUserFile,

        Container,
        CC = Container
    }
}
