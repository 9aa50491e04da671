namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// This is a codehouse enumeration type Code
  /// </summary>
  public enum SystemDomains
  {
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		ZipCodes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		Countries,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		Currencies,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		CultureCodes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		VatCodes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		Expenses,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		PaymentModes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		PaymentMethods,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		CreditorAccounts,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		OrderLifecycles,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		PaymentLifecycles,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		PaymentTargetCountries,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		AVIS,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		ExchangeRateType,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		MeasurementUnits,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		DangerousGoods,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		BookingLifecycles,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		Periodicities,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		PostalAddressPurposes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		TelephoneNumberPurposes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		SpecialFunctions,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		MembershipTypes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		ArrangementLifecycles,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		Genders,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		ErrorCodes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		DatabaseTypes,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		EdocumentGroups,
    /// <summary>
    /// This is a enumeration item.
    /// </summary>
		EdocumentTypes
	}
}
