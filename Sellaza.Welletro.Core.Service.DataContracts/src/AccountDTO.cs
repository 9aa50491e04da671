/*
 * Extends AccountingUnitDTO (Id, Name, archive and delete flags) with a currency code, the Guid of
 * the linked account arrangement and an EditableInfo value, all as notifying data members. Clear,
 * CopyFrom, Equals and GetHashCode each run the AccountingUnitDTO version first and then handle
 * these three fields.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
	using System;
	using System.Runtime.Serialization;
	using Common.Constants;

	[DataContract]
	public class AccountDTO : AccountingUnitDTO
	{
		private string currency;
        [DataMember(IsRequired = false)]
		public string Currency
		{
			get { return this.currency; }
			set
			{
				if (this.currency != value)
				{
					this.currency = value;
					NotifyPropertyChanged("Currency");
				}
			}
		}
		private Guid accountArrangement;
        [DataMember(IsRequired = false)]
		public Guid AccountArrangementId
		{
			get { return this.accountArrangement; }
			set
			{
				if (this.accountArrangement != value)
				{
					this.accountArrangement = value;
					NotifyPropertyChanged("AccountArrangementId");
				}
			}
		}
		private BlockedInfo editableInfo;
        [DataMember(IsRequired = false)]
		public BlockedInfo EditableInfo
		{
			get { return this.editableInfo; }
			set
			{
				if (this.editableInfo != value)
				{
					this.editableInfo = value;
					NotifyPropertyChanged("EditableInfo");
				}
			}
		}
		/// <summary>
        /// Clears the data from the DTO
		/// </summary>
        public override void Clear()
        {
            base.Clear();
			this.EditableInfo = BlockedInfo.None;
			// Unlike the empty strings used by most Clear methods here, Currency goes back to
			// null, which is also its value on a new instance.
			this.Currency = null;
			this.AccountArrangementId = Guid.Empty;
        }

        /// <summary>
        /// Copies data to this DTO from another DTO of the same type.
        /// </summary>
        /// <param name="otherAccountDTO">Other DTO</param>
        /// <returns>Copy of the data in this DTO</returns>
        public virtual AccountDTO CopyFrom(AccountDTO otherAccountDTO)
        {
            // This overload takes AccountDTO and does not override the AccountingUnitDTO one. When
            // the argument's static type is AccountingUnitDTO, the base overload is chosen and
            // these three fields are left unchanged.
            base.CopyFrom(otherAccountDTO);
            this.Currency = otherAccountDTO.Currency;
            this.AccountArrangementId = otherAccountDTO.AccountArrangementId;
            this.EditableInfo = otherAccountDTO.EditableInfo;
            return this;
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            AccountDTO other = obj as AccountDTO;
            if (other == null)
            {
                return false;
            }

            // AccountingUnitDTO.Equals compares Id, IsArchived, IsDeleted and Name, and repeats
            // the reference and type checks on the same object.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (!object.Equals(this.Currency, other.Currency))
            {
                return false;
            }

            if (!this.AccountArrangementId.Equals(other.AccountArrangementId))
            {
                return false;
            }

            if (!this.EditableInfo.Equals(other.EditableInfo))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The seed from AccountingUnitDTO already covers Id, both flags and Name. A null
            // Currency adds 0.
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.EditableInfo.GetHashCode();
            hash = (hash * 397) ^ (this.Currency != null ? this.Currency.GetHashCode() : 0);
            hash = (hash * 397) ^ this.AccountArrangementId.GetHashCode();
            return hash;
        }
        #endregion
	}
}
