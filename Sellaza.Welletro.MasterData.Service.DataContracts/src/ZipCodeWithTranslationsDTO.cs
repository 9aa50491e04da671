using System.Runtime.Serialization;
using System.Collections.Generic;
using Sellaza.Welletro.Common.DataContracts;


namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// Data Contract for a ZIP_CODE of the MasterData SellazaSystem.
  /// This could be combined with a CountryCodeDTO.
  /// </summary>
  [DataContract]
  [KnownType(typeof(CodeDTO))]
  [KnownType(typeof(ZipCodeDTO))]
  [KnownType(typeof(CountryCodeDTO))]
  [KnownType(typeof(TranslationDTO))]
  public class ZipCodeWithTranslationsDTO : DataContractBase
  {
    /// <summary>Gets or sets the zipCodeDTO.</summary>
    /// <value>The zipCodeDTO.</value>
    [DataMember]
    public ZipCodeDTO ZipCodeDTO { get; set; }

    /// <summary>Gets or sets the countryCodeDTO.</summary>
    /// <value>The countryCodeDTO.</value>
    [DataMember]
    public CountryCodeDTO CountryCodeDTO { get; set; }

    /// <summary>Gets or sets the cityTranslations.</summary>
    /// <value>The cityTranslations.</value>
    [DataMember]
    public List<TranslationDTO> CityTranslations { get; set; }
    
  }
}
