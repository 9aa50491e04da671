namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// XML schema (namespace and variant) of a pain.002 payment status report.
    /// </summary>
    public enum SchemaPaymentReport
    {
        Unknown = 0,
        Pain002,
        Pain002Container,
        Pain002DiretDebit,
        Pain002DiretDebitContainer,
        Pain002Swift,
        Pain002ISO,
        Pain002SixSID,
        Pain002Version03,
        Pain002Version03_01,
        Pain002Version03_02,
        Pain002Version03_001,
        Pain002Version03_002
    }
}
