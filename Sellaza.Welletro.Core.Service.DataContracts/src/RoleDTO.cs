namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using System.Linq;
	using Sellaza.Welletro.Common.DataContracts;

	/// <summary>
	/// A named role that can be archived or deleted and is tied to a contact by ContactId.
	/// </summary>
	[DataContract]
	public class RoleDTO : NamedDTO
	{
		#region Private State

		/// <summary>Private IsArchived flag</summary>
		private bool isArchived;
		/// <summary>Private IsDeleted flag</summary>
		private bool isDeleted;
		/// <summary>Private Contact state</summary>
		private Guid contact;

		#endregion


		/// <summary>
		/// Determines whether this Role is archived.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsArchived
		{
			get
			{ return this.isArchived; }
			set
			{
				if (this.isArchived == value) return;
				this.isArchived = value;
				this.NotifyPropertyChanged("IsArchived");
			}
		}

		[DataMember(IsRequired = false)]
		public bool IsDeleted
		{
			get
			{ return this.isDeleted; }
			set
			{
				if (this.isDeleted == value) return;
				this.isDeleted = value;
				this.NotifyPropertyChanged("IsDeleted");
			}
		}

		/// <summary>
		/// This holds only the contact's id, not the contact record. Guid.Empty means no contact is
		/// linked.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid ContactId
		{
			get
			{ return this.contact; }
			set
			{
				if (this.contact == value) return;
				this.contact = value;
				this.NotifyPropertyChanged("ContactId");
			}
		}

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public virtual void Clear()
		{
			// Clear does not call a base Clear. Id and Name are reset here directly. Id and
			// ContactId both end up as Guid.Empty.
			this.Id = new Guid();
			this.IsArchived = false;
			this.IsDeleted = false;
			this.ContactId = System.Guid.Empty;
			this.Name = "";
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="otherRoleDTO">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual RoleDTO CopyFrom(RoleDTO otherRoleDTO)
		{
			this.Id = otherRoleDTO.Id;
			this.IsArchived = otherRoleDTO.IsArchived;
			this.IsDeleted = otherRoleDTO.IsDeleted;
			this.ContactId = otherRoleDTO.ContactId;
			// Name is copied last. Each copied field that differs raises its own notification, in
			// the order of these lines.
			this.Name = otherRoleDTO.Name;
			return this;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as RoleDTO;
			if (ReferenceEquals(other, null))
				return false;

			// Id, the two flags, ContactId and Name must all match. Any base members beyond Id and
			// Name are not compared here.
			if (!Equals(this.Id, other.Id))
				return false;
			if (!Equals(this.IsArchived, other.IsArchived))
				return false;
			if (!Equals(this.IsDeleted, other.IsDeleted))
				return false;
			if (!Equals(this.ContactId, other.ContactId))
				return false;
			if (!Equals(this.Name, other.Name))
				return false;
			return true;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// The base hash code is the starting value, and each field is folded in with
				// multiply-by-397 and xor. unchecked lets the result wrap around on overflow.
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ this.Id.GetHashCode();
				hashCode = (hashCode * 397) ^ this.IsArchived.GetHashCode();
				hashCode = (hashCode * 397) ^ this.IsDeleted.GetHashCode();
				hashCode = (hashCode * 397) ^ this.ContactId.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
