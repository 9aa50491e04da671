/*
 * Carries a transaction as a data contract with change-notifying setters: archive and delete
 * flags, an external reference string and a date and time. Two hooks adjust the stored date around
 * serialization. Before writing, a value at the DateTime.MinValue or MaxValue ticks gets Kind Utc;
 * after reading, a value with those ticks is reset to DateTime.MinValue or MaxValue. Both hooks
 * write the field directly and raise no NotifyPropertyChanged. Clear, CopyFrom, Equals and
 * GetHashCode cover the same five values.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using Common.DataContracts;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TransactionDTO : IdDTO
    {
        private bool isArchived;
        private bool isDeleted;
        private string externalTrxReference;
        /// <summary>
        /// The serialization hooks below can change this value's Kind without going through the
        /// setter.
        /// </summary>
        private DateTime transactionDateAndTime;

        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchived;
            }

            set
            {
                if (this.isArchived != value)
                {
                    this.isArchived = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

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
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string ExternalTrxReference
        {
            get
            {
                return this.externalTrxReference;
            }
            set
            {
                if (externalTrxReference != value)
                {
                    externalTrxReference = value;
                    NotifyPropertyChanged("ExternalTrxReference");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime TransactionDateAndTime
        {
            get
            {
                return this.transactionDateAndTime;
            }
            set
            {
                // DateTime != ignores Kind, so a value that differs only in Kind is not stored and
                // raises no notification.
                if (transactionDateAndTime != value)
                {
                    transactionDateAndTime = value;
                    NotifyPropertyChanged("TransactionDateAndTime");
                }
            }
        }

        /// <summary>
        /// Called whenever the input is eligable for serialize
        /// 
        /// If the transaction date is max or min value the for UTC date specifed 
        /// value is serialized. This solves an error where the interval is out 
        /// of range after deserializaion.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime == compares ticks only, so this matches a zero-tick value of any Kind; for
            // example, a MinValue with Kind Local is stored back as MinValue with Kind Utc. The
            // live instance is changed, so it keeps Kind Utc after serializing.
            if (transactionDateAndTime == DateTime.MinValue)
            {
                this.transactionDateAndTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (transactionDateAndTime == DateTime.MaxValue)
            {
                // The top bound works the same way: MaxValue ticks of any Kind are stored with
                // Kind Utc. Values between the two bounds are written untouched.
                this.transactionDateAndTime = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Called whenever the input is eligable for deserialize, this method
        /// is here to ensure that a specific min and max UTC date is deserialized
        /// back to a more appropriate value.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Runs after all members have been read. Because == ignores Kind, this branch fires
            // for any zero-tick value, and its only effect is to set Kind back to that of
            // DateTime.MinValue, which is Unspecified; MaxValue is handled the same way below.
            if (transactionDateAndTime == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.transactionDateAndTime = DateTime.MinValue;
            }
            else if (this.transactionDateAndTime == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.transactionDateAndTime = DateTime.MaxValue;
            }
        }

        public virtual void Clear()
        {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
            this.ExternalTrxReference = "";
            // Sets MinValue through the setter; the serializing hook then gives it Kind Utc while
            // writing.
            this.TransactionDateAndTime = DateTime.MinValue;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the first read. The method returns this
        /// for chaining.
        /// </summary>
        public virtual TransactionDTO CopyFrom(TransactionDTO otherTransactionDTO)
        {
            this.Id = otherTransactionDTO.Id;
            this.IsArchived = otherTransactionDTO.IsArchived;
            this.IsDeleted = otherTransactionDTO.IsDeleted;
            this.ExternalTrxReference = otherTransactionDTO.ExternalTrxReference;
            this.TransactionDateAndTime = otherTransactionDTO.TransactionDateAndTime;

            return this;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            TransactionDTO other = obj as TransactionDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!object.Equals(this.ExternalTrxReference, other.ExternalTrxReference)) return false;
            // DateTime equality compares ticks only, so a Utc MinValue equals an Unspecified
            // MinValue and the serialization hooks do not change the result.
            if (!object.Equals(this.TransactionDateAndTime, other.TransactionDateAndTime)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked keeps the multiply by 397 from throwing on overflow.
                int result = base.GetHashCode();

                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();
                // ?. and ?? give 0 for a null reference instead of throwing.
                result = (result * 397) ^ (this.ExternalTrxReference?.GetHashCode() ?? 0);
                result = (result * 397) ^ this.TransactionDateAndTime.GetHashCode();

                return result;
            }
        }
    }
}
