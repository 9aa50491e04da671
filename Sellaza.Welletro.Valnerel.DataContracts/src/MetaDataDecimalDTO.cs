/*
 * Carries an optional decimal value with a minimum, a maximum and a second label, raising change
 * notifications only when a setter gets a different value. Decimal comparison is numeric, so
 * setting 1.0 over a stored 1.00 counts as no change, and the stored scale stays as it was. Clone
 * and CopyTo pass on the four values after the base fields, and Accept sends the entry to the
 * visitor's decimal handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataDecimalDTO : MetaDataBaseDTO
    {
        #region Fields
        private decimal?   data;
        /// <summary>
        /// Unlike Data, these are not nullable, so an unset range reads as zero at both ends.
        /// </summary>
        private decimal    minimum;
        private decimal    maximum;
        private string     secondLabel;
        #endregion

        #region Properties
       [DataMember]
        public decimal? Data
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
        public decimal Minimum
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
        public decimal Maximum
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
        #endregion

        #region - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataDecimalDTO();

            CopyTo(tgt);

            return tgt;
        }
        
        public void CopyTo(MetaDataDecimalDTO tgt)
        {
            base.CopyTo(tgt);

            // All four are values or immutable strings, so the target shares nothing changeable
            // with the source here.
            tgt.Data        = Data;
            tgt.Minimum     = Minimum;
            tgt.Maximum     = Maximum;
            tgt.SecondLabel = SecondLabel;
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleDecimal(this);
        }
        #endregion
    }
}
