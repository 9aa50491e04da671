namespace WelleTro.SELLAZAUpdate.Shared
{
    /// <summary>
    /// Lizenz-Status.
    /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Unbekannt.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Alles in Ordnung.
        /// </summary>
        Valid = 1,

        /// <summary>
        /// Lizenz ist abgelaufen.
        /// </summary>
        Expired = 2,

        /// <summary>
        /// Lizenz gesperrt.
        /// </summary>
        Locked = 3,

        /// <summary>
        /// Falsches Produkt.
        /// </summary>
        WrongProduct = 4,

        /// <summary>
        /// CheckSumme stimmt nicht.
        /// </summary>
        InvalidChecksum = 5,

        /// <summary>
        /// Eine tiefer Version ist nicht erlaubt.
        /// </summary>
        DowngradeNotAllowed = 6,

        /// <summary>
        /// Falsche Programmversion.
        /// </summary>
        WrongPrgVersion = 7,

        // The names other callers use for these states.
        Undefined = Unknown,
        LICENSE_OK = Valid,
        VersionNotSupported = WrongPrgVersion
    }
}
