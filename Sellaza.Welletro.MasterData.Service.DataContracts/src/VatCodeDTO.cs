/*
 * Subclass of CodeDTO that adds no fields. Clear, Equals and GetHashCode delegate to CodeDTO, and
 * CopyFrom is an overload that returns the VatCodeDTO for chaining.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class VatCodeDTO : CodeDTO
    {
        
        public override void Clear()
        {
            base.Clear();           
        }

        public virtual VatCodeDTO CopyFrom(VatCodeDTO src)
        {
            base.CopyFrom(src);
            return this;
        }

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // Only another VatCodeDTO, or a subclass of it, can compare equal here. The shared
            // fields are then left to CodeDTO.Equals.
            VatCodeDTO value = obj as VatCodeDTO;
            if (value == null)
            {
                return false;
            }

            if (!base.Equals(obj))
                return false;
      
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

    }
}
