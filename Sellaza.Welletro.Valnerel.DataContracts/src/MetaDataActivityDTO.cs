/*
 * Describes an activity entry in the metadata model: its execution state, short name, last
 * execution time and result message, each raising a change notification only when the stored value
 * changes. The State setter filters which states can be stored at all. Around data contract
 * serialization, two callbacks replace a DateTime.MinValue or DateTime.MaxValue last execution
 * time with a UTC-kind value of the same ticks, and turn it back afterwards. Clone builds a new
 * instance and fills it through CopyTo, which runs the base copy first. Accept sends the entry to
 * the visitor's activity handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataActivityDTO : MetaDataBaseDTO
    {
        private ExecStateDTO state;
        private string shortName;
        private DateTime? lastExecution;
        private string resultMsg;

        [DataMember]
        public ExecStateDTO State
        {
            get
            {
                return state;
            }
            set
            {
                if (state != value)
                {
                    // Only New, RunUnattended, Done and Failed are stored and announced.
                    // RunAttended, WaitInput and any other value leave the current state as it
                    // was, without an error. For example, setting WaitInput on a Done activity
                    // keeps it Done.
                    switch (value)
                    {
                        case ExecStateDTO.New:
                        case ExecStateDTO.RunUnattended:
                        case ExecStateDTO.Done:
                        case ExecStateDTO.Failed:
                            state = value;
                            NotifyPropertyChanged();
                            break;
                        case ExecStateDTO.RunAttended:
                        case ExecStateDTO.WaitInput:
                        default:
                            break;
                    }
                }
            }
        }

        [DataMember]
        public string ShortName
        {
            get
            {
                return shortName;
            }
            set
            {
                if (shortName != value)
                {
                    shortName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public DateTime? LastExecution
        {
            get
            {
                return lastExecution;
            }
            set
            {
                if (lastExecution != value)
                {
                    lastExecution = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public string ResultMsg
        {
            get
            {
                return resultMsg;
            }
            set
            {
                if (resultMsg != value)
                {
                    resultMsg = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime equality compares ticks and ignores kind, so this matches MinValue of any
            // kind. The field itself is rewritten, so after serializing, the sender's instance
            // keeps the UTC-kind value; no notification is raised.
            if (lastExecution.HasValue && (lastExecution.Value == DateTime.MinValue))   // For JSON serialization
            {
                lastExecution = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (lastExecution.HasValue && (lastExecution.Value == DateTime.MaxValue))   // For JSON serialization
            {
                lastExecution = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Runs once deserialization is complete, as marked by OnDeserialized. Assigning the
            // plain extreme gives back the Unspecified kind of DateTime.MinValue or MaxValue, and
            // the field is written directly, so no notification fires.
            if (lastExecution.HasValue && (lastExecution.Value == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)))     // For JSON serialization
            {
                lastExecution = DateTime.MinValue;
            }
            else if (lastExecution.HasValue && (lastExecution.Value == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)))     // For JSON serialization
            {
                lastExecution = DateTime.MaxValue;
            }
        }

        #region - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataActivityDTO();

            CopyTo(tgt);

            return tgt;
        }

        public void CopyTo(MetaDataActivityDTO tgt)
        {
            // The base copy runs first. Every value then goes through the target's setters, so the
            // target raises a notification for each field that differs, and State passes through
            // the same filter as any other assignment.
            base.CopyTo(tgt);

            tgt.State = State;
            tgt.ShortName = ShortName;
            tgt.LastExecution = LastExecution;
            tgt.ResultMsg = ResultMsg;
        }
        #endregion

        #region - IVisitor Pattern
        public override void Accept(IMetaDataVisitor v)
        {
            // A null visitor is ignored.
            v?.HandleActivity(this);
        }
        #endregion
    }
}
