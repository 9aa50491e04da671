namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A postal address
	/// </summary>
	[DataContract]
	public class PostalAddressDTO : AddressDTO
	{
		#region Private State

		/// <summary>Private Purpose state</summary>
		private PostalAddressPurposes purpose;
		/// <summary>Private Location state</summary>
		private string location;
		/// <summary>Private Street state</summary>
		private string street;
		/// <summary>Private BuildingNumber state</summary>
		private string buildingNumber;
		/// <summary>Private PostOfficeBox state</summary>
		private string postOfficeBox;
		/// <summary>Private PostOfficeBoxNumber state</summary>
		private string postOfficeBoxNumber;
		/// <summary>Private Zip state</summary>
		private string zip;
		/// <summary>Private City state</summary>
		private string city;
		/// <summary>Private Country state</summary>
		private string country;

		#endregion

		/// <summary>
		/// Gets or sets the use case for which this address is meant.
		/// </summary>
		[DataMember(IsRequired = false)]
		public PostalAddressPurposes Purpose
		{
			get
			{ return this.purpose; }
			set
			{
				if (this.purpose == value) return;
				this.purpose = value;
				this.NotifyPropertyChanged("Purpose");
			}
		}

		/// <summary>
		/// Gets or sets the full street, house number, etc. in one line
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Location
		{
			get
			{ return this.location; }
			set
			{
				if (this.location == value) return;
				this.location = value;
				this.NotifyPropertyChanged("Location");
			}
		}

		/// <summary>
		/// Gets or sets the street name
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Street
		{
			get
			{ return this.street; }
			set
			{
				if (this.street == value) return;
				this.street = value;
				this.NotifyPropertyChanged("Street");
			}
		}

		/// <summary>
		/// Gets or sets the building number within a street line
		/// </summary>
		[DataMember(IsRequired = false)]
		public string BuildingNumber
		{
			get
			{ return this.buildingNumber; }
			set
			{
				if (this.buildingNumber == value) return;
				this.buildingNumber = value;
				this.NotifyPropertyChanged("BuildingNumber");
			}
		}

		/// <summary>
		/// Gets or sets the Post Office Box.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string PostOfficeBox
		{
			get
			{ return this.postOfficeBox; }
			set
			{
				if (this.postOfficeBox == value) return;
				this.postOfficeBox = value;
				this.NotifyPropertyChanged("PostOfficeBox");
			}
		}

		/// <summary>
		/// Gets or sets the Post Office Box Number.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string PostOfficeBoxNumber
		{
			get
			{ return this.postOfficeBoxNumber; }
			set
			{
				if (this.postOfficeBoxNumber == value) return;
				this.postOfficeBoxNumber = value;
				this.NotifyPropertyChanged("PostOfficeBoxNumber");
			}
		}
		/// <summary>
		/// Sets the zip
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Zip
		{
			get
			{ return this.zip; }
			set
			{
				if (this.zip == value) return;
				this.zip = value;
				this.NotifyPropertyChanged("Zip");
			}
		}

		/// <summary>
		/// Sets the city
		/// </summary>
		[DataMember(IsRequired = false)]
		public string City
		{
			get
			{ return this.city; }
			set
			{
				if (this.city == value) return;
				this.city = value;
				this.NotifyPropertyChanged("City");
			}
		}

		/// <summary>
		/// Gets or sets the country
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Country
		{
			get
			{ return this.country; }
			set
			{
				if (this.country == value) return;
				this.country = value;
				this.NotifyPropertyChanged("Country");
			}
		}

		/// <summary>
		/// Clears this DTO instance (sets all values to its default values).
		/// </summary>
		public override void Clear()
		{
			// The base address fields are reset first, then the postal fields. Each assignment
			// goes through its setter, so every field that actually changes is reported.
			base.Clear();
			// A cleared address falls back to the PostalAddress purpose instead of the enum's zero
			// value, unless those two happen to be the same.
			this.Purpose = PostalAddressPurposes.PostalAddress;
			this.Location = "";
			this.Street = "";
			this.BuildingNumber = "";
			this.PostOfficeBox = "";
			this.PostOfficeBoxNumber = "";
			this.Zip = "";
			this.City = "";
			this.Country = "";
		}

		/// <summary>
		/// Copies all values from the specified DTO instance to this instance.
		/// </summary>
		/// <param name="otherPostalAddressDTO">The DTO instance to copy values from.</param>
		/// <returns>This instance after copying the values.</returns>
		public virtual PostalAddressDTO CopyFrom(PostalAddressDTO otherPostalAddressDTO)
		{
			// Throws NullReferenceException when otherPostalAddressDTO is null, before any field
			// is copied, because base.CopyFrom runs first.
			base.CopyFrom(otherPostalAddressDTO);
			this.Purpose = otherPostalAddressDTO.Purpose;
			this.Location = otherPostalAddressDTO.Location;
			this.Street = otherPostalAddressDTO.Street;
			this.BuildingNumber = otherPostalAddressDTO.BuildingNumber;
			this.PostOfficeBox = otherPostalAddressDTO.PostOfficeBox;
			this.PostOfficeBoxNumber = otherPostalAddressDTO.PostOfficeBoxNumber;
			this.Zip = otherPostalAddressDTO.Zip;
			this.City = otherPostalAddressDTO.City;
			this.Country = otherPostalAddressDTO.Country;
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

			var other = obj as PostalAddressDTO;
			if (ReferenceEquals(other, null))
				return false;

			// The inherited fields must match before the postal fields are compared.
			if (!base.Equals(obj))
				return false;
			// Purpose is compared as a boxed enum value, so the two addresses must have the same
			// purpose member.
			if (!Equals(this.Purpose, other.Purpose))
				return false;
			if (!Equals(this.Location, other.Location))
				return false;
			if (!Equals(this.Street, other.Street))
				return false;
			if (!Equals(this.BuildingNumber, other.BuildingNumber))
				return false;
			if (!Equals(this.PostOfficeBox, other.PostOfficeBox))
				return false;
			if (!Equals(this.PostOfficeBoxNumber, other.PostOfficeBoxNumber))
				return false;
			if (!Equals(this.Zip, other.Zip))
				return false;
			if (!Equals(this.City, other.City))
				return false;
			if (!Equals(this.Country, other.Country))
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
				// Combines the base hash with every postal field, so two addresses that are equal
				// under Equals produce the same hash. Null strings add 0. unchecked lets the
				// multiplications wrap around on overflow.
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ this.Purpose.GetHashCode();
				hashCode = (hashCode * 397) ^ (this.Location != null ? this.Location.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Street != null ? this.Street.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.BuildingNumber != null ? this.BuildingNumber.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.PostOfficeBox != null ? this.PostOfficeBox.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.PostOfficeBoxNumber != null ? this.PostOfficeBoxNumber.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.Zip != null ? this.Zip.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (this.City != null ? this.City.GetHashCode() : 0);
				// The null test is written the other way round here, but the result is the same as
				// in the lines above: a null country adds 0.
				hashCode = (hashCode * 397) ^ (this.Country == null ? 0 : this.Country.GetHashCode());
				return hashCode;
			}
		}
	}
}
