/*
 * Describes one session: its type code, name and group, whether it is allowed and active, and its
 * sequence-number bookkeeping (current number, time of a sequence error, expected and sent
 * numbers). Setters raise a change notification only when the value changes. The serialization
 * callbacks mark the two extreme DateTime values of SequenceErrorAt as UTC while the object is
 * written, and turn them back into plain DateTime.MinValue and MaxValue after reading. Other
 * values, including null, pass through unchanged. CopyTo transfers the type, group, name, both
 * flags and SequenceNumber.
 */
using System;
using System.Collections.Generic;

using Sellaza.Welletro.Common.DataContracts;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class SessionDTO : DataContractBase
    {
        private SessionTypeDTO type;
        private string name;
        private SessionGroupDTO group;

        private bool isAllowed;
        private bool isActive;

        private int seqenceNumber;
        /// <summary>
        /// Null means no sequence error was recorded. SequenceErrorAt, ExpectedSequenceNumber and
        /// SentSequenceNumber are not required, so input lacking them leaves null, 0 and 0.
        /// </summary>
        private DateTime? sequenceErrorAt = null;
        private int expectedSequenceNumber = 0;
        private int sentSequenceNumber = 0;
        
        /// <summary>
        /// Type, Name, Group, IsAllowed, IsActive and SequenceNumber must be present in serialized
        /// input.
        /// </summary>
        [DataMember(IsRequired = true)]
        public SessionTypeDTO Type
        {
            get { return this.type; }
            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public SessionGroupDTO Group
        {
            get { return this.group; }
            set
            {
                if (this.group != value)
                {
                    this.group = value;
                    this.NotifyPropertyChanged("Group");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public bool IsAllowed
        {
            get { return this.isAllowed; }
            set
			{
				if( this.isAllowed != value )
				{
					this.isAllowed = value;
					this.NotifyPropertyChanged("IsAllowed");
				}
			}
		}
        [DataMember(IsRequired = true)]
        public bool IsActive
        {
            get { return this.isActive; }
            set
            {
                if (this.isActive != value)
                {
                    this.isActive = value;
                    this.NotifyPropertyChanged("IsActive");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public Int32 SequenceNumber
        {
            get { return this.seqenceNumber; }
            set
            {
                if (this.seqenceNumber != value)
                {
                    this.seqenceNumber = value;
                    this.NotifyPropertyChanged("SequenceNumber");
                }
            }
        }

        [DataMember]
        public DateTime? SequenceErrorAt
        {
            get { return this.sequenceErrorAt; }
            set
            {
                if (this.sequenceErrorAt != value)
                {
                    this.sequenceErrorAt = value;
                    this.NotifyPropertyChanged("SequenceErrorAt");
                }
            }
        }
        [DataMember]
        public Int32 ExpectedSequenceNumber
        {
            get { return this.expectedSequenceNumber; }
            set
            {
                if (this.expectedSequenceNumber != value)
                {
                    this.expectedSequenceNumber = value;
                    this.NotifyPropertyChanged("ExpectedSequenceNumber");
                }
            }
        }

        [DataMember]
        public Int32 SentSequenceNumber
        {
            get { return this.sentSequenceNumber; }
            set
            {
                if (this.sentSequenceNumber != value)
                {
                    this.sentSequenceNumber = value;
                    this.NotifyPropertyChanged("SentSequenceNumber");
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime equality compares ticks and ignores Kind, so this check matches a MinValue
            // of any kind. For example, MinValue with Kind Unspecified has 0 ticks, equals
            // nullDateTime, and is replaced by 0 ticks with Kind Utc.
            DateTime nullDateTime = DateTime.MinValue;
            nullDateTime = new DateTime(nullDateTime.Ticks, DateTimeKind.Utc);
            // A null SequenceErrorAt compared with a non-null DateTime gives false, so null
            // reaches neither branch. The field is written directly, so the live object keeps the
            // UTC kind and no notification is raised.
            if (this.sequenceErrorAt == nullDateTime)
                this.sequenceErrorAt = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else
            {
                // This likewise matches MaxValue of any kind by ticks and gives it Kind Utc for
                // writing.
                if (this.sequenceErrorAt == DateTime.MaxValue)
                    this.sequenceErrorAt = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            DateTime nullDateTime = DateTime.MinValue;
            nullDateTime = new DateTime(nullDateTime.Ticks, DateTimeKind.Utc);
            // This reverses the serializing step. A value read back as 0 ticks with Kind Utc
            // becomes DateTime.MinValue with Kind Unspecified, and a UTC MaxValue becomes
            // DateTime.MaxValue. Any other instant keeps the kind it was read with.
            if (this.sequenceErrorAt == nullDateTime)
                this.sequenceErrorAt = DateTime.MinValue;
            else
            {
                if (this.sequenceErrorAt == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                    this.sequenceErrorAt = DateTime.MaxValue;
            }
        }

        #region IDataContractBase Members
        public virtual SessionDTO Clone()
        {
            SessionDTO tgt = new SessionDTO();
            this.CopyTo(tgt);
            return(tgt);
        }
        
        public void CopyTo(SessionDTO tgt)
        {
            // SequenceErrorAt, ExpectedSequenceNumber and SentSequenceNumber are not assigned, so
            // Clone returns them at their defaults (null, 0, 0), and CopyTo leaves the target's
            // own values as they were. IsAllowed reads the backing field, which holds the same
            // value as the property.
            tgt.Type = this.Type;
            tgt.Group = this.Group;
            tgt.Name = this.Name;
            tgt.IsAllowed = this.isAllowed;
            tgt.IsActive = this.IsActive;
			tgt.SequenceNumber = this.SequenceNumber;
        }

        public override void Accept(IDataContractBaseVisitor visitor, Object[] args = null)
        {
            // Dispatch works only for a visitor implementing
            // IValnerelDataContractVisitor<SessionDTO>. Any other visitor reaches the exception,
            // whose message names both types.
            if (visitor is IValnerelDataContractVisitor<SessionDTO>)
            {
                ((IValnerelDataContractVisitor<SessionDTO>)visitor).Visit(this);
                return;
            }
            throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<SessionDTO>).Name));
        }
        #endregion
    }
}
