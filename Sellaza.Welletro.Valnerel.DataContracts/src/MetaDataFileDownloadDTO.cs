/*
 * A file type that adds no fields. Clone builds this type and fills it through the file CopyTo.
 * Accept uses the visitor's file handler, which the upload type also uses.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataFileDownloadDTO : MetaDataFileDTO
    {
        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataFileDownloadDTO();

            CopyTo(tgt);

            return tgt;
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleFile(this);
        }
        #endregion
    }
}
