/*
 * Holds a mandator's settings as a data contract built on NamedDTO. These are archive and delete
 * flags, an optional postal address id, descriptive and default locale texts, a password-strength
 * setting stored as text, activity and security flags, and logo bytes. Every setter assigns its
 * field and calls NotifyPropertyChanged only when the value differs. Clear restores defaults,
 * using a fixed password-strength name, and CopyFrom copies the values of another instance. Equals
 * and GetHashCode combine the same thirteen values, Id and Name included.
 */
using System;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.Constants;

using NamedDTO = Sellaza.Welletro.Common.DataContracts.NamedDTO;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
	/// <summary>
	/// Mandator is the level in Order Architecture
	/// where the business rules for an Issuer are implemented, especially within Posting,
	/// e g financial rules for interests, commissions and whether overdraft is allowed.
	/// Dunning is always within Unlimited.Core.Mandator  
	/// </summary>
	[DataContract]
	public class MandatorDTO : NamedDTO
	{
		private bool isArchived;
		private bool isDeleted;
        /// <summary>
        /// An optional reference; null is a normal state here, and Clear sets it to null
        /// explicitly.
        /// </summary>
        private Guid? postalAddress;
		private string description;
		private string defaultCountry;
		private string defaultLanguage;
		private string defaultCurrency;
		/// <summary>
		/// Held as a string, not as the PasswordStrength enum. Clear writes an enum member's name
		/// into it, and comparison is plain case-sensitive text equality, so names that differ only
		/// in case do not match.
		/// </summary>
		private string minimalPasswordStrength;
		private bool isActive;
		private bool requiresTrustedDevices;
		private bool requiresSecurityRelationChangeRequest;
		/// <summary>
		/// An array reference: the setter and CopyFrom store the caller's array itself. Later edits
		/// to its bytes show through this instance without any notification.
		/// </summary>
		private byte[] logo;
	
		#region Value bindable properties: IsArchived, IsDeleted, PostalAddress, Description, DefaultCountry, DefaultLanguage, DefaultCurrency, MinimalPasswordStrength, IsActive, RequiresTrustedDevices, RequiresSecurityRelationChangeRequest, Logo

		/// <summary>
		/// Gets or sets a IsArchived.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsArchived
		{
			get { return this.isArchived; }

			set
			{
				if (this.isArchived != value)
				{
					this.isArchived = value;
					this.NotifyPropertyChanged("IsArchived");
				}
			}
		}

		/// <summary>
		/// Gets or sets a IsDeleted.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsDeleted
		{
			get { return this.isDeleted; }

			set
			{
				if (this.isDeleted != value)
				{
					this.isDeleted = value;
					this.NotifyPropertyChanged("IsDeleted");
				}
			}
		}

		/// <summary>
		/// Gets or sets a PostalAddress.
		/// </summary>
        [DataMember(IsRequired = false)]
        public Guid? PostalAddressId
		{
			get { return this.postalAddress; }

			set
			{
				// This is a lifted nullable comparison, so moving between null and any Guid,
				// Guid.Empty included, counts as a change.
				if (this.postalAddress != value)
				{
					this.postalAddress = value;
					this.NotifyPropertyChanged("PostalAddressId");
				}
			}
		}

		/// <summary>
		/// Gets or sets a Description.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Description
		{
			get { return this.description; }

			set
			{
				// String != compares text, so assigning an equal string from another source stays
				// silent.
				if (this.description != value)
				{
					this.description = value;
					this.NotifyPropertyChanged("Description");
				}
			}
		}

		/// <summary>
		/// Gets or sets a DefaultCountry.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string DefaultCountry
		{
			get { return this.defaultCountry; }

			set
			{
				if (this.defaultCountry != value)
				{
					this.defaultCountry = value;
					this.NotifyPropertyChanged("DefaultCountry");
				}
			}
		}

		/// <summary>
		/// Gets or sets a DefaultLanguage.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string DefaultLanguage
		{
			get { return this.defaultLanguage; }

			set
			{
				if (this.defaultLanguage != value)
				{
					this.defaultLanguage = value;
					this.NotifyPropertyChanged("DefaultLanguage");
				}
			}
		}

		/// <summary>
		/// Gets or sets a DefaultCurrency.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string DefaultCurrency
		{
			get { return this.defaultCurrency; }

			set
			{
				if (this.defaultCurrency != value)
				{
					this.defaultCurrency = value;
					this.NotifyPropertyChanged("DefaultCurrency");
				}
			}
		}

		/// <summary>
		/// Gets or sets a MinimalPasswordStrength.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string MinimalPasswordStrength
		{
			get { return this.minimalPasswordStrength; }

			set
			{
				if (this.minimalPasswordStrength != value)
				{
					this.minimalPasswordStrength = value;
					this.NotifyPropertyChanged("MinimalPasswordStrength");
				}
			}
		}

		/// <summary>
		/// Gets or sets a IsActive.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsActive
		{
			get { return this.isActive; }

			set
			{
				if (this.isActive != value)
				{
					this.isActive = value;
					this.NotifyPropertyChanged("IsActive");
				}
			}
		}

		/// <summary>
		/// Gets or sets a RequiresTrustedDevices.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool RequiresTrustedDevices
		{
			get { return this.requiresTrustedDevices; }

			set
			{
				if (this.requiresTrustedDevices != value)
				{
					this.requiresTrustedDevices = value;
					this.NotifyPropertyChanged("RequiresTrustedDevices");
				}
			}
		}

		/// <summary>
		/// Gets or sets a RequiresSecurityRelationChangeRequest.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool RequiresSecurityRelationChangeRequest
		{
			get { return this.requiresSecurityRelationChangeRequest; }

			set
			{
				if (this.requiresSecurityRelationChangeRequest != value)
				{
					this.requiresSecurityRelationChangeRequest = value;
					this.NotifyPropertyChanged("RequiresSecurityRelationChangeRequest");
				}
			}
		}

		/// <summary>
		/// Gets or sets a Logo.
		/// </summary>
		[DataMember(IsRequired = false)]
		public byte[] Logo
		{
			get { return this.logo; }

			set
			{
				// For an array, != compares references. Assigning a new array with identical bytes
				// still raises a notification, while changing bytes in place raises none.
				if (this.logo != value)
				{
					this.logo = value;
					this.NotifyPropertyChanged("Logo");
				}
			}
		}
		#endregion Value bindable properties: IsArchived, IsDeleted, PostalAddress, Description, DefaultCountry, DefaultLanguage, DefaultCurrency, MinimalPasswordStrength, IsActive, RequiresTrustedDevices, RequiresSecurityRelationChangeRequest, Logo
	
		
		#region Value management methods
		
		public virtual void Clear()
		{
			// Id and Name come from the base types, and Name becomes an empty string.
			// PostalAddressId becomes null, unlike the ids in InstructionDTO.Clear, which become
			// Guid.Empty.
			Id = default(Guid);
			IsArchived = default(bool);
			IsDeleted = default(bool);
			Name = "";
            PostalAddressId = default(Guid?);
			Description = "";
			DefaultCountry = "";
			DefaultLanguage = "";
			DefaultCurrency = "";
			// An enum's ToString yields its member name, so the stored text is the name
			// PasswordStrengthEightDigitWithSpecialCharAndCapital, not a number.
			MinimalPasswordStrength = Sellaza.Welletro.Common.Constants.PasswordStrength.PasswordStrengthEightDigitWithSpecialCharAndCapital.ToString();
			IsActive = default(bool);
			RequiresTrustedDevices = default(bool);
			RequiresSecurityRelationChangeRequest = default(bool);
		}
        
		/// <summary>
		/// Copies through the setters, raising a notification for each value that differs, and
		/// returns this for chaining. A null argument throws NullReferenceException at the first
		/// read.
		/// </summary>
		public virtual MandatorDTO CopyFrom(MandatorDTO otherMandatorDTO)
		{
			Id = otherMandatorDTO.Id;
			IsArchived = otherMandatorDTO.IsArchived;
			IsDeleted = otherMandatorDTO.IsDeleted;
			Name = otherMandatorDTO.Name;
            PostalAddressId = otherMandatorDTO.PostalAddressId;
			Description = otherMandatorDTO.Description;
			DefaultCountry = otherMandatorDTO.DefaultCountry;
			DefaultLanguage = otherMandatorDTO.DefaultLanguage;
			DefaultCurrency = otherMandatorDTO.DefaultCurrency;
			MinimalPasswordStrength = otherMandatorDTO.MinimalPasswordStrength;
			IsActive = otherMandatorDTO.IsActive;
			RequiresTrustedDevices = otherMandatorDTO.RequiresTrustedDevices;
			RequiresSecurityRelationChangeRequest = otherMandatorDTO.RequiresSecurityRelationChangeRequest;
			// The logo is copied by reference, so both instances share one byte array afterwards.
			Logo = otherMandatorDTO.Logo;
			
			return this;
		}
		#endregion Value management methods

      
                    

		#region Equals method 

		public override bool Equals(object obj)
		{
			if (this == obj) return true;
									
			// The as cast accepts MandatorDTO and its subclasses; null or any other type yields
			// false. NamedDTO.Equals is not called.
			var otherMandatorDTO = obj as MandatorDTO;
			if (otherMandatorDTO == null) return false;
			// Compares Id, Name, the flags and every text setting with Object.Equals, where two
			// nulls count as equal. Logo takes no part, so two mandators that differ only in logo
			// bytes compare equal.
			if(!Object.Equals(Id, otherMandatorDTO.Id)) return false;
			if(!Object.Equals(IsArchived, otherMandatorDTO.IsArchived)) return false;
			if(!Object.Equals(IsDeleted, otherMandatorDTO.IsDeleted)) return false;
			if(!Object.Equals(Name, otherMandatorDTO.Name)) return false;
			if(!Object.Equals(PostalAddressId, otherMandatorDTO.PostalAddressId)) return false;
			if(!Object.Equals(Description, otherMandatorDTO.Description)) return false;
			if(!Object.Equals(DefaultCountry, otherMandatorDTO.DefaultCountry)) return false;
			if(!Object.Equals(DefaultLanguage, otherMandatorDTO.DefaultLanguage)) return false;
			if(!Object.Equals(DefaultCurrency, otherMandatorDTO.DefaultCurrency)) return false;
			if(!Object.Equals(MinimalPasswordStrength, otherMandatorDTO.MinimalPasswordStrength)) return false;
			if(!Object.Equals(IsActive, otherMandatorDTO.IsActive)) return false;
			if(!Object.Equals(RequiresTrustedDevices, otherMandatorDTO.RequiresTrustedDevices)) return false;
			if(!Object.Equals(RequiresSecurityRelationChangeRequest, otherMandatorDTO.RequiresSecurityRelationChangeRequest)) return false;
			return true;
		}
		#endregion Equals method
		
		#region GetHashCode method

		public override int GetHashCode()
		{
			// Folds the same thirteen values as Equals into the base hash, using the
			// multiply-by-397-then-XOR step. Null strings count as 0, and a null PostalAddressId
			// hashes to 0. Every term comes from a settable property, so changing one while the
			// instance is stored in a hash-based collection would leave it in the wrong bucket.
			int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ Id.GetHashCode();
			hashCode = (hashCode * 397) ^ IsArchived.GetHashCode();
			hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
			hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ PostalAddressId.GetHashCode();
			hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (DefaultCountry != null ? DefaultCountry.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (DefaultLanguage != null ? DefaultLanguage.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (DefaultCurrency != null ? DefaultCurrency.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (MinimalPasswordStrength != null ? MinimalPasswordStrength.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
			hashCode = (hashCode * 397) ^ RequiresTrustedDevices.GetHashCode();
			hashCode = (hashCode * 397) ^ RequiresSecurityRelationChangeRequest.GetHashCode();
			return hashCode;
		}
		#endregion GetHashCode method
	}
}
