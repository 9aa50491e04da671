/*
 * Describes an account arrangement as a data contract that extends ArrangementDTO. It adds account
 * identifiers, descriptive text, balance, currency, a report date, a nullable financial
 * institution Guid, the account's Guid and an EditableInfo value. Setters store the value and call
 * NotifyPropertyChanged only on an actual change. Two serialization callbacks rewrite ReportDate
 * at the DateTime extremes: before serializing, MinValue and MaxValue are marked Kind Utc, and
 * after deserializing they are set back to the plain constants. Clear and CopyFrom run the base
 * version first, and Equals and GetHashCode also defer to the base before handling this class's
 * fields.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using Common.Constants;


	[DataContract]
	public class AccountArrangementDTO : ArrangementDTO
	{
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
		private string name;
        [DataMember(IsRequired = false)]
		public string Name
		{
			get { return this.name; }
			set
			{
				if (this.name != value)
				{
					this.name = value;
					NotifyPropertyChanged("Name");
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
		private string country;
        [DataMember(IsRequired = false)]
		public string Country
		{
			get { return this.country; }
			set
			{
				if (this.country != value)
				{
					this.country = value;
					NotifyPropertyChanged("Country");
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
		private bool isSynchronized;
        [DataMember(IsRequired = false)]
		public bool IsSynchronized
		{
			get { return this.isSynchronized; }
			set
			{
				if (this.isSynchronized != value)
				{
					this.isSynchronized = value;
					NotifyPropertyChanged("IsSynchronized");
				}
			}
		}
		/// <summary>
		/// Nullable, unlike AccountId, so an arrangement may have no institution at all. The
		/// setter's != treats null against a value as a change.
		/// </summary>
		private Guid? financialInstitution;
        [DataMember(IsRequired = false)]
		public Guid? FinancialInstitutionId
		{
			get { return this.financialInstitution; }
			set
			{
				if (this.financialInstitution != value)
				{
					this.financialInstitution = value;
					NotifyPropertyChanged("FinancialInstitutionId");
				}
			}
		}
		private decimal balance;
        [DataMember(IsRequired = false)]
		public decimal Balance
		{
			get { return this.balance; }
			set
			{
				if (this.balance != value)
				{
					this.balance = value;
					NotifyPropertyChanged("Balance");
				}
			}
		}
		private string description;
        [DataMember(IsRequired = false)]
		public string Description
		{
			get { return this.description; }
			set
			{
				if (this.description != value)
				{
					this.description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}
		private string accountType;
        [DataMember(IsRequired = false)]
		public string AccountType
		{
			get { return this.accountType; }
			set
			{
				if (this.accountType != value)
				{
					this.accountType = value;
					NotifyPropertyChanged("AccountType");
				}
			}
		}
		/// <summary>
		/// The setter does not touch Kind; only the serialization callbacks below change it.
		/// </summary>
		private DateTime reportDate;
        [DataMember(IsRequired = false)]
		public DateTime ReportDate
		{
			get { return this.reportDate; }
			set
			{
				if (this.reportDate != value)
				{
					this.reportDate = value;
					NotifyPropertyChanged("ReportDate");
				}
			}
		}
		private string iSRReference;
        [DataMember(IsRequired = false)]
		public string ISRReference
		{
			get { return this.iSRReference; }
			set
			{
				if (this.iSRReference != value)
				{
					this.iSRReference = value;
					NotifyPropertyChanged("ISRReference");
				}
			}
		}
		private string dtaId;
        [DataMember(IsRequired = false)]
		public string DtaId
		{
			get { return this.dtaId; }
			set
			{
				if (this.dtaId != value)
				{
					this.dtaId = value;
					NotifyPropertyChanged("DtaId");
				}
			}
		}
		private Guid account;
        [DataMember(IsRequired = false)]
		public Guid AccountId
		{
			get { return this.account; }
			set
			{
				if (this.account != value)
				{
					this.account = value;
					NotifyPropertyChanged("AccountId");
				}
			}
		}
		private BlockedInfo editableInfo;
        [DataMember(IsRequired = false)]
		public BlockedInfo EditableInfo
		{
			get { return this.editableInfo; }
			set
			{
				// Uses an early return instead of the if-not-equal block used by the other
				// setters, with the same effect: an equal value is neither stored nor announced.
				if (this.editableInfo == value)
				{
					return;
				}
				this.editableInfo = value;
				NotifyPropertyChanged("EditableInfo");
			}
		}
		private string currency;
        [DataMember(IsRequired = false)]
		public string Currency
		{
			get { return this.currency; }
			set
			{
				if (this.currency != value)
				{
					this.currency = value;
					NotifyPropertyChanged("Currency");
				}
			}
		}

        #region Serialization callbacks

        /// <summary>
        /// Runs before the instance is written. DateTime equality compares ticks only, so this
        /// matches MinValue or MaxValue of any Kind and replaces it with the same ticks marked Utc.
        /// The field is written directly, so no notification fires, and the Utc Kind stays on this
        /// instance after serialization.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            //Note: .Kind is explicitly set again, as sometimes .NET seems to forget the correct kind!
            if (this.reportDate == DateTime.MinValue)
            {
                this.reportDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.reportDate == DateTime.MaxValue)
            {
                this.reportDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // The OnDeserialized attribute makes this run after the members have been read. The
            // comparison again ignores Kind, so any date with MinValue ticks becomes
            // DateTime.MinValue, whose Kind is Unspecified. MaxValue is handled the same way in
            // the else branch. All other dates keep whatever Kind the serializer produced.
            if (this.reportDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.reportDate = DateTime.MinValue;
            }
            else
            {
                if (this.reportDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                {
                    this.reportDate = DateTime.MaxValue;
                }
            }
        }

        #endregion

        public AccountArrangementDTO()
        {
			// Country starts as an empty string while the other string fields start as null.
			this.Country = "";
        }

		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public override void Clear()
        {
            // The base class's fields are reset first, then this class's fields through their
            // setters.
            base.Clear();
			this.AccountNumber = "";
			this.Name = "";
			this.IBAN = "";
			this.Country = "";
			this.ClearingNumber = "";
			this.BIC = "";
			this.IsSynchronized = new bool();
			// new Guid() is Guid.Empty, so after Clear FinancialInstitutionId holds a value rather
			// than null and compares unequal to a null one.
			this.FinancialInstitutionId = new Guid();
			this.Balance = new decimal();
			this.Description = "";
			this.AccountType = "";
			// new DateTime() equals DateTime.MinValue, so if a cleared object is serialized,
			// OnSerializing marks this date as Utc.
			this.ReportDate = new DateTime();
			this.ISRReference = "";
			this.DtaId = "";
			this.AccountId = Guid.Empty;
			this.EditableInfo = BlockedInfo.None;
			this.Currency = String.Empty;
        }

		/// <summary>
        /// Copies data to this DTO from another DTO of the same type.
		/// </summary>
        /// <param name="otherAccountArrangementDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AccountArrangementDTO CopyFrom(AccountArrangementDTO otherAccountArrangementDTO)
        {
            // The base copy runs first, then each field here is assigned through its setter, so
            // only changed fields notify. Returns this for chaining.
            base.CopyFrom(otherAccountArrangementDTO);
			this.AccountNumber = otherAccountArrangementDTO.AccountNumber;
			this.Name = otherAccountArrangementDTO.Name;
			this.IBAN = otherAccountArrangementDTO.IBAN;
			this.Country = otherAccountArrangementDTO.Country;
			this.ClearingNumber = otherAccountArrangementDTO.ClearingNumber;
			this.BIC = otherAccountArrangementDTO.BIC;
			this.IsSynchronized = otherAccountArrangementDTO.IsSynchronized;
			this.FinancialInstitutionId = otherAccountArrangementDTO.FinancialInstitutionId;
			this.Balance = otherAccountArrangementDTO.Balance;
			this.Description = otherAccountArrangementDTO.Description;
			this.AccountType = otherAccountArrangementDTO.AccountType;
			this.ReportDate = otherAccountArrangementDTO.ReportDate;
			this.ISRReference = otherAccountArrangementDTO.ISRReference;
			this.DtaId = otherAccountArrangementDTO.DtaId;
			this.AccountId = otherAccountArrangementDTO.AccountId;
			this.EditableInfo = otherAccountArrangementDTO.EditableInfo;
			this.Currency = otherAccountArrangementDTO.Currency;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            AccountArrangementDTO other = obj as AccountArrangementDTO;
            if (other == null)
            {
                return false;
            }

            // base.Equals gets the original object, so the ArrangementDTO comparison runs on the
            // same instance that passed the type check above.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (!object.Equals(this.AccountNumber, other.AccountNumber))
            {
                return false;
            }

            if (!object.Equals(this.Name, other.Name))
            {
                return false;
            }

            if (!object.Equals(this.IBAN, other.IBAN))
            {
                return false;
            }

            if (!object.Equals(this.Country, other.Country))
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

            if (!this.IsSynchronized.Equals(other.IsSynchronized))
            {
                return false;
            }

            // Nullable Guid equality: two nulls are equal, and null is unequal to Guid.Empty.
            if (!this.FinancialInstitutionId.Equals(other.FinancialInstitutionId))
            {
                return false;
            }

            if (!this.Balance.Equals(other.Balance))
            {
                return false;
            }

            if (!object.Equals(this.Description, other.Description))
            {
                return false;
            }

            if (!object.Equals(this.AccountType, other.AccountType))
            {
                return false;
            }

            // DateTime.Equals compares ticks and ignores Kind, so the Utc marking set by
            // OnSerializing does not change the result.
            if (!this.ReportDate.Equals(other.ReportDate))
            {
                return false;
            }

            if (!object.Equals(this.ISRReference, other.ISRReference))
            {
                return false;
            }

            if (!object.Equals(this.DtaId, other.DtaId))
            {
                return false;
            }

            if (!this.AccountId.Equals(other.AccountId))
            {
                return false;
            }

            if (!this.EditableInfo.Equals(other.EditableInfo))
            {
                return false;
            }

            if (!object.Equals(this.Currency, other.Currency))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same multiply-by-397 and XOR scheme, seeded with the base hash. Null
            // strings and a null FinancialInstitutionId each add 0.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ (this.AccountNumber != null ? this.AccountNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.IBAN != null ? this.IBAN.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.Country != null ? this.Country.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.ClearingNumber != null ? this.ClearingNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.BIC != null ? this.BIC.GetHashCode() : 0);
            hash = (hash * 397) ^ this.IsSynchronized.GetHashCode();
            hash = (hash * 397) ^ this.FinancialInstitutionId.GetHashCode();
            hash = (hash * 397) ^ this.Balance.GetHashCode();
            hash = (hash * 397) ^ (this.Description != null ? this.Description.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.AccountType != null ? this.AccountType.GetHashCode() : 0);
            hash = (hash * 397) ^ this.ReportDate.GetHashCode();
            hash = (hash * 397) ^ (this.ISRReference != null ? this.ISRReference.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.DtaId != null ? this.DtaId.GetHashCode() : 0);
            hash = (hash * 397) ^ this.AccountId.GetHashCode();
            // Currency is compared in Equals but is not mixed in here. Objects that differ only in
            // Currency therefore hash alike, and equal objects still get equal hashes.
            hash = (hash * 397) ^ this.EditableInfo.GetHashCode();
            return hash;
        }
        #endregion
	}
}
