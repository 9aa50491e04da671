namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// XML schema (namespace and variant) of a pain.001 payment file.
    /// </summary>
    public enum SchemaPayment
    {
        Unknown = 0,
        Pain001,
        Pain001Container,
        Pain001Group,
        Pain001Swift,
        Pain001ISO,
        Pain001SixSID,
        Pain001DfueSepa,
        Pain001SestpalV004,
        Pain001Version03,
        Pain001Version03_01,
        Pain001Version03_02,
        Pain001Version03_001,
        Pain001Version03_002,
        Pain001Version08,
        Pain00109,
        Pain_001_003_03_SEPA_FI
    }
}
