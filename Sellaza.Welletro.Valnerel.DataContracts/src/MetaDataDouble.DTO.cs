/*
 * Holds a nullable double value together with a minimum, a maximum and a second label, as a
 * serializable element. Each setter stores the new value and calls NotifyPropertyChanged only when
 * the value differs from the stored one. Clone builds a fresh instance and fills it through
 * CopyTo, so the copy raises a notification for every field that differs from its defaults. Accept
 * hands the instance to the visitor's HandleDouble.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataDoubleDTO

    [DataContract]
    public class MetaDataDoubleDTO : MetaDataBaseDTO
    {
        #region Properties

        /// <summary>
        /// Null is a separate state from zero. The setter stores any double as given and never
        /// compares it with minimum or maximum.
        /// </summary>
        private double? data;
        private double minimum;
        private double maximum;
        private string secondLabel;

        /// <summary>
        /// Data
        /// </summary>
        [DataMember]
        public double? Data
        {
            get { return this.data; }
            set
            {
                // The lifted comparison treats two nulls as equal, so setting null over null
                // raises nothing. NaN never equals itself, so assigning NaN again still notifies.
                if (this.data != value)
                {
                    this.data = value;
                    NotifyPropertyChanged("Data");
                }
            }
        }

        [DataMember]
        public double Minimum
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
        public double Maximum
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
            MetaDataDoubleDTO tgt = new MetaDataDoubleDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataDoubleDTO tgt)
        {
            // The base members are copied first, then the four own fields through the target's
            // setters.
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
                // Dispatching from the concrete class lets the visitor receive the double element
                // as its own type rather than as the base.
                v.HandleDouble(this);
            }
        }

        #endregion
    }

    #endregion
}
