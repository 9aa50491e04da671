using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// Data Contract for a PostFinance Payment Currency (List)
  /// </summary>
  [DataContract]
  public class PostFinancwelleTroCurrencyListDTO : DataContractBase
  {
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [DataMember]
    public Guid Id { get; set; }

    // currency code
    [DataMember]
    public string Value { get; set; }

    /// <summary>
    /// These two members carry the translated texts of the currency that Value holds.
    /// </summary>
    [DataMember]
    public string ShortString { get; set; }
    
    [DataMember]
    public string LongString { get; set; }
    
    /// <summary>
    /// Both flags are optional on the wire, so a payload without them deserializes as false.
    /// </summary>
    [DataMember(IsRequired = false)]
    public bool IsGiroInternational { get; set; }

    [DataMember(IsRequired = false)]
    public bool IsCashInternational { get; set; }
  }
}
