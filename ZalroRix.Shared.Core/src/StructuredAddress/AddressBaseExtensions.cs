/*
 * Helpers that work on any AddressBase by dispatching to a per-kind overload for international,
 * structured and unstructured addresses. They convert any kind to an UnstructuredAddress through
 * UnstructuredAddressParser, fill the %BE1 to %BE4 placeholders of a text template from the
 * address lines, pick a first display line, and test the address fields against a regular
 * expression. Most dispatchers accept a kind if either the Type property or the runtime class says
 * so; Matches uses Type alone.
 */
using System;
using System.Text.RegularExpressions;


namespace ZalroRix.Shared.Core.StructuredAddress
{
  public static class AddressBaseExtensions
  {
    public static UnstructuredAddress ToUnstructuredAddress(this AddressBase address)
    {
      if (address != null)
      {
        // Kinds are checked in the order unstructured, international, structured. An unstructured
        // address is returned as the same reference, not a copy, so changes to the result affect
        // the caller's object. Null or unknown input yields a new empty UnstructuredAddress.
        if (address.Type == AddressType.Unstructured || address as UnstructuredAddress != null)
        {
          return address as UnstructuredAddress;
        }
        else if (address.Type == AddressType.International || address as InternationalAddress != null)
        {
          return ToUnstructuredAddress(address as InternationalAddress);
        }
        else if (address.Type == AddressType.Structured || address as StructuredAddress != null)
        {
          return ToUnstructuredAddress(address as StructuredAddress);
        }
      }
      return new UnstructuredAddress();
    }

    public static UnstructuredAddress ToUnstructuredAddress(InternationalAddress internationalAddress)
    {
      if (internationalAddress != null)
      {
        // Name and both address lines are passed as three raw lines, so the parser decides which
        // output line each lands in. The country code then overrides whatever the parser set, but
        // only when it is not blank.
        UnstructuredAddress unstructAddress = UnstructuredAddressParser.Parse(new string[] { internationalAddress.Name, internationalAddress.AddressLine1, internationalAddress.AddressLine2 });

        if (!string.IsNullOrWhiteSpace(internationalAddress.CountryCode))
        {
          unstructAddress.CountryCode = internationalAddress.CountryCode;
        }

        return unstructAddress;
      }

      return new UnstructuredAddress();
    }

    public static UnstructuredAddress ToUnstructuredAddress(StructuredAddress structuredAddress)
    {
      if (structuredAddress != null)
      {
        // Street with building number forms one line and post code with town another, each trimmed
        // so a missing part leaves no stray space. For example, street 'Main' with no number gives
        // 'Main', and post code '8000' with town 'Town' gives '8000 Town'.
        UnstructuredAddress unstructAddress = UnstructuredAddressParser.Parse(
          new string[] { 
            structuredAddress.Name, 
            string.Format("{0} {1}", structuredAddress.StreetName, structuredAddress.BuildingNumber).Trim(), 
            string.Format("{0} {1}", structuredAddress.PostCode, structuredAddress.TownName).Trim() 
          }
        );

        if (!string.IsNullOrWhiteSpace(structuredAddress.CountryCode))
        {
          unstructAddress.CountryCode = structuredAddress.CountryCode;
        }

        return unstructAddress;
      }

      return new UnstructuredAddress();
    }

    public static string ReplaceFibuDefaultText(this AddressBase address, string template)
    {
      if (address != null && template != null)
      {
        if (address.Type == AddressType.International || address as InternationalAddress != null)
        {
          return ReplaceFibuDefaultText(address as InternationalAddress, template);
        }
        if (address.Type == AddressType.Structured || address as StructuredAddress != null)
        {
          return ReplaceFibuDefaultText(address as StructuredAddress, template);
        }
        if (address.Type == AddressType.Unstructured || address as UnstructuredAddress != null)
        {
          return ReplaceFibuDefaultText(address as UnstructuredAddress, template);
        }

        // Reached only when the address is none of the three kinds; the placeholders are then
        // removed so no %BE token stays in the output. A null address or null template returns the
        // template unchanged.
        template = template.Replace("%BE1", string.Empty);
        template = template.Replace("%BE2", string.Empty);
        template = template.Replace("%BE3", string.Empty);
        template = template.Replace("%BE4", string.Empty);
      }

      return template;
    }

    public static string ReplaceFibuDefaultText(this UnstructuredAddress unstructuredAddress, string template)
    {
      if (unstructuredAddress != null && template != null)
      {
        // StackAdresse takes the lines by ref, so copying them into locals first leaves the
        // address object's own lines unchanged.
        string bl1 = unstructuredAddress.AddressLine1;
        string bl2 = unstructuredAddress.AddressLine2;
        string bl3 = unstructuredAddress.AddressLine3;
        string bl4 = unstructuredAddress.AddressLine4;

        // Stack the four address lines to prevent empty lines between.
        Utilities.StackAdresse(ref bl1, ref bl2, ref bl3, ref bl4);

        // A null line removes its placeholder, since String.Replace treats a null replacement as
        // empty.
        template = template.Replace("%BE1", bl1);
        template = template.Replace("%BE2", bl2);
        template = template.Replace("%BE3", bl3);
        template = template.Replace("%BE4", bl4);
      }

      return template;
    }

    public static string ReplaceFibuDefaultText(this StructuredAddress structuredAddress, string template)
    {
      if (structuredAddress != null && template != null)
      {
        // The structured form maps to three lines (name, street with number, post code with town)
        // and %BE4 starts empty; the country code is not written into the template.
        string bl1 = structuredAddress.Name;
        string bl2 = string.Format("{0} {1}", structuredAddress.StreetName, structuredAddress.BuildingNumber).Trim();
        string bl3 = string.Format("{0} {1}", structuredAddress.PostCode, structuredAddress.TownName).Trim();
        string bl4 = string.Empty;

        // Stack the four address lines to prevent empty lines between.
        Utilities.StackAdresse(ref bl1, ref bl2, ref bl3, ref bl4);

        template = template.Replace("%BE1", bl1);
        template = template.Replace("%BE2", bl2);
        template = template.Replace("%BE3", bl3);
        template = template.Replace("%BE4", bl4);
      }

      return template;
    }

    public static string ReplaceFibuDefaultText(this InternationalAddress internationalAdress, string template)
    {
      if (internationalAdress != null && template != null)
      {
        // Name and the two international lines fill %BE1 to %BE3 before stacking; %BE4 starts
        // empty and the country code is not used.
        string bl1 = internationalAdress.Name;
        string bl2 = internationalAdress.AddressLine1;
        string bl3 = internationalAdress.AddressLine2;
        string bl4 = string.Empty;

        // Stack the four address lines to prevent empty lines between.
        Utilities.StackAdresse(ref bl1, ref bl2, ref bl3, ref bl4);

        template = template.Replace("%BE1", bl1);
        template = template.Replace("%BE2", bl2);
        template = template.Replace("%BE3", bl3);
        template = template.Replace("%BE4", bl4);
      }

      return template;
    }

    public static string GetNameOrAddressLine1(this AddressBase address)
    {
      if (address == null)
      {
        return string.Empty;
      }

      if (address.Type == AddressType.International || address as InternationalAddress != null)
      {
        return GetNameOrAddressLine1(address as InternationalAddress);
      }
      else if (address.Type == AddressType.Structured || address as StructuredAddress != null)
      {
        return GetNameOrAddressLine1(address as StructuredAddress);
      }
      else if (address.Type == AddressType.Unstructured || address as UnstructuredAddress != null)
      {
        return GetNameOrAddressLine1(address as UnstructuredAddress);
      }

      return string.Empty;
    }

    public static string GetNameOrAddressLine1(this UnstructuredAddress unstructuredAddress)
    {
      if (unstructuredAddress != null && !string.IsNullOrWhiteSpace(unstructuredAddress.AddressLine1))
      {
        return unstructuredAddress.AddressLine1;
      }
      return string.Empty;
    }

    public static string GetNameOrAddressLine1(this StructuredAddress structuredAddress)
    {
      if (structuredAddress != null && !string.IsNullOrWhiteSpace(structuredAddress.Name))
      {
        return structuredAddress.Name;
      }
      return string.Empty;
    }

    public static string GetNameOrAddressLine1(this InternationalAddress internationalAddress)
    {
      if (internationalAddress != null && !string.IsNullOrWhiteSpace(internationalAddress.Name))
      {
        return internationalAddress.Name;
      }
      return string.Empty;
    }

    public static bool Matches(this AddressBase address, Regex pattern)
    {
      if (address != null && pattern != null)
      {
        // Dispatches on Type alone, so an address whose Type is Unknown never matches, whatever
        // its fields hold.
        switch (address.Type)
        {
          case AddressType.International: return Matches(address as InternationalAddress, pattern);
          case AddressType.Structured: return Matches(address as StructuredAddress, pattern);
          case AddressType.Unstructured: return Matches(address as UnstructuredAddress, pattern);
        }
      }
      return false;
    }

    public static bool Matches(this InternationalAddress address, Regex pattern)
    {
      if (address != null && pattern != null)
      {
        // Returns true on the first field that matches and skips blank fields. The country code is
        // not tested here, unlike in the structured overload.
        if (!string.IsNullOrWhiteSpace(address.Name))
        {
          if (pattern.IsMatch(address.Name))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.AddressLine1))
        {
          if (pattern.IsMatch(address.AddressLine1))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.AddressLine2))
        {
          if (pattern.IsMatch(address.AddressLine2))
          {
            return true;
          }
        }
      }
      return false;
    }

    public static bool Matches(this UnstructuredAddress address, Regex pattern)
    {
      if (address != null && pattern != null)
      {
        // Tests the four lines in order and stops at the first match; the country code is not
        // tested.
        if (!string.IsNullOrWhiteSpace(address.AddressLine1))
        {
          if (pattern.IsMatch(address.AddressLine1))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.AddressLine2))
        {
          if (pattern.IsMatch(address.AddressLine2))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.AddressLine3))
        {
          if (pattern.IsMatch(address.AddressLine3))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.AddressLine4))
        {
          if (pattern.IsMatch(address.AddressLine4))
          {
            return true;
          }
        }
      }
      return false;
    }

    public static bool Matches(this StructuredAddress address, Regex pattern)
    {
      if (address != null && pattern != null)
      {
        // The only overload that also tests the country code, after name, street, building number,
        // post code and town.
        if (!string.IsNullOrWhiteSpace(address.Name))
        {
          if (pattern.IsMatch(address.Name))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.StreetName))
        {
          if (pattern.IsMatch(address.StreetName))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.BuildingNumber))
        {
          if (pattern.IsMatch(address.BuildingNumber))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.PostCode))
        {
          if (pattern.IsMatch(address.PostCode))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.TownName))
        {
          if (pattern.IsMatch(address.TownName))
          {
            return true;
          }
        }
        if (!string.IsNullOrWhiteSpace(address.CountryCode))
        {
          if (pattern.IsMatch(address.CountryCode))
          {
            return true;
          }
        }
      }
      return false;
    }
  }
}
