/*
 * Extends CodeDTO with two required flags, IsSEPA and HasAdditionalPrice, using the same
 * change-notifying setter pattern. Clear, CopyFrom, Equals and GetHashCode each run the CodeDTO
 * version first and then handle the two added flags.
 */
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CountryCodeDTO : CodeDTO
    {
        private bool isSEPA;
        ///<summary>
        /// State of a given entity
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IsSEPA
        {
            get
            {
                return isSEPA;
            }
            set
            {
                // Equals(value) != true is the same test as isSEPA != value, so notification fires
                // only on a change.
                if ((this.isSEPA.Equals(value) != true))
                {
                    this.isSEPA = value;
                    this.NotifyPropertyChanged("IsSEPA");
                }
            }
        }

        private bool hasAdditionalPrice;
        ///<summary>
        /// State of a given entity
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool HasAdditionalPrice
        {
            get
            {
                return hasAdditionalPrice;
            }
            set
            {
                if ((this.hasAdditionalPrice.Equals(value) != true))
                {
                    this.hasAdditionalPrice = value;
                    this.NotifyPropertyChanged("HasAdditionalPrice");
                }
            }
        }

        #region State Ops
        /// <summary>
        /// Resets the inherited fields through base.Clear, then sets both flags to false.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            IsSEPA = false;
            HasAdditionalPrice = false;
        }

        /// <summary>
        /// This is an overload, not an override. A call whose argument is typed as CodeDTO binds to
        /// CodeDTO.CopyFrom and leaves IsSEPA and HasAdditionalPrice untouched.
        /// </summary>
        public virtual CountryCodeDTO CopyFrom(CountryCodeDTO otherCountryCodeDTO)
        {
            base.CopyFrom(otherCountryCodeDTO);
            IsSEPA = otherCountryCodeDTO.IsSEPA;
            HasAdditionalPrice = otherCountryCodeDTO.HasAdditionalPrice;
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
            CountryCodeDTO value = obj as CountryCodeDTO;
            if (value == null)
            {
                return false;
            }

            // Calls CodeDTO.Equals non-virtually to compare the inherited fields before the two
            // flags.
            if (!base.Equals(obj))
                return false;
            if (!object.Equals(IsSEPA, value.IsSEPA))
                return false;
            if (!object.Equals(HasAdditionalPrice, value.HasAdditionalPrice))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Continues the base hash chain: multiply by 397, then XOR in each flag's hash, which
            // is 1 for true and 0 for false.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ IsSEPA.GetHashCode();
            hash = hash * 397 ^ HasAdditionalPrice.GetHashCode();
            return hash;
        }

        #endregion

    }
}
