namespace Sellaza.Welletro.Portable.FormatHandler
{
    /// <summary>
    /// The parts of an IBAN: country, bank code (for Switzerland the IID / clearing number) and account number.
    /// </summary>
    public class IBANData
    {
        public string CountryCode { get; set; }
        public string BCNumber { get; set; }
        public string AccountNumber { get; set; }
    }
}
