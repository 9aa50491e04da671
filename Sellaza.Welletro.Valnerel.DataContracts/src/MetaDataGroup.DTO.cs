/*
 * Holds an ordered list of child elements of any derived type and passes serialization callbacks
 * down to the children that need them. Before serializing and after deserializing, the hooks visit
 * each child and forward the call to date-time children and to nested groups. Nested groups repeat
 * the same walk, so the whole tree is reached. Clone makes a deep copy by letting each child clone
 * itself. Accept hands the group to the visitor's HandleGroup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;


namespace  Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataGroupDTO
    
    [DataContract]
    public class MetaDataGroupDTO : MetaDataBaseDTO
    {        
        #region Properties
        /// <summary>
        /// May be null. The serialization hooks skip a null list, and CopyTo turns it into an empty
        /// one on the copy.
        /// </summary>
        private List<MetaDataBaseDTO> items;

        [DataMember]
        public List<MetaDataBaseDTO> Items
        {
            get { return this.items; }
            set
            {
                // This is a reference comparison. Swapping in another list instance notifies, but
                // adding to or removing from the current list raises nothing here.
                if (this.items != value)
                {
                    this.items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

        #endregion

        #region DataContract Serialization Methods

        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (null != this.items)
            {
                // A child can match at most one of the two casts, and every other element type is
                // left alone.
                foreach (MetaDataBaseDTO md in this.items)
                {
                    MetaDataDateTimeDTO item;
                    item = md as MetaDataDateTimeDTO;
                    if (null != item) item.OnSerializing(context);

                    MetaDataGroupDTO item2;
                    item2 = md as MetaDataGroupDTO;
                    if (null != item2) item2.OnSerializing(context);
                }
            }
        }
        /// <summary>
        /// Bound to OnDeserialized, so it runs once the group has been read and Items is already
        /// filled.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (null != this.items)
            {
                foreach (MetaDataBaseDTO md in this.items)
                {
                    MetaDataDateTimeDTO item;
                    item = md as MetaDataDateTimeDTO;
                    if (null != item) item.OnDeserializing(context);

                    MetaDataGroupDTO item2;
                    item2 = md as MetaDataGroupDTO;
                    if (null != item2) item2.OnDeserializing(context);
                }
            }
        }
     

        #endregion


        #region Methods

        public override MetaDataBaseDTO Clone()
        {
            MetaDataGroupDTO tgt = new MetaDataGroupDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataGroupDTO tgt)
        {
            base.CopyTo(tgt);
            // A fresh list is created so the copy never shares its list with the source.
            tgt.Items = new List<MetaDataBaseDTO>();
            // A null list yields an empty list on the copy.
            if (null != Items)
            {
                foreach (MetaDataBaseDTO item in Items)
                {
                    // Each child clones itself, so nested groups are copied all the way down. A
                    // null entry would throw NullReferenceException at this call.
                    tgt.Items.Add(item.Clone());
                }
            }
        }

        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                v.HandleGroup(this);
            }
        }

        #endregion
    }

    #endregion
}
