/*
 * Carries an address record as a data contract on top of IdDTO: archive, delete and public flags,
 * a free-text comment, an optional contact Guid and an optional ScopeState. Every setter stores
 * the value and calls NotifyPropertyChanged only when it changes, and Clear and CopyFrom assign
 * through those setters. Equals checks Id and each field here without calling the base class.
 * GetHashCode folds the same fields into the IdDTO hash with the multiply-by-397 and XOR steps
 * used across these DTOs.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using Common.Constants;
	using Common.DataContracts;

	[DataContract]
	public class AddressDTO : IdDTO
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
		private string comment;
        [DataMember(IsRequired = false)]
		public string Comment
		{
			get { return this.comment; }
			set
			{
				if (this.comment != value)
				{
					this.comment = value;
					NotifyPropertyChanged("Comment");
				}
			}
		}
		/// <summary>
		/// Nullable, so an address may have no contact. The setter's != counts a switch between
		/// null and a Guid as a change.
		/// </summary>
		private Guid? contact;
        [DataMember(IsRequired = false)]
		public Guid? ContactId
		{
			get { return this.contact; }
			set
			{
				if (this.contact != value)
				{
					this.contact = value;
					NotifyPropertyChanged("ContactId");
				}
			}
		}
		private bool isPublic;
        [DataMember(IsRequired = false)]
		public bool IsPublic
		{
			get { return this.isPublic; }
			set
			{
				if (this.isPublic != value)
				{
					this.isPublic = value;
					NotifyPropertyChanged("IsPublic");
				}
			}
		}
		/// <summary>
		/// Nullable, so "no scope" is distinct from every ScopeState value. Going from a value to
		/// null counts as a change and notifies.
		/// </summary>
		private ScopeState? addressScope;
        [DataMember(IsRequired = false)]
		public ScopeState? AddressScope
		{
			get { return this.addressScope; }
			set
			{
				if (this.addressScope != value)
				{
					this.addressScope = value;
					NotifyPropertyChanged("AddressScope");
				}
			}
		}
		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public virtual void Clear()
        {
			this.Id = new Guid();
			this.IsArchived = new bool();
			this.IsDeleted = new bool();
			this.Comment = "";
			// new Guid() gives Guid.Empty, so ContactId has a value after Clear, while
			// AddressScope is reset to null.
			this.ContactId = new Guid();
			this.IsPublic = new bool();
			this.AddressScope = null;
        }

        /// <summary>
        /// Copies data to this DTO from another DTO of the same type.
        /// </summary>
        /// <param name="otherAddressDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AddressDTO CopyFrom(AddressDTO otherAddressDTO)
        {
			// Copies all seven fields through the setters and returns this for chaining. A null
			// argument throws NullReferenceException at the first read.
			this.Id = otherAddressDTO.Id;
			this.IsArchived = otherAddressDTO.IsArchived;
			this.IsDeleted = otherAddressDTO.IsDeleted;
			this.Comment = otherAddressDTO.Comment;
			this.ContactId = otherAddressDTO.ContactId;
			this.IsPublic = otherAddressDTO.IsPublic;
			this.AddressScope = otherAddressDTO.AddressScope;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            AddressDTO other = obj as AddressDTO;
            if (other == null)
            {
                return false;
            }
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

            if (!object.Equals(this.Comment, other.Comment))
            {
                return false;
            }

            // Nullable Guid equality: two nulls are equal, and null differs from Guid.Empty, such
            // as the value Clear leaves.
            if (!this.ContactId.Equals(other.ContactId))
            {
                return false;
            }

            if (!this.IsPublic.Equals(other.IsPublic))
            {
                return false;
            }

            // Nullable ScopeState equality: true when both are null, false when only one is.
            if (!this.AddressScope.Equals(other.AddressScope))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Null for Comment, ContactId or AddressScope each contributes 0; nullable values hash
            // to 0 when they have no value.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.Comment != null ? this.Comment.GetHashCode() : 0);
            hash = (hash * 397) ^ this.ContactId.GetHashCode();
            hash = (hash * 397) ^ this.IsPublic.GetHashCode();
            hash = (hash * 397) ^ this.AddressScope.GetHashCode();
            return hash;
        }
        #endregion
	}
}
