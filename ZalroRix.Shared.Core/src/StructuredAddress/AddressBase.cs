/*
 * Base for the typed addresses: it holds the address type, defaulting to Unknown, and a country
 * code that starts empty rather than null. Its virtual members return neutral defaults (not valid,
 * empty text, zero lines) for subclasses to override.
 */
using System;


namespace ZalroRix.Shared.Core.StructuredAddress
{
  public class AddressBase
  {
    protected AddressBase(AddressType type)
    {
      Type = type;
      CountryCode = string.Empty;
    }

    public AddressBase()
      : this(AddressType.Unknown)
    {
    }

    public AddressType Type { get; set; }
    public string CountryCode { get; set; }

    public virtual void EnforceFieldLengths()
    {
      /* nothing to do here */
    }

    public virtual bool IsValid(bool ignoreCountryCode = false)
    {
      return false;
    }

    public virtual string ToDisplayText(string separator = ", ")
    {
      return string.Empty;
    }

    public virtual int LineCount()
    {
      return 0;
    }
  }
}
