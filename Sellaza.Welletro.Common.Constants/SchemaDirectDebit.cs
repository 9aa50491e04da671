namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// XML schema (namespace and variant) of a pain.008 direct debit file.
    /// </summary>
    public enum SchemaDirectDebit
    {
        Unknown = 0,
        Pain008,
        Pain008Container,
        Pain008Group,
        Pain008Swift,
        Pain008ISO,
        Pain008SixSID,
        Pain008DfueSepa,
        Pain008Sestpal_V003,
        Pain008Sepa01,
        Pain008Version02,
        Pain008Version02_01,
        Pain008Version02_02,
        Pain008Version02_001,
        Pain008Version02_002
    }
}
