/*
 * Extends the collateral arrangement with one more Guid, the id of an account arrangement. Clear,
 * CopyFrom, Equals and GetHashCode each run the base version first and then handle this extra
 * field. Through that chain, each call covers the ArrangementDTO fields, then the nominal amount,
 * then this Guid.
 */
using System;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class CashCollateralArrangementDTO : CollateralArrangementDTO
    {
        /// <summary>
        /// Guid.Empty after Clear; the member is optional on the wire.
        /// </summary>
        private Guid accountArrangement;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public Guid AccountArrangementId
        {
            get
            {
                return this.accountArrangement;
            }
            set
            {
                if ((this.accountArrangement.Equals(value) != true))
                {
                    this.accountArrangement = value;
                    this.NotifyPropertyChanged("AccountArrangementId");
                }
            }
        }

        #region Helper(s)

        /// <summary>
        /// Clear this DTO and set default values.
        /// </summary>
        public override void Clear()
        {
            // The base Clear first resets the arrangement fields and the nominal amount.
            base.Clear();
            this.AccountArrangementId = Guid.Empty;
        }

        /// <summary>
        /// Copy the values of the passed <see cref="CashCollateralArrangementDTO"/> to this instance.
        /// </summary>
        /// <param name="otherCashCollateralArrangementDTO"></param>
        /// <returns></returns>
        public virtual CashCollateralArrangementDTO CopyFrom(CashCollateralArrangementDTO otherCashCollateralArrangementDTO)
        {
            // Resolves to the CollateralArrangementDTO overload, which itself calls
            // ArrangementDTO.CopyFrom, so all inherited fields are copied before this one. This
            // overload is chosen only when the argument's static type is
            // CashCollateralArrangementDTO. A call through a base-typed reference does not copy
            // AccountArrangementId.
            base.CopyFrom(otherCashCollateralArrangementDTO);
            this.AccountArrangementId = otherCashCollateralArrangementDTO.AccountArrangementId;
            return this;
        }

        #endregion

        #region Equals/HashCode

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as CashCollateralArrangementDTO;
            if (other == null) return false;
            // The base Equals checks the type again and compares every inherited field, including
            // the nominal amount.
            if (!base.Equals(obj)) return false;
            if (!Equals(this.AccountArrangementId, other.AccountArrangementId)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Mixes the extra Guid into the inherited hash using the same 397 multiplier.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.AccountArrangementId.GetHashCode();
            return hash;
        }

        #endregion
    }
}
