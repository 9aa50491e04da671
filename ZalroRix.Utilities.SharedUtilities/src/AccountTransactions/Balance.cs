using System;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// An opening or closing balance with its kind and where it comes from.
    /// </summary>
    public class Balance
    {
        public enum BalanceType
        {
            Undefined = 0,
            Closing,
            FinalBalance,
            IntermediateBalance,
            ForwardBalance
        }

        public Amount balance = null;
        public BalanceType balanceType = BalanceType.Undefined;
        public AccountTransaction.ValueSource balanceSource = AccountTransaction.ValueSource.Calculated;

        public Balance()
        {
        }

        public Balance(Amount balance, BalanceType balanceType, AccountTransaction.ValueSource balanceSource)
        {
            this.balance = balance;
            this.balanceType = balanceType;
            this.balanceSource = balanceSource;
        }

        /// <summary>
        /// From the texts of the data XML (Balance, BalanceType, BalanceSource). Type and source texts
        /// that name no member leave the defaults.
        /// </summary>
        public Balance(string balance, string balanceType, string balanceSource)
            : this(new Amount(balance), BalanceType.Undefined, AccountTransaction.ValueSource.Calculated)
        {
            BalanceType type;
            if (Enum.TryParse(balanceType, out type))
            {
                this.balanceType = type;
            }
            AccountTransaction.ValueSource source;
            if (Enum.TryParse(balanceSource, out source))
            {
                this.balanceSource = source;
            }
        }

        public override string ToString()
        {
            return balance == null ? string.Empty : balance.ToString();
        }
    }
}
