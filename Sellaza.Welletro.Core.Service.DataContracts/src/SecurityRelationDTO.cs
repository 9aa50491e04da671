namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using Sellaza.Welletro.Common.DataContracts;

	/// <summary>
	/// The relation between a user and a security profile
	/// </summary>
	[DataContract]
	public class SecurityRelationDTO : IdDTO
	{
		#region Private State

		/// <summary>
		/// Private state.
		/// </summary>
		private UserDTO user;
		/// <summary>
		/// Private state.
		/// </summary>
		private SecurityProfileDTO securityProfile;
		/// <summary>
		/// Private state.
		/// </summary>
		private MandatorDTO mandator;

		#endregion

		/// <summary>
		/// Gets or sets the user profile for this relation.
		/// </summary>
		[DataMember(IsRequired = false)]
		public UserDTO User
		{
			// Holds a reference to the whole user record, not just its id. Equals and GetHashCode
			// below depend on the contents of that record.
			get
			{ return this.user; }
			set
			{
				// The check uses ==, which is reference equality here unless UserDTO overloads it.
				// Assigning a separate but equal user object still raises a notification.
				if (this.user == value) return;
				this.user = value;
				this.NotifyPropertyChanged("User");
			}
		}
		/// <summary>
		/// Gets or sets the security profile for this relation.
		/// </summary>
		[DataMember(IsRequired = false)]
		public SecurityProfileDTO SecurityProfile
		{
			get
			{ return this.securityProfile; }
			set
			{
				if (this.securityProfile == value) return;
				this.securityProfile = value;
				this.NotifyPropertyChanged("SecurityProfile");
			}
		}
		/// <summary>
		/// Gets or sets the specific mandator for this relation.
		/// </summary>
		[DataMember(IsRequired = false)]
		public MandatorDTO Mandator
		{
			get
			{ return this.mandator; }
			set
			{
				if (this.mandator == value) return;
				this.mandator = value;
				this.NotifyPropertyChanged("Mandator");
			}
		}

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public virtual void Clear()
		{
			this.Id = new Guid();
			// Clearing leaves all three links null. Callers have to test for null before reading
			// through them.
			this.User = null;
			this.SecurityProfile = null;
			this.Mandator = null;
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="source">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual SecurityRelationDTO CopyFrom(SecurityRelationDTO source)
		{
			this.Id = source.Id;
			// The linked records are shared with the source, not copied. A change made to User,
			// SecurityProfile or Mandator through either relation shows up in both.
			this.User = source.User;
			this.SecurityProfile = source.SecurityProfile;
			this.Mandator = source.Mandator;
			return this;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as SecurityRelationDTO;
			if (ReferenceEquals(other, null))
				return false;

			if (!Equals(this.Id, other.Id))
				return false;
			// The linked records are compared with their own Equals, so two relations are equal
			// when the linked users' contents match, even if they are different objects. Two null
			// links are also equal.
			if (!Equals(this.User, other.User))
				return false;
			if (!Equals(this.SecurityProfile, other.SecurityProfile))
				return false;
			if (!Equals(this.Mandator, other.Mandator))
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
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ this.Id.GetHashCode();
				// A null link adds 0. Otherwise the linked record's own hash code is used, which
				// stays consistent with the Equals comparison above.
				hashCode = (hashCode * 397) ^ (this.User != null ? this.User.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.SecurityProfile != null ? this.SecurityProfile.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Mandator != null ? this.Mandator.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
