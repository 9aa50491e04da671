using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Defines the data transfer object CurrentAccountCreditArrangement.
    /// </summary>
    [DataContract]
    public class CurrentAccountCreditArrangementDTO : ArrangementDTO
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the credit line amount.
        /// </summary>
        [DataMember(IsRequired = false)]
        public MoneyDTO CreditLineAmount
        {
            // Setters raise NotifyPropertyChanged only when the value differs, so assigning the
            // same value is silent.
            get { return creditLineAmount; }
            set
            {
                // The != here compares MoneyDTO references, so assigning another instance with
                // equal data still raises the notification.
                if (creditLineAmount != value)
                {
                    creditLineAmount = value;
                    NotifyPropertyChanged("CreditLineAmount");
                }
            }
        }

        /// <summary>
        /// Gets or sets the account arrangement id.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? AccountArrangementId
        {
            get { return accountArrangement; }
            set
            {
                // Nullable comparison: null and Guid.Empty are different values, so switching
                // between them notifies.
                if (accountArrangement != value)
                {
                    accountArrangement = value;
                    NotifyPropertyChanged("AccountArrangementId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Note
        {
            get { return note; }
            set
            {
                // String != compares contents, so an equal string held in a different instance
                // does not notify.
                if (note != value)
                {
                    note = value;
                    NotifyPropertyChanged("Note");
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Clears all data in the current instance
        /// </summary>
        public override void Clear()
        {
            // The base part is cleared first, then this type's members, so the whole object ends
            // up reset.
            base.Clear();
            // The existing MoneyDTO is cleared in place rather than replaced, so code holding a
            // reference to it sees the cleared values.
            CreditLineAmount.Clear();
            // This becomes Guid.Empty, not null, and Equals treats those as different.
            AccountArrangementId = Guid.Empty;
            // The note is reset to an empty string, not null.
            Note = "";
        }

        /// <summary>
        /// Copies the data from another CurrentAccountCreditArrangementDTO instance to this instance
        /// </summary>
        /// <param name="otherCurrentAccountCreditArrangementDTO">The other CurrentAccountCreditArrangementDTO instance</param>
        /// <returns>Returns this current CurrentAccountCreditArrangementDTO instance</returns>
        public virtual CurrentAccountCreditArrangementDTO CopyFrom(CurrentAccountCreditArrangementDTO otherCurrentAccountCreditArrangementDTO)
        {
            // The base members are copied first, and every following assignment raises its own
            // change notification when the value differs.
            base.CopyFrom(otherCurrentAccountCreditArrangementDTO);
            // The amount is copied through Copy() so the two objects never share a MoneyDTO and
            // later edits to one do not reach the other. A null CreditLineAmount on the source
            // throws here.
            CreditLineAmount = (MoneyDTO) otherCurrentAccountCreditArrangementDTO.CreditLineAmount.Copy();
            AccountArrangementId = otherCurrentAccountCreditArrangementDTO.AccountArrangementId;
            Note = otherCurrentAccountCreditArrangementDTO.Note;
            return this;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current.</param>
        /// <returns>Returns true if the data in the objects are equal, otherwise returns false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var otherCurrentAccountCreditArrangementDTO = obj as CurrentAccountCreditArrangementDTO;
            if (otherCurrentAccountCreditArrangementDTO == null) return false;
            // The base comparison must also succeed, so two objects with equal local members but
            // different base data are unequal.
            if (!base.Equals(obj)) return false;
            // Static object.Equals handles nulls and otherwise calls MoneyDTO.Equals, so amounts
            // compare by their own equality.
            if (!Equals(CreditLineAmount, otherCurrentAccountCreditArrangementDTO.CreditLineAmount)) return false;
            if (!Equals(AccountArrangementId, otherCurrentAccountCreditArrangementDTO.AccountArrangementId)) return false;
            if (!Equals(Note, otherCurrentAccountCreditArrangementDTO.Note)) return false;
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next member. Overflow wraps in the
            // default unchecked context. For example, (1*397) ^ 5 = 392.
            int hashCode = base.GetHashCode();
            // This throws if CreditLineAmount has been set to null.
            hashCode = (hashCode*397) ^ CreditLineAmount.GetHashCode();
            // A null Nullable<Guid> hashes to 0.
            hashCode = (hashCode*397) ^ AccountArrangementId.GetHashCode();
            hashCode = (hashCode*397) ^ (Note != null ? Note.GetHashCode() : 0);
            return hashCode;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The field starts as an empty MoneyDTO so Clear, CopyFrom and GetHashCode can use it
        /// without a null check on a fresh object.
        /// </summary>
        private MoneyDTO creditLineAmount = new MoneyDTO();
        private Guid? accountArrangement;
        private string note;

        #endregion
    }
}
