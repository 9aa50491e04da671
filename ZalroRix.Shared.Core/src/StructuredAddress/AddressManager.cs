using System;


namespace ZalroRix.Shared.Core.StructuredAddress
{
  /// <summary>
  /// One entity may implement several address interfaces, and every matching one is handled, not
  /// just the first.
  /// </summary>
  public static class AddressManager
  {
    /// <summary>
    /// Update the unstructured address lines in the entity passed if required.
    /// This is performed only for entities that implement the IAccountHolder, IBeneficiary and IBank address interfaces.
    /// </summary>
    /// <param name="entity">IAccountHolder, IBeneficiary or IBank</param>
    public static void SetAllUnstructuredAddressFieldsIfRequired(this Object entity)
    {
      // A null entity is ignored.
      if (entity != null)
      {
        if (entity is IAccountHolderAddress)
        {
          (entity as IAccountHolderAddress).SetUnstructuredAddressFieldsIfRequired();
        }

        if (entity is IBeneficiaryAddress)
        {
          (entity as IBeneficiaryAddress).SetUnstructuredAddressFieldsIfRequired();
        }

        if (entity is IBankAddress)
        {
          (entity as IBankAddress).SetUnstructuredAddressFieldsIfRequired();
        }
      }
    }

    /// <summary>
    /// Clear the obsolte fields from the entity in case the address type is structured or international.
    /// This is performed only for entities that implement the IAccountHolder, IBeneficiary and IBank address interfaces.
    /// </summary>
    /// <param name="entity">IAccountHolder, IBeneficiary or IBank</param>
    public static void ClearAllObsolteAddressFieldsIfRequired(this Object entity)
    {
      // A null entity is ignored. Each clear acts only when that part's address type is structured
      // or international.
      if (entity != null)
      {
        if (entity is IAccountHolderAddress)
        {
          (entity as IAccountHolderAddress).ClearObsoleteHolderAddressFields();
        }

        if (entity is IBeneficiaryAddress)
        {
          (entity as IBeneficiaryAddress).ClearObsoleteBeneficiaryFields();
        }

        if (entity is IBankAddress)
        {
          (entity as IBankAddress).ClearObsoleteBankAddressFields();
        }
      }
    }
  }
}
