namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using Sellaza.Welletro.Common.DataContracts;

	/// <summary>
	/// The natural or legal entity to deliver services to
	/// </summary>
	[DataContract]
	public class PersonDTO : ContactDTO
	{
		#region Private State

		/// <summary>Private Title state</summary>
		private string title;
		/// <summary>Private FirstName state</summary>
		private string firstName;
		/// <summary>Private MiddleName state</summary>
		private string middleName;
		/// <summary>Private LastName state</summary>
		private string lastName;
		/// <summary>Private NameSuffix state</summary>
		private string nameSuffix;
		/// <summary>Private Nickname state</summary>
		private string nickname;
		/// <summary>Private DateOfBirth state</summary>
		private DateTime? dateOfBirth;
		/// <summary>Private Gender state</summary>
		private string gender;
		/// <summary>Private Salutation state</summary>
		private string salutation;

		#endregion

		/// <summary>
		/// A title in front of the name like Dr.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Title
		{
			get
			{ return this.title; }
			set
			{
				// Assigning the same value raises no change notification. Every setter in these
				// records follows this rule, so only real changes are reported.
				if (this.title == value) return;
				this.title = value;
				this.NotifyPropertyChanged("Title");
			}
		}

		/// <summary>
		/// The main first name part
		/// </summary>
		[DataMember(IsRequired = false)]
		public string FirstName
		{
			get
			{ return this.firstName; }
			set
			{
				if (this.firstName == value) return;
				this.firstName = value;
				this.NotifyPropertyChanged("FirstName");
			}
		}

		/// <summary>
		/// A middle name part
		/// </summary>
		[DataMember(IsRequired = false)]
		public string MiddleName
		{
			get
			{ return this.middleName; }
			set
			{
				if (this.middleName == value) return;
				this.middleName = value;
				this.NotifyPropertyChanged("MiddleName");
			}
		}

		/// <summary>
		/// The surname or the main last word in a cultural naming
		/// </summary>
		[DataMember(IsRequired = false)]
		public string LastName
		{
			get
			{ return this.lastName; }
			set
			{
				if (this.lastName == value) return;
				this.lastName = value;
				this.NotifyPropertyChanged("LastName");
			}
		}

		/// <summary>
		/// A name suffix after the surname
		/// </summary>
		[DataMember(IsRequired = false)]
		public string NameSuffix
		{
			get
			{ return this.nameSuffix; }
			set
			{
				if (this.nameSuffix == value) return;
				this.nameSuffix = value;
				this.NotifyPropertyChanged("NameSuffix");
			}
		}

		/// <summary>
		/// Sets the Nickname
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Nickname
		{
			get { return this.nickname; }
			set
			{
				if (this.nickname == value) return;
				this.nickname = value;
				this.NotifyPropertyChanged("Nickname");
			}
		}

		/// <summary>
		/// Sets the Date of Birth, if known 
		/// </summary>
		[DataMember(IsRequired = false)]
		public DateTime? DateOfBirth
		{
			get
			{ return this.dateOfBirth; }
			set
			{
				if (this.dateOfBirth == value) return;
				this.dateOfBirth = value;
				this.NotifyPropertyChanged("DateOfBirth");
			}
		}

		/// <summary>
	   /// Sets the Person Gender (M/F/O)
	   /// </summary>
		[DataMember(IsRequired = false)]
		public string Gender
		{
			get { return this.gender; }
			set
			{
				if (this.gender == value) return;
				this.gender = value;
				this.NotifyPropertyChanged("Gender");
			}
		}

		/// <summary>
	   /// Sets the Salutation of the Person 
	   /// </summary>
		[DataMember(IsRequired = false)]
		public string Salutation
		{
			get { return this.salutation; }
			set
			{
				if (this.salutation == value) return;
				this.salutation = value;
				this.NotifyPropertyChanged("Salutation");
			}
		}

		#region Serialization Handling

		/// <summary>
		/// Called when serializing the object.
		/// </summary>
		/// <param name="context">The streaming context.</param>
		[OnSerializing]
		public void OnSerializing(StreamingContext context)
		{
			// A date at either end of the DateTime range is re-marked as UTC before it is written,
			// so the serializer writes it without a local time zone offset that could push it
			// outside the range. Only the Kind changes; the ticks stay the same.
			if (this.dateOfBirth.HasValue)
			{
				// DateTime equality compares ticks only and ignores Kind, so this also matches a
				// MinValue that is already marked UTC.
				if (this.dateOfBirth.Value == DateTime.MinValue)
					this.dateOfBirth = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
				else if (this.dateOfBirth.Value == DateTime.MaxValue)
					this.dateOfBirth = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// Called when deserializing the object.
		/// </summary>
		/// <param name="context">The streaming context.</param>
		[OnDeserialized]
		public void OnDeserializing(StreamingContext context)
		{
			// Undoes the change made in OnSerializing. An end-of-range date read back as UTC
			// becomes the plain MinValue or MaxValue, so it compares and hashes like a date that
			// never went over the wire.
			if (this.dateOfBirth.HasValue)
			{
				if (this.dateOfBirth.Value == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
				{
					this.dateOfBirth = DateTime.MinValue;
				}
				else if (this.dateOfBirth.Value == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
				{
					this.dateOfBirth = DateTime.MaxValue;
				}
			}
		}

		#endregion

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public override void Clear()
		{
			// The base fields are reset first. Each property below is then set through its setter,
			// so every field that actually changes raises its own notification.
			base.Clear();
			this.Title = "";
			this.FirstName = "";
			this.MiddleName = "";
			this.LastName = "";
			this.NameSuffix = "";
			this.Nickname = "";
			// A cleared person keeps a date of birth of DateTime.MinValue rather than null, so
			// DateOfBirth.HasValue is true after Clear.
			this.DateOfBirth = new DateTime();
			this.Gender = "";
			this.Salutation = "";
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="otherPersonDTO">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual PersonDTO CopyFrom(PersonDTO otherPersonDTO)
		{
			// Throws NullReferenceException when otherPersonDTO is null. This check never runs and
			// no field is touched, because base.CopyFrom is the first step.
			base.CopyFrom(otherPersonDTO);
			this.Title = otherPersonDTO.Title;
			this.FirstName = otherPersonDTO.FirstName;
			this.MiddleName = otherPersonDTO.MiddleName;
			this.LastName = otherPersonDTO.LastName;
			this.NameSuffix = otherPersonDTO.NameSuffix;
			this.Nickname = otherPersonDTO.Nickname;
			// DateTime? is a value type, so this copies the date itself. The string fields share
			// their values with the source, which is harmless because strings are immutable.
			this.DateOfBirth = otherPersonDTO.DateOfBirth;
			this.Gender = otherPersonDTO.Gender;
			this.Salutation = otherPersonDTO.Salutation;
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

			var other = obj as PersonDTO;
			if (ReferenceEquals(other, null))
				return false;

			// The base comparison gets obj itself. The field checks after it only run once the
			// contact part matches.
			if (!base.Equals(obj))
				return false;
			if (!Equals(this.Title, other.Title))
				return false;
			if (!Equals(this.FirstName, other.FirstName))
				return false;
			if (!Equals(this.MiddleName, other.MiddleName))
				return false;
			if (!Equals(this.LastName, other.LastName))
				return false;
			if (!Equals(this.NameSuffix, other.NameSuffix))
				return false;
			if (!Equals(this.Nickname, other.Nickname))
				return false;
			// A null date equals only another null date. Null and DateTime.MinValue are different
			// values.
			if (!Equals(this.DateOfBirth, other.DateOfBirth))
				return false;
			if (!Equals(this.Gender, other.Gender))
				return false;
			if (!Equals(this.Salutation, other.Salutation))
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
				// The base hash code is folded in with the multiply-and-xor scheme used by the
				// other records. unchecked lets the multiplications by 397 wrap around instead of
				// throwing on overflow. Null strings add 0.
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.Title != null ? this.Title.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.FirstName != null ? this.FirstName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.MiddleName != null ? this.MiddleName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.LastName != null ? this.LastName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.NameSuffix != null ? this.NameSuffix.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Nickname != null ? this.Nickname.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.DateOfBirth != null ? this.DateOfBirth.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Gender != null ? this.Gender.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Salutation != null ? this.Salutation.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
