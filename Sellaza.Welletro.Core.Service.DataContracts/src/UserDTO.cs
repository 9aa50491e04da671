/*
 * Holds a user account record for transfer across a data-contract boundary. Each property setter
 * stores into its private field and calls NotifyPropertyChanged only when the value differs. The
 * OnSerializing and OnDeserialized callbacks handle the IsBlockedUntil, LastPasswordChange and
 * LastLogin dates, marking their MinValue and MaxValue as UTC before writing and restoring the
 * plain constants after reading. Clear, CopyFrom, Equals and GetHashCode each run over one fixed
 * member list that includes Id and Name from the base class but not PendingChangeRequests,
 * CreatedAt or ModifiedAt.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [DataContract]
    public class UserDTO : NamedDTO
    {
        private int pendingChangeRequests;
        private bool isArchived;
        private bool isDeleted;
        private string firstName;
        private string lastName;
        private string securityQuestion;
        private string securityAnswer;
        private string email;
        /// <summary>
        /// Unlike the other Guid fields, this one is nullable, so null and Guid.Empty are distinct
        /// states that the PostalAddressId setter and Equals tell apart.
        /// </summary>
        private Guid? postalAddress;
        private string description;
        private string language;
        private bool isSystemAdmin;
        private bool isSystemDefined;
        private bool isActive;
        private bool mustChangePasswordAtNextLogon;
        private Guid lastProcessedMandatorId;
        private int numberOfUnSuccessfulLogins;
        private bool isBlocked;
        /// <summary>
        /// isBlockedUntil, lastPasswordChange and lastLogin are the DateTime fields rewritten by
        /// the serialization callbacks. createdAt and modifiedAt are left as they are, whatever
        /// their Kind.
        /// </summary>
        private DateTime isBlockedUntil;
        private DateTime lastPasswordChange;
        private DateTime lastLogin;
        private DateTime createdAt;
        private DateTime modifiedAt;

        [DataMember(IsRequired = false)]
        public int PendingChangeRequests
        {
            get { return pendingChangeRequests; }
            set
            {
                if (pendingChangeRequests != value)
                {
                    pendingChangeRequests = value;
                    NotifyPropertyChanged("PendingChangeRequests");
                }
            }
        }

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

        [DataMember(IsRequired = false)]
        public string FirstName
        {
            get { return firstName; }
            set
            {
                // String == compares by value, so setting an equal string from another instance
                // raises nothing, while null and "" count as different and do notify.
                if (firstName != value)
                {
                    firstName = value;
                    NotifyPropertyChanged("FirstName");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string LastName
        {
            get { return lastName; }
            set
            {
                if (lastName != value)
                {
                    lastName = value;
                    NotifyPropertyChanged("LastName");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string SecurityQuestion
        {
            get { return securityQuestion; }
            set
            {
                if (securityQuestion != value)
                {
                    securityQuestion = value;
                    NotifyPropertyChanged("SecurityQuestion");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string SecurityAnswer
        {
            get { return securityAnswer; }
            set
            {
                if (securityAnswer != value)
                {
                    securityAnswer = value;
                    NotifyPropertyChanged("SecurityAnswer");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Email
        {
            get { return email; }
            set
            {
                if (email != value)
                {
                    email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid? PostalAddressId
        {
            get { return postalAddress; }
            set
            {
                // Notifies when exactly one side is null or the two Guids differ. Example: Clear
                // moving PostalAddressId from null to Guid.Empty notifies because HasValue changes
                // from false to true.
                if ((postalAddress.HasValue != value.HasValue) || (postalAddress.HasValue && value.HasValue && postalAddress.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    postalAddress = value;
                    NotifyPropertyChanged("PostalAddressId");
                }
            }
        }

        [DataMember(IsRequired=false)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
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
        [DataMember(IsRequired = false)]
        public bool IsSystemAdmin
        {
            get { return isSystemAdmin; }
            set
            {
                // IsSystemAdmin and IsSystemDefined are independent booleans; nothing here derives
                // one from the other or rejects any combination.
                if (isSystemAdmin != value)
                {
                    isSystemAdmin = value;
                    NotifyPropertyChanged("IsSystemAdmin");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public bool IsSystemDefined
        {
            get { return isSystemDefined; }
            set
            {
                if (isSystemDefined != value)
                {
                    isSystemDefined = value;
                    NotifyPropertyChanged("IsSystemDefined");
                }
            }
        }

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

        [DataMember(IsRequired = false)]
        public bool MustChangePasswordAtNextLogon
        {
            get { return mustChangePasswordAtNextLogon; }
            set
            {
                // This flag is not linked to LastPasswordChange, so setting either one leaves the
                // other as it was.
                if (mustChangePasswordAtNextLogon != value)
                {
                    mustChangePasswordAtNextLogon = value;
                    NotifyPropertyChanged("MustChangePasswordAtNextLogon");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid LastProcessedMandatorId
        {
            get { return lastProcessedMandatorId; }
            set
            {
                // Clear sets this to new Guid(), which equals Guid.Empty, so a cleared user
                // carries the empty Guid here.
                if (lastProcessedMandatorId != value)
                {
                    lastProcessedMandatorId = value;
                    NotifyPropertyChanged("LastProcessedMandatorId");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public int NumberOfUnSuccessfulLogins
        {
            get { return numberOfUnSuccessfulLogins; }
            set
            {
                // No range check applies: any int, negative included, is stored and notified as
                // given.
                if (numberOfUnSuccessfulLogins != value)
                {
                    numberOfUnSuccessfulLogins = value;
                    NotifyPropertyChanged("NumberOfUnSuccessfulLogins");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public bool IsBlocked
        {
            get { return isBlocked; }
            set
            {
                // IsBlocked is not tied to IsBlockedUntil or to the login counter, so setting one
                // leaves the others unchanged.
                if (isBlocked != value)
                {
                    isBlocked = value;
                    NotifyPropertyChanged("IsBlocked");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public DateTime IsBlockedUntil
        {
            get { return isBlockedUntil; }
            set
            {
                // DateTime == ignores Kind and compares ticks, so a Utc value and an Unspecified
                // value for the same instant count as equal here and the stored Kind is kept.
                if (isBlockedUntil != value)
                {
                    isBlockedUntil = value;
                    NotifyPropertyChanged("IsBlockedUntil");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime LastPasswordChange
        {
            get { return lastPasswordChange; }
            set
            {
                if (lastPasswordChange != value)
                {
                    lastPasswordChange = value;
                    NotifyPropertyChanged("LastPasswordChange");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime LastLogin
        {
            get { return lastLogin; }
            set
            {
                if (lastLogin != value)
                {
                    lastLogin = value;
                    NotifyPropertyChanged("LastLogin");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime CreatedAt
        {
            get { return createdAt; }
            set
            {
                // CreatedAt and ModifiedAt are serialized like the other members, but the
                // callbacks below do not rewrite them, and Clear, CopyFrom, Equals and GetHashCode
                // leave them out.
                if (createdAt != value)
                {
                    createdAt = value;
                    NotifyPropertyChanged("CreatedAt");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime ModifiedAt
        {
            get { return modifiedAt; }
            set
            {
                if (modifiedAt != value)
                {
                    modifiedAt = value;
                    NotifyPropertyChanged("ModifiedAt");
                }
            }
        }

        /// <summary>
        /// Runs before the serializer reads the members. A field equal to MinValue or MaxValue by
        /// ticks gets the same ticks with Kind Utc, so the extremes are written as UTC rather than
        /// shifted by a local offset. Example: LastLogin left at new DateTime() becomes tick 0 with
        /// Kind Utc. The fields are assigned directly, so no notification fires, and the sending
        /// instance keeps the Utc Kind afterwards.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (isBlockedUntil == DateTime.MinValue) { isBlockedUntil = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc); };
            if (isBlockedUntil == DateTime.MaxValue) { isBlockedUntil = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc); };
            if (lastPasswordChange == DateTime.MinValue) { lastPasswordChange = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc); };
            if (lastPasswordChange == DateTime.MaxValue) { lastPasswordChange = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc); };
            if (lastLogin == DateTime.MinValue) { lastLogin = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc); };
            if (lastLogin == DateTime.MaxValue) { lastLogin = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc); };
        }

        /// <summary>
        /// Runs once every member has been read. A field whose ticks equal MinValue or MaxValue is
        /// replaced with the plain constant, whose Kind is Unspecified, so the tick-0 Utc LastLogin
        /// from the example above ends as DateTime.MinValue. Because the test compares ticks only,
        /// an incoming extreme is normalized whatever Kind it arrived with.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (isBlockedUntil == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) { isBlockedUntil = DateTime.MinValue; };
            if (isBlockedUntil == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) { isBlockedUntil = DateTime.MaxValue; };
            if (lastPasswordChange == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) { lastPasswordChange = DateTime.MinValue; };
            if (lastPasswordChange == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) { lastPasswordChange = DateTime.MaxValue; };
            if (lastLogin == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) { lastLogin = DateTime.MinValue; };
            if (lastLogin == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) { lastLogin = DateTime.MaxValue; };
        }

        /// <summary>
        /// Resets through the setters, so notifications fire only for members whose value changes.
        /// Strings become "" and PostalAddressId becomes Guid.Empty rather than null, so a cleared
        /// instance does not Equal a newly constructed one whose strings and PostalAddressId are
        /// still null.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            IsArchived = false;
            IsDeleted = false;
            Name = "";
            FirstName = "";
            LastName = "";
            SecurityQuestion = "";
            SecurityAnswer = "";
            Email = "";
            PostalAddressId = Guid.Empty;
            Description = "";
            Language = "";
            IsSystemAdmin = false;
            IsSystemDefined = false;
            IsActive = false;
            MustChangePasswordAtNextLogon = false;
            LastProcessedMandatorId = new Guid();
            NumberOfUnSuccessfulLogins = 0;
            IsBlocked = false; 
            IsBlockedUntil = new DateTime();
            LastPasswordChange = new DateTime();          
            LastLogin = new DateTime();
        }

        /// <summary>
        /// Copies through the setters, so the target notifies for each member that differs from the
        /// source, and returns this for chaining. A null source throws NullReferenceException on
        /// its first read. Strings are copied as references, but strings are immutable, so a later
        /// assignment on either instance does not affect the other.
        /// </summary>
        public virtual UserDTO CopyFrom(UserDTO otherUserDTO)
        {
            Id = otherUserDTO.Id;
            IsArchived = otherUserDTO.IsArchived;
            IsDeleted = otherUserDTO.IsDeleted;
            Name = otherUserDTO.Name;
            FirstName = otherUserDTO.FirstName;
            LastName = otherUserDTO.LastName;
            SecurityQuestion = otherUserDTO.SecurityQuestion;
            SecurityAnswer = otherUserDTO.SecurityAnswer;
            Email = otherUserDTO.Email;
            PostalAddressId = otherUserDTO.PostalAddressId;
            Description = otherUserDTO.Description;
            Language = otherUserDTO.Language;
            IsSystemAdmin = otherUserDTO.IsSystemAdmin;
            IsSystemDefined = otherUserDTO.IsSystemDefined;
            IsActive = otherUserDTO.IsActive;
            MustChangePasswordAtNextLogon = otherUserDTO.MustChangePasswordAtNextLogon;
            LastProcessedMandatorId = otherUserDTO.LastProcessedMandatorId;
            NumberOfUnSuccessfulLogins = otherUserDTO.NumberOfUnSuccessfulLogins;
            IsBlocked = otherUserDTO.IsBlocked;
            IsBlockedUntil = otherUserDTO.IsBlockedUntil;
            LastPasswordChange = otherUserDTO.LastPasswordChange;
            LastLogin = otherUserDTO.LastLogin;
            return this;
        }

        /// <summary>
        /// Short-circuits on the first differing member, in the order listed. The as-cast lets any
        /// subclass instance through and compares it on these members alone. The static Equals
        /// treats two nulls as equal and compares strings ordinally. It compares DateTimes by
        /// ticks, so Kind changes from OnSerializing do not break equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var dtoToCheck = obj as UserDTO;
            if (ReferenceEquals(dtoToCheck, null)) return false;

            if (!Equals(Id, dtoToCheck.Id)) return false;
            if (!Equals(IsArchived, dtoToCheck.IsArchived)) return false;
            if (!Equals(IsDeleted, dtoToCheck.IsDeleted)) return false;
            if (!Equals(Name, dtoToCheck.Name)) return false;
            if (!Equals(FirstName, dtoToCheck.FirstName)) return false;
            if (!Equals(LastName, dtoToCheck.LastName)) return false;
            if (!Equals(SecurityQuestion, dtoToCheck.SecurityQuestion)) return false;
            if (!Equals(SecurityAnswer, dtoToCheck.SecurityAnswer)) return false;
            if (!Equals(Email, dtoToCheck.Email)) return false;
            if (!Equals(PostalAddressId, dtoToCheck.PostalAddressId)) return false;
            if (!Equals(Description, dtoToCheck.Description)) return false;
            if (!Equals(Language, dtoToCheck.Language)) return false;
            if (!Equals(IsSystemAdmin, dtoToCheck.IsSystemAdmin)) return false;
            if (!Equals(IsSystemDefined, dtoToCheck.IsSystemDefined)) return false;
            if (!Equals(IsActive, dtoToCheck.IsActive)) return false;
            if (!Equals(MustChangePasswordAtNextLogon, dtoToCheck.MustChangePasswordAtNextLogon)) return false;
            if (!Equals(LastProcessedMandatorId, dtoToCheck.LastProcessedMandatorId)) return false;
            if (!Equals(NumberOfUnSuccessfulLogins, dtoToCheck.NumberOfUnSuccessfulLogins)) return false;
            if (!Equals(IsBlocked, dtoToCheck.IsBlocked)) return false;
            if (!Equals(IsBlockedUntil, dtoToCheck.IsBlockedUntil)) return false;
            if (!Equals(LastPasswordChange, dtoToCheck.LastPasswordChange)) return false;
            if (!Equals(LastLogin, dtoToCheck.LastLogin)) return false;            

            return true;
        }

        public override int GetHashCode()
        {
            // Folds the members in the same order as Equals, starting from the base class hash;
            // each step is hash * 397 XOR member hash, wrapping on overflow in the default
            // unchecked context. Example: a running value of 2 and an IsArchived of true, whose
            // hash is 1, give 794 ^ 1 = 795. Null strings add 0.
            var computedHashCode = base.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ Id.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsArchived.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsDeleted.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (FirstName != null ? FirstName.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (LastName != null ? LastName.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (SecurityQuestion != null ? SecurityQuestion.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (SecurityAnswer != null ? SecurityAnswer.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Email != null ? Email.GetHashCode() : 0);
            // A null PostalAddressId and Guid.Empty both hash to 0, so the two collide at this
            // step although Equals tells them apart; only equal objects are required to share a
            // hash.
            computedHashCode = (computedHashCode * 397) ^ PostalAddressId.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Language != null ? Language.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ IsSystemAdmin.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsSystemDefined.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsActive.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ MustChangePasswordAtNextLogon.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ LastProcessedMandatorId.GetHashCode();
            // An int hashes to itself, so a count of 3 contributes 3 at this step.
            computedHashCode = (computedHashCode * 397) ^ NumberOfUnSuccessfulLogins.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsBlocked.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsBlockedUntil.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ LastPasswordChange.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ LastLogin.GetHashCode();
            return computedHashCode;
       }      
    }
}
