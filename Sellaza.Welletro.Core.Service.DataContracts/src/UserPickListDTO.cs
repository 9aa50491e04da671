/*
 * Carries a reduced user record: FirstName, LastName, Email, Description and Language, plus Id and
 * Name from the base class. Its setters notify only on change, as in UserDTO. It has no DateTime
 * members and declares no serialization callbacks. Clear, CopyFrom, Equals and GetHashCode each
 * cover exactly those seven members.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [DataContract]
    public class UserPickListDTO : NamedDTO
    {
        /// <summary>
        /// Each field stays null until set. Clear replaces it with "", which the setters and Equals
        /// treat as a different value.
        /// </summary>
        private string firstName;
        private string lastName;
        private string email;
        private string description;
        private string language;

        [DataMember(IsRequired = false)]
        public string FirstName
        {
            get { return firstName; }
            set
            {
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
        /// <summary>
        /// Resets through the setters, so only members that change notify. Afterwards every string
        /// property declared here holds "" and Id holds Guid.Empty.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            Name = "";
            FirstName = "";
            LastName = "";
            Email = "";
            Description = "";
            Language = "";

        }

        /// <summary>
        /// Copies the seven members through the setters and returns this. The argument must already
        /// be a UserPickListDTO, and a null argument throws NullReferenceException on the first
        /// read.
        /// </summary>
        public virtual UserPickListDTO CopyFrom(UserPickListDTO otherUserDTO)
        {
            Id = otherUserDTO.Id;
            Name = otherUserDTO.Name;
            FirstName = otherUserDTO.FirstName;
            LastName = otherUserDTO.LastName;
            Email = otherUserDTO.Email;
            Description = otherUserDTO.Description;
            Language = otherUserDTO.Language;
            return this;
        }

        /// <summary>
        /// Returns false at the first differing member. The as-cast rejects a UserDTO even when the
        /// names and email match, because UserDTO does not derive from this class.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var dtoToCheck = obj as UserPickListDTO;
            if (ReferenceEquals(dtoToCheck, null)) return false;

            if (!Equals(Id, dtoToCheck.Id)) return false;
            if (!Equals(Name, dtoToCheck.Name)) return false;
            if (!Equals(FirstName, dtoToCheck.FirstName)) return false;
            if (!Equals(LastName, dtoToCheck.LastName)) return false;
            if (!Equals(Email, dtoToCheck.Email)) return false;
            if (!Equals(Description, dtoToCheck.Description)) return false;
            if (!Equals(Language, dtoToCheck.Language)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Seeded with the base class hash; each member then folds in as hash * 397 XOR member
            // hash, with null strings adding 0. Example: a running value of 0 and a Name hash of 7
            // give 0 ^ 7 = 7.
            var computedHashCode = base.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ Id.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (FirstName != null ? FirstName.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (LastName != null ? LastName.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Email != null ? Email.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Language != null ? Language.GetHashCode() : 0);
            return computedHashCode;
        }    
    }
}
