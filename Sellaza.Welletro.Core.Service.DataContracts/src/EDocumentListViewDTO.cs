using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Represents a business entity for a e document.
    /// </summary>
    [DataContract]
    public class EDocumentListViewDTO : IdDTO
    {
        private DateTime creationDate;

        /// <summary>
        /// The financial institution name
        /// </summary>
        private string financialInstitutionName;

        /// <summary>
        /// The iban
        /// </summary>
        private string iban;

        /// <summary>
        /// The account name
        /// </summary>
        private string accountName;

        /// <summary>
        /// The account number
        /// </summary>
        private string accountNumber;

        /// <summary>
        /// The subject
        /// </summary>
        private string subject;

        /// <summary>
        /// The imported at
        /// </summary>
        private DateTime importedAt;

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        /// <value>The creation date.</value>
        [DataMember(IsRequired = false)]
        public DateTime CreationDate
        {
            get => creationDate;
            set
            {
                if (creationDate != value)
                {
                    creationDate = value;
                    this.NotifyPropertyChanged(nameof(CreationDate));
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the financial institution.
        /// </summary>
        /// <value>The name of the financial institution.</value>
        [DataMember(IsRequired = false)]
        public string FinancialInstitutionName
        {
            get => financialInstitutionName;
            set
            {
                if (financialInstitutionName != value)
                {
                    financialInstitutionName = value;
                    this.NotifyPropertyChanged(nameof(FinancialInstitutionName));
                }
            }
        }

        /// <summary>
        /// Gets or sets the iban.
        /// </summary>
        /// <value>The iban.</value>
        [DataMember(IsRequired = false)]
        public string IBAN
        {
            get => iban;
            set
            {
                if (iban != value)
                {
                    iban = value;
                    this.NotifyPropertyChanged(nameof(IBAN));
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the account.
        /// </summary>
        /// <value>The name of the account.</value>
        [DataMember(IsRequired = false)]
        public string AccountName
        {
            get => accountName;
            set
            {
                if (accountName != value)
                {
                    accountName = value;
                    this.NotifyPropertyChanged(nameof(AccountName));
                }
            }
        }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        [DataMember(IsRequired = false)]
        public string AccountNumber
        {
            get => accountNumber;
            set
            {
                if (accountNumber != value)
                {
                    accountNumber = value;
                    this.NotifyPropertyChanged(nameof(AccountNumber));
                }
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        [DataMember(IsRequired = false)]
        public string Subject
        {
            get => subject;
            set
            {
                if (subject != value)
                {
                    subject = value;
                    this.NotifyPropertyChanged(nameof(Subject));
                }
            }
        }

        /// <summary>
        /// Gets or sets the imported at.
        /// </summary>
        /// <value>The imported at.</value>
        [DataMember(IsRequired = false)]
        public DateTime ImportedAt
        {
            get => importedAt;
            set
            {
                if (importedAt != value)
                {
                    importedAt = value;
                    this.NotifyPropertyChanged(nameof(ImportedAt));
                }
            }
        }

        #region ISerializable serialization/deserialization
        /// <summary>
        /// Called when [serializing]. Serializes <see cref="creationDate"/>
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // Only creationDate gets the sentinel re-tagging. ImportedAt is written unchanged.
            if (creationDate == DateTime.MinValue)
                creationDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (creationDate == DateTime.MaxValue)
                creationDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Called when [deserializing]. Deserializes <see cref="creationDate" />
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // This restores the plain MinValue or MaxValue that OnSerializing tagged as Utc, so
            // equality checks against the constants still hold.
            if (creationDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local))
                creationDate = DateTime.MinValue;
            else if (creationDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Local))
                creationDate = DateTime.MaxValue;
        }
        #endregion ISerializable serialization/deserialization

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
            // AccountName is not reset here, so it keeps its value after Clear.
            Id = new Guid();
            CreationDate = new DateTime();
            // Strings are reset to empty rather than null. A cleared instance is therefore not
            // equal to a newly constructed one, whose strings are null.
            FinancialInstitutionName = string.Empty;
            IBAN = string.Empty;
            AccountNumber = string.Empty;
            Subject = string.Empty;
            ImportedAt = new DateTime();
        }

        /// <summary>
        /// Copies the values from another <see cref="EDocumentListViewDTO" />.
        /// </summary>
        /// <param name="otherEDocumentListViewDTO">The other e document list view dto.</param>
        /// <returns>
        /// the instance for the <see cref="EDocumentListViewDTO" />.
        /// </returns>
        public virtual EDocumentListViewDTO CopyFrom(EDocumentListViewDTO otherEDocumentListViewDTO)
        {
            // This throws NullReferenceException when the source is null.
            Id = otherEDocumentListViewDTO.Id;
            CreationDate = otherEDocumentListViewDTO.CreationDate;
            FinancialInstitutionName = otherEDocumentListViewDTO.FinancialInstitutionName;
            IBAN = otherEDocumentListViewDTO.IBAN;
            AccountName = otherEDocumentListViewDTO.AccountName;
            AccountNumber = otherEDocumentListViewDTO.AccountNumber;
            Subject = otherEDocumentListViewDTO.Subject;
            ImportedAt = otherEDocumentListViewDTO.ImportedAt;
            return this;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Identity is checked first so the field comparisons can be skipped when both sides
            // are the same object.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is EDocumentListViewDTO other))
            {
                return false;
            }

            // Equality also requires base.Equals, so the base type's own equality logic applies as
            // well. AccountName is not compared.
            return base.Equals(obj) && Equals(Id, other.Id) && Equals(CreationDate, other.CreationDate) && Equals(FinancialInstitutionName, other.FinancialInstitutionName) && Equals(IBAN, other.IBAN) && Equals(AccountNumber, other.AccountNumber) && Equals(Subject, other.Subject) && Equals(ImportedAt, other.ImportedAt);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        // ReSharper disable once NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {         
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            var hashCode = base.GetHashCode();
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ Id.GetHashCode();
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ CreationDate.GetHashCode();
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ (FinancialInstitutionName != null ? FinancialInstitutionName.GetHashCode() : 0);
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ (IBAN != null ? IBAN.GetHashCode() : 0);
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ (AccountNumber != null ? AccountNumber.GetHashCode() : 0);
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ (Subject != null ? Subject.GetHashCode() : 0);
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ ImportedAt.GetHashCode();
            // The 397 multiply-and-XOR chain folds the same members that Equals compares. Changing
            // any of them after the object is placed in a hash set or dictionary stops it from
            // being found.
            return hashCode;
        }
    }
}
