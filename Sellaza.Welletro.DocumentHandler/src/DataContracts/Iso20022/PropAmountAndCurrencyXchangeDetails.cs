/*
 * Adds an AmountType tag to AmountAndCurrencyXchangeDetails. Clone hands itself and the copy to
 * the base two-argument Clone, then copies Type.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Proprietary identification of an amount.
    /// </summary>
    [Serializable]
    public class PropAmountAndCurrencyXchangeDetails : AmountAndCurrencyXchangeDetails
    {
        public enum AmountType
        {
            Original,
            Euro,
            InterbankSettlement
        }

        public AmountType Type { get; set; }
        /// <summary>
        /// This hides the base Clone rather than overriding it, so it runs only when called through
        /// a reference of this type.
        /// </summary>
        public new PropAmountAndCurrencyXchangeDetails Clone()
        {
            var a = new PropAmountAndCurrencyXchangeDetails();
            Clone(this, a);
            a.Type = Type;
            return a;
        } 
    }
}
