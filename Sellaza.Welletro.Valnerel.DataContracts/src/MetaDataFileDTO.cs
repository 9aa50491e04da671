/*
 * Abstract base for file entries, holding a map of extensions, the identifier of a stored file and
 * a locked flag, each with a change-notifying setter. CopyTo runs the base copy, gives the target
 * its own dictionary with the same pairs (or null), and copies the store identifier. IsLocked is
 * not set by this step. The download and upload types supply Clone and Accept.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public abstract class MetaDataFileDTO : MetaDataBaseDTO
    {
        private Dictionary<string, string> extensions;
        private Guid fileStoreId;
        private bool isLocked;

        #region - Properties
        [DataMember]
        public Dictionary<string, string> Extensions
        {
            get
            {
                return extensions;
            }
            set
            {
                if (extensions != value)
                {
                    extensions = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public Guid FileStoreId
        {
            get
            {
                return fileStoreId;
            }
            set
            {
                if (fileStoreId != value)
                {
                    fileStoreId = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public bool IsLocked
        {
            get
            {
                return isLocked;
            }
            set
            {
                if (isLocked != value)
                {
                    isLocked = value;
                    NotifyPropertyChanged();
                }
            }
        }

        #region -Helper functions
        public void CopyTo(MetaDataFileDTO tgt)
        {
            base.CopyTo(tgt);

            if (Extensions == null)
            {
                tgt.Extensions = null;
            }
            else
            {
                // A new dictionary lets the target add or remove extensions without affecting the
                // source. Keys and values are strings, so the pairs need no deeper copy.
                tgt.Extensions = new Dictionary<string, string>(Extensions);
            }

            tgt.FileStoreId    = FileStoreId;
        }
        #endregion
        #endregion
    }
}
