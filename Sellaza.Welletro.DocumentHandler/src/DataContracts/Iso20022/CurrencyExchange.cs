using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Iso20022 Currency exchange information in batch level.
    /// </summary>
    [Serializable]
    public class CurrencyExchange
    {
        /// <summary>
        /// Specifies the currency from which an amount is to be converted in a currency conversion.
        /// </summary>
        public string SourceCurrency { get; set; }
        /// <summary>
        /// Specifies the currency into which a currency must be converted.
        /// </summary>
        public string TargetCurrency { get; set; }
        /// <summary>
        /// Currency in which an exchange rate is expressed in a currency exchange. 
        /// In the example 1GBP = xxxEUR, the unit currency is GBP.
        /// </summary>
        public string UnitCurrency { get; set; }
        /// <summary>
        /// Factor used for conversion of an amount from one currency into another. 
        /// This reflects the price at which one currency was bought with another currency.
        /// </summary>
        public decimal Rate { get; set; }
        /// <summary>
        /// Identifier of the currency exchange contract.
        /// </summary>
        public string ContractId { get; set; }
        /// <summary>
        /// Date and time at which an exchange rate is quoted.
        /// </summary>
        public DateTime? QuotationDate { get; set; }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public CurrencyExchange Clone()
        {
            // Rate is a decimal and QuotationDate a nullable DateTime, both copied by value; a
            // null quotation date stays null.
            return new CurrencyExchange
            {
                SourceCurrency = SourceCurrency,
                TargetCurrency = TargetCurrency,
                UnitCurrency = UnitCurrency,
                Rate = Rate,
                ContractId = ContractId,
                QuotationDate = QuotationDate
            };
        }
    }
}
