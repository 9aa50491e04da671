using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// Data Contract for a ZIP_CODE (List)
  /// </summary>
  [DataContract]
  public class ZipCodeListDTO : CodeShortDTO
  {
    /// <summary>Gets or sets the countryCode.</summary>
    /// <value>The countryCode.</value>
    [DataMember]
    public string CountryCode { get; set; }
    
    /// <summary>Gets or sets the flag "Active".</summary>
    /// <value>True if Active, else false.</value>
    [DataMember]
    public bool IsActive { get; set; }    
  }
}
