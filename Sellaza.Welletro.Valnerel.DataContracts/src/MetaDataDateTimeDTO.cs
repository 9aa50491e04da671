/*
 * Carries an optional date and time with a minimum, a maximum and a second label, and its setters
 * raise notifications only on real changes. Before data contract serialization, any of the three
 * dates equal to DateTime.MinValue or DateTime.MaxValue is replaced by a UTC-kind value of the
 * same ticks. Once deserialization completes, such values are turned back into the plain extremes.
 * Both steps write the fields directly, so no notifications fire. Clone and CopyTo pass on all
 * four values after the base fields, and Accept sends the entry to the visitor's date-time
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    public class MetaDataDateTimeDTO : MetaDataBaseDTO
    {
        #region - Fields
        private DateTime? data;
        private DateTime minimum;
        private DateTime maximum;
        private string secondLabel;
        #endregion

        #region - Properties
        [DataMember]
        public DateTime? Data
        {
            get
            {
                return data;
            }
            set
            {
                if (data != value)
                {
                    data = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public DateTime Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                if (minimum != value)
                {
                    minimum = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public DateTime Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                if (maximum != value)
                {
                    maximum = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public string SecondLabel
        {
            get
            {
                return secondLabel;
            }
            set
            {
                if (secondLabel != value)
                {
                    secondLabel = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime equality compares ticks and ignores kind, so this matches MinValue whatever
            // its kind, and the replacement keeps the ticks unchanged.
            if (data.HasValue && (data.Value == DateTime.MinValue))   // For JSON serialization
            {
                data = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (data.HasValue && (data.Value == DateTime.MaxValue))   // For JSON serialization
            {
                data = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }

            // Minimum and Maximum are not nullable, so an unset field holds default(DateTime).
            // That value equals DateTime.MinValue and is therefore converted too.
            if (minimum == DateTime.MinValue)
            {
                minimum = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (minimum == DateTime.MaxValue)
            {
                minimum = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
            if (maximum == DateTime.MinValue)
            {
                maximum = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (maximum == DateTime.MaxValue)
            {
                maximum = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Runs after deserialization, as marked by OnDeserialized. Assigning the plain extreme
            // resets the kind to Unspecified, the same as a value that was never serialized.
            if (data.HasValue && (data.Value == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)))     // For JSON serialization
            {
                data = DateTime.MinValue;
            }
            else if (data.HasValue && (data.Value == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)))     // For JSON serialization
            {
                data = DateTime.MaxValue;
            }

            // Each field is checked on its own, so a range from MinValue to MaxValue comes back as
            // exactly those two values.
            if (minimum == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                minimum = DateTime.MinValue;
            }
            else if (minimum == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                minimum = DateTime.MaxValue;
            }
            if (maximum == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                maximum = DateTime.MinValue;
            }
            else if (maximum == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                maximum = DateTime.MaxValue;
            }
        }
        #endregion

        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataDateTimeDTO();

            CopyTo(tgt);

            return tgt;
        }

        public void CopyTo(MetaDataDateTimeDTO tgt)
        {
            base.CopyTo(tgt);

            // Copied through the setters, so the target raises a notification for each value that
            // differs from its own.
            tgt.Data = Data;
            tgt.Minimum = Minimum;
            tgt.Maximum = Maximum;
            tgt.SecondLabel = SecondLabel;
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleDateTime(this);
        }
        #endregion
    }
}
