/*
 * Adds a nominal amount, held as a MoneyDTO, to ArrangementDTO. It extends Clear, CopyFrom, Equals
 * and GetHashCode to cover that amount after the base fields. The amount starts as a new MoneyDTO,
 * and Clear resets that object in place instead of replacing it.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class CollateralArrangementDTO : ArrangementDTO
    {
        /// <summary>
        /// DataContractSerializer creates instances without running field initializers. After
        /// deserialization this field therefore holds whatever the payload carried, or null if the
        /// member was absent.
        /// </summary>
        private MoneyDTO nominalAmount = new MoneyDTO();

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public MoneyDTO NominalAmount
        {
            get
            {
                return this.nominalAmount;
            }
            set
            {
                // Compares references, so changing values inside the current MoneyDTO does not
                // notify here.
                if ((object.ReferenceEquals(this.nominalAmount, value) != true))
                {
                    this.nominalAmount = value;
                    this.NotifyPropertyChanged("NominalAmount");
                }
            }
        }

        #region Helper(s)

        /// <summary>
        /// Clear this DTO and set default values.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Clears the existing MoneyDTO in place, so any code holding that object sees it
            // cleared. A null NominalAmount makes this call throw NullReferenceException.
            this.NominalAmount.Clear();
        }

        /// <summary>
        /// Copy the values of the passed <see cref="CollateralArrangementDTO"/> to this instance.
        /// </summary>
        /// <param name="otherCollateralArrangementDTO"></param>
        /// <returns></returns>
        public virtual CollateralArrangementDTO CopyFrom(CollateralArrangementDTO otherCollateralArrangementDTO)
        {
            // Copies the ArrangementDTO fields first, including the shared Mandators list
            // reference.
            base.CopyFrom(otherCollateralArrangementDTO);
            // Stores whatever the source amount's Copy method returns, cast to MoneyDTO; a null
            // source NominalAmount throws here.
            this.NominalAmount = (MoneyDTO)otherCollateralArrangementDTO.NominalAmount.Copy();
            return this;
        }

        #endregion

        #region Equals/HashCode

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as CollateralArrangementDTO;
            if (other == null) return false;
            if (!base.Equals(obj)) return false;
            // object.Equals passes the comparison on to MoneyDTO's Equals when both amounts are
            // non-null.
            if (!Equals(this.NominalAmount, other.NominalAmount)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // A null amount contributes 0.
            hash = (hash * 397) ^ (this.NominalAmount != null ? this.NominalAmount.GetHashCode() : 0);
            return hash;
        }

        #endregion
    }
}
