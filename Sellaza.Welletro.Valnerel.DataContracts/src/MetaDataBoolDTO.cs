/*
 * Carries a nullable yes/no value with display texts for the true and false cases. Description
 * returns TrueText only when Data is true, and FalseText for both false and null. For that reason,
 * any change to Data or to either text also raises a notification for Description. Clone and
 * CopyTo copy the value and texts after the base fields, and Accept sends the entry to the
 * visitor's bool handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataBoolDTO : MetaDataBaseDTO
    {
        #region - Fields
        private bool?  data;
        private string trueText;
        private string falseText;
        #endregion

        #region - Properties
        [DataMember]
        public bool? Data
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
                    // Description has no setter or field of its own, so its change is announced
                    // here by name.
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string TrueText
        {
            get
            {
                return trueText;
            }
            set
            {
                if (trueText != value)
                {
                    trueText = value;
                    NotifyPropertyChanged();
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string FalseText
        {
            get
            {
                return falseText;
            }
            set
            {
                if (falseText != value)
                {
                    falseText = value;
                    NotifyPropertyChanged();
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public string Description
        {
            get
            {
                if (Data.HasValue && Data.Value)
                {
                    return TrueText;
                }
                else
                {
                    return FalseText;
                }
            }
        }
        #endregion

        #region - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataBoolDTO();

            CopyTo(tgt);

            return tgt;
        }

        public void CopyTo(MetaDataBoolDTO tgt)
        {
            base.CopyTo(tgt);

            // Setting these through the target's setters also raises the target's Description
            // notifications.
            tgt.Data = Data;
            tgt.TrueText = TrueText;
            tgt.FalseText = FalseText;
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleBool(this);
        }
        #endregion
    }
}
