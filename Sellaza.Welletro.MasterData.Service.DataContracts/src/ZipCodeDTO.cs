using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// The DataContract for a ZipCode.
  /// </summary>
  /// <remarks>This class inherits from CodeDTO.</remarks>
  [DataContract]
  public class ZipCodeDTO : CodeDTO
  {
  
    #region Ordinary public instance properties

    /// <summary>Gets or sets the countryCode.</summary>
    /// <value>The countryCode.</value>
    [DataMember(IsRequired = true)]
    public string CountryCode
    {
        get { return countryCode; }
        set
        {
            if (countryCode == value) return;
            countryCode= value;
            NotifyPropertyChanged("CountryCode");
        }
    }
    private string countryCode;
  
    #endregion

    #region Public instance methods
    
    /// <summary>
    /// Clears this instance.
    /// </summary>
    public override void Clear()
    {
      // The base class resets its own fields first, and then the country code is cleared.
      base.Clear();
      CountryCode = string.Empty; 
    }
    
    /// <summary>
    /// Copies the instance of <c>ZipCodeDTO</c> to this instance.
    /// </summary>
    /// <param name="otherZipCodeDTO">The <c>ZipCodeDTO</c> instance to copy.</param>
    /// <returns>This instance.</returns>
    public virtual ZipCodeDTO CopyFrom(ZipCodeDTO otherZipCodeDTO)
    {
      // The base copy runs first, so its change notifications fire before the one for CountryCode.
      // A null source throws.
      base.CopyFrom(otherZipCodeDTO);
      CountryCode = otherZipCodeDTO.CountryCode; 
      return this;
    }
    #endregion
    
    
    #region Object class overrides
    
    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with the current object.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      // ReferenceEquals(null, null) == true
      if (ReferenceEquals(this, obj)) return true;
      var other = obj as ZipCodeDTO;
      
      if (other == null) return false;
      // The base comparison receives the original obj so the inherited fields are checked with the
      // base class's own rules.
      if (!base.Equals(obj)) return false;
      // Two zip codes with identical base data but different countries are not equal.
      if (!object.Equals(CountryCode, other.CountryCode)) return false;
      return true;
    }
    
    /// <summary>
    /// Returns a hash code for this instance, according to the formula described here.
    /// https://resharper-support.jetbrains.com/hc/en-us/articles/206036590-Generate-Equals-GetHashCode-overrides-ReSharper-
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      unchecked
      {
        // The base hash already covers the inherited fields, and CountryCode is then folded in
        // with the 397 step.
        var result = base.GetHashCode();
        result = (result * 397) ^ (CountryCode != null ? CountryCode.GetHashCode() : 0);
        return result;
      }
    }
    
    #endregion
  }
}
