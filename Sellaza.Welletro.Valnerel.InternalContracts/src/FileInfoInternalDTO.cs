/*
 * Extends the public file info contract with a serialized file path, and copies the base and path
 * fields together through Clone and CopyTo.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    [DataContract]
    [KnownType(typeof(FileInfoDTO))]
    [XmlInclude(typeof(FileInfoDTO))]
    public class FileInfoInternalDTO : FileInfoDTO
    {
        private string filePath;


        [DataMember(IsRequired = false)]
        public string FilePath
        {
            get { return filePath; }
            set
            {
                // Only a differing value is stored and announced.
                if (filePath != value)
                {
                    filePath = value;
                    NotifyPropertyChanged("FilePath");
                }
            }
        }

        public FileInfoInternalDTO Clone()
        {
            FileInfoInternalDTO tgt = new FileInfoInternalDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(FileInfoInternalDTO tgt)
        {
            // The cast selects the base CopyTo(FileInfoDTO) overload; uncast, the call would
            // resolve to this method and recurse endlessly.
            CopyTo((FileInfoDTO)tgt);
            tgt.FilePath = FilePath;
        }
    }
}
