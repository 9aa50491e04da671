/*
 * Extends a single choice with two more items, one for cancel and one for the default, held as
 * references of their own beside the items list. CopyTo runs the single-choice copy first and then
 * gives the target its own clones of both items, keeping null as null. The copies are therefore
 * not the same objects as those in the target's Items. Clone uses CopyTo, and Accept sends the
 * entry to the visitor's buttons handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataButtonsDTO : MetaDataSingleChoiceDTO
    {
        private MetaDataChoiceDTO.Item cancel;
        private MetaDataChoiceDTO.Item def;

        [DataMember]
        public MetaDataChoiceDTO.Item Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                if (cancel != value)
                {
                    cancel = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public MetaDataChoiceDTO.Item Default
        {
            get
            {
                return def;
            }
            set
            {
                if (def != value)
                {
                    def = value;
                    NotifyPropertyChanged();
                }
            }
        }

        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataButtonsDTO();

            CopyTo(tgt);

            return tgt;
        }

        public void CopyTo(MetaDataButtonsDTO tgt)
        {
            base.CopyTo(tgt);

            if (Cancel == null)
            {
                tgt.Cancel = null;
            }
            else
            {
                // Item.Clone copies the key, name, selection flag and image bytes, so the clone
                // can be matched to an entry in Items by Key but not by reference.
                tgt.Cancel = Cancel.Clone();
            }

            if (Default == null)
            {
                tgt.Default = null;
            }
            else
            {
                tgt.Default = Default.Clone();
            }
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleButtons(this);
        }
        #endregion
    }
}
