namespace ZalroRix.Shared.Core.StructuredAddress
{
    /// <summary>
    /// The addresses of a payment (or a beneficiary, standing order, e-bill): beneficiary and bank.
    /// </summary>
    public interface IPaymentAddresses : IBeneficiaryAddress, IBankAddress
    {
    }

    /// <summary>
    /// The addresses of a payment view row: beneficiary, bank and the holder of the debit account.
    /// </summary>
    public interface IPaymentAndHolderAddresses : IPaymentAddresses, IAccountHolderAddress
    {
    }
}
