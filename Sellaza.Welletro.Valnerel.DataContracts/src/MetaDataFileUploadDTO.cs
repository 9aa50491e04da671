/*
 * A file type that adds no fields. Clone builds this type and fills it through the file CopyTo.
 * Accept uses the visitor's file handler, which the download type also uses.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataFileUploadDTO : MetaDataFileDTO
    {
        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataFileUploadDTO();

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
