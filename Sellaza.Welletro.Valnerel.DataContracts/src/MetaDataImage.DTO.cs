/*
 * Holds a Guid that refers to an image, as a serializable element. The setter notifies only when
 * the Guid changes. Clone copies it through CopyTo after the base members, and Accept hands the
 * instance to the visitor's HandleImage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace  Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataImageDTO

    [DataContract]
    public class MetaDataImageDTO : MetaDataBaseDTO
    {
        #region Properties

        private Guid imageFile;
        #endregion

        #region Properties

        [DataMember]
        public Guid ImageFile
        {
            get { return this.imageFile; }
            set
            {
                // Guid compares by value, so assigning an equal Guid raises no notification.
                if (this.imageFile != value)
                {
                    this.imageFile = value;
                    NotifyPropertyChanged("ImageFile");
                }
            }
        }

        #endregion
        public override MetaDataBaseDTO Clone()
        {
            MetaDataImageDTO tgt = new MetaDataImageDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataImageDTO tgt)
        {
            base.CopyTo(tgt);
            // Guid is a value type, so the copy holds its own value and needs no deeper cloning.
            tgt.ImageFile = ImageFile;
        }

        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                v.HandleImage(this);
            }
        }
    }

    #endregion
}
