using System;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Balance
    {
        /// <summary>
        /// Type of balance amount, with indicators DBIT or CRDT. Both a generic code and a proprietary code can be used. Examples of generic balance types: Opening balance = OPBD, Closing balance = CLBD, Current balance = PRCD, Forward available balance = FWAV
        /// </summary>
        public CodeProprietary<Enums.BalanceTypeCode> Type { get; set; }

        /// <summary>
        /// External balance sub-types (Indicates a sub-balance type BOOK, AVAL, OPAF, PRCC, RESV, FUND). Both a generic code and a proprietary code can be used
        /// </summary>
        public CodeProprietary<Enums.ExternalBalanceSubTypeCode> SubType { get; set; }

        /// <summary>
        /// Indicates if this specific balance for the bank account includes credit line amounts
        /// </summary>
        public bool? HasCreditLine { get; set; }

        /// <summary>
        /// Currency of the specific credit line amount
        /// </summary>
        public string CreditLineCurrency { get; set; }

        /// <summary>
        /// Amount of credit in the credit line.
        /// </summary>
        public decimal? CreditLineAmount { get; set; }

        /// <summary>
        /// Currency of the account Amount
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The account balance expressed in the currency of 
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The date of the balance
        /// </summary>
        public DateTime ValueDate { get; set; }
        
        /// <summary>
        /// Type and SubType are cloned only when present. Everything else is a value or a string
        /// and is copied directly.
        /// </summary>
        public Balance Clone()
        {
            Balance clone = new Balance();
            if (Type != null)
            {
                clone.Type = Type.Clone();
            }

            if (SubType != null)
            {
                clone.SubType = SubType.Clone();
            }

            clone.HasCreditLine = HasCreditLine;
            clone.CreditLineCurrency = CreditLineCurrency;
            clone.CreditLineAmount = CreditLineAmount;
            clone.Currency = Currency;
            clone.Amount = Amount;
            clone.ValueDate = ValueDate;

            return clone;
        }
    }
}
