/*
 * Specializes the string element for passwords without adding fields, so it inherits the value,
 * length limits, label and pattern. Clone creates a password instance so copies keep their type.
 * Accept calls HandlePassword instead of HandleString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace  Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataPasswordDTO

    [DataContract]
    public class MetaDataPasswordDTO : MetaDataStringDTO
    {
        #region Methods

        public override MetaDataBaseDTO Clone()
        {
            MetaDataPasswordDTO tgt = new MetaDataPasswordDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataPasswordDTO tgt)
        {
            // There are no own fields, so the whole copy is done by the string element's CopyTo.
            base.CopyTo(tgt);
        }


        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                // This override is why a password element never reaches the visitor's string
                // handler.
                v.HandlePassword(this);
            }
        }

        #endregion
    }

    #endregion
}
