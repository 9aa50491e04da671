/*
 * Holds a numbered group of financial institutions as a data contract on top of NamedDTO, which
 * supplies Id and Name. It adds a required group number, active, archived and deleted flags, and
 * the same Clear, CopyFrom, Equals and GetHashCode pattern as the other DTOs, here covering six
 * members.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class FinancialInstitutionGroupDTO : NamedDTO
    {
        #region Local members for properties
        private bool isArchived;
        private bool isDeleted;
        private int groupNumber;
        private bool isActive;
        #endregion
        #region Properties
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get { return isArchived; }
            set
            {
                if (isArchived != value)
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set
            {
                if (isDeleted != value)
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        /// <summary>
        /// Marked IsRequired, so a message without this element fails deserialization. A group
        /// number of 0 is still accepted and is also the value Clear assigns.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int GroupNumber
        {
            get { return groupNumber; }
            set
            {
                if (groupNumber != value)
                {
                    groupNumber = value;
                    NotifyPropertyChanged("GroupNumber");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        #endregion
        /// <summary>
        /// Resets Id to Guid.Empty and Name to an empty string through the setters, so only members
        /// that actually change fire a notification.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            IsArchived = false;
            IsDeleted = false;
            GroupNumber = 0;
            Name = "";
            IsActive = false;
        }
        /// <summary>
        /// Returns this after copying, so it can be chained. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public virtual FinancialInstitutionGroupDTO CopyFrom(FinancialInstitutionGroupDTO otherFinancialInstitutionGroupDTO)
        {
            Id = otherFinancialInstitutionGroupDTO.Id;
            IsArchived = otherFinancialInstitutionGroupDTO.IsArchived;
            IsDeleted = otherFinancialInstitutionGroupDTO.IsDeleted;
            GroupNumber = otherFinancialInstitutionGroupDTO.GroupNumber;
            Name = otherFinancialInstitutionGroupDTO.Name;
            IsActive = otherFinancialInstitutionGroupDTO.IsActive;
            return this;
        }
        /// <summary>
        /// Compares Id and Name directly rather than calling base.Equals, so these six members
        /// alone decide equality. Name compares ordinally, so an empty Name differs from a null
        /// one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            FinancialInstitutionGroupDTO other = obj as FinancialInstitutionGroupDTO;
            if (other == null) return false;
            if (!Object.Equals(Id, other.Id)) return false;
            if (!Object.Equals(IsArchived, other.IsArchived)) return false;
            if (!Object.Equals(IsDeleted, other.IsDeleted)) return false;
            if (!Object.Equals(GroupNumber, other.GroupNumber)) return false;
            if (!Object.Equals(Name, other.Name)) return false;
            if (!Object.Equals(IsActive, other.IsActive)) return false;
            return true;
        }
        /// <summary>
        /// Folds the six members into the base hash with the multiply-by-397 and XOR step, with
        /// null Name adding 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ Id.GetHashCode();
            hashCode = (hashCode * 397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode * 397) ^ GroupNumber.GetHashCode();
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
            return hashCode;
        }
    }
}
