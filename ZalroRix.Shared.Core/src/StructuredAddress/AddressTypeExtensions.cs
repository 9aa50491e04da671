
/*
 * Maps a payment type or debit account type to the address format it requires.
 */
namespace ZalroRix.Shared.Core.StructuredAddress
{
  public static class AddressTypeExtensions
  {
    public static AddressType GetRequiredAddressType(this Constants.PaymentType paymentType)
    {
      // The five FW payment types need an international address; every other payment type needs a
      // structured one.
      if (paymentType == Constants.PaymentType.FW ||
          paymentType == Constants.PaymentType.FWBB ||
          paymentType == Constants.PaymentType.FWCIP ||
          paymentType == Constants.PaymentType.FWCOV ||
          paymentType == Constants.PaymentType.FWSEPA)
      {
        return AddressType.International;
      }
      else
      {
        return AddressType.Structured;
      }
    }

    public static AddressType GetRequiredAddressType(this DebitAccountType accountType)
    {
      return AddressType.Structured;
    }
  }
}
