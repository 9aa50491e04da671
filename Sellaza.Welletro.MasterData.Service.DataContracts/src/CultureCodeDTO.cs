/*
 * Subclass of CodeDTO that adds no fields. Its overrides only delegate to CodeDTO, and CopyFrom is
 * an overload that returns the CultureCodeDTO for chaining.
 */
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CultureCodeDTO : CodeDTO
    {
        #region State Ops
        public override void Clear()
        {
            base.Clear();
        }

        public virtual CultureCodeDTO CopyFrom(CultureCodeDTO otherCultureCodeDTO)
        {
            base.CopyFrom(otherCultureCodeDTO);
            return this;
        }

        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // Through this type check, a plain CodeDTO with identical fields is unequal to a
            // CultureCodeDTO whenever this method is the one called.
            CultureCodeDTO value = obj as CultureCodeDTO;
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
            // Returns the CodeDTO hash unchanged, in line with Equals, which adds no fields.
            return base.GetHashCode();
        }

        #endregion

    }
}
