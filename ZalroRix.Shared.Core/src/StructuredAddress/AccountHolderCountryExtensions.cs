namespace ZalroRix.Shared.Core.StructuredAddress
{
  /// <summary>
  /// The country of an account holder, read and set as for bank addresses (BankAddressExtensions).
  /// </summary>
  public static class AccountHolderCountryExtensions
  {
    public static string GetCountry(this IAccountHolderAddress accountHolder)
    {
      return BankAddressExtensions.GetCountry(accountHolder);
    }

    public static void SetCountry(this IAccountHolderAddress accountHolder, string countryValue)
    {
      BankAddressExtensions.SetCountry(accountHolder, countryValue);
    }
  }
}
