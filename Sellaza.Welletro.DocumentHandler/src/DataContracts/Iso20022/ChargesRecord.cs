/*
 * Holds one charge entry of an ISO 20022 payment contract: its amount and currency, the charge
 * kind and its name and issuer, an optional rate, who bears it, the agent party and its tax. Clone
 * makes a copy for reuse elsewhere.
 */
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class ChargesRecord
    {
        public decimal Amount { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Nullable so an unset flag stays apart from an explicit false; Clone passes it on
        /// unchanged.
        /// </summary>
        public bool? ChargesIncluded { get; set; }

        public ChargesType Type { get; set; }

        public string TypeName { get; set; }
        public string TypeIssuer { get; set; }

        public decimal? Rate { get; set; }

        public Expenses Bearer { get; set; }

        public Agent Party { get; set; }

        public TaxCharges Tax { get; set; }

        /// <summary>
        /// Deep copy: Party and Tax are cloned only when set; all other members are values or
        /// strings.
        /// </summary>
        public ChargesRecord Clone()
        {
            ChargesRecord result = new ChargesRecord();
            result.Amount = Amount;
            result.Currency = Currency;
            result.ChargesIncluded = ChargesIncluded;
            result.Type = Type;
            result.TypeName = TypeName;
            result.TypeIssuer = TypeIssuer;
            result.Rate = Rate;
            result.Bearer = Bearer;

            if (Party != null)
            {
                result.Party = Party.Clone();
            }

            if (Tax != null)
            {
                result.Tax = Tax.Clone();
            }

            return result;
        }

        /// <summary>
        /// Type is not nullable, so a record that never sets it reads as Proprietary, the zero
        /// value.
        /// </summary>
        public enum ChargesType
        {
            Proprietary = 0,
            TradingBrokerage = 1,
            SalesCommission =2
        }
    }
}
