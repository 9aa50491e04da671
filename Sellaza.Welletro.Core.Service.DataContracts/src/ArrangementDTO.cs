/*
 * Carries an arrangement across a WCF data contract. On top of the inherited Id it holds archive
 * and delete flags, an effective date range, three account numbers, a lifecycle state and a list
 * of mandator Guids. Every property setter compares the new value with the stored one and calls
 * the inherited NotifyPropertyChanged only when the value actually changes. Two serialization
 * callbacks work as a pair: before writing they mark MinValue and MaxValue dates as UTC, and after
 * reading they turn them back into plain DateTime.MinValue or DateTime.MaxValue. Clear resets the
 * fields, CopyFrom overwrites them from another instance, and Equals and GetHashCode cover every
 * field; the collateral DTOs chain onto each of these.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ArrangementDTO : IdDTO
    {
        private bool isArchivedField;
        private bool isDeletedField;
        /// <summary>
        /// Non-nullable start date. Its default(DateTime) equals DateTime.MinValue, which is one of
        /// the two values the serialization callbacks rewrite. The callbacks assign this field
        /// directly, so their changes raise no notification.
        /// </summary>
        private System.DateTime effectiveFromDateField;
        /// <summary>
        /// Null means no end date is set. The serialization callbacks look at this field only when
        /// it holds a value.
        /// </summary>
        private System.Nullable<System.DateTime> effectiveUntilDateField;
        private string ledgerAccountNumberField;
        private string revenueAccountNumberField;
        private string expenseAccountNumberField;
        private ArrangementLifecycleStates lifecycleStateField;
        /// <summary>
        /// The list is held by reference. CopyFrom shares it with the source, and the setter
        /// notifies only when a different list object is assigned.
        /// </summary>
        private List<Guid> mandatorsField;

        #region Getter, Setter

        /// <summary>
        /// IsRequired = false lets a payload omit this member; the field then keeps its default of
        /// false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchivedField;
            }
            set
            {
                // Assigning the current value again is a no-op and raises no notification.
                if ((this.isArchivedField.Equals(value) != true))
                {
                    this.isArchivedField = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return this.isDeletedField;
            }
            set
            {
                if ((this.isDeletedField.Equals(value) != true))
                {
                    this.isDeletedField = value;
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.DateTime EffectiveFromDate
        {
            get
            {
                return effectiveFromDateField;
            }
            set
            {
                if ((this.effectiveFromDateField.Equals(value) != true))
                {
                    this.effectiveFromDateField = value;
                    this.NotifyPropertyChanged("EffectiveFromDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.Nullable<System.DateTime> EffectiveUntilDate
        {
            get
            {
                return this.effectiveUntilDateField;
            }
            set
            {
                // Uses Nullable equality: two nulls are equal, and switching between null and a
                // date counts as a change that notifies.
                if ((this.effectiveUntilDateField.Equals(value) != true))
                {
                    this.effectiveUntilDateField = value;
                    this.NotifyPropertyChanged("EffectiveUntilDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string LedgerAccountNumber
        {
            get
            {
                return this.ledgerAccountNumberField;
            }
            set
            {
                // string.Equals is ordinal and treats two nulls as equal. Setting null over null
                // does not notify, but setting an empty string over null does.
                if ((string.Equals(this.ledgerAccountNumberField, value) != true))
                {
                    this.ledgerAccountNumberField = value;
                    this.NotifyPropertyChanged("LedgerAccountNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string RevenueAccountNumber
        {
            get
            {
                return this.revenueAccountNumberField;
            }
            set
            {
                if ((string.Equals(this.revenueAccountNumberField, value) != true))
                {
                    this.revenueAccountNumberField = value;
                    this.NotifyPropertyChanged("RevenueAccountNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ExpenseAccountNumber
        {
            get
            {
                return this.expenseAccountNumberField;
            }
            set
            {
                if ((string.Equals(this.expenseAccountNumberField, value) != true))
                {
                    this.expenseAccountNumberField = value;
                    this.NotifyPropertyChanged("ExpenseAccountNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public ArrangementLifecycleStates LifecycleState
        {
            get
            {
                return this.lifecycleStateField;
            }
            set
            {
                if ((this.lifecycleStateField.Equals(value) != true))
                {
                    this.lifecycleStateField = value;
                    this.NotifyPropertyChanged("LifecycleState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<Guid> Mandators
        {
            get
            {
                return this.mandatorsField;
            }
            set
            {
                // Compares references only. Adding or removing Guids in the current list raises no
                // notification, while assigning another list with identical contents does.
                if ((object.ReferenceEquals(this.mandatorsField, value) != true))
                {
                    this.mandatorsField = value;
                    this.NotifyPropertyChanged("Mandators");
                }
            }
        }

        #endregion

        #region WCF Hack

        /// <summary>
        /// Runs just before the serializer writes this object. DateTime equality ignores Kind, so
        /// any value holding MinValue or MaxValue ticks matches, whatever its Kind. Such a value is
        /// replaced by the same ticks with Kind Utc, and the serializer writes it as a UTC value.
        /// Dates in between keep their Kind. The rewritten field stays on this instance, but since
        /// equality ignores Kind, Equals and the setters still see the same value.
        /// </summary>
        [System.Runtime.Serialization.OnSerializing]
        public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            if (this.effectiveFromDateField == DateTime.MinValue)
            {
                this.effectiveFromDateField = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.effectiveFromDateField == DateTime.MaxValue)
            {
                this.effectiveFromDateField = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }

            // A null end date is written as null and needs no marking.
            if (this.effectiveUntilDateField.HasValue)
            {
                if (this.effectiveUntilDateField.Value == DateTime.MinValue)
                {
                    this.effectiveUntilDateField = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                }
                else if (this.effectiveUntilDateField.Value == DateTime.MaxValue)
                {
                    this.effectiveUntilDateField = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                }
            }
        }

        /// <summary>
        /// Runs after the serializer has filled the fields and reverses the marking. A MinValue or
        /// MaxValue received with any Kind is replaced by DateTime.MinValue or DateTime.MaxValue,
        /// whose Kind is Unspecified. Example: an end date sent as DateTime.MaxValue is written as
        /// MaxValue ticks in UTC, and here becomes DateTime.MaxValue again.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
            if (this.effectiveFromDateField == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.effectiveFromDateField = DateTime.MinValue;
            }
            else if (this.effectiveFromDateField == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.effectiveFromDateField = DateTime.MaxValue;
            }

            if (this.effectiveUntilDateField.HasValue)
            {
                if (this.effectiveUntilDateField.Value == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                {
                    this.effectiveUntilDateField = DateTime.MinValue;
                }
                else if (this.effectiveUntilDateField.Value == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                {
                    this.effectiveUntilDateField = DateTime.MaxValue;
                }
            }
        }

        #endregion

        #region Helper(s)

        /// <summary>
        /// Clear this DTO and set default values.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = default(Guid);
            this.IsArchived = false;
            this.IsDeleted = false;
            this.EffectiveFromDate = default(DateTime);
            // Assigns default(DateTime), so after Clear the end date is DateTime.MinValue, not
            // null.
            this.EffectiveUntilDate = default(DateTime);
            // The account numbers become empty strings, not null.
            this.LedgerAccountNumber = string.Empty;
            this.RevenueAccountNumber = string.Empty;
            this.ExpenseAccountNumber = string.Empty;
            this.LifecycleState = ArrangementLifecycleStates.Effective;
            // Assigns a fresh empty list, so a list shared with another instance through CopyFrom
            // is left untouched.
            this.Mandators = new List<Guid>();
        }

        /// <summary>
        /// Copy the values of the passed <see cref="ArrangementDTO"/> to this instance.
        /// </summary>
        /// <param name="otherArrangementDTO"></param>
        /// <returns></returns>
        public virtual ArrangementDTO CopyFrom(ArrangementDTO otherArrangementDTO)
        {
            // A null argument throws NullReferenceException here, before any field is copied. Each
            // assignment goes through its setter, so only fields that differ raise a notification.
            this.Id = otherArrangementDTO.Id;
            this.IsArchived = otherArrangementDTO.IsArchived;
            this.IsDeleted = otherArrangementDTO.IsDeleted;
            this.EffectiveFromDate = otherArrangementDTO.EffectiveFromDate;
            this.EffectiveUntilDate = otherArrangementDTO.EffectiveUntilDate;
            this.LedgerAccountNumber = otherArrangementDTO.LedgerAccountNumber;
            this.RevenueAccountNumber = otherArrangementDTO.RevenueAccountNumber;
            this.ExpenseAccountNumber = otherArrangementDTO.ExpenseAccountNumber;
            this.LifecycleState = otherArrangementDTO.LifecycleState;
            // Copies the list reference, so both instances share one list afterwards and an item
            // change made through either shows in both.
            this.Mandators = otherArrangementDTO.Mandators;
            // Returns this so calls can be chained; the derived CopyFrom overloads call this one
            // first.
            return this;
        }

        #endregion
        #region Equals/HashCode



        /// <summary>
        /// Compares field by field and returns false at the first difference; a null or
        /// non-ArrangementDTO argument also gives false. The static object.Equals compares value
        /// types by value and strings by content. Mandators lists are compared by reference, so two
        /// DTOs holding separate lists with the same Guids are not equal. Derived classes reach
        /// this method through base.Equals before checking their own fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as ArrangementDTO;
            if (other == null) return false;
            if (!Equals(this.Id, other.Id)) return false;
            if (!Equals(this.IsArchived, other.IsArchived)) return false;
            if (!Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!Equals(this.EffectiveFromDate, other.EffectiveFromDate)) return false;
            if (!Equals(this.EffectiveUntilDate, other.EffectiveUntilDate)) return false;
            if (!Equals(this.LedgerAccountNumber, other.LedgerAccountNumber)) return false;
            if (!Equals(this.RevenueAccountNumber, other.RevenueAccountNumber)) return false;
            if (!Equals(this.ExpenseAccountNumber, other.ExpenseAccountNumber)) return false;
            if (!Equals(this.LifecycleState, other.LifecycleState)) return false;
            if (!Equals(this.Mandators, other.Mandators)) return false;
            return true;
        }

        /// <summary>
        /// Starts from the inherited hash. For each field, in the order Equals checks them, it
        /// multiplies the running hash by 397 and XORs in the field's hash; in the default
        /// unchecked context the multiplication wraps on overflow. Example: a running hash of 1 and
        /// a field hash of 5 give 1 * 397 = 397, then 397 ^ 5 = 392.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ this.EffectiveFromDate.GetHashCode();
            // A null end date contributes 0.
            hash = (hash * 397) ^ (this.EffectiveUntilDate.HasValue ? this.EffectiveUntilDate.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.LedgerAccountNumber != null ? this.LedgerAccountNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.RevenueAccountNumber != null ? this.RevenueAccountNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.ExpenseAccountNumber != null ? this.ExpenseAccountNumber.GetHashCode() : 0);
            hash = (hash * 397) ^ this.LifecycleState.GetHashCode();
            // Uses the list object's own hash, which matches the reference comparison in Equals.
            hash = (hash * 397) ^ (this.Mandators != null ? this.Mandators.GetHashCode() : 0);
            return hash;
        }

        #endregion
    }
}
