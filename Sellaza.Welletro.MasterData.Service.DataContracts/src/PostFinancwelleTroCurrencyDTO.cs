using System.Runtime.Serialization;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// These are the DataContracts for the PostFinance InPayment, Country and Currency (see DataDictionary V3.31).
  /// </summary>
  [DataContract]
  public class PostFinancwelleTroCurrencyDTO : IdDTO
  {
  
    #region Ordinary public instance properties

    /// <summary>Gets or sets the isArchived.</summary>
    /// <value>The isArchived.</value>
    [DataMember(IsRequired = false)]
    public bool IsArchived
    {
        get { return isArchived; }
        set
        {
            // Returning early on an unchanged value keeps NotifyPropertyChanged from firing when
            // nothing changed, so listeners only hear about real changes.
            if (isArchived == value) return;
            isArchived= value;
            NotifyPropertyChanged("IsArchived");
        }
    }
    private bool isArchived;
  
    /// <summary>Gets or sets the isDeleted.</summary>
    /// <value>The isDeleted.</value>
    [DataMember(IsRequired = false)]
    public bool IsDeleted
    {
        get { return isDeleted; }
        set
        {
            if (isDeleted == value) return;
            isDeleted= value;
            NotifyPropertyChanged("IsDeleted");
        }
    }
    private bool isDeleted;
  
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
  
    /// <summary>Gets or sets the currencyCode.</summary>
    /// <value>The currencyCode.</value>
    [DataMember(IsRequired = true)]
    public string CurrencyCode
    {
        get { return currencyCode; }
        set
        {
            if (currencyCode == value) return;
            currencyCode= value;
            NotifyPropertyChanged("CurrencyCode");
        }
    }
    private string currencyCode;
    
    
    /// <summary>Gets or sets the isGiroInternational.</summary>
    /// <value>The isGiroInternational.</value>
    [DataMember(IsRequired = false)]
    public bool IsGiroInternational
    {
        get { return isGiroInternational; }
        set
        {
            if (isGiroInternational == value) return;
            isGiroInternational= value;
            NotifyPropertyChanged("IsGiroInternational");
        }
    }
    private bool isGiroInternational;
  
    /// <summary>Gets or sets the isCashInternational.</summary>
    /// <value>The isCashInternational.</value>
    [DataMember(IsRequired = false)]
    public bool IsCashInternational
    {
        get { return isCashInternational; }
        set
        {
            if (isCashInternational == value) return;
            isCashInternational= value;
            NotifyPropertyChanged("IsCashInternational");
        }
    }
    private bool isCashInternational;
  
    #endregion

    #region Public instance methods
    
    /// <summary>
    /// Clears this instance.
    /// </summary>
    public virtual void Clear()
    {
      // new System.Guid() is Guid.Empty, the all-zero identifier, so a cleared record has no
      // identity of its own.
      Id = new System.Guid(); 
      IsArchived = false; 
      IsDeleted = false; 
      // Clear leaves the two required codes as empty strings rather than null, so they still
      // serialize and still hash through the non-null branch.
      CountryCode = string.Empty; 
      CurrencyCode = string.Empty; 
      IsGiroInternational = false; 
      IsCashInternational = false; 
    }
    
    /// <summary>
    /// Copies the instance of <c>PostFinancwelleTroCurrencyDTO</c> to this instance.
    /// </summary>
    /// <param name="otherPostFinancwelleTroCurrencyDTO">The <c>PostFinancwelleTroCurrencyDTO</c> instance to copy.</param>
    /// <returns>This instance.</returns>
    public virtual PostFinancwelleTroCurrencyDTO CopyFrom(PostFinancwelleTroCurrencyDTO otherPostFinancwelleTroCurrencyDTO)
    {
      // Each assignment goes through the property setter, so copying raises a change notification
      // for every field that differs and stays silent for the rest. A null argument throws
      // NullReferenceException on this first line.
      Id = otherPostFinancwelleTroCurrencyDTO.Id; 
      IsArchived = otherPostFinancwelleTroCurrencyDTO.IsArchived; 
      IsDeleted = otherPostFinancwelleTroCurrencyDTO.IsDeleted; 
      CountryCode = otherPostFinancwelleTroCurrencyDTO.CountryCode; 
      CurrencyCode = otherPostFinancwelleTroCurrencyDTO.CurrencyCode; 
      IsGiroInternational = otherPostFinancwelleTroCurrencyDTO.IsGiroInternational; 
      IsCashInternational = otherPostFinancwelleTroCurrencyDTO.IsCashInternational; 
      // Returning this lets a caller chain the copy, for example new
      // PostFinancwelleTroCurrencyDTO().CopyFrom(source).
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
      // The as cast yields null for a different type, so a record never equals an object of
      // another class.
      var other = obj as PostFinancwelleTroCurrencyDTO;
      
      if (other == null) return false;
      // Equality covers Id and every field, so two rows with the same Id but different flags are
      // not equal.
      if (!object.Equals(Id, other.Id)) return false;
      if (!object.Equals(IsArchived, other.IsArchived)) return false;
      if (!object.Equals(IsDeleted, other.IsDeleted)) return false;
      if (!object.Equals(CountryCode, other.CountryCode)) return false;
      if (!object.Equals(CurrencyCode, other.CurrencyCode)) return false;
      if (!object.Equals(IsGiroInternational, other.IsGiroInternational)) return false;
      if (!object.Equals(IsCashInternational, other.IsCashInternational)) return false;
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
        // The seed comes from the base class hash, so the result is only as stable as the base's
        // GetHashCode.
        var result = base.GetHashCode();
        // Multiplying by 397 before each XOR makes field order matter, so swapping the two flag
        // values changes the hash.
        result = (result * 397) ^ Id.GetHashCode();
        result = (result * 397) ^ IsArchived.GetHashCode();
        result = (result * 397) ^ IsDeleted.GetHashCode();
        // A null string contributes 0 rather than throwing.
        result = (result * 397) ^ (CountryCode != null ? CountryCode.GetHashCode() : 0);
        result = (result * 397) ^ (CurrencyCode != null ? CurrencyCode.GetHashCode() : 0);
        result = (result * 397) ^ IsGiroInternational.GetHashCode();
        result = (result * 397) ^ IsCashInternational.GetHashCode();
        return result;
      }
    }
    
    #endregion
  }
}
