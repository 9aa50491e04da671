/*
 * Adds an optional address Guid to RoleDTO as a notifying data member. Clear, CopyFrom, Equals and
 * GetHashCode extend the RoleDTO versions by that one field.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	[DataContract]
	public class AccountHolderDTO : RoleDTO
	{
		private Guid? address;
        [DataMember(IsRequired = false)]
		public Guid? AddressId
		{
			get { return this.address; }
			set
			{
				if (this.address != value)
				{
					this.address = value;
					NotifyPropertyChanged("AddressId");
				}
			}
		}
		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public override void Clear()
        {
            base.Clear();
			// new Guid() is Guid.Empty, so after Clear AddressId holds a value instead of null. A
			// cleared holder and one with a null address compare unequal.
			this.AddressId = new Guid();
        }

        /// <summary>
        /// Copies data to this DTO from another DTO of the same type.
        /// </summary>
        /// <param name="otherAccountHolderDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AccountHolderDTO CopyFrom(AccountHolderDTO otherAccountHolderDTO)
        {
            // Runs the RoleDTO copy first, then assigns AddressId through its setter, which
            // notifies only on a change. Returns this for chaining.
            base.CopyFrom(otherAccountHolderDTO);
            this.AddressId = otherAccountHolderDTO.AddressId;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            AccountHolderDTO other = obj as AccountHolderDTO;
            if (other == null)
            {
                return false;
            }

            if (!base.Equals(obj))
            {
                return false;
            }

            // Nullable equality: both null counts as equal, and null against any Guid does not.
            if (!this.AddressId.Equals(other.AddressId))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // A null AddressId hashes to 0.
            hash = (hash * 397) ^ this.AddressId.GetHashCode();
            return hash;
        }
        #endregion
	}
}
