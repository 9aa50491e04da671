/*
 * Holds one account alias as a serializable data contract: account number, IBAN, clearing number,
 * BIC, archive and delete flags and the Guid of an account arrangement, on top of the Id from
 * IdDTO. Each property setter stores a new value and calls the inherited NotifyPropertyChanged
 * with the property's name, but only when the value actually differs. Clear and CopyFrom write
 * through those setters, so they raise the same notifications for every field they change. Equals
 * and GetHashCode cover every field, with Id compared directly rather than through the base class.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using Common.Constants;
	using Common.DataContracts;

	[DataContract]
	public class AccountAliasDTO : IdDTO
	{
		private bool isArchived;
        [DataMember(IsRequired = false)]
		public bool IsArchived
		{
			get { return this.isArchived; }
			set
			{
				// Strings compare by value here, so assigning an equal string or the same flag
				// does nothing: no store and no notification. Every setter in this class follows
				// this pattern.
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
		private string accountNumber;
        [DataMember(IsRequired = false)]
		public string AccountNumber
		{
			get { return this.accountNumber; }
			set
			{
				if (this.accountNumber != value)
				{
					this.accountNumber = value;
					NotifyPropertyChanged("AccountNumber");
				}
			}
		}
		private string iBAN;
        [DataMember(IsRequired = false)]
		public string IBAN
		{
			get { return this.iBAN; }
			set
			{
				if (this.iBAN != value)
				{
					this.iBAN = value;
					NotifyPropertyChanged("IBAN");
				}
			}
		}
		private string clearingNumber;
        [DataMember(IsRequired = false)]
		public string ClearingNumber
		{
			get { return this.clearingNumber; }
			set
			{
				if (this.clearingNumber != value)
				{
					this.clearingNumber = value;
					NotifyPropertyChanged("ClearingNumber");
				}
			}
		}
		private string bIC;
        [DataMember(IsRequired = false)]
		public string BIC
		{
			get { return this.bIC; }
			set
			{
				if (this.bIC != value)
				{
					this.bIC = value;
					NotifyPropertyChanged("BIC");
				}
			}
		}
		private Guid accountArrangement;
        [DataMember(IsRequired = false)]
		public Guid AccountArrangementId
		{
			get { return this.accountArrangement; }
			set
			{
				if (this.accountArrangement != value)
				{
					this.accountArrangement = value;
					NotifyPropertyChanged("AccountArrangementId");
				}
			}
		}
		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public virtual void Clear()
        {
			// Resets to defaults through the setters. new Guid() and new bool() are Guid.Empty and
			// false, and strings become empty rather than null, so a cleared instance does not
			// equal a freshly constructed one whose strings are still null.
			this.Id = new Guid();
			this.IsArchived = new bool();
			this.IsDeleted = new bool();
			this.AccountNumber = "";
			this.IBAN = "";
			this.ClearingNumber = "";
			this.BIC = "";
			this.AccountArrangementId = Guid.Empty;
        }

		/// <summary>
        /// Copies data to this DTO from another DTO of the same type.
		/// </summary>
        /// <param name="otherAccountAliasDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AccountAliasDTO CopyFrom(AccountAliasDTO otherAccountAliasDTO)
        {
			// Copies field by field through the setters, so only fields that differ raise a
			// notification. A null argument throws NullReferenceException at this first read,
			// before anything here has changed. Returns this so calls can be chained.
			this.Id = otherAccountAliasDTO.Id;
			this.IsArchived = otherAccountAliasDTO.IsArchived;
			this.IsDeleted = otherAccountAliasDTO.IsDeleted;
			this.AccountNumber = otherAccountAliasDTO.AccountNumber;
			this.IBAN = otherAccountAliasDTO.IBAN;
			this.ClearingNumber = otherAccountAliasDTO.ClearingNumber;
			this.BIC = otherAccountAliasDTO.BIC;
			this.AccountArrangementId = otherAccountAliasDTO.AccountArrangementId;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The as cast yields null both for null and for an object that is not an
            // AccountAliasDTO or a subclass, so either case returns false.
            AccountAliasDTO other = obj as AccountAliasDTO;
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

            // object.Equals treats two nulls as equal, and null against an empty string as
            // different.
            if (!object.Equals(this.AccountNumber, other.AccountNumber))
            {
                return false;
            }

            if (!object.Equals(this.IBAN, other.IBAN))
            {
                return false;
            }

            if (!object.Equals(this.ClearingNumber, other.ClearingNumber))
            {
                return false;
            }

            if (!object.Equals(this.BIC, other.BIC))
            {
                return false;
            }

            if (!this.AccountArrangementId.Equals(other.AccountArrangementId))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running hash by 397 and XORs in the next field. For
            // example, a running value of 1 and a field hash of 5 give 397 ^ 5 = 392. Null strings
            // add 0. The seed comes from the base class rather than from a constant.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.AccountNumber != null ? this.AccountNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.IBAN != null ? this.IBAN.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.ClearingNumber != null ? this.ClearingNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.BIC != null ? this.BIC.GetHashCode() : 0);
            hash = (hash * 397) ^ this.AccountArrangementId.GetHashCode();
            return hash;
        }
        #endregion
	}
}
