/*
 * Holds the master record of one financial institution as a data contract on top of the Id
 * inherited from IdDTO. The record carries a group Guid, several numeric identifiers, names,
 * address and contact strings, and active, archived and deleted flags. Each setter stores the
 * value and calls NotifyPropertyChanged with the property's name only when the value differs from
 * the stored one. Clear, CopyFrom, Equals and GetHashCode each list the same twenty-five members
 * in the same order, so adding a member means touching all four.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class FinancialInstitutionDTO : IdDTO
    {
        #region Local members for properties
        private bool isArchived;
        private bool isDeleted;
        /// <summary>
        /// Backs FinancialInstitutionGroupId; the field and property names differ, and the
        /// notification uses the property name.
        /// </summary>
        private Guid financialInstitutionGroup;
        private string bCNumber;
        /// <summary>
        /// The int members default to 0 and are not nullable, so a stored 0 cannot be told apart
        /// from a value that was never set. The string members stay null until something assigns
        /// them.
        /// </summary>
        private int filialId;
        private string newBCNumber;
        private int sICNumber;
        private int headquarters;
        private int sIC;
        private int euroSIC;
        private string language;
        private string shortName;
        private string longName;
        private string domizil;
        private string postAddress;
        private string zipCode;
        private string place;
        private string telephoneNumber;
        private string faxNumber;
        private string prefix;
        private string country;
        private string postAccount;
        private string bIC;
        private bool isActive;
        #endregion
        #region Properties
        /// <summary>
        /// Only ShortName and LongName are marked IsRequired in this contract. Every other member
        /// may be absent from a message and then keeps its field default.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get { return isArchived; }
            set
            {
                if (isArchived != value)
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set
            {
                if (isDeleted != value)
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        /// <summary>
        /// When omitted from a message this stays Guid.Empty, the same value Clear assigns.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid FinancialInstitutionGroupId
        {
            get { return financialInstitutionGroup; }
            set
            {
                if (financialInstitutionGroup != value)
                {
                    financialInstitutionGroup = value;
                    NotifyPropertyChanged("FinancialInstitutionGroupId");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string BCNumber
        {
            get { return bCNumber; }
            set
            {
                // String != compares contents ordinally. Assigning an equal string from another
                // instance therefore fires no notification, while changing null to String.Empty
                // does fire one.
                if (bCNumber != value)
                {
                    bCNumber = value;
                    NotifyPropertyChanged("BCNumber");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public int FilialId
        {
            get { return filialId; }
            set
            {
                if (filialId != value)
                {
                    filialId = value;
                    NotifyPropertyChanged("FilialId");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string NewBCNumber
        {
            get { return newBCNumber; }
            set
            {
                if (newBCNumber != value)
                {
                    newBCNumber = value;
                    NotifyPropertyChanged("NewBCNumber");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public int SICNumber
        {
            get { return sICNumber; }
            set
            {
                if (sICNumber != value)
                {
                    sICNumber = value;
                    NotifyPropertyChanged("SICNumber");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public int Headquarters
        {
            get { return headquarters; }
            set
            {
                if (headquarters != value)
                {
                    headquarters = value;
                    NotifyPropertyChanged("Headquarters");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public int SIC
        {
            get { return sIC; }
            set
            {
                if (sIC != value)
                {
                    sIC = value;
                    NotifyPropertyChanged("SIC");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public int EuroSIC
        {
            get { return euroSIC; }
            set
            {
                if (euroSIC != value)
                {
                    euroSIC = value;
                    NotifyPropertyChanged("EuroSIC");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string Language
        {
            get { return language; }
            set
            {
                if (language != value)
                {
                    language = value;
                    NotifyPropertyChanged("Language");
                }
            }
        }
        /// <summary>
        /// Marked IsRequired, so a message lacking this element makes DataContractSerializer throw
        /// a SerializationException. An element that is present but empty or nil is accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShortName
        {
            get { return shortName; }
            set
            {
                if (shortName != value)
                {
                    shortName = value;
                    NotifyPropertyChanged("ShortName");
                }
            }
        }
        /// <summary>
        /// Required in the same way as ShortName; both must appear in every serialized message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LongName
        {
            get { return longName; }
            set
            {
                if (longName != value)
                {
                    longName = value;
                    NotifyPropertyChanged("LongName");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string Domizil
        {
            get { return domizil; }
            set
            {
                if (domizil != value)
                {
                    domizil = value;
                    NotifyPropertyChanged("Domizil");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string PostAddress
        {
            get { return postAddress; }
            set
            {
                if (postAddress != value)
                {
                    postAddress = value;
                    NotifyPropertyChanged("PostAddress");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string ZipCode
        {
            get { return zipCode; }
            set
            {
                if (zipCode != value)
                {
                    zipCode = value;
                    NotifyPropertyChanged("ZipCode");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string Place
        {
            get { return place; }
            set
            {
                if (place != value)
                {
                    place = value;
                    NotifyPropertyChanged("Place");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string TelephoneNumber
        {
            get { return telephoneNumber; }
            set
            {
                if (telephoneNumber != value)
                {
                    telephoneNumber = value;
                    NotifyPropertyChanged("TelephoneNumber");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string FaxNumber
        {
            get { return faxNumber; }
            set
            {
                if (faxNumber != value)
                {
                    faxNumber = value;
                    NotifyPropertyChanged("FaxNumber");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string Prefix
        {
            get { return prefix; }
            set
            {
                if (prefix != value)
                {
                    prefix = value;
                    NotifyPropertyChanged("Prefix");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string Country
        {
            get { return country; }
            set
            {
                if (country != value)
                {
                    country = value;
                    NotifyPropertyChanged("Country");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string PostAccount
        {
            get { return postAccount; }
            set
            {
                if (postAccount != value)
                {
                    postAccount = value;
                    NotifyPropertyChanged("PostAccount");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public string BIC
        {
            get { return bIC; }
            set
            {
                if (bIC != value)
                {
                    bIC = value;
                    NotifyPropertyChanged("BIC");
                }
            }
        }
        /// <summary>
        /// Unlike the other flags in this class, this one has no ordering or dependency on
        /// IsArchived or IsDeleted; the three are stored and compared independently.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        #endregion
        /// <summary>
        /// Assigns through the setters, so each member that was not already at its reset value
        /// fires one notification. new Guid() equals Guid.Empty, so Id and
        /// FinancialInstitutionGroupId end up the same. Strings are set to String.Empty, never
        /// null. As a result, a cleared instance compares unequal to a freshly constructed one
        /// whose strings are still null.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            IsArchived = false;
            IsDeleted = false;
            FinancialInstitutionGroupId = Guid.Empty;
            BCNumber = String.Empty;
            FilialId = 0;
            NewBCNumber = String.Empty;
            SICNumber = 0;
            Headquarters = 0;
            SIC = 0;
            EuroSIC = 0;
            Language = String.Empty;
            ShortName = String.Empty;
            LongName = String.Empty;
            Domizil = String.Empty;
            PostAddress = String.Empty;
            ZipCode = String.Empty;
            Place = String.Empty;
            TelephoneNumber = String.Empty;
            FaxNumber = String.Empty;
            Prefix = String.Empty;
            Country = String.Empty;
            PostAccount = String.Empty;
            BIC = String.Empty;
            IsActive = false;
        }
        /// <summary>
        /// Copies every member through the setters, so only members whose values differ raise
        /// notifications, and returns this so a call can be chained. A null argument throws
        /// NullReferenceException on the first read. String references are shared, but strings are
        /// immutable, so neither object can alter the other's text.
        /// </summary>
        public virtual FinancialInstitutionDTO CopyFrom(FinancialInstitutionDTO otherFinancialInstitutionDTO)
        {
            Id = otherFinancialInstitutionDTO.Id;
            IsArchived = otherFinancialInstitutionDTO.IsArchived;
            IsDeleted = otherFinancialInstitutionDTO.IsDeleted;
            FinancialInstitutionGroupId = otherFinancialInstitutionDTO.FinancialInstitutionGroupId;
            BCNumber = otherFinancialInstitutionDTO.BCNumber;
            FilialId = otherFinancialInstitutionDTO.FilialId;
            NewBCNumber = otherFinancialInstitutionDTO.NewBCNumber;
            SICNumber = otherFinancialInstitutionDTO.SICNumber;
            Headquarters = otherFinancialInstitutionDTO.Headquarters;
            SIC = otherFinancialInstitutionDTO.SIC;
            EuroSIC = otherFinancialInstitutionDTO.EuroSIC;
            Language = otherFinancialInstitutionDTO.Language;
            ShortName = otherFinancialInstitutionDTO.ShortName;
            LongName = otherFinancialInstitutionDTO.LongName;
            Domizil = otherFinancialInstitutionDTO.Domizil;
            PostAddress = otherFinancialInstitutionDTO.PostAddress;
            ZipCode = otherFinancialInstitutionDTO.ZipCode;
            Place = otherFinancialInstitutionDTO.Place;
            TelephoneNumber = otherFinancialInstitutionDTO.TelephoneNumber;
            FaxNumber = otherFinancialInstitutionDTO.FaxNumber;
            Prefix = otherFinancialInstitutionDTO.Prefix;
            Country = otherFinancialInstitutionDTO.Country;
            PostAccount = otherFinancialInstitutionDTO.PostAccount;
            BIC = otherFinancialInstitutionDTO.BIC;
            IsActive = otherFinancialInstitutionDTO.IsActive;
            return this;
        }
        /// <summary>
        /// A reference match returns true at once. Otherwise the argument must cast to this type,
        /// and then every member is compared with Object.Equals, returning false at the first
        /// difference. Strings are matched ordinally and case-sensitively, so "Zürich" and "ZÜRICH"
        /// differ, and null differs from String.Empty. Ints, bools and Guids compare by value after
        /// boxing. An instance of a derived class passes the cast and is compared on these members
        /// only.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            FinancialInstitutionDTO other = obj as FinancialInstitutionDTO;
            if (other == null) return false;
            if (!Object.Equals(Id, other.Id)) return false;
            if (!Object.Equals(IsArchived, other.IsArchived)) return false;
            if (!Object.Equals(IsDeleted, other.IsDeleted)) return false;
            if (!Object.Equals(FinancialInstitutionGroupId, other.FinancialInstitutionGroupId)) return false;
            if (!Object.Equals(BCNumber, other.BCNumber)) return false;
            if (!Object.Equals(FilialId, other.FilialId)) return false;
            if (!Object.Equals(NewBCNumber, other.NewBCNumber)) return false;
            if (!Object.Equals(SICNumber, other.SICNumber)) return false;
            if (!Object.Equals(Headquarters, other.Headquarters)) return false;
            if (!Object.Equals(SIC, other.SIC)) return false;
            if (!Object.Equals(EuroSIC, other.EuroSIC)) return false;
            if (!Object.Equals(Language, other.Language)) return false;
            if (!Object.Equals(ShortName, other.ShortName)) return false;
            if (!Object.Equals(LongName, other.LongName)) return false;
            if (!Object.Equals(Domizil, other.Domizil)) return false;
            if (!Object.Equals(PostAddress, other.PostAddress)) return false;
            if (!Object.Equals(ZipCode, other.ZipCode)) return false;
            if (!Object.Equals(Place, other.Place)) return false;
            if (!Object.Equals(TelephoneNumber, other.TelephoneNumber)) return false;
            if (!Object.Equals(FaxNumber, other.FaxNumber)) return false;
            if (!Object.Equals(Prefix, other.Prefix)) return false;
            if (!Object.Equals(Country, other.Country)) return false;
            if (!Object.Equals(PostAccount, other.PostAccount)) return false;
            if (!Object.Equals(BIC, other.BIC)) return false;
            if (!Object.Equals(IsActive, other.IsActive)) return false;
            return true;
        }
        /// <summary>
        /// Seeds with the base class hash, then folds in each member in the order Equals uses:
        /// multiply the running value by 397 and XOR the member's hash. Bool hashes are 1 for true
        /// and 0 for false, so a running value of 2 followed by IsArchived true gives 2*397 = 794,
        /// and 794 ^ 1 = 795. Null strings add 0. The multiplication wraps on overflow under the
        /// default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ Id.GetHashCode();
            hashCode = (hashCode * 397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode * 397) ^ FinancialInstitutionGroupId.GetHashCode();
            hashCode = (hashCode * 397) ^ (BCNumber != null ? BCNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ FilialId.GetHashCode();
            hashCode = (hashCode * 397) ^ (NewBCNumber != null ? NewBCNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ SICNumber.GetHashCode();
            hashCode = (hashCode * 397) ^ Headquarters.GetHashCode();
            hashCode = (hashCode * 397) ^ SIC.GetHashCode();
            hashCode = (hashCode * 397) ^ EuroSIC.GetHashCode();
            hashCode = (hashCode * 397) ^ (Language != null ? Language.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (LongName != null ? LongName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Domizil != null ? Domizil.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (PostAddress != null ? PostAddress.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ZipCode != null ? ZipCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Place != null ? Place.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (TelephoneNumber != null ? TelephoneNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (FaxNumber != null ? FaxNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Prefix != null ? Prefix.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Country != null ? Country.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (PostAccount != null ? PostAccount.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (BIC != null ? BIC.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
            return hashCode;
        }
    }
}
