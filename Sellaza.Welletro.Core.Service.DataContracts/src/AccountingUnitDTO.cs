/*
 * Base data contract for accounting units, adding archive and delete flags to the Id and Name from
 * NamedDTO; AccountDTO builds on it. Setters notify only on a change, and Clear and CopyFrom go
 * through them. Equals compares Id, both flags and Name itself rather than asking NamedDTO, and
 * GetHashCode mixes the same four fields into the NamedDTO hash.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using System;
	using System.Runtime.Serialization;
    using Common.DataContracts;

	[DataContract]
	public class AccountingUnitDTO : NamedDTO
	{
		private bool isArchived;
        [DataMember(IsRequired = false)]
		public bool IsArchived
		{
			get { return this.isArchived; }
			set
			{
				if (this.isArchived != value)
				{
					this.isArchived = value;
					NotifyPropertyChanged("IsArchived");
				}
			}
		}
		private bool isDeleted;
        [DataMember(IsRequired = false)]
		public bool IsDeleted
		{
			get { return this.isDeleted; }
			set
			{
				if (this.isDeleted != value)
				{
					this.isDeleted = value;
					NotifyPropertyChanged("IsDeleted");
				}
			}
		}
		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public virtual void Clear()
        {
			// Virtual so subclasses such as AccountDTO can call it first and then reset their own
			// fields. Name becomes empty, not null.
			this.Id = new Guid();
			this.IsArchived = new bool();
			this.IsDeleted = new bool();
			this.Name = "";
        }

        /// <summary>
        /// Copies data to this DTO from another DTO of the same type.
        /// </summary>
        /// <param name="otherAccountingUnitDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AccountingUnitDTO CopyFrom(AccountingUnitDTO otherAccountingUnitDTO)
        {
			// The argument's Id is read first, so a null argument throws NullReferenceException
			// before any field here changes. Returns this for chaining.
			this.Id = otherAccountingUnitDTO.Id;
			this.IsArchived = otherAccountingUnitDTO.IsArchived;
			this.IsDeleted = otherAccountingUnitDTO.IsDeleted;
			this.Name = otherAccountingUnitDTO.Name;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            AccountingUnitDTO other = obj as AccountingUnitDTO;
            if (other == null)
            {
                return false;
            }
            // Id is compared here directly. Subclass Equals methods such as AccountDTO's rely on
            // this check through base.Equals.
            if (!this.Id.Equals(other.Id))
            {
                return false;
            }

            if (!this.IsArchived.Equals(other.IsArchived))
            {
                return false;
            }

            if (!this.IsDeleted.Equals(other.IsDeleted))
            {
                return false;
            }

            if (!object.Equals(this.Name, other.Name))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Each field is folded in as hash * 397 ^ fieldHash, and a null Name adds 0.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            return hash;
        }
        #endregion
	}
}
