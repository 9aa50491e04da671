using System.Runtime.Serialization;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// These are the DataContracts for the PostFinance InPayment, Country and Currency (see DataDictionary V3.31).
  /// </summary>
  [DataContract]
  public class TranslationDTO : IdDTO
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
            // This comparison is ordinal string equality, so values that differ only in case still
            // count as a change and raise a notification.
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
  
    /// <summary>Gets or sets the cultureCode.</summary>
    /// <value>The cultureCode.</value>
    [DataMember(IsRequired = true)]
    public string CultureCode
    {
        get { return cultureCode; }
        set
        {
            if (cultureCode == value) return;
            cultureCode= value;
            NotifyPropertyChanged("CultureCode");
        }
    }
    private string cultureCode;
  
    /// <summary>Gets or sets the longString.</summary>
    /// <value>The longString.</value>
    [DataMember(IsRequired = false)]
    public string LongString
    {
        get { return longString; }
        set
        {
            if (longString == value) return;
            longString= value;
            NotifyPropertyChanged("LongString");
        }
    }
    private string longString;
  
    /// <summary>Gets or sets the shortString.</summary>
    /// <value>The shortString.</value>
    [DataMember(IsRequired = false)]
    public string ShortString
    {
        get { return shortString; }
        set
        {
            if (shortString == value) return;
            shortString= value;
            NotifyPropertyChanged("ShortString");
        }
    }
    private string shortString;
  
    #endregion

    #region Public instance methods
    
    /// <summary>
    /// Clears this instance.
    /// </summary>
    public virtual void Clear()
    {
      // Clear sets the Id to Guid.Empty and the three strings to empty rather than null.
      Id = new System.Guid(); 
      IsArchived = false; 
      IsDeleted = false; 
      // After Clear, this still counts as present for a required data member, though it carries no
      // culture.
      CultureCode = string.Empty; 
      LongString = string.Empty; 
      ShortString = string.Empty; 
    }
    
    /// <summary>
    /// Copies the instance of <c>TranslationDTO</c> to this instance.
    /// </summary>
    /// <param name="otherTranslationDTO">The <c>TranslationDTO</c> instance to copy.</param>
    /// <returns>This instance.</returns>
    public virtual TranslationDTO CopyFrom(TranslationDTO otherTranslationDTO)
    {
      // Each field goes through its setter, so change notifications fire only for the fields that
      // actually differ. A null argument throws.
      Id = otherTranslationDTO.Id; 
      IsArchived = otherTranslationDTO.IsArchived; 
      IsDeleted = otherTranslationDTO.IsDeleted; 
      CultureCode = otherTranslationDTO.CultureCode; 
      LongString = otherTranslationDTO.LongString; 
      ShortString = otherTranslationDTO.ShortString; 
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
      var other = obj as TranslationDTO;
      
      if (other == null) return false;
      // String fields compare with ordinal, case-sensitive equality, and two nulls count as equal.
      if (!object.Equals(Id, other.Id)) return false;
      if (!object.Equals(IsArchived, other.IsArchived)) return false;
      if (!object.Equals(IsDeleted, other.IsDeleted)) return false;
      // Texts for different cultures never compare equal, even when the strings themselves match.
      if (!object.Equals(CultureCode, other.CultureCode)) return false;
      if (!object.Equals(LongString, other.LongString)) return false;
      if (!object.Equals(ShortString, other.ShortString)) return false;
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
        var result = base.GetHashCode();
        result = (result * 397) ^ Id.GetHashCode();
        result = (result * 397) ^ IsArchived.GetHashCode();
        result = (result * 397) ^ IsDeleted.GetHashCode();
        // A null text adds 0 while an empty text adds the hash of "", so null and string.Empty
        // hash differently, just as Equals tells them apart.
        result = (result * 397) ^ (CultureCode != null ? CultureCode.GetHashCode() : 0);
        result = (result * 397) ^ (LongString != null ? LongString.GetHashCode() : 0);
        result = (result * 397) ^ (ShortString != null ? ShortString.GetHashCode() : 0);
        return result;
      }
    }
    
    #endregion
  }
}
