using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Defines the data transfer object EBankingContract.
    /// </summary>
    [DataContract]
    public class EbankingContractDTO : IdDTO
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the is archived.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get { return isArchived; }
            set
            {
                // Setters notify only on an actual change.
                if (isArchived != value)
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }

        /// <summary>
        /// Gets or sets the is deleted.
        /// </summary>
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
        /// Gets or sets the financial institution guid
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? FinancialInstitutionId
        {
            get { return financialInstitution; }
            set
            {
                // The nullable comparison treats null and Guid.Empty as different.
                if (financialInstitution != value)
                {
                    financialInstitution = value;
                    NotifyPropertyChanged("FinancialInstitutionId");
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Clears all data in the current instance
        /// </summary>
        public virtual void Clear()
        {
            // The id, the two flags and the institution reference are reset.
            Id = new Guid();
            IsArchived = default(bool);
            IsDeleted = default(bool);
            // This is set to Guid.Empty, not null, so a cleared contract is not equal to one whose
            // institution was never set.
            FinancialInstitutionId = Guid.Empty;
        }

        /// <summary>
        /// Copies the data from another EBankingContractDTO instance to this instance
        /// </summary>
        /// <param name="otherEbankingContractDTO">The other EBankingContractDTO instance</param>
        /// <returns>Returns this current EBankingContractDTO instance</returns>
        public virtual EbankingContractDTO CopyFrom(EbankingContractDTO otherEbankingContractDTO)
        {
            // Copied through the setters, so each value that differs raises its change
            // notification.
            Id = otherEbankingContractDTO.Id;
            IsArchived = otherEbankingContractDTO.IsArchived;
            IsDeleted = otherEbankingContractDTO.IsDeleted;
            FinancialInstitutionId = otherEbankingContractDTO.FinancialInstitutionId;
            return this;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current.</param>
        /// <returns>Returns true if the data in the objects are equal, otherwise returns false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var otherEbankingContractDTO = obj as EbankingContractDTO;
            if (otherEbankingContractDTO == null) return false;
            // Static object.Equals handles null nullable values on either side.
            if (!Equals(Id, otherEbankingContractDTO.Id)) return false;
            if (!Equals(IsArchived, otherEbankingContractDTO.IsArchived)) return false;
            if (!Equals(IsDeleted, otherEbankingContractDTO.IsDeleted)) return false;
            if (!Equals(FinancialInstitutionId, otherEbankingContractDTO.FinancialInstitutionId)) return false;
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Starts from the base hash and mixes in each member with the multiply-by-397 step.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode*397) ^ Id.GetHashCode();
            hashCode = (hashCode*397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode*397) ^ IsDeleted.GetHashCode();
            // A null FinancialInstitutionId contributes 0.
            hashCode = (hashCode*397) ^ FinancialInstitutionId.GetHashCode();
            return hashCode;
        }

        #endregion

        #region Private Fields

        private bool isArchived;
        private bool isDeleted;
        private Guid? financialInstitution;

        #endregion
    }
}
