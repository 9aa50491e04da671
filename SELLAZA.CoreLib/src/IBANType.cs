namespace SELLAZA.CoreLib
{
    /// <summary>
    /// What IBANFunc.IsIBAN found an account number to be.
    /// </summary>
    public enum IBANType
    {
        /// <summary>Neither an IBAN nor a Swiss postal account.</summary>
        NoIBAN = 0,
        /// <summary>A Swiss postal account ("80-2-2" or "800000022"), not an IBAN.</summary>
        SwissPK = 1,
        /// <summary>In IBAN form, but the length for its country or the check digits (modulo 97) are wrong.</summary>
        InvalidIBAN = 2,
        /// <summary>A valid IBAN of another country where one of Switzerland or Liechtenstein is asked for.</summary>
        InvalidCountryCode = 3,
        /// <summary>A valid IBAN (of Switzerland or Liechtenstein where a Swiss one is asked for).</summary>
        IBAN = 4,

        // The names the callers use for these results.
        No = NoIBAN,
        None = NoIBAN,
        NotIBAN = NoIBAN,
        IBAN_not = NoIBAN,
        SwissQr = NoIBAN,
        National = SwissPK,
        ESRfull = SwissPK,
        Invalid = InvalidIBAN,
        InvalidChecksum = InvalidIBAN,
        SwissBadIBAN = InvalidIBAN,
        IBAN_wrong = InvalidIBAN,
        Error = InvalidIBAN,
        Unknown = InvalidIBAN,
        ibanError = InvalidIBAN,
        InternationalESR = InvalidCountryCode,
        ibanDifferentType = InvalidCountryCode,
        SwissIBAN = IBAN,
        Swiss = IBAN,
        Switzerland = IBAN,
        Swedish = IBAN,
        IBANTYPE_5_Chars_Swiss = IBAN,
        ibanSwiss = IBAN,
        ibanSWIFT = IBAN,
        International = IBAN,
        Iban = IBAN,
        Valid = IBAN,
        IBAN_correct = IBAN,
        Ok = IBAN,
        WithValidCheckSum = IBAN,
        MatchWithCorrectChecksum = IBAN,
        IBANnormal = IBAN,
        Normal = IBAN,
        ISO = IBAN,
        Alnum = IBAN,
        ExtendedIBAN = IBAN,
        LSV = IBAN,
        IS_VALID_IBAN_WITH_BLZ_CODE = IBAN,
        ConvertibleIBAN = IBAN,
        Transfer = IBAN,
        Plain = IBAN,
        QR = IBAN,
    }
}
