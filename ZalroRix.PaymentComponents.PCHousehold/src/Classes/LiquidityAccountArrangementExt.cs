using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using Sellaza.Welletro.Balance.Interfaces;
using System;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    /// <summary>
    /// Adapts a user-data Account to the balance engine's arrangement interface; every getter falls
    /// back to an empty or minimum value when the account could not be loaded.
    /// </summary>
    class LiquidityAccountArrangementExt : IAccountArrangementExt
    {
        public LiquidityAccountArrangementExt(Guid Id)
        {
            AccountId = Id;
            // The account is loaded once here, so later changes in the database are not seen by
            // this instance.
            Account = Account.GetAccount(KindOfDB.UserData, AccountId);
        }

        /// <summary>
        /// Gets the latest synchronization date of the account arrangement. The latest synchronization date specifies the latest availability date of data pieces that are relevant for this account arrangement.
        /// </summary>
        /// <value>The acc arr latest synchronization date.</value>
        public DateTime AccArrLatestSynchronizationDate
        {
            get
            {
                Account account = Account as Account;

                // DateTime.MinValue stands for "never synchronised" when the account is missing or
                // has no LastUpdate.
                DateTime result = DateTime.MinValue;
                if (account != null) {
                    if (account.LastUpdate.HasValue) {
                        result = account.LastUpdate.Value;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        /// <value>The account id.</value>
        public Guid AccountId { get; private set; }

        /// <summary>
        /// Gets the object of Account.
        /// </summary>
        /// <value>The account.</value>
        private Account Account { get; set; }

        /// <summary>
        /// Gets the Account number of the account arrangement.
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber
        {
            get
            {
                Account account = Account as Account;
                string result = "";
                if (account != null) {
                    result = account.Number;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the ID of the account arrangement.
        /// </summary>
        /// <value>The arrangement id.</value>
        public Guid ArrangementId
        {
            get { return AccountId; }
        }

        /// <summary>
        /// Gets the actual balance of this account arrangement.
        /// </summary>
        /// <value>The balance amount.</value>
        public decimal BalanceAmount
        {
            get
            {
                Account account = Account as Account;
                decimal result;
                // A missing account or a null balance reads as zero, so the engine cannot tell it
                // from a real zero balance.
                result = 0;
                if (account != null) {
                    if (account.Balance.HasValue) {
                        // The cast converts the stored balance to decimal for the engine.
                        result = (decimal)account.Balance.Value;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the balance due date of the account.
        /// </summary>
        /// <value>The balance due.</value>
        public DateTime BalanceDue
        {
            get
            {
                // Uses the same LastUpdate as AccArrLatestSynchronizationDate, so both dates
                // always agree.
                Account account = Account as Account;
                
                if (account != null) {
                    if (account.LastUpdate.HasValue) {
                        return account.LastUpdate.Value;
                    }
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets the currency value of the account Balance.
        /// </summary>
        /// <value>The balance currency.</value>
        public string BalanceCurrency
        {
            get
            {
                Account account = Account as Account;
                string result = "";
                if (account != null) {
                    result = account.Currency;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the Financial Institution Id of the account.
        /// </summary>
        /// <value>The financial institution id.</value>

        public Guid? FinancialInstitutionId
        {
            // Always Guid.Empty, never null, even though the type allows null.
            get { return Guid.Empty; }
        }
    }
}
