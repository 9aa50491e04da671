using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    /// <summary>
    /// Choice shown as check boxes; has a DataContract attribute, like its sibling types.
    /// </summary>
    [DataContract]
    public class MetaDataChoiceCheckDTO : MetaDataChoiceDTO
    {
        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataChoiceCheckDTO();

            CopyTo(tgt);

            return tgt;
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleChoice(this);
        }
        #endregion
    }
}
