/*
 * Moves an account holder's address between the flat fields of an IAccountHolderAddress and the
 * typed address objects. SetHolderAddress copies an international, structured or unstructured
 * address into the matching fields and records its type. GetHolderAddress uses that recorded type
 * to rebuild an address object from those fields. The two internal helpers also key on that type:
 * one regenerates the four legacy free-text lines from a structured or international address, and
 * the other blanks them instead. Both leave holders of unknown or unstructured type untouched.
 */
using System;
using System.Collections.Generic;


namespace ZalroRix.Shared.Core.StructuredAddress
{
  public static class AccountHolderAddressExtensions
  {
    public static bool IsHolderAddressAlreadyStructured(this IAccountHolderAddress accountHolder)
    {
      // International counts as structured here; Unknown and Unstructured give false.
      return accountHolder.HolderAddressType == AddressType.Structured || accountHolder.HolderAddressType == AddressType.International;
    }

    public static bool SetHolderAddress(this IAccountHolderAddress accountHolder, AddressBase address)
    {
      // Returns false for a null holder or for an address that is none of the three known kinds. A
      // null address is treated as nothing to set: it reports success without touching any field.
      if (accountHolder != null)
      {
        if (address == null)
        {
          return true;
        }

        InternationalAddress intlAddress = address as InternationalAddress;
        if (intlAddress != null)
        {
          // The stored type comes from the address object's own Type property, not from the branch
          // taken, and it later decides which fields GetHolderAddress reads.
          accountHolder.HolderAddressType = intlAddress.Type;
          accountHolder.HolderName = intlAddress.Name;
          accountHolder.HolderAdrLine1 = intlAddress.AddressLine1;
          accountHolder.HolderAdrLine2 = intlAddress.AddressLine2;
          accountHolder.HolderCtry = intlAddress.CountryCode;

          if (string.IsNullOrEmpty(accountHolder.HolderAddr1))
          {
            accountHolder.HolderAddr1 = " ";
          }

          return true;
        }

        StructuredAddress structAddress = address as StructuredAddress;
        if (structAddress != null)
        {
          accountHolder.HolderAddressType = structAddress.Type;
          accountHolder.HolderName = structAddress.Name;
          accountHolder.HolderStrtNm = structAddress.StreetName;
          accountHolder.HolderBldgNb = structAddress.BuildingNumber;
          accountHolder.HolderPstCd = structAddress.PostCode;
          accountHolder.HolderTwnNm = structAddress.TownName;
          accountHolder.HolderCtry = structAddress.CountryCode;

          if (string.IsNullOrEmpty(accountHolder.HolderAddr1))
          {
            accountHolder.HolderAddr1 = " ";
          }

          return true;
        }

        UnstructuredAddress unstructAddress = address as UnstructuredAddress;
        if (unstructAddress != null)
        {
          accountHolder.HolderAddressType = unstructAddress.Type;
          // Unstructured addresses fill only the four legacy lines and the country, leaving name
          // and structured fields as they were; the country goes through SetCountry rather than
          // HolderCtry.
          accountHolder.HolderAddr1 = unstructAddress.AddressLine1;
          accountHolder.HolderAddr2 = unstructAddress.AddressLine2;
          accountHolder.HolderAddr3 = unstructAddress.AddressLine3;
          accountHolder.HolderAddr4 = unstructAddress.AddressLine4;
          accountHolder.SetCountry(unstructAddress.CountryCode);

          return true;
        }
      }

      return false;
    }

    public static AddressBase GetHolderAddress(this IAccountHolderAddress accountHolder)
    {
      if (accountHolder != null)
      {
        // Builds a new object for the stored type and copies only fields that are not blank, so
        // whitespace-only fields keep the new object's defaults. Unknown or any other type yields
        // null, as does a null holder.
        switch (accountHolder.HolderAddressType)
        {
          case AddressType.International:
            InternationalAddress intlAddress = new InternationalAddress();

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderName))
              intlAddress.Name = accountHolder.HolderName;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAdrLine1))
              intlAddress.AddressLine1 = accountHolder.HolderAdrLine1;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAdrLine2))
              intlAddress.AddressLine2 = accountHolder.HolderAdrLine2;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderCtry))
              intlAddress.CountryCode = accountHolder.HolderCtry;

            return intlAddress;

          case AddressType.Unstructured:

            // Unstructured lines are not copied field by field. The non-blank legacy lines go to
            // UnstructuredAddressParser, with the country from GetCountry appended as a last line,
            // and the parser decides how they map onto the result. For example, lines 'A', ' ',
            // 'B' and country 'CH' pass the list A, B, CH.
            List<string> adrLines = new List<string>();

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr1))
              adrLines.Add(accountHolder.HolderAddr1);

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr2))
              adrLines.Add(accountHolder.HolderAddr2);

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr3))
              adrLines.Add(accountHolder.HolderAddr3);

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr4))
              adrLines.Add(accountHolder.HolderAddr4);

            string ctry = accountHolder.GetCountry();
            if (!string.IsNullOrWhiteSpace(ctry))
              adrLines.Add(ctry);

            return UnstructuredAddressParser.Parse(adrLines);

          case AddressType.Structured:

            StructuredAddress structAddress = new StructuredAddress();

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderName))
              structAddress.Name = accountHolder.HolderName;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderStrtNm))
              structAddress.StreetName = accountHolder.HolderStrtNm;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderBldgNb))
              structAddress.BuildingNumber = accountHolder.HolderBldgNb;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderPstCd))
              structAddress.PostCode = accountHolder.HolderPstCd;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderTwnNm))
              structAddress.TownName = accountHolder.HolderTwnNm;

            if (!string.IsNullOrWhiteSpace(accountHolder.HolderCtry))
              structAddress.CountryCode = accountHolder.HolderCtry;

            return structAddress;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns a list of lines from the unstructured holder address.
    /// </summary>
    /// <param name="accountHolder"></param>
    /// <returns></returns>
    public static List<string> GetHolderAddressAsUnstructuredLines(this IAccountHolderAddress accountHolder)
    {
      // Returns an empty list, never null, for a null holder. Blank lines are skipped, so list
      // indexes need not match the Addr1 to Addr4 numbering, and the country is not included.
      List<string> adrLines = new List<string>();

      if (accountHolder != null)
      {
        if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr1))
          adrLines.Add(accountHolder.HolderAddr1);

        if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr2))
          adrLines.Add(accountHolder.HolderAddr2);

        if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr3))
          adrLines.Add(accountHolder.HolderAddr3);

        if (!string.IsNullOrWhiteSpace(accountHolder.HolderAddr4))
          adrLines.Add(accountHolder.HolderAddr4);
      }

      return adrLines;
    }

    internal static void SetUnstructuredAddressFieldsIfRequired(this IAccountHolderAddress accountHolder)
    {
      // Runs only for structured or international holders. It rebuilds the typed address via
      // GetHolderAddress, converts it with ToUnstructuredAddress and overwrites all four legacy
      // lines, writing an empty string where a converted line is null or empty so no stale text
      // survives.
      if (accountHolder != null && accountHolder.HolderAddressType != AddressType.Unknown && accountHolder.HolderAddressType != AddressType.Unstructured)
      {
        AddressBase addr = accountHolder.GetHolderAddress();
        UnstructuredAddress unstructAddr = addr?.ToUnstructuredAddress();

        if (addr != null && unstructAddr != null)
        {
          if (!string.IsNullOrEmpty(unstructAddr.AddressLine1))
            accountHolder.HolderAddr1 = unstructAddr.AddressLine1;
          else
            accountHolder.HolderAddr1 = string.Empty;

          if (!string.IsNullOrEmpty(unstructAddr.AddressLine2))
            accountHolder.HolderAddr2 = unstructAddr.AddressLine2;
          else
            accountHolder.HolderAddr2 = string.Empty;

          if (!string.IsNullOrEmpty(unstructAddr.AddressLine3))
            accountHolder.HolderAddr3 = unstructAddr.AddressLine3;
          else
            accountHolder.HolderAddr3 = string.Empty;

          if (!string.IsNullOrEmpty(unstructAddr.AddressLine4))
            accountHolder.HolderAddr4 = unstructAddr.AddressLine4;
          else
            accountHolder.HolderAddr4 = string.Empty;
        }
      }
    }

    internal static void ClearObsoleteHolderAddressFields(this IAccountHolderAddress accountHolder)
    {
      if (accountHolder != null && accountHolder.HolderAddressType != AddressType.Unknown && accountHolder.HolderAddressType != AddressType.Unstructured)
      {
        if (!string.IsNullOrEmpty(accountHolder.HolderName))
        {
          accountHolder.HolderAddr1 = " ";
          accountHolder.HolderAddr2 = string.Empty;
          accountHolder.HolderAddr3 = string.Empty;
          accountHolder.HolderAddr4 = string.Empty;
        }
      }
    }
  }
}
