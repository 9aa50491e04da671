/*
 * Holds one instruction as a data contract, with twelve properties that raise change
 * notifications. Each setter writes its private field and calls NotifyPropertyChanged only when
 * the new value differs, so listeners hear only real changes. OnSerializing and the OnDeserialized
 * hook work as a pair: the first marks DateTime.MinValue or MaxValue dates as UTC before they are
 * written, and the second turns them back into values of unspecified Kind after reading. Clear,
 * CopyFrom, Equals and GetHashCode all work over the same thirteen values, the twelve properties
 * plus Id.
 */
using System;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.Constants;

using IdDTO = Sellaza.Welletro.Common.DataContracts.IdDTO;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Transfartypen for instruktioner med typsäkerhet
    /// Exempelvis :  Normal Overföring, Återkommande utbetalning, AG-avgifter ,
    /// avräkningsfakturor o s v
    /// </summary>
    [DataContract]
    public class InstructionDTO : IdDTO
    {
        /// <summary>
        /// The property setters are the normal way in, and Clear and CopyFrom use them. The
        /// serialization hooks below assign plannedExecutionDate and executionDate directly, so
        /// those adjustments raise no change notification.
        /// </summary>
        private bool isArchived;
        private bool isDeleted;
        /// <summary>
        /// These three ids are nullable, yet Clear stores Guid.Empty in them rather than null.
        /// After a Clear, HasValue is therefore true, and such an instance is not Equal to one
        /// whose ids are null.
        /// </summary>
        private Guid? order;
        private Guid? issuer;
        /// <summary>
        /// Its property is marked IsRequired, so a DataContractSerializer rejects a payload that
        /// lacks this member. An unset value is DateTime.MinValue, which the serialization hooks
        /// treat specially.
        /// </summary>
        private System.DateTime plannedExecutionDate;
        /// <summary>
        /// Stays null until a value is assigned; the serialization hooks touch it only when it
        /// holds a value.
        /// </summary>
        private DateTime? executionDate;
        private string endToEndReference;
        private string creditorInstruction;
        private bool isCreditorInstructionStructured;
        private string debitorInstruction;
        private bool isDebitorInstructionStructured;
        private Guid? mandator;

        #region Value bindable properties: IsArchived, IsDeleted, OrderId, IssuerId, PlannedExecutionDate, ExecutionDate, EndToEndReference, CreditorInstruction, IsCreditorInstructionStructured, DebitorInstruction, IsDebitorInstructionStructured, MandatorId

        /// <summary>
        /// Gets or sets a IsArchived.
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
                // Only a real change updates the field and raises the notification, so assigning
                // the current value again does nothing. The same guard protects every setter in
                // this class.
                if (this.isArchived != value)
                {
                    this.isArchived = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

        /// <summary>
        /// Gets or sets a IsDeleted.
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
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets a Order.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? OrderId
        {
            get
            {
                return this.order;
            }

            set
            {
                // This is a lifted nullable comparison: null against any Guid counts as a change,
                // while null against null does not. Clearing an id that is already null therefore
                // raises nothing.
                if (this.order != value)
                {
                    this.order = value;
                    this.NotifyPropertyChanged("OrderId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a Issuer.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? IssuerId
        {
            get
            {
                return this.issuer;
            }

            set
            {
                if (this.issuer != value)
                {
                    this.issuer = value;
                    this.NotifyPropertyChanged("IssuerId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a PlannedExecutionDate.
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.DateTime PlannedExecutionDate
        {
            get
            {
                return this.plannedExecutionDate;
            }

            set
            {
                // DateTime equality compares ticks only. Assigning the same instant with a
                // different Kind counts as no change, so the stored Kind is kept.
                if (this.plannedExecutionDate != value)
                {
                    this.plannedExecutionDate = value;
                    this.NotifyPropertyChanged("PlannedExecutionDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets a ExecutionDate.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime? ExecutionDate
        {
            get
            {
                return this.executionDate;
            }

            set
            {
                if (this.executionDate != value)
                {
                    this.executionDate = value;
                    this.NotifyPropertyChanged("ExecutionDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets a EndToEndReference.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string EndToEndReference
        {
            get
            {
                return this.endToEndReference;
            }

            set
            {
                // String != compares contents, so a new string instance with the same text raises
                // no notification.
                if (this.endToEndReference != value)
                {
                    this.endToEndReference = value;
                    this.NotifyPropertyChanged("EndToEndReference");
                }
            }
        }

        /// <summary>
        /// Gets or sets a CreditorInstruction.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string CreditorInstruction
        {
            get
            {
                return this.creditorInstruction;
            }

            set
            {
                if (this.creditorInstruction != value)
                {
                    this.creditorInstruction = value;
                    this.NotifyPropertyChanged("CreditorInstruction");
                }
            }
        }

        /// <summary>
        /// Gets or sets a IsCreditorInstructionStructured.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsCreditorInstructionStructured
        {
            get
            {
                return this.isCreditorInstructionStructured;
            }

            set
            {
                if (this.isCreditorInstructionStructured != value)
                {
                    this.isCreditorInstructionStructured = value;
                    this.NotifyPropertyChanged("IsCreditorInstructionStructured");
                }
            }
        }

        /// <summary>
        /// Gets or sets a DebitorInstruction.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string DebitorInstruction
        {
            get
            {
                return this.debitorInstruction;
            }

            set
            {
                if (this.debitorInstruction != value)
                {
                    this.debitorInstruction = value;
                    this.NotifyPropertyChanged("DebitorInstruction");
                }
            }
        }

        /// <summary>
        /// Gets or sets a IsDebitorInstructionStructured.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsDebitorInstructionStructured
        {
            get
            {
                return this.isDebitorInstructionStructured;
            }

            set
            {
                if (this.isDebitorInstructionStructured != value)
                {
                    this.isDebitorInstructionStructured = value;
                    this.NotifyPropertyChanged("IsDebitorInstructionStructured");
                }
            }
        }

        /// <summary>
        /// Gets or sets a Mandator.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? MandatorId
        {
            get
            {
                return this.mandator;
            }

            set
            {
                if (this.mandator != value)
                {
                    this.mandator = value;
                    this.NotifyPropertyChanged("MandatorId");
                }
            }
        }

        #endregion Value bindable properties: IsArchived, IsDeleted, OrderId, IssuerId, PlannedExecutionDate, ExecutionDate, EndToEndReference, CreditorInstruction, IsCreditorInstructionStructured, DebitorInstruction, IsDebitorInstructionStructured, MandatorId

        #region Serialization methods

        /// <summary>
        /// Runs before the serializer reads the members. DateTime equality ignores Kind, so a
        /// MinValue or MaxValue of any Kind matches here and is rewritten with the same ticks and
        /// Kind Utc, which the serializer then writes as UTC. The instance keeps the Utc Kind after
        /// being sent; Equals ignores Kind, so comparisons are unaffected.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // Example: default(DateTime) has 0 ticks and Kind Unspecified. It equals
            // DateTime.MinValue, so it becomes 0 ticks with Kind Utc.
            if (this.plannedExecutionDate == DateTime.MinValue)
            {
                this.plannedExecutionDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.plannedExecutionDate == DateTime.MaxValue)
            {
                this.plannedExecutionDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }

            // A null execution date is left alone; only a value at either end of the range is
            // re-tagged.
            if (this.executionDate.HasValue)
            {
                if (this.executionDate.Value == DateTime.MinValue)
                {
                    this.executionDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                }
                else if (this.executionDate.Value == DateTime.MaxValue)
                {
                    this.executionDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                }
            }
        }

        /// <summary>
        /// Runs after all members have been read, as the OnDeserialized attribute sets. The
        /// comparisons again match on ticks alone, so a boundary value read back with any Kind is
        /// replaced by DateTime.MinValue or MaxValue with Kind Unspecified. This restores the form
        /// OnSerializing started from.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (this.plannedExecutionDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.plannedExecutionDate = DateTime.MinValue;
            }
            else if (this.plannedExecutionDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.plannedExecutionDate = DateTime.MaxValue;
            }

            if (this.executionDate.HasValue)
            {
                if (this.executionDate.Value == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                {
                    this.executionDate = DateTime.MinValue;
                }
                else if (this.executionDate.Value == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                {
                    this.executionDate = DateTime.MaxValue;
                }
            }
        }

        #endregion Serialization methods

        #region Value management methods

        /// <summary>
        /// Resets every value through the setters, so each property that actually changes raises
        /// its notification. Strings become empty rather than null. ExecutionDate becomes null, and
        /// PlannedExecutionDate returns to DateTime.MinValue.
        /// </summary>
        public virtual void Clear()
        {
            Id = default(Guid);
            IsArchived = default(bool);
            IsDeleted = default(bool);
            OrderId = Guid.Empty;
            IssuerId = Guid.Empty;
            PlannedExecutionDate = default(DateTime);
            ExecutionDate = default(DateTime?);
            EndToEndReference = "";
            CreditorInstruction = "";
            IsCreditorInstructionStructured = default(bool);
            DebitorInstruction = "";
            IsDebitorInstructionStructured = default(bool);
            MandatorId = Guid.Empty;
        }

        /// <summary>
        /// Copies all thirteen values through the setters and returns this, so calls can be
        /// chained. A null argument throws NullReferenceException at the first read. The strings
        /// are shared by reference, which causes no trouble because strings cannot be changed.
        /// </summary>
        public virtual InstructionDTO CopyFrom(InstructionDTO otherInstructionDTO)
        {
            Id = otherInstructionDTO.Id;
            IsArchived = otherInstructionDTO.IsArchived;
            IsDeleted = otherInstructionDTO.IsDeleted;
            OrderId = otherInstructionDTO.OrderId;
            IssuerId = otherInstructionDTO.IssuerId;
            PlannedExecutionDate = otherInstructionDTO.PlannedExecutionDate;
            ExecutionDate = otherInstructionDTO.ExecutionDate;
            EndToEndReference = otherInstructionDTO.EndToEndReference;
            CreditorInstruction = otherInstructionDTO.CreditorInstruction;
            IsCreditorInstructionStructured = otherInstructionDTO.IsCreditorInstructionStructured;
            DebitorInstruction = otherInstructionDTO.DebitorInstruction;
            IsDebitorInstructionStructured = otherInstructionDTO.IsDebitorInstructionStructured;
            MandatorId = otherInstructionDTO.MandatorId;

            return this;
        }

        #endregion Value management methods

        #region Equals method 

        public override bool Equals(object obj)
        {
            // The same instance short-circuits to true.
            if (this == obj) return true;

            // The as cast also accepts subclasses of InstructionDTO; a null or unrelated object
            // yields false.
            var otherInstructionDTO = obj as InstructionDTO;
            if (otherInstructionDTO == null) return false;
            // Compares value by value with Object.Equals, which treats two nulls as equal and
            // boxes value types. The base class Equals is not consulted, so only these thirteen
            // values decide the result.
            if (!Object.Equals(Id, otherInstructionDTO.Id)) return false;
            if (!Object.Equals(IsArchived, otherInstructionDTO.IsArchived)) return false;
            if (!Object.Equals(IsDeleted, otherInstructionDTO.IsDeleted)) return false;
            if (!Object.Equals(OrderId, otherInstructionDTO.OrderId)) return false;
            if (!Object.Equals(IssuerId, otherInstructionDTO.IssuerId)) return false;
            if (!Object.Equals(PlannedExecutionDate, otherInstructionDTO.PlannedExecutionDate)) return false;
            if (!Object.Equals(ExecutionDate, otherInstructionDTO.ExecutionDate)) return false;
            if (!Object.Equals(
              EndToEndReference,
              otherInstructionDTO.EndToEndReference))
                return false;
            if (!Object.Equals(CreditorInstruction, otherInstructionDTO.CreditorInstruction)) return false;
            if (!Object.Equals(IsCreditorInstructionStructured, otherInstructionDTO.IsCreditorInstructionStructured)) return false;
            if (!Object.Equals(DebitorInstruction, otherInstructionDTO.DebitorInstruction)) return false;
            if (!Object.Equals(IsDebitorInstructionStructured, otherInstructionDTO.IsDebitorInstructionStructured)) return false;
            if (!Object.Equals(MandatorId, otherInstructionDTO.MandatorId)) return false;
            return true;
        }

        #endregion Equals method

        #region GetHashCode method

        /// <summary>
        /// Every term comes from a settable property, so the hash changes whenever one is set. An
        /// instance must not be changed while it is a key in a dictionary or a member of a hash
        /// set.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from base.GetHashCode() and folds in each property: multiply the running
            // value by 397, then XOR in the next hash, wrapping on overflow. Example: a running
            // value of 1 and a next hash of 5 give (1 * 397) ^ 5 = 392. Null strings and a null
            // ExecutionDate add 0. The nullable ids are hashed directly, because a Nullable
            // without a value hashes to 0.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ Id.GetHashCode();
            hashCode = (hashCode * 397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode * 397) ^ OrderId.GetHashCode();
            hashCode = (hashCode * 397) ^ IssuerId.GetHashCode();
            hashCode = (hashCode * 397) ^ PlannedExecutionDate.GetHashCode();
            hashCode = (hashCode * 397) ^ (ExecutionDate.HasValue ? ExecutionDate.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EndToEndReference != null ? EndToEndReference.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (CreditorInstruction != null ? CreditorInstruction.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ IsCreditorInstructionStructured.GetHashCode();
            hashCode = (hashCode * 397) ^ (DebitorInstruction != null ? DebitorInstruction.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ IsDebitorInstructionStructured.GetHashCode();
            hashCode = (hashCode * 397) ^ MandatorId.GetHashCode();
            return hashCode;
        }

        #endregion GetHashCode method
    }
}
