/*
 * A plain choice type that adds no fields. Clone builds this type and fills it through the choice
 * CopyTo, which rebuilds Items. Accept uses the visitor's shared choice handler.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataChoiceToggleDTO : MetaDataChoiceDTO
    {
         #region - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new  MetaDataChoiceToggleDTO();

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
