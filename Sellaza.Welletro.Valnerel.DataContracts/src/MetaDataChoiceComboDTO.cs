/*
 * A single-choice type that adds no fields. Clone builds this type and fills it through the
 * single-choice CopyTo. Accept uses the visitor's shared choice handler, so visitors tell it apart
 * only by runtime type.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataChoiceComboDTO : MetaDataSingleChoiceDTO
    {
        #region  - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataChoiceComboDTO();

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
