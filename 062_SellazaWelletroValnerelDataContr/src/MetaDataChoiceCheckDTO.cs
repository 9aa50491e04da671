using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    /// <summary>
    /// Choice shown as check boxes; has no DataContract attribute, unlike its sibling types.
    /// </summary>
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
