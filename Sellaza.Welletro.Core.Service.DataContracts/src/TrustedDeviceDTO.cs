/*
 * Carries a trusted-device record across a data-contract boundary while reporting property
 * changes. Each property wraps a private field, and its setter stores the value and calls the base
 * class's NotifyPropertyChanged with the property name only when the value differs. The
 * OnSerializing and OnDeserialized callbacks mark the MinValue and MaxValue extremes of TrustedOn
 * and PinExpiryDate as UTC before writing and turn them back into the plain constants after
 * reading. Clear, CopyFrom, Equals and GetHashCode all work over one member set: Id and Name from
 * the base plus every property declared here.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [DataContract]
    public class TrustedDeviceDTO : NamedDTO
    {
        private bool isArchived;
        private bool isDeleted;
        private string description;
        private string type;
        private TrustState state;
        private DateTime trustedOn;
        private Guid user;
        private Guid? trustingUser;
        private string pin;
        private DateTime pinExpiryDate;

        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get { return isArchived; }
            set
            {
                // The inequality guard means that assigning the current value again raises no
                // notification, so Clear and CopyFrom notify only for members whose value actually
                // changes.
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
        public string Type
        {
            get { return type; }
            set
            {
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public TrustState State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    state = value;
                    NotifyPropertyChanged("State");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public DateTime TrustedOn
        {
            get { return trustedOn; }
            set
            {
                // DateTime == compares ticks only, so assigning the same instant with a different
                // Kind counts as unchanged and the stored Kind is kept.
                if (trustedOn != value)
                {
                    trustedOn = value;
                    NotifyPropertyChanged("TrustedOn");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid UserId
        {
            get { return user; }
            set
            {
                if (user != value)
                {
                    user = value;
                    NotifyPropertyChanged("UserId");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public Guid? TrustingUserId
        {
            get { return trustingUser; }
            set
            {
                // Notifies when exactly one side is null or both hold different Guids, and ignores
                // null to null and equal Guids. Example: null to Guid.Empty notifies because
                // HasValue goes from false to true.
                if ((trustingUser.HasValue != value.HasValue) || (trustingUser.HasValue && value.HasValue && trustingUser.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    trustingUser = value;
                    NotifyPropertyChanged("TrustingUserId");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Pin
        {
            get { return pin; }
            set
            {
                if (pin != value)
                {
                    pin = value;
                    NotifyPropertyChanged("Pin");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime PinExpiryDate
        {
            get { return pinExpiryDate; }
            set
            {
                if (pinExpiryDate != value)
                {
                    pinExpiryDate = value;
                    NotifyPropertyChanged("PinExpiryDate");
                }
            }
        }

        /// <summary>
        /// Runs before the serializer reads the members. The tests match MinValue or MaxValue by
        /// ticks whatever their Kind. The replacement keeps those ticks but sets Kind to Utc, so
        /// the extremes are written as UTC instead of being offset by a local time zone. The fields
        /// are assigned directly, so no notification fires, and the instance keeps the Utc Kind
        /// after serializing.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (trustedOn == DateTime.MinValue) { trustedOn = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc); };
            if (trustedOn == DateTime.MaxValue) { trustedOn = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc); };
            if (pinExpiryDate == DateTime.MinValue) { pinExpiryDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc); };
            if (pinExpiryDate == DateTime.MaxValue) { pinExpiryDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc); };
        }

        /// <summary>
        /// Runs after every member has been read and reverses the marking: a value with MinValue or
        /// MaxValue ticks is replaced by the plain constant, whose Kind is Unspecified. Example: a
        /// TrustedOn left at new DateTime() goes out as tick 0 with Kind Utc and comes back as
        /// DateTime.MinValue.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (trustedOn == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) { trustedOn = DateTime.MinValue; };
            if (trustedOn == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) { trustedOn = DateTime.MaxValue; };
            if (pinExpiryDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) { pinExpiryDate = DateTime.MinValue; };
            if (pinExpiryDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) { pinExpiryDate = DateTime.MaxValue; };
        }

        /// <summary>
        /// Resets through the setters, so only members that actually change raise a notification.
        /// Strings become "" rather than null, so a cleared instance is not Equal to a new one
        /// whose Description, Type and Pin are still null. TrustingUserId becomes Guid.Empty, which
        /// leaves its HasValue true.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            IsArchived = false;
            IsDeleted = false;
            Description = "";
            Type = "";
            Name = "";
            State = default(TrustState);
            TrustedOn = new DateTime();
            UserId = Guid.Empty;
            TrustingUserId = Guid.Empty;
            Pin = "";
            PinExpiryDate = new DateTime();
        }

        /// <summary>
        /// Assigns member by member through the setters and returns this, which allows new
        /// TrustedDeviceDTO().CopyFrom(source). A null argument throws NullReferenceException on
        /// the first read.
        /// </summary>
        public virtual TrustedDeviceDTO CopyFrom(TrustedDeviceDTO otherTrustedDeviceDTO)
        {
            Id = otherTrustedDeviceDTO.Id;
            IsArchived = otherTrustedDeviceDTO.IsArchived;
            IsDeleted = otherTrustedDeviceDTO.IsDeleted;
            Description = otherTrustedDeviceDTO.Description;
            Type = otherTrustedDeviceDTO.Type;
            Name = otherTrustedDeviceDTO.Name;
            State = otherTrustedDeviceDTO.State;
            TrustedOn = otherTrustedDeviceDTO.TrustedOn;
            UserId = otherTrustedDeviceDTO.UserId;
            TrustingUserId = otherTrustedDeviceDTO.TrustingUserId;
            Pin = otherTrustedDeviceDTO.Pin;
            PinExpiryDate = otherTrustedDeviceDTO.PinExpiryDate;
            return this;
        }

        /// <summary>
        /// Stops at the first member that differs. The static Equals treats two nulls as equal and
        /// compares strings by value. The as-cast lets a subclass instance through, and that
        /// instance is compared on these members alone. DateTime members compare by ticks, so Kind
        /// differences such as those left by OnSerializing do not matter.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var dtoToCheck = obj as TrustedDeviceDTO;
            if (ReferenceEquals(dtoToCheck, null)) return false;

            if (!Equals(Id, dtoToCheck.Id)) return false;
            if (!Equals(IsArchived, dtoToCheck.IsArchived)) return false;
            if (!Equals(IsDeleted, dtoToCheck.IsDeleted)) return false;
            if (!Equals(Description, dtoToCheck.Description)) return false;
            if (!Equals(Type, dtoToCheck.Type)) return false;
            if (!Equals(Name, dtoToCheck.Name)) return false;
            if (!Equals(State, dtoToCheck.State)) return false;
            if (!Equals(TrustedOn, dtoToCheck.TrustedOn)) return false;
            if (!Equals(UserId, dtoToCheck.UserId)) return false;
            if (!Equals(TrustingUserId, dtoToCheck.TrustingUserId)) return false;
            if (!Equals(Pin, dtoToCheck.Pin)) return false;
            if (!Equals(PinExpiryDate, dtoToCheck.PinExpiryDate)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next member's hash, wrapping on overflow
            // in the default unchecked context. Example: a running value of 1 and an Id hash of 5
            // give 397 ^ 5 = 392. Null strings contribute 0.
            var computedHashCode = base.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ Id.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsArchived.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ IsDeleted.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ State.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ TrustedOn.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ UserId.GetHashCode();
            // Nullable<Guid>.GetHashCode returns 0 when there is no value, so a null
            // TrustingUserId needs no separate check.
            computedHashCode = (computedHashCode * 397) ^ TrustingUserId.GetHashCode();
            computedHashCode = (computedHashCode * 397) ^ (Pin != null ? Pin.GetHashCode() : 0);
            computedHashCode = (computedHashCode * 397) ^ PinExpiryDate.GetHashCode();
            return computedHashCode;
        }
    }
}
