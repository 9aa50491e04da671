using System.Runtime.Serialization;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// These are the DataContracts for the PostFinance InPayment, Country and Currency (see DataDictionary V3.31).
  /// </summary>
  [DataContract]
  public class PostFinancwelleTroInfoDTO : IdDTO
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
            // The same early return as the other setters, so assigning an equal value raises no
            // notification.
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
  
    /// <summary>Gets or sets the isOurCost.</summary>
    /// <value>The isOurCost.</value>
    [DataMember(IsRequired = true)]
    public bool IsOurCost
    {
        get { return isOurCost; }
        set
        {
            if (isOurCost == value) return;
            isOurCost= value;
            NotifyPropertyChanged("IsOurCost");
        }
    }
    private bool isOurCost;
  
    /// <summary>Gets or sets the isUrgent.</summary>
    /// <value>The isUrgent.</value>
    [DataMember(IsRequired = true)]
    public bool IsUrgent
    {
        get { return isUrgent; }
        set
        {
            if (isUrgent == value) return;
            isUrgent= value;
            NotifyPropertyChanged("IsUrgent");
        }
    }
    private bool isUrgent;
  
    #endregion

    #region Public instance methods
    
    /// <summary>
    /// Clears this instance.
    /// </summary>
    public virtual void Clear()
    {
      // The cleared Id is Guid.Empty, and all four flags are reset to false, their default value.
      Id = new System.Guid(); 
      IsArchived = false; 
      IsDeleted = false; 
      IsOurCost = false; 
      IsUrgent = false; 
    }
    
    /// <summary>
    /// Copies the instance of <c>PostFinancwelleTroInfoDTO</c> to this instance.
    /// </summary>
    /// <param name="otherPostFinancwelleTroInfoDTO">The <c>PostFinancwelleTroInfoDTO</c> instance to copy.</param>
    /// <returns>This instance.</returns>
    public virtual PostFinancwelleTroInfoDTO CopyFrom(PostFinancwelleTroInfoDTO otherPostFinancwelleTroInfoDTO)
    {
      // Copying goes through the setters, so only the fields that differ raise notifications. A
      // null source throws on this line.
      Id = otherPostFinancwelleTroInfoDTO.Id; 
      IsArchived = otherPostFinancwelleTroInfoDTO.IsArchived; 
      IsDeleted = otherPostFinancwelleTroInfoDTO.IsDeleted; 
      IsOurCost = otherPostFinancwelleTroInfoDTO.IsOurCost; 
      IsUrgent = otherPostFinancwelleTroInfoDTO.IsUrgent; 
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
      var other = obj as PostFinancwelleTroInfoDTO;
      
      // The cast result is null for any other type, including a subclass seen through a different
      // reference, so those compare unequal here.
      if (other == null) return false;
      // Every serialized field takes part, so this type compares by full value and not by Id
      // alone.
      if (!object.Equals(Id, other.Id)) return false;
      if (!object.Equals(IsArchived, other.IsArchived)) return false;
      if (!object.Equals(IsDeleted, other.IsDeleted)) return false;
      if (!object.Equals(IsOurCost, other.IsOurCost)) return false;
      if (!object.Equals(IsUrgent, other.IsUrgent)) return false;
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
        // unchecked lets the 397 multiplications wrap around on overflow instead of throwing,
        // which a hash needs.
        var result = base.GetHashCode();
        // Each step multiplies the running value by 397 and XORs in one field. For example, a seed
        // of 1 and an Id hash of 5 give 397 ^ 5 = 392.
        result = (result * 397) ^ Id.GetHashCode();
        result = (result * 397) ^ IsArchived.GetHashCode();
        result = (result * 397) ^ IsDeleted.GetHashCode();
        result = (result * 397) ^ IsOurCost.GetHashCode();
        result = (result * 397) ^ IsUrgent.GetHashCode();
        return result;
      }
    }
    
    #endregion
  }
}
