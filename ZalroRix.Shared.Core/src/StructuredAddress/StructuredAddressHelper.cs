/*
 * Defines the address type enum and three interfaces that give a holder, a bank and a beneficiary
 * the same field set. Each set has four numbered Addr lines, a name, the structured parts, two
 * AdrLine lines, a country and an AddressType. Many enum names are aliases, so value comparisons
 * treat them as one.
 */
namespace ZalroRix.Shared.Core.StructuredAddress
{
    /// <summary>
    /// Aliases share the underlying value, so Hybrid == Unstructured is true. ToString on 0 may
    /// return any of its names, because .NET does not say which name it picks when several share a
    /// value. Compare values, not strings.
    /// </summary>
    public enum AddressType
    {
        Unstructured = 0,
        Structured = 1,
        International = 2,
        /// <summary>
        /// This 255 and the -1 of Invalid are separate values, so an unknown type and a refused one
        /// never compare equal.
        /// </summary>
        Unknown=255,
        // The names the entity classes use: the free lines (their default and a legacy row), and
        // a null column.
        Format1 = Unstructured, Hybrid = Unstructured, NotDefined = Unstructured, NOT_SET = Unstructured,
        Undetermined = Unstructured, Legacy = Unstructured, Undefined = Unstructured,
        Nonexisting = Unknown, None = Unknown, eUnknown = Unknown, UNKNOWN = Unknown,
        // A type Account.Save refuses, which no member above stands for:
        Invalid = -1,
        STRUCTURED = Structured, StructureAddress = Structured, InternationalAddress = International,
    }

    /// <summary>
    /// Thirteen members, matched one for one by the Bank and Ben members of the next two
    /// interfaces.
    /// </summary>
    public interface IAccountHolderAddress
    {
        string HolderAddr1 { get; set; }
        string HolderAddr2 { get; set; }
        string HolderAddr3 { get; set; }
        string HolderAddr4 { get; set; }
        string HolderName { get; set; }
        string HolderStrtNm { get; set; }
        string HolderBldgNb { get; set; }
        string HolderPstCd { get; set; }
        string HolderTwnNm { get; set; }
        string HolderAdrLine1 { get; set; }
        string HolderAdrLine2 { get; set; }
        string HolderCtry { get; set; }
        AddressType HolderAddressType { get; set; }
    }
    public interface IBankAddress
    {
        string BankAddr1 { get; set; }
        string BankAddr2 { get; set; }
        string BankAddr3 { get; set; }
        string BankAddr4 { get; set; }
        string BankName { get; set; }
        string BankStrtNm { get; set; }
        string BankBldgNb { get; set; }
        string BankPstCd { get; set; }
        string BankTwnNm { get; set; }
        string BankAdrLine1 { get; set; }
        string BankAdrLine2 { get; set; }
        string BankCtry { get; set; }
        AddressType BankAddressType { get; set; }
    }
    public interface IBeneficiaryAddress
    {
        string BenAddr1 { get; set; }
        string BenAddr2 { get; set; }
        string BenAddr3 { get; set; }
        string BenAddr4 { get; set; }
        string BenName { get; set; }
        string BenStrtNm { get; set; }
        string BenBldgNb { get; set; }
        string BenPstCd { get; set; }
        string BenTwnNm { get; set; }
        string BenAdrLine1 { get; set; }
        string BenAdrLine2 { get; set; }
        string BenCtry { get; set; }
        AddressType BenAddressType { get; set; }
    }
}
