/*
 * Keeps the chosen item of a single choice in step with the items' selection flags: choosing an
 * item clears IsSelected on the previous one and sets it on the new one. CopyTo runs the choice
 * copy, then gives the target a clone of the chosen item.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public abstract class MetaDataSingleChoiceDTO : MetaDataChoiceDTO
    {
        private MetaDataChoiceDTO.Item data;

        [DataMember]
        public override MetaDataChoiceDTO.Item Data
        {
            get
            {
                return data;
            }
            set
            {
                if (data != value)
                {
                    // For example, switching from item A to item B leaves A.IsSelected false and
                    // B.IsSelected true, while setting null only clears A.
                    if (data != null)
                    {
                        data.IsSelected = false;
                    }
                    data = value;
                    if (data != null)
                    {
                        data.IsSelected = true;
                    }
                    NotifyPropertyChanged();
                }
            }
        }

        #region - Copy functionality
        public new void CopyTo(MetaDataSingleChoiceDTO tgt)
        {
            base.CopyTo(tgt);

            if (Data == null)
            {
                tgt.Data = null;
            }
            else
            {
                tgt.Data = Data.Clone();
            }
        }
     #endregion
    }
}
