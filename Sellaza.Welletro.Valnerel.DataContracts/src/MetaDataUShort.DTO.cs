/*
 * Holds a nullable ushort value together with a minimum, a maximum and a second label, as a
 * serializable element. Each setter stores the new value and calls NotifyPropertyChanged only when
 * the value differs from the stored one. Clone creates a new instance and fills it through CopyTo,
 * which copies the base members first. Accept hands the instance to the visitor's HandleUShort.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataUShortDTO

    [DataContract]
    public class MetaDataUShortDTO : MetaDataBaseDTO
    {
        #region Properties

        /// <summary>
        /// Null is a separate state from zero. The setter takes any ushort from 0 to 65535 and
        /// never compares it with minimum or maximum.
        /// </summary>
        private ushort? data;
        private ushort minimum;
        private ushort maximum;
        private string secondLabel;

        /// <summary>
        /// Data
        /// </summary>
        [DataMember]
        public ushort? Data
        {
            get { return this.data; }
            set
            {
                // This is a lifted comparison. Null to null counts as equal and raises nothing,
                // while null to 0 differs and notifies.
                if (this.data != value)
                {
                    this.data = value;
                    NotifyPropertyChanged("Data");
                }
            }
        }

        [DataMember]
        public ushort Minimum
        {
            get { return this.minimum; }
            set
            {
                if (this.minimum != value)
                {
                    this.minimum = value;
                    NotifyPropertyChanged("Minimum");
                }
            }
        }

        [DataMember]
        public ushort Maximum
        {
            get { return this.maximum; }
            set
            {
                if (this.maximum != value)
                {
                    this.maximum = value;
                    NotifyPropertyChanged("Maximum");
                }
            }
        }

        [DataMember]
        public string SecondLabel
        {
            get { return this.secondLabel; }
            set
            {
                if (this.secondLabel != value)
                {
                    this.secondLabel = value;
                    NotifyPropertyChanged("SecondLabel");
                }
            }
        }

        #endregion

        #region Methods
        public override MetaDataBaseDTO Clone()
        {
            MetaDataUShortDTO tgt = new MetaDataUShortDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataUShortDTO tgt)
        {
            // The base members are copied first, then the own fields through the target's setters,
            // which notify only where a value differs from the new instance's defaults.
            base.CopyTo(tgt);
            tgt.Data = Data;
            tgt.Minimum = Minimum;
            tgt.Maximum = Maximum;
            tgt.SecondLabel = SecondLabel;
        }

        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                // The visitor receives the concrete ushort element, so it needs no type test of
                // its own.
                v.HandleUShort(this);
            }
        }

        #endregion
    }

    #endregion
}
