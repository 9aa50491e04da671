using System;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe a booking movement.
    /// </summary>
    [DataContract]
    public class MovementDTO : IdDTO
    {
        #region Private fields

        /// <summary>
        /// Field names differ from the property names (accountingUnit, transaction) because only
        /// the public properties carry DataMember, so these names never reach the wire.
        /// </summary>
        private bool isArchived;
        private bool isDeleted;
        private BookingLifecycleStates lifecycleState;
        private DateTime? bookingDate;
        private DateTime createdAt;
        private DateTime? valueDate;
        private decimal amount;
        private Guid accountingUnit;
        private string bookingText;
        private Guid? transaction;
        private bool isSalaryMovement;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether the entity is archived.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchived;
            }
            set
            {
                // The event fires only on a real change, so setting the same value again stays
                // silent. This also holds for Clear and CopyFrom, which go through the setters.
                if (this.isArchived != value)
                {
                    this.isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entity is deleted.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return this.isDeleted;
            }
            set
            {
                if (this.isDeleted != value)
                {
                    this.isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the lifecycle state of the entity.
        /// </summary>
        [DataMember(IsRequired = false)]
        public BookingLifecycleStates LifecycleState
        {
            get
            {
                return this.lifecycleState;
            }
            set
            {
                if (this.lifecycleState != value)
                {
                    this.lifecycleState = value;
                    NotifyPropertyChanged("LifecycleState");
                }
            }
        }

        /// <summary>
        /// Gets or sets the bookingdate for this entity.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime? BookingDate
        {
            get
            {
                return this.bookingDate;
            }

            set
            {
                // Nullable comparison: null to null counts as equal and null to a date counts as
                // different, so clearing a set date raises the event.
                if (this.bookingDate != value)
                {
                    this.bookingDate = value;
                    NotifyPropertyChanged("BookingDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the timestamp indicating when the entity was created.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime CreatedAt
        {
            get
            {
                return this.createdAt;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so moving the same
                // instant from Local to Utc raises no event.
                if (this.createdAt != value)
                {
                    this.createdAt = value;
                    NotifyPropertyChanged("CreatedAt");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value date for this entity.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime? ValueDate
        {
            get
            {
                return this.valueDate;
            }

            set
            {
                if (this.valueDate != value)
                {
                    this.valueDate = value;
                    NotifyPropertyChanged("ValueDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the amount of the movement.
        /// </summary>
        [DataMember(IsRequired = false)]
        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                // Decimal equality ignores scale, so 1.0 and 1.00 count as equal and raise no
                // event.
                if (this.amount != value)
                {
                    this.amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// Gets or sets the id of the accounting unit key of this entity without loading the associated accounting unit.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid AccountingUnitId
        {
            get
            {
                return this.accountingUnit;
            }

            set
            {
                if (this.accountingUnit != value)
                {
                    this.accountingUnit = value;
                    NotifyPropertyChanged("AccountingUnitId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the bookingtext of this entity.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BookingText
        {
            get
            {
                return this.bookingText;
            }
            set
            {
                // String != compares by value and ordinal, so a case-only change such as "abc" to
                // "ABC" does raise the event.
                if (this.bookingText != value)
                {
                    this.bookingText = value;
                    NotifyPropertyChanged("BookingText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the id of the transaction key of this entity without loading the associated transaction.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? TransactionId
        {
            get
            {
                return this.transaction;
            }

            set
            {
                if (this.transaction != value)
                {
                    this.transaction = value;
                    NotifyPropertyChanged("TransactionId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that this entity is the result of a salary movement.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsSalaryMovement
        {
            get
            {
                return this.isSalaryMovement;
            }
            set
            {
                if (this.isSalaryMovement != value)
                {
                    this.isSalaryMovement = value;
                    NotifyPropertyChanged("IsSalaryMovement");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Is executed before a serialization.
        /// </summary>
        /// <param name="context">Specifies the source and destination for serialized streams.</param>
        /// <remarks>
        /// Workaround for non jurisdiction aware database contexts. In this case the value DateTime.MinValue is not serialized correctly by DataContractSerializer.
        /// </remarks>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // Null dates are left alone. Only the two extreme values are rewritten, and a
            // bookingDate that is neither is not touched.
            if (this.bookingDate.HasValue)
            {
                // The == test ignores Kind, so it matches MinValue ticks whether the value is
                // Unspecified, Local or Utc. All three become the Utc form and are written without
                // a time zone offset shift.
                if (this.bookingDate == DateTime.MinValue)
                {
                    // Fields are written directly, so serializing changes this instance but raises
                    // no change notification. After serialization the object holds Utc-kind
                    // extremes until it is deserialized again.
                    this.bookingDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                }
                else
                {
                    // Checked only when the value is not MinValue, because a date cannot be both
                    // extremes.
                    if (this.bookingDate == DateTime.MaxValue)
                    {
                        this.bookingDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                    }
                }
            }

            // valueDate gets the same treatment as bookingDate. Each date is handled on its own,
            // so one may be rewritten while the other is not.
            if (this.valueDate.HasValue)
            {
                if (this.valueDate == DateTime.MinValue)
                {
                    this.valueDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                }
                else
                {
                    if (this.valueDate == DateTime.MaxValue)
                    {
                        this.valueDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                    }
                }
            }
        }

        /// <summary>
        /// Is executed after a deserialization.
        /// </summary>
        /// <param name="context">Specifies the source and destination for serialized streams.</param>
        /// <remarks>
        /// Workaround for non jurisdiction aware database contexts. In this case the value DateTime.MinValue is not serialized correctly by DataContractSerializer.
        /// </remarks>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Runs after every member is read, so the fields already hold the received values. The
            // Utc marker is turned back into the plain extreme that callers compare against.
            if (this.bookingDate.HasValue)
            {
                // This also matches a received MinValue of any Kind, since only ticks are
                // compared. Every such value comes back with Kind Unspecified.
                if (this.bookingDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                {
                    this.bookingDate = DateTime.MinValue;
                }
                else
                {
                    if (this.bookingDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                    {
                        this.bookingDate = DateTime.MaxValue;
                    }
                }
            }
            // Mirrors the bookingDate restore above. Keep the two blocks in step with
            // OnSerializing.
            if (this.valueDate.HasValue)
            {
                if (this.valueDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                {
                    this.valueDate = DateTime.MinValue;
                }
                else
                {
                    if (this.valueDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                    {
                        this.valueDate = DateTime.MaxValue;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public virtual void Clear()
        {
            // new Guid() equals Guid.Empty, so a cleared instance has an empty Id.
            this.Id = new Guid();
            this.IsArchived = false;
            this.IsDeleted = false;
            // The enum default is its zero value, which may differ from the state a new booking
            // would normally start in.
            this.LifecycleState = default(BookingLifecycleStates);
            this.BookingDate = null;
            this.ValueDate = null;
            this.Amount = 0;
            this.AccountingUnitId = Guid.Empty;
            // Text is cleared to an empty string, not null, so after Clear it is unequal to a
            // freshly constructed instance whose text is null.
            this.BookingText = string.Empty;
            this.TransactionId = null;
            this.IsSalaryMovement = false;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherMovementDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual MovementDTO CopyFrom(MovementDTO otherMovementDTO)
        {
            // A null argument throws NullReferenceException here, before any property has been
            // copied.
            Id = otherMovementDTO.Id;
            IsArchived = otherMovementDTO.IsArchived;
            IsDeleted = otherMovementDTO.IsDeleted;
            LifecycleState = otherMovementDTO.LifecycleState;
            // Nullable dates and the string are copied by value or by reference. Because strings
            // are immutable, the copy never shares mutable state with the source.
            BookingDate = otherMovementDTO.BookingDate;
            ValueDate = otherMovementDTO.ValueDate;
            Amount = otherMovementDTO.Amount;
            AccountingUnitId = otherMovementDTO.AccountingUnitId;
            BookingText = otherMovementDTO.BookingText;
            TransactionId = otherMovementDTO.TransactionId;
            IsSalaryMovement = otherMovementDTO.IsSalaryMovement;
            return this;
        }

        /// <summary>
        /// Compares an instance with another instance to find out whether they are equal.
        /// </summary>
        /// <param name="obj">The other instance.</param>
        /// <returns>Boolean that indicates if both instances are equal.</returns>
        public override bool Equals(object obj)
        {
            // Fields are compared in declaration order, and the first difference returns false.
            // Any new member must be added here and in GetHashCode.
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as MovementDTO;
            // The as cast accepts derived types, so a MovementDTO can equal an instance of a
            // subclass that has equal fields.
            if (other == null) return false;
            if (!Equals(Id, other.Id)) return false;
            if (!Equals(IsArchived, other.IsArchived)) return false;
            if (!Equals(IsDeleted, other.IsDeleted)) return false;
            if (!Equals(LifecycleState, other.LifecycleState)) return false;
            // Static object.Equals treats two nulls as equal and compares dates by ticks only, so
            // UTC and Unspecified dates with the same ticks count as equal.
            if (!Equals(BookingDate, other.BookingDate)) return false;
            if (!Equals(ValueDate, other.ValueDate)) return false;
            if (!Equals(Amount, other.Amount)) return false;
            if (!Equals(AccountingUnitId, other.AccountingUnitId)) return false;
            if (!Equals(BookingText, other.BookingText)) return false;
            if (!Equals(TransactionId, other.TransactionId)) return false;
            if (!Equals(IsSalaryMovement, other.IsSalaryMovement)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next field. For example, hash 1 combined
            // with field hash 5 gives 397 ^ 5 = 392. Overflow wraps unless the build uses checked
            // arithmetic.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ IsArchived.GetHashCode();
            hash = hash * 397 ^ IsDeleted.GetHashCode();
            hash = hash * 397 ^ LifecycleState.GetHashCode();
            // Null maps to 0, so a null date and a field whose hash is 0 add the same amount.
            hash = hash * 397 ^ (BookingDate != null ? BookingDate.GetHashCode() : 0);
            hash = hash * 397 ^ (ValueDate != null ? ValueDate.GetHashCode() : 0);
            hash = hash * 397 ^ Amount.GetHashCode();
            hash = hash * 397 ^ AccountingUnitId.GetHashCode();
            hash = hash * 397 ^ (BookingText != null ? BookingText.GetHashCode() : 0);
            hash = hash * 397 ^ (TransactionId != null ? TransactionId.GetHashCode() : 0);
            hash = hash * 397 ^ IsSalaryMovement.GetHashCode();
            return hash;
        }

        #endregion
    }
}
